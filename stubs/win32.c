/*
 * Stand-in for the few Windows calls (user32, shell32, kernel32) that the two programs make,
 * for running them under Mono on X11.  A window is the X client window of a Mono form (the
 * first child of the top-level window that carries the title); messages travel as Mono's own
 * cross-process ClientMessage.  Desktop settings go to the host state file (hoststate.c).
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <errno.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <sys/wait.h>
#include <unistd.h>
#include <X11/Xlib.h>
#include "hoststate.h"

#define SPI_SETSCREENSAVEACTIVE 0x11
#define SPI_SETDESKWALLPAPER 0x14

static int ignore_error(Display *display, XErrorEvent *error)
{
	return 0;
}

/* The window below `window` whose name is `title`, or 0. */
static Window find_titled(Display *display, Window window, const char *title)
{
	char *name = NULL;
	Window root, parent, *children = NULL, found = 0;
	unsigned int count = 0;
	if (XFetchName(display, window, &name) && name) {
		int same = strcmp(name, title) == 0;
		XFree(name);
		if (same)
			return window;
	}
	if (!XQueryTree(display, window, &root, &parent, &children, &count))
		return 0;
	for (unsigned int i = 0; i < count && !found; i++)
		found = find_titled(display, children[i], title);
	if (children)
		XFree(children);
	return found;
}

intptr_t FindWindow(const char *class_name, const char *title)
{
	Display *display = XOpenDisplay(NULL);
	Window found = 0, root, parent, *children = NULL;
	unsigned int count = 0;
	if (!display || !title)
		return 0;
	Window top = find_titled(display, DefaultRootWindow(display), title);
	if (top && XQueryTree(display, top, &root, &parent, &children, &count) && count > 0)
		found = children[0];
	if (children)
		XFree(children);
	XCloseDisplay(display);
	return (intptr_t)found;
}

intptr_t PostMessage(intptr_t hwnd, int msg, intptr_t wparam, intptr_t lparam)
{
	Display *display = XOpenDisplay(NULL);
	if (!display || !hwnd)
		return 0;
	XEvent event;
	memset(&event, 0, sizeof event);
	event.xclient.type = ClientMessage;
	event.xclient.window = (Window)hwnd;
	event.xclient.message_type = XInternAtom(display, "_SWF_PostMessageAtom", False);
	event.xclient.format = 32;
	event.xclient.data.l[0] = hwnd;
	event.xclient.data.l[1] = msg;
	event.xclient.data.l[2] = wparam;
	event.xclient.data.l[3] = lparam;
	XErrorHandler old = XSetErrorHandler(ignore_error);
	Status sent = XSendEvent(display, (Window)hwnd, False, NoEventMask, &event);
	XSync(display, False);
	XSetErrorHandler(old);
	XCloseDisplay(display);
	return sent != 0;
}

/* The top-level window (a child of the root) that holds `window`. */
static Window top_level(Display *display, Window window)
{
	Window root, parent, *children = NULL;
	unsigned int count;
	while (XQueryTree(display, window, &root, &parent, &children, &count)) {
		if (children)
			XFree(children);
		if (parent == root || parent == 0)
			break;
		window = parent;
	}
	return window;
}

static int show_window(intptr_t hwnd, int focus)
{
	Display *display = XOpenDisplay(NULL);
	if (!display || !hwnd)
		return 0;
	XErrorHandler old = XSetErrorHandler(ignore_error);
	Window top = top_level(display, (Window)hwnd);
	XMapRaised(display, top);
	if (focus)
		XSetInputFocus(display, top, RevertToParent, CurrentTime);
	XSync(display, False);
	XSetErrorHandler(old);
	XCloseDisplay(display);
	return 1;
}

int ShowWindowAsync(intptr_t hwnd, int command)
{
	return show_window(hwnd, 0);
}

int SetForegroundWindow(intptr_t hwnd)
{
	return show_window(hwnd, 1);
}

static int system_parameters(int action, int param, const char *text)
{
	if (action == SPI_SETSCREENSAVEACTIVE) {
		state_set_int("screensaver", param);
		return 1;
	}
	if (action == SPI_SETDESKWALLPAPER) {
		state_set("wallpaper", text ? text : "");
		return 1;
	}
	return 0;
}

int SystemParametersInfo(int action, int param, const char *text, int flags)
{
	return system_parameters(action, param, text);
}

int SystemParametersInfoW(int action, int param, const char *text, int flags)
{
	return system_parameters(action, param, text);
}

static char *slashes(const char *path)
{
	char *copy = strdup(path ? path : "");
	for (char *c = copy; *c; c++)
		if (*c == '\\')
			*c = '/';
	return copy;
}

/* Splits a command line into words: blanks separate them, double quotes group them. */
static int split_words(char *line, char **words, int max)
{
	int count = 0;
	char *out = line;
	while (*line && count < max) {
		while (isspace((unsigned char)*line))
			line++;
		if (!*line)
			break;
		words[count++] = out;
		int quoted = 0;
		for (; *line && (quoted || !isspace((unsigned char)*line)); line++) {
			if (*line == '"')
				quoted = !quoted;
			else
				*out++ = *line;
		}
		if (*line)
			line++;
		*out++ = 0;
	}
	return count;
}

/* Starts `file` in `folder`; a .exe runs through mono.  Above 32 when it started, 2 if not. */
intptr_t ShellExecute(intptr_t hwnd, const char *operation, const char *file,
		const char *parameters, const char *folder, int show)
{
	char *program = slashes(file), *directory = slashes(folder);
	char *line = strdup(parameters ? parameters : "");
	char *argv[66];
	int argc = 0, report[2], error = 0;
	size_t len = strlen(program);
	if (len > 4 && strcasecmp(program + len - 4, ".exe") == 0)
		argv[argc++] = "mono";
	argv[argc++] = program;
	argc += split_words(line, argv + argc, 64 - argc);
	argv[argc] = NULL;
	if (pipe2(report, O_CLOEXEC) != 0)
		return 2;
	pid_t child = fork();
	if (child == 0) {
		if (fork() == 0) {
			setsid();
			if (*directory == 0 || chdir(directory) == 0)
				execvp(argv[0], argv);
			write(report[1], &errno, sizeof errno);
			_exit(127);
		}
		_exit(0);
	}
	close(report[1]);
	if (child > 0)
		waitpid(child, NULL, 0);
	int started = child > 0 && read(report[0], &error, sizeof error) == 0;
	close(report[0]);
	free(program);
	free(directory);
	free(line);
	return started ? 42 : 2;
}

typedef struct {
	intptr_t icon;
	int icon_index;
	int attributes;
} FileInfo;

extern int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, void *scan0, void **bitmap);

/* For an existing file, a blank 16x16 icon (a libgdiplus bitmap, as Mono's icons are). */
intptr_t SHGetFileInfo(const char *path, int attributes, FileInfo *info, int size, int flags)
{
	struct stat st;
	void *bitmap = NULL;
	info->icon = 0;
	if (!path || stat(path, &st) != 0)
		return 0;
	if (GdipCreateBitmapFromScan0(16, 16, 0, 0x26200A, NULL, &bitmap) != 0)
		return 0;
	info->icon = (intptr_t)bitmap;
	return 1;
}

extern int GdipDisposeImage(void *image);

/* Frees an icon that SHGetFileInfo made. */
int DestroyIcon(intptr_t icon)
{
	return icon && GdipDisposeImage((void *)icon) == 0;
}

/* There are no short names here: an existing path is its own long name. */
unsigned int GetLongPathName(const char *path, char *buffer, unsigned int size)
{
	if (!path || access(path, F_OK) != 0)
		return 0;
	unsigned int len = strlen(path);
	if (len + 1 > size)
		return len + 1;
	memcpy(buffer, path, len + 1);
	return len;
}

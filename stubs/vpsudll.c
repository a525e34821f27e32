/*
 * Stand-in for the maker's VPSUDll (built as VPSUDLL.dll, the name the programs check for):
 * the mixer's volume and mute and the wallpaper are kept in the host state file
 * (hoststate.c); CloseThreadWindows asks a process's X windows to close; ParseLnk reads a
 * Windows shortcut file (the Shell Link binary format).
 */
#include <iconv.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <uchar.h>
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include "hoststate.h"

int GetVolume(int *volume)
{
	*volume = state_get_int("volume", 50);
	return 0;
}

int SetVolume(int volume)
{
	state_set_int("volume", volume < 0 ? 0 : volume > 100 ? 100 : volume);
	return 0;
}

int GetMute(int *mute)
{
	*mute = state_get_int("mute", 0) != 0;
	return 0;
}

int SetMute(int mute)
{
	state_set_int("mute", mute != 0);
	return 0;
}

/* Converts `size` bytes of `from` text into a new NUL-terminated string of `to` text. */
static char *convert(const char *to, const char *from, const char *text, size_t size)
{
	iconv_t cd = iconv_open(to, from);
	size_t room = size * 4 + 4, left = room;
	char *result = calloc(1, room), *out = result, *in = (char *)text;
	if (cd != (iconv_t)-1) {
		iconv(cd, &in, &size, &out, &left);
		iconv_close(cd);
	}
	return result;
}

static size_t length16(const char16_t *text)
{
	size_t len = 0;
	while (text && text[len])
		len++;
	return len;
}

int SetPaper(const char16_t *path, int style)
{
	char *utf8 = convert("UTF-8", "UTF-16LE", (const char *)path, length16(path) * 2);
	state_set("wallpaper", utf8);
	state_set_int("wallpaper_style", style);
	free(utf8);
	return 0;
}

/* Asks each top-level window of the process that owns thread `thread` to close. */
int CloseThreadWindows(int thread)
{
	char path[64], line[256];
	int pid = 0, asked = 0;
	snprintf(path, sizeof path, "/proc/%d/status", thread);
	FILE *status = fopen(path, "r");
	if (!status)
		return 0;
	while (fgets(line, sizeof line, status))
		sscanf(line, "Tgid: %d", &pid);
	fclose(status);
	Display *display = XOpenDisplay(NULL);
	if (!display || !pid)
		return 0;
	Atom pid_atom = XInternAtom(display, "_NET_WM_PID", False);
	Atom protocols = XInternAtom(display, "WM_PROTOCOLS", False);
	Window root, parent, *children = NULL;
	unsigned int count = 0;
	XQueryTree(display, DefaultRootWindow(display), &root, &parent, &children, &count);
	for (unsigned int i = 0; i < count; i++) {
		Atom type;
		int format;
		unsigned long items, after;
		unsigned char *data = NULL;
		if (XGetWindowProperty(display, children[i], pid_atom, 0, 1, False, XA_CARDINAL, &type,
				&format, &items, &after, &data) == Success && data && items == 1
				&& *(unsigned long *)data == (unsigned long)pid) {
			XEvent event;
			memset(&event, 0, sizeof event);
			event.xclient.type = ClientMessage;
			event.xclient.window = children[i];
			event.xclient.message_type = protocols;
			event.xclient.format = 32;
			event.xclient.data.l[0] = XInternAtom(display, "WM_DELETE_WINDOW", False);
			event.xclient.data.l[1] = CurrentTime;
			XSendEvent(display, children[i], False, NoEventMask, &event);
			asked++;
		}
		if (data)
			XFree(data);
	}
	if (children)
		XFree(children);
	XCloseDisplay(display);
	return asked;
}

#define HAS_ID_LIST 0x1
#define HAS_LINK_INFO 0x2
#define HAS_NAME 0x4
#define HAS_RELATIVE_PATH 0x8
#define HAS_WORKING_DIR 0x10
#define HAS_ARGUMENTS 0x20
#define IS_UNICODE 0x80

static unsigned read16(const unsigned char *p) { return p[0] | p[1] << 8; }
static unsigned read32(const unsigned char *p) { return read16(p) | read16(p + 2) << 16; }

/* A NUL-terminated string of the link's code page at `offset`, as new UTF-16 text. */
static char16_t *ansi_at(const unsigned char *data, size_t size, size_t offset)
{
	if (offset >= size)
		return NULL;
	return (char16_t *)convert("UTF-16LE", "CP1252", (const char *)data + offset,
		strnlen((const char *)data + offset, size - offset));
}

/* A NUL-terminated UTF-16 string at `offset`, as new text. */
static char16_t *wide_at(const unsigned char *data, size_t size, size_t offset)
{
	size_t at = offset;
	while (at + 1 < size && (data[at] || data[at + 1]))
		at += 2;
	if (at + 1 >= size)
		return NULL;
	return (char16_t *)convert("UTF-16LE", "UTF-16LE", (const char *)data + offset, at - offset);
}

static char16_t *join(char16_t *a, char16_t *b)
{
	size_t la = length16(a), lb = length16(b);
	char16_t *result = calloc(la + lb + 1, sizeof(char16_t));
	if (a) memcpy(result, a, la * 2);
	if (b) memcpy(result + la, b, lb * 2);
	free(a);
	free(b);
	return result;
}

/* Reads the counted string at *offset and moves past it. */
static char16_t *counted_string(const unsigned char *data, size_t size, size_t *offset, int unicode)
{
	if (*offset + 2 > size)
		return NULL;
	size_t count = read16(data + *offset), bytes = unicode ? count * 2 : count;
	size_t start = *offset + 2;
	*offset = start + bytes;
	if (start + bytes > size)
		return NULL;
	return (char16_t *)convert("UTF-16LE", unicode ? "UTF-16LE" : "CP1252",
		(const char *)data + start, bytes);
}

static int parse_link(const unsigned char *data, size_t size, char16_t **target,
		char16_t **arguments, char16_t **work_folder)
{
	if (size < 0x4C || read32(data) != 0x4C)
		return 1;
	unsigned flags = read32(data + 0x14);
	int unicode = (flags & IS_UNICODE) != 0;
	size_t offset = 0x4C;
	if (flags & HAS_ID_LIST) {
		if (offset + 2 > size)
			return 1;
		offset += 2 + read16(data + offset);
	}
	if (flags & HAS_LINK_INFO) {
		if (offset + 0x1C > size)
			return 1;
		const unsigned char *info = data + offset;
		size_t info_size = read32(info), header = read32(info + 4);
		if (read32(info + 8) & 1) {
			if (header >= 0x24 && offset + 0x24 <= size) {
				*target = join(wide_at(data, size, offset + read32(info + 0x1C)),
					wide_at(data, size, offset + read32(info + 0x20)));
			} else {
				*target = join(ansi_at(data, size, offset + read32(info + 0x10)),
					ansi_at(data, size, offset + read32(info + 0x18)));
			}
		}
		offset += info_size;
	}
	if (flags & HAS_NAME)
		free(counted_string(data, size, &offset, unicode));
	if (flags & HAS_RELATIVE_PATH)
		free(counted_string(data, size, &offset, unicode));
	if (flags & HAS_WORKING_DIR)
		*work_folder = counted_string(data, size, &offset, unicode);
	if (flags & HAS_ARGUMENTS)
		*arguments = counted_string(data, size, &offset, unicode);
	return *target ? 0 : 1;
}

/*
 * Hands back the shortcut's target, arguments and working folder.  Mono passes each `ref
 * string` as a pointer to its UTF-16 text and frees whatever pointer it gets back, so each is
 * replaced by a newly allocated string (empty when the link has none).
 */
int ParseLnk(const char16_t *link_file, char16_t **target, char16_t **arguments, char16_t **work_folder)
{
	char *path = convert("UTF-8", "UTF-16LE", (const char *)link_file, length16(link_file) * 2);
	char16_t *found[3] = { NULL, NULL, NULL };
	int result = 1;
	FILE *file = fopen(path, "rb");
	if (file) {
		unsigned char *data = malloc(1 << 20);
		size_t size = fread(data, 1, 1 << 20, file);
		fclose(file);
		result = parse_link(data, size, &found[0], &found[1], &found[2]);
		free(data);
	}
	free(path);
	char16_t **out[3] = { target, arguments, work_folder };
	for (int i = 0; i < 3; i++) {
		if (result != 0 || !found[i]) {
			free(found[i]);
			found[i] = calloc(1, sizeof(char16_t));
		}
		*out[i] = found[i];
	}
	return result;
}

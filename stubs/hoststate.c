/*
 * Stand-in for the state a Windows desktop and its mixer hold (volume, mute, screen saver,
 * wallpaper and its style), shared by the stand-ins of user32/shell32/kernel32 (win32.c) and
 * of the maker's VPSUDll (vpsudll.c).  The values live in one plain text file, one name=value
 * a line, at $VPSU_HOST_STATE (default: ~/.vpsu-host-state), so that what one process sets
 * the next one reads back.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "hoststate.h"

static void state_path(char *path, size_t size)
{
	const char *env = getenv("VPSU_HOST_STATE");
	if (env && *env)
		snprintf(path, size, "%s", env);
	else
		snprintf(path, size, "%s/.vpsu-host-state", getenv("HOME") ? getenv("HOME") : ".");
}

int state_get(const char *name, char *value, size_t size)
{
	char path[4096], line[4096];
	size_t len = strlen(name);
	int found = 0;
	state_path(path, sizeof path);
	FILE *f = fopen(path, "r");
	if (!f)
		return 0;
	while (fgets(line, sizeof line, f)) {
		if (strncmp(line, name, len) == 0 && line[len] == '=') {
			line[strcspn(line, "\n")] = 0;
			snprintf(value, size, "%s", line + len + 1);
			found = 1;
		}
	}
	fclose(f);
	return found;
}

int state_get_int(const char *name, int fallback)
{
	char value[64];
	return state_get(name, value, sizeof value) ? atoi(value) : fallback;
}

void state_set(const char *name, const char *value)
{
	char path[4096], temp[4200], line[4096];
	size_t len = strlen(name);
	state_path(path, sizeof path);
	snprintf(temp, sizeof temp, "%s.new", path);
	FILE *out = fopen(temp, "w");
	if (!out)
		return;
	FILE *in = fopen(path, "r");
	if (in) {
		while (fgets(line, sizeof line, in))
			if (!(strncmp(line, name, len) == 0 && line[len] == '='))
				fputs(line, out);
		fclose(in);
	}
	fprintf(out, "%s=%s\n", name, value ? value : "");
	fclose(out);
	rename(temp, path);
}

void state_set_int(const char *name, int value)
{
	char text[32];
	snprintf(text, sizeof text, "%d", value);
	state_set(name, text);
}

/* Stand-in host state shared by the native stand-ins; see hoststate.c. */
#include <stddef.h>

int state_get(const char *name, char *value, size_t size);
int state_get_int(const char *name, int fallback);
void state_set(const char *name, const char *value);
void state_set_int(const char *name, int value);

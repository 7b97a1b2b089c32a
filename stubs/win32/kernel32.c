/*
 * Stand-in for the Windows Kernel32.dll under Mono (built as libKernel32.so by build.sh and
 * reached through the dllmap in EasyTimePlanner.exe.config).
 * Provides the global atom table: GlobalAddAtom and GlobalDeleteAtom. Strings get atoms in
 * 0xC000..0xFFFF; the same string (compared without case, as Windows does) gets the same atom
 * and a reference count. The table lives in this process only.
 */
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define FIRST_ATOM 0xC000
#define ATOM_COUNT 0x4000
#define MAX_ATOM_LEN 255

struct atom_entry {
	char *name;        /* NULL when the slot is free */
	unsigned refs;
};

static struct atom_entry table[ATOM_COUNT];
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

/* Adds a reference to the atom of s (Mono passes strings as UTF-8); returns the atom, or 0 on failure. */
unsigned short GlobalAddAtom(const char *s)
{
	int i, free_slot = -1;
	unsigned short atom = 0;

	if (s == NULL || *s == '\0' || strlen(s) > MAX_ATOM_LEN)
		return 0;
	pthread_mutex_lock(&lock);
	for (i = 0; i < ATOM_COUNT; i++) {
		if (table[i].name == NULL) {
			if (free_slot < 0)
				free_slot = i;
		} else if (strcasecmp(table[i].name, s) == 0) {
			table[i].refs++;
			atom = (unsigned short)(FIRST_ATOM + i);
			break;
		}
	}
	if (atom == 0 && free_slot >= 0 && (table[free_slot].name = strdup(s)) != NULL) {
		table[free_slot].refs = 1;
		atom = (unsigned short)(FIRST_ATOM + free_slot);
	}
	pthread_mutex_unlock(&lock);
	return atom;
}

/*
 * Drops a reference to atom and frees it at zero; returns 0 on success, the atom if it is unknown
 * (any value below 0xC000 too: integer atoms are not handed out here; 0 gives 0).
 */
unsigned short GlobalDeleteAtom(unsigned short atom)
{
	unsigned short result = atom;
	struct atom_entry *e;

	if (atom < FIRST_ATOM)
		return atom;
	pthread_mutex_lock(&lock);
	e = &table[atom - FIRST_ATOM];
	if (e->name != NULL) {
		if (--e->refs == 0) {
			free(e->name);
			e->name = NULL;
		}
		result = 0;
	}
	pthread_mutex_unlock(&lock);
	return result;
}

/*
 * Plain native stand-in for the kernel32.dll entries that the managed code imports, for running under
 * Mono off Windows (mapped with <dllmap> in each assembly's .dll.config / .exe.config).
 * It is no Windows: no debugger is ever present, and no other process shares a named object, so
 * OpenMutex/OpenEvent/OpenFileMapping find only what this process created itself through the stand-in
 * (file mappings); mutexes and events of other processes never exist here.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef int BOOL;
typedef uint32_t DWORD;
typedef void *HANDLE;

#define WAIT_FAILED 0xFFFFFFFFu
#define MAX_MAPPINGS 16

struct mapping
{
    char name[260];
    void *memory;
    size_t size;
};

static struct mapping s_Mappings[MAX_MAPPINGS];

static struct mapping *find_mapping(const char *name)
{
    int i;
    if (name == NULL)
        return NULL;
    for (i = 0; i < MAX_MAPPINGS; i++)
        if (s_Mappings[i].memory != NULL && strcmp(s_Mappings[i].name, name) == 0)
            return &s_Mappings[i];
    return NULL;
}

static struct mapping *as_mapping(HANDLE handle)
{
    struct mapping *m = (struct mapping *)handle;
    if (m >= s_Mappings && m < s_Mappings + MAX_MAPPINGS && m->memory != NULL)
        return m;
    return NULL;
}

BOOL IsDebuggerPresent(void) { return 0; }

/* No other process has created the named mutex or event: nothing to open. */
HANDLE OpenMutex(int desiredAccess, BOOL inheritHandle, const char *name) { return NULL; }
HANDLE OpenEvent(DWORD desiredAccess, BOOL inheritHandle, const char *name) { return NULL; }
BOOL ReleaseMutex(HANDLE mutex) { return mutex != NULL; }
BOOL SetEvent(HANDLE event) { return 0; }

DWORD WaitForSingleObject(HANDLE handle, DWORD milliseconds) { return WAIT_FAILED; }

/* Page-file backed mappings (file handle -1) live in this process's memory under their name. */
HANDLE CreateFileMapping(HANDLE file, void *attributes, DWORD protect, DWORD sizeHigh, DWORD sizeLow, const char *name)
{
    int i;
    struct mapping *existing = find_mapping(name);
    if (existing != NULL)
        return existing;
    for (i = 0; i < MAX_MAPPINGS; i++)
    {
        if (s_Mappings[i].memory == NULL)
        {
            s_Mappings[i].memory = calloc(1, sizeLow);
            if (s_Mappings[i].memory == NULL)
                return NULL;
            s_Mappings[i].size = sizeLow;
            strncpy(s_Mappings[i].name, name != NULL ? name : "", sizeof(s_Mappings[i].name) - 1);
            return &s_Mappings[i];
        }
    }
    return NULL;
}

HANDLE OpenFileMapping(DWORD desiredAccess, BOOL inheritHandle, const char *name) { return find_mapping(name); }

void *MapViewOfFile(HANDLE mapping, DWORD access, DWORD offsetHigh, DWORD offsetLow, DWORD bytes)
{
    struct mapping *m = as_mapping(mapping);
    return m != NULL ? (char *)m->memory + offsetLow : NULL;
}

BOOL UnmapViewOfFile(void *address) { return address != NULL; }

BOOL CloseHandle(HANDLE handle) { return handle != NULL; }

void RtlMoveMemory(void *destination, const void *source, size_t length) { memmove(destination, source, length); }

BOOL FreeLibrary(HANDLE module) { return module != NULL; }

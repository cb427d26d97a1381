/*
 * Stand-in for Windows' kernel32 on Linux, not the real library: it holds only
 * GetPrivateProfileString, as clsIniFile.ReadValue calls it. Mono loads it as
 * libkernel32.so from the folder of the calling assembly; the build compiles it there.
 *
 * Reads the INI file at path, finds [section] and key=value in it (names matched without
 * regard to case, blanks around names and values trimmed) and copies the value, or def when
 * the file, section or key is missing, into buf: at most size - 1 characters plus the
 * terminating null. Returns the number of characters copied.
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char *trim(char *s, char *end)
{
    while (s < end && isspace((unsigned char)*s)) s++;
    while (end > s && isspace((unsigned char)end[-1])) end--;
    *end = '\0';
    return s;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *buf, int size, const char *path)
{
    const char *value = def ? def : "";
    char *line = NULL;
    size_t cap = 0;
    ssize_t len;
    int insection = 0, found = 0, n;
    FILE *f = fopen(path, "r");

    while (f && !found && (len = getline(&line, &cap, f)) >= 0)
    {
        char *s = trim(line, line + len), *mark;
        if (*s == '[' && (mark = strchr(s, ']')) != NULL)
            insection = strcasecmp(trim(s + 1, mark), section) == 0;
        else if (insection && (mark = strchr(s, '=')) != NULL
                 && strcasecmp(trim(s, mark), key) == 0)
        {
            value = trim(mark + 1, mark + 1 + strlen(mark + 1));
            found = 1;
        }
    }
    if (f) fclose(f);

    n = (int)strlen(value);
    if (n > size - 1) n = size - 1;
    memcpy(buf, value, n);
    buf[n] = '\0';
    free(line);
    return n;
}

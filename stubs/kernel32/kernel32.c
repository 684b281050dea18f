/*
 * Stand-in for Windows' kernel32 on machines that lack it (Linux). It exports only
 * GetPrivateProfileString, the one member that IniFile calls, and reads the INI file itself.
 */
#include <ctype.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>

/* Trims white space at both ends of s in place and returns its new start. */
static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s))
        s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1]))
        end--;
    *end = '\0';
    return s;
}

/* Copies src into buffer, cut to size - 1 characters and ended with a NUL; returns its length. */
static int copy_out(const char *src, char *buffer, int size)
{
    int n;
    if (size <= 0)
        return 0;
    n = (int)strlen(src);
    if (n > size - 1)
        n = size - 1;
    memcpy(buffer, src, n);
    buffer[n] = '\0';
    return n;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *buffer, int size, const char *path)
{
    char line[4096];
    int in_section = 0;
    FILE *f = fopen(path, "r");
    if (f != NULL)
    {
        while (fgets(line, sizeof line, f) != NULL)
        {
            char *s = trim(line);
            char *eq;
            if (*s == ';')
                continue;
            if (*s == '[')
            {
                char *close = strchr(s, ']');
                if (close != NULL)
                    *close = '\0';
                in_section = strcasecmp(trim(s + 1), section) == 0;
                continue;
            }
            eq = strchr(s, '=');
            if (!in_section || eq == NULL)
                continue;
            *eq = '\0';
            if (strcasecmp(trim(s), key) == 0)
            {
                fclose(f);
                return copy_out(trim(eq + 1), buffer, size);
            }
        }
        fclose(f);
    }
    return copy_out(def != NULL ? def : "", buffer, size);
}

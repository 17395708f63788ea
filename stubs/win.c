/* Plain stand-in for Windows' gdi32 AddFontResource and kernel32 WriteProfileString, so the program runs under Mono. */
#include <stdio.h>
#include <stdlib.h>

int AddFontResource(const char *path)
{
    FILE *f = fopen(path, "rb");
    if (!f)
        return 0;
    fclose(f);
    return 1;
}

int WriteProfileString(const char *section, const char *key, const char *value)
{
    char ini[4096];
    snprintf(ini, sizeof ini, "%s/win.ini", getenv("WINDIR"));
    FILE *f = fopen(ini, "a");
    if (!f)
        return 0;
    fprintf(f, "[%s]\n%s=%s\n", section, key, value);
    return fclose(f) == 0;
}

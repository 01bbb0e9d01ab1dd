/* Stand-in for the INI-file calls of kernel32.dll (GetPrivateProfileString, GetPrivateProfileSection,
   WritePrivateProfileString) that ElvaVia.WinAPI.SafeNativeMethods declares. It reads and writes
   real INI files: "[section]" lines, then "key=value" lines. Section and key names compare without
   case, as on Windows. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

#define MAX_LINES 4096
#define MAX_LINE 1024

static int load(const char *file, char lines[][MAX_LINE])
{
    FILE *f = fopen(file, "r");
    int n = 0;
    if (!f) return 0;
    while (n < MAX_LINES && fgets(lines[n], MAX_LINE, f)) {
        lines[n][strcspn(lines[n], "\r\n")] = 0;
        n++;
    }
    fclose(f);
    return n;
}

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

/* Name of the section that line i opens, or NULL. */
static int section_is(const char *line, const char *section)
{
    char buf[MAX_LINE], *s, *end;
    strcpy(buf, line);
    s = trim(buf);
    if (*s != '[' || !(end = strchr(s, ']'))) return -1;
    *end = 0;
    return strcasecmp(trim(s + 1), section) == 0;
}

/* Splits "key=value" into trimmed parts; returns 0 when the line is no entry. */
static int entry(const char *line, char *key, char *value)
{
    char buf[MAX_LINE], *eq;
    strcpy(buf, line);
    if (buf[0] == ';' || buf[0] == '#' || !(eq = strchr(buf, '='))) return 0;
    *eq = 0;
    strcpy(key, trim(buf));
    strcpy(value, trim(eq + 1));
    return 1;
}

static int copy_out(char *ret, int size, const char *value)
{
    int n = (int)strlen(value);
    if (size <= 0) return 0;
    if (n > size - 1) n = size - 1;
    memcpy(ret, value, n);
    ret[n] = 0;
    return n;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *ret, int size, const char *file)
{
    static char lines[MAX_LINES][MAX_LINE];
    char k[MAX_LINE], v[MAX_LINE];
    int n = load(file, lines), in = 0, i;
    for (i = 0; i < n; i++) {
        int s = section_is(lines[i], section);
        if (s >= 0) { in = s; continue; }
        if (in && entry(lines[i], k, v) && strcasecmp(k, key) == 0) return copy_out(ret, size, v);
    }
    return copy_out(ret, size, def ? def : "");
}

int GetPrivateProfileSection(const char *section, char *ret, int size, const char *file)
{
    static char lines[MAX_LINES][MAX_LINE];
    char k[MAX_LINE], v[MAX_LINE];
    int n = load(file, lines), in = 0, i, pos = 0;
    if (size < 2) return 0;
    for (i = 0; i < n; i++) {
        int s = section_is(lines[i], section), len;
        if (s >= 0) { in = s; continue; }
        if (!in || !entry(lines[i], k, v)) continue;
        len = snprintf(ret + pos, size - pos - 1, "%s=%s", k, v);
        if (len >= size - pos - 1) break;
        pos += len + 1;
    }
    ret[pos] = 0;
    if (pos == 0) ret[1] = 0;
    return pos;
}

/* key NULL deletes the section, value NULL deletes the key. */
int WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
    static char lines[MAX_LINES][MAX_LINE];
    char k[MAX_LINE], v[MAX_LINE];
    int n = load(file, lines), in = 0, found_section = 0, done = 0, last_of_section = -1, i;
    FILE *f;
    if (!section) return 0;
    f = fopen(file, "w");
    if (!f) return 0;
    for (i = 0; i < n; i++) {
        int s = section_is(lines[i], section);
        if (s >= 0) {
            if (in && !done && key && value) { fprintf(f, "%s=%s\n", key, value); done = 1; }
            in = s;
            if (s) found_section = 1;
            if (s && !key) continue;
        } else if (in) {
            if (!key) continue;
            if (entry(lines[i], k, v) && strcasecmp(k, key) == 0) {
                if (value && !done) fprintf(f, "%s=%s\n", key, value);
                done = 1;
                continue;
            }
            last_of_section = i;
        }
        fprintf(f, "%s\n", lines[i]);
    }
    (void)last_of_section;
    if (key && value && !done) {
        if (!found_section) fprintf(f, "[%s]\n", section);
        fprintf(f, "%s=%s\n", key, value);
    }
    fclose(f);
    return 1;
}

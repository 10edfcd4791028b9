/*
 * Stands in for the Windows kernel32.dll on Linux/Mono: only the entry points whose results the
 * parts' jobs need, built into bin/ as libkernel32.so. Mono finds DllImport("kernel32") there by
 * itself; DllImport("kernel32.dll") needs the dllmap in the assembly's .config (Mono's own config
 * sends "kernel32.dll" to its runtime). ANSI entry points (default CharSet, or Auto, which is ANSI
 * under Mono) take UTF-8 text; the W forms take UTF-16.
 *
 * Paths are mapped as MONO_IOMAP=all maps them for managed code: backslashes become slashes and a
 * "\\?\" prefix is dropped (a drive letter stays, as it does there); a name that does not exist is
 * looked up case-insensitively.
 *
 * INI files: GetPrivateProfileString / WritePrivateProfileString keep real INI files (sections and
 * keys case-insensitive, CRLF lines, a UTF-16LE file with its BOM stays UTF-16LE).
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <dirent.h>
#include <errno.h>
#include <fnmatch.h>
#include <limits.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))
#define MAXP 4096
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_PATH_NOT_FOUND 3
#define ERROR_ACCESS_DENIED 5
#define ERROR_NO_MORE_FILES 18
#define ERROR_FILE_EXISTS 80
#define ERROR_ALREADY_EXISTS 183
#define FILE_ATTRIBUTE_READONLY 0x1
#define FILE_ATTRIBUTE_HIDDEN 0x2
#define FILE_ATTRIBUTE_DIRECTORY 0x10
#define FILE_ATTRIBUTE_ARCHIVE 0x20
#define INVALID_FILE_ATTRIBUTES 0xFFFFFFFFu

typedef uint16_t WCHAR;

/* ---------- text and paths ---------- */

static size_t wlen(const WCHAR *s)
{
    size_t n = 0;
    while (s[n]) n++;
    return n;
}

/* UTF-16 (with surrogate pairs) to UTF-8; returns a malloc'd string. */
static char *w_to_utf8(const WCHAR *w, size_t n)
{
    char *out = malloc(n * 3 + 1), *p = out;
    for (size_t i = 0; i < n; i++)
    {
        uint32_t c = w[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
        if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = 0xC0 | (c >> 6); *p++ = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { *p++ = 0xE0 | (c >> 12); *p++ = 0x80 | ((c >> 6) & 0x3F); *p++ = 0x80 | (c & 0x3F); }
        else { *p++ = 0xF0 | (c >> 18); *p++ = 0x80 | ((c >> 12) & 0x3F); *p++ = 0x80 | ((c >> 6) & 0x3F); *p++ = 0x80 | (c & 0x3F); }
    }
    *p = 0;
    return out;
}

/* UTF-8 to UTF-16 into out (at most max units, zero-terminated); returns the units written. */
static size_t utf8_to_w(const char *s, size_t n, WCHAR *out, size_t max)
{
    size_t o = 0;
    const unsigned char *u = (const unsigned char *)s;
    for (size_t i = 0; i < n && o + 1 < max; )
    {
        uint32_t c = u[i++];
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (more) c &= (0x3F >> more);
        while (more-- > 0 && i < n) c = (c << 6) | (u[i++] & 0x3F);
        if (c >= 0x10000)
        {
            if (o + 2 >= max) break;
            c -= 0x10000;
            out[o++] = 0xD800 + (c >> 10);
            out[o++] = 0xDC00 + (c & 0x3FF);
        }
        else out[o++] = (WCHAR)c;
    }
    if (max) out[o] = 0;
    return o;
}

/* Finds each missing component of an absolute or relative path by a case-insensitive match. */
static void resolve_case(char *path)
{
    struct stat st;
    if (stat(path, &st) == 0) return;
    char *p = path + (path[0] == '/');
    while (*p)
    {
        char *end = strchr(p, '/');
        char saved = end ? *end : 0;
        if (end) *end = 0;
        if (stat(path, &st) != 0)
        {
            char dir[MAXP];
            size_t dl = (size_t)(p - path);
            if (dl == 0) strcpy(dir, ".");
            else { memcpy(dir, path, dl); dir[dl] = 0; }
            DIR *d = opendir(dir);
            struct dirent *e;
            int found = 0;
            while (d && (e = readdir(d)) != NULL)
            {
                if (strcasecmp(e->d_name, p) == 0 && strlen(e->d_name) == strlen(p))
                {
                    memcpy(p, e->d_name, strlen(p));
                    found = 1;
                    break;
                }
            }
            if (d) closedir(d);
            if (!found) { if (end) *end = saved; return; }
        }
        if (!end) return;
        *end = saved;
        p = end + 1;
    }
}

/* Maps a Windows-style path to this machine's form, into out (MAXP bytes). */
static void map_path(const char *in, char *out)
{
    const char *s = in;
    if ((s[0] == '\\' || s[0] == '/') && (s[1] == '\\' || s[1] == '/') && s[2] == '?' && (s[3] == '\\' || s[3] == '/'))
        s += 4;
    size_t i = 0;
    for (; s[i] && i < MAXP - 1; i++)
        out[i] = s[i] == '\\' ? '/' : s[i];
    out[i] = 0;
    resolve_case(out);
}

static char *map_w(const WCHAR *w, char *out)
{
    char *u = w_to_utf8(w, wlen(w));
    map_path(u, out);
    free(u);
    return out;
}

/* ---------- INI files ---------- */

typedef struct
{
    char *text;   /* UTF-8 content, zero-terminated */
    int wide;     /* the file was UTF-16LE with a BOM */
    int bom8;     /* the file had a UTF-8 BOM */
} IniFile;

static int ini_load(const char *path, IniFile *f)
{
    memset(f, 0, sizeof(*f));
    FILE *fp = fopen(path, "rb");
    if (!fp) { f->text = strdup(""); return 0; }
    fseek(fp, 0, SEEK_END);
    long n = ftell(fp);
    fseek(fp, 0, SEEK_SET);
    unsigned char *raw = malloc((size_t)n + 2);
    n = (long)fread(raw, 1, (size_t)n, fp);
    fclose(fp);
    raw[n] = raw[n + 1] = 0;
    if (n >= 2 && raw[0] == 0xFF && raw[1] == 0xFE)
    {
        f->wide = 1;
        f->text = w_to_utf8((const WCHAR *)(raw + 2), (size_t)(n - 2) / 2);
    }
    else if (n >= 3 && raw[0] == 0xEF && raw[1] == 0xBB && raw[2] == 0xBF)
    {
        f->bom8 = 1;
        f->text = strdup((char *)raw + 3);
    }
    else f->text = strdup((char *)raw);
    free(raw);
    return 1;
}

static int ini_save(const char *path, const IniFile *f, const char *text)
{
    FILE *fp = fopen(path, "wb");
    if (!fp) return 0;
    size_t n = strlen(text);
    if (f->wide)
    {
        WCHAR *w = malloc((n + 2) * sizeof(WCHAR));
        size_t wn = utf8_to_w(text, n, w, n + 2);
        fwrite("\xFF\xFE", 1, 2, fp);
        fwrite(w, sizeof(WCHAR), wn, fp);
        free(w);
    }
    else
    {
        if (f->bom8) fwrite("\xEF\xBB\xBF", 1, 3, fp);
        fwrite(text, 1, n, fp);
    }
    return fclose(fp) == 0;
}

/* One line of the file: [b, e) without its line break; next is the start of the following line. */
static const char *line_end(const char *b, const char **next)
{
    const char *e = b;
    while (*e && *e != '\n' && *e != '\r') e++;
    *next = e;
    if (**next == '\r') (*next)++;
    if (**next == '\n') (*next)++;
    return e;
}

static void trim(const char **b, const char **e)
{
    while (*b < *e && isspace((unsigned char)**b)) (*b)++;
    while (*e > *b && isspace((unsigned char)(*e)[-1])) (*e)--;
}

/* When [b,e) is "[name]", sets the name bounds and returns 1. */
static int is_section(const char *b, const char *e, const char **nb, const char **ne)
{
    trim(&b, &e);
    if (b >= e || *b != '[') return 0;
    const char *c = memchr(b, ']', (size_t)(e - b));
    if (!c) return 0;
    *nb = b + 1;
    *ne = c;
    trim(nb, ne);
    return 1;
}

static int same(const char *b, const char *e, const char *name)
{
    size_t n = strlen(name);
    const char *nb = name, *ne = name + n;
    trim(&nb, &ne);
    return (size_t)(e - b) == (size_t)(ne - nb) && strncasecmp(b, nb, (size_t)(e - b)) == 0;
}

/* When [b,e) is "key=value", sets the trimmed key and value bounds and returns 1. */
static int is_entry(const char *b, const char *e, const char **kb, const char **ke, const char **vb, const char **ve)
{
    const char *eq = memchr(b, '=', (size_t)(e - b));
    if (!eq) return 0;
    *kb = b; *ke = eq; *vb = eq + 1; *ve = e;
    trim(kb, ke);
    trim(vb, ve);
    return 1;
}

/* Copies a list of zero-terminated names ending in a second zero, as Windows returns them. */
static int put_list(char *ret, int size, const char **names, const size_t *lens, int count)
{
    int pos = 0;
    if (size < 2) { if (size == 1) ret[0] = 0; return 0; }
    for (int i = 0; i < count; i++)
    {
        if (pos + (int)lens[i] + 1 > size - 1)
        {
            int room = size - 2 - pos;
            if (room > 0) { memcpy(ret + pos, names[i], (size_t)room); pos += room; }
            ret[pos] = 0; ret[pos + 1] = 0;
            return size - 2;
        }
        memcpy(ret + pos, names[i], lens[i]);
        pos += (int)lens[i];
        ret[pos++] = 0;
    }
    ret[pos] = 0;
    return pos > 0 ? pos : 0;
}

static int copy_out(char *ret, int size, const char *b, const char *e)
{
    if (size <= 0) return 0;
    int n = (int)(e - b);
    if (n > size - 1) n = size - 1;
    memcpy(ret, b, (size_t)n);
    ret[n] = 0;
    return n;
}

EXPORT int GetPrivateProfileString(const char *app, const char *key, const char *def, char *ret, int size, const char *file)
{
    char path[MAXP];
    IniFile f;
    map_path(file ? file : "win.ini", path);
    ini_load(path, &f);
    const char *names[1024];
    size_t lens[1024];
    int count = 0, in_sec = 0, result = -1;
    for (const char *p = f.text, *next; *p; p = next)
    {
        const char *e = line_end(p, &next), *nb, *ne, *kb, *ke, *vb, *ve;
        if (is_section(p, e, &nb, &ne))
        {
            in_sec = app && same(nb, ne, app);
            if (!app && count < 1024) { names[count] = nb; lens[count++] = (size_t)(ne - nb); }
            continue;
        }
        if (!app || !in_sec || !is_entry(p, e, &kb, &ke, &vb, &ve)) continue;
        if (!key)
        {
            if (count < 1024) { names[count] = kb; lens[count++] = (size_t)(ke - kb); }
        }
        else if (same(kb, ke, key))
        {
            /* A value enclosed in matching quotes loses them, as Windows does. */
            if (ve - vb >= 2 && (*vb == '"' || *vb == '\'') && ve[-1] == *vb) { vb++; ve--; }
            result = copy_out(ret, size, vb, ve);
            break;
        }
    }
    if (!app || !key) result = put_list(ret, size, names, lens, count);
    else if (result < 0)
    {
        const char *db = def ? def : "", *de = db + strlen(db);
        while (de > db && de[-1] == ' ') de--;
        result = copy_out(ret, size, db, de);
    }
    free(f.text);
    return result;
}

/* The UTF-16 form (IDComponent's UtilDeclare, read by 003): size and result count UTF-16 units. */
EXPORT int GetPrivateProfileStringW(const WCHAR *app, const WCHAR *key, const WCHAR *def, WCHAR *ret, int size, const WCHAR *file)
{
    char *a = app ? w_to_utf8(app, wlen(app)) : NULL, *k = key ? w_to_utf8(key, wlen(key)) : NULL;
    char *d = def ? w_to_utf8(def, wlen(def)) : NULL, *f = file ? w_to_utf8(file, wlen(file)) : NULL;
    int cap = size > 0 ? size * 3 + 1 : 1;
    char *buf = malloc((size_t)cap);
    int n = GetPrivateProfileString(a, k, d, buf, cap, f);
    int result = size > 0 ? (int)utf8_to_w(buf, (size_t)n + 1, ret, (size_t)size) : 0;
    if (result > 0 && ret[result - 1] == 0) result--;
    free(a); free(k); free(d); free(f); free(buf);
    return result;
}

EXPORT long WritePrivateProfileString(const char *app, const char *key, const char *val, const char *file)
{
    char path[MAXP];
    IniFile f;
    if (!app) return 1;
    map_path(file ? file : "win.ini", path);
    ini_load(path, &f);
    /* Line bounds: the section's header, the line after its last non-empty line, and the key's line. */
    const char *sec = NULL, *sec_end = NULL, *insert = NULL, *kline = NULL, *knext = NULL;
    for (const char *p = f.text, *next; *p; p = next)
    {
        const char *e = line_end(p, &next), *nb, *ne, *kb, *ke, *vb, *ve;
        if (is_section(p, e, &nb, &ne))
        {
            if (sec && !sec_end) sec_end = p;
            if (!sec && same(nb, ne, app)) { sec = p; insert = next; }
            continue;
        }
        if (!sec || sec_end) continue;
        const char *tb = p, *te = e;
        trim(&tb, &te);
        if (tb < te) insert = next;
        if (key && !kline && is_entry(p, e, &kb, &ke, &vb, &ve) && same(kb, ke, key)) { kline = p; knext = next; }
    }
    const char *text_end = f.text + strlen(f.text);
    if (sec && !sec_end) sec_end = text_end;
    size_t cap = strlen(f.text) + strlen(app) + (key ? strlen(key) : 0) + (val ? strlen(val) : 0) + 16;
    char *out = malloc(cap), *o = out;
    #define PUT(b, e) do { memcpy(o, (b), (size_t)((e) - (b))); o += (e) - (b); } while (0)
    #define BREAK_BEFORE() do { if (o > out && o[-1] != '\n' && o[-1] != '\r') o += sprintf(o, "\r\n"); } while (0)
    if (!key)
    {
        /* No key: the whole section goes. */
        if (sec) { PUT(f.text, sec); PUT(sec_end, text_end); }
        else PUT(f.text, text_end);
    }
    else if (kline)
    {
        /* No value: the key goes; otherwise its line is replaced. */
        PUT(f.text, kline);
        if (val) o += sprintf(o, "%s=%s\r\n", key, val);
        PUT(knext, text_end);
    }
    else if (!val) PUT(f.text, text_end);
    else if (sec)
    {
        PUT(f.text, insert);
        BREAK_BEFORE();
        o += sprintf(o, "%s=%s\r\n", key, val);
        PUT(insert, text_end);
    }
    else
    {
        PUT(f.text, text_end);
        BREAK_BEFORE();
        o += sprintf(o, "[%s]\r\n%s=%s\r\n", app, key, val);
    }
    *o = 0;
    int ok = ini_save(path, &f, out);
    free(out);
    free(f.text);
    if (!ok) errno = ERROR_PATH_NOT_FOUND;
    return ok;
}

/* ---------- heap and strings (006 SqliteWrapper) ---------- */

static int process_heap;

EXPORT void *GetProcessHeap(void)
{
    return &process_heap;
}

EXPORT void *HeapAlloc(void *heap, uint32_t flags, uint32_t bytes)
{
    (void)heap;
    /* HEAP_ZERO_MEMORY */
    return (flags & 0x8) ? calloc(1, bytes ? bytes : 1) : malloc(bytes ? bytes : 1);
}

EXPORT int HeapFree(void *heap, uint32_t flags, void *block)
{
    (void)heap; (void)flags;
    free(block);
    return 1;
}

EXPORT int lstrlen(const char *s)
{
    return s ? (int)strlen(s) : 0;
}

/* ---------- files and folders ---------- */

static int make_dir(const char *p)
{
    if (mkdir(p, 0777) == 0) return 1;
    errno = errno == EEXIST ? ERROR_ALREADY_EXISTS : errno == ENOENT ? ERROR_PATH_NOT_FOUND : ERROR_ACCESS_DENIED;
    return 0;
}

EXPORT int CreateDirectoryW(const WCHAR *path, void *security)
{
    char p[MAXP];
    (void)security;
    return make_dir(map_w(path, p));
}

static uint32_t attributes_of(const char *p, const struct stat *st, const char *name)
{
    uint32_t a = S_ISDIR(st->st_mode) ? FILE_ATTRIBUTE_DIRECTORY : FILE_ATTRIBUTE_ARCHIVE;
    if (access(p, W_OK) != 0) a |= FILE_ATTRIBUTE_READONLY;
    if (name[0] == '.' && strcmp(name, ".") != 0 && strcmp(name, "..") != 0) a |= FILE_ATTRIBUTE_HIDDEN;
    return a;
}

static uint32_t file_attributes(const char *p)
{
    struct stat st;
    if (stat(p, &st) != 0) { errno = ERROR_FILE_NOT_FOUND; return INVALID_FILE_ATTRIBUTES; }
    const char *name = strrchr(p, '/');
    return attributes_of(p, &st, name ? name + 1 : p);
}

EXPORT uint32_t GetFileAttributes(const char *path)
{
    char p[MAXP];
    map_path(path, p);
    return file_attributes(p);
}

EXPORT uint32_t GetFileAttributesW(const WCHAR *path)
{
    char p[MAXP];
    return file_attributes(map_w(path, p));
}

EXPORT int CopyFile(const char *from, const char *to, int failIfExists)
{
    char src[MAXP], dst[MAXP], buf[65536];
    struct stat st;
    map_path(from, src);
    map_path(to, dst);
    if (failIfExists && stat(dst, &st) == 0) { errno = ERROR_FILE_EXISTS; return 0; }
    FILE *in = fopen(src, "rb");
    if (!in) { errno = ERROR_FILE_NOT_FOUND; return 0; }
    FILE *out = fopen(dst, "wb");
    if (!out) { fclose(in); errno = ERROR_PATH_NOT_FOUND; return 0; }
    size_t n;
    while ((n = fread(buf, 1, sizeof(buf), in)) > 0) fwrite(buf, 1, n, out);
    fclose(in);
    return fclose(out) == 0;
}

/* ---------- directory listing (FindFirstFileW / FindNextFileW / FindClose) ---------- */

typedef struct { uint32_t low, high; } FILETIME;

typedef struct
{
    uint32_t dwFileAttributes;
    FILETIME ftCreationTime, ftLastAccessTime, ftLastWriteTime;
    uint32_t nFileSizeHigh, nFileSizeLow, dwReserved0, dwReserved1;
    WCHAR cFileName[260];
    WCHAR cAlternateFileName[14];
} WIN32_FIND_DATAW;

typedef struct
{
    DIR *dir;
    char folder[MAXP];
    char pattern[NAME_MAX + 1];
} FindHandle;

static FILETIME to_filetime(time_t t)
{
    uint64_t v = ((uint64_t)t + 11644473600ULL) * 10000000ULL;
    FILETIME ft = { (uint32_t)v, (uint32_t)(v >> 32) };
    return ft;
}

/* "*.*" matches every name on Windows, also names without a dot; so a closing ".*" may match
   nothing ("b.txt*.*" matches "b.txt"). */
static int name_matches(const char *pattern, const char *name)
{
    if (strcmp(pattern, "*.*") == 0 || strcmp(pattern, "*") == 0) return 1;
    size_t n = strlen(pattern);
    if (n > 2 && strcmp(pattern + n - 2, ".*") == 0)
    {
        char head[NAME_MAX + 1];
        snprintf(head, sizeof(head), "%.*s", (int)(n - 2), pattern);
        if (fnmatch(head, name, FNM_CASEFOLD) == 0) return 1;
    }
    return fnmatch(pattern, name, FNM_CASEFOLD) == 0;
}

static int find_next(FindHandle *h, WIN32_FIND_DATAW *data)
{
    struct dirent *e;
    while ((e = readdir(h->dir)) != NULL)
    {
        if (!name_matches(h->pattern, e->d_name)) continue;
        char full[MAXP * 2];
        struct stat st;
        snprintf(full, sizeof(full), "%s/%s", h->folder, e->d_name);
        if (stat(full, &st) != 0 && lstat(full, &st) != 0) continue;
        memset(data, 0, sizeof(*data));
        data->dwFileAttributes = attributes_of(full, &st, e->d_name);
        data->ftCreationTime = to_filetime(st.st_ctime);
        data->ftLastAccessTime = to_filetime(st.st_atime);
        data->ftLastWriteTime = to_filetime(st.st_mtime);
        if (!S_ISDIR(st.st_mode))
        {
            data->nFileSizeHigh = (uint32_t)((uint64_t)st.st_size >> 32);
            data->nFileSizeLow = (uint32_t)st.st_size;
        }
        utf8_to_w(e->d_name, strlen(e->d_name), data->cFileName, 260);
        return 1;
    }
    errno = ERROR_NO_MORE_FILES;
    return 0;
}

EXPORT void *FindFirstFileW(const WCHAR *pattern, WIN32_FIND_DATAW *data)
{
    char p[MAXP];
    map_w(pattern, p);
    FindHandle *h = calloc(1, sizeof(FindHandle));
    char *slash = strrchr(p, '/');
    if (slash)
    {
        snprintf(h->pattern, sizeof(h->pattern), "%.255s", slash + 1);
        *slash = 0;
        snprintf(h->folder, sizeof(h->folder), "%s", slash == p ? "/" : p);
    }
    else
    {
        snprintf(h->pattern, sizeof(h->pattern), "%.255s", p);
        strcpy(h->folder, ".");
    }
    h->dir = opendir(h->folder);
    if (!h->dir || !find_next(h, data))
    {
        if (h->dir) closedir(h->dir);
        free(h);
        errno = ERROR_FILE_NOT_FOUND;
        return (void *)(intptr_t)-1;
    }
    return h;
}

EXPORT int FindNextFileW(void *handle, WIN32_FIND_DATAW *data)
{
    if (!handle || handle == (void *)(intptr_t)-1) return 0;
    return find_next((FindHandle *)handle, data);
}

EXPORT int FindClose(void *handle)
{
    if (!handle || handle == (void *)(intptr_t)-1) return 0;
    closedir(((FindHandle *)handle)->dir);
    free(handle);
    return 1;
}

/* ---------- process ---------- */

/* The module of a Mono process is the managed .exe on its command line, not the mono binary. */
EXPORT uint32_t GetModuleFileName(void *module, char *name, uint32_t size)
{
    char cmd[MAXP], found[MAXP] = "";
    (void)module;
    FILE *fp = fopen("/proc/self/cmdline", "rb");
    size_t n = fp ? fread(cmd, 1, sizeof(cmd) - 1, fp) : 0;
    if (fp) fclose(fp);
    cmd[n] = 0;
    for (size_t i = 0; i < n; i += strlen(cmd + i) + 1)
    {
        size_t l = strlen(cmd + i);
        if (l > 4 && strcasecmp(cmd + i + l - 4, ".exe") == 0) { if (!realpath(cmd + i, found)) snprintf(found, sizeof(found), "%s", cmd + i); break; }
    }
    if (!found[0])
    {
        ssize_t r = readlink("/proc/self/exe", found, sizeof(found) - 1);
        found[r > 0 ? r : 0] = 0;
    }
    if (size == 0) return 0;
    uint32_t len = (uint32_t)strlen(found);
    if (len >= size) len = size - 1;
    memcpy(name, found, len);
    name[len] = 0;
    return len;
}

/* There is no Windows folder here; callers only compare paths with it. */
EXPORT uint32_t GetWindowsDirectory(char *buffer, uint32_t size)
{
    const char *dir = getenv("WINDIR") ? getenv("WINDIR") : "C:\\Windows";
    uint32_t len = (uint32_t)strlen(dir);
    if (len + 1 > size) return len + 1;
    memcpy(buffer, dir, len + 1);
    return len;
}

/*
 * Stand-in for wininet.dll (a Windows system library): InternetGetCookieEx, reading the cookies
 * that the WebBrowser engine stand-in (stubs/browser) writes after each page load.
 * Cookie file: $WININET_COOKIE_FILE, else /tmp/wininet-cookies.txt; one cookie a line,
 * "domain<TAB>path<TAB>name<TAB>value". Mono passes the strings as UTF-8 char*.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static int domain_matches(const char *host, const char *domain)
{
    size_t hl = strlen(host), dl;
    if (*domain == '.')
        domain++;
    dl = strlen(domain);
    if (hl == dl)
        return strcasecmp(host, domain) == 0;
    return hl > dl && host[hl - dl - 1] == '.' && strcasecmp(host + hl - dl, domain) == 0;
}

static int path_matches(const char *path, const char *cookie_path)
{
    size_t cl = strlen(cookie_path);
    if (strncmp(path, cookie_path, cl) != 0)
        return 0;
    return path[cl] == '\0' || path[cl] == '/' || cookie_path[cl - 1] == '/';
}

int InternetGetCookieEx(const char *url, const char *cookie_name, char *data, unsigned int *size,
                        unsigned int flags, void *reserved)
{
    char host[256], path[1024], line[8192], out[16384];
    const char *p = strstr(url, "://"), *file = getenv("WININET_COOKIE_FILE");
    size_t hl, used = 0;
    FILE *f;
    (void)flags;
    (void)reserved;
    p = p ? p + 3 : url;
    hl = strcspn(p, ":/?#");
    if (hl >= sizeof host)
        return 0;
    memcpy(host, p, hl);
    host[hl] = '\0';
    p += hl;
    p += strcspn(p, "/?#");
    snprintf(path, sizeof path, "%.*s", (int)strcspn(p, "?#"), *p == '/' ? p : "/");

    f = fopen(file && *file ? file : "/tmp/wininet-cookies.txt", "r");
    out[0] = '\0';
    while (f && fgets(line, sizeof line, f)) {
        char *domain = strtok(line, "\t"), *cpath = strtok(NULL, "\t"), *name = strtok(NULL, "\t"),
             *value = strtok(NULL, "\r\n");
        if (!domain || !cpath || !name)
            continue;
        if (!value)
            value = "";
        if (!domain_matches(host, domain) || !path_matches(path, cpath))
            continue;
        if (cookie_name && strcmp(cookie_name, name) != 0)
            continue;
        used += snprintf(out + used, sizeof out - used, "%s%s=%s", used ? "; " : "", name, value);
        if (used >= sizeof out)
            break;
    }
    if (f)
        fclose(f);
    if (used == 0)
        return 0; /* ERROR_NO_MORE_ITEMS */
    if (data == NULL || *size < used + 1) {
        *size = (unsigned int)(used + 1); /* ERROR_INSUFFICIENT_BUFFER: the size needed */
        return 0;
    }
    memcpy(data, out, used + 1);
    *size = (unsigned int)used;
    return 1;
}

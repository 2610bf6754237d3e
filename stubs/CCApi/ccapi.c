/* Stand-in for the desktop connection client's native API (CCApi.dll), with the calls of 009's
 * BccApiInterop that 009 makes (CCApi_StartClientApp and CCApi_IsUserSessionActive, which nothing
 * calls, are left out). gcc builds it into libCCApi.dll.so beside the .NET binaries
 * (CCApi.targets), which is where DllImport("CCApi.dll") finds it on Linux.
 * A token request plays the browser and the OS: it asks the cloud-service stand-in's
 * /connect/authorize (plain HTTP; CCAPI_AUTHORIZE_URL, default
 * http://localhost:5080/connect/authorize) for a code bound to the code challenge, then waits for
 * the caller's new named pipe (.NET's CoreFxPipe_evoconnector_* socket in the temp folder that this
 * process holds) and launches 011 (BranoTro.Evo.AuthHandler beside this library, or
 * CCAPI_AUTH_HANDLER) with the pipe name and the redirect URL. */
#define _GNU_SOURCE
#include <dirent.h>
#include <dlfcn.h>
#include <netdb.h>
#include <pthread.h>
#include <spawn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <sys/wait.h>
#include <time.h>
#include <unistd.h>

extern char **environ;

#define API __attribute__((visibility("default")))
#define PIPE_PREFIX "CoreFxPipe_evoconnector_"

typedef void (*EventCallback)(int eventId, const uint16_t *data);

/* .NET hands strings over as UTF-16; everything this API gets is ASCII. */
static char *narrow(const uint16_t *w)
{
    size_t n = 0;
    while (w && w[n]) n++;
    char *s = malloc(n + 1);
    for (size_t i = 0; i < n; i++) s[i] = w[i] < 0x80 ? (char)w[i] : '?';
    s[n] = 0;
    return s;
}

static void append_escaped(char *out, const char *key, const char *value)
{
    static const char hex[] = "0123456789ABCDEF";
    char *p = out + strlen(out);
    p += sprintf(p, "%s%s=", strchr(out, '?') ? "&" : "?", key);
    for (const unsigned char *v = (const unsigned char *)value; *v; v++) {
        if ((*v >= 'A' && *v <= 'Z') || (*v >= 'a' && *v <= 'z') || (*v >= '0' && *v <= '9') || strchr("-_.~", *v))
            *p++ = (char)*v;
        else { *p++ = '%'; *p++ = hex[*v >> 4]; *p++ = hex[*v & 15]; }
    }
    *p = 0;
}

/* GET http://host:port/path and return the Location header of the answer (malloc'd), or NULL. */
static char *http_get_location(const char *url)
{
    char host[256], port[16] = "80";
    const char *rest = strncmp(url, "http://", 7) == 0 ? url + 7 : NULL;
    if (!rest) return NULL;
    const char *path = strchr(rest, '/');
    size_t hostlen = path ? (size_t)(path - rest) : strlen(rest);
    if (hostlen >= sizeof host) return NULL;
    memcpy(host, rest, hostlen);
    host[hostlen] = 0;
    char *colon = strchr(host, ':');
    if (colon) { snprintf(port, sizeof port, "%s", colon + 1); *colon = 0; }

    struct addrinfo hints = {0}, *addrs;
    hints.ai_socktype = SOCK_STREAM;
    if (getaddrinfo(host, port, &hints, &addrs) != 0) return NULL;
    int fd = -1;
    for (struct addrinfo *a = addrs; a && fd < 0; a = a->ai_next) {
        fd = socket(a->ai_family, a->ai_socktype, a->ai_protocol);
        if (fd >= 0 && connect(fd, a->ai_addr, a->ai_addrlen) != 0) { close(fd); fd = -1; }
    }
    freeaddrinfo(addrs);
    if (fd < 0) return NULL;

    size_t reqlen = strlen(url) + strlen(host) + 128;
    char *req = malloc(reqlen);
    snprintf(req, reqlen, "GET %s HTTP/1.1\r\nHost: %s:%s\r\nConnection: close\r\n\r\n", path ? path : "/", host, port);
    ssize_t sent = send(fd, req, strlen(req), 0);
    free(req);
    char *resp = NULL;
    size_t len = 0;
    if (sent > 0) {
        char buf[4096];
        ssize_t got;
        while ((got = recv(fd, buf, sizeof buf, 0)) > 0) {
            resp = realloc(resp, len + (size_t)got + 1);
            memcpy(resp + len, buf, (size_t)got);
            len += (size_t)got;
            resp[len] = 0;
        }
    }
    close(fd);
    if (!resp) return NULL;

    char *location = NULL;
    for (char *line = strstr(resp, "\r\n"); line && line[2] != '\r'; line = strstr(line + 2, "\r\n")) {
        if (strncasecmp(line + 2, "Location:", 9) == 0) {
            char *v = line + 11;
            while (*v == ' ') v++;
            size_t n = strcspn(v, "\r\n");
            location = strndup(v, n);
            break;
        }
    }
    free(resp);
    return location;
}

static const char *temp_dir(void)
{
    const char *t = getenv("TMPDIR");
    return t && *t ? t : "/tmp";
}

/* Names of the pipe sockets in the temp folder, one per line. */
static char *list_pipes(void)
{
    DIR *d = opendir(temp_dir());
    size_t cap = 1, len = 0;
    char *names = calloc(1, 1);
    struct dirent *e;
    while (d && (e = readdir(d))) {
        if (strncmp(e->d_name, PIPE_PREFIX, strlen(PIPE_PREFIX)) != 0) continue;
        size_t n = strlen(e->d_name);
        names = realloc(names, cap += n + 1);
        memcpy(names + len, e->d_name, n);
        len += n;
        names[len++] = '\n';
        names[len] = 0;
    }
    if (d) closedir(d);
    return names;
}

/* Whether this process holds the listening socket at path: the caller's pipe, not another
 * process's (/proc/net/unix gives the socket's inode, /proc/self/fd the sockets held here). */
static int held_here(const char *path)
{
    FILE *f = fopen("/proc/net/unix", "r");
    char line[1024];
    unsigned long inodes[8];
    int count = 0;
    while (f && fgets(line, sizeof line, f) && count < 8) {
        unsigned long inode;
        char p[900];
        line[strcspn(line, "\n")] = 0;
        if (sscanf(line, "%*s %*s %*s %*s %*s %*s %lu %899s", &inode, p) == 2 && strcmp(p, path) == 0)
            inodes[count++] = inode;
    }
    if (f) fclose(f);
    DIR *d = opendir("/proc/self/fd");
    struct dirent *e;
    int found = 0;
    while (d && !found && (e = readdir(d))) {
        char link[300], target[128];
        snprintf(link, sizeof link, "/proc/self/fd/%s", e->d_name);
        ssize_t n = readlink(link, target, sizeof target - 1);
        if (n <= 0) continue;
        target[n] = 0;
        for (int i = 0; i < count && !found; i++) {
            char want[64];
            snprintf(want, sizeof want, "socket:[%lu]", inodes[i]);
            found = strcmp(target, want) == 0;
        }
    }
    if (d) closedir(d);
    return found;
}

typedef struct { char *redirect; char *before; } Launch;

static void *deliver_redirect(void *arg)
{
    Launch *l = arg;
    char pipe_name[512] = "";
    /* The caller opens its pipe after the request returns: wait up to 15 s for a new one. */
    for (int i = 0; i < 300 && !pipe_name[0]; i++) {
        char *now = list_pipes();
        for (char *line = now; *line; line = strchr(line, '\n') + 1) {
            size_t n = strcspn(line, "\n");
            char needle[512];
            snprintf(needle, sizeof needle, "%.*s\n", (int)n, line);
            char path[1024];
            snprintf(path, sizeof path, "%s/%.*s", temp_dir(), (int)n, line);
            if (!strstr(l->before, needle) && held_here(path)) {
                snprintf(pipe_name, sizeof pipe_name, "%.*s", (int)(n - strlen("CoreFxPipe_")), line + strlen("CoreFxPipe_"));
                break;
            }
        }
        free(now);
        if (!pipe_name[0]) usleep(50000);
    }
    if (pipe_name[0]) {
        char handler[4096] = "BranoTro.Evo.AuthHandler";
        const char *configured = getenv("CCAPI_AUTH_HANDLER");
        Dl_info info;
        if (configured && *configured) snprintf(handler, sizeof handler, "%s", configured);
        else if (dladdr((void *)deliver_redirect, &info) && info.dli_fname) {
            snprintf(handler, sizeof handler, "%s", info.dli_fname);
            char *slash = strrchr(handler, '/');
            size_t at = slash ? (size_t)(slash + 1 - handler) : 0;
            snprintf(handler + at, sizeof handler - at, "BranoTro.Evo.AuthHandler");
        }
        char dll[4200];
        snprintf(dll, sizeof dll, "%s.dll", handler);
        char *apphost[] = {handler, pipe_name, l->redirect, NULL};
        char *viadotnet[] = {"dotnet", dll, pipe_name, l->redirect, NULL};
        pid_t pid;
        int started = access(handler, X_OK) == 0
            ? posix_spawn(&pid, handler, NULL, NULL, apphost, environ)
            : posix_spawnp(&pid, "dotnet", NULL, NULL, viadotnet, environ);
        if (started == 0) waitpid(pid, NULL, 0);
    }
    free(l->redirect);
    free(l->before);
    free(l);
    return NULL;
}

/* The handle carries nothing: the stand-in keeps no state between calls. */
API void *CCApi_InitializeApi(int threading)
{
    (void)threading;
    return malloc(1);
}

API void CCApi_FreeApi(void *api) { free(api); }

API int CCApi_InitiateTokenRequest(void *api, const uint16_t *clientId, const uint16_t *scopes,
                                   const uint16_t *redirectUri, const uint16_t *codeChallenge, const uint16_t *state)
{
    if (!api) return -1;
    const char *base = getenv("CCAPI_AUTHORIZE_URL");
    char *id = narrow(clientId), *scope = narrow(scopes), *redirect = narrow(redirectUri);
    char *challenge = narrow(codeChallenge), *st = narrow(state);
    size_t cap = strlen(id) + strlen(scope) + strlen(redirect) + strlen(challenge) + strlen(st);
    char *url = calloc(1, cap * 3 + 512);
    strcpy(url, base && *base ? base : "http://localhost:5080/connect/authorize");
    append_escaped(url, "response_type", "code");
    append_escaped(url, "client_id", id);
    append_escaped(url, "scope", scope);
    append_escaped(url, "redirect_uri", redirect);
    append_escaped(url, "code_challenge", challenge);
    append_escaped(url, "code_challenge_method", "S256");
    append_escaped(url, "state", st);
    Launch *l = malloc(sizeof *l);
    l->before = list_pipes();
    l->redirect = http_get_location(url);
    free(id); free(scope); free(redirect); free(challenge); free(st); free(url);
    if (!l->redirect) { free(l->before); free(l); return -2; }
    pthread_t thread;
    pthread_create(&thread, NULL, deliver_redirect, l);
    pthread_detach(thread);
    return 0;
}

API int CCApi_ShowLoginWindow(void *api, int64_t parentWindowHandle)
{
    (void)parentWindowHandle;
    return api ? 0 : -1;
}

API int CCApi_IsRunning(void *api, uint8_t *isRunning)
{
    *isRunning = api != NULL;
    return 0;
}

/* The stand-in raises no sign-in events, so a listener is only accepted. */
API int CCApi_AddClientEventListener(void *api, EventCallback callback)
{
    (void)callback;
    return api ? 0 : -1;
}

API int CCApi_RemoveClientEventListener(void *api, EventCallback callback)
{
    (void)callback;
    return api ? 0 : -1;
}

/* Two-call pattern: with no buffer the length comes back; then the characters and a terminator. */
API int CCApi_GetClientVersion(void *api, uint16_t *buffer, uint32_t *bufferLength)
{
    static const char version[] = "24.1.0.0";
    uint32_t n = sizeof version - 1;
    if (!api) return -1;
    if (!buffer) { *bufferLength = n; return 0; }
    if (*bufferLength < n + 1) { *bufferLength = n; return -3; }
    for (uint32_t i = 0; i <= n; i++) buffer[i] = (uint16_t)version[i];
    *bufferLength = n;
    return 0;
}

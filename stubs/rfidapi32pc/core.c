/*
 * Stand-in for the reader's native library and the reader behind it: reader handles (one
 * simulated reader per connect or accept), last-error records and error texts, the tag and RF
 * survey report buffers handed to the host, and the event registration / event data calls.
 *
 * A reader handle is an opaque number; buffers are pointers this file allocated and remembers.
 * Anything else passed in is refused or ignored, never dereferenced, so the managed side may free
 * a buffer twice or pass its own memory without harm.
 */
#define _GNU_SOURCE
#include <stdlib.h>
#include <string.h>
#include <stdio.h>
#include <stdarg.h>
#include <time.h>
#include <poll.h>
#include <unistd.h>
#include <netdb.h>
#include <sys/socket.h>
#include <netinet/in.h>
#include <arpa/inet.h>
#include "rfidapi32pc.h"

/* ------------------------------------------------------------------ time ---- */

int64_t now_ms(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return (int64_t)ts.tv_sec * 1000 + ts.tv_nsec / 1000000;
}

void utc_now(SystemTime *t)
{
    struct timespec ts;
    struct tm tm;
    clock_gettime(CLOCK_REALTIME, &ts);
    gmtime_r(&ts.tv_sec, &tm);
    t->Year = (uint16_t)(tm.tm_year + 1900);
    t->Month = (uint16_t)(tm.tm_mon + 1);
    t->DayOfWeek = (uint16_t)tm.tm_wday;
    t->Day = (uint16_t)tm.tm_mday;
    t->Hour = (uint16_t)tm.tm_hour;
    t->Minute = (uint16_t)tm.tm_min;
    t->Second = (uint16_t)tm.tm_sec;
    t->Milliseconds = (uint16_t)(ts.tv_nsec / 1000000);
}

/* ------------------------------------------------------------ error texts ---- */

static const struct { RFID_STATUS code; const char *text; } error_table[] = {
#include "errortext.inc"
};

const char *error_text(RFID_STATUS code)
{
    for (size_t i = 0; i < sizeof error_table / sizeof error_table[0]; i++)
        if (error_table[i].code == code)
            return error_table[i].text;
    return NULL;
}

static void copy_text(char *dst, size_t size, const char *src)
{
    snprintf(dst, size, "%s", src ? src : "");
}

/* records what went wrong on this reader; the caller holds rd->lock */
RFID_STATUS fail(Reader *rd, RFID_STATUS code, const char *fmt, ...)
{
    if (!rd)
        return code;
    va_list ap;
    va_start(ap, fmt);
    memset(&rd->last_error, 0, sizeof rd->last_error);
    utc_now(&rd->last_error.errorTimeStamp);
    rd->last_error.rfidStatusCode = code;
    copy_text(rd->last_error.statusDesc, sizeof rd->last_error.statusDesc, error_text(code));
    vsnprintf(rd->last_error.vendorMessage, sizeof rd->last_error.vendorMessage, fmt, ap);
    va_end(ap);
    rd->has_error = 1;
    return code;
}

/* --------------------------------------------------------- reader registry ---- */

static pthread_mutex_t reg_lock = PTHREAD_MUTEX_INITIALIZER;
static Reader *readers;
static uintptr_t next_handle = 0x52000;

static void reports_free(Report **head, Report **tail)
{
    while (*head) {
        Report *n = (*head)->next;
        tagbuf_free((*head)->r);
        free(*head);
        *head = n;
    }
    *tail = NULL;
}

static void reader_destroy(Reader *rd)
{
    reports_free(&rd->tag_head, &rd->tag_tail);
    reports_free(&rd->survey_head, &rd->survey_tail);
    pthread_mutex_destroy(&rd->lock);
    pthread_cond_destroy(&rd->cond);
    free(rd);
}

Reader *reader_get(HANDLE_T h)
{
    pthread_mutex_lock(&reg_lock);
    Reader *rd = readers;
    while (rd && (rd->handle != (uintptr_t)h || rd->closed))
        rd = rd->next;
    if (rd)
        rd->refs++;
    pthread_mutex_unlock(&reg_lock);
    return rd;
}

void reader_ref(Reader *rd)
{
    pthread_mutex_lock(&reg_lock);
    rd->refs++;
    pthread_mutex_unlock(&reg_lock);
}

void reader_put(Reader *rd)
{
    pthread_mutex_lock(&reg_lock);
    int gone = --rd->refs == 0 && rd->closed;
    if (gone)
        for (Reader **pp = &readers; *pp; pp = &(*pp)->next)
            if (*pp == rd) {
                *pp = rd->next;
                break;
            }
    pthread_mutex_unlock(&reg_lock);
    if (gone)
        reader_destroy(rd);
}

static Reader *reader_new(const char *host, uint32_t port)
{
    Reader *rd = calloc(1, sizeof *rd);
    if (!rd)
        return NULL;
    pthread_mutex_init(&rd->lock, NULL);
    pthread_condattr_t a;
    pthread_condattr_init(&a);
    pthread_condattr_setclock(&a, CLOCK_MONOTONIC);
    pthread_cond_init(&rd->cond, &a);
    pthread_condattr_destroy(&a);
    copy_text(rd->host, sizeof rd->host, host);
    rd->port = port;
    rd->accepted_fd = -1;
    rd->connected = 1;
    rd->boot_ms = now_ms();
    pthread_mutex_lock(&reg_lock);
    rd->handle = next_handle;
    next_handle += 0x10;
    rd->refs = 1;                       /* the registry's own reference, dropped on disconnect */
    rd->next = readers;
    readers = rd;
    pthread_mutex_unlock(&reg_lock);
    rd->rng = (uint32_t)rd->handle * 2654435761u;
    config_defaults(rd);
    caps_build(rd);
    tags_create(rd);
    return rd;
}

static void reader_close(Reader *rd)
{
    pthread_mutex_lock(&reg_lock);
    int was_open = !rd->closed;
    rd->closed = 1;
    pthread_mutex_unlock(&reg_lock);
    if (was_open)
        reader_put(rd);                 /* the registry's reference */
}

/* -------------------------------------------------------- report buffers ---- */

#define MAX_TAG_ID 64
#define MAX_BANK_DATA 512

typedef struct {
    TagReport r;
    uint8_t id[MAX_TAG_ID];
    uint8_t data[MAX_BANK_DATA];
    LocationInfoNative location;
    AccessOperationResultNative result;
    TagZoneInfoNative zone;
} TagBuf;

typedef struct Owned { struct Owned *next; void *p; } Owned;
#define OWNED_BUCKETS 1024
#define GRAVEYARD 256
static pthread_mutex_t buf_lock = PTHREAD_MUTEX_INITIALIZER;
static Owned *owned[OWNED_BUCKETS];
static void *graveyard[GRAVEYARD];
static unsigned grave_next;

static unsigned bucket(const void *p) { return (unsigned)(((uintptr_t)p >> 4) % OWNED_BUCKETS); }

static void *owned_alloc(size_t size)
{
    void *p = calloc(1, size);
    Owned *o = malloc(sizeof *o);
    if (!p || !o) {
        free(p);
        free(o);
        return NULL;
    }
    o->p = p;
    pthread_mutex_lock(&buf_lock);
    o->next = owned[bucket(p)];
    owned[bucket(p)] = o;
    pthread_mutex_unlock(&buf_lock);
    return p;
}

/* forgets p if this library handed it out; the memory itself is released a while later so that a
 * stale copy of the pointer can never name a newer buffer */
static int owned_release(void *p)
{
    if (!p)
        return 0;
    pthread_mutex_lock(&buf_lock);
    Owned **pp = &owned[bucket(p)];
    while (*pp && (*pp)->p != p)
        pp = &(*pp)->next;
    Owned *o = *pp;
    if (o) {
        *pp = o->next;
        free(graveyard[grave_next]);
        graveyard[grave_next] = p;
        grave_next = (grave_next + 1) % GRAVEYARD;
    }
    pthread_mutex_unlock(&buf_lock);
    free(o);
    return o != NULL;
}

int tagbuf_owned(const void *p)
{
    if (!p)
        return 0;
    pthread_mutex_lock(&buf_lock);
    Owned *o = owned[bucket(p)];
    while (o && o->p != p)
        o = o->next;
    pthread_mutex_unlock(&buf_lock);
    return o != NULL;
}

TagReport *tagbuf_new(void)
{
    TagBuf *b = owned_alloc(sizeof *b);
    if (!b)
        return NULL;
    b->r.structInfo.memoryAllocated = sizeof *b;
    b->r.structInfo.memoryUsed = sizeof b->r;
    b->r.pTagID = b->id;
    b->r.tagIDAllocated = MAX_TAG_ID;
    b->r.pMemoryBankData = b->data;
    b->r.memoryBankDataAllocated = MAX_BANK_DATA;
    b->r.opCode = OP_NONE;
    b->r.tagEvent = TAG_EVENT_NONE;
    return &b->r;
}

/* clears a report buffer for reuse, keeping its own inner pointers */
void tagbuf_reset(TagReport *r)
{
    TagBuf *b = (TagBuf *)r;
    memset(b, 0, sizeof *b);
    b->r.structInfo.memoryAllocated = sizeof *b;
    b->r.structInfo.memoryUsed = sizeof b->r;
    b->r.pTagID = b->id;
    b->r.tagIDAllocated = MAX_TAG_ID;
    b->r.pMemoryBankData = b->data;
    b->r.memoryBankDataAllocated = MAX_BANK_DATA;
    b->r.opCode = OP_NONE;
    b->r.tagEvent = TAG_EVENT_NONE;
}

LocationInfoNative *tagbuf_location(TagReport *r) { return &((TagBuf *)r)->location; }
AccessOperationResultNative *tagbuf_result(TagReport *r) { return &((TagBuf *)r)->result; }
TagZoneInfoNative *tagbuf_zone(TagReport *r) { return &((TagBuf *)r)->zone; }

void tagbuf_free(void *p)
{
    owned_release(p);
}

static FrequencyReport *surveybuf_new(void)
{
    FrequencyReport *f = owned_alloc(sizeof *f);
    if (f) {
        f->structInfo.memoryAllocated = sizeof *f;
        f->structInfo.memoryUsed = sizeof *f;
    }
    return f;
}

/* ------------------------------------------------------------ event plumbing ---- */

void signal_event(Reader *rd, int type)
{
    if (type >= 0 && type < EV_COUNT && rd->registered[type])
        ev_set(rd->registered[type]);
}

void queue_event(Reader *rd, const QueuedEvent *ev)
{
    int t = ev->type;
    if (!rd->registered[t])
        return;                         /* the reader sends only what the host subscribed to */
    if (rd->q_len[t] == EVENT_QUEUE_LEN) {
        rd->q_head[t] = (rd->q_head[t] + 1) % EVENT_QUEUE_LEN;
        rd->q_len[t]--;
    }
    rd->queue[t][(rd->q_head[t] + rd->q_len[t]) % EVENT_QUEUE_LEN] = *ev;
    rd->q_len[t]++;
    signal_event(rd, t);
}

void debug_info(Reader *rd, const char *fmt, ...)
{
    int any = 0;
    for (unsigned i = 0; i < rd->debug_mask_len; i++)
        any |= rd->debug_mask[i];
    if (!any || !rd->registered[EV_DEBUG_INFO])
        return;
    QueuedEvent ev = { .type = EV_DEBUG_INFO };
    va_list ap;
    va_start(ap, fmt);
    vsnprintf(ev.u.dbg.szDebugInfo, sizeof ev.u.dbg.szDebugInfo, fmt, ap);
    va_end(ap);
    queue_event(rd, &ev);
}

/* appends a report to the host's tag list; the caller holds rd->lock and signals afterwards */
void report_push(Reader *rd, TagReport *r)
{
    uint32_t max = rd->storage.maxTagCount;
    if (max && rd->tag_count >= max) {
        tagbuf_free(r);
        if (rd->buffer_warned < 2) {
            rd->buffer_warned = 2;
            signal_event(rd, EV_BUFFER_FULL);
        }
        return;
    }
    Report *n = calloc(1, sizeof *n);
    if (!n) {
        tagbuf_free(r);
        return;
    }
    n->r = r;
    if (rd->tag_tail)
        rd->tag_tail->next = n;
    else
        rd->tag_head = n;
    rd->tag_tail = n;
    rd->tag_count++;
    if (max && rd->buffer_warned < 1 && (uint64_t)rd->tag_count * 10 >= (uint64_t)max * 9) {
        rd->buffer_warned = 1;
        signal_event(rd, EV_BUFFER_FULL_WARNING);
    }
    if (max && rd->buffer_warned < 2 && rd->tag_count >= max) {
        rd->buffer_warned = 2;
        signal_event(rd, EV_BUFFER_FULL);
    }
}

static void buffer_level_changed(Reader *rd)
{
    uint32_t max = rd->storage.maxTagCount;
    if (!max || (uint64_t)rd->tag_count * 10 < (uint64_t)max * 9)
        rd->buffer_warned = 0;
    else if (rd->tag_count < max && rd->buffer_warned == 2)
        rd->buffer_warned = 1;
}

void purge_tag_reports(Reader *rd)
{
    reports_free(&rd->tag_head, &rd->tag_tail);
    rd->tag_count = 0;
    buffer_level_changed(rd);
}

void survey_push(Reader *rd, const FrequencyReport *f)
{
    if (rd->survey_count >= 4096)
        return;
    FrequencyReport *copy = surveybuf_new();
    Report *n = calloc(1, sizeof *n);
    if (!copy || !n) {
        tagbuf_free(copy);
        free(n);
        return;
    }
    StructInfoNative info = copy->structInfo;
    *copy = *f;
    copy->structInfo = info;
    n->r = (TagReport *)copy;
    if (rd->survey_tail)
        rd->survey_tail->next = n;
    else
        rd->survey_head = n;
    rd->survey_tail = n;
    rd->survey_count++;
}

/* ------------------------------------------------------------ connections ---- */

static RFID_STATUS check_secure(void *settings_ptr)
{
    /* SecureConnectionSettings: secureMode, validatePeerCert, then size/buffer pairs */
    struct {
        uint8_t secureMode, validatePeerCert; uint32_t sizeCertBuff; char *clientCertBuff;
        uint32_t sizeKeyBuff; char *clientKeyBuff; uint32_t sizePhraseBuff; char *phraseBuff;
        uint32_t sizeRootCertBuff; char *rootCertBuff; uint64_t connStatus; void *lpReserved[4];
    } *s = settings_ptr;
    if (!s || !s->secureMode)
        return RFID_API_SUCCESS;
    if (!s->sizeCertBuff || !s->clientCertBuff || !memmem(s->clientCertBuff, s->sizeCertBuff, "-----BEGIN", 10))
        return RFID_HOST_SECURITY_CERTIFICATE_ERROR;
    if (!s->sizeKeyBuff || !s->clientKeyBuff || !memmem(s->clientKeyBuff, s->sizeKeyBuff, "-----BEGIN", 10))
        return RFID_HOST_SECURITY_KEY_ERROR;
    if (s->validatePeerCert && (!s->sizeRootCertBuff || !s->rootCertBuff
                                || !memmem(s->rootCertBuff, s->sizeRootCertBuff, "-----BEGIN", 10)))
        return RFID_ROOT_SECURITY_CERTIFICATE_ERROR;
    return RFID_API_SUCCESS;
}

static int resolves(const char *host)
{
    if (!host || !*host)
        return 0;
    struct addrinfo hints = { .ai_family = AF_UNSPEC, .ai_socktype = SOCK_STREAM }, *res = NULL;
    int rc = getaddrinfo(host, NULL, &hints, &res);
    if (res)
        freeaddrinfo(res);
    return rc == 0;
}

API RFID_STATUS RFID_Connect(HANDLE_T *readerHandle, const char *hostName, uint32_t port, uint32_t timeoutMs,
                             ConnectionInfoNative *connectionInfo)
{
    (void)timeoutMs;
    if (!readerHandle || !hostName)
        return RFID_API_PARAM_ERROR;
    if (!resolves(hostName))
        return RFID_COMM_RESOLVE_ERROR;
    RFID_STATUS rc = check_secure(connectionInfo ? connectionInfo->secureConnectionInfo : NULL);
    if (rc != RFID_API_SUCCESS)
        return rc;
    Reader *rd = reader_new(hostName, port);
    if (!rd)
        return RFID_API_CANNOT_ALLOC_MEM;
    *readerHandle = (HANDLE_T)rd->handle;
    return RFID_API_SUCCESS;
}

static void *socket_watcher(void *arg)
{
    Reader *rd = arg;
    for (;;) {
        pthread_mutex_lock(&rd->lock);
        int fd = rd->accepted_fd, stop = rd->closed || !rd->connected;
        pthread_mutex_unlock(&rd->lock);
        if (stop || fd < 0)
            break;
        struct pollfd p = { .fd = fd, .events = POLLRDHUP };
        int n = poll(&p, 1, 200);
        if (n > 0 && (p.revents & (POLLRDHUP | POLLHUP | POLLERR | POLLNVAL))) {
            stop_any_operation(rd);
            pthread_mutex_lock(&rd->lock);
            if (rd->connected) {
                rd->connected = 0;
                QueuedEvent ev = { .type = EV_DISCONNECTION };
                ev.u.d.eventInfo = DISC_CONNECTION_LOST;
                queue_event(rd, &ev);
            }
            pthread_mutex_unlock(&rd->lock);
            break;
        }
    }
    pthread_mutex_lock(&rd->lock);
    rd->watcher_running = 0;
    pthread_mutex_unlock(&rd->lock);
    reader_put(rd);
    return NULL;
}

static void start_watcher(Reader *rd)
{
    pthread_attr_t a;
    pthread_attr_init(&a);
    pthread_attr_setdetachstate(&a, PTHREAD_CREATE_DETACHED);
    reader_ref(rd);
    rd->watcher_running = 1;
    if (pthread_create(&rd->watcher, &a, socket_watcher, rd) != 0) {
        rd->watcher_running = 0;
        reader_put(rd);
    }
    pthread_attr_destroy(&a);
}

/* the reader opened the connection and the host accepted it; the socket stays the host's */
API RFID_STATUS RFID_AcceptConnection(HANDLE_T *readerHandle, uint64_t connection, ServerInfoNative *info,
                                      void *reserved)
{
    (void)reserved;
    if (!readerHandle)
        return RFID_API_PARAM_ERROR;
    int fd = (int)connection, type = 0;
    socklen_t len = sizeof type;
    struct sockaddr_storage peer;
    socklen_t plen = sizeof peer;
    if ((uint64_t)fd != connection || getsockopt(fd, SOL_SOCKET, SO_TYPE, &type, &len) != 0 || type != SOCK_STREAM
        || getpeername(fd, (struct sockaddr *)&peer, &plen) != 0)
        return RFID_INVALID_SOCKET;
    RFID_STATUS rc = check_secure(info ? info->secConnInfo : NULL);
    if (rc != RFID_API_SUCCESS)
        return rc;
    char host[INET6_ADDRSTRLEN] = "";
    uint32_t port = 0;
    if (peer.ss_family == AF_INET) {
        struct sockaddr_in *s = (struct sockaddr_in *)&peer;
        inet_ntop(AF_INET, &s->sin_addr, host, sizeof host);
        port = ntohs(s->sin_port);
    } else if (peer.ss_family == AF_INET6) {
        struct sockaddr_in6 *s = (struct sockaddr_in6 *)&peer;
        inet_ntop(AF_INET6, &s->sin6_addr, host, sizeof host);
        port = ntohs(s->sin6_port);
    }
    Reader *rd = reader_new(host, port);
    if (!rd)
        return RFID_API_CANNOT_ALLOC_MEM;
    pthread_mutex_lock(&rd->lock);
    rd->accepted_fd = fd;
    start_watcher(rd);
    pthread_mutex_unlock(&rd->lock);
    *readerHandle = (HANDLE_T)rd->handle;
    return RFID_API_SUCCESS;
}

API RFID_STATUS RFID_Reconnect(HANDLE_T h)
{
    ENTER(h);
    if (rd->connected)
        LEAVE(RFID_API_SUCCESS);
    if (rd->accepted_fd >= 0)
        LEAVE(fail(rd, RFID_RECONNECT_FAILED, "the reader's connection to %s was closed; it has to connect again",
                   rd->host));
    if (!resolves(rd->host))
        LEAVE(fail(rd, RFID_RECONNECT_FAILED, "host %s does not resolve", rd->host));
    rd->connected = 1;
    LEAVE(RFID_API_SUCCESS);
}

API RFID_STATUS RFID_Disconnect(HANDLE_T h)
{
    Reader *rd = reader_get(h);
    if (!rd)
        return RFID_API_INVALID_HANDLE;
    stop_any_operation(rd);
    pthread_mutex_lock(&rd->lock);
    rd->connected = 0;
    for (int i = 0; i < EV_COUNT; i++)
        rd->registered[i] = NULL;
    pthread_mutex_unlock(&rd->lock);
    reader_close(rd);
    reader_put(rd);
    return RFID_API_SUCCESS;
}

/* ---------------------------------------------------------------- errors ---- */

API RFID_STATUS RFID_GetDllVersionInfo(DllVersionInfo *info)
{
    if (!info)
        return RFID_API_PARAM_ERROR;
    copy_text(info->dllVersion, sizeof info->dllVersion, "5.5.0.0");
    return RFID_API_SUCCESS;
}

API RFID_STATUS rfid_GetErrorDescription(RFID_STATUS code, ErrorDescription *desc)
{
    if (!desc)
        return RFID_API_PARAM_ERROR;
    const char *text = error_text(code);
    if (!text)
        return RFID_INVALID_ERROR_CODE;
    desc->rfidStatusCode = code;
    copy_text(desc->statusDesc, sizeof desc->statusDesc, text);
    return RFID_API_SUCCESS;
}

API RFID_STATUS RFID_GetLastErrorInfo(HANDLE_T h, ErrorInfo *info)
{
    if (!info)
        return RFID_API_PARAM_ERROR;
    ENTER(h);
    if (!rd->has_error)
        LEAVE(RFID_API_DATA_NOT_INITIALISED);
    *info = rd->last_error;
    LEAVE(RFID_API_SUCCESS);
}

API RFID_STATUS RFID_SetTraceLevel(HANDLE_T h, uint32_t level)
{
    ENTER(h);
    if (level & ~0x1Fu)
        LEAVE(fail(rd, RFID_API_PARAM_OUT_OF_RANGE, "trace level 0x%x has bits beyond 0x1F", level));
    rd->trace_level = level;
    LEAVE(RFID_API_SUCCESS);
}

/* ------------------------------------------------------------ buffers API ---- */

API TagReport *RFID_AllocateTag(HANDLE_T h)
{
    Reader *rd = reader_get(h);
    if (!rd)
        return NULL;
    reader_put(rd);
    return tagbuf_new();
}

API FrequencyReport *RFID_AllocateRFSurvey(HANDLE_T h)
{
    Reader *rd = reader_get(h);
    if (!rd)
        return NULL;
    reader_put(rd);
    return surveybuf_new();
}

static RFID_STATUS release_buffer(HANDLE_T h, void *p)
{
    int mine = owned_release(p);
    Reader *rd = reader_get(h);
    if (!rd)
        return RFID_API_INVALID_HANDLE;
    reader_put(rd);
    return mine ? RFID_API_SUCCESS : RFID_API_PARAM_ERROR;
}

API RFID_STATUS RFID_DeallocateTag(HANDLE_T h, void *tag) { return release_buffer(h, tag); }
API RFID_STATUS RFID_DeallocateRFSurvey(HANDLE_T h, void *survey) { return release_buffer(h, survey); }

static RFID_STATUS release_many(HANDLE_T h, void **p, uint32_t count)
{
    RFID_STATUS rc = RFID_API_SUCCESS;
    for (uint32_t i = 0; p && i < count; i++) {
        RFID_STATUS one = release_buffer(h, p[i]);
        if (one != RFID_API_SUCCESS)
            rc = one;
    }
    return rc;
}

API RFID_STATUS rfid_DeallocateTags(HANDLE_T h, void **tags, uint32_t count) { return release_many(h, tags, count); }
API RFID_STATUS rfid_DeallocateRfSurveyData(HANDLE_T h, void **data, uint32_t count) { return release_many(h, data,
                                            count); }

static uint32_t pop_reports(Report **head, Report **tail, unsigned *count, void **out, uint32_t max)
{
    uint32_t n = 0;
    while (*head && n < max) {
        Report *r = *head;
        *head = r->next;
        out[n++] = r->r;
        free(r);
        (*count)--;
    }
    if (!*head)
        *tail = NULL;
    return n;
}

API RFID_STATUS rfid_GetReadTags(HANDLE_T h, uint32_t maxCount, void **tags, uint32_t *count)
{
    if (!count || (!tags && maxCount))
        return RFID_API_PARAM_ERROR;
    *count = 0;
    ENTER(h);
    *count = pop_reports(&rd->tag_head, &rd->tag_tail, &rd->tag_count, tags, maxCount);
    buffer_level_changed(rd);
    LEAVE(*count ? RFID_API_SUCCESS : RFID_NO_READ_TAGS);
}

API RFID_STATUS rfid_GetRfSurveyData(HANDLE_T h, uint32_t maxCount, void **data, uint32_t *count)
{
    if (!count || (!data && maxCount))
        return RFID_API_PARAM_ERROR;
    *count = 0;
    ENTER(h);
    *count = pop_reports(&rd->survey_head, &rd->survey_tail, &rd->survey_count, data, maxCount);
    LEAVE(*count ? RFID_API_SUCCESS : RFID_NO_READ_TAGS);
}

/* copies the oldest RF survey report into the caller's buffer (its own memory is fine here: a
 * FrequencyReport carries no pointers) */
API RFID_STATUS RFID_GetRFSurvey(HANDLE_T h, FrequencyReport *out)
{
    if (!out)
        return RFID_API_PARAM_ERROR;
    ENTER(h);
    void *one = NULL;
    if (!pop_reports(&rd->survey_head, &rd->survey_tail, &rd->survey_count, &one, 1))
        LEAVE(RFID_NO_READ_TAGS);
    StructInfoNative info = out->structInfo;
    *out = *(FrequencyReport *)one;
    if (tagbuf_owned(out))
        out->structInfo = info;
    owned_release(one);
    LEAVE(RFID_API_SUCCESS);
}

API RFID_STATUS RFID_PurgeTags(HANDLE_T h, void *reserved)
{
    (void)reserved;
    ENTER(h);
    purge_tag_reports(rd);
    LEAVE(RFID_API_SUCCESS);
}

/* ------------------------------------------------------------------ events ---- */

API RFID_STATUS RFID_RegisterEventNotification(HANDLE_T h, int32_t type, HANDLE_T event)
{
    ENTER(h);
    if (type < 0 || type >= EV_COUNT)
        LEAVE(fail(rd, RFID_API_PARAM_ERROR, "event type %d is unknown", type));
    if (!ev_is_open(event))
        LEAVE(fail(rd, RFID_API_PARAM_ERROR, "the event handle was not created by rfidUtils_CreateEvent"));
    rd->registered[type] = event;
    if (rd->q_len[type] > 0 || (type == EV_TAG_READ && rd->tag_head)
        || (type == EV_RF_SURVEY_DATA_READ && rd->survey_head))
        ev_set(event);
    LEAVE(RFID_API_SUCCESS);
}

API RFID_STATUS RFID_DeregisterEventNotification(HANDLE_T h, int32_t type)
{
    ENTER(h);
    if (type < 0 || type >= EV_COUNT)
        LEAVE(fail(rd, RFID_API_PARAM_ERROR, "event type %d is unknown", type));
    rd->registered[type] = NULL;
    rd->q_len[type] = 0;
    LEAVE(RFID_API_SUCCESS);
}

API RFID_STATUS RFID_SetEventNotificationParams(HANDLE_T h, int32_t type, DebugMaskInfo *params)
{
    ENTER(h);
    if (type != EV_DEBUG_INFO)
        LEAVE(fail(rd, RFID_API_PARAM_ERROR, "event type %d takes no notification parameters", type));
    if (!params || (params->debugMaskByteCount && !params->pDebugMask))
        LEAVE(fail(rd, RFID_API_PARAM_ERROR, "no debug mask given"));
    if (params->byteOffset > 63 || params->byteOffset + params->debugMaskByteCount > 64)
        LEAVE(fail(rd, RFID_API_PARAM_OUT_OF_RANGE, "debug mask of %u bytes at offset %u exceeds 64 bytes",
                   params->debugMaskByteCount, params->byteOffset));
    if (rd->debug_mask_len < (unsigned)params->byteOffset + params->debugMaskByteCount)
        rd->debug_mask_len = (unsigned)params->byteOffset + params->debugMaskByteCount;
    memcpy(rd->debug_mask + params->byteOffset, params->pDebugMask, params->debugMaskByteCount);
    rd->debug_offset = params->byteOffset;
    LEAVE(RFID_API_SUCCESS);
}

static size_t event_size(int type)
{
    switch (type) {
    case EV_ANTENNA: return sizeof(AntennaEvent);
    case EV_GPI: return sizeof(GpiEvent);
    case EV_HANDHELD_TRIGGER: return sizeof(HandheldTriggerEvent);
    case EV_READER_EXCEPTION: return sizeof(ReaderExceptionEvent);
    case EV_DISCONNECTION: return sizeof(DisconnectionEvent);
    case EV_NXP_EAS_ALARM: return sizeof(AlarmEvent);
    case EV_DEBUG_INFO: return sizeof(DebugInfoNative);
    case EV_TEMPERATURE_ALARM: return sizeof(TemperatureAlarm);
    default: return 0;
    }
}

void report_stationary(Reader *rd);

API RFID_STATUS RFID_GetEventData(HANDLE_T h, int32_t type, void *data)
{
    ENTER(h);
    if (type == EV_AUTONOMOUS) {
        if (!rd->caps.TagMovingStationarySupported)
            LEAVE(fail(rd, RFID_READER_FUNCTION_UNSUPPORTED, "no stationary tag reporting"));
        report_stationary(rd);
        LEAVE(RFID_API_SUCCESS);
    }
    size_t size = type >= 0 && type < EV_COUNT ? event_size(type) : 0;
    if (!size)
        LEAVE(fail(rd, RFID_API_PARAM_ERROR, "event type %d carries no data", type));
    if (!data)
        LEAVE(fail(rd, RFID_API_PARAM_ERROR, "no buffer for the event data"));
    if (rd->q_len[type] == 0)
        LEAVE(RFID_NO_REPORTED_EVENTS);
    QueuedEvent *ev = &rd->queue[type][rd->q_head[type]];
    memcpy(data, &ev->u, size);
    rd->q_head[type] = (rd->q_head[type] + 1) % EVENT_QUEUE_LEN;
    rd->q_len[type]--;
    LEAVE(RFID_API_SUCCESS);
}

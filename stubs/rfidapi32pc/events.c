/*
 * Stand-in for the reader's native library and the reader behind it: the rfidUtils_* event objects
 * (the Win32-style events the managed side waits on), built on one pthread mutex and condition
 * variable.
 *
 * Handles are pointers this file hands out and keeps in a list; any other value is refused, so a
 * stale or foreign handle is never dereferenced. An event closed while a thread waits on it stays
 * allocated until that wait returns. Return values follow Win32: WAIT_OBJECT_0 + index,
 * WAIT_TIMEOUT, WAIT_FAILED; SetEvent/ResetEvent/CloseHandle give nonzero on success.
 */
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <errno.h>
#include "rfidapi32pc.h"

#define WAIT_OBJECT_0 0x00000000u
#define WAIT_TIMEOUT 0x00000102u
#define WAIT_FAILED 0xFFFFFFFFu
#define INFINITE 0xFFFFFFFFu
#define MAXIMUM_WAIT_OBJECTS 64

typedef struct Event {
    struct Event *next;
    int manual_reset, signaled, closed, waiters;
} Event;

static pthread_mutex_t ev_lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t ev_cond;
static pthread_once_t ev_once = PTHREAD_ONCE_INIT;
static Event *ev_list;

static void ev_init(void)
{
    pthread_condattr_t a;
    pthread_condattr_init(&a);
    pthread_condattr_setclock(&a, CLOCK_MONOTONIC);
    pthread_cond_init(&ev_cond, &a);
    pthread_condattr_destroy(&a);
}

/* caller holds ev_lock; only open events are found */
static Event *ev_find(HANDLE_T h)
{
    for (Event *e = ev_list; e; e = e->next)
        if ((HANDLE_T)e == h && !e->closed)
            return e;
    return NULL;
}

static void ev_unlink_if_done(Event *e)
{
    if (!e->closed || e->waiters > 0)
        return;
    for (Event **pp = &ev_list; *pp; pp = &(*pp)->next)
        if (*pp == e) {
            *pp = e->next;
            free(e);
            return;
        }
}

API HANDLE_T rfidUtils_CreateEvent(void *attributes, int32_t manualReset, int32_t initialState, const char *name)
{
    (void)attributes; (void)name;
    pthread_once(&ev_once, ev_init);
    Event *e = calloc(1, sizeof *e);
    if (!e)
        return NULL;
    e->manual_reset = manualReset != 0;
    e->signaled = initialState != 0;
    pthread_mutex_lock(&ev_lock);
    e->next = ev_list;
    ev_list = e;
    pthread_mutex_unlock(&ev_lock);
    return e;
}

/* sets an event; used by the library itself as well, so it is safe on closed or foreign handles */
int ev_set(HANDLE_T h)
{
    pthread_once(&ev_once, ev_init);
    pthread_mutex_lock(&ev_lock);
    Event *e = ev_find(h);
    if (e) {
        e->signaled = 1;
        pthread_cond_broadcast(&ev_cond);
    }
    pthread_mutex_unlock(&ev_lock);
    return e != NULL;
}

int ev_is_open(HANDLE_T h)
{
    pthread_once(&ev_once, ev_init);
    pthread_mutex_lock(&ev_lock);
    int open = ev_find(h) != NULL;
    pthread_mutex_unlock(&ev_lock);
    return open;
}

API int32_t rfidUtils_SetEvent(HANDLE_T h)
{
    return ev_set(h);
}

API int32_t rfidUtils_ResetEvent(HANDLE_T h)
{
    pthread_once(&ev_once, ev_init);
    pthread_mutex_lock(&ev_lock);
    Event *e = ev_find(h);
    if (e)
        e->signaled = 0;
    pthread_mutex_unlock(&ev_lock);
    return e != NULL;
}

API int32_t rfidUtils_CloseHandle(HANDLE_T h)
{
    pthread_once(&ev_once, ev_init);
    pthread_mutex_lock(&ev_lock);
    Event *e = ev_find(h);
    if (e) {
        e->closed = 1;
        pthread_cond_broadcast(&ev_cond);   /* waiters drop it from their set */
        ev_unlink_if_done(e);
    }
    pthread_mutex_unlock(&ev_lock);
    return e != NULL;
}

static void deadline_after(struct timespec *ts, uint32_t ms)
{
    clock_gettime(CLOCK_MONOTONIC, ts);
    ts->tv_sec += ms / 1000;
    ts->tv_nsec += (long)(ms % 1000) * 1000000L;
    if (ts->tv_nsec >= 1000000000L) {
        ts->tv_sec++;
        ts->tv_nsec -= 1000000000L;
    }
}

API uint32_t rfidUtils_WaitForMultipleObjects(uint32_t count, HANDLE_T *handles, int32_t waitAll, uint32_t timeoutMs)
{
    if (count == 0 || count > MAXIMUM_WAIT_OBJECTS || !handles)
        return WAIT_FAILED;
    pthread_once(&ev_once, ev_init);
    Event *ev[MAXIMUM_WAIT_OBJECTS];
    struct timespec deadline;
    if (timeoutMs != INFINITE)
        deadline_after(&deadline, timeoutMs);

    pthread_mutex_lock(&ev_lock);
    int known = 0;
    for (uint32_t i = 0; i < count; i++) {
        ev[i] = ev_find(handles[i]);        /* handles this library did not hand out are skipped */
        if (ev[i]) {
            ev[i]->waiters++;
            known++;
        }
    }
    uint32_t result = WAIT_FAILED;
    while (known > 0) {
        int open = 0, all = 1;
        uint32_t first = WAIT_FAILED;
        for (uint32_t i = 0; i < count; i++) {
            if (!ev[i] || ev[i]->closed)
                continue;
            open++;
            if (ev[i]->signaled) {
                if (first == WAIT_FAILED)
                    first = i;
            } else
                all = 0;
        }
        if (open == 0)
            break;                              /* everything waited on was closed */
        if (!waitAll && first != WAIT_FAILED) {
            if (!ev[first]->manual_reset)
                ev[first]->signaled = 0;
            result = WAIT_OBJECT_0 + first;
            break;
        }
        if (waitAll && all) {
            for (uint32_t i = 0; i < count; i++)
                if (ev[i] && !ev[i]->closed && !ev[i]->manual_reset)
                    ev[i]->signaled = 0;
            result = WAIT_OBJECT_0;
            break;
        }
        if (timeoutMs == 0) {
            result = WAIT_TIMEOUT;
            break;
        }
        if (timeoutMs == INFINITE)
            pthread_cond_wait(&ev_cond, &ev_lock);
        else if (pthread_cond_timedwait(&ev_cond, &ev_lock, &deadline) == ETIMEDOUT) {
            /* one last look: a set may have raced the timeout */
            timeoutMs = 0;
        }
    }
    for (uint32_t i = 0; i < count; i++)
        if (ev[i]) {
            ev[i]->waiters--;
            ev_unlink_if_done(ev[i]);
        }
    pthread_mutex_unlock(&ev_lock);
    return result;
}

API uint32_t rfidUtils_WaitForSingleObject(HANDLE_T h, uint32_t timeoutMs)
{
    return rfidUtils_WaitForMultipleObjects(1, &h, 0, timeoutMs);
}

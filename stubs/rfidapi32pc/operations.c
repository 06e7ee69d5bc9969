/*
 * Stand-in for the reader's native library and the reader behind it: the operations that run on
 * their own thread until a stop trigger fires or the host stops them - inventory (also by zones and
 * with a brand check), tag locationing, the EAS scan, RF survey and access sequences.
 *
 * One operation runs per reader. Every round the operation visits its antennas, runs the
 * pre-filters as Gen2 Selects, singulates the tags the antenna powers, applies the post-filter and
 * collects what it saw; reports reach the host's tag list as the report trigger says and the
 * registered events are set. The parameters are copied at start: the caller frees its blocks as
 * soon as the call returns.
 */
#include <stdlib.h>
#include <string.h>
#include <stdio.h>
#include <time.h>
#include <errno.h>
#include "rfidapi32pc.h"


#define EAS_ALARM_CODE 0x8D2F4E1A6B30C759ull   /* what the simulated chips backscatter on an EAS alarm */

RFID_STATUS busy_code(Reader *rd)
{
    switch (rd->op_kind) {
    case KIND_NONE: return RFID_API_SUCCESS;
    case KIND_LOCATE: return RFID_TAG_LOCATING_IN_PROGRESS;
    case KIND_EAS: return RFID_NXP_EAS_SCAN_IN_PROGRESS;
    case KIND_SURVEY: return RFID_RFSURVEY_IN_PROGRESS;
    case KIND_ACCESS_SEQUENCE: return RFID_ACCESS_IN_PROGRESS;
    default: return RFID_INVENTORY_IN_PROGRESS;
    }
}

/* the antennas an operation uses: the list given, or every port of the reader */
int resolve_antennas(Reader *rd, const AntennaList *al, uint16_t *out, RFID_STATUS *err)
{
    if (!al || al->length == 0) {
        for (int a = 1; a <= NUM_ANTENNAS; a++)
            out[a - 1] = (uint16_t)a;
        return NUM_ANTENNAS;
    }
    if (!al->pAntennaList) {
        *err = fail(rd, RFID_API_PARAM_ERROR, "antenna list of %u entries without the entries", al->length);
        return -1;
    }
    if (al->length > NUM_ANTENNAS) {
        *err = fail(rd, RFID_API_PARAM_OUT_OF_RANGE, "%u antennas asked for, the reader has %d", al->length, NUM_ANTENNAS);
        return -1;
    }
    for (uint32_t i = 0; i < al->length; i++) {
        if (!antenna_ok(rd, al->pAntennaList[i])) {
            *err = fail(rd, RFID_API_PARAM_OUT_OF_RANGE, "antenna %u is not one of 1..%d", al->pAntennaList[i], NUM_ANTENNAS);
            return -1;
        }
        out[i] = al->pAntennaList[i];
    }
    return (int)al->length;
}

RFID_STATUS copy_trigger(Reader *rd, OpParams *p, const TriggerInfoNative *t)
{
    p->has_trigger = t != NULL;
    if (!t)
        return RFID_API_SUCCESS;
    p->trig = *t;
    if (t->startTrigger.type < START_IMMEDIATE || t->startTrigger.type > START_HANDHELD)
        return fail(rd, RFID_API_PARAM_ERROR, "start trigger type %d is unknown", t->startTrigger.type);
    if (t->stopTrigger.type < STOP_IMMEDIATE || t->stopTrigger.type > STOP_HANDHELD_WITH_TIMEOUT)
        return fail(rd, RFID_API_PARAM_ERROR, "stop trigger type %d is unknown", t->stopTrigger.type);
    if (t->startTrigger.type == START_GPI
        && (t->startTrigger.value.gpi.portNumber < 1 || t->startTrigger.value.gpi.portNumber > NUM_GPI))
        return fail(rd, RFID_API_PARAM_OUT_OF_RANGE, "start trigger GPI port %u is not one of 1..%d",
                    t->startTrigger.value.gpi.portNumber, NUM_GPI);
    if (t->stopTrigger.type == STOP_GPI_WITH_TIMEOUT
        && (t->stopTrigger.value.gpi.portNumber < 1 || t->stopTrigger.value.gpi.portNumber > NUM_GPI))
        return fail(rd, RFID_API_PARAM_OUT_OF_RANGE, "stop trigger GPI port %u is not one of 1..%d",
                    t->stopTrigger.value.gpi.portNumber, NUM_GPI);
    if (t->startTrigger.type == START_PERIODIC) {
        if (t->startTrigger.value.periodic.periodMilliseconds == 0)
            return fail(rd, RFID_API_PARAM_ERROR, "a periodic start trigger needs a period");
        p->has_periodic_start = t->startTrigger.value.periodic.startTime != NULL;
        if (p->has_periodic_start)
            p->periodic_start = *t->startTrigger.value.periodic.startTime;
    }
    p->trig.startTrigger.value.periodic.startTime = NULL;
    p->has_tag_events = t->lpTagEventReportInfo != NULL;
    if (p->has_tag_events)
        p->tag_events = *t->lpTagEventReportInfo;
    p->report_period = t->lpReportTriggers ? t->lpReportTriggers->Period : 0;
    p->trig.lpTagEventReportInfo = NULL;
    p->trig.lpReportTriggers = NULL;
    return RFID_API_SUCCESS;
}

/* ----------------------------------------------------------------- GPI edges ---- */

void gpi_changed(Reader *rd, int port, int level)
{
    if (rd->gpi_enabled[port]) {
        QueuedEvent ev = { .type = EV_GPI };
        ev.u.g.port = (uint16_t)port;
        ev.u.g.eventInfo = (uint8_t)level;
        queue_event(rd, &ev);
        rd->gpi_edge_port = port;
        rd->gpi_edge_level = level;
        rd->gpi_edge_seq++;
        pthread_cond_broadcast(&rd->cond);
    }
}

/* ------------------------------------------------------------------ running ---- */

typedef struct { int tag, antenna, zone; TagReport *r; } Pending;

typedef struct {
    Reader *rd;
    OpParams *p;
    Pending pend[NUM_TAGS * NUM_ANTENNAS * (MAX_ZONES + 1)];
    int npend;
    unsigned rounds;
    uint32_t seen_mask;                 /* tags seen in this cycle (tag observation trigger) */
    int64_t cycle_start, last_flush;
    int64_t gpi_seq;
    uint8_t accessed[NUM_TAGS];         /* access sequence: tags already served */
    int visible[NUM_TAGS];              /* tag event reporting: currently visible */
    int64_t last_seen[NUM_TAGS];
    int ever_seen[NUM_TAGS];
    int64_t last_alarm[NUM_ANTENNAS + 1];
} Run;

static void apply_tag_fields(Reader *rd, TagReport *r)
{
    unsigned f = rd->storage.tagFields;
    if (!(f & TF_ANTENNA_ID)) r->antennaID = 0;
    if (!(f & TF_FIRST_SEEN)) memset(&r->seenTime.utcTime.firstSeenTimeStamp, 0, sizeof(SystemTime));
    if (!(f & TF_LAST_SEEN)) memset(&r->seenTime.utcTime.lastSeenTimeStamp, 0, sizeof(SystemTime));
    if (!(f & TF_PEAK_RSSI)) r->peakRSSI = 0;
    if (!(f & TF_SEEN_COUNT)) r->tagSeenCount = 0;
    if (!(f & TF_PC)) r->PC = 0;
    if (!(f & TF_XPC)) r->XPC = 0;
    if (!(f & TF_CRC)) r->CRC = 0;
    if (!(f & TF_CHANNEL_INDEX)) r->channelIndex = 0;
    if (!(f & TF_PHYSICAL_PORT)) r->transmitPort = r->receivePort = 0;
    if (!(f & TF_PHASE_INFO)) r->phaseInfo = 0;
    if (r->lpZoneInformation) {
        TagZoneInfoNative *z = r->lpZoneInformation;
        if (!(f & TF_ZONE_ID)) z->zoneID = 0;
        if (!(f & TF_ZONE_NAME)) z->zoneName[0] = 0;
        if (!(f & (TF_ZONE_ID | TF_ZONE_NAME))) r->lpZoneInformation = NULL;
    }
}

static void push(Run *run, TagReport *r)
{
    apply_tag_fields(run->rd, r);
    report_push(run->rd, r);
}

static void flush(Run *run)
{
    Reader *rd = run->rd;
    for (int i = 0; i < run->npend; i++)
        push(run, run->pend[i].r);
    if (run->npend)
        signal_event(rd, EV_TAG_READ);
    run->npend = 0;
    run->last_flush = now_ms();
}

static int bit_of(SimTag *t, Reader *rd) { return (int)(t - rd->tags); }

static void tag_event_report(Run *run, SimTag *t, int antenna, int rssi, int channel, int zone, int event)
{
    TagReport *r = tagbuf_new();
    if (!r)
        return;
    fill_report(run->rd, r, t, antenna, rssi, channel, now_ms());
    r->tagEvent = event;
    utc_now(&r->tagEventTimeStamp);
    (void)zone;
    push(run, r);
    signal_event(run->rd, EV_TAG_READ);
}

/* one sighting of a tag by an antenna in this round */
static void observe(Run *run, SimTag *t, int antenna, int rssi, int channel, int zone)
{
    Reader *rd = run->rd;
    OpParams *p = run->p;
    int64_t now = now_ms();
    int i = bit_of(t, rd);
    run->seen_mask |= 1u << i;

    if (p->kind == KIND_LOCATE) {
        TagReport *r = tagbuf_new();
        if (!r)
            return;
        fill_report(rd, r, t, antenna, rssi, channel, now);
        LocationInfoNative *loc = tagbuf_location(r);
        int d = (rssi + 80) * 2;        /* -80 dBm and weaker: 0, -30 dBm and stronger: 100 */
        loc->value.relativeDistance = (uint16_t)(d < 0 ? 0 : d > 100 ? 100 : d);
        r->lpLocation = loc;
        push(run, r);
        signal_event(rd, EV_TAG_READ);
        return;
    }

    if (p->has_tag_events) {
        const TagEventReportConfig *c = &p->tag_events;
        if (!run->visible[i]) {
            int event = run->ever_seen[i] ? TAG_EVENT_BACK_TO_VISIBILITY : TAG_EVENT_NEW_VISIBLE;
            int when = event == TAG_EVENT_NEW_VISIBLE ? c->reportNewTagEvent : c->reportTagBackToVisibilityEvent;
            if (when != REPORT_NEVER)
                tag_event_report(run, t, antenna, rssi, channel, zone, event);
        }
        run->visible[i] = run->ever_seen[i] = 1;
        run->last_seen[i] = now;
        return;
    }

    for (int k = 0; k < run->npend; k++) {
        Pending *e = &run->pend[k];
        if (e->tag == i && e->antenna == antenna && e->zone == zone) {
            TagReport *r = e->r;
            if (r->tagSeenCount < 0xFFFF)
                r->tagSeenCount++;
            utc_now(&r->seenTime.utcTime.lastSeenTimeStamp);
            if (rssi > r->peakRSSI)
                r->peakRSSI = (int8_t)rssi;
            r->channelIndex = (uint16_t)(channel + 1);
            return;
        }
    }
    if (run->npend == (int)(sizeof run->pend / sizeof run->pend[0]))
        return;
    TagReport *r = tagbuf_new();
    if (!r)
        return;
    fill_report(rd, r, t, antenna, rssi, channel, now);
    if (p->kind == KIND_BRAND_CHECK)
        r->brandValid = t->brand_id == p->brand_id;
    if (zone >= 0) {
        TagZoneInfoNative *z = tagbuf_zone(r);
        z->zoneID = rd->zones[zone].id;
        snprintf(z->zoneName, sizeof z->zoneName, "%s", rd->zones[zone].name);
        r->lpZoneInformation = z;
    }
    run->pend[run->npend++] = (Pending){ i, antenna, zone, r };
}

static void antenna_check(Reader *rd, int a)
{
    if (!rd->antenna_connected[a] && !rd->antenna_reported[a]) {
        rd->antenna_reported[a] = 1;    /* the reader notices the open port when it tries to transmit */
        QueuedEvent ev = { .type = EV_ANTENNA };
        ev.u.a.antennaID = (uint16_t)a;
        ev.u.a.antennaEvent = 0;        /* disconnected */
        queue_event(rd, &ev);
    }
}

/* one antenna's turn: Selects, singulation, post-filter, then whatever the operation does */
static void antenna_turn(Run *run, int a, const AntennaRf *rf, const Singulation *sing, const PreFilterCopy *filters,
                         int nfilters, int zone, int channel)
{
    Reader *rd = run->rd;
    OpParams *p = run->p;
    int64_t now = now_ms();
    antenna_check(rd, a);
    if (rd->storage.enablePreFilters)
        apply_prefilters(rd, filters, nfilters, a, now);
    else
        for (int i = 0; i < NUM_TAGS; i++)
            rd->tags[i].sl_filtered = 0;
    int alarm = 0;
    for (int i = 0; i < NUM_TAGS; i++) {
        SimTag *t = &rd->tags[i];
        int rssi;
        if (!tag_visible(rd, t, a, rf, &rssi) || !singulation_admits(t, sing, now))
            continue;
        singulated(t, sing, now);
        if (p->kind == KIND_EAS) {
            alarm |= t->eas;
            continue;
        }
        if (p->kind == KIND_LOCATE && (epc_len(t) < p->locate_len || memcmp(t->epc + 4, p->locate_id, p->locate_len)))
            continue;
        if (p->kind == KIND_ACCESS_SEQUENCE) {
            if (run->accessed[i] || !post_filter_passes(t, &p->access_filter, rssi))
                continue;
            run->accessed[i] = 1;
            for (int k = 0; k < rd->seq_n; k++) {
                TagReport *r = rd->storage.enableAccessReports ? tagbuf_new() : NULL;
                if (r)
                    fill_report(rd, r, t, a, rssi, channel, now);
                int st = access_execute(rd, t, &rd->seq[k], r);
                if (st == AS_SUCCESS)
                    rd->last_success++;
                else
                    rd->last_failure++;
                if (r) {
                    push(run, r);
                    signal_event(rd, EV_TAG_READ);
                }
            }
            continue;
        }
        if (!post_filter_passes(t, &p->post, rssi))
            continue;
        observe(run, t, a, rssi, channel, zone);
    }
    if (alarm && now - run->last_alarm[a] >= 500) {     /* the alarm repeats while the tag stays */
        run->last_alarm[a] = now;
        QueuedEvent ev = { .type = EV_NXP_EAS_ALARM };
        ev.u.e.alarmcode = EAS_ALARM_CODE;
        ev.u.e.antennaID = (uint16_t)a;
        queue_event(rd, &ev);
    }
}

static void survey_sweep(Run *run)
{
    Reader *rd = run->rd;
    OpParams *p = run->p;
    FrequencyReport f;
    for (int c = 0; c < hop_channel_count(); c++) {
        int32_t khz = hop_frequency(c);
        if ((uint32_t)khz < p->survey_start || (uint32_t)khz > p->survey_end)
            continue;
        memset(&f, 0, sizeof f);
        utc_now(&f.seenTime.utcTime);
        f.frequency = (uint32_t)khz;
        f.bandWidth = 500;
        /* the noise floor, plus a simulated neighbouring transmitter around 915 MHz */
        int level = -92;
        int d = khz - 915250;
        if (d > -2000 && d < 2000)
            level = -58 - (d < 0 ? -d : d) / 100;
        rd->rng = rd->rng * 1103515245u + 12345u;
        int noise = (int)((rd->rng >> 16) % 7) - 3;
        f.peakRSSI = (int8_t)(level + 3 + noise);
        f.averagePeakRSSI = (int8_t)(level + noise / 2);
        survey_push(rd, &f);
    }
    signal_event(rd, EV_RF_SURVEY_DATA_READ);
}

static void round_run(Run *run)
{
    Reader *rd = run->rd;
    OpParams *p = run->p;
    int channel = (int)(run->rounds % (unsigned)hop_channel_count());
    heat_update(rd, rd->radio_on);
    if (p->kind == KIND_SURVEY) {
        survey_sweep(run);
        return;
    }
    if (p->kind == KIND_ZONE_INVENTORY) {
        for (int z = 0; z < p->nzones; z++) {
            int slot = -1;
            for (int k = 0; k < MAX_ZONES; k++)
                if (rd->zones[k].used && rd->zones[k].id == p->zone_ids[z])
                    slot = k;
            if (slot < 0)
                continue;               /* deleted while running */
            Zone *zone = &rd->zones[slot];
            int nant = p->zone_nant[z] ? p->zone_nant[z] : zone->nant;
            for (int i = 0; i < nant; i++) {
                int a = p->zone_nant[z] ? p->zone_ant[z][i] : zone->ant[i];
                int k = -1;
                for (int j = 0; j < zone->nant; j++)
                    if (zone->ant[j] == a)
                        k = j;
                const AntennaRf *rf = k >= 0 && zone->has_rf[k] ? &zone->rf[k] : &rd->rf[a];
                const Singulation *s = k >= 0 && zone->has_sing[k] ? &zone->sing[k] : &rd->sing[a];
                if (zone->nfilters)
                    antenna_turn(run, a, rf, s, zone->filters, zone->nfilters, slot, channel);
                else
                    antenna_turn(run, a, rf, s, rd->filters, MAX_FILTERS, slot, channel);
            }
        }
    } else {
        for (int i = 0; i < p->nant; i++)
            antenna_turn(run, p->ant[i], &rd->rf[p->ant[i]], &rd->sing[p->ant[i]], rd->filters, MAX_FILTERS, -1, channel);
    }
    if (p->has_tag_events) {
        int64_t now = now_ms();
        uint32_t wait = p->tag_events.tagInvisibleEventModeratedTimeoutMilliseconds;
        if (wait == 0)
            wait = 500;
        for (int i = 0; i < NUM_TAGS; i++)
            if (run->visible[i] && now - run->last_seen[i] > wait) {
                run->visible[i] = 0;
                SimTag *t = &rd->tags[i];
                if (p->tag_events.reportTagInvisibleEvent != REPORT_NEVER)
                    tag_event_report(run, t, t->last_antenna, t->last_rssi, channel, -1, TAG_EVENT_NOT_VISIBLE);
            }
    }
}

/* waits on the reader's condition until the deadline (or for ever); the caller holds rd->lock */
static void wait_until(Reader *rd, int64_t deadline_ms)
{
    if (deadline_ms < 0) {
        pthread_cond_wait(&rd->cond, &rd->lock);
        return;
    }
    int64_t left = deadline_ms - now_ms();
    if (left <= 0)
        return;
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    ts.tv_sec += left / 1000;
    ts.tv_nsec += (long)(left % 1000) * 1000000L;
    if (ts.tv_nsec >= 1000000000L) {
        ts.tv_sec++;
        ts.tv_nsec -= 1000000000L;
    }
    pthread_cond_timedwait(&rd->cond, &rd->lock, &ts);
}

static int gpi_edge(Run *run, int port, int level)
{
    Reader *rd = run->rd;
    if (rd->gpi_edge_seq == run->gpi_seq)
        return 0;
    run->gpi_seq = rd->gpi_edge_seq;
    return rd->gpi_edge_port == port && rd->gpi_edge_level == level;
}

static int64_t utc_to_mono(const SystemTime *st)
{
    struct tm tm = { 0 };
    tm.tm_year = st->Year - 1900;
    tm.tm_mon = st->Month - 1;
    tm.tm_mday = st->Day;
    tm.tm_hour = st->Hour;
    tm.tm_min = st->Minute;
    tm.tm_sec = st->Second;
    struct timespec real;
    clock_gettime(CLOCK_REALTIME, &real);
    int64_t at = (int64_t)timegm(&tm) * 1000 + st->Milliseconds;
    int64_t real_ms = (int64_t)real.tv_sec * 1000 + real.tv_nsec / 1000000;
    return now_ms() + (at - real_ms);
}

/* 1 when the start trigger fired, 0 when the operation was stopped while waiting */
static int wait_start(Run *run, int first)
{
    Reader *rd = run->rd;
    const TriggerInfoNative *t = &run->p->trig;
    int type = run->p->has_trigger ? t->startTrigger.type : START_IMMEDIATE;
    if (type == START_IMMEDIATE)
        return first && !rd->op_stop;
    if (type == START_PERIODIC) {
        int64_t at = first && run->p->has_periodic_start ? utc_to_mono(&run->p->periodic_start)
                     : first ? now_ms() : run->cycle_start + t->startTrigger.value.periodic.periodMilliseconds;
        while (!rd->op_stop && now_ms() < at)
            wait_until(rd, at);
        return !rd->op_stop;
    }
    while (!rd->op_stop) {
        if (type == START_GPI && gpi_edge(run, t->startTrigger.value.gpi.portNumber, t->startTrigger.value.gpi.eventInfo))
            return 1;
        wait_until(rd, -1);             /* a handheld trigger never comes on a fixed reader */
    }
    return 0;
}

static int stop_due(Run *run)
{
    Reader *rd = run->rd;
    OpParams *p = run->p;
    if (rd->op_stop)
        return 1;
    if (!p->has_trigger)
        return 0;
    const StopTriggerConfig *s = &p->trig.stopTrigger;
    int64_t ran = now_ms() - run->cycle_start;
    switch (s->type) {
    case STOP_DURATION: return ran >= s->value.duration;
    case STOP_GPI_WITH_TIMEOUT:
        return gpi_edge(run, s->value.gpi.portNumber, s->value.gpi.eventInfo)
               || (s->value.gpi.timeoutMilliseconds && ran >= s->value.gpi.timeoutMilliseconds);
    case STOP_TAG_OBSERVATION_WITH_TIMEOUT: {
        unsigned seen = (unsigned)__builtin_popcount(run->seen_mask);
        return (s->value.tagObservation.n && seen >= s->value.tagObservation.n)
               || (s->value.tagObservation.timeoutMilliseconds && ran >= s->value.tagObservation.timeoutMilliseconds);
    }
    case STOP_N_ATTEMPTS_WITH_TIMEOUT:
        return (s->value.numAttempts.n && run->rounds >= s->value.numAttempts.n)
               || (s->value.numAttempts.timeoutMilliseconds && ran >= s->value.numAttempts.timeoutMilliseconds);
    case STOP_HANDHELD_WITH_TIMEOUT:
        return s->value.handheld.timeoutMilliseconds && ran >= s->value.handheld.timeoutMilliseconds;
    default: return 0;
    }
}

static void op_events(Reader *rd, int kind, int start)
{
    if (kind == KIND_SURVEY)
        signal_event(rd, start ? EV_RF_SURVEY_START : EV_RF_SURVEY_STOP);
    else if (kind == KIND_ACCESS_SEQUENCE)
        signal_event(rd, start ? EV_ACCESS_START : EV_ACCESS_STOP);
    else
        signal_event(rd, start ? EV_INVENTORY_START : EV_INVENTORY_STOP);
}

static void *op_main(void *arg)
{
    Run *run = arg;
    Reader *rd = run->rd;
    OpParams *p = run->p;
    pthread_mutex_lock(&rd->lock);
    run->gpi_seq = rd->gpi_edge_seq;
    int self_stopping = !p->has_trigger || p->trig.startTrigger.type == START_IMMEDIATE;
    for (int cycle = 0; wait_start(run, cycle == 0); cycle++) {
        run->cycle_start = run->last_flush = now_ms();
        run->rounds = 0;
        run->seen_mask = 0;
        op_events(rd, p->kind, 1);
        debug_info(rd, "operation %d started on %d antennas", p->kind, p->nant);
        uint32_t report_every = p->has_trigger ? p->trig.tagReportTrigger : 1;
        for (;;) {
            round_run(run);
            run->rounds++;
            if (p->report_period) {
                if (now_ms() - run->last_flush >= p->report_period)
                    flush(run);
            } else if (report_every && run->rounds % report_every == 0)
                flush(run);
            if (stop_due(run))
                break;
            unsigned duty = duty_percent(rd);
            int64_t next = now_ms() + (int64_t)(p->kind == KIND_SURVEY ? 2 * ROUND_MS : ROUND_MS) * 100 / (duty ? duty : 100);
            while (!rd->op_stop && now_ms() < next)
                wait_until(rd, next);
            if (stop_due(run))
                break;
        }
        flush(run);
        if (rd->storage.discardTagsOnInventoryStop && p->kind != KIND_SURVEY && p->kind != KIND_ACCESS_SEQUENCE)
            purge_tag_reports(rd);
        op_events(rd, p->kind, 0);
        debug_info(rd, "operation %d stopped after %u rounds", p->kind, run->rounds);
        if (self_stopping || rd->op_stop)
            break;
    }
    heat_update(rd, 0);
    rd->op_kind = KIND_NONE;
    rd->op_thread_running = 0;
    pthread_cond_broadcast(&rd->cond);
    pthread_mutex_unlock(&rd->lock);
    free(run);
    reader_put(rd);
    return NULL;
}

/* starts the operation described by p; the caller holds rd->lock */
RFID_STATUS start_operation(Reader *rd, OpParams *p)
{
    RFID_STATUS rc = busy_code(rd);
    if (rc != RFID_API_SUCCESS)
        return fail(rd, rc, "another operation is running");
    Run *run = calloc(1, sizeof *run);
    if (!run)
        return fail(rd, RFID_API_CANNOT_ALLOC_MEM, "out of memory");
    rd->op = *p;
    run->rd = rd;
    run->p = &rd->op;
    rd->op_kind = p->kind;
    rd->op_stop = 0;
    rd->op_thread_running = 1;
    reader_ref(rd);                     /* the thread's own reference */
    pthread_attr_t a;
    pthread_attr_init(&a);
    pthread_attr_setdetachstate(&a, PTHREAD_CREATE_DETACHED);
    int err = pthread_create(&rd->op_thread, &a, op_main, run);
    pthread_attr_destroy(&a);
    if (err) {
        rd->op_kind = KIND_NONE;
        rd->op_thread_running = 0;
        free(run);
        reader_put(rd);
        return fail(rd, RFID_API_UNKNOWN_ERROR, "could not start the operation thread");
    }
    return RFID_API_SUCCESS;
}

/* the caller holds rd->lock */
void wait_idle(Reader *rd)
{
    while (rd->op_thread_running)
        pthread_cond_wait(&rd->cond, &rd->lock);
}

void stop_any_operation(Reader *rd)
{
    pthread_mutex_lock(&rd->lock);
    if (rd->op_thread_running) {
        rd->op_stop = 1;
        pthread_cond_broadcast(&rd->cond);
        wait_idle(rd);
    }
    pthread_mutex_unlock(&rd->lock);
}

static RFID_STATUS stop_kinds(HANDLE_T h, unsigned kinds, RFID_STATUS idle)
{
    ENTER(h);
    if (!rd->op_thread_running || !(kinds & (1u << rd->op_kind)))
        LEAVE(idle);
    rd->op_stop = 1;
    pthread_cond_broadcast(&rd->cond);
    wait_idle(rd);
    LEAVE(RFID_API_SUCCESS);
}

/* ------------------------------------------------------------ entry points ---- */

static RFID_STATUS begin(HANDLE_T h, OpParams *p, const PostFilterNative *post, const AntennaList *antennas,
                         const TriggerInfoNative *trigger)
{
    ENTER(h);
    if (!rd->connected)
        LEAVE(fail(rd, RFID_COMM_NO_CONNECTION, "the connection to the reader is lost"));
    RFID_STATUS rc = RFID_API_SUCCESS;
    p->nant = resolve_antennas(rd, antennas, p->ant, &rc);
    if (p->nant < 0)
        LEAVE(rc);
    copy_post_filter(&p->post, post);
    rc = copy_trigger(rd, p, trigger);
    if (rc != RFID_API_SUCCESS)
        LEAVE(rc);
    if (p->kind == KIND_ZONE_INVENTORY)
        for (int z = 0; z < p->nzones; z++) {
            int found = 0;
            for (int k = 0; k < MAX_ZONES; k++)
                found |= rd->zones[k].used && rd->zones[k].id == p->zone_ids[z];
            if (!found)
                LEAVE(fail(rd, RFID_API_ZONE_ID_NOT_FOUND, "zone %u of the sequence does not exist", p->zone_ids[z]));
        }
    if (p->kind == KIND_ACCESS_SEQUENCE) {
        if (!rd->seq_init)
            LEAVE(fail(rd, RFID_ACCESS_SEQUENCE_NOT_INITIALIZED, "initialize the access sequence first"));
        if (rd->seq_n == 0)
            LEAVE(fail(rd, RFID_ACCESS_SEQUENCE_EMPTY, "the access sequence has no operations"));
        rd->last_success = rd->last_failure = 0;
    }
    LEAVE(start_operation(rd, p));
}

API RFID_STATUS RFID_PerformInventory(HANDLE_T h, const PostFilterNative *post, const AntennaList *antennas,
                                      const TriggerInfoNative *trigger, void *reserved)
{
    (void)reserved;
    OpParams p = { .kind = KIND_INVENTORY };
    return begin(h, &p, post, antennas, trigger);
}

/* arguments in the order the wrapper passes them: post-filter, antennas, triggers, zone sequence */
API RFID_STATUS RFID_PerformZoneInventory(HANDLE_T h, const PostFilterNative *post, const AntennaList *antennas,
                                          const TriggerInfoNative *trigger, const NativeZoneSequence *zones,
                                          void *reserved)
{
    (void)reserved;
    OpParams p = { .kind = KIND_ZONE_INVENTORY };
    if (!zones || zones->zoneListCount == 0 || !zones->pZoneList || zones->zoneListCount > MAX_ZONES) {
        Reader *rd = reader_get(h);
        if (!rd)
            return RFID_API_INVALID_HANDLE;
        pthread_mutex_lock(&rd->lock);
        LEAVE(fail(rd, RFID_API_PARAM_ERROR, "a zone inventory needs a sequence of 1..%d zones", MAX_ZONES));
    }
    p.nzones = (int)zones->zoneListCount;
    for (int z = 0; z < p.nzones; z++) {
        const ZoneInfoStruct *zi = &zones->pZoneList[z];
        p.zone_ids[z] = zi->zoneID;
        for (uint32_t i = 0; zi->pAntennalist && i < zi->antennaListLength && i < NUM_ANTENNAS; i++)
            if (zi->pAntennalist[i] >= 1 && zi->pAntennalist[i] <= NUM_ANTENNAS)
                p.zone_ant[z][p.zone_nant[z]++] = zi->pAntennalist[i];
    }
    return begin(h, &p, post, antennas, trigger);
}

/* arguments in the order the wrapper passes them: post-filter, antennas, triggers, brand */
API RFID_STATUS RFID_NXPBrandCheck(HANDLE_T h, const PostFilterNative *post, const AntennaList *antennas,
                                   const TriggerInfoNative *trigger, uint16_t brandId)
{
    OpParams p = { .kind = KIND_BRAND_CHECK, .brand_id = brandId };
    return begin(h, &p, post, antennas, trigger);
}

API RFID_STATUS RFID_PerformTagLocationing(HANDLE_T h, const uint8_t *tagId, uint32_t idLen,
                                           const AntennaList *antennas,
                                           const TriggerInfoNative *trigger, void *reserved)
{
    (void)reserved;
    OpParams p = { .kind = KIND_LOCATE };
    if (!tagId || idLen == 0 || idLen > sizeof p.locate_id) {
        Reader *rd = reader_get(h);
        if (!rd)
            return RFID_API_INVALID_HANDLE;
        pthread_mutex_lock(&rd->lock);
        LEAVE(fail(rd, RFID_API_PARAM_ERROR, "locating needs the tag's EPC (1..%zu bytes)", sizeof p.locate_id));
    }
    memcpy(p.locate_id, tagId, idLen);
    p.locate_len = idLen;
    return begin(h, &p, NULL, antennas, trigger);
}

API RFID_STATUS RFID_PerformNXPEASScan(HANDLE_T h, const AntennaList *antennas,
                                       const TriggerInfoNative *trigger, void *reserved)
{
    (void)reserved;
    OpParams p = { .kind = KIND_EAS };
    return begin(h, &p, NULL, antennas, trigger);
}

API RFID_STATUS RFID_PerformAccessSequence(HANDLE_T h, const PostFilterNative *filter, const AntennaList *antennas,
                                           const TriggerInfoNative *trigger, void *reserved)
{
    (void)reserved;
    OpParams p = { .kind = KIND_ACCESS_SEQUENCE };
    copy_post_filter(&p.access_filter, filter);
    return begin(h, &p, NULL, antennas, trigger);
}

/* only the stop trigger applies to a survey; it sweeps the channels between the two frequencies */
API RFID_STATUS RFID_StartRFSurvey(HANDLE_T h, uint16_t antenna, const StopTriggerConfig *stop, uint32_t startKhz,
                                   uint32_t endKhz, void *reserved)
{
    (void)reserved;
    OpParams p = { .kind = KIND_SURVEY, .survey_start = startKhz, .survey_end = endKhz };
    TriggerInfoNative trig;
    memset(&trig, 0, sizeof trig);
    if (stop)
        trig.stopTrigger = *stop;
    uint16_t one[1] = { antenna };
    AntennaList al = { .pAntennaList = one, .length = 1 };
    int any = 0;
    for (int c = 0; c < hop_channel_count(); c++)
        any |= (uint32_t)hop_frequency(c) >= startKhz && (uint32_t)hop_frequency(c) <= endKhz;
    if (!any || startKhz > endKhz) {
        Reader *rd = reader_get(h);
        if (!rd)
            return RFID_API_INVALID_HANDLE;
        pthread_mutex_lock(&rd->lock);
        LEAVE(fail(rd, RFID_API_PARAM_OUT_OF_RANGE, "no channel of the hop table lies in %u..%u kHz", startKhz,
            endKhz));
    }
    return begin(h, &p, NULL, &al, stop ? &trig : NULL);
}

#define BIT(k) (1u << (k))
API RFID_STATUS RFID_StopInventory(HANDLE_T h) { return stop_kinds(h,
                                   BIT(KIND_INVENTORY) | BIT(KIND_ZONE_INVENTORY), RFID_NO_INVENTORY_IN_PROGRESS); }
API RFID_STATUS RFID_NXPStopBrandCheck(HANDLE_T h) { return stop_kinds(h, BIT(KIND_BRAND_CHECK),
                                       RFID_NO_INVENTORY_IN_PROGRESS); }
API RFID_STATUS RFID_StopTagLocationing(HANDLE_T h) { return stop_kinds(h, BIT(KIND_LOCATE),
                                        RFID_NO_INVENTORY_IN_PROGRESS); }
API RFID_STATUS RFID_StopNXPEASScan(HANDLE_T h) { return stop_kinds(h, BIT(KIND_EAS),
                                    RFID_NO_INVENTORY_IN_PROGRESS); }
API RFID_STATUS RFID_StopRFSurvey(HANDLE_T h) { return stop_kinds(h, BIT(KIND_SURVEY),
                                  RFID_NO_RFSURVEY_IN_PROGRESS); }
API RFID_STATUS RFID_StopAccessSequence(HANDLE_T h) { return stop_kinds(h, BIT(KIND_ACCESS_SEQUENCE),
                                        RFID_NO_ACCESS_IN_PROGRESS); }

/* stationary tags: each tag the reader has seen and that has not left, reported as such */
void report_stationary(Reader *rd)
{
    int any = 0;
    for (int i = 0; i < NUM_TAGS; i++) {
        SimTag *t = &rd->tags[i];
        if (!t->last_seen_ms || t->killed)
            continue;
        TagReport *r = tagbuf_new();
        if (!r)
            break;
        int antenna = t->last_antenna, rssi = t->last_rssi;
        int64_t seen = t->last_seen_ms;
        fill_report(rd, r, t, antenna, rssi, 0, now_ms());
        t->last_seen_ms = seen;
        r->tagEvent = TAG_EVENT_STATIONARY;
        utc_now(&r->tagEventTimeStamp);
        report_push(rd, r);
        any = 1;
    }
    if (any)
        signal_event(rd, EV_TAG_READ);
}

/*
 * Stand-in for the reader's native library and the reader behind it: the simulated Gen2 tags in
 * the reader's field (reserved, EPC, TID and user memory, passwords, lock state), how strongly
 * each antenna hears them, and the Gen2 selection rules a reader applies before singulating
 * (Select on the SL flag and the inventoried flags, state-aware singulation, post-filters).
 */
#include <stdlib.h>
#include <string.h>
#include "rfidapi32pc.h"

/* ------------------------------------------------------------- the population ---- */

static const struct {
    uint8_t epc[12];
    uint32_t kill, access;
    int rssi[NUM_ANTENNAS + 1];         /* at 30 dBm; 0 = that antenna does not see the tag */
    int eas; uint16_t brand; int user_locked;
} population[NUM_TAGS] = {
    { { 0x30, 0x08, 0x33, 0xB2, 0xDD, 0xD9, 0x01, 0x40, 0x00, 0x00, 0x00, 0x01 }, 0, 0, { 0, -52, -68, 0, 0 }, 0, 0x0000, 0 },
    { { 0x30, 0x08, 0x33, 0xB2, 0xDD, 0xD9, 0x01, 0x40, 0x00, 0x00, 0x00, 0x02 }, 0, 0, { 0, -58, 0, 0, 0 }, 0, 0x1D42, 0 },
    { { 0x30, 0x08, 0x33, 0xB2, 0xDD, 0xD9, 0x01, 0x40, 0x00, 0x00, 0x00, 0x03 }, 0, 0x12345678, { 0, 0, -55, 0, 0 }, 1, 0x1D42, 1 },
    { { 0x30, 0x08, 0x33, 0xB2, 0xDD, 0xD9, 0x01, 0x40, 0x00, 0x00, 0x00, 0x04 }, 0, 0, { 0, -73, 0, 0, 0 }, 0, 0x0000, 0 },
    { { 0x30, 0x08, 0x33, 0xB2, 0xDD, 0xD9, 0x01, 0x40, 0x00, 0x00, 0x00, 0x05 }, 0x87654321, 0, { 0, 0, -61, -70, 0 }, 0, 0x0000, 0 },
    { { 0xE2, 0x00, 0x47, 0x15, 0x39, 0x60, 0x64, 0x21, 0x10, 0x90, 0x27, 0x18 }, 0, 0, { 0, 0, 0, -64, 0 }, 1, 0x2A07, 0 },
};

static void put32(uint8_t *p, uint32_t v) { p[0] = v >> 24; p[1] = v >> 16; p[2] = v >> 8; p[3] = (uint8_t)v; }
static uint32_t get32(const uint8_t *p) { return (uint32_t)p[0] << 24 | (uint32_t)p[1] << 16 | (uint32_t)p[2] << 8 | p[3]; }

unsigned epc_len(SimTag *t)
{
    unsigned words = t->epc[2] >> 3;    /* PC bits 15..11 */
    return words * 2 > EPC_BYTES ? EPC_BYTES : words * 2;
}

/* StoredCRC: CRC-16 over PC and EPC (poly 0x1021, preset 0xFFFF, complemented) */
void tag_update_crc(SimTag *t)
{
    uint16_t crc = 0xFFFF;
    unsigned n = 2 + epc_len(t);
    for (unsigned i = 0; i < n; i++) {
        crc ^= (uint16_t)t->epc[2 + i] << 8;
        for (int b = 0; b < 8; b++)
            crc = crc & 0x8000 ? (uint16_t)(crc << 1) ^ 0x1021 : (uint16_t)(crc << 1);
    }
    crc = (uint16_t)~crc;
    t->epc[0] = crc >> 8;
    t->epc[1] = (uint8_t)crc;
}

void tags_create(Reader *rd)
{
    for (int i = 0; i < NUM_TAGS; i++) {
        SimTag *t = &rd->tags[i];
        memset(t, 0, sizeof *t);
        put32(t->reserved, population[i].kill);
        put32(t->reserved + 4, population[i].access);
        uint16_t pc = (uint16_t)((12 / 2) << 11 | 0x0400);      /* 6 EPC words, user memory present */
        t->epc[2] = pc >> 8;
        t->epc[3] = (uint8_t)pc;
        memcpy(t->epc + 4, population[i].epc, 12);
        tag_update_crc(t);
        static const uint8_t tid_head[4] = { 0xE2, 0x0F, 0xF0, 0x01 };
        memcpy(t->tid, tid_head, 4);
        for (int k = 4; k < TID_BANK_BYTES; k++)
            t->tid[k] = (uint8_t)(0x11 * (i + 1) + 7 * k);
        t->user_size = USER_BANK_BYTES;
        for (int k = 0; k < USER_BANK_BYTES; k++)
            t->user[k] = (uint8_t)(k + 16 * i);
        memcpy(t->rssi_at, population[i].rssi, sizeof t->rssi_at);
        t->eas = population[i].eas;
        t->brand_id = population[i].brand;
        t->config_word = population[i].eas ? 0x0002 : 0x0000;
        t->locked[3] = t->perma[3] = 1;     /* TID is written at the factory and permalocked */
        if (population[i].user_locked)
            t->locked[4] = 1;           /* user memory writable only in the secured state */
    }
}

/* ------------------------------------------------------------------ memory ---- */

uint8_t *bank_ptr(SimTag *t, int bank)
{
    switch (bank) {
    case BANK_RESERVED: return t->reserved;
    case BANK_EPC: return t->epc;
    case BANK_TID: return t->tid;
    case BANK_USER: return t->user;
    default: return NULL;
    }
}

int bank_size(SimTag *t, int bank)
{
    switch (bank) {
    case BANK_RESERVED: return 8;
    case BANK_EPC: return EPC_BANK_BYTES;
    case BANK_TID: return TID_BANK_BYTES;
    case BANK_USER: return t->user_size;
    default: return -1;
    }
}

/* 0 = kill password, 1 = access password */
uint32_t tag_password(SimTag *t, int which) { return get32(t->reserved + 4 * which); }

SimTag *find_tag_by_id(Reader *rd, const uint8_t *id, unsigned len)
{
    for (int i = 0; i < NUM_TAGS; i++) {
        SimTag *t = &rd->tags[i];
        if (!t->killed && epc_len(t) == len && memcmp(t->epc + 4, id, len) == 0)
            return t;
    }
    return NULL;
}

/* ------------------------------------------------------------------- radio ---- */

static int jitter(Reader *rd, int span)
{
    rd->rng = rd->rng * 1103515245u + 12345u;
    return (int)((rd->rng >> 16) % (unsigned)(2 * span + 1)) - span;
}

/* whether the antenna powers the tag and hears its reply, and how strongly */
int tag_visible(Reader *rd, SimTag *t, int antenna, const AntennaRf *rf, int *rssi)
{
    if (t->killed || !rd->radio_on || antenna < 1 || antenna > NUM_ANTENNAS || !rd->antenna_connected[antenna]
        || !t->rssi_at[antenna])
        return 0;
    int level = t->rssi_at[antenna] + (int)(tx_power_dbm(rd, rf) - 30.0) + jitter(rd, 2);
    if (level < rx_threshold_dbm(rd, rf))
        return 0;
    if (level > -20)
        level = -20;
    if (rssi)
        *rssi = level;
    return 1;
}

/* ---------------------------------------------------------------- matching ---- */

static int bit_at(const uint8_t *p, unsigned bit) { return (p[bit / 8] >> (7 - bit % 8)) & 1; }

int pattern_matches(SimTag *t, const Pattern *p)
{
    if (!p->present)
        return 1;
    const uint8_t *mem = bank_ptr(t, p->bank);
    int size = p->bank == BANK_EPC ? (int)(4 + epc_len(t)) : bank_size(t, p->bank);
    if (!mem || p->bit_offset + p->bits > (unsigned)size * 8)
        return 0;
    for (unsigned i = 0; i < p->bits; i++) {
        if (i < p->mask_bits && !bit_at(p->mask, i))
            continue;
        if (bit_at(mem, p->bit_offset + i) != bit_at(p->pattern, i))
            return 0;
    }
    return 1;
}

void copy_pattern(Pattern *dst, const TagPatternNative *src)
{
    memset(dst, 0, sizeof *dst);
    if (!src)
        return;
    dst->present = 1;
    dst->bank = src->memoryBank;
    dst->bit_offset = src->bitOffset;
    dst->bits = src->pTagPattern ? src->tagPatternBitCount : 0;
    if (dst->bits > 8 * sizeof dst->pattern)
        dst->bits = 8 * sizeof dst->pattern;
    if (src->pTagPattern)
        memcpy(dst->pattern, src->pTagPattern, (dst->bits + 7) / 8);
    dst->mask_bits = src->pTagMask ? src->tagMaskBitCount : 0;
    if (dst->mask_bits > 8 * sizeof dst->mask)
        dst->mask_bits = 8 * sizeof dst->mask;
    if (src->pTagMask)
        memcpy(dst->mask, src->pTagMask, (dst->mask_bits + 7) / 8);
}

void copy_post_filter(PostFilterCopy *dst, const PostFilterNative *src)
{
    memset(dst, 0, sizeof *dst);
    if (!src)
        return;
    dst->present = 1;
    dst->match = src->matchPattern;
    copy_pattern(&dst->a, src->lpTagPatternA);
    copy_pattern(&dst->b, src->lpTagPatternB);
    if (src->lpRSSIRangeFilter) {
        dst->use_rssi = 1;
        dst->lo = src->lpRSSIRangeFilter->peakRSSILowerLimit;
        dst->hi = src->lpRSSIRangeFilter->peakRSSIUpperLimit;
        dst->range = src->lpRSSIRangeFilter->matchRange;
    }
}

/* a pattern that was not given drops out of the expression rather than deciding it */
int post_filter_passes(SimTag *t, const PostFilterCopy *f, int rssi)
{
    if (!f->present)
        return 1;
    int a = pattern_matches(t, &f->a), b = pattern_matches(t, &f->b);
    int na = f->a.present ? !a : 1, nb = f->b.present ? !b : 1;
    int ok;
    switch (f->match) {
    case MATCH_A_AND_B: ok = a && b; break;
    case MATCH_NOTA_AND_B: ok = na && b; break;
    case MATCH_NOTA_AND_NOTB: ok = na && nb; break;
    case MATCH_A_AND_NOTB: ok = a && nb; break;
    case MATCH_A: ok = a; break;
    default: ok = 0; break;
    }
    if (ok && f->use_rssi) {
        switch (f->range) {
        case RANGE_WITHIN: ok = rssi >= f->lo && rssi <= f->hi; break;
        case RANGE_OUTSIDE: ok = rssi < f->lo || rssi > f->hi; break;
        case RANGE_GREATER_THAN_LOWER: ok = rssi > f->lo; break;
        case RANGE_LOWER_THAN_UPPER: ok = rssi < f->hi; break;
        default: ok = 0; break;
        }
    }
    return ok;
}

/* ------------------------------------------------ Gen2 Select and singulation ---- */

static int64_t persistence_ms(int session)
{
    static const int64_t ms[4] = { ROUND_MS, 1000, 5000, 5000 };
    return ms[session & 3];
}

static int flag_is_b(SimTag *t, int session, int64_t now) { return t->inv_b_until[session] > now; }

static void set_flag(SimTag *t, int target, int value_b_or_deassert, int negate, int64_t now)
{
    if (target == TARGET_SL) {
        t->sl = negate ? !t->sl : !value_b_or_deassert;
        return;
    }
    int s = target - TARGET_S0;
    int b = negate ? !flag_is_b(t, s, now) : value_b_or_deassert;
    t->inv_b_until[s] = b ? now + persistence_ms(s) : 0;
}

/* Gen2 Select actions 0..7: what happens to matching and to non-matching tags */
static void select_action(SimTag *t, int target, int action, int match, int64_t now)
{
    enum { KEEP, ASSERT, DEASSERT, NEGATE };
    static const int on_match[8] = { ASSERT, ASSERT, KEEP, NEGATE, DEASSERT, DEASSERT, KEEP, KEEP };
    static const int on_miss[8] = { DEASSERT, KEEP, DEASSERT, KEEP, ASSERT, KEEP, ASSERT, NEGATE };
    int what = match ? on_match[action & 7] : on_miss[action & 7];
    if (what == ASSERT)
        set_flag(t, target, 0, 0, now);
    else if (what == DEASSERT)
        set_flag(t, target, 1, 0, now);
    else if (what == NEGATE)
        set_flag(t, target, 0, 1, now);
}

/* runs the pre-filters of one antenna as Select commands; returns how many of them were
 * state-unaware (those make the reader singulate only tags with SL asserted) */
void apply_prefilters(Reader *rd, const PreFilterCopy *filters, int n, int antenna, int64_t now)
{
    /* state-unaware actions in Gen2 action numbers */
    static const int unaware_to_gen2[6] = { 0, 1, 2, 5, 4, 6 };
    int unaware = 0;
    for (int k = 0; k < n; k++)
        if (filters[k].used && (filters[k].antenna == 0 || filters[k].antenna == antenna)
            && filters[k].action_kind == FILTER_ACTION_STATE_UNAWARE)
            unaware++;
    for (int i = 0; i < NUM_TAGS; i++) {
        SimTag *t = &rd->tags[i];
        if (unaware)
            t->sl = 0;
        for (int k = 0; k < n; k++) {
            const PreFilterCopy *f = &filters[k];
            if (!f->used || (f->antenna != 0 && f->antenna != antenna))
                continue;
            Pattern p = { .present = 1, .bank = f->bank, .bit_offset = f->bit_offset, .bits = f->bits };
            memcpy(p.pattern, f->pattern, sizeof p.pattern);
            int m = pattern_matches(t, &p);
            if (f->action_kind == FILTER_ACTION_STATE_UNAWARE)
                select_action(t, TARGET_SL, unaware_to_gen2[f->action % 6], m, now);
            else
                select_action(t, f->target, f->action, m, now);
        }
        t->sl_filtered = unaware > 0;
    }
}

int singulation_admits(SimTag *t, const Singulation *s, int64_t now)
{
    if (s->perform) {
        int sl_ok = s->sl == SL_ALL || (s->sl == SL_ASSERTED) == (t->sl != 0);
        int state_ok = s->state == INV_AB_FLIP || (s->state == INV_B) == flag_is_b(t, s->session & 3, now);
        return sl_ok && state_ok;
    }
    return t->sl_filtered ? t->sl : 1;
}

/* a singulated tag flips its inventoried flag in the session the reader uses */
void singulated(SimTag *t, const Singulation *s, int64_t now)
{
    if (!s->perform)
        return;
    int session = s->session & 3;
    t->inv_b_until[session] = flag_is_b(t, session, now) ? 0 : now + persistence_ms(session);
}

/* ------------------------------------------------------------------ reports ---- */

void fill_report(Reader *rd, TagReport *r, SimTag *t, int antenna, int rssi, int channel, int64_t now)
{
    (void)now;
    unsigned len = epc_len(t);
    if (len > rd->storage.maxTagIDByteCount)
        len = rd->storage.maxTagIDByteCount;
    if (len > r->tagIDAllocated)
        len = r->tagIDAllocated;
    memcpy(r->pTagID, t->epc + 4, len);
    r->tagIDLength = len;
    r->PC = (uint16_t)(t->epc[2] << 8 | t->epc[3]);
    r->XPC = 0;
    r->CRC = (uint16_t)(t->epc[0] << 8 | t->epc[1]);
    r->antennaID = (uint16_t)antenna;
    utc_now(&r->seenTime.utcTime.firstSeenTimeStamp);
    r->seenTime.utcTime.lastSeenTimeStamp = r->seenTime.utcTime.firstSeenTimeStamp;
    r->peakRSSI = (int8_t)rssi;
    r->channelIndex = (uint16_t)(channel + 1);
    r->tagSeenCount = 1;
    r->opCode = OP_NONE;
    r->opStatus = AS_SUCCESS;
    r->memoryBank = BANK_EPC;
    r->memoryBankDataLength = 0;
    r->tagEvent = TAG_EVENT_NONE;
    if (antenna >= 1 && antenna <= NUM_ANTENNAS) {
        r->transmitPort = rd->rf[antenna].tx_port;
        r->receivePort = rd->rf[antenna].rx_port;
    }
    /* backscatter phase: set by the tag's distance, seen per channel, -2048..2047 = -pi..pi */
    int32_t f = hop_frequency(channel);
    r->phaseInfo = (int16_t)((((int32_t)(t - rd->tags) * 977 + f / 7 + antenna * 331) % 4096) - 2048);
    t->last_seen_ms = now_ms();
    t->last_antenna = antenna;
    t->last_rssi = rssi;
}

/*
 * Stand-in for the reader's native library and the reader behind it: the tag access commands
 * (read, write, block write/erase, lock, kill, recommission, block permalock, tag ID and password
 * writes, and the chip-specific commands: EAS, read protect, config word, word/block/area locks,
 * burst write/erase, QT) carried out on the simulated tags' memory with Gen2 rules: the access
 * password opens the secured state, lock bits guard fields, permalocks cannot be undone. A command
 * on one tag (by its EPC) answers at once; a command with no tag ID runs over every tag the access
 * filter lets through and reports each result as an access report. Access sequences are kept here
 * too; they run in operations.c.
 */
#include <stdlib.h>
#include <string.h>
#include <stdio.h>
#include "rfidapi32pc.h"


enum { F_KILL, F_ACCESS, F_EPC, F_TID, F_USER };

static const char *bank_name(int bank)
{
    static const char *n[] = { "reserved", "EPC", "TID", "user" };
    return bank >= 0 && bank <= 3 ? n[bank] : "unknown";
}

RFID_STATUS status_to_result(int status)
{
    switch (status) {
    case AS_SUCCESS: return RFID_API_SUCCESS;
    case AS_TAG_NON_SPECIFIC: return RFID_ACCESS_TAG_NON_SPECIFIC_ERROR;
    case AS_READER_NON_SPECIFIC: return RFID_ACCESS_READER_NON_SPECIFIC_ERROR;
    case AS_NO_RESPONSE: return RFID_ACCESS_NO_RESPONSE_FROM_TAG;
    case AS_INSUFFICIENT_POWER: return RFID_ACCESS_INSUFFICIENT_POWER;
    case AS_MEMORY_LOCKED: return RFID_ACCESS_TAG_MEMORY_LOCKED_ERROR;
    case AS_MEMORY_OVERRUN: return RFID_ACCESS_TAG_MEMORY_OVERRUN_ERROR;
    case AS_ZERO_KILL_PASSWORD: return RFID_ACCESS_ZERO_KILL_PASSWORD_ERROR;
    case AS_TAG_PASSWORD: return RFID_ACCESS_TAG_PASSWORD_ERROR;
    default: return RFID_ACCESS_TAG_NON_SPECIFIC_ERROR;
    }
}

static const char *status_text(int status)
{
    static const char *t[] = { "success", "a tag error", "a reader error", "no response from the tag",
                               "insufficient power", "memory locked", "memory overrun", "zero kill password",
                               "wrong password" };
    return status >= 0 && status < (int)(sizeof t / sizeof t[0]) ? t[status] : "an unknown status";
}

static const char *op_name(int op)
{
    static const char *n[] = { "read", "write", "lock", "kill", "block write", "block erase", "recommission",
                               "block permalock", "set EAS", "read protect", "reset read protect",
                               "change word lock", "change block lock", "read block lock", "burst write",
                               "burst erase", "change group password", "area read lock", "area write lock",
                               "area write lock without password", "QT write", "QT read", "change config" };
    return op >= 0 && op < (int)(sizeof n / sizeof n[0]) ? n[op] : "access";
}

/* -------------------------------------------------------------- tag side ---- */

/* -1: wrong password (the tag stops answering), 0: open state, 1: secured state */
static int secure_state(SimTag *t, uint32_t password)
{
    uint32_t access = tag_password(t, 1);
    if (access == 0)
        return 1;
    if (password == 0)
        return 0;
    return password == access ? 1 : -1;
}

/* the lock field a byte of a bank belongs to */
static int field_of(int bank, unsigned byte)
{
    switch (bank) {
    case BANK_RESERVED: return byte < 4 ? F_KILL : F_ACCESS;
    case BANK_EPC: return F_EPC;
    case BANK_TID: return F_TID;
    default: return F_USER;
    }
}

static int byte_writable(SimTag *t, int bank, unsigned byte, int secured)
{
    int f = field_of(bank, byte);
    if (t->locked[f] && (t->perma[f] || !secured))
        return 0;
    if (bank == BANK_USER) {
        unsigned block = byte / USER_BLOCK_BYTES;
        if (t->block_perma[block] || t->block_lock[block] || t->area_wlock[block] || (t->word_lock[byte / 2] & 1))
            return 0;
    }
    return 1;
}

static int byte_readable(SimTag *t, int bank, unsigned byte, int secured)
{
    if (t->read_protected)
        return 0;
    if (bank == BANK_RESERVED) {
        int f = field_of(bank, byte);
        return !(t->locked[f] && (t->perma[f] || !secured));
    }
    if (bank == BANK_USER) {
        unsigned block = byte / USER_BLOCK_BYTES;
        if (t->area_rlock[block] || (t->word_lock[byte / 2] & 2))
            return 0;
    }
    return 1;
}

static unsigned used_length(SimTag *t, int bank)
{
    return bank == BANK_EPC ? 4 + epc_len(t) : (unsigned)bank_size(t, bank);
}

static void report_data(Reader *rd, TagReport *out, int bank, unsigned offset, const uint8_t *data, unsigned len)
{
    if (!out)
        return;
    unsigned cap = rd->storage.maxMemoryBankByteCount;
    if (cap > out->memoryBankDataAllocated)
        cap = out->memoryBankDataAllocated;
    if (len > cap)
        len = cap;
    out->memoryBank = bank;
    out->memoryBankDataByteOffset = offset;
    memcpy(out->pMemoryBankData, data, len);
    out->memoryBankDataLength = len;
}

static int check_range(SimTag *t, int bank, unsigned offset, unsigned len)
{
    int size = bank_size(t, bank);
    return size >= 0 && offset + len <= (unsigned)size;
}

static int do_read(Reader *rd, SimTag *t, const AccessOp *op, TagReport *out)
{
    int sec = secure_state(t, op->password);
    if (sec < 0)
        return AS_TAG_PASSWORD;
    unsigned used = used_length(t, op->bank), len = op->length;
    if (len == 0) {                     /* length 0 reads to the end of what the bank holds */
        if (op->offset >= used)
            return AS_MEMORY_OVERRUN;
        len = used - op->offset;
    }
    if (!check_range(t, op->bank, op->offset, len))
        return AS_MEMORY_OVERRUN;
    for (unsigned i = 0; i < len; i++)
        if (!byte_readable(t, op->bank, op->offset + i, sec))
            return AS_MEMORY_LOCKED;
    report_data(rd, out, op->bank, op->offset, bank_ptr(t, op->bank) + op->offset, len);
    return AS_SUCCESS;
}

static int do_write(SimTag *t, const AccessOp *op, int erase)
{
    int sec = secure_state(t, op->password);
    if (sec < 0)
        return AS_TAG_PASSWORD;
    unsigned len = erase ? op->length : op->data_len;
    if (!check_range(t, op->bank, op->offset, len))
        return AS_MEMORY_OVERRUN;
    for (unsigned i = 0; i < len; i++)
        if (!byte_writable(t, op->bank, op->offset + i, sec))
            return AS_MEMORY_LOCKED;
    uint8_t *mem = bank_ptr(t, op->bank) + op->offset;
    if (erase)
        memset(mem, 0, len);
    else
        memcpy(mem, op->data, len);
    if (op->bank == BANK_EPC && op->offset + len > 2)
        tag_update_crc(t);
    return AS_SUCCESS;
}

static int do_lock(SimTag *t, const AccessOp *op)
{
    int sec = secure_state(t, op->password);
    if (sec < 0)
        return AS_TAG_PASSWORD;
    if (sec == 0)
        return AS_NO_RESPONSE;          /* Lock is accepted only in the secured state */
    for (int f = 0; f < 5; f++) {
        int p = op->privilege[f];
        if (p == LOCK_NONE)
            continue;
        int locked = p == LOCK_READ_WRITE || p == LOCK_PERMA_LOCK;
        if (t->perma[f] && t->locked[f] != locked)
            return AS_MEMORY_LOCKED;
    }
    for (int f = 0; f < 5; f++) {
        int p = op->privilege[f];
        if (p == LOCK_NONE)
            continue;
        t->locked[f] = p == LOCK_READ_WRITE || p == LOCK_PERMA_LOCK;
        t->perma[f] |= p == LOCK_PERMA_LOCK || p == LOCK_PERMA_UNLOCK;
    }
    return AS_SUCCESS;
}

static int kill_password_check(SimTag *t, uint32_t password)
{
    uint32_t kill = tag_password(t, 0);
    if (kill == 0)
        return AS_ZERO_KILL_PASSWORD;
    return password == kill ? AS_SUCCESS : AS_TAG_PASSWORD;
}

static int do_recommission(SimTag *t, const AccessOp *op)
{
    int st = kill_password_check(t, op->password);
    if (st != AS_SUCCESS)
        return st;
    if (op->flag & 1) {                 /* block permalocks undone */
        memset(t->block_perma, 0, sizeof t->block_perma);
    }
    if (op->flag & 2) {                 /* user memory no longer accessible */
        t->user_size = 0;
        t->epc[3] &= (uint8_t)~0x04;    /* UMI bit of the PC word */
        tag_update_crc(t);
    }
    if (op->flag & 4) {                 /* EPC, TID and user memory unlocked, access password gone */
        for (int f = F_EPC; f <= F_USER; f++)
            t->locked[f] = t->perma[f] = 0;
        memset(t->reserved + 4, 0, 4);
    }
    return AS_SUCCESS;
}

static int do_block_permalock(Reader *rd, SimTag *t, const AccessOp *op, TagReport *out)
{
    int sec = secure_state(t, op->password);
    if (sec < 0)
        return AS_TAG_PASSWORD;
    if (op->bank != BANK_USER || t->user_size == 0)
        return AS_MEMORY_OVERRUN;
    unsigned first = op->offset / USER_BLOCK_BYTES;
    if (first >= USER_BLOCKS)
        return AS_MEMORY_OVERRUN;
    if (!op->flag) {                    /* read the permalock bits, one per block, first block in the MSB */
        uint8_t mask[USER_BLOCKS / 8 + 1] = { 0 };
        unsigned bytes = op->count ? op->count : (USER_BLOCKS - first + 7) / 8;
        if (bytes > sizeof mask)
            return AS_MEMORY_OVERRUN;
        for (unsigned b = 0; b < bytes * 8 && first + b < USER_BLOCKS; b++)
            if (t->block_perma[first + b])
                mask[b / 8] |= (uint8_t)(0x80 >> (b % 8));
        report_data(rd, out, BANK_USER, op->offset, mask, bytes);
        return AS_SUCCESS;
    }
    if (sec == 0)
        return AS_NO_RESPONSE;
    for (unsigned b = 0; b < op->data_len * 8; b++)
        if (op->data[b / 8] & (0x80 >> (b % 8))) {
            if (first + b >= USER_BLOCKS)
                return AS_MEMORY_OVERRUN;
            t->block_perma[first + b] = 1;
        }
    return AS_SUCCESS;
}

static uint16_t group_bits(const uint8_t *blocks)
{
    uint16_t v = 0;
    for (int b = 0; b < USER_BLOCKS && b < 16; b++)
        if (blocks[b])
            v |= (uint16_t)(1u << b);
    return v;
}

static void set_group_bits(uint8_t *blocks, unsigned action, unsigned mask)
{
    for (int b = 0; b < USER_BLOCKS && b < 16; b++)
        if (mask & (1u << b))
            blocks[b] = (action >> b) & 1;
}

static int burst(Reader *rd, SimTag *t, const AccessOp *op, TagReport *out, int erase)
{
    int sec = secure_state(t, op->password);
    if (sec < 0)
        return AS_TAG_PASSWORD;
    unsigned len = erase ? op->length : op->data_len, skipped = 0;
    int size = bank_size(t, op->bank);
    if (size < 0 || op->offset >= (unsigned)size)
        return AS_MEMORY_OVERRUN;
    uint8_t *mem = bank_ptr(t, op->bank);
    for (unsigned i = 0; i < len; i++) {
        unsigned at = op->offset + i;
        if (at >= (unsigned)size || !byte_writable(t, op->bank, at, sec)) {
            skipped++;
            continue;
        }
        mem[at] = erase ? 0 : op->data[i];
    }
    if (op->bank == BANK_EPC)
        tag_update_crc(t);
    if (out) {
        AccessOperationResultNative *v = tagbuf_result(out);
        memset(v, 0, sizeof *v);
        if (erase)
            v->value.burstErase.numberOfBytesNotErased = (uint8_t)(skipped > 255 ? 255 : skipped);
        else
            v->value.burstWrite.numberOfBytesNotWritten = (uint8_t)(skipped > 255 ? 255 : skipped);
        out->lpAccessOperationResult = v;
        out->memoryBank = op->bank;
        out->memoryBankDataByteOffset = op->offset;
    }
    (void)rd;
    return AS_SUCCESS;
}

/* one command on one tag; out (when given) receives the access report */
int access_execute(Reader *rd, SimTag *t, const AccessOp *op, TagReport *out)
{
    int st;
    if (out) {
        out->opCode = op->op;
        out->memoryBank = op->bank;
        out->memoryBankDataLength = 0;
    }
    switch (op->op) {
    case OP_READ: st = do_read(rd, t, op, out); break;
    case OP_WRITE:
    case OP_BLOCK_WRITE: st = do_write(t, op, 0); break;
    case OP_BLOCK_ERASE: st = do_write(t, op, 1); break;
    case OP_LOCK: st = do_lock(t, op); break;
    case OP_KILL:
        st = kill_password_check(t, op->password);
        if (st == AS_SUCCESS)
            t->killed = 1;
        break;
    case OP_RECOMMISSION: st = do_recommission(t, op); break;
    case OP_BLOCK_PERMALOCK: st = do_block_permalock(rd, t, op, out); break;
    case OP_NXP_SET_EAS:
    case OP_NXP_CHANGE_CONFIG:
    case OP_QT_WRITE:
    case OP_QT_READ: {
        int sec = secure_state(t, op->password);
        if (sec < 0) { st = AS_TAG_PASSWORD; break; }
        if (sec == 0) { st = AS_NO_RESPONSE; break; }
        st = AS_SUCCESS;
        AccessOperationResultNative *v = out ? tagbuf_result(out) : NULL;
        if (v)
            memset(v, 0, sizeof *v);
        if (op->op == OP_NXP_SET_EAS) {
            t->eas = op->flag != 0;
            t->config_word = (uint16_t)((t->config_word & ~0x0002) | (t->eas ? 0x0002 : 0));
        } else if (op->op == OP_NXP_CHANGE_CONFIG) {
            t->config_word ^= (uint16_t)op->action;      /* each 1 bit toggles that configuration bit */
            t->eas = (t->config_word & 0x0002) != 0;
            if (v) { v->value.changeConfig.ChangeConfigWord = t->config_word; out->lpAccessOperationResult = v; }
        } else if (op->op == OP_QT_WRITE) {
            t->qt_control = (uint16_t)op->action;
        } else if (v) {
            v->value.qtData.qtControlData = t->qt_control;
            out->lpAccessOperationResult = v;
        }
        break;
    }
    case OP_NXP_READ_PROTECT: {
        int sec = secure_state(t, op->password);
        if (sec < 0) st = AS_TAG_PASSWORD;
        else if (tag_password(t, 1) == 0) st = AS_TAG_NON_SPECIFIC;  /* needs an access password set */
        else if (sec == 0) st = AS_NO_RESPONSE;
        else { t->read_protected = 1; st = AS_SUCCESS; }
        break;
    }
    case OP_NXP_RESET_READ_PROTECT:
        if (!t->read_protected) st = AS_TAG_NON_SPECIFIC;
        else if (op->password != tag_password(t, 1)) st = AS_TAG_PASSWORD;
        else { t->read_protected = 0; st = AS_SUCCESS; }
        break;
    case OP_FJ_CHANGE_WORDLOCK: {
        if (op->password2 != t->group_password) { st = AS_TAG_PASSWORD; break; }
        unsigned word = op->offset / 2;
        if (op->bank != BANK_USER || word >= (unsigned)t->user_size / 2) { st = AS_MEMORY_OVERRUN; break; }
        t->word_lock[word] = (uint16_t)((t->word_lock[word] & ~op->mask) | (op->action & op->mask));
        st = AS_SUCCESS;
        break;
    }
    case OP_FJ_CHANGE_BLOCKLOCK:
    case OP_FJ_AREA_READLOCK:
    case OP_FJ_AREA_WRITELOCK:
        if (op->group != 0) { st = AS_MEMORY_OVERRUN; break; }
        if (op->password2 != t->group_password) { st = AS_TAG_PASSWORD; break; }
        set_group_bits(op->op == OP_FJ_CHANGE_BLOCKLOCK ? t->block_lock
                       : op->op == OP_FJ_AREA_READLOCK ? t->area_rlock : t->area_wlock, op->action, op->mask);
        st = AS_SUCCESS;
        break;
    case OP_FJ_AREA_WRITELOCK_WOPASSWORD:
        if (op->group != 0) { st = AS_MEMORY_OVERRUN; break; }
        set_group_bits(t->area_wlock, op->action | group_bits(t->area_wlock), 0xFFFF);  /* can only add locks */
        st = AS_SUCCESS;
        break;
    case OP_FJ_READ_BLOCKLOCK:
        if (op->group != 0) { st = AS_MEMORY_OVERRUN; break; }
        if (out) {
            AccessOperationResultNative *v = tagbuf_result(out);
            memset(v, 0, sizeof *v);
            v->value.readBlockLock.blockLockStatus = group_bits(t->block_lock);
            out->lpAccessOperationResult = v;
        }
        st = AS_SUCCESS;
        break;
    case OP_FJ_CHANGE_PASSWORD:
        if (op->group != 0) { st = AS_MEMORY_OVERRUN; break; }
        if (op->password2 != t->group_password) { st = AS_TAG_PASSWORD; break; }
        t->group_password = op->password;
        st = AS_SUCCESS;
        break;
    case OP_FJ_BURST_WRITE: st = burst(rd, t, op, out, 0); break;
    case OP_FJ_BURST_ERASE: st = burst(rd, t, op, out, 1); break;
    default: st = AS_READER_NON_SPECIFIC; break;
    }
    if (out) {
        out->opStatus = st;
        if (st != AS_SUCCESS)
            out->memoryBankDataLength = 0;
    }
    return st;
}

/* ------------------------------------------------------- parameter checks ---- */

static RFID_STATUS check_op(Reader *rd, const AccessOp *op)
{
    switch (op->op) {
    case OP_READ: case OP_WRITE: case OP_BLOCK_WRITE: case OP_BLOCK_ERASE:
        if (op->bank < BANK_RESERVED || op->bank > BANK_USER)
            return fail(rd, RFID_API_PARAM_ERROR, "memory bank %d is unknown", op->bank);
        if ((op->offset | op->length | op->data_len) & 1)
            return fail(rd, RFID_API_PARAM_ERROR,
                "Gen2 memory is word addressed: offset %u and length %u must be even",
                        op->offset, op->op == OP_READ || op->op == OP_BLOCK_ERASE ? op->length : op->data_len);
        if ((op->op == OP_WRITE || op->op == OP_BLOCK_WRITE) && op->data_len == 0)
            return fail(rd, RFID_API_PARAM_ERROR, "nothing to write");
        return RFID_API_SUCCESS;
    case OP_LOCK:
        for (int f = 0; f < 5; f++)
            if (op->privilege[f] < LOCK_NONE || op->privilege[f] > LOCK_UNLOCK)
                return fail(rd, RFID_API_PARAM_ERROR, "lock privilege %d is unknown", op->privilege[f]);
        return RFID_API_SUCCESS;
    case OP_RECOMMISSION:
        if (op->flag < 1 || op->flag > 7)
            return fail(rd, RFID_API_PARAM_ERROR, "recommission code %d is unknown", op->flag);
        return RFID_API_SUCCESS;
    case OP_FJ_BURST_WRITE: case OP_FJ_BURST_ERASE: case OP_FJ_CHANGE_WORDLOCK: case OP_BLOCK_PERMALOCK:
        if (op->bank < BANK_RESERVED || op->bank > BANK_USER)
            return fail(rd, RFID_API_PARAM_ERROR, "memory bank %d is unknown", op->bank);
        return RFID_API_SUCCESS;
    default:
        return op->op >= OP_READ && op->op <= OP_NXP_CHANGE_CONFIG ? RFID_API_SUCCESS
               : fail(rd, RFID_API_PARAM_ERROR, "access operation %d is unknown", op->op);
    }
}

static void copy_data(AccessOp *op, const uint8_t *data, unsigned len)
{
    if (len > sizeof op->data)
        len = sizeof op->data;
    if (data)
        memcpy(op->data, data, len);
    op->data_len = data ? len : 0;
}

/* copies one access sequence operation out of the caller's memory */
RFID_STATUS access_op_from_custom(Reader *rd, AccessOp *op, const OpCodeParams *c)
{
    memset(op, 0, sizeof *op);
    op->op = c->opCode;
    const void *p = c->opParams;
    if (!p)
        return fail(rd, RFID_API_PARAM_ERROR, "operation %d has no parameters", c->opCode);
    switch (c->opCode) {
    case OP_READ: case OP_BLOCK_ERASE: {
        const ReadAccess *r = p;
        op->bank = r->memoryBank; op->offset = r->offset; op->length = r->length; op->password = r->accessPassword;
        break;
    }
    case OP_WRITE: case OP_BLOCK_WRITE: {
        const WriteAccess *w = p;
        op->bank = w->memoryBank; op->offset = w->offset; op->password = w->accessPassword;
        copy_data(op, w->pWriteData, w->length);
        break;
    }
    case OP_LOCK: {
        const LockAccess *l = p;
        memcpy(op->privilege, l->privilege, sizeof op->privilege);
        op->password = l->accessPassword;
        break;
    }
    case OP_KILL: op->password = ((const KillAccess *)p)->killPassword; break;
    case OP_RECOMMISSION: {
        const RecommissionOperation *r = p;
        op->password = r->killPassword; op->flag = r->opCode;
        break;
    }
    case OP_BLOCK_PERMALOCK: {
        const BlockPermalockAccess *m = p;
        op->bank = m->memoryBank; op->flag = m->readLock; op->offset = m->byteOffset; op->count = m->byteCount;
        op->password = m->accessPassword;
        copy_data(op, m->pMask, m->maskLength);
        break;
    }
    case OP_NXP_SET_EAS: {
        const EasStateAccess *e = p;
        op->password = e->accessPassword; op->flag = e->EASState;
        break;
    }
    case OP_NXP_READ_PROTECT: case OP_NXP_RESET_READ_PROTECT:
        op->password = ((const NxpReadProtectAccess *)p)->accessPassword;
        break;
    case OP_NXP_CHANGE_CONFIG: {
        const ChangeConfigAccess *cc = p;
        op->password = cc->accessPassword; op->action = cc->ChangeConfigWord;
        break;
    }
    case OP_FJ_CHANGE_WORDLOCK: {
        const FujitsuChangeWordLockAccess *b = p;
        op->bank = b->memoryBankName; op->offset = b->byteOffset; op->action = b->payloadAction;
        op->mask = b->payloadMask; op->password2 = b->blockGroupPassword;
        break;
    }
    case OP_FJ_CHANGE_BLOCKLOCK: {
        const FujitsuChangeBlockLockAccess *b = p;
        op->group = b->blockGroupOffset; op->action = b->payloadAction; op->mask = b->payloadMask;
        op->password2 = b->blockGroupPassword;
        break;
    }
    case OP_FJ_READ_BLOCKLOCK: op->group = ((const FujitsuReadBlockLockAccess *)p)->blockGroupOffset; break;
    case OP_FJ_CHANGE_PASSWORD: {
        const ChangePasswordAccess *c2 = p;
        op->group = c2->blockOrAreaGroupOffset; op->password = c2->newPassword; op->password2 = c2->currentPassword;
        break;
    }
    case OP_FJ_BURST_WRITE: {
        const BurstWriteAccess *b = p;
        op->bank = b->memoryBank; op->offset = b->byteOffset; op->password = b->accessPassword;
        copy_data(op, b->pBurstWriteData, b->burstWriteDataLength);
        break;
    }
    case OP_FJ_BURST_ERASE: {
        const BurstEraseAccess *b = p;
        op->bank = b->memoryBank; op->offset = b->byteOffset; op->length = b->burstEraseLength;
        op->password = b->accessPassword;
        break;
    }
    case OP_FJ_AREA_READLOCK: case OP_FJ_AREA_WRITELOCK: {
        const FujitsuAreaReadLockAccess *a = p;
        op->group = a->areaGroupOffset; op->action = a->payloadAction; op->mask = a->payloadMask;
        op->password2 = a->areaGroupPassword;
        break;
    }
    case OP_FJ_AREA_WRITELOCK_WOPASSWORD: {
        const FujitsuAreaWriteLockWoPasswordAccess *a = p;
        op->group = a->areaGroupOffset; op->action = a->payloadAction;
        break;
    }
    case OP_QT_WRITE: {
        const QtWriteAccess *q = p;
        op->password = q->accessPassword; op->flag = q->qtPersist; op->action = q->qtData.qtControlData;
        break;
    }
    case OP_QT_READ: op->password = ((const QtReadAccess *)p)->accessPassword; break;
    default:
        return fail(rd, RFID_API_PARAM_ERROR, "access operation %d is unknown", c->opCode);
    }
    return check_op(rd, op);
}

/* -------------------------------------------------------- running commands ---- */

int accessible_on(Reader *rd, SimTag *t, const uint16_t *ant, int nant, int *antenna, int *rssi)
{
    for (int i = 0; i < nant; i++)
        if (tag_visible(rd, t, ant[i], &rd->rf[ant[i]], rssi)) {
            *antenna = ant[i];
            return 1;
        }
    return 0;
}

/* runs one command: on the tag named by tagId, or (no tagId) on every tag the filter admits */
static RFID_STATUS run_access(HANDLE_T h, const uint8_t *tagId, uint32_t idLen, AccessOp *op,
                              const PostFilterNative *filter, const AntennaList *antennas, TagReport *out)
{
    ENTER(h);
    if (!rd->connected)
        LEAVE(fail(rd, RFID_COMM_NO_CONNECTION, "the connection to the reader is lost"));
    RFID_STATUS rc = busy_code(rd);
    if (rc != RFID_API_SUCCESS)
        LEAVE(fail(rd, rc, "the reader is busy with another operation"));
    rc = check_op(rd, op);
    if (rc != RFID_API_SUCCESS)
        LEAVE(rc);
    if (idLen && !tagId)
        LEAVE(fail(rd, RFID_API_PARAM_ERROR, "tag ID length %u without a tag ID", idLen));
    uint16_t ant[NUM_ANTENNAS];
    int nant = resolve_antennas(rd, antennas, ant, &rc);
    if (nant < 0)
        LEAVE(rc);
    int64_t now = now_ms();
    heat_update(rd, 0);

    if (idLen) {
        SimTag *t = find_tag_by_id(rd, tagId, idLen);
        int antenna = 0, rssi = 0;
        if (!t || !accessible_on(rd, t, ant, nant, &antenna, &rssi)) {
            rd->last_success = 0;
            rd->last_failure = 1;
            LEAVE(fail(rd, RFID_ACCESS_TAG_NOT_FOUND, "no tag with that EPC answers on the antennas asked for"));
        }
        TagReport *report = out && tagbuf_owned(out) ? out : NULL;
        if (report) {
            tagbuf_reset(report);
            fill_report(rd, report, t, antenna, rssi, (int)(now / ROUND_MS) % hop_channel_count(), now);
        }
        int st = access_execute(rd, t, op, report);
        rd->last_success = st == AS_SUCCESS;
        rd->last_failure = st != AS_SUCCESS;
        if (st != AS_SUCCESS) {
            int banked = op->op == OP_READ || op->op == OP_WRITE || op->op == OP_BLOCK_WRITE || op->op == OP_BLOCK_ERASE
                         || op->op == OP_BLOCK_PERMALOCK || op->op == OP_FJ_BURST_WRITE || op->op == OP_FJ_BURST_ERASE;
            LEAVE(fail(rd, status_to_result(st), "%s%s%s%s failed: %s", op_name(op->op), banked ? " (" : "",
                       banked ? bank_name(op->bank) : "", banked ? " bank)" : "", status_text(st)));
        }
        LEAVE(RFID_API_SUCCESS);
    }

    /* no tag named: every tag in the field that the access filter admits, once */
    PostFilterCopy f;
    copy_post_filter(&f, filter);
    signal_event(rd, EV_ACCESS_START);
    rd->last_success = rd->last_failure = 0;
    int reported = 0;
    for (int i = 0; i < NUM_TAGS; i++) {
        SimTag *t = &rd->tags[i];
        int antenna = 0, rssi = 0;
        if (!accessible_on(rd, t, ant, nant, &antenna, &rssi) || !post_filter_passes(t, &f, rssi))
            continue;
        TagReport *r = rd->storage.enableAccessReports ? tagbuf_new() : NULL;
        if (r)
            fill_report(rd, r, t, antenna, rssi, (int)(now / ROUND_MS) % hop_channel_count(), now);
        int st = access_execute(rd, t, op, r);
        if (st == AS_SUCCESS)
            rd->last_success++;
        else
            rd->last_failure++;
        if (r) {
            report_push(rd, r);
            reported = 1;
        }
    }
    if (reported)
        signal_event(rd, EV_TAG_READ);
    signal_event(rd, EV_ACCESS_STOP);
    debug_info(rd, "access operation %d: %u succeeded, %u failed", op->op, rd->last_success, rd->last_failure);
    LEAVE(RFID_API_SUCCESS);
}

/* the fields all single commands share */
#define COMMAND_ARGS HANDLE_T h, const uint8_t *tagId, uint32_t idLen
#define RUN(op, filter, antennas, out) run_access(h, tagId, idLen, &(op), (filter), (antennas), (out))

API RFID_STATUS RFID_Read(COMMAND_ARGS, const ReadAccess *p, const PostFilterNative *filter,
                          const AntennaList *antennas, TagReport *out, void *reserved)
{
    (void)reserved;
    if (!p) return RFID_API_PARAM_ERROR;
    AccessOp op = { .op = OP_READ, .bank = p->memoryBank, .offset = p->offset, .length = p->length,
                    .password = p->accessPassword };
    return RUN(op, filter, antennas, out);
}

static RFID_STATUS write_like(COMMAND_ARGS, int code, const WriteAccess *p, const PostFilterNative *filter,
                              const AntennaList *antennas)
{
    if (!p || (p->length && !p->pWriteData)) return RFID_API_PARAM_ERROR;
    AccessOp op = { .op = code, .bank = p->memoryBank, .offset = p->offset, .password = p->accessPassword };
    copy_data(&op, p->pWriteData, p->length);
    return RUN(op, filter, antennas, NULL);
}

API RFID_STATUS RFID_Write(COMMAND_ARGS, const WriteAccess *p, const PostFilterNative *filter,
                           const AntennaList *antennas, void *reserved)
{
    (void)reserved;
    return write_like(h, tagId, idLen, OP_WRITE, p, filter, antennas);
}

API RFID_STATUS RFID_BlockWrite(COMMAND_ARGS, const WriteAccess *p, const PostFilterNative *filter,
                                const AntennaList *antennas, void *reserved)
{
    (void)reserved;
    return write_like(h, tagId, idLen, OP_BLOCK_WRITE, p, filter, antennas);
}

API RFID_STATUS RFID_BlockErase(COMMAND_ARGS, const BlockEraseAccess *p, const PostFilterNative *filter,
                                const AntennaList *antennas, void *reserved)
{
    (void)reserved;
    if (!p) return RFID_API_PARAM_ERROR;
    AccessOp op = { .op = OP_BLOCK_ERASE, .bank = p->memoryBank, .offset = p->offset, .length = p->length,
                    .password = p->accessPassword };
    return RUN(op, filter, antennas, NULL);
}

API RFID_STATUS RFID_Kill(COMMAND_ARGS, const KillAccess *p, const PostFilterNative *filter,
                          const AntennaList *antennas, void *reserved)
{
    (void)reserved;
    if (!p) return RFID_API_PARAM_ERROR;
    AccessOp op = { .op = OP_KILL, .password = p->killPassword };
    return RUN(op, filter, antennas, NULL);
}

API RFID_STATUS RFID_Lock(COMMAND_ARGS, const LockAccess *p, const PostFilterNative *filter,
                          const AntennaList *antennas, void *reserved)
{
    (void)reserved;
    if (!p) return RFID_API_PARAM_ERROR;
    AccessOp op = { .op = OP_LOCK, .password = p->accessPassword };
    memcpy(op.privilege, p->privilege, sizeof op.privilege);
    return RUN(op, filter, antennas, NULL);
}

API RFID_STATUS RFID_Recommission(COMMAND_ARGS, const RecommissionOperation *p, const PostFilterNative *filter,
                                  const AntennaList *antennas, void *reserved)
{
    (void)reserved;
    if (!p) return RFID_API_PARAM_ERROR;
    AccessOp op = { .op = OP_RECOMMISSION, .password = p->killPassword, .flag = p->opCode };
    return RUN(op, filter, antennas, NULL);
}

API RFID_STATUS RFID_BlockPermalock(COMMAND_ARGS, const BlockPermalockAccess *p, const PostFilterNative *filter,
                                    const AntennaList *antennas, TagReport *out, void *reserved)
{
    (void)reserved;
    if (!p || (p->maskLength && !p->pMask)) return RFID_API_PARAM_ERROR;
    AccessOp op = { .op = OP_BLOCK_PERMALOCK, .bank = p->memoryBank, .flag = p->readLock, .offset = p->byteOffset,
                    .count = p->byteCount, .password = p->accessPassword };
    copy_data(&op, p->pMask, p->maskLength);
    return RUN(op, filter, antennas, out);
}

/* the three field writes: EPC (with the PC length bits), kill password, access password */
static RFID_STATUS write_field(COMMAND_ARGS, int field, const WriteDataAccess *p, const AntennaList *antennas)
{
    if (!p || (p->length && !p->pWriteData)) return RFID_API_PARAM_ERROR;
    if (!idLen) {
        Reader *rd = reader_get(h);
        if (!rd) return RFID_API_INVALID_HANDLE;
        pthread_mutex_lock(&rd->lock);
        LEAVE(fail(rd, RFID_API_PARAM_ERROR, "a field write needs the tag ID"));
    }
    AccessOp op = { .op = OP_WRITE, .password = p->accessPassword };
    copy_data(&op, p->pWriteData, p->length);
    if (field == F_EPC) {
        if (op.data_len == 0 || op.data_len > EPC_BYTES || (op.data_len & 1)) {
            Reader *rd = reader_get(h);
            if (!rd) return RFID_API_INVALID_HANDLE;
            pthread_mutex_lock(&rd->lock);
            LEAVE(fail(rd, RFID_API_PARAM_ERROR, "a tag ID of %u bytes does not fit 2..%d even bytes", op.data_len,
                EPC_BYTES));
        }
        /* PC word first (new length, other bits kept), then the EPC words */
        uint8_t buf[2 + EPC_BYTES];
        Reader *rd = reader_get(h);
        if (!rd) return RFID_API_INVALID_HANDLE;
        pthread_mutex_lock(&rd->lock);
        SimTag *t = find_tag_by_id(rd, tagId, idLen);
        uint16_t pc = t ? (uint16_t)(t->epc[2] << 8 | t->epc[3]) : 0x3400;
        pthread_mutex_unlock(&rd->lock);
        reader_put(rd);
        pc = (uint16_t)((pc & 0x07FF) | (op.data_len / 2) << 11);
        buf[0] = pc >> 8;
        buf[1] = (uint8_t)pc;
        memcpy(buf + 2, op.data, op.data_len);
        op.bank = BANK_EPC;
        op.offset = 2;
        copy_data(&op, buf, 2 + op.data_len);
    } else {
        op.bank = BANK_RESERVED;
        op.offset = field == F_KILL ? 0 : 4;
        if (op.data_len != 4) {
            Reader *rd = reader_get(h);
            if (!rd) return RFID_API_INVALID_HANDLE;
            pthread_mutex_lock(&rd->lock);
            LEAVE(fail(rd, RFID_API_PARAM_ERROR, "a password is 4 bytes, not %u", op.data_len));
        }
    }
    return RUN(op, NULL, antennas, NULL);
}

API RFID_STATUS RFID_WriteTagID(COMMAND_ARGS, const WriteDataAccess *p, const AntennaList *antennas, void *reserved)
{
    (void)reserved;
    return write_field(h, tagId, idLen, F_EPC, p, antennas);
}

API RFID_STATUS RFID_WriteKillPassword(COMMAND_ARGS, const WriteDataAccess *p, const AntennaList *antennas,
                                       void *reserved)
{
    (void)reserved;
    return write_field(h, tagId, idLen, F_KILL, p, antennas);
}

API RFID_STATUS RFID_WriteAccessPassword(COMMAND_ARGS, const WriteDataAccess *p, const AntennaList *antennas,
                                         void *reserved)
{
    (void)reserved;
    return write_field(h, tagId, idLen, F_ACCESS, p, antennas);
}

API RFID_STATUS RFID_NXPSetEAS(COMMAND_ARGS, const EasStateAccess *p, const PostFilterNative *filter,
                               const AntennaList *antennas, void *reserved)
{
    (void)reserved;
    if (!p) return RFID_API_PARAM_ERROR;
    AccessOp op = { .op = OP_NXP_SET_EAS, .password = p->accessPassword, .flag = p->EASState };
    return RUN(op, filter, antennas, NULL);
}

API RFID_STATUS RFID_NXPReadProtect(COMMAND_ARGS, const NxpReadProtectAccess *p, const PostFilterNative *filter,
                                    const AntennaList *antennas, void *reserved)
{
    (void)reserved;
    if (!p) return RFID_API_PARAM_ERROR;
    AccessOp op = { .op = OP_NXP_READ_PROTECT, .password = p->accessPassword };
    return RUN(op, filter, antennas, NULL);
}

/* takes no tag ID: every read-protected tag in the field whose access password matches */
API RFID_STATUS RFID_NXPResetReadProtect(HANDLE_T h, const NxpResetReadProtectAccess *p, const AntennaList *antennas,
                                         void *reserved)
{
    (void)reserved;
    if (!p) return RFID_API_PARAM_ERROR;
    ENTER(h);
    if (!rd->connected)
        LEAVE(fail(rd, RFID_COMM_NO_CONNECTION, "the connection to the reader is lost"));
    RFID_STATUS rc = busy_code(rd);
    if (rc != RFID_API_SUCCESS)
        LEAVE(fail(rd, rc, "the reader is busy with another operation"));
    uint16_t ant[NUM_ANTENNAS];
    int nant = resolve_antennas(rd, antennas, ant, &rc);
    if (nant < 0)
        LEAVE(rc);
    AccessOp op = { .op = OP_NXP_RESET_READ_PROTECT, .password = p->accessPassword };
    rd->last_success = rd->last_failure = 0;
    for (int i = 0; i < NUM_TAGS; i++) {
        int antenna, rssi;
        SimTag *t = &rd->tags[i];
        if (!t->read_protected || !accessible_on(rd, t, ant, nant, &antenna, &rssi))
            continue;
        if (access_execute(rd, t, &op, NULL) == AS_SUCCESS)
            rd->last_success++;
        else
            rd->last_failure++;
    }
    if (!rd->last_success)
        LEAVE(fail(rd, RFID_ACCESS_NXP_TAG_READ_PROTECT_FAILED, "no read-protected tag with that password answered"));
    LEAVE(RFID_API_SUCCESS);
}

API RFID_STATUS RFID_NXPChangeConfig(COMMAND_ARGS, const ChangeConfigAccess *p, const PostFilterNative *filter,
                                     const AntennaList *antennas, TagReport *out, void *reserved)
{
    (void)reserved;
    if (!p) return RFID_API_PARAM_ERROR;
    AccessOp op = { .op = OP_NXP_CHANGE_CONFIG, .password = p->accessPassword, .action = p->ChangeConfigWord };
    return RUN(op, filter, antennas, out);
}

API RFID_STATUS RFID_FujitsuChangeWordLock(COMMAND_ARGS, const FujitsuChangeWordLockAccess *p,
                                           const PostFilterNative *filter, const AntennaList *antennas,
                                           void *reserved)
{
    (void)reserved;
    if (!p) return RFID_API_PARAM_ERROR;
    AccessOp op = { .op = OP_FJ_CHANGE_WORDLOCK, .bank = p->memoryBankName, .offset = p->byteOffset,
                    .action = p->payloadAction, .mask = p->payloadMask, .password2 = p->blockGroupPassword };
    return RUN(op, filter, antennas, NULL);
}

API RFID_STATUS RFID_FujitsuChangeBlockLock(COMMAND_ARGS, const FujitsuChangeBlockLockAccess *p,
                                            const PostFilterNative *filter, const AntennaList *antennas,
                                            void *reserved)
{
    (void)reserved;
    if (!p) return RFID_API_PARAM_ERROR;
    AccessOp op = { .op = OP_FJ_CHANGE_BLOCKLOCK, .group = p->blockGroupOffset, .action = p->payloadAction,
                    .mask = p->payloadMask, .password2 = p->blockGroupPassword };
    return RUN(op, filter, antennas, NULL);
}

API RFID_STATUS RFID_FujitsuReadBlockLock(COMMAND_ARGS, const FujitsuReadBlockLockAccess *p,
                                          const PostFilterNative *filter, const AntennaList *antennas,
                                          TagReport *out, void *reserved)
{
    (void)reserved;
    if (!p) return RFID_API_PARAM_ERROR;
    AccessOp op = { .op = OP_FJ_READ_BLOCKLOCK, .group = p->blockGroupOffset };
    return RUN(op, filter, antennas, out);
}

API RFID_STATUS RFID_FujitsuChangeBlockOrAreaGroupPassword(COMMAND_ARGS, const ChangePasswordAccess *p,
                                                           const PostFilterNative *filter,
                                                           const AntennaList *antennas, void *reserved)
{
    (void)reserved;
    if (!p) return RFID_API_PARAM_ERROR;
    AccessOp op = { .op = OP_FJ_CHANGE_PASSWORD, .group = p->blockOrAreaGroupOffset, .password = p->newPassword,
                    .password2 = p->currentPassword };
    return RUN(op, filter, antennas, NULL);
}

API RFID_STATUS RFID_FujitsuBurstWrite(COMMAND_ARGS, const BurstWriteAccess *p, const PostFilterNative *filter,
                                       const AntennaList *antennas, TagReport *out, void *reserved)
{
    (void)reserved;
    if (!p || (p->burstWriteDataLength && !p->pBurstWriteData)) return RFID_API_PARAM_ERROR;
    AccessOp op = { .op = OP_FJ_BURST_WRITE, .bank = p->memoryBank, .offset = p->byteOffset, .password = p->accessPassword };
    copy_data(&op, p->pBurstWriteData, p->burstWriteDataLength);
    return RUN(op, filter, antennas, out);
}

API RFID_STATUS RFID_FujitsuBurstErase(COMMAND_ARGS, const BurstEraseAccess *p, const PostFilterNative *filter,
                                       const AntennaList *antennas, TagReport *out, void *reserved)
{
    (void)reserved;
    if (!p) return RFID_API_PARAM_ERROR;
    AccessOp op = { .op = OP_FJ_BURST_ERASE, .bank = p->memoryBank, .offset = p->byteOffset, .length = p->burstEraseLength,
                    .password = p->accessPassword };
    return RUN(op, filter, antennas, out);
}

static RFID_STATUS area_lock(COMMAND_ARGS, int code, const FujitsuAreaReadLockAccess *p, const PostFilterNative *filter,
                             const AntennaList *antennas)
{
    if (!p) return RFID_API_PARAM_ERROR;
    AccessOp op = { .op = code, .group = p->areaGroupOffset, .action = p->payloadAction, .mask = p->payloadMask,
                    .password2 = p->areaGroupPassword };
    return RUN(op, filter, antennas, NULL);
}

API RFID_STATUS RFID_FujitsuAreaReadLock(COMMAND_ARGS, const FujitsuAreaReadLockAccess *p,
                                         const PostFilterNative *filter, const AntennaList *antennas,
                                         void *reserved)
{
    (void)reserved;
    return area_lock(h, tagId, idLen, OP_FJ_AREA_READLOCK, p, filter, antennas);
}

API RFID_STATUS RFID_FujitsuAreaWriteLock(COMMAND_ARGS, const FujitsuAreaWriteLockAccess *p,
                                          const PostFilterNative *filter, const AntennaList *antennas,
                                          void *reserved)
{
    (void)reserved;
    return area_lock(h, tagId, idLen, OP_FJ_AREA_WRITELOCK, p, filter, antennas);
}

API RFID_STATUS RFID_FujitsuAreaWriteLockWOPassword(COMMAND_ARGS, const FujitsuAreaWriteLockWoPasswordAccess *p,
                                                    const PostFilterNative *filter,
                                                    const AntennaList *antennas, void *reserved)
{
    (void)reserved;
    if (!p) return RFID_API_PARAM_ERROR;
    AccessOp op = { .op = OP_FJ_AREA_WRITELOCK_WOPASSWORD, .group = p->areaGroupOffset, .action = p->payloadAction };
    return RUN(op, filter, antennas, NULL);
}

API RFID_STATUS RFID_ImpinjQTRead(COMMAND_ARGS, const QtReadAccess *p, const PostFilterNative *filter,
                                  const AntennaList *antennas, TagReport *out, void *reserved)
{
    (void)reserved;
    if (!p) return RFID_API_PARAM_ERROR;
    AccessOp op = { .op = OP_QT_READ, .password = p->accessPassword };
    return RUN(op, filter, antennas, out);
}

API RFID_STATUS RFID_ImpinjQTWrite(COMMAND_ARGS, const QtWriteAccess *p, const PostFilterNative *filter,
                                   const AntennaList *antennas, void *reserved)
{
    (void)reserved;
    if (!p) return RFID_API_PARAM_ERROR;
    AccessOp op = { .op = OP_QT_WRITE, .password = p->accessPassword, .flag = p->qtPersist, .action = p->qtData.qtControlData };
    return RUN(op, filter, antennas, NULL);
}

/* ------------------------------------------------------------- sequences ---- */

API RFID_STATUS RFID_InitializeAccessSequence(HANDLE_T h)
{
    ENTER(h);
    if (rd->seq_init)
        LEAVE(fail(rd, RFID_ACCESS_SEQUENCE_IN_USE, "the access sequence is already initialized"));
    rd->seq_init = 1;
    rd->seq_n = 0;
    rd->seq_next_index = 1; /* 0 stands for every operation in a delete */
    LEAVE(RFID_API_SUCCESS);
}

API RFID_STATUS RFID_AddOperationToAccessSequence(HANDLE_T h, const OpCodeParams *operation, uint32_t *index)
{
    if (!operation || !index)
        return RFID_API_PARAM_ERROR;
    ENTER(h);
    if (!rd->seq_init)
        LEAVE(fail(rd, RFID_ACCESS_SEQUENCE_NOT_INITIALIZED, "initialize the access sequence first"));
    if (rd->op_kind == KIND_ACCESS_SEQUENCE)
        LEAVE(fail(rd, RFID_ACCESS_IN_PROGRESS, "the access sequence is running"));
    if (rd->seq_n == MAX_SEQ_OPS)
        LEAVE(fail(rd, RFID_ACCESS_SEQUENCE_MAX_OP_EXCEEDED, "a sequence holds at most %d operations", MAX_SEQ_OPS));
    AccessOp op;
    RFID_STATUS rc = access_op_from_custom(rd, &op, operation);
    if (rc != RFID_API_SUCCESS)
        LEAVE(rc);
    rd->seq[rd->seq_n] = op;
    rd->seq_index[rd->seq_n] = rd->seq_next_index;
    *index = (uint32_t)rd->seq_next_index++;
    rd->seq_n++;
    LEAVE(RFID_API_SUCCESS);
}

API RFID_STATUS RFID_DeleteOperationFromAccessSequence(HANDLE_T h, uint32_t index)
{
    ENTER(h);
    if (!rd->seq_init)
        LEAVE(fail(rd, RFID_ACCESS_SEQUENCE_NOT_INITIALIZED, "initialize the access sequence first"));
    if (rd->op_kind == KIND_ACCESS_SEQUENCE)
        LEAVE(fail(rd, RFID_ACCESS_IN_PROGRESS, "the access sequence is running"));
    if (index == 0) {
        rd->seq_n = 0;
        LEAVE(RFID_API_SUCCESS);
    }
    for (int i = 0; i < rd->seq_n; i++)
        if (rd->seq_index[i] == (int)index) {
            memmove(&rd->seq[i], &rd->seq[i + 1], (size_t)(rd->seq_n - i - 1) * sizeof rd->seq[0]);
            memmove(&rd->seq_index[i], &rd->seq_index[i + 1], (size_t)(rd->seq_n - i - 1) * sizeof rd->seq_index[0]);
            rd->seq_n--;
            LEAVE(RFID_API_SUCCESS);
        }
    LEAVE(fail(rd, RFID_API_PARAM_OUT_OF_RANGE, "the sequence has no operation %u", index));
}

API RFID_STATUS RFID_DeinitializeAccessSequence(HANDLE_T h)
{
    ENTER(h);
    if (rd->op_kind == KIND_ACCESS_SEQUENCE)
        LEAVE(fail(rd, RFID_ACCESS_IN_PROGRESS, "the access sequence is running"));
    if (!rd->seq_init)
        LEAVE(fail(rd, RFID_ACCESS_SEQUENCE_NOT_INITIALIZED, "the access sequence is not initialized"));
    rd->seq_init = 0;
    rd->seq_n = 0;
    LEAVE(RFID_API_SUCCESS);
}

API RFID_STATUS RFID_GetLastAccessResult(HANDLE_T h, uint32_t *success, uint32_t *failure)
{
    if (!success || !failure)
        return RFID_API_PARAM_ERROR;
    ENTER(h);
    *success = rd->last_success;
    *failure = rd->last_failure;
    LEAVE(RFID_API_SUCCESS);
}

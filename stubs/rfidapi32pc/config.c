/*
 * Stand-in for the reader's native library and the reader behind it: the simulated reader's
 * capabilities (a 4-port fixed reader hopping over 50 channels) with their tables, and every
 * configuration call. Settings are kept per reader and read back as stored; indexes are checked
 * against the capability tables, antennas against the port count.
 *
 * The simulated bench wires GPO port n back to GPI port n: driving an output changes the matching
 * input, which raises a GPI event when that input is enabled. Antennas 1-3 are attached, port 4
 * is empty.
 */
#include <stdlib.h>
#include <string.h>
#include <stdio.h>
#include <math.h>
#include "rfidapi32pc.h"

void purge_tag_reports(Reader *rd);

/* ------------------------------------------------------------ capability tables ---- */

#define NUM_POWER 216                   /* 10.0 .. 31.5 dBm in 0.1 dB steps */
#define NUM_CHANNELS 50
static int32_t rx_sensitivity[] = { -80, -75, -70, -65, -60, -55, -50 };
static int16_t power_levels[NUM_POWER];
static int32_t channels[NUM_CHANNELS];
static HopTableEntry hop_tables[1];
static RfModeTableEntry rf_modes[] = {
    /* id  divide ratio  BLF(bdr)  modulation  fwd link   PIE  min tari max tari step  spectral mask  HAG */
    { 0, 1, 640000, 0, 0, 1500, 6250, 6250, 0, 3, 1, { 0 } },
    { 1, 1, 320000, 1, 0, 2000, 6250, 25000, 6250, 2, 1, { 0 } },
    { 2, 1, 274000, 2, 0, 2000, 12500, 25000, 6250, 2, 1, { 0 } },
    { 3, 1, 160000, 3, 0, 2000, 12500, 25000, 6250, 3, 1, { 0 } },
};
static ProtocolTable protocol_tables[] = { { 0, sizeof rf_modes / sizeof rf_modes[0], rf_modes } };
static uint16_t duty_values[] = { 100, 90, 80, 70, 60, 50 };
static DutyCycleTable duty_table = { sizeof duty_values / sizeof duty_values[0], duty_values, { 0 } };
static ReaderModuleVersionNative module_versions[] = {
    { "Reader application", "5.5.0" }, { "Radio firmware", "2.7.19" }, { "FPGA", "1.4" },
};
static VersionList versions = { sizeof module_versions / sizeof module_versions[0], module_versions, { 0 } };
static pthread_once_t tables_once = PTHREAD_ONCE_INIT;

static void tables_init(void)
{
    for (int i = 0; i < NUM_POWER; i++)
        power_levels[i] = (int16_t)(1000 + 10 * i);
    for (int i = 0; i < NUM_CHANNELS; i++)
        channels[i] = 902750 + 500 * ((i * 17) % NUM_CHANNELS);  /* hop order, not frequency order */
    hop_tables[0].hopTableID = 1;
    hop_tables[0].numFreq = NUM_CHANNELS;
    hop_tables[0].pFreqList = channels;
}

int hop_channel_count(void) { return NUM_CHANNELS; }
int32_t hop_frequency(int i) { pthread_once(&tables_once, tables_init); return channels[i % NUM_CHANNELS]; }

void caps_build(Reader *rd)
{
    pthread_once(&tables_once, tables_init);
    ReaderCapsNative *c = &rd->caps;
    memset(c, 0, sizeof *c);
    c->structInfo.memoryAllocated = c->structInfo.memoryUsed = sizeof *c;
    c->readerID.type = 0;               /* MAC address */
    snprintf(c->readerID.value, sizeof c->readerID.value, "02:52:44:%02X:%02X:%02X",
             (unsigned)(rd->handle >> 16) & 0xFF, (unsigned)(rd->handle >> 8) & 0xFF, (unsigned)rd->handle & 0xFF);
    snprintf(c->firmWareVersion, sizeof c->firmWareVersion, "5.5.0.0");
    snprintf(c->modelName, sizeof c->modelName, "Simulated fixed reader, %d ports", NUM_ANTENNAS);
    c->numAntennas = NUM_ANTENNAS;
    c->numGPIs = NUM_GPI;
    c->numGPOs = NUM_GPO;
    c->utcClockSupported = 1;
    c->receiveSensitivtyTable.numValues = sizeof rx_sensitivity / sizeof rx_sensitivity[0];
    c->receiveSensitivtyTable.pReceiveSensitivityValueList = rx_sensitivity;
    c->blockEraseSupported = c->blockWriteSupported = c->stateAwareSingulationSupported = 1;
    c->recommissionSupported = c->blockPermalockSupported = c->writeUMISupported = 1;
    c->radioPowerControlSupported = 1;
    c->maxNumOperationsInAccessSequence = MAX_SEQ_OPS;
    c->maxNumPreFilters = MAX_FILTERS;
    c->rfModes.numTables = sizeof protocol_tables / sizeof protocol_tables[0];
    c->rfModes.pUHFTables = protocol_tables;
    c->countryCode = 840;
    c->communicationStandard = 1;       /* US FCC part 15 */
    c->transmitPowerLevelTable.numValues = NUM_POWER;
    c->transmitPowerLevelTable.pPowerValueList = power_levels;
    c->hoppingEnabled = 1;
    c->freqHopInfo.numTables = 1;
    c->freqHopInfo.pFreqTables = hop_tables;
    c->tagEventReportingSupported = c->rssiFilterSupported = c->NXPCommandsSupported = 1;
    c->tagLocationingSupported = 1;
    c->lpDutyCycleTable = &duty_table;
    c->FujitsuCommandsSupported = c->ImpinjCommandsSupported = 1;
    c->lpVersions = &versions;
    c->PeriodicTagReportsSupported = c->TagPhaseReportingSupported = c->ZoneSuppported = 1;
    c->AntennaRFConfigSupported = c->TagMovingStationarySupported = 1;
}

/* ------------------------------------------------------------------ defaults ---- */

void config_defaults(Reader *rd)
{
    for (int a = 1; a <= NUM_ANTENNAS; a++) {
        AntennaRf *rf = &rd->rf[a];
        memset(rf, 0, sizeof *rf);
        rf->tx_power = NUM_POWER - 1;
        rf->rx_sens = 0;
        rf->tx_freq = 1;
        rf->rf_mode = 0;
        rf->tari = rf_modes[0].minTariValue;
        rf->tx_port = rf->rx_port = (uint16_t)a;
        Singulation *s = &rd->sing[a];
        s->session = 0;
        s->population = 100;
        s->transit = 0;
        s->perform = 0;
        s->state = INV_A;
        s->sl = SL_ALL;
        rd->antenna_connected[a] = a <= 3;
        rd->antenna_gain[a] = 600;      /* 6.00 dBi */
    }
    for (int p = 1; p <= NUM_GPI; p++)
        rd->gpi_enabled[p] = 1;
    for (int p = 1; p <= NUM_GPO; p++) {
        rd->gpo_state[p] = 0;
        rd->gpi_state[p] = 0;
    }
    rd->duty_cycle = 0;
    rd->radio_on = 1;
    memset(&rd->storage, 0, sizeof rd->storage);
    rd->storage.maxTagCount = 4096;
    rd->storage.maxMemoryBankByteCount = 64;
    rd->storage.maxTagIDByteCount = 64;
    rd->storage.tagFields = TF_ALL;
    rd->storage.enableAccessReports = 1;
    rd->storage.discardTagsOnInventoryStop = 0;
    rd->storage.enablePreFilters = 1;
    memset(rd->filters, 0, sizeof rd->filters);
    rd->next_filter_index = 1;
    memset(rd->zones, 0, sizeof rd->zones);
    memset(rd->debug_mask, 0, sizeof rd->debug_mask);
    rd->debug_mask_len = 0;
}

/* ------------------------------------------------------------------ helpers ---- */

#define NEED_CONNECTION()                                                               \
    do {                                                                                \
        if (!rd->connected)                                                             \
            LEAVE(fail(rd, RFID_COMM_NO_CONNECTION, "the connection to the reader is lost")); \
    } while (0)
#define NEED_ANTENNA(a)                                                                 \
    do {                                                                                \
        if (!antenna_ok(rd, (a)))                                                       \
            LEAVE(fail(rd, RFID_API_PARAM_OUT_OF_RANGE, "antenna %u is not one of 1..%d", \
                       (unsigned)(a), NUM_ANTENNAS));                                   \
    } while (0)

int antenna_ok(Reader *rd, uint16_t a) { (void)rd; return a >= 1 && a <= NUM_ANTENNAS; }

double tx_power_dbm(Reader *rd, const AntennaRf *rf)
{
    (void)rd;
    return power_levels[rf->tx_power < NUM_POWER ? rf->tx_power : NUM_POWER - 1] / 100.0;
}

int rx_threshold_dbm(Reader *rd, const AntennaRf *rf)
{
    (void)rd;
    unsigned n = sizeof rx_sensitivity / sizeof rx_sensitivity[0];
    return rx_sensitivity[rf->rx_sens < n ? rf->rx_sens : 0];
}

static RFID_STATUS check_rf(Reader *rd, const AntennaRf *rf)
{
    unsigned nrx = sizeof rx_sensitivity / sizeof rx_sensitivity[0], nmodes = sizeof rf_modes / sizeof rf_modes[0];
    if (rf->tx_power >= NUM_POWER)
        return fail(rd, RFID_API_PARAM_OUT_OF_RANGE, "transmit power index %u is not below %d", rf->tx_power,
            NUM_POWER);
    if (rf->rx_sens >= nrx)
        return fail(rd, RFID_API_PARAM_OUT_OF_RANGE, "receive sensitivity index %u is not below %u", rf->rx_sens,
            nrx);
    if (rf->tx_freq < 1 || rf->tx_freq > 1)
        return fail(rd, RFID_API_PARAM_OUT_OF_RANGE, "hop table %u does not exist (the reader has table 1)",
            rf->tx_freq);
    if (rf->rf_mode >= nmodes)
        return fail(rd, RFID_API_PARAM_OUT_OF_RANGE, "RF mode index %u is not below %u", rf->rf_mode, nmodes);
    const RfModeTableEntry *m = &rf_modes[rf->rf_mode];
    if (rf->tari && (rf->tari < m->minTariValue || rf->tari > m->maxTariValue))
        return fail(rd, RFID_API_PARAM_OUT_OF_RANGE, "tari %u is outside %u..%u of RF mode %u", rf->tari,
                    m->minTariValue, m->maxTariValue, rf->rf_mode);
    if (rf->tx_port < 1 || rf->tx_port > NUM_ANTENNAS || rf->rx_port < 1 || rf->rx_port > NUM_ANTENNAS)
        return fail(rd, RFID_API_PARAM_OUT_OF_RANGE, "ports %u/%u are not among 1..%d", rf->tx_port, rf->rx_port,
            NUM_ANTENNAS);
    if (rf->stop_type && (rf->stop_type < ANT_STOP_N_ATTEMPTS || rf->stop_type > ANT_STOP_MS_ONE_ROUND))
        return fail(rd, RFID_API_PARAM_OUT_OF_RANGE, "antenna stop trigger type %d is unknown", rf->stop_type);
    if (rf->stop_type == ANT_STOP_DURATION_S && (rf->stop_value < 1 || rf->stop_value > 255))
        return fail(rd, RFID_API_PARAM_OUT_OF_RANGE, "antenna dwell of %u s is outside 1..255", rf->stop_value);
    return RFID_API_SUCCESS;
}

static RFID_STATUS check_singulation(Reader *rd, const Singulation *s)
{
    if (s->session < 0 || s->session > 3)
        return fail(rd, RFID_API_PARAM_OUT_OF_RANGE, "session %d is not S0..S3", s->session);
    if (s->state < INV_A || s->state > INV_AB_FLIP || s->sl < SL_ASSERTED || s->sl > SL_ALL)
        return fail(rd, RFID_API_PARAM_OUT_OF_RANGE, "inventory state %d / SL flag %d is unknown", s->state, s->sl);
    return RFID_API_SUCCESS;
}

static void rf_from_native(AntennaRf *rf, const AntennaRfConfigNative *c)
{
    rf->tx_power = c->transmitPowerIndex;
    rf->rx_sens = c->receiveSensitivityIndex;
    rf->tx_freq = c->transmitFrequencyIndex;
    rf->rf_mode = c->rfModeTableIndex;
    rf->tari = c->tari;
    rf->tx_port = c->transmitPort;
    rf->rx_port = c->receivePort;
    rf->stop_type = c->antennaStopTrigger.stopTriggerType;
    rf->stop_value = c->antennaStopTrigger.stopTriggerValue;
}

static void sing_from_native(Singulation *s, const SingulationControlNative *n)
{
    s->session = n->session;
    s->population = n->tagPopulation;
    s->transit = n->tagTransitTimeMilliseconds;
    s->perform = n->stateAwareSingulationAction.perform == 1;
    s->state = n->stateAwareSingulationAction.inventoryState;
    s->sl = n->stateAwareSingulationAction.slFlag;
}

/* ------------------------------------------------------------- capabilities ---- */

API RFID_STATUS RFID_GetReaderCaps(HANDLE_T h, ReaderCapsNative *caps)
{
    if (!caps)
        return RFID_API_PARAM_ERROR;
    ENTER(h);
    NEED_CONNECTION();
    *caps = rd->caps;
    LEAVE(RFID_API_SUCCESS);
}

/* ----------------------------------------------------------------- antennas ---- */

API RFID_STATUS RFID_GetAntennaConfig(HANDLE_T h, uint16_t antenna, uint16_t *rxSens, uint16_t *txPower,
                                      uint16_t *txFreq)
{
    if (!rxSens || !txPower || !txFreq)
        return RFID_API_PARAM_ERROR;
    ENTER(h);
    NEED_CONNECTION();
    NEED_ANTENNA(antenna);
    *rxSens = rd->rf[antenna].rx_sens;
    *txPower = rd->rf[antenna].tx_power;
    *txFreq = rd->rf[antenna].tx_freq;
    LEAVE(RFID_API_SUCCESS);
}

/* Sets the given fields (-1 keeps one) on one port, or on every port for antenna 0; nothing
   changes unless every port's settings pass. */
static RFID_STATUS set_rf(Reader *rd, uint16_t antenna, int64_t rx_sens, int64_t tx_power, int64_t tx_freq,
                          int64_t rf_mode, int64_t tari)
{
    uint16_t first = antenna ? antenna : 1, last = antenna ? antenna : NUM_ANTENNAS;
    AntennaRf rf[NUM_ANTENNAS + 1];
    for (uint16_t a = first; a <= last; a++) {
        rf[a] = rd->rf[a];
        if (rx_sens >= 0) rf[a].rx_sens = (uint16_t)rx_sens;
        if (tx_power >= 0) rf[a].tx_power = (uint16_t)tx_power;
        if (tx_freq >= 0) rf[a].tx_freq = (uint16_t)tx_freq;
        if (rf_mode >= 0) rf[a].rf_mode = (uint32_t)rf_mode;
        if (tari >= 0) rf[a].tari = (uint32_t)tari;
        RFID_STATUS rc = check_rf(rd, &rf[a]);
        if (rc != RFID_API_SUCCESS)
            return rc;
    }
    for (uint16_t a = first; a <= last; a++)
        rd->rf[a] = rf[a];
    return RFID_API_SUCCESS;
}

API RFID_STATUS RFID_SetAntennaConfig(HANDLE_T h, uint16_t antenna, uint16_t rxSens, uint16_t txPower,
                                      uint16_t txFreq)
{
    ENTER(h);
    NEED_CONNECTION();
    if (antenna != 0)
        NEED_ANTENNA(antenna);
    LEAVE(set_rf(rd, antenna, rxSens, txPower, txFreq, -1, -1));
}

API RFID_STATUS RFID_SetAntennaRfConfig(HANDLE_T h, uint16_t antenna, const AntennaRfConfigNative *config)
{
    if (!config)
        return RFID_API_PARAM_ERROR;
    ENTER(h);
    NEED_CONNECTION();
    NEED_ANTENNA(antenna);
    AntennaRf rf;
    rf_from_native(&rf, config);
    RFID_STATUS rc = check_rf(rd, &rf);
    if (rc == RFID_API_SUCCESS)
        rd->rf[antenna] = rf;
    LEAVE(rc);
}

API RFID_STATUS RFID_GetAntennaRfConfig(HANDLE_T h, uint16_t antenna, AntennaRfConfigNative *config)
{
    if (!config)
        return RFID_API_PARAM_ERROR;
    ENTER(h);
    NEED_CONNECTION();
    NEED_ANTENNA(antenna);
    const AntennaRf *rf = &rd->rf[antenna];
    memset(config, 0, sizeof *config);
    config->transmitPowerIndex = rf->tx_power;
    config->receiveSensitivityIndex = rf->rx_sens;
    config->transmitFrequencyIndex = rf->tx_freq;
    config->rfModeTableIndex = rf->rf_mode;
    config->tari = rf->tari;
    config->transmitPort = rf->tx_port;
    config->receivePort = rf->rx_port;
    config->antennaStopTrigger.stopTriggerType = rf->stop_type;
    config->antennaStopTrigger.stopTriggerValue = rf->stop_value;
    LEAVE(RFID_API_SUCCESS);
}

API RFID_STATUS RFID_GetPhysicalAntennaProperties(HANDLE_T h, uint16_t antenna, int32_t *connected, uint32_t *gain)
{
    if (!connected || !gain)
        return RFID_API_PARAM_ERROR;
    ENTER(h);
    NEED_CONNECTION();
    NEED_ANTENNA(antenna);
    *connected = rd->antenna_connected[antenna];
    *gain = rd->antenna_gain[antenna];
    LEAVE(RFID_API_SUCCESS);
}

API RFID_STATUS RFID_GetRFMode(HANDLE_T h, uint16_t antenna, uint32_t *modeIndex, uint32_t *tari)
{
    if (!modeIndex || !tari)
        return RFID_API_PARAM_ERROR;
    ENTER(h);
    NEED_CONNECTION();
    NEED_ANTENNA(antenna);
    *modeIndex = rd->rf[antenna].rf_mode;
    *tari = rd->rf[antenna].tari;
    LEAVE(RFID_API_SUCCESS);
}

API RFID_STATUS RFID_SetRFMode(HANDLE_T h, uint16_t antenna, uint32_t modeIndex, uint32_t tari)
{
    ENTER(h);
    NEED_CONNECTION();
    if (antenna != 0)
        NEED_ANTENNA(antenna);
    LEAVE(set_rf(rd, antenna, -1, -1, -1, modeIndex, tari));
}

API RFID_STATUS RFID_GetSingulationControl(HANDLE_T h, uint16_t antenna, SingulationControlNative *s)
{
    if (!s)
        return RFID_API_PARAM_ERROR;
    ENTER(h);
    NEED_CONNECTION();
    NEED_ANTENNA(antenna);
    const Singulation *c = &rd->sing[antenna];
    memset(s, 0, sizeof *s);
    s->session = c->session;
    s->tagPopulation = c->population;
    s->tagTransitTimeMilliseconds = c->transit;
    s->stateAwareSingulationAction.perform = (uint8_t)c->perform;
    s->stateAwareSingulationAction.inventoryState = c->state;
    s->stateAwareSingulationAction.slFlag = c->sl;
    LEAVE(RFID_API_SUCCESS);
}

API RFID_STATUS RFID_SetSingulationControl(HANDLE_T h, uint16_t antenna, const SingulationControlNative *s)
{
    if (!s)
        return RFID_API_PARAM_ERROR;
    ENTER(h);
    NEED_CONNECTION();
    NEED_ANTENNA(antenna);
    Singulation c;
    sing_from_native(&c, s);
    RFID_STATUS rc = check_singulation(rd, &c);
    if (rc == RFID_API_SUCCESS)
        rd->sing[antenna] = c;
    LEAVE(rc);
}

/* --------------------------------------------------------------------- GPIO ---- */

API RFID_STATUS RFID_SetGPOState(HANDLE_T h, uint32_t port, uint8_t state)
{
    ENTER(h);
    NEED_CONNECTION();
    if (port < 1 || port > NUM_GPO)
        LEAVE(fail(rd, RFID_API_PARAM_OUT_OF_RANGE, "GPO port %u is not one of 1..%d", port, NUM_GPO));
    int level = state != 0;
    rd->gpo_state[port] = level;
    if (port <= NUM_GPI && rd->gpi_state[port] != level) {
        rd->gpi_state[port] = level;    /* the output is wired to the input of the same number */
        gpi_changed(rd, (int)port, level);
    }
    LEAVE(RFID_API_SUCCESS);
}

API RFID_STATUS RFID_GetGPOState(HANDLE_T h, uint32_t port, uint8_t *state)
{
    if (!state)
        return RFID_API_PARAM_ERROR;
    ENTER(h);
    NEED_CONNECTION();
    if (port < 1 || port > NUM_GPO)
        LEAVE(fail(rd, RFID_API_PARAM_OUT_OF_RANGE, "GPO port %u is not one of 1..%d", port, NUM_GPO));
    *state = (uint8_t)rd->gpo_state[port];
    LEAVE(RFID_API_SUCCESS);
}

API RFID_STATUS RFID_GetGPIState(HANDLE_T h, uint32_t port, uint8_t *enabled, int32_t *state)
{
    if (!enabled || !state)
        return RFID_API_PARAM_ERROR;
    ENTER(h);
    NEED_CONNECTION();
    if (port < 1 || port > NUM_GPI)
        LEAVE(fail(rd, RFID_API_PARAM_OUT_OF_RANGE, "GPI port %u is not one of 1..%d", port, NUM_GPI));
    *enabled = (uint8_t)rd->gpi_enabled[port];
    *state = rd->gpi_enabled[port] ? rd->gpi_state[port] : 2;   /* a disabled input reads as unknown */
    LEAVE(RFID_API_SUCCESS);
}

API RFID_STATUS RFID_EnableGPIPort(HANDLE_T h, uint32_t port, uint8_t enable)
{
    ENTER(h);
    NEED_CONNECTION();
    if (port < 1 || port > NUM_GPI)
        LEAVE(fail(rd, RFID_API_PARAM_OUT_OF_RANGE, "GPI port %u is not one of 1..%d", port, NUM_GPI));
    rd->gpi_enabled[port] = enable != 0;
    LEAVE(RFID_API_SUCCESS);
}

/* ------------------------------------------------------ radio and reader state ---- */

API RFID_STATUS RFID_GetDutyCycle(HANDLE_T h, uint16_t *index, void *reserved)
{
    (void)reserved;
    if (!index)
        return RFID_API_PARAM_ERROR;
    ENTER(h);
    NEED_CONNECTION();
    *index = rd->duty_cycle;
    LEAVE(RFID_API_SUCCESS);
}

API RFID_STATUS RFID_SetDutyCycle(HANDLE_T h, uint16_t index, void *reserved)
{
    (void)reserved;
    ENTER(h);
    NEED_CONNECTION();
    if (index >= duty_table.numValues)
        LEAVE(fail(rd, RFID_API_PARAM_OUT_OF_RANGE, "duty cycle index %u is not below %u", index,
            duty_table.numValues));
    rd->duty_cycle = index;
    LEAVE(RFID_API_SUCCESS);
}

/* the share of time the radio may transmit, in percent */
unsigned duty_percent(Reader *rd) { return duty_values[rd->duty_cycle < duty_table.numValues ? rd->duty_cycle : 0]; }

API RFID_STATUS RFID_SetRadioPowerState(HANDLE_T h, int32_t on)
{
    ENTER(h);
    NEED_CONNECTION();
    rd->radio_on = on != 0;
    LEAVE(RFID_API_SUCCESS);
}

API RFID_STATUS RFID_GetRadioPowerState(HANDLE_T h, int32_t *on)
{
    if (!on)
        return RFID_API_PARAM_ERROR;
    ENTER(h);
    NEED_CONNECTION();
    *on = rd->radio_on;
    LEAVE(RFID_API_SUCCESS);
}

API RFID_STATUS RFID_GetTagStorageSettings(HANDLE_T h, TagStorageSettingsNative *s)
{
    if (!s)
        return RFID_API_PARAM_ERROR;
    ENTER(h);
    NEED_CONNECTION();
    *s = rd->storage;
    LEAVE(RFID_API_SUCCESS);
}

API RFID_STATUS RFID_SetTagStorageSettings(HANDLE_T h, const TagStorageSettingsNative *s)
{
    if (!s)
        return RFID_API_PARAM_ERROR;
    ENTER(h);
    NEED_CONNECTION();
    if (s->maxTagCount == 0 || s->maxTagIDByteCount == 0 || s->maxTagIDByteCount > 64
        || s->maxMemoryBankByteCount > 512)
        LEAVE(fail(rd, RFID_API_PARAM_OUT_OF_RANGE,
                   "storage limits %u tags / %u ID bytes / %u bank bytes are outside 1.. / 1..64 / 0..512",
                   s->maxTagCount, s->maxTagIDByteCount, s->maxMemoryBankByteCount));
    if (s->tagFields & ~TF_ALL)
        LEAVE(fail(rd, RFID_API_PARAM_ERROR, "tag fields 0x%x name unknown fields", s->tagFields));
    rd->storage = *s;
    memset(rd->storage.reserved, 0, sizeof rd->storage.reserved);
    memset(rd->storage.lpReserved, 0, sizeof rd->storage.lpReserved);
    LEAVE(RFID_API_SUCCESS);
}

API RFID_STATUS RFID_ResetConfigToFactoryDefaults(HANDLE_T h)
{
    ENTER(h);
    NEED_CONNECTION();
    pthread_mutex_unlock(&rd->lock);
    stop_any_operation(rd);             /* a reset ends whatever the reader is doing */
    pthread_mutex_lock(&rd->lock);
    config_defaults(rd);
    rd->seq_init = 0;
    rd->seq_n = 0;
    rd->saved = 0;
    rd->saved_status = 0;
    purge_tag_reports(rd);
    LEAVE(RFID_API_SUCCESS);
}

API RFID_STATUS RFID_SaveLlrpConfig(HANDLE_T h, void *reserved)
{
    (void)reserved;
    ENTER(h);
    NEED_CONNECTION();
    rd->saved = 1;                      /* the running configuration becomes the start-up one */
    rd->saved_status = 1;
    LEAVE(RFID_API_SUCCESS);
}

API RFID_STATUS RFID_GetSaveLlrpConfigStatus(HANDLE_T h, uint8_t *status)
{
    if (!status)
        return RFID_API_PARAM_ERROR;
    ENTER(h);
    NEED_CONNECTION();
    *status = (uint8_t)rd->saved_status;
    LEAVE(RFID_API_SUCCESS);
}

/* the power amplifier warms while the radio transmits and cools towards ambient when idle */
void heat_update(Reader *rd, int transmitting)
{
    int64_t now = now_ms();
    double dt = rd->heat_ms ? (now - rd->heat_ms) / 1000.0 : 0;
    rd->heat_ms = now;
    const double rise = 25.0, tau = 120.0;     /* degrees above ambient at full duty, seconds */
    double target = transmitting ? rise * duty_percent(rd) / 100.0 : 0;
    rd->pa_heat = target + (rd->pa_heat - target) * exp(-dt / tau);
    /* the alarm goes off above 50 degrees and clears below 45 */
    double pa = 31.0 + rd->pa_heat;
    if ((!rd->pa_alarm && pa > 50.0) || (rd->pa_alarm && pa < 45.0)) {
        rd->pa_alarm = !rd->pa_alarm;
        QueuedEvent ev = { .type = EV_TEMPERATURE_ALARM };
        ev.u.t.sourceName = TEMP_PA;
        ev.u.t.currentTemperature = (uint16_t)pa;
        ev.u.t.alarmLevel = rd->pa_alarm ? ALARM_HIGH : ALARM_LOW;
        queue_event(rd, &ev);
    }
}

API RFID_STATUS RFID_GetTemperatureStatus(HANDLE_T h, TemperatureReading *t)
{
    if (!t)
        return RFID_API_PARAM_ERROR;
    ENTER(h);
    NEED_CONNECTION();
    heat_update(rd, rd->op_kind != KIND_NONE && rd->radio_on);
    t->ambientTemp = 25.0f;
    t->paTemp = (float)(31.0 + rd->pa_heat);
    LEAVE(RFID_API_SUCCESS);
}

API RFID_STATUS RFID_GetSledBatteryStatus(HANDLE_T h, SledBatteryInfo *info)
{
    if (!info)
        return RFID_API_PARAM_ERROR;
    ENTER(h);
    NEED_CONNECTION();
    LEAVE(fail(rd, RFID_READER_FUNCTION_UNSUPPORTED, "a fixed reader has no battery sled; it runs on mains power"));
}

/* --------------------------------------------------------------- pre-filters ---- */

void copy_prefilter(PreFilterCopy *dst, const TagFilter *src)
{
    memset(dst, 0, sizeof *dst);
    dst->used = 1;
    dst->bank = src->memoryBank;
    dst->bit_offset = src->bitOffset;
    dst->bits = src->tagPatternBitCount;
    if (dst->bits > 8 * sizeof dst->pattern)
        dst->bits = 8 * sizeof dst->pattern;
    if (src->pTagPattern)
        memcpy(dst->pattern, src->pTagPattern, (dst->bits + 7) / 8);
    dst->action_kind = src->filterAction;
    if (dst->action_kind == FILTER_ACTION_STATE_AWARE) {
        dst->target = src->filterActionParams.stateAwareParams.target;
        dst->action = src->filterActionParams.stateAwareParams.stateAwareAction;
    } else if (dst->action_kind == FILTER_ACTION_STATE_UNAWARE) {
        dst->action = src->filterActionParams.stateUnawareAction;
    } else {
        dst->action_kind = FILTER_ACTION_STATE_UNAWARE;   /* the reader's default: select matching tags */
        dst->action = 0;
    }
}

static RFID_STATUS check_prefilter(Reader *rd, const TagFilter *f)
{
    if (f->memoryBank < BANK_RESERVED || f->memoryBank > BANK_USER)
        return fail(rd, RFID_API_PARAM_ERROR, "memory bank %d is unknown", f->memoryBank);
    if (!f->pTagPattern || f->tagPatternBitCount == 0 || f->tagPatternBitCount > 512)
        return fail(rd, RFID_API_PARAM_ERROR, "a pre-filter needs a pattern of 1..512 bits");
    if (f->filterAction == FILTER_ACTION_STATE_AWARE
        && (f->filterActionParams.stateAwareParams.target < TARGET_SL
            || f->filterActionParams.stateAwareParams.target > TARGET_S3
            || f->filterActionParams.stateAwareParams.stateAwareAction < 0
            || f->filterActionParams.stateAwareParams.stateAwareAction > 7))
        return fail(rd, RFID_API_PARAM_OUT_OF_RANGE, "state-aware target/action out of range");
    if (f->filterAction == FILTER_ACTION_STATE_UNAWARE
        && (f->filterActionParams.stateUnawareAction < 0 || f->filterActionParams.stateUnawareAction > 5))
        return fail(rd, RFID_API_PARAM_OUT_OF_RANGE, "state-unaware action out of range");
    if (f->filterAction < FILTER_ACTION_DEFAULT || f->filterAction > FILTER_ACTION_STATE_UNAWARE)
        return fail(rd, RFID_API_PARAM_ERROR, "filter action %d is unknown", f->filterAction);
    return RFID_API_SUCCESS;
}

API RFID_STATUS RFID_AddPreFilter(HANDLE_T h, uint16_t antenna, const TagFilter *filter, uint32_t *index)
{
    if (!filter || !index)
        return RFID_API_PARAM_ERROR;
    ENTER(h);
    NEED_CONNECTION();
    if (antenna != 0)
        NEED_ANTENNA(antenna);
    RFID_STATUS rc = check_prefilter(rd, filter);
    if (rc != RFID_API_SUCCESS)
        LEAVE(rc);
    for (int i = 0; i < MAX_FILTERS; i++)
        if (!rd->filters[i].used) {
            copy_prefilter(&rd->filters[i], filter);
            rd->filters[i].antenna = antenna;
            rd->filters[i].index = rd->next_filter_index++;
            *index = rd->filters[i].index;
            LEAVE(RFID_API_SUCCESS);
        }
    LEAVE(fail(rd, RFID_FILTER_MAX_FILTERS_EXCEEDED, "the reader holds at most %d pre-filters", MAX_FILTERS));
}

/* antenna 0 with index 0 deletes every pre-filter */
API RFID_STATUS RFID_DeletePreFilter(HANDLE_T h, uint16_t antenna, uint32_t index)
{
    ENTER(h);
    NEED_CONNECTION();
    if (antenna == 0 && index == 0) {
        for (int i = 0; i < MAX_FILTERS; i++)
            rd->filters[i].used = 0;
        LEAVE(RFID_API_SUCCESS);
    }
    if (antenna != 0)
        NEED_ANTENNA(antenna);
    if (index == 0 || index >= rd->next_filter_index)
        LEAVE(fail(rd, RFID_FILTER_INVALID_INDEX, "pre-filter index %u was never given out", index));
    for (int i = 0; i < MAX_FILTERS; i++)
        if (rd->filters[i].used && rd->filters[i].index == index && rd->filters[i].antenna == antenna) {
            rd->filters[i].used = 0;
            LEAVE(RFID_API_SUCCESS);
        }
    LEAVE(fail(rd, RFID_FILTER_NO_FILTER, "no pre-filter %u on antenna %u", index, antenna));
}

/* --------------------------------------------------------------------- zones ---- */

static RFID_STATUS zone_antenna(Reader *rd, Zone *z, const AntennaConfigStruct *a)
{
    if (!antenna_ok(rd, a->antennaID))
        return fail(rd, RFID_API_PARAM_OUT_OF_RANGE, "zone antenna %u is not one of 1..%d", a->antennaID,
            NUM_ANTENNAS);
    if (z->nant == NUM_ANTENNAS)
        return fail(rd, RFID_API_PARAM_OUT_OF_RANGE, "a zone has at most %d antennas", NUM_ANTENNAS);
    int i = z->nant++;
    z->ant[i] = a->antennaID;
    if (a->lpAntennaRfConfig) {
        rf_from_native(&z->rf[i], a->lpAntennaRfConfig);
        RFID_STATUS rc = check_rf(rd, &z->rf[i]);
        if (rc != RFID_API_SUCCESS)
            return rc;
        z->has_rf[i] = 1;
    }
    if (a->lpSingulationControl) {
        sing_from_native(&z->sing[i], a->lpSingulationControl);
        RFID_STATUS rc = check_singulation(rd, &z->sing[i]);
        if (rc != RFID_API_SUCCESS)
            return rc;
        z->has_sing[i] = 1;
    }
    const PreFilterListStruct *pl = a->lpPreFilterList;
    for (uint32_t k = 0; pl && k < pl->preFilterCount; k++) {
        RFID_STATUS rc = check_prefilter(rd, &pl->lpPreFilters[k]);
        if (rc != RFID_API_SUCCESS)
            return rc;
        if (z->nfilters == MAX_FILTERS)
            return fail(rd, RFID_FILTER_MAX_FILTERS_EXCEEDED, "a zone holds at most %d pre-filters", MAX_FILTERS);
        copy_prefilter(&z->filters[z->nfilters], &pl->lpPreFilters[k]);
        z->filters[z->nfilters].antenna = a->antennaID;
        z->filters[z->nfilters].index = (uint32_t)z->nfilters + 1;
        z->nfilters++;
    }
    return RFID_API_SUCCESS;
}

API RFID_STATUS RFID_AddZone(HANDLE_T h, uint16_t zoneId, const ZoneConfigNative *config, void *reserved)
{
    (void)reserved;
    if (!config)
        return RFID_API_PARAM_ERROR;
    ENTER(h);
    NEED_CONNECTION();
    int free_slot = -1;
    for (int i = 0; i < MAX_ZONES; i++) {
        if (rd->zones[i].used && rd->zones[i].id == zoneId)
            LEAVE(fail(rd, RFID_API_ZONE_ID_ALREADY_EXITS, "zone %u already exists", zoneId));
        if (!rd->zones[i].used && free_slot < 0)
            free_slot = i;
    }
    if (free_slot < 0)
        LEAVE(fail(rd, RFID_API_PARAM_OUT_OF_RANGE, "the reader holds at most %d zones", MAX_ZONES));
    if (config->antennaCount > NUM_ANTENNAS || (config->antennaCount && !config->lpAntennaConfigurarations))
        LEAVE(fail(rd, RFID_API_PARAM_ERROR, "zone of %u antennas without their configuration",
            config->antennaCount));
    Zone *z = calloc(1, sizeof *z);
    if (!z)
        LEAVE(fail(rd, RFID_API_CANNOT_ALLOC_MEM, "out of memory"));
    z->id = zoneId;
    snprintf(z->name, sizeof z->name, "%.*s", (int)sizeof config->zoneName, config->zoneName);
    RFID_STATUS rc = RFID_API_SUCCESS;
    for (uint32_t i = 0; rc == RFID_API_SUCCESS && i < config->antennaCount; i++)
        rc = zone_antenna(rd, z, &config->lpAntennaConfigurarations[i]);
    if (rc == RFID_API_SUCCESS && config->lpzoneGlobalAntennaConfig) {
        /* the zone-wide settings apply to each of its antennas that has none of its own */
        Zone g;
        memset(&g, 0, sizeof g);
        AntennaConfigStruct global = *config->lpzoneGlobalAntennaConfig;
        if (!antenna_ok(rd, global.antennaID))
            global.antennaID = z->nant ? z->ant[0] : 1;
        rc = zone_antenna(rd, &g, &global);
        for (int i = 0; rc == RFID_API_SUCCESS && i < z->nant; i++) {
            if (!z->has_rf[i] && g.has_rf[0]) { z->rf[i] = g.rf[0]; z->has_rf[i] = 1; }
            if (!z->has_sing[i] && g.has_sing[0]) { z->sing[i] = g.sing[0]; z->has_sing[i] = 1; }
        }
        for (int k = 0; rc == RFID_API_SUCCESS && k < g.nfilters && z->nfilters < MAX_FILTERS; k++) {
            z->filters[z->nfilters] = g.filters[k];
            z->filters[z->nfilters].antenna = 0;
            z->nfilters++;
        }
    }
    if (rc == RFID_API_SUCCESS) {
        z->used = 1;
        rd->zones[free_slot] = *z;
    }
    free(z);
    LEAVE(rc);
}

API RFID_STATUS RFID_DeleteZone(HANDLE_T h, uint16_t zoneId, void *reserved)
{
    (void)reserved;
    ENTER(h);
    NEED_CONNECTION();
    for (int i = 0; i < MAX_ZONES; i++)
        if (rd->zones[i].used && rd->zones[i].id == zoneId) {
            rd->zones[i].used = 0;
            LEAVE(RFID_API_SUCCESS);
        }
    LEAVE(fail(rd, RFID_API_ZONE_ID_NOT_FOUND, "zone %u does not exist", zoneId));
}

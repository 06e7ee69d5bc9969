/*
 * Stand-in for the network reader's native library (rfidapi32pc) and for the reader behind it.
 * Nothing here talks to a device: every connect creates one simulated reader in memory, with its
 * own antennas, GPIO, configuration and a handful of Gen2 tags in its field.
 *
 * This header holds the data layouts exactly as .NET marshals the library's structs on Linux x64
 * (sequential layout, natural alignment, UTF-8 text in char[N] for ByValTStr(N), enums and BOOL as
 * 4 bytes, IntPtr/nint as 8 bytes), the result codes, and the internal model shared by the files.
 */
#ifndef RFIDAPI32PC_H
#define RFIDAPI32PC_H

#include <stdint.h>
#include <stddef.h>
#include <pthread.h>

#define API __attribute__((visibility("default")))

typedef int32_t RFID_STATUS;
typedef void *HANDLE_T;

/* ---- result codes (RFIDResults) ---- */
enum {
    RFID_API_SUCCESS = 0, RFID_API_COMMAND_TIMEOUT = 1, RFID_API_PARAM_ERROR = 2,
    RFID_API_PARAM_OUT_OF_RANGE = 3, RFID_API_CANNOT_ALLOC_MEM = 4, RFID_API_UNKNOWN_ERROR = 5,
    RFID_API_INVALID_HANDLE = 6, RFID_API_BUFFER_TOO_SMALL = 7, RFID_READER_FUNCTION_UNSUPPORTED = 8,
    RFID_RECONNECT_FAILED = 9, RFID_API_DATA_NOT_INITIALISED = 10, RFID_API_ZONE_ID_ALREADY_EXITS = 11,
    RFID_API_ZONE_ID_NOT_FOUND = 12,
    RFID_COMM_OPEN_ERROR = 100, RFID_COMM_CONNECTION_ALREADY_EXISTS = 101, RFID_COMM_RESOLVE_ERROR = 102,
    RFID_COMM_SEND_ERROR = 103, RFID_COMM_RECV_ERROR = 104, RFID_COMM_NO_CONNECTION = 105,
    RFID_INVALID_SOCKET = 106, RFID_READER_REGION_NOT_CONFIGURED = 107, RFID_READER_REINITIALIZING = 108,
    RFID_SECURE_CONNECTION_ERROR = 109, RFID_ROOT_SECURITY_CERTIFICATE_ERROR = 110,
    RFID_HOST_SECURITY_CERTIFICATE_ERROR = 111, RFID_HOST_SECURITY_KEY_ERROR = 112,
    RFID_CONFIG_GET_FAILED = 200, RFID_CONFIG_SET_FAILED = 201,
    RFID_CAP_NOT_SUPPORTED = 300, RFID_CAP_GET_FAILED = 301,
    RFID_FILTER_NO_FILTER = 400, RFID_FILTER_INVALID_INDEX = 401, RFID_FILTER_MAX_FILTERS_EXCEEDED = 402,
    RFID_NO_READ_TAGS = 403, RFID_NO_REPORTED_EVENTS = 404, RFID_INVENTORY_MAX_TAGS_EXCEEDED = 405,
    RFID_INVENTORY_IN_PROGRESS = 406, RFID_NO_INVENTORY_IN_PROGRESS = 407,
    RFID_TAG_LOCATING_IN_PROGRESS = 420, RFID_NO_TAG_LOCATING_IN_PROGRESS = 421,
    RFID_NXP_EAS_SCAN_IN_PROGRESS = 422, RFID_NO_NXP_EAS_SCAN_IN_PROGRESS = 423,
    RFID_ACCESS_IN_PROGRESS = 500, RFID_NO_ACCESS_IN_PROGRESS = 501, RFID_ACCESS_TAG_READ_FAILED = 502,
    RFID_ACCESS_TAG_WRITE_FAILED = 503, RFID_ACCESS_TAG_LOCK_FAILED = 504, RFID_ACCESS_TAG_KILL_FAILED = 505,
    RFID_ACCESS_TAG_BLOCK_ERASE_FAILED = 506, RFID_ACCESS_TAG_BLOCK_WRITE_FAILED = 507,
    RFID_ACCESS_TAG_NOT_FOUND = 508, RFID_ACCESS_SEQUENCE_NOT_INITIALIZED = 510,
    RFID_ACCESS_SEQUENCE_EMPTY = 511, RFID_ACCESS_SEQUENCE_IN_USE = 512,
    RFID_ACCESS_SEQUENCE_MAX_OP_EXCEEDED = 513, RFID_ACCESS_TAG_RECOMMISSION_FAILED = 514,
    RFID_ACCESS_TAG_BLOCK_PERMALOCK_FAILED = 515, RFID_ACCESS_NXP_TAG_SET_EAS_FAILED = 516,
    RFID_ACCESS_NXP_TAG_READ_PROTECT_FAILED = 517, RFID_ACCESS_FUJITSU_CHANGE_WORDLOCK_FAILED = 518,
    RFID_ACCESS_FUJITSU_CHANGE_BLOCKLOCK_FAILED = 519, RFID_ACCESS_FUJITSU_READ_BLOCKLOCK_FAILED = 520,
    RFID_ACCESS_FUJITSU_BURST_WRITE_FAILED = 521, RFID_ACCESS_FUJITSU_BURST_ERASE_FAILED = 522,
    RFID_ACCESS_FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD_FAILED = 523,
    RFID_ACCESS_FUJITSU_AREA_READLOCK_FAILED = 524, RFID_ACCESS_FUJITSU_AREA_WRITELOCK_FAILED = 525,
    RFID_ACCESS_FUJITSU_AREA_WRITELOCK_WOPASSWORD_FAILED = 526, RFID_ACCESS_NXP_CHANGE_CONFIG_FAILED = 527,
    RFID_ACCESS_IMPINJ_QT_READ_FAILED = 528, RFID_ACCESS_IMPINJ_QT_WRITE_FAILED = 529,
    RFID_RM_INVALID_USERNAME_PASSWORD = 601, RFID_RM_NO_UPDATION_IN_PROGRESS = 602,
    RFID_RM_UPDATION_IN_PROGRESS = 603, RFID_RM_COMMAND_FAILED = 604,
    RFID_INVALID_ERROR_CODE = 700, RFID_RFSURVEY_IN_PROGRESS = 701, RFID_NO_RFSURVEY_IN_PROGRESS = 702,
    RFID_NO_COM_PORT_AVAILABLE = 703, RFID_GPIO_PORT_DISABLED = 704, RFID_FIRMWARE_UPDATE_ERROR = 705,
    RFID_FIRMWARE_UPDATE_FILE_PATH_ERROR = 706, RFID_ACCESS_TAG_NON_SPECIFIC_ERROR = 707,
    RFID_ACCESS_READER_NON_SPECIFIC_ERROR = 708, RFID_ACCESS_NO_RESPONSE_FROM_TAG = 709,
    RFID_ACCESS_INSUFFIFICENT_POWER = 710, RFID_ACCESS_INSUFFICIENT_POWER = 711,
    RFID_ACCESS_TAG_MEMORY_LOCKED_ERROR = 712, RFID_ACCESS_TAG_MEMORY_OVERRUN_ERROR = 713,
    RFID_ACCESS_ZERO_KILL_PASSWORD_ERROR = 714, RFID_ACCESS_TAG_PASSWORD_ERROR = 715,
    RFID_TAG_ACCESS_RAGULATORY_TIMEOUT_ERROR = 716, RFID_INVALID_BAUDRATE = 717
};

/* ---- enums the structs carry ---- */
enum { EV_GPI = 0, EV_TAG_READ = 1, EV_BUFFER_FULL_WARNING = 2, EV_ANTENNA = 3, EV_INVENTORY_START = 4,
       EV_INVENTORY_STOP = 5, EV_ACCESS_START = 6, EV_ACCESS_STOP = 7, EV_DISCONNECTION = 8,
       EV_BUFFER_FULL = 9, EV_NXP_EAS_ALARM = 10, EV_READER_EXCEPTION = 11, EV_HANDHELD_TRIGGER = 12,
       EV_DEBUG_INFO = 13, EV_TEMPERATURE_ALARM = 14, EV_RF_SURVEY_DATA_READ = 15,
       EV_RF_SURVEY_START = 16, EV_RF_SURVEY_STOP = 17, EV_AUTONOMOUS = 18, EV_COUNT = 19 };
enum { DISC_READER_INITIATED = 0, DISC_READER_EXCEPTION = 1, DISC_CONNECTION_LOST = 2 };
enum { BANK_RESERVED = 0, BANK_EPC = 1, BANK_TID = 2, BANK_USER = 3 };
enum { OP_READ, OP_WRITE, OP_LOCK, OP_KILL, OP_BLOCK_WRITE, OP_BLOCK_ERASE, OP_RECOMMISSION,
       OP_BLOCK_PERMALOCK, OP_NXP_SET_EAS, OP_NXP_READ_PROTECT, OP_NXP_RESET_READ_PROTECT,
       OP_FJ_CHANGE_WORDLOCK, OP_FJ_CHANGE_BLOCKLOCK, OP_FJ_READ_BLOCKLOCK, OP_FJ_BURST_WRITE,
       OP_FJ_BURST_ERASE, OP_FJ_CHANGE_PASSWORD, OP_FJ_AREA_READLOCK, OP_FJ_AREA_WRITELOCK,
       OP_FJ_AREA_WRITELOCK_WOPASSWORD, OP_QT_WRITE, OP_QT_READ, OP_NXP_CHANGE_CONFIG,
       OP_NONE = 255 };
/* ACCESS_OPERATION_STATUS: what a tag (or the reader) answered to one access */
enum { AS_SUCCESS, AS_TAG_NON_SPECIFIC, AS_READER_NON_SPECIFIC, AS_NO_RESPONSE, AS_INSUFFICIENT_POWER,
       AS_MEMORY_LOCKED, AS_MEMORY_OVERRUN, AS_ZERO_KILL_PASSWORD, AS_TAG_PASSWORD };
enum { LOCK_NONE = 0, LOCK_READ_WRITE = 1, LOCK_PERMA_LOCK = 2, LOCK_PERMA_UNLOCK = 3, LOCK_UNLOCK = 4 };
enum { START_IMMEDIATE, START_PERIODIC, START_GPI, START_HANDHELD };
enum { STOP_IMMEDIATE, STOP_DURATION, STOP_GPI_WITH_TIMEOUT, STOP_TAG_OBSERVATION_WITH_TIMEOUT,
       STOP_N_ATTEMPTS_WITH_TIMEOUT, STOP_HANDHELD_WITH_TIMEOUT };
enum { TAG_EVENT_UNKNOWN, TAG_EVENT_NEW_VISIBLE, TAG_EVENT_NOT_VISIBLE, TAG_EVENT_BACK_TO_VISIBILITY,
       TAG_EVENT_MOVING, TAG_EVENT_STATIONARY, TAG_EVENT_NONE };
enum { REPORT_NEVER, REPORT_IMMEDIATE, REPORT_MODERATED };
enum { TF_ANTENNA_ID = 1, TF_FIRST_SEEN = 2, TF_LAST_SEEN = 4, TF_PEAK_RSSI = 8, TF_SEEN_COUNT = 16,
       TF_PC = 32, TF_XPC = 64, TF_CRC = 128, TF_CHANNEL_INDEX = 256, TF_PHYSICAL_PORT = 512,
       TF_ZONE_ID = 1024, TF_ZONE_NAME = 2048, TF_PHASE_INFO = 4096, TF_ALL = 8191 };
enum { FILTER_ACTION_DEFAULT, FILTER_ACTION_STATE_AWARE, FILTER_ACTION_STATE_UNAWARE };
enum { TARGET_SL, TARGET_S0, TARGET_S1, TARGET_S2, TARGET_S3 };
enum { MATCH_A_AND_B = 0, MATCH_NOTA_AND_B = 1, MATCH_NOTA_AND_NOTB = 2, MATCH_A_AND_NOTB = 3, MATCH_A = 4 };
enum { RANGE_WITHIN, RANGE_OUTSIDE, RANGE_GREATER_THAN_LOWER, RANGE_LOWER_THAN_UPPER };
enum { SL_ASSERTED, SL_DEASSERTED, SL_ALL };
enum { INV_A, INV_B, INV_AB_FLIP };
enum { ANT_STOP_N_ATTEMPTS = 1, ANT_STOP_DURATION_MS = 2, ANT_STOP_DURATION_S = 3, ANT_STOP_MS_ONE_ROUND = 4 };
enum { TEMP_AMBIENT, TEMP_PA };
enum { ALARM_LOW, ALARM_HIGH, ALARM_CRITICAL };
enum { BATTERY_STATUS_UNKNOWN = -1 };

/* ---- marshalled structs ---- */
typedef struct { uint32_t memoryAllocated, memoryUsed; } StructInfoNative;
typedef struct { uint16_t Year, Month, DayOfWeek, Day, Hour, Minute, Second, Milliseconds; } SystemTime;
typedef struct { uint64_t firstSeenTimeStamp, lastSeenTimeStamp; } TagSeenTimestamps;
typedef struct { SystemTime firstSeenTimeStamp, lastSeenTimeStamp; } TimeStampPair;
typedef union { TagSeenTimestamps upTime; TimeStampPair utcTime; } SeenTimeUnion;
typedef union { uint64_t upTime; SystemTime utcTime; } SeenTimeUnionFirst;

typedef struct {
    StructInfoNative structInfo;
    uint8_t *pTagID;
    uint32_t tagIDLength, tagIDAllocated;
    uint16_t PC;
    uint32_t XPC;
    uint16_t CRC, antennaID;
    SeenTimeUnion seenTime;
    int8_t peakRSSI;
    uint16_t channelIndex, tagSeenCount;
    int32_t opCode, opStatus, memoryBank;
    uint8_t *pMemoryBankData;
    uint32_t memoryBankDataByteOffset, memoryBankDataLength, memoryBankDataAllocated;
    int32_t tagEvent;
    SystemTime tagEventTimeStamp;
    void *lpLocation, *lpAccessOperationResult;
    uint16_t transmitPort, receivePort;
    void *lpZoneInformation;
    int16_t phaseInfo;
    uint8_t brandValid;
    uint16_t reserved;
    void *lpReserved[5];
} TagReport;

typedef struct {
    StructInfoNative structInfo;
    SeenTimeUnionFirst seenTime;
    uint32_t frequency, bandWidth;
    int8_t averagePeakRSSI, peakRSSI;
    void *lpReserved[4];
} FrequencyReport;

typedef struct { uint16_t blockLockStatus, rsvd1; void *reserved[15]; } BlockLockInfo;
typedef struct { uint8_t numberOfBytesNotWritten, rsvd1; uint16_t rsvd2; void *reserved[15]; } FujitsuBurstWriteResultNative;
typedef struct { uint8_t numberOfBytesNotErased, rsvd1; uint16_t rsvd2; void *reserved[15]; } FujitsuBurstEraseResultNative;
typedef struct { uint16_t qtControlData, reserved1; void *reserved2, *reserved3, *reserved4, *reserved5; } QtControlBlock;
typedef struct { uint16_t ChangeConfigWord, rsvd1; void *reserved[15]; } ChangeConfigInfo;
typedef union { BlockLockInfo readBlockLock; FujitsuBurstWriteResultNative burstWrite; FujitsuBurstEraseResultNative burstErase;
                QtControlBlock qtData; ChangeConfigInfo changeConfig; } ContainedValue;
typedef struct { ContainedValue value; void *reserved[2]; } AccessOperationResultNative;
typedef struct { uint16_t relativeDistance, reserved1; void *reserved[15]; } RelativeDistanceData;
typedef struct { RelativeDistanceData value; void *reserved[4]; } LocationInfoNative;
typedef struct { uint16_t zoneID; char zoneName[260]; void *reserved[4]; } TagZoneInfoNative;

typedef struct { uint16_t antennaID; int32_t antennaEvent; void *reserved[4]; } AntennaEvent;
typedef struct { uint16_t port; uint8_t eventInfo; void *reserved[4]; } GpiEvent;
typedef struct { int32_t eventInfo; void *reserved[4]; } HandheldTriggerEvent;
typedef struct { int32_t exceptionType; char exceptionInfo[260]; void *reserved[4]; } ReaderExceptionEvent;
typedef struct { int32_t eventInfo; void *lpReserved[4]; } DisconnectionEvent;
typedef struct { uint64_t alarmcode; uint16_t antennaID; void *reserved[4]; } AlarmEvent;
typedef struct { char szDebugInfo[260]; } DebugInfoNative;
typedef struct { int32_t sourceName; uint16_t currentTemperature; int32_t alarmLevel; void *reserved[4]; } TemperatureAlarm;
typedef struct { float paTemp, ambientTemp; } TemperatureReading;

typedef struct { SystemTime errorTimeStamp; int32_t rfidStatusCode; char statusDesc[260]; char vendorMessage[260]; } ErrorInfo;
typedef struct { int32_t rfidStatusCode; char statusDesc[260]; } ErrorDescription;
typedef struct { char dllVersion[260]; } DllVersionInfo;
typedef struct { uint32_t batteryLevel; int32_t status; } SledBatteryInfo;

typedef struct { int32_t type; char value[260]; } ReaderIdentifier;
typedef struct { uint16_t numValues; int32_t *pReceiveSensitivityValueList; } ReceiveSensitivityTable;
typedef struct { uint16_t numValues; int16_t *pPowerValueList; } PowerValueTable;
typedef struct { uint16_t hopTableID, numFreq; int32_t *pFreqList; } HopTableEntry;
typedef struct { uint16_t numTables; HopTableEntry *pFreqTables; } FrequencyTableList;
typedef struct { uint16_t numFreq; int32_t *pFreqList; } FixedFrequencyInfo;
typedef struct {
    uint32_t modeIdentifer; int32_t divideRatio; uint32_t bdrValue; int32_t modulation;
    int32_t forwardLinkModulationType; uint32_t pieValue, minTariValue, maxTariValue, stepTariValue;
    int32_t spectralMaskIndicator; uint8_t epcHAGTCConformance; void *reserved[4];
} RfModeTableEntry;
typedef struct { uint16_t protocolID, numEntries; RfModeTableEntry *pTablesEntries; } ProtocolTable;
typedef struct { uint16_t numTables; ProtocolTable *pUHFTables; } RfModeTables;
typedef struct { uint16_t numValues; uint16_t *pDutyCycleValueList; void *reserved[4]; } DutyCycleTable;
typedef struct { char moduleName[260]; char moduleVersion[260]; } ReaderModuleVersionNative;
typedef struct { uint16_t numVersions; ReaderModuleVersionNative *pVersionList; void *lpReserved[4]; } VersionList;
typedef struct {
    StructInfoNative structInfo;
    ReaderIdentifier readerID;
    char firmWareVersion[260];
    char modelName[260];
    uint16_t numAntennas, numGPIs, numGPOs;
    uint8_t utcClockSupported;
    ReceiveSensitivityTable receiveSensitivtyTable;
    void *perAntennaReceiveSensitivtyRange[32];
    uint8_t blockEraseSupported, blockWriteSupported, stateAwareSingulationSupported,
            recommissionSupported, blockPermalockSupported, writeUMISupported, radioPowerControlSupported;
    uint16_t maxNumOperationsInAccessSequence, maxNumPreFilters;
    RfModeTables rfModes;
    uint16_t countryCode;
    int32_t communicationStandard;
    PowerValueTable transmitPowerLevelTable;
    uint8_t hoppingEnabled;
    FrequencyTableList freqHopInfo;
    FixedFrequencyInfo fixedFreqInfo;
    uint8_t tagEventReportingSupported, rssiFilterSupported, NXPCommandsSupported, tagLocationingSupported;
    DutyCycleTable *lpDutyCycleTable;
    uint8_t FujitsuCommandsSupported, ImpinjCommandsSupported;
    VersionList *lpVersions;
    uint8_t PeriodicTagReportsSupported, TagPhaseReportingSupported, ZoneSuppported,
            AntennaRFConfigSupported, TagMovingStationarySupported;
    uint8_t reserved1[2];
    uint32_t reserved32[3];
    void *lpReserved[24];
} ReaderCapsNative;

typedef struct { int32_t stopTriggerType; uint16_t stopTriggerValue; } AntennaStopTriggerInfo;
typedef struct {
    uint16_t transmitPowerIndex, receiveSensitivityIndex, transmitFrequencyIndex;
    uint32_t rfModeTableIndex, tari;
    uint16_t transmitPort, receivePort;
    AntennaStopTriggerInfo antennaStopTrigger;
    void *reserved[32];
} AntennaRfConfigNative;
typedef struct { uint8_t perform; int32_t inventoryState; int32_t slFlag; } StateAwareSingulationAction;
typedef struct {
    int32_t session; uint16_t tagPopulation, tagTransitTimeMilliseconds;
    StateAwareSingulationAction stateAwareSingulationAction; void *reserved[4];
} SingulationControlNative;
typedef struct {
    uint32_t maxTagCount, maxMemoryBankByteCount, maxTagIDByteCount;
    uint16_t tagFields;
    uint8_t enableAccessReports, discardTagsOnInventoryStop, enablePreFilters;
    uint8_t reserved[3];
    void *lpReserved[2];
} TagStorageSettingsNative;

typedef struct { int32_t target, stateAwareAction; } StateAwareParams;
typedef union { StateAwareParams stateAwareParams; int32_t stateUnawareAction; } FilterActionParams;
typedef struct {
    int32_t memoryBank; uint8_t *pTagPattern; uint16_t tagPatternBitCount, bitOffset;
    int32_t filterAction; FilterActionParams filterActionParams; int32_t truncateAction; void *reserved[3];
} TagFilter;
typedef struct {
    int32_t memoryBank; uint16_t bitOffset; uint8_t *pTagPattern; uint16_t tagPatternBitCount;
    uint8_t *pTagMask; uint16_t tagMaskBitCount; void *reserved[4];
} TagPatternNative;
typedef struct { int8_t peakRSSILowerLimit, peakRSSIUpperLimit; int32_t matchRange; void *reserved[4]; } PeakRssiRange;
/* PostFilterNative (post filter) and AccessFilterNative (access filter) share this layout */
typedef struct {
    StructInfoNative structInfo; TagPatternNative *lpTagPatternA, *lpTagPatternB; int32_t matchPattern;
    PeakRssiRange *lpRSSIRangeFilter; void *reserved[15];
} PostFilterNative;
typedef struct { uint16_t *pAntennaList; uint32_t length; uint32_t *pAntennaOpList; void *reserved[3]; } AntennaList;

typedef struct { uint16_t portNumber; uint8_t eventInfo; uint32_t timeoutMilliseconds; } GpioEventConfig;
typedef struct { uint32_t periodMilliseconds; SystemTime *startTime; } PeriodicTriggerInfo;
typedef struct { int32_t handheldEvent; uint32_t timeoutMilliseconds; } HandheldTriggerConfig;
typedef struct { uint16_t n; uint32_t timeoutMilliseconds; } TimeoutConfig;
typedef union { GpioEventConfig gpi; PeriodicTriggerInfo periodic; HandheldTriggerConfig handheld; } StartTriggerValue;
typedef union { uint32_t duration; GpioEventConfig gpi; TimeoutConfig numAttempts; TimeoutConfig tagObservation;
                HandheldTriggerConfig handheld; } StopTriggerValue;
typedef struct { int32_t type; StartTriggerValue value; } StartTriggerConfig;
typedef struct { int32_t type; StopTriggerValue value; } StopTriggerConfig;
typedef struct {
    int32_t reportNewTagEvent; uint16_t newTagEventModeratedTimeoutMilliseconds;
    int32_t reportTagInvisibleEvent; uint16_t tagInvisibleEventModeratedTimeoutMilliseconds;
    int32_t reportTagBackToVisibilityEvent; uint16_t tagBackToVisibilityModeratedTimeoutMilliseconds;
    int32_t reportTagMovingEvent; uint16_t tagMovementTimeoutMilliseconds;
    void *reserved[4];
} TagEventReportConfig;
typedef struct { uint32_t Period; } ReportPeriod;
typedef struct {
    StartTriggerConfig startTrigger; StopTriggerConfig stopTrigger; uint32_t tagReportTrigger;
    TagEventReportConfig *lpTagEventReportInfo; ReportPeriod *lpReportTriggers; void *reserved[2];
} TriggerInfoNative;

typedef struct { int32_t opCode; void *opParams; void *reserved[4]; } OpCodeParams;
typedef struct { int32_t memoryBank; uint16_t offset, length; uint32_t accessPassword; void *reserved[4]; } ReadAccess;
typedef ReadAccess BlockEraseAccess;
typedef struct { int32_t memoryBank; uint16_t offset; uint8_t *pWriteData; uint16_t length; uint32_t accessPassword; void *reserved[4]; } WriteAccess;
typedef struct { uint8_t *pWriteData; uint16_t length; uint32_t accessPassword; void *reserved[4]; } WriteDataAccess;
typedef struct { uint32_t killPassword; void *reserved[4]; } KillAccess;
typedef struct { int32_t privilege[5]; uint32_t accessPassword; void *reserved[4]; } LockAccess;
typedef struct { uint32_t killPassword; int32_t opCode; void *reserved[4]; } RecommissionOperation;
typedef struct {
    int32_t memoryBank; uint8_t readLock; uint16_t byteOffset, byteCount; uint32_t accessPassword;
    uint8_t *pMask; uint16_t maskLength; void *reserved[4];
} BlockPermalockAccess;
typedef struct { uint32_t accessPassword; uint8_t EASState; void *reserved[4]; } EasStateAccess;
typedef struct { uint32_t accessPassword; void *reserved[4]; } NxpReadProtectAccess;
typedef NxpReadProtectAccess NxpResetReadProtectAccess;
typedef struct { uint32_t accessPassword; uint16_t ChangeConfigWord; void *reserved[4]; } ChangeConfigAccess;
typedef struct { int32_t memoryBankName; uint16_t byteOffset; uint8_t payloadAction, payloadMask; uint32_t blockGroupPassword; void *reserved[2]; } FujitsuChangeWordLockAccess;
typedef struct { uint8_t blockGroupOffset; uint16_t payloadAction, payloadMask; uint32_t blockGroupPassword; uint32_t reserved[2]; } FujitsuChangeBlockLockAccess;
typedef struct { uint8_t blockGroupOffset; uint32_t reserved[2]; } FujitsuReadBlockLockAccess;
typedef struct { int32_t memoryBank; uint16_t byteOffset; uint8_t *pBurstWriteData; uint16_t burstWriteDataLength; uint32_t accessPassword; void *reserved[2]; } BurstWriteAccess;
typedef struct { int32_t memoryBank; uint16_t byteOffset, burstEraseLength; uint32_t accessPassword; void *reserved[2]; } BurstEraseAccess;
typedef struct { uint8_t blockOrAreaGroupOffset; uint32_t newPassword, currentPassword; void *reserved[2]; } ChangePasswordAccess;
typedef struct { uint8_t areaGroupOffset; uint16_t payloadAction, payloadMask; uint32_t areaGroupPassword; void *reserved[2]; } FujitsuAreaReadLockAccess;
typedef FujitsuAreaReadLockAccess FujitsuAreaWriteLockAccess;
typedef struct { uint8_t areaGroupOffset; uint16_t payloadAction; void *reserved[2]; } FujitsuAreaWriteLockWoPasswordAccess;
typedef struct { uint32_t accessPassword; void *reserved[4]; } QtReadAccess;
typedef struct { uint32_t accessPassword; uint8_t qtPersist; QtControlBlock qtData; void *reserved[4]; } QtWriteAccess;

typedef struct { uint16_t antennaID; AntennaRfConfigNative *lpAntennaRfConfig; SingulationControlNative *lpSingulationControl; void *lpPreFilterList; } AntennaConfigStruct;
typedef struct { uint32_t preFilterCount; TagFilter *lpPreFilters; } PreFilterListStruct;
typedef struct { char zoneName[260]; uint32_t antennaCount; AntennaConfigStruct *lpAntennaConfigurarations; AntennaConfigStruct *lpzoneGlobalAntennaConfig; void *reserved[4]; } ZoneConfigNative;
typedef struct { uint16_t zoneID; int32_t zoneOperation; uint32_t antennaListLength; uint16_t *pAntennalist; } ZoneInfoStruct;
typedef struct { uint32_t zoneListCount; ZoneInfoStruct *pZoneList; } NativeZoneSequence;

typedef struct { int32_t version; void *secureConnectionInfo; void *reserved[4]; } ConnectionInfoNative;
typedef struct { uint32_t timeout; int32_t version; void *secConnInfo; void *reserved[4]; } ServerInfoNative;
typedef struct { uint16_t byteOffset; uint8_t *pDebugMask; uint16_t debugMaskByteCount; void *reserved[4]; } DebugMaskInfo;

/* ==================================================================================== */
/* internal model                                                                        */
/* ==================================================================================== */

#define NUM_ANTENNAS 4
#define NUM_GPI 4
#define NUM_GPO 4
#define NUM_TAGS 6
#define EPC_BYTES 16                  /* physical EPC memory; the PC word tells how much is used */
#define EPC_BANK_BYTES (4 + EPC_BYTES)
#define TID_BANK_BYTES 12
#define USER_BANK_BYTES 64
#define USER_BLOCK_BYTES 4            /* one lock block / area of user memory */
#define USER_BLOCKS (USER_BANK_BYTES / USER_BLOCK_BYTES)
#define MAX_FILTERS 32
#define MAX_SEQ_OPS 8
#define MAX_ZONES 16
#define EVENT_QUEUE_LEN 64
#define ROUND_MS 50                   /* one inventory round over all antennas of an operation */

/* one simulated Gen2 tag */
typedef struct {
    uint8_t reserved[8];                /* kill password, access password (big endian) */
    uint8_t epc[EPC_BANK_BYTES];        /* CRC, PC, EPC */
    uint8_t tid[TID_BANK_BYTES];
    uint8_t user[USER_BANK_BYTES];
    int user_size;                      /* bytes of user memory the tag exposes (recommission) */
    int rssi_at[NUM_ANTENNAS + 1];      /* received signal at 30 dBm per antenna, 0 = out of field */
    uint8_t locked[5], perma[5];        /* lock state per LOCK_DATA_FIELD */
    uint8_t block_perma[USER_BLOCKS];   /* block permalock of user memory */
    uint8_t area_wlock[USER_BLOCKS], area_rlock[USER_BLOCKS], block_lock[USER_BLOCKS];
    uint16_t word_lock[USER_BANK_BYTES / 2];
    uint32_t group_password;            /* block / area group password of user memory */
    int killed, eas, read_protected;
    uint16_t config_word, qt_control;
    uint16_t brand_id;
    /* what the reader last saw of it */
    int64_t last_seen_ms; int last_antenna, last_rssi;
    /* selection state */
    int sl, sl_filtered;
    int64_t inv_b_until[4];             /* inventoried flag of a session is B until this time */
} SimTag;

/* a copied filter pattern (TagPatternNative) */
typedef struct { int present; int bank; unsigned bit_offset, bits, mask_bits; uint8_t pattern[64], mask[64]; } Pattern;
typedef struct { int present; int match; Pattern a, b; int use_rssi; int8_t lo, hi; int range; } PostFilterCopy;
typedef struct {
    int used; uint32_t index; uint16_t antenna; int bank; unsigned bit_offset, bits; uint8_t pattern[64];
    int action_kind; int target; int action;
} PreFilterCopy;

typedef struct { uint16_t tx_power, rx_sens, tx_freq; uint32_t rf_mode, tari; uint16_t tx_port, rx_port;
                 int32_t stop_type; uint16_t stop_value; } AntennaRf;
typedef struct { int session; uint16_t population, transit; int perform, state, sl; } Singulation;

typedef struct {
    int used; uint16_t id; char name[260];
    int nant; uint16_t ant[NUM_ANTENNAS];
    int has_rf[NUM_ANTENNAS]; AntennaRf rf[NUM_ANTENNAS];
    int has_sing[NUM_ANTENNAS]; Singulation sing[NUM_ANTENNAS];
    int nfilters; PreFilterCopy filters[MAX_FILTERS];
} Zone;

/* one access operation, parameters copied out of the caller's memory */
typedef struct {
    int op;
    int bank; unsigned offset, length, count; uint32_t password, password2;
    uint8_t data[512]; unsigned data_len;
    int privilege[5]; int flag; unsigned action, mask, group;
} AccessOp;

/* a queued report, freed when the host fetches it */
typedef struct Report {
    struct Report *next;
    TagReport *r;
} Report;

typedef struct { int type; union { AntennaEvent a; GpiEvent g; DisconnectionEvent d; AlarmEvent e;
                 DebugInfoNative dbg; TemperatureAlarm t; ReaderExceptionEvent x; } u; } QueuedEvent;

enum { KIND_NONE, KIND_INVENTORY, KIND_ZONE_INVENTORY, KIND_BRAND_CHECK, KIND_LOCATE, KIND_EAS,
       KIND_SURVEY, KIND_ACCESS_SEQUENCE };

typedef struct {
    int kind;
    int nant; uint16_t ant[NUM_ANTENNAS];
    PostFilterCopy post;
    PostFilterCopy access_filter;
    int has_trigger; TriggerInfoNative trig; SystemTime periodic_start; int has_periodic_start;
    int has_tag_events; TagEventReportConfig tag_events; uint32_t report_period;
    /* zone inventory */
    int nzones; uint16_t zone_ids[MAX_ZONES]; int zone_nant[MAX_ZONES]; uint16_t zone_ant[MAX_ZONES][NUM_ANTENNAS];
    /* brand check / locationing */
    uint16_t brand_id; uint8_t locate_id[64]; unsigned locate_len;
    /* rf survey */
    uint32_t survey_start, survey_end;
} OpParams;

typedef struct Reader {
    struct Reader *next;
    uintptr_t handle;
    int refs, closed;
    pthread_mutex_t lock;
    pthread_cond_t cond;
    char host[260]; uint32_t port; int accepted_fd; int connected;
    int64_t boot_ms;
    /* configuration */
    AntennaRf rf[NUM_ANTENNAS + 1];
    Singulation sing[NUM_ANTENNAS + 1];
    int antenna_connected[NUM_ANTENNAS + 1]; uint32_t antenna_gain[NUM_ANTENNAS + 1];
    int antenna_reported[NUM_ANTENNAS + 1];
    int gpi_enabled[NUM_GPI + 1]; int gpi_state[NUM_GPI + 1]; int gpo_state[NUM_GPO + 1];
    uint16_t duty_cycle; int radio_on; uint32_t trace_level;
    TagStorageSettingsNative storage;
    uint8_t debug_mask[64]; unsigned debug_mask_len; uint16_t debug_offset;
    int saved; int saved_status;
    PreFilterCopy filters[MAX_FILTERS]; uint32_t next_filter_index;
    Zone zones[MAX_ZONES];
    /* access sequence */
    int seq_init; int seq_n; AccessOp seq[MAX_SEQ_OPS]; int seq_index[MAX_SEQ_OPS]; int seq_next_index;
    uint32_t last_success, last_failure;
    /* tags */
    SimTag tags[NUM_TAGS];
    uint32_t rng;
    /* reports */
    Report *tag_head, *tag_tail; unsigned tag_count; int buffer_warned;
    Report *survey_head, *survey_tail; unsigned survey_count;
    /* events */
    HANDLE_T registered[EV_COUNT];
    QueuedEvent queue[EV_COUNT][EVENT_QUEUE_LEN]; int q_head[EV_COUNT], q_len[EV_COUNT];
    /* running operation */
    int op_kind; int op_stop; int op_thread_running; pthread_t op_thread; OpParams op;
    int gpi_edge_port, gpi_edge_level; int64_t gpi_edge_seq;
    /* temperature model */
    double pa_heat; int64_t heat_ms; int pa_alarm;
    /* last error */
    int has_error; ErrorInfo last_error;
    /* socket watcher of an accepted connection */
    int watcher_running; pthread_t watcher;
    /* capability tables */
    ReaderCapsNative caps;
} Reader;

/* events.c */
int ev_set(HANDLE_T h);
int ev_is_open(HANDLE_T h);

/* core.c */
Reader *reader_get(HANDLE_T h);
void reader_put(Reader *rd);
/* Entry-point frame: find and lock the reader of handle h (an unknown handle is refused), and
   unlock and release it on the way out. */
#define ENTER(h)                                                \
    Reader *rd = reader_get(h);                                 \
    if (!rd)                                                    \
        return RFID_API_INVALID_HANDLE;                         \
    pthread_mutex_lock(&rd->lock)
#define LEAVE(code)                                             \
    do {                                                        \
        RFID_STATUS leave_code_ = (code);                       \
        pthread_mutex_unlock(&rd->lock);                        \
        reader_put(rd);                                         \
        return leave_code_;                                     \
    } while (0)
void reader_ref(Reader *rd);
RFID_STATUS fail(Reader *rd, RFID_STATUS code, const char *fmt, ...);
int64_t now_ms(void);
void utc_now(SystemTime *t);
void signal_event(Reader *rd, int type);
void queue_event(Reader *rd, const QueuedEvent *ev);
const char *error_text(RFID_STATUS code);
TagReport *tagbuf_new(void);
int tagbuf_owned(const void *p);
void tagbuf_free(void *p);
void report_push(Reader *rd, TagReport *r);
void debug_info(Reader *rd, const char *fmt, ...);
void tagbuf_reset(TagReport *r);
LocationInfoNative *tagbuf_location(TagReport *r);
AccessOperationResultNative *tagbuf_result(TagReport *r);
TagZoneInfoNative *tagbuf_zone(TagReport *r);
void purge_tag_reports(Reader *rd);
void survey_push(Reader *rd, const FrequencyReport *f);
void report_stationary(Reader *rd);

/* config.c */
void config_defaults(Reader *rd);
void caps_build(Reader *rd);
int antenna_ok(Reader *rd, uint16_t a);
double tx_power_dbm(Reader *rd, const AntennaRf *rf);
int rx_threshold_dbm(Reader *rd, const AntennaRf *rf);
int hop_channel_count(void);
unsigned duty_percent(Reader *rd);
void heat_update(Reader *rd, int transmitting);
int32_t hop_frequency(int i);
void copy_prefilter(PreFilterCopy *dst, const TagFilter *src);

/* tags.c */
void tags_create(Reader *rd);
int tag_visible(Reader *rd, SimTag *t, int antenna, const AntennaRf *rf, int *rssi);
int pattern_matches(SimTag *t, const Pattern *p);
void copy_pattern(Pattern *dst, const TagPatternNative *src);
void copy_post_filter(PostFilterCopy *dst, const PostFilterNative *src);
int post_filter_passes(SimTag *t, const PostFilterCopy *f, int rssi);
void apply_prefilters(Reader *rd, const PreFilterCopy *filters, int n, int antenna, int64_t now);
int singulation_admits(SimTag *t, const Singulation *s, int64_t now);
void singulated(SimTag *t, const Singulation *s, int64_t now);
int bank_size(SimTag *t, int bank);
uint8_t *bank_ptr(SimTag *t, int bank);
uint32_t tag_password(SimTag *t, int which);
void tag_update_crc(SimTag *t);
unsigned epc_len(SimTag *t);
SimTag *find_tag_by_id(Reader *rd, const uint8_t *id, unsigned len);
void fill_report(Reader *rd, TagReport *r, SimTag *t, int antenna, int rssi, int channel, int64_t now);

/* access.c */
int access_execute(Reader *rd, SimTag *t, const AccessOp *op, TagReport *out);
RFID_STATUS status_to_result(int status);
RFID_STATUS access_op_from_custom(Reader *rd, AccessOp *dst, const OpCodeParams *src);
RFID_STATUS busy_code(Reader *rd);
int accessible_on(Reader *rd, SimTag *t, const uint16_t *ant, int nant, int *antenna, int *rssi);

/* operations.c */
RFID_STATUS start_operation(Reader *rd, OpParams *p);
void stop_any_operation(Reader *rd);
void wait_idle(Reader *rd);
int resolve_antennas(Reader *rd, const AntennaList *al, uint16_t *out, RFID_STATUS *err);
RFID_STATUS copy_trigger(Reader *rd, OpParams *p, const TriggerInfoNative *t);
void gpi_changed(Reader *rd, int port, int level);

#endif

/*
 * Declares only enums, with no methods or state: serial line settings, tag filter and memory-bank
 * choices, per-command length values, three differently numbered event-type lists, status and
 * result codes, and the tag report field bits. Members without an explicit value count up by one
 * from the member before, so inserting or reordering one shifts every later value in that enum.
 * The System import supplies FlagsAttribute, which TAG_FIELD uses.
 */
using System;

namespace Zebra.NGE.API
{
    /// <summary>
    /// Implicit values run from None = 0 to Space = 4, so a Parity field that is never set reads as
    /// None.
    /// </summary>
    public enum Parity
    {
        None,
        Odd,
        Even,
        Mark,
        Space
    }

    /// <summary>
    /// None is 0 and OnePointFive is 3, so an unset StopBits value is None, not One; one stop bit
    /// has to be assigned explicitly.
    /// </summary>
    public enum StopBits
    {
        None,
        One,
        Two,
        OnePointFive
    }

    /// <summary>
    /// Implicit values are A_AND_B = 0, NOTA_AND_B = 1, NOTA_AND_NOTB = 2, A_AND_NOTB = 3 and A =
    /// 4; appending after A is the only change that keeps these numbers.
    /// </summary>
    public enum MATCH_PATTERN
    {
        A_AND_B,
        NOTA_AND_B,
        NOTA_AND_NOTB,
        A_AND_NOTB,
        A,
    }

    /// <summary>
    /// Implicit values are RESERVED = 0, EPC = 1, TID = 2 and USER = 3; casting any other number to
    /// MEMORY_BANK does not throw but yields an unnamed value.
    /// </summary>
    public enum MEMORY_BANK
    {
        MEMORY_BANK_RESERVED,
        MEMORY_BANK_EPC,
        MEMORY_BANK_TID,
        MEMORY_BANK_USER,
    }

    /// <summary>
    /// Values are pinned to 0 through 3 explicitly, so reordering the members does not change their
    /// numbers.
    /// </summary>
    public enum MATCH_RANGE
    {
        WITHIN_RANGE = 0,
        OUTSIDE_RANGE = 1,
        GREATER_THAN_LOWER_LIMIT = 2,
        LOWER_THAN_UPPER_LIMIT =  3
    }

    /// <summary>
    /// Each member holds a length, and most members share the value 0 or 2, which C# allows.
    /// Because of the duplicates, mapping a number back to a name is ambiguous: ToString of 2
    /// returns one of the several members equal to 2, and Enum.IsDefined only says that some member
    /// has the value.
    /// </summary>
    public enum BIN_CMD_TYPES_LENGTH
    {
        /// <summary>
        /// BIN_CMD_GET_LENGTH and BIN_CMD_GET_NVM_LENGTH compare equal, so a switch on this enum
        /// cannot give them separate case labels; the compiler rejects duplicate case values.
        /// </summary>
        BIN_CMD_GET_LENGTH = 2,
        BIN_CMD_GET_NVM_LENGTH = 2,
        BIN_CMD_PAUSE_C1G2_OPS_LENGTH = 0,
        BIN_CMD_RESUME_C1G2_OPS_LENGTH = 0,
        BIN_CMD_STOP_C1G2_OPS_LENGTH = 0,
        BIN_CMD_START_C1G2_OPS_LENGTH = 0,

        BIN_CMD_GET_DB_LENGTH = 2,
        BIN_CMD_RESET_DB_LENGTH = 0,
        BIN_CMD_GET_LOG_LENGTH = 0,
        BIN_CMD_RESET_LOG_LENGTH = 0,
        BIN_CMD_GET_ERR_LENGTH = 0,
        BIN_CMD_GET_FINAL_REPORT_LENGTH = 2,

        BIN_CMD_FW_LOAD_BEGIN_LENGTH = 0,
        BIN_CMD_FW_LOAD_END_LENGTH = 0,

        BIN_CMD_NXP_EAS_ALARM_LENGTH = 0,

        BIN_CMD_PARAM_CFG_SAVE_LENGTH = 2,
        /// <summary>
        /// This is the only member whose value is 1.
        /// </summary>
        BIN_CMD_PARAM_CFG_LOAD_LENGTH = 1,
        BIN_CMD_SLEEP_LENGTH = 0,
        BIN_CMD_SWITCH_TO_CLI_LENGTH = 0,

        BIN_CMD_TXPATT_LENGTH = 2,
        BIN_CMD_FAKE_TAGS_LENGTH = 2,
        BIN_CMD_GET_SA_LENGTH = 2,
    }


    /// <summary>
    /// Numbered 0 to 18 with no gaps. The same event names appear in STATUS_EVENT_TYPE and
    /// NGE_EVENT_TYPE with other numbers, so converting between these enums has to go by name. A
    /// plain cast keeps the number and lands on a different event: RFID_EVENT_TYPE.ANTENNA_EVENT
    /// (3) cast to STATUS_EVENT_TYPE gives INVENTORY_START_EVENT (3).
    /// </summary>
    public enum RFID_EVENT_TYPE
    {
        GPI_EVENT = 0,
        TAG_READ_EVENT = 1,
        BUFFER_FULL_WARNING_EVENT = 2,
        ANTENNA_EVENT = 3,
        INVENTORY_START_EVENT = 4,
        INVENTORY_STOP_EVENT = 5,
        ACCESS_START_EVENT = 6,
        ACCESS_STOP_EVENT = 7,
        DISCONNECTION_EVENT = 8,
        BUFFER_FULL_EVENT = 9,
        NXP_EAS_ALARM_EVENT = 10,
        READER_EXCEPTION_EVENT = 11,
        HANDHELD_TRIGGER_EVENT = 12,
        DEBUG_INFO_EVENT = 13,
        TEMPERATURE_ALARM_EVENT = 14,
        RF_SURVEY_DATA_READ_EVENT = 15,
        RF_SURVEY_START_EVENT = 16,
        RF_SURVEY_STOP_EVENT = 17,
        /// <summary>
        /// AUTONOMOUS_EVENT has no counterpart in STATUS_EVENT_TYPE or NGE_EVENT_TYPE.
        /// </summary>
        AUTONOMOUS_EVENT = 18,
    }

    /// <summary>
    /// There is no TAG_READ_EVENT here, so from BUFFER_FULL_WARNING_EVENT through
    /// TEMPERATURE_ALARM_EVENT each value is one less than the same name in RFID_EVENT_TYPE; for
    /// example, ANTENNA_EVENT is 2 here and 3 there. GPI_EVENT is 0 in both.
    /// </summary>
    public enum STATUS_EVENT_TYPE
    {
        GPI_EVENT = 0,
        BUFFER_FULL_WARNING_EVENT = 1,
        ANTENNA_EVENT = 2,
        INVENTORY_START_EVENT = 3,
        INVENTORY_STOP_EVENT = 4,
        ACCESS_START_EVENT = 5,
        ACCESS_STOP_EVENT = 6,
        DISCONNECTION_EVENT = 7,
        BUFFER_FULL_EVENT = 8,
        NXP_EAS_ALARM_EVENT = 9,
        READER_EXCEPTION_EVENT = 10,
        HANDHELD_TRIGGER_EVENT = 11,
        DEBUG_INFO_EVENT = 12,
        TEMPERATURE_ALARM_EVENT = 13,
        /// <summary>
        /// The survey members are spelled RFSURVEY here but RF_SURVEY in the other two event enums,
        /// so Enum.Parse with the other enum's name throws for them; there is also no data-read
        /// member.
        /// </summary>
        RFSURVEY_START_EVENT = 14,
        RFSURVEY_STOP_EVENT = 15
    }

    /// <summary>
    /// This response will provide the NGE_STOP event type
    /// NGE_START_EVNT_GPI_TRIGGERED - Trigger went low
    /// NGE_START_EVNT_HOST_SENT_STPOP_CMD - Stop command on /NGE_stop()
    /// NGE_START_EVNT_MAX_TAG_COUNT - When NGE_TC_ENABLE was on and count was reached
    /// NGE_START_EVNT_MAX_ROUNDS - When NGE_OLIO_ENABLE was on and count was reached
    /// NGE_START_EVNT_INV_TIMEOUT - When NGE_DWELL_TIME_ENABLE was on and count was reached
    /// NGE_START_EVNT_RADIO_ERROR - Need to know the radio error
    /// </summary>
    public enum INV_STOP_TYPE
    {
        /// <summary>
        /// Each value is a single bit from 1 to 32, so several end reasons fit in one int: host
        /// request plus tag count is 1 | 8 = 9. The enum has no FlagsAttribute, so ToString of such
        /// a combined value prints 9 rather than member names. Where values are combined, a test
        /// for one reason must mask, as in (v &amp; 8) != 0, rather than compare with ==.
        /// </summary>
        START_ENDED_HOST_REQ = 1,
        START_ENDED_OLIO_LOOP_COUNT = 2,
        START_ENDED_DWELL_TIME = 4,
        START_ENDED_TAG_COUNT = 8,
        START_ENDED_GPIO = 16,
        START_ENDED_ERROR = 32,
    }

    /// <summary>
    /// AMBIENT is pinned to 0 and PA follows as 1, so an uninitialised TEMPERATURE_SOURCE reads as
    /// AMBIENT.
    /// </summary>
    public enum TEMPERATURE_SOURCE
    {
        /// <summary>
        /// Temperature reported is for Ambient (External) temperature
        /// </summary>
        AMBIENT = 0,

        /// <summary>
        /// Temperature reported is the PowerAmplifier (Internal) Temperature
        /// </summary>
        PA
    }

    /// <summary>
    /// Values are explicit and sparse: 0x00, 0x03, 0x04, 0x0B and 0x0F. A byte such as 0x01 cast to
    /// this enum yields an unnamed value for which Enum.IsDefined returns false, so a switch over
    /// these members needs a default branch to catch it.
    /// </summary>
    public enum TAG_ERROR_CODE
    {
        /// <summary>
        /// ACCESS_OPERATION_STATUS in rfid.api starts at this member and counts up from it, so
        /// changing 0x00 here renumbers that whole enum; ACCESS_NO_RESPONSE_FROM_TAG, for example,
        /// would move away from 3.
        /// </summary>
        TAG_ERROR_CODE_OTHER_ERROR = 0x00,
        TAG_ERROR_CODE_MEMORY_OVERRUN = 0x03,
        TAG_ERROR_CODE_MEMORY_LOCKED = 0x04,
        TAG_ERROR_CODE_INSUFFICIENT_POWER = 0x0B,
        TAG_ERROR_CODE_NO_SPECIFIC_ERROR = 0x0F,
    }

    /// <summary>
    /// The first block counts up implicitly from SUCCESS = 0 to FORMAT_PAYLOAD_TO_PARAM_FAILURE =
    /// 33. After that the members use explicit values 0xED to 0xFF and finally 0x100. Inserting a
    /// member inside the first block shifts every later implicit value up to 33 but leaves the
    /// explicit values alone.
    /// </summary>
    public enum NGE_API_STATUS
    {
        NGE_API_STATUS_SUCCESS = 0,
        NGE_API_ERROR,
        NGE_API_ERROR_CONNECTION_FAILURE,
        NGE_API_ERROR_DISCONNECTION_FAILURE,
        NGE_API_ERROR_ALREADY_CONNECTED,
        NGE_API_ERROR_ALREADY_DISCONNECTED,
        NGE_API_ERROR_RADIO_BUSY,
        NGE_API_ERROR_RADIO_FAILURE,
        NGE_API_ERROR_RADIO_NOT_PRESENT,
        NGE_API_ERROR_INVALID_PARAMETER,
        NGE_API_ERROR_RECEIVE_OVERFLOW,
        NGE_API_ERROR_RECEIVE_FAILURE,
        NGE_API_ERROR_RECEIVE_TIMEOUT,
        NGE_API_ERROR_GET_ERROR,
        NGE_API_ERROR_NO_ACK,
        NGE_API_ERROR_RECEIVE_ACK_ERROR,
        NGE_API_ERROR_CRC_ERROR,
        NGE_API_ERROR_UNEXPECTED_PACKET,
        NGE_API_ERROR_ABORT_FROM_CALL_BACK,
        NGE_API_ERROR_UNSUPPORTED_ACCESS,
        NGE_API_ERROR_UNSUPPORTED_PARAMID,
        NGE_API_ERROR_RX_THREAD_LOCKED,
        NGE_API_ERROR_CB_FCN_NOT_SET,
        NGE_API_ERROR_CANNOT_OPEN_FILE,
        NGE_API_ERROR_SER_PORT_ERROR,
        NGE_API_ERROR_SER_ACK_NO_MATCH_CMD,
        NGE_API_WARNING_OUT_OF_SYNC,
        NGE_API_PACKET_LENGTH_TOO_LONG,
        NGE_API_ERROR_RECEIVE_TIMEOUT_AFTER_1ST_BYTE,
        NGE_API_ERROR_SET_LENGTH_TOO_LONG,
        NGE_API_ENABLE_PACKET_LOGGING_ERROR,
        NGE_API_ERROR_TRANSMIT_FAILURE,
        NGE_API_ERROR_FORMAT_PARAM_TO_PAYLOAD_FAILURE,
        NGE_API_ERROR_FORMAT_PAYLOAD_TO_PARAM_FAILURE,
        /// <summary>
        /// 0xEE is followed directly by 0xF1, so 0xEF and 0xF0 have no member and casting either
        /// yields an unnamed status.
        /// </summary>
        BIN_CMD_DB_UPDATE_POLL_MODE_ACK = 0xeD,
        BIN_CMD_WARNING_DB_UPDATE_STOPPED_EARLY = 0xEE,
        /// <summary>
        /// From 0xF1 to 0xFF every value has a member, and every one of them fits in a single byte.
        /// </summary>
        NGE_RADIO_ERROR_CMD_NOT_ONGOING = 0xF1,
        NGE_RADIO_ERROR_NOT_PAUSED = 0xF2,
        NGE_RADIO_ERROR_RECOVERY_MODE = 0xF3,
        NGE_RADIO_ERROR_GENERAL = 0xF4,
        NGE_RADIO_ERROR_CMD_ONGOING = 0xF5,
        NGE_RADIO_ERROR_CANNOT_GET_VALUE = 0xF6,
        NGE_RADIO_ERROR_ACCESS_TYPE_NOT_SUPPORTED = 0xF7,
        NGE_RADIO_ERROR_ILLEGAL_SET_VALUE = 0xF8,
        NGE_RADIO_ERROR_ILLEGAL_SET_PARAM = 0xF9,
        NGE_RADIO_ERROR_WRONG_PROT_REV = 0xFA,
        NGE_RADIO_ERROR_UNKNOWN_PKT_TYPE = 0xFB,
        NGE_RADIO_ERROR_TYPE_LENGTH_MISMATCH = 0xFC,
        NGE_RADIO_ERROR_BAD_CRC = 0xFD,
        NGE_RADIO_ERROR_BAD_PKT_LENGTH = 0xFE,
        NGE_RADIO_ERROR_PKT_TOO_SHORT = 0xFF,
        /// <summary>
        /// 0x100 is 256, the only value here that does not fit in a byte; an unchecked cast to byte
        /// wraps it to 0, the same number as NGE_API_STATUS_SUCCESS.
        /// </summary>
        NGE_BAUDRATE_UNSUPPORTED = 0x100,
    };

    /// <summary>
    /// Values are explicit and grouped by hundreds: 0 to 12, then the 100s, 200s, 300s, 400s, 500s,
    /// 600s and 700s, with each hundred holding related names. The groups have gaps, for example
    /// 408 to 419, 509 and 600.
    /// </summary>
    public enum NGEAPIResults
    {
        RFID_API_SUCCESS = 0,
        RFID_API_COMMAND_TIMEOUT = 1,
        RFID_API_PARAM_ERROR = 2,
        RFID_API_PARAM_OUT_OF_RANGE = 3,
        RFID_API_CANNOT_ALLOC_MEM = 4,
        RFID_API_UNKNOWN_ERROR = 5,
        RFID_API_INVALID_HANDLE = 6,
        RFID_API_BUFFER_TOO_SMALL = 7,
        RFID_READER_FUNCTION_UNSUPPORTED = 8,
        RFID_RECONNECT_FAILED = 9,
        RFID_API_DATA_NOT_INITIALISED = 10,
        RFID_API_ZONE_ID_ALREADY_EXITS = 11,
        RFID_API_ZONE_ID_NOT_FOUND = 12,

        RFID_COMM_OPEN_ERROR = 100,
        RFID_COMM_CONNECTION_ALREADY_EXISTS = 101,
        RFID_COMM_RESOLVE_ERROR = 102,
        RFID_COMM_SEND_ERROR = 103,
        RFID_COMM_RECV_ERROR = 104,
        RFID_COMM_NO_CONNECTION = 105,
        RFID_INVALID_SOCKET = 106,
        RFID_READER_REGION_NOT_CONFIGURED = 107,
        RFID_READER_REINITIALIZING = 108,
        RFID_SECURE_CONNECTION_ERROR = 109,
        RFID_ROOT_SECURITY_CERTIFICATE_ERROR = 110,
        RFID_HOST_SECURITY_CERTIFICATE_ERROR = 111,
        RFID_HOST_SECURITY_KEY_ERROR = 112,

        RFID_CONFIG_GET_FAILED = 200,
        RFID_CONFIG_SET_FAILED = 201,

        RFID_CAP_NOT_SUPPORTED = 300,
        RFID_CAP_GET_FAILED = 301,

        RFID_FILTER_NO_FILTER = 400,
        RFID_FILTER_INVALID_INDEX = 401,
        RFID_FILTER_MAX_FILTERS_EXCEEDED = 402,
        RFID_NO_READ_TAGS = 403,
        RFID_NO_REPORTED_EVENTS = 404,
        RFID_INVENTORY_MAX_TAGS_EXCEEDED = 405,
        RFID_INVENTORY_IN_PROGRESS = 406,
        RFID_NO_INVENTORY_IN_PROGRESS = 407,
        /// <summary>
        /// The locating and EAS scan members skip ahead to 420 through 423, so 408 to 419 have no
        /// member.
        /// </summary>
        RFID_TAG_LOCATING_IN_PROGRESS = 420,
        RFID_NO_TAG_LOCATING_IN_PROGRESS = 421,
        RFID_NXP_EAS_SCAN_IN_PROGRESS = 422,
        RFID_NO_NXP_EAS_SCAN_IN_PROGRESS = 423,

        RFID_ACCESS_IN_PROGRESS = 500,
        RFID_NO_ACCESS_IN_PROGRESS = 501,
        RFID_ACCESS_TAG_READ_FAILED = 502,
        RFID_ACCESS_TAG_WRITE_FAILED = 503,
        RFID_ACCESS_TAG_LOCK_FAILED = 504,
        RFID_ACCESS_TAG_KILL_FAILED = 505,
        RFID_ACCESS_TAG_BLOCK_ERASE_FAILED = 506,
        RFID_ACCESS_TAG_BLOCK_WRITE_FAILED = 507,
        RFID_ACCESS_TAG_NOT_FOUND = 508,
        RFID_ACCESS_SEQUENCE_NOT_INITIALIZED = 510,
        RFID_ACCESS_SEQUENCE_EMPTY = 511,
        RFID_ACCESS_SEQUENCE_IN_USE = 512,
        RFID_ACCESS_SEQUENCE_MAX_OP_EXCEEDED = 513,
        RFID_ACCESS_TAG_RECOMMISSION_FAILED = 514,
        RFID_ACCESS_TAG_BLOCK_PERMALOCK_FAILED = 515,
        RFID_ACCESS_NXP_TAG_SET_EAS_FAILED = 516,
        RFID_ACCESS_NXP_TAG_READ_PROTECT_FAILED = 517,
        RFID_ACCESS_FUJITSU_CHANGE_WORDLOCK_FAILED = 518,
        RFID_ACCESS_FUJITSU_CHANGE_BLOCKLOCK_FAILED = 519,
        RFID_ACCESS_FUJITSU_READ_BLOCKLOCK_FAILED = 520,
        RFID_ACCESS_FUJITSU_BURST_WRITE_FAILED = 521,
        RFID_ACCESS_FUJITSU_BURST_ERASE_FAILED = 522,
        RFID_ACCESS_FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD_FAILED = 523,
        RFID_ACCESS_FUJITSU_AREA_READLOCK_FAILED = 524,
        RFID_ACCESS_FUJITSU_AREA_WRITELOCK_FAILED = 525,
        RFID_ACCESS_FUJITSU_AREA_WRITELOCK_WOPASSWORD_FAILED = 526,
        RFID_ACCESS_NXP_CHANGE_CONFIG_FAILED = 527,
        RFID_ACCESS_IMPINJ_QT_READ_FAILED = 528,
        RFID_ACCESS_IMPINJ_QT_WRITE_FAILED = 529,

        /// <summary>
        /// This block begins at 601; 600 itself has no member.
        /// </summary>
        RFID_RM_INVALID_USERNAME_PASSWORD = 601,
        RFID_RM_NO_UPDATION_IN_PROGRESS = 602,
        RFID_RM_UPDATION_IN_PROGRESS = 603,
        RFID_RM_COMMAND_FAILED = 604,

        RFID_INVALID_ERROR_CODE = 700,
        RFID_RFSURVEY_IN_PROGRESS = 701,
        RFID_NO_RFSURVEY_IN_PROGRESS = 702,
        RFID_NO_COM_PORT_AVAILABLE = 703,
        RFID_GPIO_PORT_DISABLED = 704,
    }

    /// <summary>
    /// Values run 0 to 3 in the order shown, so an uninitialised PORT_STATE variable is
    /// GPI_PORT_STATE_LOW; PORT_STATE_NOCHANGE is reached only by assigning it.
    /// </summary>
    public enum PORT_STATE
    {
        GPI_PORT_STATE_LOW,
        GPI_PORT_STATE_HIGH,
        GPI_PORT_STATE_UNKNOWN,
        PORT_STATE_NOCHANGE, // default of a PortInfo not yet given a state
    }

    /// <summary>
    /// Implicit values are 0 to 2, in the order shown.
    /// </summary>
    public enum DISCONNECTION_EVENT_TYPE
    {
        READER_INITIATED_DISCONNECTION, 
        READER_EXCEPTION,
        CONNECTION_LOST 
    }

    /// <summary>
    /// NO_EVENT_SET takes 0, so a default or cleared value of this type reads as no event, and the
    /// real events run from 1 to 19. Unlike RFID_EVENT_TYPE, BUFFER_FULL_EVENT comes straight after
    /// BUFFER_FULL_WARNING_EVENT, and STATUS_EVENT (16) exists only in this enum.
    /// </summary>
    public enum NGE_EVENT_TYPE
    {
        NO_EVENT_SET = 0,
        GPI_EVENT = 1,
        TAG_READ_EVENT = 2,
        BUFFER_FULL_WARNING_EVENT = 3,
        BUFFER_FULL_EVENT = 4,
        ANTENNA_EVENT = 5,
        INVENTORY_START_EVENT = 6,
        INVENTORY_STOP_EVENT = 7,
        ACCESS_START_EVENT = 8,
        ACCESS_STOP_EVENT = 9,
        DISCONNECTION_EVENT = 10,
        NXP_EAS_ALARM_EVENT = 11,
        DEBUG_INFO_EVENT = 12,
        READER_EXCEPTION_EVENT = 13,
        HANDHELD_TRIGGER_EVENT = 14,
        TEMPERATURE_ALARM_EVENT = 15,
        STATUS_EVENT = 16,
        RF_SURVEY_START_EVENT = 17,
        RF_SURVEY_STOP_EVENT =18,
        RF_SURVEY_DATA_READ_EVENT = 19
    }

    /// <summary>
    /// Implicit values run from None = 0 to RequestToSendXOnXOff = 3. 3 equals XOnXOff |
    /// RequestToSend (1 | 2), but with no FlagsAttribute ToString of 3 prints the single member
    /// name.
    /// </summary>
    public enum Handshake
    {
        None,
        XOnXOff,
        RequestToSend,
        RequestToSendXOnXOff
    }

    /// <summary>
    /// Values are grouped by the digit above the low byte: 0x1xx radio, 0x2xx state machine, 0x3xx
    /// parameter configuration, 0x4xx API and tag access, and 0x5xx adapter. Each group ends in a
    /// _MAX member one past its last real member. For example, STATE_MACHINE_ERROR_MAX = 0x205
    /// follows DATA_POP_FAILURE = 0x204, so the group tests as value &gt;= 0x200 &amp;&amp; value
    /// &lt; 0x205.
    /// </summary>
    public enum RADIO_STATUS
    {
        RADIO_STATUS_SUCCESS = 0x0,
        RADIO_STATUS_ERROR = 0x100,
        RADIO_STATUS_ERROR_MAX = 0x101,
        STATE_MACHINE_COMMAND_ERROR = 0x200,
        STATE_MACHINE_COMMAND_TIMEOUT = 0x201,
        STATE_MACHINE_NOTHING_TODO = 0x202,
        STATE_MACHINE_DATA_PUSH_FAILURE = 0x203,
        STATE_MACHINE_DATA_POP_FAILURE = 0x204,
        STATE_MACHINE_ERROR_MAX = 0x205,
        PARAMETER_CONFIG_ERROR = 0x300,
        REGION_NOT_SET_ERROR = 0x301,
        SAVECONFIG_FAILED = 0x302,
        CHANNEL_SET_INVALIDATE = 0x303,
        PARAMETER_CONFIG_ERROR_MAX = 0x304,
        NGE_API_RADIO_ERROR = 0x400,
        NGE_API_ERROR_SEL_FILTER_LIMIT = 0x401,
        NGE_API_ERROR_QUERY_PARAM_LIMIT = 0x402,
        NGE_API_ERROR_LINK_PROFILE_PARM_LIMIT = 0x403,
        NGE_API_ERROR_GET_PARAM = 0x404,
        NGE_API_ERROR_SET_ACCESSSPEC = 0x405,
        NGE_API_PARAM_ERROR = 0x406,
        NGE_API_Q_ERROR = 0x407,
        NGE_API_ACCESS_TYPE_UNSUPPORTED = 0x408,
        NGE_API_TAG_ACCESS_COMPLETE = 0x409,
        NO_RADIO_OPERATION = 0x40A,
        NGE_API_PAUSE_ERROR = 0x40B,
        NGE_API_RESUME_ERROR = 0x40C,
        RADIO_RESPONSE_TIMEOUT = 0x40D,
        RADIO_OP_NOT_INPROGRESS = 0x40E,
        ACCESSSEQ_MAX_ERROR = 0x40F,
        ACCESSSEQ_NOEXEC_ERROR = 0x410,
        EMPTY_ACCESSSEQ_ERROR = 0x411,
        SET_ACCESSSEQ_ERROR = 0x412,
        TAG_ACCESS_UNDEFINED_ERROR = 0x413,
        TAG_ACCESS_MEMORY_OVERRUN_ERROR = 0x414,
        TAG_ACCESS_MEMORY_LOCKED_ERROR = 0x415,
        TAG_ACCESS_INSUFFICIENT_ERROR = 0x416,
        TAG_ACCESS_NO_RESPONSE_ERROR = 0x417,
        TAG_ACCESS_CRC_ERROR = 0x418,
        TAG_ACCESS_READLENGTH_ERROR = 0x419,
        TAG_ACCESS_NOMATCHING_ERROR = 0x41A,
        TAG_ACCESS_PASSWORD_ERROR = 0x41B,
        TAG_ACCESS_BARKER_ERROR = 0x41C,
        TAG_ACCESS_LENGTH_BIT_PARITY_ERROR = 0x41D,
        TAG_ACCESS_RAGULATORY_TIMEOUT_ERROR = 0x41E,
        TAG_ACCESS_OLIO_TIMEOUT_ERROR = 0x41F,
        TAG_ACCESS_RADIO_DWELL_TIMEOUT_ERROR = 0x420,
        TAG_ACCESS_IO_STOP_ERROR = 0x421,
        TAG_ACCESS_STOP_REQUEST_ERROR = 0x422,
        TAG_ACCESS_UNKNOWN_CAUSE_ERROR = 0x423,
        TAG_ACCESS_IN_PROCESS = 0x424,
        TAG_ACCESS_FINAL_SUCCESS_STORED = 0x425,
        TAG_ACCESS_FINAL_SUCCESS_STORED_LENGTH = 0x426,
        TAG_ACCESS_FINAL_SUCCESS_SEND = 0x427,
        TAG_ACCESS_FINAL_SUCCESS_SEND_LENGTH = 0x428,
        TAG_ACCESS_FINAL_ERROR_STORED = 0x429,
        TAG_ACCESS_FINAL_ERROR_STORED_LENGTH = 0x42A,
        TAG_ACCESS_FINAL_ERROR_SEND = 0x42B,
        TAG_ACCESS_FINAL_ERROR_SEND_LENGTH = 0x42C,
        NGE_API_ERROR_MAX = 0x42D,
        /// <summary>
        /// NGE_START_IMMEDIATE and the other 0x48x members lie above NGE_API_ERROR_MAX (0x42D), so
        /// a range test such as value &lt; 0x42D counts them outside the 0x400 group.
        /// </summary>
        NGE_START_IMMEDIATE = 0x480,
        NGE_STOP_ACK_RCVD = 0x481,
        NGE_GETTAGS_STOP_ACK_RCVD = 0x482,
        ARRAY_TYPE_SERIALIZE_COMPLETE = 0x483,
        NGE_PACKET_PASS_THROUGH = 0x484,
        NGE_API_NO_TAG_REPORT = 0x485,
        NGE_INVENTORY_NOT_RUNNING = 0x486,
        NGE_NOT_POLLING_REPORT = 0x487,
        ADAPTER_STATUS_ERROR = 0x500,
        ADAPTER_NOT_FOUND = 0x501,
        ADAPTER_RADIO_BUSY = 0x502,
        ADAPTER_NO_RADIO_RELEASE = 0x503,
        ADAPTER_TRIGGER_WAIT = 0x504,
        ADAPTER_TRIGGER_IMMEDIATE = 0x505,
        ADAPTER_TRIGGER_GPI_STOPPED = 0x506,
        ADAPTER_TRIGGER_PERIODIC_RECYCLE = 0x507,
        ADAPTER_STATUS_ERROR_MAX = 0x508,
        /// <summary>
        /// MAX_STATUS_NUMBER (0x509) is one past ADAPTER_STATUS_ERROR_MAX and greater than every
        /// other member.
        /// </summary>
        MAX_STATUS_NUMBER = 0x509,
    }

    /// <summary>
    /// Every member except ALL_TAG_FIELDS is a distinct bit from 1 to 4096. ALL_TAG_FIELDS is 8191,
    /// the sum of all thirteen bits (2^13 - 1). Fields combine with |: ANTENNA_ID | PEAK_RSSI = 9,
    /// which the attribute makes ToString print as "ANTENNA_ID, PEAK_RSSI".
    /// </summary>
    [FlagsAttribute]
    public enum TAG_FIELD
    {
        ANTENNA_ID = 1,
        FIRST_SEEN_TIME_STAMP = 2,
        LAST_SEEN_TIME_STAMP = 4,
        PEAK_RSSI = 8,
        TAG_SEEN_COUNT = 16,
        PC = 32,
        XPC = 64,
        CRC = 128,
        CHANNEL_INDEX = 256,
        PHYSICAL_PORT = 512,
        ZONE_ID = 1024,
        ZONE_NAME = 2048,
        PHASE_INFO = 4096,
        /// <summary>
        /// A new bit such as 8192 also requires raising this value to 16383; otherwise
        /// ALL_TAG_FIELDS leaves the new field out.
        /// </summary>
        ALL_TAG_FIELDS = 8191,
    }
}

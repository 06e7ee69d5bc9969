/*
 * Public enums for reader operations and states, Gen2 session, select and truncate settings,
 * triggers, tag events, report fields, trace levels and serial baud rates, plus one internal
 * connection-state enum. Most rely on implicit numbering from 0, so member order is part of each
 * value. TAG_FIELD and TRACE_LEVEL are bit flags meant to be combined, and STATE_AWARE_ACTION
 * gives several names to one value.
 */
using System;

namespace rfid.api
{
    public enum ReaderOperation
    {
        SINGLE_ACCESS_OPERATION,
        INVENTORY_OPERATION,
        ACCESS_SEQUENCE_OPERATION,
        TAG_LOCATING_OPERATION,
        NXP_EAS_SCAN_OPERATION,
        RF_SURVEY_OPERATION,
        NXP_BRANDID_CHECK,
        PORTAL_INVENTORY_OPERATION
    };
    /// <summary>
    /// From INVENTORY onward each state has the same number as its ReaderOperation counterpart
    /// (TAG_LOCATING is 3 in both); ACCESS_OPERATION_IN_PROGRESS shares 2 with
    /// ACCESS_SEQUENCE_OPERATION, while IDLE shares 0 with SINGLE_ACCESS_OPERATION.
    /// </summary>
    public enum ReaderState
    {
        IDLE,
        INVENTORY_OPERATION_IN_PROGRESS,
        ACCESS_OPERATION_IN_PROGRESS,
        TAG_LOCATING_OPERATION_IN_PROGRESS,
        NXP_EAS_SCAN_OPERATION_IN_PROGRESS,
        RF_SURVEY_OPERATION_IN_PROGRESS,
        NXP_BRANDID_CHECK_IN_PROGRESS,
        PORTAL_INVENTORY_OPERATION_IN_PROGRESS
    };
    public enum ReaderType
    {
        RE,
        FX
    };

    public enum SECURE_MODE
    {
        HTTP,
        HTTPS
    };

    public enum SERVICE_ID
    {
        RM,
        LLRP_SERVER
    };

    public enum SESSION
    {
        SESSION_S0,
        SESSION_S1,
        SESSION_S2,
        SESSION_S3
    };

    public enum SL_FLAG
    {
        SL_FLAG_ASSERTED,
        SL_FLAG_DEASSERTED,
        SL_ALL
    };

    /// <summary>
    /// Values 0 to 3 in the same order as the adapter's EC1G2SpectralMaskIndicator, so the two line
    /// up value for value.
    /// </summary>
    public enum SPECTRAL_MASK_INDICATOR
    {
        SMI_UNKNOWN,
        SMI_SI,
        SMI_MI,
        SMI_DI
    };

    public enum START_TRIGGER_TYPE
    {
        START_TRIGGER_TYPE_IMMEDIATE,
        START_TRIGGER_TYPE_PERIODIC,
        START_TRIGGER_TYPE_GPI,
        START_TRIGGER_TYPE_HANDHELD
    };

    public enum STATE_AWARE_ACTION
    {
        /// <summary>
        /// Each value has two or more names, one in terms of inventoried flags A and B and one in
        /// terms of the SL flag, and value 3 has four; since aliases compare equal, Enum.ToString
        /// may return any of them, so compare values, not names.
        /// </summary>
        STATE_AWARE_ACTION_INV_A_NOT_INV_B = 0, STATE_AWARE_ACTION_ASRT_SL_NOT_DSRT_SL = 0,
        STATE_AWARE_ACTION_INV_A = 1, STATE_AWARE_ACTION_ASRT_SL = 1,
        STATE_AWARE_ACTION_NOT_INV_B = 2, STATE_AWARE_ACTION_NOT_DSRT_SL = 2,
        STATE_AWARE_ACTION_INV_A2BB2A = 3, STATE_AWARE_ACTION_INV_A2BB2A_NOT_INV_A = 3,STATE_AWARE_ACTION_NEG_SL = 3, STATE_AWARE_ACTION_NEG_SL_NOT_ASRT_SL = 3,
        STATE_AWARE_ACTION_INV_B_NOT_INV_A = 4, STATE_AWARE_ACTION_DSRT_SL_NOT_ASRT_SL = 4,
        STATE_AWARE_ACTION_INV_B = 5, STATE_AWARE_ACTION_DSRT_SL = 5,
        STATE_AWARE_ACTION_NOT_INV_A = 6, STATE_AWARE_ACTION_NOT_ASRT_SL = 6,
        STATE_AWARE_ACTION_NOT_INV_A2BB2A = 7, STATE_AWARE_ACTION_NOT_NEG_SL = 7
    };

    public enum STATE_UNAWARE_ACTION
    {
        STATE_UNAWARE_ACTION_SELECT_NOT_UNSELECT,
        STATE_UNAWARE_ACTION_SELECT,
        STATE_UNAWARE_ACTION_NOT_UNSELECT,
        STATE_UNAWARE_ACTION_UNSELECT,
        STATE_UNAWARE_ACTION_UNSELECT_NOT_SELECT,
        STATE_UNAWARE_ACTION_NOT_SELECT
    };


    public enum STOP_TRIGGER_TYPE
    {
        STOP_TRIGGER_TYPE_IMMEDIATE,
        STOP_TRIGGER_TYPE_DURATION,
        STOP_TRIGGER_TYPE_GPI_WITH_TIMEOUT,
        STOP_TRIGGER_TYPE_TAG_OBSERVATION_WITH_TIMEOUT,
        STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT,
        STOP_TRIGGER_TYPE_HANDHELD_WITH_TIMEOUT
    };

    public enum SUPPORTED_BAUDRATE
    {
        /// <summary>
        /// The leading underscore is needed because a C# identifier cannot start with a digit; each
        /// value equals its rate, so (int)SUPPORTED_BAUDRATE._230400 is 230400.
        /// </summary>
        _115200 = 115200,
        _230400 = 230400,
        _460800 = 460800,
        _921600 = 921600,
    };

    public enum TAG_EVENT
    {
        UNKNOWN_STATE,
        NEW_TAG_VISIBLE,
        TAG_NOT_VISIBLE,
        TAG_BACK_TO_VISIBILITY,
        TAG_MOVING,
        TAG_STATIONARY,
        NONE
    };

    public enum TAG_EVENT_REPORT_TRIGGER
    {
        NEVER, IMMEDIATE, MODERATED
    };

    [FlagsAttribute]
    public enum TAG_FIELD
    {
        /// <summary>
        /// Each field is a distinct power of two so fields combine with | and are tested with
        /// &amp;.
        /// </summary>
        ANTENNA_ID              = 1,
        FIRST_SEEN_TIME_STAMP   = 2,
        LAST_SEEN_TIME_STAMP    = 4,
        PEAK_RSSI               = 8,
        TAG_SEEN_COUNT          = 16,
        PC                      = 32,
        XPC                     = 64,        
        CRC                     = 128,
        CHANNEL_INDEX           = 256,
        PHYSICAL_PORT           = 512,
        ZONE_ID                 = 1024,
        ZONE_NAME               = 2048,
        PHASE_INFO              = 4096,
        /// <summary>
        /// The sum of all thirteen fields, 8191 (0x1FFF); a new field needs the next bit, 8192, and
        /// is left out of this value unless added here.
        /// </summary>
        ALL_TAG_FIELDS = ANTENNA_ID | FIRST_SEEN_TIME_STAMP | LAST_SEEN_TIME_STAMP | PEAK_RSSI | TAG_SEEN_COUNT 
                        | PC | XPC | CRC | CHANNEL_INDEX | PHYSICAL_PORT | ZONE_ID | ZONE_NAME |PHASE_INFO,
    };

    public enum TAG_MOVING_EVENT_REPORT
    {
        TAG_MOVING_EVENT_DISABLE, TAG_MOVING_EVENT_ENABLE
    };

    public enum TARGET
    {
        /// <summary>
        /// TARGET_SL is 0 and the inventoried-state targets S0 to S3 are 1 to 4, one above the
        /// matching SESSION values.
        /// </summary>
        TARGET_SL, TARGET_INVENTORIED_STATE_S0, TARGET_INVENTORIED_STATE_S1, TARGET_INVENTORIED_STATE_S2, TARGET_INVENTORIED_STATE_S3
    };
    public enum TEMPERATURE_SOURCE
    {
        AMBIENT, PA
    }
    [FlagsAttribute]
    public enum TRACE_LEVEL
    {
        /// <summary>
        /// OFF is 0 with no bits set, so HasFlag(TRACE_LEVEL_OFF) is true for every value; test it
        /// by equality instead. TRACE_LEVEL_ALL sets the five bits, 0x1F.
        /// </summary>
        TRACE_LEVEL_OFF      = 0x00,
        TRACE_LEVEL_FATAL    = 0x01,
        TRACE_LEVEL_ERROR    = 0x02,
        TRACE_LEVEL_WARNING  = 0x04,
        TRACE_LEVEL_INFO     = 0x08,
        TRACE_LEVEL_VERBOSE  = 0x10,
        TRACE_LEVEL_ALL = TRACE_LEVEL_FATAL | TRACE_LEVEL_ERROR | TRACE_LEVEL_WARNING | TRACE_LEVEL_INFO | TRACE_LEVEL_VERBOSE,
    }
    public enum TRUNCATE_ACTION
    {
        TRUNCATE_ACTION_UNSPECIFIED,TRUNCATE_ACTION_DO_NOT_TRUNCATE, TRUNCATE_ACTION_TRUNCATE
    };

    public enum USB_OPERATION_MODE
    {
        ACTIVE_SYNC, NETWORK
    };



    public enum WRITE_FIELD_CODE
    {
        WRITE_FIELD_TAGID, 
        WRITE_FIELD_KILLPASSWORD, 
        WRITE_FIELD_ACCESSPASSWORD
    };




    /// <summary>
    /// Implicitly numbered 0 to 4. It shares CONNECTION_IDLE 0 and CONNECTED 1 with the adapter's
    /// CONNECTION_STATE, but later members differ, so an int cast between the two past 1 pairs
    /// unrelated states.
    /// </summary>
    internal enum RfidConnectionState
    {
        CONNECTION_IDLE = 0,
        CONNECTED,
        READER_EXCEPTION,
        CONNECTION_LOST,
        READER_INITIATED_DISCONNECTION

    }
}

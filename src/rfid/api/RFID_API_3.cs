/*
 * Declares the internal value types whose field order, field sizes and marshalling attributes fix
 * the byte layouts exchanged with native code. They cover login and server settings,
 * secure-connection buffers, reader capabilities, statistics and system info, tag reports,
 * filters, triggers and tag-access parameters. Fields hold either inline data, such as fixed
 * character buffers and ByValArray slots, or IntPtr addresses of separately allocated memory,
 * often as a count-and-pointer pair, so copying a struct copies only those addresses. Reserved
 * fields are part of each size, so removing, resizing or reordering any field shifts every later
 * offset. Two explicit-layout structs overlay alternative timestamp views on the same bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace rfid.api
{
    /// <summary>
    /// CharSet.Auto sets the width of every ByValTStr buffer in this struct, and the platform
    /// chooses that width. Each buffer holds 260 characters inline, which is 520 bytes with
    /// two-byte characters, so the three text buffers take 1560 bytes before version.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct LOGIN_INFO
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string hostName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string userName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string password;
        public RFID_VERSION version;
        /// <summary>
        /// forceLogin is one byte and reserved1 adds exactly three more, so four bytes sit between
        /// version and the reserved pointers. Resizing either field moves the pointers.
        /// </summary>
        public byte forceLogin;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] reserved1;
        /// <summary>
        /// ByValArray embeds the array inline, so the managed array must hold exactly SizeConst
        /// elements when the struct is marshalled. Each IntPtr slot is four or eight bytes
        /// depending on process bitness, which changes the struct size.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public IntPtr[] reserved;
    }
    /// <summary>
    /// Without a StructLayout attribute a C# struct uses sequential layout, so padding follows
    /// field alignment. In a 64-bit process accessPassword fills bytes 0–3 and ChangeConfigWord
    /// bytes 4–5, then two padding bytes follow and the four pointers take bytes 8–39, for 40 bytes
    /// in all. In a 32-bit process the total is 24.
    /// </summary>
    internal struct NXP_CHANGE_CONFIG_PARAMS
    {
        public UInt32 accessPassword;
        public UInt16 ChangeConfigWord;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] reserved;
    }

    /// <summary>
    /// Two UInt16 fields and fifteen pointer fields: in a 64-bit process 4 bytes, 4 padding bytes
    /// and 120 pointer bytes make 128. In a 32-bit process 4 + 60 make 64, the same sizes as the
    /// sixteen-pointer RESERVED_ACCESS_OPERATION_RESULT. Separate fields instead of an array leave
    /// no managed reference, so the struct is blittable.
    /// </summary>
    internal struct NXP_CHANGE_CONFIG_WORD_RESULT
    {
        public UInt16 ChangeConfigWord;
        public UInt16 rsvd1;
        public IntPtr reserved2;
        public IntPtr reserved3;
        public IntPtr reserved4;
        public IntPtr reserved5;
        public IntPtr reserved6;
        public IntPtr reserved7;
        public IntPtr reserved8;
        public IntPtr reserved9;
        public IntPtr reserved10;
        public IntPtr reserved11;
        public IntPtr reserved12;
        public IntPtr reserved13;
        public IntPtr reserved14;
        public IntPtr reserved15;
        public IntPtr reserved16;
    }

    /// <summary>
    /// alarmcode is eight-byte aligned, so antennaID sits at offset 8. In a 64-bit process six
    /// padding bytes then bring the pointer array to offset 16.
    /// </summary>
    internal struct NXP_EAS_ALARM_DATA
    {
        public UInt64 alarmcode;
        public UInt16 antennaID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] reserved;
    }

    internal struct NXP_READ_PROTECT_PARAMS
    {
        public UInt32 accessPassword;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] reserved;
    }
    internal struct NXP_RESET_READ_PROTECT_PARAMS
    {
        public UInt32 accessPassword;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] reserved;
    }
    internal struct NXP_SET_EAS_PARAMS
    {
        public UInt32 accessPassword;
        /// <summary>
        /// EASState lands at offset 4, and in a 64-bit process three padding bytes follow so that
        /// the reserved pointers start at offset 8.
        /// </summary>
        public byte EASState;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] reserved;
    }
    internal struct OP_CODE_PARAMS
    {
        public ACCESS_OPERATION_CODE opCode;
        /// <summary>
        /// opParams holds only an address: copying OP_CODE_PARAMS does not copy the data behind it,
        /// and that memory must stay valid while native code uses it.
        /// </summary>
        public IntPtr opParams;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] reserved;
    }

    internal struct PERIODIC_TRIGGER
    {
        public UInt32 periodMilliseconds;
        /// <summary>
        /// startTime is an address rather than an embedded time value, so the time data lives in
        /// memory allocated and kept alive separately.
        /// </summary>
        public IntPtr startTime;
    }

    /// <summary>
    /// Made only of reserved slots: thirty-two pointer-size fields, 256 bytes in a 64-bit process
    /// and 128 in a 32-bit one, all embedded inline in READER_CAPS.
    /// </summary>
    internal struct PER_ANTENNA_RECEIVE_SENSITIVITY_RANGE
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public IntPtr[] reserved;
    }

    internal struct POST_FILTER
    {
        public STRUCT_INFO structInfo;
        /// <summary>
        /// The two pattern fields and the RSSI range field are plain addresses. The marshaller does
        /// not follow them, so the structures they point to are marshalled separately.
        /// </summary>
        public IntPtr lpTagPatternA;
        public IntPtr lpTagPatternB;
        public FILTER_MATCH_PATTERN matchPattern;
        public IntPtr lpRSSIRangeFilter;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
        public IntPtr[] reserved;
    }

    internal struct PRE_FILTER
    {
        public MEMORY_BANK memoryBank;
        /// <summary>
        /// Only the pattern's address is stored here. Its bytes must remain allocated and unmoved
        /// for as long as native code reads this filter.
        /// </summary>
        public IntPtr pTagPattern;
        public UInt16 tagPatternBitCount;
        public UInt16 bitOffset;
        public FILTER_ACTION filterAction;
        /// <summary>
        /// UnmanagedType.Struct embeds FITER_ACTION_PARAMS by value at this position, so its full
        /// size counts toward the offsets of truncateAction and reserved.
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public FITER_ACTION_PARAMS filterActionParams;
        public TRUNCATE_ACTION truncateAction;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public IntPtr[] reserved;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct PROFILE_LIST_PRIVATE
    {
        public UInt16 numProfiles;
        /// <summary>
        /// A single inline buffer of 5220 characters. activeProfileIndex therefore sits at an
        /// offset that depends on character width: with two-byte characters the buffer spans 10440
        /// bytes from offset 2, putting activeProfileIndex at 10442.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5220)]
        public string ProfileNamesList;
        public UInt16 activeProfileIndex;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] reserved;
    }
    /// <summary>
    /// Every field must match the native order. The two 260-character buffers make every later
    /// offset depend on the character width chosen by CharSet.Auto.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct READER_CAPS
    {
        [MarshalAs(UnmanagedType.Struct)]
        public STRUCT_INFO structInfo;
        [MarshalAs(UnmanagedType.Struct)]
        public ReaderIdentifier readerID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string firmWareVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string modelName;
        public UInt16 numAntennas;
        public UInt16 numGPIs;
        public UInt16 numGPOs;
        /// <summary>
        /// These capability fields are declared as byte, so each occupies one native byte. A C#
        /// bool would marshal as a four-byte value by default and shift every following field.
        /// </summary>
        public byte utcClockSupported;
        [MarshalAs(UnmanagedType.Struct)]
        public RECEIVE_SENSITIVITY_TABLE receiveSensitivtyTable;
        [MarshalAs(UnmanagedType.Struct)]
        public PER_ANTENNA_RECEIVE_SENSITIVITY_RANGE perAntennaReceiveSensitivtyRange;
        public byte blockEraseSupported;
        public byte blockWriteSupported;
        public byte stateAwareSingulationSupported;
        public byte recommissionSupported;
        public byte blockPermalockSupported;
        public byte writeUMISupported;
        public byte radioPowerControlSupported;
        public UInt16 maxNumOperationsInAccessSequence;
        public UInt16 maxNumPreFilters;
        [MarshalAs(UnmanagedType.Struct)]
        public RF_MODES rfModes;
        public UInt16 countryCode;
        public COMMUNICATION_STANDARD communicationStandard;
        [MarshalAs(UnmanagedType.Struct)]
        public TRANSMIT_POWER_LEVEL_TABLE transmitPowerLevelTable;
        public byte hoppingEnabled;
        [MarshalAs(UnmanagedType.Struct)]
        public FREQ_HOP_INFO freqHopInfo;
        [MarshalAs(UnmanagedType.Struct)]
        public FIXED_FREQ_INFO fixedFreqInfo;
        public byte tagEventReportingSupported;
        public byte rssiFilterSupported;
        public byte NXPCommandsSupported;
        public byte tagLocationingSupported;
        /// <summary>
        /// lpDutyCycleTable and lpVersions are plain addresses inside the capability block;
        /// marshalling READER_CAPS does not dereference them.
        /// </summary>
        public IntPtr lpDutyCycleTable;
        public byte FujitsuCommandsSupported;
        public byte ImpinjCommandsSupported;
        public IntPtr lpVersions;
        public byte PeriodicTagReportsSupported;
        public byte TagPhaseReportingSupported;
        public byte ZoneSuppported;
        public byte AntennaRFConfigSupported;
        public byte TagMovingStationarySupported;
        /// <summary>
        /// The reserved tail of 2 bytes, 3 UInt32 values and 24 pointers is part of the size native
        /// code expects, and each array must keep exactly its SizeConst length.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] reserved1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public UInt32[] reserved32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        public IntPtr[] lpReserved;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct READER_EXCEPTION_EVENT_DATA
    {
        public READER_EXCEPTION_EVENT_TYPE exceptionType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string exceptionInfo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] reserved;
    }
    /// <summary>
    /// Four consecutive 260-character buffers take 2080 bytes with two-byte characters, all before
    /// the reserved pointers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct READER_INFO
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string name;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string description;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string location;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string contact;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] reserved;
    }

    internal struct READER_MODULE_VERSIONS
    {
        /// <summary>
        /// numVersions is a count of entries reached through pVersionList. In a 64-bit process six
        /// padding bytes separate the two fields.
        /// </summary>
        public UInt16 numVersions;
        public IntPtr pVersionList;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] lpReserved;
    }

    /// <summary>
    /// Forty-eight named UInt32 counters plus 26 reserved UInt32 values give 74 four-byte fields,
    /// or 296 bytes. That is already a multiple of eight, so lpReserved starts at offset 296 with
    /// no padding, for 424 bytes in a 64-bit process and 360 in a 32-bit one.
    /// </summary>
    internal struct READER_STATS
    {
        public UInt32 identifiedSuccessCount;
        public UInt32 identifiedFailureCount;
        public UInt32 readSuccessCount;
        public UInt32 readFailureCount;
        public UInt32 writeSuccessCount;
        public UInt32 writeFailureCount;
        public UInt32 killSuccessCount;
        public UInt32 killFailureCount;
        public UInt32 lockSuccessCount;
        public UInt32 lockFailureCount;
        public UInt32 blockWriteSuccessCount;
        public UInt32 blockWriteFailureCount;
        public UInt32 blockEraseSuccessCount;
        public UInt32 blockEraseFailureCount;
        public UInt32 blockPermalockSuccessCount;
        public UInt32 blockPermalockFailureCount;
        public UInt32 nxpChangeEASSuccessCount;
        public UInt32 nxpChangeEASFailureCount;
        public UInt32 nxpEASAlarmSuccessCount;
        public UInt32 nxpEASAlarmFailureCount;
        public UInt32 nxpReadProtectSuccessCount;
        public UInt32 nxpReadProtectFailureCount;
        public UInt32 nxpResetReadProtectSuccessCount;
        public UInt32 nxpResetReadProtectFailureCount;
        public UInt32 nxpCalibrateSuccessCount;
        public UInt32 nxpCalibrateFailureCount;
        public UInt32 nxpChangeConfigSuccessCount;
        public UInt32 nxpChangeConfigFailureCount;
        public UInt32 fujitsuChangeWordLockSuccessCount;
        public UInt32 fujitsuChangeWordLockFailureCount;
        public UInt32 fujitsuChangeBlockLockSuccessCount;
        public UInt32 fujitsuChangeBlockLockFailureCount;
        public UInt32 fujitsuReadBlockLockSuccessCount;
        public UInt32 fujitsuReadBlockLockFailureCount;
        public UInt32 fujitsuChangeBlockOrAreaGroupPasswordSuccessCount;
        public UInt32 fujitsuChangeBlockOrAreaGroupPasswordFailureCount;
        public UInt32 fujitsuBurstWriteSuccessCount;
        public UInt32 fujitsuBurstWriteFailureCount;
        public UInt32 fujitsuBurstEraseSuccessCount;
        public UInt32 fujitsuBurstEraseFailureCount;
        public UInt32 fujitsuAreaReadLockSuccessCount;
        public UInt32 fujitsuAreaReadLockFailureCount;
        public UInt32 fujitsuAreaWriteLockSuccessCount;
        public UInt32 fujitsuAreaWriteLockFailureCount;
        public UInt32 fujitsuAreaWriteLockWOPasswordSuccessCount;
        public UInt32 fujitsuAreaWriteLockWOPasswordFailureCount;
        public UInt32 impinjQTSuccessCount;
        public UInt32 impinjQTFailureCount;
        /// <summary>
        /// reserved must hold exactly 26 elements to keep lpReserved at offset 296.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        public UInt32[] reserved;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public IntPtr[] lpReserved;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct READER_SYSTEM_INFO
    {
        /// <summary>
        /// structInfo comes first and takes eight bytes, so the five 260-character buffers start at
        /// offset 8.
        /// </summary>
        public STRUCT_INFO structInfo;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string radioFirmwareVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string fPGAVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string upTime;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string readerName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string readerLocation;
        public UInt32 ramAvailable;
        public UInt32 flashAvailable;
        public UInt32 ramUsed;
        public UInt32 ramTotal;
        public byte cpuUsageForUserProcesses;
        public byte cpuUsageForSystemProcesses;
        /// <summary>
        /// After the two CPU-usage bytes, two padding bytes bring reserved32 back to four-byte
        /// alignment.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public UInt32[] reserved32;
        /// <summary>
        /// serialNumber is an address, not inline text, so reading it means copying from that
        /// address separately.
        /// </summary>
        public IntPtr serialNumber;
        public POWER_SOURCE_TYPE powersourcetype;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] lpReserved;
    }
    internal struct READ_ACCESS_PARAMS
    {
        public MEMORY_BANK memoryBank;
        /// <summary>
        /// offset and length are unsigned 16-bit values, so neither can exceed 65535.
        /// </summary>
        public UInt16 offset;
        public UInt16 length;
        public UInt32 accessPassword;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] reserved;
    }
    /// <summary>
    /// A count-and-pointer pair: numValues says how many entries sit at the address, but the
    /// marshaller does not follow the pointer. The entries must be read from that address
    /// separately. RF_MODES and TRANSMIT_POWER_LEVEL_TABLE follow the same pattern.
    /// </summary>
    internal struct RECEIVE_SENSITIVITY_TABLE
    {
        public UInt16 numValues;
        public IntPtr pReceiveSensitivityValueList;
    }

    internal struct RECOMMISSION_ACCESS_PARAMS
    {
        public UInt32 killPassword;
        public RECOMMISSION_OPERATION_CODE opCode;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] reserved;
    }

    /// <summary>
    /// Same shape as NXP_CHANGE_CONFIG_WORD_RESULT, a UInt16 value, a UInt16 reserved field and
    /// fifteen pointers. Its size therefore matches the sixteen-pointer RESERVED_LOCATION_INFO: 128
    /// bytes in a 64-bit process, 64 in a 32-bit one.
    /// </summary>
    internal struct RELATIVE_DISTANCE_INFO
    {
        public UInt16 relativeDistance;
        public UInt16 reserved1;
        public IntPtr reserved2;
        public IntPtr reserved3;
        public IntPtr reserved4;
        public IntPtr reserved5;
        public IntPtr reserved6;
        public IntPtr reserved7;
        public IntPtr reserved8;
        public IntPtr reserved9;
        public IntPtr reserved10;
        public IntPtr reserved11;
        public IntPtr reserved12;
        public IntPtr reserved13;
        public IntPtr reserved14;
        public IntPtr reserved15;
        public IntPtr reserved16;
    }
    internal struct REPORT_TRIGGERS
    {
        public UInt32 Period;
    }
    internal struct RESERVED_ACCESS_OPERATION_RESULT
    {
        public IntPtr reserved1;
        public IntPtr reserved2;
        public IntPtr reserved3;
        public IntPtr reserved4;
        public IntPtr reserved5;
        public IntPtr reserved6;
        public IntPtr reserved7;
        public IntPtr reserved8;
        public IntPtr reserved9;
        public IntPtr reserved10;
        public IntPtr reserved11;
        public IntPtr reserved12;
        public IntPtr reserved13;
        public IntPtr reserved14;
        public IntPtr reserved15;
        public IntPtr reserved16;
    }
    internal struct RESERVED_LOCATION_INFO
    {
        public IntPtr reserved1;
        public IntPtr reserved2;
        public IntPtr reserved3;
        public IntPtr reserved4;
        public IntPtr reserved5;
        public IntPtr reserved6;
        public IntPtr reserved7;
        public IntPtr reserved8;
        public IntPtr reserved9;
        public IntPtr reserved10;
        public IntPtr reserved11;
        public IntPtr reserved12;
        public IntPtr reserved13;
        public IntPtr reserved14;
        public IntPtr reserved15;
        public IntPtr reserved16;
    }
    /// <summary>
    /// Explicit layout places upTime and utcTime both at offset 0, so they are two readings of the
    /// same bytes. Writing one overwrites the other, and the struct is as large as the larger of
    /// the two.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct RFSURVEY_SEEN_TIME
    {
        [FieldOffset(0)]
        public RFSURVEY_UP_TIME upTime;
        [FieldOffset(0)]
        public RFSURVEY_UTC_TIME utcTime;
    }
    internal struct RFSURVEY_STOP_TRIGGER
    {
        public STOP_TRIGGER_TYPE type;
        [MarshalAs(UnmanagedType.Struct)]
        public StopTriggerValue value;
    }

    internal struct RFSURVEY_UP_TIME
    {
        public UInt64 firstSeenTimeStamp;
    }
    internal struct RFSURVEY_UTC_TIME
    {
        public SYSTEMTIME firstSeenTimeStamp;
    }
    internal struct RF_MODES
    {
        public UInt16 numTables;
        public IntPtr pUHFTables;
    }
    internal struct RF_MODE_TABLE_ENTRY
    {
        public UInt32 modeIdentifer;
        public DIVIDE_RATIO divideRatio;
        public UInt32 bdrValue;
        public MODULATION modulation;
        public FORWARD_LINK_MODULATION forwardLinkModulationType;
        public UInt32 pieValue;
        public UInt32 minTariValue;
        public UInt32 maxTariValue;
        public UInt32 stepTariValue;
        public SPECTRAL_MASK_INDICATOR spectralMaskIndicator;
        public byte epcHAGTCConformance;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] reserved;
    }
    internal struct RF_SURVEY_DATA
    {
        [MarshalAs(UnmanagedType.Struct)]
        public STRUCT_INFO structInfo;
        [MarshalAs(UnmanagedType.Struct)]
        public RFSURVEY_SEEN_TIME seenTime;
        public UInt32 frequency;
        public UInt32 bandWidth;
        /// <summary>
        /// Both RSSI values are signed bytes, so they range from -128 to 127.
        /// </summary>
        public SByte averagePeakRSSI;
        public SByte peakRSSI;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] lpReserved;
    }
    internal struct RSSI_RANGE_FILTER
    {
        /// <summary>
        /// The limits are signed bytes, so each bound lies between -128 and 127.
        /// </summary>
        public SByte peakRSSILowerLimit;
        public SByte peakRSSIUpperLimit;
        public MATCH_RANGE matchRange;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] reserved;
    }
    /// <summary>
    /// Each buffer address is preceded by a UInt32 size field. Only addresses and sizes are
    /// marshalled, so the certificate, key, phrase and root-certificate buffers must stay allocated
    /// and unmoved while native code can read them.
    /// </summary>
    internal struct SEC_CONNECTION_INFO
    {
        public byte secureMode;
        public byte validatePeerCert;
        public UInt32 sizeCertBuff;
        public IntPtr clientCertBuff;
        public UInt32 sizeKeyBuff;
        public IntPtr clientKeyBuff;
        public UInt32 sizePhraseBuff;
        public IntPtr phraseBuff;
        public UInt32 sizeRootCertBuff;
        public IntPtr rootCertBuff;
        public UInt64 connStatus;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] lpReserved;
    }
    /// <summary>
    /// Two bytes followed by six pointers: in a 64-bit process six padding bytes precede the array.
    /// </summary>
    internal struct SEC_LLRP_CONFIG
    {
        public byte secureMode;
        public byte validatePeerCert;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public IntPtr[] reserved;
    }
    /// <summary>
    /// Like RFSURVEY_SEEN_TIME, upTime and utcTime overlap at offset 0 and share storage.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct SEEN_TIME
    {
        [FieldOffset(0)]
        public UP_TIME upTime;
        [FieldOffset(0)]
        public UTC_TIME utcTime;
    }
    internal struct SERVER_INFO
    {
        public uint timeout;
        public RFID_VERSION version;
        /// <summary>
        /// secConnInfo is an address, so the connection settings it refers to are marshalled and
        /// kept alive separately.
        /// </summary>
        public IntPtr secConnInfo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] reserved;
    }
    internal struct SINGULATION_CONTROL
    {
        public SESSION session;
        public UInt16 tagPopulation;
        /// <summary>
        /// Both fields are unsigned 16-bit, so the transit time tops out at 65535.
        /// </summary>
        public UInt16 tagTransitTimeMilliseconds;
        [MarshalAs(UnmanagedType.Struct)]
        public STATE_AWARE_SINGULATION_ACTION stateAwareSingulationAction;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] reserved;
    }
    internal struct START_TRIGGER
    {
        public START_TRIGGER_TYPE type;
        [MarshalAs(UnmanagedType.Struct)]
        public StartTriggerValue value;
    }
    internal struct STATE_AWARE_ACTION_PARAMS
    {
        public TARGET target;
        public STATE_AWARE_ACTION stateAwareAction;
    }
    internal struct STATE_AWARE_SINGULATION_ACTION
    {
        public byte perform; 
        public INVENTORY_STATE inventoryState;
        public SL_FLAG slFlag;
    }
    internal struct STOP_TRIGGER
    {
        public STOP_TRIGGER_TYPE type;
        [MarshalAs(UnmanagedType.Struct)]
        public StopTriggerValue value;
    }
    /// <summary>
    /// Two UInt32 values, eight bytes, placed first in POST_FILTER, READER_CAPS,
    /// READER_SYSTEM_INFO, RF_SURVEY_DATA and TAG_DATA.
    /// </summary>
    internal struct STRUCT_INFO
    {
        public UInt32 memoryAllocated;
        public UInt32 memoryUsed;
    }
    /// <summary>
    /// pTagID and pMemoryBankData are raw addresses, each paired with UInt32 length and allocated
    /// fields. The tag ID and bank bytes are copied from those addresses separately, not by
    /// marshalling this struct.
    /// </summary>
    internal struct TAG_DATA
    {
        [MarshalAs(UnmanagedType.Struct)]
        public STRUCT_INFO structInfo;
        public IntPtr pTagID;
        public UInt32 tagIDLength;
        public UInt32 tagIDAllocated;
        public UInt16 PC;
        /// <summary>
        /// XPC is four-byte aligned and follows the two-byte PC, so two padding bytes precede it.
        /// In a 64-bit process PC is at offset 24 and XPC at 28.
        /// </summary>
        public UInt32 XPC;
        public UInt16 CRC;
        public UInt16 antennaID;
        [MarshalAs(UnmanagedType.Struct)]
        public SEEN_TIME seenTime;
        /// <summary>
        /// peakRSSI is signed, ranging from -128 to 127.
        /// </summary>
        public sbyte peakRSSI;
        public UInt16 channelIndex;
        public UInt16 tagSeenCount;
        public ACCESS_OPERATION_CODE opCode;
        public ACCESS_OPERATION_STATUS opStatus;
        public MEMORY_BANK memoryBank;
        public IntPtr pMemoryBankData;
        public UInt32 memoryBankDataByteOffset;
        public UInt32 memoryBankDataLength;
        public UInt32 memoryBankDataAllocated;
        public TAG_EVENT tagEvent;
        public SYSTEMTIME tagEventTimeStamp;
        public IntPtr lpLocation;
        public IntPtr lpAccessOperationResult;
        public UInt16 transmitPort;
        public UInt16 receivePort;
        public IntPtr lpZoneInformation;
        public short phaseInfo;
        public byte brandValid;
        public UInt16 reserved;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public IntPtr[] lpReserved;
    }

    internal struct TAG_EVENT_REPORT_INFO
    {
        public TAG_EVENT_REPORT_TRIGGER reportNewTagEvent;
        /// <summary>
        /// Each moderated timeout is an unsigned 16-bit value, at most 65535.
        /// </summary>
        public UInt16 newTagEventModeratedTimeoutMilliseconds;
        public TAG_EVENT_REPORT_TRIGGER reportTagInvisibleEvent;
        public UInt16 tagInvisibleEventModeratedTimeoutMilliseconds;
        public TAG_EVENT_REPORT_TRIGGER reportTagBackToVisibilityEvent;
        public UInt16 tagBackToVisibilityModeratedTimeoutMilliseconds;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] reserved;
    }
    internal struct TAG_PATTERN
    {
        public MEMORY_BANK memoryBank;
        public UInt16 bitOffset;
        /// <summary>
        /// Pattern and mask are separate addresses, each followed by its own count, and neither
        /// buffer is copied with the struct.
        /// </summary>
        public IntPtr pTagPattern;
        public UInt16 tagPatternBitCount;
        public IntPtr pTagMask;
        public UInt16 tagMaskBitCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] reserved;
    }

    internal struct TAG_STORAGE_SETTINGS
    {
        public UInt32 maxTagCount;
        public UInt32 maxMemoryBankByteCount;
        public UInt32 maxTagIDByteCount;
        public UInt16 tagFields;
        /// <summary>
        /// tagFields and the two one-byte settings fill bytes 12–15, so reserved32 starts at offset
        /// 16 with no padding.
        /// </summary>
        public byte enableAccessReports;
        public byte discardTagsOnInventoryStop;
        public UInt32 reserved32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public IntPtr[] lpReserved;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct TAG_ZONE_INFO
    {
        /// <summary>
        /// zoneID occupies offset 0, and the 260-character zoneName buffer follows directly at
        /// offset 2.
        /// </summary>
        public UInt16 zoneID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string zoneName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] reserved;
    }
    internal struct TEMPERATURE_ALARM_DATA
    {
        public TEMPERATURE_SOURCE sourceName;
        /// <summary>
        /// currentTemperature is unsigned, so it cannot carry a value below zero.
        /// </summary>
        public UInt16 currentTemperature;
        public ALARM_LEVEL alarmLevel;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] reserved;

    }

    internal struct TEMPERATURE_STATUS
    {
        /// <summary>
        /// Two single-precision floats, four bytes each, eight bytes in total.
        /// </summary>
        public float paTemp;
        public float ambientTemp;
    }
    internal struct TRANSMIT_POWER_LEVEL_TABLE
    {
        public UInt16 numValues;
        public IntPtr pPowerValueList;
    }
}

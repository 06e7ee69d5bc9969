/*
 * Declares value types whose fields mirror native structures passed through platform invoke, so
 * field order, field width and the attributes on each field fix the byte layout the native side
 * reads and writes. Sequential layout places fields in declaration order with natural alignment
 * padding, and the one explicit-layout type overlays two views at offset zero. Variable-length
 * data travels as IntPtr addresses next to separate count fields, while fixed-size blocks are
 * marshaled inline: ByValArray for reserved slots and the privilege array, and ByValTStr for
 * 260-character strings. No type here declares methods.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Zebra.NGE.API;

namespace Zebra.NGE.API
{
    /// <summary>
    /// This version holds a single enum field and no reserved block, so it is smaller than the
    /// rfid.api struct of the same name further down; the two are separate types and neither can
    /// stand in for the other.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct DISCONNECTION_EVENT_DATA
    {
        public DISCONNECTION_EVENT_TYPE eventInfo; //!< ENUM value that specifies the connection event information.
    }
}

namespace rfid.api
{
    /// <summary>
    /// The two pattern pointers and the range-filter pointer are raw IntPtr values, and the
    /// marshaler copies only the addresses, so whatever they point at has to stay allocated and
    /// unmoved for as long as native code may read it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct ACCESS_FILTER
    {
        public STRUCT_INFO structInfo;
        public System.IntPtr lpTagPatternA;
        public System.IntPtr lpTagPatternB;
        public FILTER_MATCH_PATTERN matchPattern;
        public System.IntPtr lpRSSIRangeFilter;
        /// <summary>
        /// Fifteen pointer-sized slots are embedded inline, adding 15 × IntPtr.Size bytes: 120 in a
        /// 64-bit process and 60 in a 32-bit one.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)15)] public System.IntPtr[] reserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct ACCESS_OPERATION_RESULT
    {
        /// <summary>
        /// UnmanagedType.Struct embeds ContainedValue by value rather than as a pointer, so its
        /// full size counts toward this struct.
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public ContainedValue value;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)2)] public System.IntPtr[] reserved;
    }

    /// <summary>
    /// CharSet.Auto chooses the character width of the two ByValTStr buffers by platform, so the
    /// byte size of this struct depends on it: 260 characters take 520 bytes as UTF-16 and 260
    /// bytes as single-byte text.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    struct ACTIVE_REGION_INFO
    {
        /// <summary>
        /// ByValTStr reserves 260 characters inline, including the terminating null, so a name
        /// longer than 259 characters is truncated when it is marshaled to native memory.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
        public string regionName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string standardName;
        /// <summary>
        /// This is declared as byte rather than bool because a bool field marshals by default as a
        /// four-byte Win32 BOOL, which would shift every later field; byte keeps the one-byte
        /// width.
        /// </summary>
        public byte IsHoppingOn;
        public uint numChannels;
        public System.IntPtr pChannelIndexList;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct ANTENNA_EVENT_DATA
    {
        public System.UInt16 antennaID;
        public ANTENNA_EVENT_TYPE antennaEvent;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=4)] public System.IntPtr[] reserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct ANTENNA_INFO
    {
        public System.IntPtr pAntennaList;
        public uint length;
        public System.IntPtr pAntennaOpList;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)] public System.IntPtr[] reserved;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    struct ANTENNA_RF_CONFIG
    {
        public UInt16 transmitPowerIndex;
        public UInt16 receiveSensitivityIndex;
        public UInt16 transmitFrequencyIndex;
        public uint rfModeTableIndex;
        public uint tari;
        public UInt16 transmitPort;
        public UInt16 receivePort;
        public AntennaStopTriggerInfo antennaStopTrigger;
        /// <summary>
        /// The 32 reserved pointer slots form the largest inline reserved block in this file: 256
        /// bytes on 64-bit and 128 on 32-bit.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)] public System.IntPtr[] reserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct BLOCK_ERASE_ACCESS_PARAMS
    {
        public MEMORY_BANK memoryBank;
        public UInt16 offset;
        public UInt16 length;
        public uint accessPassword;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=4)] public System.IntPtr[] reserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct BLOCK_PERMALOCK_ACCESS_PARAMS
    {
        public MEMORY_BANK memoryBank;
        public byte readLock;
        public UInt16 byteOffset;
        public UInt16 byteCount;
        public uint accessPassword;
        public System.IntPtr pMask;
        public UInt16 maskLength;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)] public System.IntPtr[] reserved;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    struct CHANGE_PASSWORD
    {
        /// <summary>
        /// Three inline 260-character buffers make up most of this struct: 1,560 bytes when
        /// CharSet.Auto resolves to UTF-16 and 780 when it resolves to single-byte text. Each value
        /// keeps at most 259 characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)] public string userName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)] public string oldPassword;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)] public string newPassword;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=4)] public System.IntPtr[] reserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct CHANNEL_LIST
    {
        public uint numChannels;
        public System.IntPtr ChannelList;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    struct COMMUNICATION_STANDARD_DATA
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string regionName;          //!< The name of the regulatory region.
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string standardName;        //!< The name of the communication standard.
        public byte IsHoppingConfigurable;    //!< Denotes if frequency hopping is configurable or not.
        public uint numChannels;             //!< Number of Channels.
        public System.IntPtr pChannelIndexList;  //!< List of channel index.
        public System.IntPtr pChannelFreqValueList;  //!< List of frequencies.
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    struct CONNECTION_INFO
    {
        public RFID_VERSION version;
        public System.IntPtr secureConnectionInfo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)] public System.IntPtr[] reserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct DEBUG_INFO_PARAMS
    {
        public UInt16 byteOffset;
        public System.IntPtr pDebugMask;
        public UInt16 debugMaskByteCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)] public System.IntPtr[] reserved;
    }

    /// <summary>
    /// This variant adds four reserved pointer slots after the enum, unlike the earlier struct of
    /// the same name. Unqualified uses inside rfid.api resolve to this type.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct DISCONNECTION_EVENT_DATA
    {
        public DISCONNECTION_EVENT_TYPE eventInfo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=4)] public System.IntPtr[] lpReserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct DUTY_CYCLE_TABLE
    {
        /// <summary>
        /// The UInt16 count is followed by a pointer, so alignment puts pDutyCycleValueList at
        /// offset 8 on 64-bit, after six padding bytes, and at offset 4 on 32-bit.
        /// </summary>
        public UInt16 numValues;
        public System.IntPtr pDutyCycleValueList;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)] public System.IntPtr[] reserved;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    struct ERROR_INFO
    {
        [MarshalAs(UnmanagedType.Struct)]
        public SYSTEMTIME errorTimeStamp;
        public RFIDResults rfidStatusCode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)] public string statusDesc;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)] public string vendorMessage;
    }

    /// <summary>
    /// Explicit layout places both fields at offset 0, so the two views share the same bytes and
    /// the struct is as large as the bigger one. Writing one field overwrites the other, so a
    /// reader has to know which view the native side filled.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    struct FITER_ACTION_PARAMS
    {
        [FieldOffset(0)]
        public STATE_AWARE_ACTION_PARAMS stateAwareParams;
        [FieldOffset(0)]
        public STATE_UNAWARE_ACTION stateUnawareAction;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct FIXED_FREQ_INFO
    {
        /// <summary>
        /// Same count-then-pointer shape as DUTY_CYCLE_TABLE, so pFreqList sits at offset 8 on
        /// 64-bit and at offset 4 on 32-bit.
        /// </summary>
        public System.UInt16 numFreq;
        public System.IntPtr pFreqList;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct FREQ_HOP_INFO
    {
        public UInt16 numTables;    //!< number of frequency hop tables 
        public System.IntPtr pFreqTables;   //!< list of frequency tables for frequency hopping
    }

    [StructLayout(LayoutKind.Sequential)]
    struct FREQ_HOP_TABLE
    {
        /// <summary>
        /// The two UInt16 fields fill four bytes, so pFreqList starts at offset 8 on 64-bit, after
        /// four padding bytes, and at offset 4 on 32-bit.
        /// </summary>
        public UInt16 hopTableID;  //!< The table index identifying the frequency hop table (if pFreqTables contextually for frequency hopping).
        public UInt16 numFreq;     //!< Number of frequencies in the hop table (if pFreqTables contextually for frequency hopping).
        public System.IntPtr pFreqList; //!< list of frequencies of the hop table (if pFreqTables contextually for frequency hopping).
    }

    [StructLayout(LayoutKind.Sequential)]
    struct FUJITSU_AREA_READLOCK_PARAMS
    {
        /// <summary>
        /// Layout: the byte at 0, one padding byte, payloadAction at 2, payloadMask at 4, two
        /// padding bytes, the password at 8, then reserved at 12 on 32-bit or 16 on 64-bit, for a
        /// total of 20 or 32 bytes.
        /// </summary>
        public byte areaGroupOffset;
        public UInt16 payloadAction;
        public UInt16 payloadMask;
        public uint areaGroupPassword;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=2)] public System.IntPtr[] reserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct FUJITSU_AREA_WRITELOCK_PARAMS
    {
        /// <summary>
        /// This has the same fields and the same offsets as the read-lock struct above, so the two
        /// are the same size.
        /// </summary>
        public byte areaGroupOffset;
        public UInt16 payloadAction;
        public UInt16 payloadMask;
        public uint areaGroupPassword;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] public System.IntPtr[] reserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct FUJITSU_AREA_WRITELOCK_WOPASSWORD_PARAMS
    {
        /// <summary>
        /// After the byte, one padding byte puts payloadAction at offset 2, and reserved follows at
        /// 4 on 32-bit or at 8 on 64-bit.
        /// </summary>
        public byte areaGroupOffset;
        public UInt16 payloadAction;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] public System.IntPtr[] reserved;
    }
    [StructLayout(LayoutKind.Sequential)]
    struct FUJITSU_BURSTERASE_PARAMS
    {
        public MEMORY_BANK memoryBank;
        public UInt16 byteOffset;
        public UInt16 burstEraseLength;
        public uint accessPassword;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] public System.IntPtr[] reserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct FUJITSU_BURST_ERASE_RESULT
    {
        /// <summary>
        /// The two reserved fields after this byte fill the first four bytes, so on 32-bit the
        /// pointers start at offset 4. On 64-bit, four padding bytes come first, for a total of 4 +
        /// 4 + 15 × 8 = 128 bytes, or 64 bytes on 32-bit.
        /// </summary>
        public byte numberOfBytesNotErased;
        public byte rsvd1;
        public UInt16 rsvd2;
        /// <summary>
        /// The trailing reserved slots are fifteen separate IntPtr fields rather than a ByValArray,
        /// so a default-constructed value already holds all of them, set to zero.
        /// </summary>
        public System.IntPtr reserved2;
        public System.IntPtr reserved3;
        public System.IntPtr reserved4;
        public System.IntPtr reserved5;
        public System.IntPtr reserved6;
        public System.IntPtr reserved7;
        public System.IntPtr reserved8;
        public System.IntPtr reserved9;
        public System.IntPtr reserved10;
        public System.IntPtr reserved11;
        public System.IntPtr reserved12;
        public System.IntPtr reserved13;
        public System.IntPtr reserved14;
        public System.IntPtr reserved15;
        public System.IntPtr reserved16;
    }


    /// <summary>
    /// the fujitsu information for access operation.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct FUJITSU_BURST_WRITE_PARAMS
    {
        public MEMORY_BANK memoryBank;   //!<Memory bank to be burst write.
        public UInt16 byteOffset;  //!<Byte offset from where to start the burst write.
        //!<Byte data to burst write a multiple of two bytes should be put into this array
        public System.IntPtr pBurstWriteData;
        public UInt16 burstWriteDataLength; //!<Count of words to write.
        //!<The access password of the tag to be used while burst writing
        public uint accessPassword;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] public System.IntPtr[] reserved;
    }

    /// <summary>
    /// the fujitsu information of burst writing.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct FUJITSU_BURST_WRITE_RESULT
    {
        /// <summary>
        /// Same shape and size as the burst erase result: 128 bytes on 64-bit and 64 on 32-bit.
        /// </summary>
        public byte numberOfBytesNotWritten;
        public byte rsvd1;
        public UInt16 rsvd2;
        public System.IntPtr reserved2;
        public System.IntPtr reserved3;
        public System.IntPtr reserved4;
        public System.IntPtr reserved5;
        public System.IntPtr reserved6;
        public System.IntPtr reserved7;
        public System.IntPtr reserved8;
        public System.IntPtr reserved9;
        public System.IntPtr reserved10;
        public System.IntPtr reserved11;
        public System.IntPtr reserved12;
        public System.IntPtr reserved13;
        public System.IntPtr reserved14;
        public System.IntPtr reserved15;
        public System.IntPtr reserved16;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct FUJITSU_CHANGE_BLOCKLOCK_PARAMS
    {
        public byte blockGroupOffset;
        public UInt16 payloadAction;
        public UInt16 payloadMask;
        public uint blockGroupPassword;
        /// <summary>
        /// Unlike most reserved blocks here, these slots are uint, so they take 8 bytes on both
        /// 32-bit and 64-bit. With the byte, padding, two UInt16 fields, padding and password, the
        /// struct is 20 bytes on either.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] public uint[] reserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct FUJITSU_CHANGE_BLOCK_OR_AREA_GROUPPASSWORD_PARAMS
    {
        /// <summary>
        /// Three padding bytes follow this byte, so newPassword sits at offset 4, currentPassword
        /// at 8, and reserved at 12 on 32-bit or 16 on 64-bit.
        /// </summary>
        public byte blockOrAreaGroupOffset;
        public uint newPassword;
        public uint currentPassword;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] public System.IntPtr[] reserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct FUJITSU_CHANGE_WORDLOCK_PARAMS
    {
        public MEMORY_BANK memoryBankName;
        public UInt16 byteOffset;
        /// <summary>
        /// Here payloadAction and payloadMask are one byte each, unlike the UInt16 pair in the
        /// block-lock and area-lock structs, which changes the offsets of the fields after them.
        /// </summary>
        public byte payloadAction;
        public byte payloadMask;
        public uint blockGroupPassword;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] public System.IntPtr[] reserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct FUJITSU_READ_BLOCKLOCK_PARAMS
    {
        public byte blockGroupOffset;
        /// <summary>
        /// Three padding bytes put the uint reserved pair at offset 4, so the struct is 12 bytes on
        /// any bitness.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] public uint[] reserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct FUJITSU_READ_BLOCKLOCK_RESULT
    {
        /// <summary>
        /// Two UInt16 fields fill four bytes before fifteen pointers, giving 128 bytes on 64-bit,
        /// with four padding bytes, and 64 bytes on 32-bit.
        /// </summary>
        public UInt16 blockLockStatus;
        public UInt16 rsvd1;
        public System.IntPtr reserved2;
        public System.IntPtr reserved3;
        public System.IntPtr reserved4;
        public System.IntPtr reserved5;
        public System.IntPtr reserved6;
        public System.IntPtr reserved7;
        public System.IntPtr reserved8;
        public System.IntPtr reserved9;
        public System.IntPtr reserved10;
        public System.IntPtr reserved11;
        public System.IntPtr reserved12;
        public System.IntPtr reserved13;
        public System.IntPtr reserved14;
        public System.IntPtr reserved15;
        public System.IntPtr reserved16;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct GPI_EVENT_DATA
    {
        public UInt16 port;//!< Port number from which GPI state change is reported
        /// <summary>
        /// The port takes two bytes and this byte sits at offset 2, so reserved starts at 4 on
        /// 32-bit and at 8 on 64-bit.
        /// </summary>
        public byte eventInfo;	//!< GPIO state that specifies if GPI port is high or low
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)] public System.IntPtr[] reserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct GPI_TRIGGER
    {
        public UInt16 portNumber;
        public byte eventInfo;   //!< Denotes the  event type.
        /// <summary>
        /// The port's two bytes, the event byte and one padding byte come first, so the timeout
        /// sits at offset 4 and the struct totals 8 bytes.
        /// </summary>
        public uint timeoutMilliseconds;   //!< Event timeout in milliseconds.
    }

    [StructLayout(LayoutKind.Sequential)]
    struct HANDHELD_TRIGGER
    {
        public HANDHELD_TRIGGER_EVENT_TYPE handheldEvent;
        public uint timeoutMilliseconds;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct HANDHELD_TRIGGER_EVENT_DATA
    {
        public HANDHELD_TRIGGER_EVENT_TYPE eventInfo; //!< ENUM value that specifies the handheld trigger event information.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)] public System.IntPtr[] reserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct IMPINJ_QT_DATA
    {
        /// <summary>
        /// Two UInt16 fields and four pointers make this 20 bytes on 32-bit and 40 on 64-bit, with
        /// four padding bytes before the first pointer.
        /// </summary>
        public UInt16 qtControlData;
        public UInt16 reserved1;
        public System.IntPtr reserved2;
        public System.IntPtr reserved3;
        public System.IntPtr reserved4;
        public System.IntPtr reserved5;
    }
    [StructLayout(LayoutKind.Sequential)]
    struct IMPINJ_QT_READ_PARAMS
    {
        /// <summary>
        /// Internal visibility does not affect layout; the field is still marshaled first, in
        /// declaration order.
        /// </summary>
        internal uint accessPassword;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)] public System.IntPtr[] reserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct IMPINJ_QT_WRITE_PARAMS
    {
        public uint accessPassword;
        public byte qtPersist;
        /// <summary>
        /// qtData is embedded by value; after the uint and the qtPersist byte, alignment places it
        /// at offset 8 on both 32-bit and 64-bit.
        /// </summary>
        public IMPINJ_QT_DATA qtData;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)] public System.IntPtr[] reserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct KILL_ACCESS_PARAMS
    {
        public uint kilPassword;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)] public System.IntPtr[] reserved;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    struct LLRP_CONNECTION_CONFIG
    {
        public byte isClient;
        /// <summary>
        /// After the one-byte isClient, three padding bytes put port at offset 4 and the inline
        /// host string at offset 8.
        /// </summary>
        public uint port;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)] public string hostServerIP;
        public System.IntPtr pSecureModeConfig;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)] public System.IntPtr[] reserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct LOCATION_INFO
    {
        public RelativeDistanceInfo value;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst= 4)] public System.IntPtr[] reserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct LOCK_ACCESS_PARAMS
    {
        /// <summary>
        /// Five LOCK_PRIVILEGE values are embedded inline ahead of the password, so the array's
        /// length must match SizeConst for the layout to line up.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)] public LOCK_PRIVILEGE[] privilege;
        public uint accessPassword;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)] public System.IntPtr[] reserved;
    }
}

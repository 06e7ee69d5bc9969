/*
 * Declares managed mirrors of native structures: value tables, trigger settings, tag statistics,
 * login data, access filters, connection settings and location data. Every struct uses sequential
 * layout, so field order, field types and the sizes of inline arrays and strings fix the memory
 * image the native side sees. Reordering or retyping any field shifts every later offset. IntPtr
 * fields are raw addresses that marshaling copies as numbers, so the data behind them must be
 * allocated, read and freed separately, for example with the Marshal class. Many structs end in
 * reserved slots that only keep the native size fixed.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using rfid.api;
using Zebra.NGE.API;

/// <summary>
/// numValues is the element count at pPowerValueList. The list itself is not marshaled with the
/// struct and must be read through the pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct PowerValueTable
{
    public UInt16 numValues;
    public IntPtr pPowerValueList;
}
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct ReceiveSensitivityTable
{
    public UInt16 numValues;
    public IntPtr pReceiveSensitivityValueList;
}

/// <summary>
/// With sequential layout the two UInt16 fields fill four bytes. On a 64-bit process four padding
/// bytes follow, so pFreqList sits at offset 8 and the struct is 16 bytes; on 32-bit it is 8 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct HopTableEntry
{
    public UInt16 hopTableID;
    public UInt16 numFreq;
    public IntPtr pFreqList;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct FrequencyTableList
{
    public UInt16 numTables;
    public IntPtr pFreqTables;
}

/// <summary>
/// Offsets are portNumber 0 and eventInfo 2, then one padding byte, putting timeoutMilliseconds at
/// 4 for a total size of 8.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct GpioEventConfig
{
    public UInt16 portNumber;
    public byte eventInfo;
    public UInt32 timeoutMilliseconds;
}

[StructLayout(LayoutKind.Sequential)]
internal struct HandheldTriggerConfig
{
    public HANDHELD_TRIGGER_EVENT_TYPE handheldEvent;
    public UInt32 timeoutMilliseconds;
}

/// <summary>
/// The UInt16 is followed by two padding bytes, so timeoutMilliseconds lands at offset 4.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct TimeoutConfig
{
    public UInt16 n;
    public UInt32 timeoutMilliseconds;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct PeriodicTriggerInfo
{
    public UInt32 periodMilliseconds;
    public IntPtr startTime;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct ReportPeriod
{
    public UInt32 Period;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct StartTriggerConfig
{
    public START_TRIGGER_TYPE type;
    [MarshalAs(UnmanagedType.Struct)]
    public StartTriggerValue value;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct TagEventReportConfig
{
    /// <summary>
    /// Each moderated timeout is a UInt16, so none can exceed 65535 milliseconds.
    /// </summary>
    public TAG_EVENT_REPORT_TRIGGER reportNewTagEvent;
    public UInt16 newTagEventModeratedTimeoutMilliseconds;
    public TAG_EVENT_REPORT_TRIGGER reportTagInvisibleEvent;
    public UInt16 tagInvisibleEventModeratedTimeoutMilliseconds;
    public TAG_EVENT_REPORT_TRIGGER reportTagBackToVisibilityEvent;
    public UInt16 tagBackToVisibilityModeratedTimeoutMilliseconds;
    public TAG_MOVING_EVENT_REPORT reportTagMovingEvent;
    public UInt16 tagMovementTimeoutMilliseconds;
    /// <summary>
    /// Occupies four pointer slots inline, so the array does not change the struct's native size.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public IntPtr[] reserved;
}

/// <summary>
/// The start and stop configurations are embedded by value. The three pointer fields refer to
/// memory that must be managed separately.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct TriggerInfoNative
{
    [MarshalAs(UnmanagedType.Struct)]
    public StartTriggerConfig startTrigger;
    [MarshalAs(UnmanagedType.Struct)]
    public StopTriggerConfig stopTrigger;
    public UInt32 tagReportTrigger;
    public IntPtr lpTagEventReportInfo;
    public IntPtr lpReportTriggers;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public IntPtr[] reserved;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct StopTriggerConfig
{
    public STOP_TRIGGER_TYPE type;
    [MarshalAs(UnmanagedType.Struct)]
    public StopTriggerValue value;
}

/// <summary>
/// Same fields and layout as StopTriggerConfig, declared as a distinct type.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct RfSurveyStopTriggerNative
{
    public STOP_TRIGGER_TYPE type;
    [MarshalAs(UnmanagedType.Struct)]
    public StopTriggerValue value;
}

/// <summary>
/// Counters come in success/failure pairs of 32-bit unsigned values, followed inline by 26 reserved
/// uints and 16 reserved pointers.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct ReaderStatsNative
{
    public uint identifiedSuccessCount; public uint identifiedFailureCount;
    public uint readSuccessCount; public uint readFailureCount;
    public uint writeSuccessCount; public uint writeFailureCount;
    public uint killSuccessCount; public uint killFailureCount;
    public uint lockSuccessCount; public uint lockFailureCount;
    public uint blockWriteSuccessCount; public uint blockWriteFailureCount;
    public uint blockEraseSuccessCount; public uint blockEraseFailureCount;
    public uint blockPermalockSuccessCount; public uint blockPermalockFailureCount;
    public uint nxpChangeEASSuccessCount; public uint nxpChangeEASFailureCount;
    public uint nxpEASAlarmSuccessCount; public uint nxpEASAlarmFailureCount;
    public uint nxpReadProtectSuccessCount; public uint nxpReadProtectFailureCount;
    public uint nxpResetReadProtectSuccessCount; public uint nxpResetReadProtectFailureCount;
    public uint nxpCalibrateSuccessCount; public uint nxpCalibrateFailureCount;
    public uint nxpChangeConfigSuccessCount; public uint nxpChangeConfigFailureCount;
    public uint fujitsuChangeWordLockSuccessCount; public uint fujitsuChangeWordLockFailureCount;
    public uint fujitsuChangeBlockLockSuccessCount; public uint fujitsuChangeBlockLockFailureCount;
    public uint fujitsuReadBlockLockSuccessCount; public uint fujitsuReadBlockLockFailureCount;
    public uint fujitsuChangeBlockOrAreaGroupPasswordSuccessCount; public uint fujitsuChangeBlockOrAreaGroupPasswordFailureCount;
    public uint fujitsuBurstWriteSuccessCount; public uint fujitsuBurstWriteFailureCount;
    public uint fujitsuBurstEraseSuccessCount; public uint fujitsuBurstEraseFailureCount;
    public uint fujitsuAreaReadLockSuccessCount; public uint fujitsuAreaReadLockFailureCount;
    public uint fujitsuAreaWriteLockSuccessCount; public uint fujitsuAreaWriteLockFailureCount;
    public uint fujitsuAreaWriteLockWOPasswordSuccessCount; public uint fujitsuAreaWriteLockWOPasswordFailureCount;
    public uint impinjQTSuccessCount; public uint impinjQTFailureCount;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
    public uint[] reserved;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
    public System.IntPtr[] lpReserved;
}

/// <summary>
/// CharSet.Auto sets the character width of the inline strings. Each ByValTStr field is a fixed
/// 260-character buffer inside the struct, and a longer string is truncated to fit.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
internal struct LoginCredentials
{
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string hostName;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string userName;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string password;
    public RFID_VERSION version;
    /// <summary>
    /// The flag is a byte rather than bool because bool marshals by default as a four-byte value.
    /// The three reserved1 bytes follow so the next field starts four bytes later.
    /// </summary>
    public byte forceLogin;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public byte[] reserved1;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public IntPtr[] reserved;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct TagSeenTimestamps
{
    public UInt64 firstSeenTimeStamp;
    public UInt64 lastSeenTimeStamp;
}
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct TagFirstSeen
{
    public UInt64 firstSeenTimeStamp;
}

/// <summary>
/// Begins with a StructInfoNative header holding allocated and used sizes, then three pointers to
/// separately managed data and 15 reserved pointers.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct AccessFilterNative
{
    public StructInfoNative structInfo;
    public IntPtr lpTagPatternA;
    public IntPtr lpTagPatternB;
    public FILTER_MATCH_PATTERN matchPattern;
    public IntPtr lpRSSIRangeFilter;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
    public System.IntPtr[] reserved;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct DisconnectionInfo
{

    public rfid.api.DISCONNECTION_EVENT_TYPE eventInfo;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct StructInfoNative
{
    public UInt32 memoryAllocated;
    public UInt32 memoryUsed;
}

/// <summary>
/// Each buffer pointer is preceded by a UInt32 holding its size. The two leading flags are bytes,
/// which avoids the four-byte default marshaling of bool.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct SecureConnectionSettings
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

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct ConnectionInfoNative
{
    public RFID_VERSION version;
    public IntPtr secureConnectionInfo;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public IntPtr[] reserved;
}

/// <summary>
/// Sixteen separate IntPtr fields give the same inline layout as a sixteen-element pointer array.
/// Because every field is blittable, no array instance is needed.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct ReservedPointerBlock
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
/// relativeDistance and reserved1 take four bytes. On a 64-bit process four padding bytes precede
/// reserved2.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct RelativeDistanceData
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

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct LocationInfoNative
{
    public RelativeDistanceInfo value;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public IntPtr[] reserved;
}

/// <summary>
/// numValues counts the entries behind pDutyCycleValueList, which is read through the pointer like
/// the other value tables.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct DutyCycleTable
{
    public UInt16 numValues;
    public IntPtr pDutyCycleValueList;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public IntPtr[] reserved;
}

/// <summary>
/// Same sixteen-pointer layout as ReservedPointerBlock, declared as a separate type.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct ReservedHandleBlock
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

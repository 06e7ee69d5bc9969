using System.Runtime.InteropServices;
using rfid.api;

/// <summary>
/// Trigger value union inside StartTriggerConfig. All members start at offset 0; the trigger type
/// beside it says which one is filled.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
internal struct StartTriggerValue
{
    [FieldOffset(0)]
    public GpioEventConfig gpi;
    [FieldOffset(0)]
    public PeriodicTriggerInfo periodic;
    [FieldOffset(0)]
    public HandheldTriggerConfig handheld;
}

/// <summary>
/// Trigger value union inside StopTriggerConfig and RfSurveyStopTriggerNative, chosen by the stop trigger
/// type.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
internal struct StopTriggerValue
{
    [FieldOffset(0)]
    public uint duration;
    [FieldOffset(0)]
    public GpioEventConfig gpi;
    [FieldOffset(0)]
    public TimeoutConfig numAttempts;
    [FieldOffset(0)]
    public TimeoutConfig tagObservation;
    [FieldOffset(0)]
    public HandheldTriggerConfig handheld;
}

/// <summary>
/// Per-antenna stop condition inside AntennaConfig: the kind of condition and its value.
/// </summary>
internal struct AntennaStopTriggerInfo
{
    public ANTENNA_STOP_TRIGGER_TYPE stopTriggerType;
    public ushort stopTriggerValue;
}

/// <summary>
/// Reader identity inside ReaderCapsNative: the kind of id and its text.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
internal struct ReaderIdentifier
{
    public READER_ID_TYPE type;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string value;
}

/// <summary>
/// Access result union inside AccessOperationResultNative; the opCode of the tag report says which member the
/// native side filled.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
internal struct ContainedValue
{
    [FieldOffset(0)]
    public BlockLockInfo ReadBlockLockResult;
    [FieldOffset(0)]
    public FujitsuBurstWriteResultNative BurstWriteResult;
    [FieldOffset(0)]
    public FujitsuBurstEraseResultNative BurstEraseResult;
    [FieldOffset(0)]
    public QtControlBlock qtData;
    [FieldOffset(0)]
    public ChangeConfigInfo nxpChangeConfigWordResult;
}

/// <summary>
/// Location value inside LocationInfoNative, which a tag report's lpLocation points to.
/// </summary>
internal struct RelativeDistanceInfo
{
    public RelativeDistanceData info;
}

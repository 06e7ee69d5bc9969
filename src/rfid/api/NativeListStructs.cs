using System;
using System.Runtime.InteropServices;
using rfid.api;

/// <summary>
/// One antenna of a zone (RFID_AddZone). Each pointer is IntPtr.Zero or points to the native
/// layout named beside it: AntennaRfConfigNative, SingulationControlNative, PreFilterListStruct.
/// </summary>
internal struct AntennaConfigStruct
{
    public ushort antennaID;
    public IntPtr lpAntennaRfConfig;
    public IntPtr lpSingulationControl;
    public IntPtr lpPreFilterList;
}

/// <summary>
/// lpPreFilters points to preFilterCount TagFilter entries back to back.
/// </summary>
internal struct PreFilterListStruct
{
    public uint preFilterCount;
    public IntPtr lpPreFilters;
}

/// <summary>
/// The zones of a zone inventory, visited in list order: pZoneList points to zoneListCount
/// ZoneInfoStruct entries back to back.
/// </summary>
internal struct NativeZoneSequence
{
    public uint zoneListCount;
    public IntPtr pZoneList;
}

/// <summary>
/// One zone of a zone sequence; pAntennalist points to antennaListLength 16-bit antenna ids.
/// </summary>
internal struct ZoneInfoStruct
{
    public ushort zoneID;
    public OPERATION_QUALIFER zoneOperation;
    public uint antennaListLength;
    public IntPtr pAntennalist;
}

/// <summary>
/// regionNamesList points to numRegions pointers, each to a null-terminated UTF-16 region name.
/// </summary>
internal struct NativeRegionList
{
    public uint numRegions;
    public IntPtr regionNamesList;
}

/// <summary>
/// StandardList points to numStds CommunicationStandardInfoNative entries back to back.
/// </summary>
internal struct NativeStandardList
{
    public uint numStds;
    public IntPtr StandardList;
}

internal struct UsbModeNative
{
    public byte allowLLRPConnectionOverride;
    public USB_OPERATION_MODE mode;
}

/// <summary>
/// TimeZoneList points to numTimeZones pointers, each to a null-terminated UTF-16 zone name;
/// activeTimeZoneIndex indexes that list.
/// </summary>
internal struct TimeZoneInfoNative
{
    public ushort numTimeZones;
    public IntPtr TimeZoneList;
    public ushort activeTimeZoneIndex;
}

internal struct LedInfoNative
{
    public LED_COLOR ledColor;
    public uint duration;
    public byte blink;
}

/// <summary>
/// UserAppListData points to numMaxApps UserAppInfoNative entries back to back.
/// </summary>
internal struct UserAppList
{
    public uint numMaxApps;
    public IntPtr UserAppListData;
}

/// <summary>
/// appName and metaData point to null-terminated UTF-16 strings; the flags are 1 or 0.
/// </summary>
internal struct UserAppInfoNative
{
    public IntPtr appName;
    public IntPtr metaData;
    public byte runStatus;
    public byte autoStart;
}

/// <summary>
/// One entry of the VersionList that ReaderCapsNative.lpVersions points to.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
internal struct ReaderModuleVersionNative
{
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string moduleName;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string moduleVersion;
}

/// <summary>
/// Event data of DEBUG_INFO_EVENT.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
internal struct DebugInfoNative
{
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string szDebugInfo;
}

/// <summary>
/// LicenseListData points to numMaxLicense LicenseInfo2 entries back to back.
/// </summary>
internal struct AvailableLicenses
{
    public uint numMaxLicense;
    public IntPtr LicenseListData;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
internal struct WirelessConfigInfo
{
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string essid;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string passKey;
    public byte autoconnect;
}

/// <summary>
/// pCHangesList points to numChanges pointers, each to a null-terminated UTF-16 description.
/// </summary>
internal struct PendingChangesInfo
{
    public int numChanges;
    public IntPtr pCHangesList;
}

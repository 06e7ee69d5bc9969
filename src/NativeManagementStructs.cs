/*
 * Declares the managed mirrors of native structures that are passed by value to an unmanaged
 * management API, so every field's type, order and marshaling attribute fixes a byte offset in
 * native memory. Text is carried as fixed-size inline character buffers, counts and flags as small
 * integers, and variable-length lists as raw pointers beside a separate count. Many structures end
 * in a reserved pointer array, and all of them rely on sequential layout with natural alignment,
 * so inserting, removing or retyping any field shifts every field after it.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Without a StructLayout attribute, a C# struct still defaults to sequential layout. byteOffset
/// sits at offset 0, and pDebugMask is aligned to pointer size, so it lands at offset 4 in a 32-bit
/// process or 8 in a 64-bit one.
/// </summary>
internal struct DebugMaskInfo
{
    public ushort byteOffset;
    public IntPtr pDebugMask;
    public ushort debugMaskByteCount;
    /// <summary>
    /// Four IntPtr slots take 16 bytes in a 32-bit process and 32 bytes in a 64-bit one, so the
    /// struct's native size depends on process bitness.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public IntPtr[] reserved;
}

/// <summary>
/// With CharSet.Auto, strings are UTF-16 on Windows, so each 260-character ByValTStr buffer
/// occupies 520 bytes inline rather than 260.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
internal struct UpdateProgress
{
    public uint percentage;
    /// <summary>
    /// ByValTStr copies the string into a buffer embedded in the struct. A longer string is
    /// truncated so that it fits together with its terminating null, and on the way back the text
    /// is read up to the first null.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string updateInfo;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public IntPtr[] reserved;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
internal struct ProfileList
{
    public ushort numProfiles;
    /// <summary>
    /// All profile names share this single inline buffer. The struct itself does not say how names
    /// are separated, and numProfiles is an independent field that the marshaler never checks
    /// against the buffer.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5220)]
    public string ProfileNamesList;
    /// <summary>
    /// This ushort comes after the 5220-character buffer, so its offset changes with character
    /// width, which is 2 bytes per character on Windows.
    /// </summary>
    public ushort activeProfileIndex;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public IntPtr[] reserved;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
internal struct ReaderSystemInfoNative
{
    /// <summary>
    /// Nested structs are laid out inline, so any size change in StructInfoNative moves every later
    /// field.
    /// </summary>
    public StructInfoNative structInfo;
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
    public uint ramAvailable;
    public uint flashAvailable;
    public uint ramUsed;
    public uint ramTotal;
    /// <summary>
    /// These two single-byte fields leave the struct two bytes past a 4-byte boundary, so two
    /// padding bytes come before reserved32 to align its uint elements.
    /// </summary>
    public byte cpuUsageForUserProcesses;
    public byte cpuUsageForSystemProcesses;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public uint[] reserved32;
    /// <summary>
    /// The marshaler copies only the pointer value, never the memory it points to.
    /// </summary>
    public IntPtr serialNumber;
    /// <summary>
    /// An enum field marshals as its underlying integer type, so changing that type in the enum's
    /// own declaration moves serialNumber's successors.
    /// </summary>
    public rfid.api.POWER_SOURCE_TYPE powersourcetype;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public IntPtr[] lpReserved;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
internal struct ReaderInfoNative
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

/// <summary>
/// After the two single-byte flags, the reserved pointer array is aligned to pointer size, at
/// offset 4 in a 32-bit process or 8 in a 64-bit one.
/// </summary>
internal struct SecureModeSettings
{
    public byte secureMode;
    public byte validatePeerCert;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
    public IntPtr[] reserved;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
internal struct LlrpConnectionConfigNative
{
    /// <summary>
    /// A byte is used rather than bool because a bool field would marshal by default as a 4-byte
    /// Win32 BOOL and change the layout. Here three padding bytes follow, so port sits at offset 4.
    /// </summary>
    public byte isClient;
    public uint port;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string hostServerIP;
    /// <summary>
    /// This is a raw address. The memory behind it is not marshaled with this struct, and it has to
    /// remain valid for as long as native code reads through it.
    /// </summary>
    public IntPtr pSecureModeConfig;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
    public IntPtr[] reserved;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
internal struct PasswordChangeInfo
{
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string userName;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string oldPassword;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string newPassword;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public IntPtr[] reserved;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
internal struct CommunicationStandardInfoNative
{
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string regionName;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string standardName;
    /// <summary>
    /// This one-byte flag is followed by three padding bytes so that numChannels starts on a 4-byte
    /// boundary.
    /// </summary>
    public byte IsHoppingConfigurable;
    public uint numChannels;
    /// <summary>
    /// The two list pointers sit beside numChannels, but the marshaler does not use the count, so
    /// no list data is copied automatically in either direction.
    /// </summary>
    public IntPtr pChannelIndexList;
    public IntPtr pChannelFreqValueList;
}

/// <summary>
/// Under the default sequential layout, ChannelList follows the uint count at offset 4 in a 32-bit
/// process but at offset 8 in a 64-bit one, after four padding bytes.
/// </summary>
internal struct ChannelListInfo
{
    public uint numChannels;
    public IntPtr ChannelList;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
internal struct ActiveRegionInfoNative
{
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string regionName;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string standardName;
    public byte IsHoppingOn;
    public uint numChannels;
    public IntPtr pChannelIndexList;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
internal struct LicenseInfo2
{
    public ushort licenseindex;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string licenseName;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string licenseVersion;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string licenseExpiryDate;
    /// <summary>
    /// This ushort sits between two character buffers, so moving it changes the offset of
    /// licenseHostID.
    /// </summary>
    public ushort licenseCount;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string licenseHostID;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
internal struct NetworkConfig
{
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string IPAddress;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string MACAddress;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string SubnetMask;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string Gateway;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string DNSServer;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string IPVersion;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string IPV6Address;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string IPV6Suffix;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string IPV6DNS;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string IPV6GateWay;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string Interface;
    /// <summary>
    /// These four byte fields are packed back to back with no padding, and DomainName follows
    /// immediately after them.
    /// </summary>
    public byte isDHCPEnabled;
    public byte isCoreConfig;
    public byte isDHCPv6Enabled;
    public byte EnableRAPAckets;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string DomainName;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
internal struct BluetoothSettings
{
    /// <summary>
    /// The three byte flags occupy offsets 0 to 2, and passKey starts right after them, aligned to
    /// character size.
    /// </summary>
    public byte isDiscoverable;
    public byte isPairable;
    public byte isPasskeyenabled;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string passKey;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string startIP;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string endIP;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
internal struct SerialPortConfigNative
{
    public uint mode;
    public uint baudrate;
    public uint databits;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string parity;
    public uint stopbits;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string flowcontrol;
    public uint tagMetaData;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string inventoryControl;
    /// <summary>
    /// Because uint is the widest field, the struct's total size is padded up to a multiple of 4
    /// after this trailing byte.
    /// </summary>
    public byte isAutostart;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
internal struct WifiScanResult
{
    /// <summary>
    /// essid and signalstrength use 1024-character buffers, unlike the 260-character buffers used
    /// everywhere else in this file.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
    public string essid;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
    public string signalstrength;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string metadata;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
internal struct WifiConnectionStatus
{
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string essid;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string signalstrength;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string connectionstatus;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string ipaddress;
}

internal struct TransmitPowerList
{
    public ushort numValues;
    /// <summary>
    /// The pointer follows the ushort count at offset 4 or 8, depending on process bitness, and
    /// only the pointer value is marshaled.
    /// </summary>
    public IntPtr pTransmitPowerIndexList;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
internal struct ClientConnectionStatus
{
    public byte isConnected;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string clientIPAddress;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
    public IntPtr[] reserved;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
internal struct ReaderOutputConfig
{
    /// <summary>
    /// isOperationSet is followed by three padding bytes, so mode starts at offset 4.
    /// </summary>
    public byte isOperationSet;
    public uint mode;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string readerName;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string httpServerURL;
    public uint httpPostInterval;
    /// <summary>
    /// These two bytes are followed directly by a character buffer, so their position fixes the
    /// offset of every later string.
    /// </summary>
    public byte isVerifyPeer;
    public byte isVerifyHost;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string httpAuthenticationType;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string httpUserName;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string httpPassword;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string proxyServer;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string proxyPort;
    public byte isProxyTunnel;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string authenticationType;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string userName;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string password;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string format;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string delimiter;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string lineEnding;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string timestampFormat;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string dataPrefix;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string dataSuffix;
    public uint port;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string tagMetaData;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string inventoryControl;
    public uint heartBeatPeriod;
    public byte isAutostart;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string preFilterMode;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string PreFilters;
    /// <summary>
    /// The TransmitPowerList is embedded inline rather than referenced, so its IntPtr raises this
    /// struct's alignment, and therefore its total size, to pointer size.
    /// </summary>
    [MarshalAs(UnmanagedType.Struct)]
    public TransmitPowerList antennaPowerConfig;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
internal struct ReaderDeviceInfo
{
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string hostName;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string manufacturer;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string model;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string hardWareVersion;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string bootLoaderVersion;
    /// <summary>
    /// This count is the last fixed field before the reserved array, and its offset depends on all
    /// five 260-character buffers before it.
    /// </summary>
    public uint NumPhysicalAntennas;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public IntPtr[] reserved;
}

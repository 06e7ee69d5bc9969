using System.Runtime.InteropServices;

namespace rfid.api
{
    /// <summary>
    /// Version text of the native library, filled in place by RFID_GetDllVersionInfo.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct DllVersionInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        internal string dllVersion;
    }

    /// <summary>
    /// Battery of a handheld sled, filled in place by RFID_GetSledBatteryStatus.
    /// </summary>
    internal struct SledBatteryInfo
    {
        internal uint batteryLevel;
        internal BATTERY_STATUS status;
    }

    /// <summary>
    /// Name, description, location and contact text of a reader.
    /// </summary>
    public class ReaderInfo
    {
        internal string name;
        internal string description;
        internal string location;
        internal string contact;
    }

    /// <summary>
    /// LLRP connection settings: the reader as client of HostServerIP:Port, or as server on Port.
    /// </summary>
    public class LLRPConnectionConfig
    {
        public bool IsClient { get; set; }
        public uint Port { get; set; }
        public string HostServerIP { get; set; }
        /// <summary>
        /// Only SecureMode and ValidatePeerCert are exchanged with the reader.
        /// </summary>
        public SecureConnectionInfo SecureModeConfig { get; set; } = new SecureConnectionInfo();
    }

    public class LLRPConnectionStatus
    {
        public bool IsConnected { get; set; }
        public string ClientIPAddress { get; set; }
    }

    /// <summary>
    /// Cable loss of one antenna; the total loss is CableLenghInFeet / 100 * CableLossPer100Feet.
    /// </summary>
    public class CableLossCompensation
    {
        public ushort AntennaID { get; set; }
        public float CableLenghInFeet { get; set; }
        public float CableLossPer100Feet { get; set; }
    }

    public class USBOperationMode
    {
        public bool AllowLLRPConnectionOverride { get; set; }
        public USB_OPERATION_MODE Mode { get; set; }
    }

    /// <summary>
    /// Progress of a software update: percent done and the reader's status text.
    /// </summary>
    public class UpdateStatus
    {
        internal uint percentComplete;
        internal string status;
    }

    /// <summary>
    /// Temperatures in degrees Celsius.
    /// </summary>
    public class TemperatureStatus
    {
        public float PATemperature { get; internal set; }
        public float AmbientTemperature { get; internal set; }
    }

    /// <summary>
    /// Operation counters of one antenna. The network reader reports success and failure pairs
    /// per operation kind; the serial reader reports the radio counters at the end.
    /// </summary>
    public class ReaderStatistics
    {
        internal uint identifiedSuccessCount;
        internal uint identifiedFailureCount;
        internal uint readSuccessCount;
        internal uint readFailureCount;
        internal uint writeSuccessCount;
        internal uint writeFailureCount;
        internal uint killSuccessCount;
        internal uint killFailureCount;
        internal uint lockSuccessCount;
        internal uint lockFailureCount;
        internal uint blockWriteSuccessCount;
        internal uint blockWriteFailureCount;
        internal uint blockEraseSuccessCount;
        internal uint blockEraseFailureCount;
        internal uint blockPermalockSuccessCount;
        internal uint blockPermalockFailureCount;

        internal uint intLockSuccessCount;
        internal uint intLockFailCount;
        internal uint antennaTempHiCount;
        internal uint antennaTempHighShutdownCount;
        internal uint forwardPwrHiCount;
        internal uint forwardPwrLowCount;
        internal uint errorCount;
        internal uint warningCount;

        public NxpStatistics NXP { get; } = new NxpStatistics();
        public FujitsuStatistics Fujitsu { get; } = new FujitsuStatistics();
        public ImpinjStatistics Impinj { get; } = new ImpinjStatistics();

        public class NxpStatistics
        {
            public uint ChangeEASSuccessCount { get; set; }
            public uint ChangeEASFailureCount { get; set; }
            public uint EASAlarmSuccessCount { get; set; }
            public uint EASAlarmFailureCount { get; set; }
            public uint ReadProtectSuccessCount { get; set; }
            public uint ReadProtectFailureCount { get; set; }
            public uint ResetReadProtectSuccessCount { get; set; }
            public uint ResetReadProtectFailureCount { get; set; }
            public uint CalibrateSuccessCount { get; set; }
            public uint CalibrateFailureCount { get; set; }
            public uint ChangeConfigSuccessCount { get; set; }
            public uint ChangeConfigFailureCount { get; set; }
        }

        public class FujitsuStatistics
        {
            public uint ChangeWordLockSuccessCount { get; set; }
            public uint ChangeWordLockFailureCount { get; set; }
            public uint ChangeBlockLockSuccessCount { get; set; }
            public uint ChangeBlockLockFailureCount { get; set; }
            public uint ReadBlockLockSuccessCount { get; set; }
            public uint ReadBlockLockFailureCount { get; set; }
            public uint ChangeBlockOrAreaGroupPasswordSuccessCount { get; set; }
            public uint ChangeBlockOrAreaGroupPasswordFailureCount { get; set; }
            public uint BurstWriteSuccessCount { get; set; }
            public uint BurstWriteFailureCount { get; set; }
            public uint BurstEraseSuccessCount { get; set; }
            public uint BurstEraseFailureCount { get; set; }
            public uint AreaReadLockSuccessCount { get; set; }
            public uint AreaReadLockFailureCount { get; set; }
            public uint AreaWriteLockSuccessCount { get; set; }
            public uint AreaWriteLockFailureCount { get; set; }
            public uint AreaWriteLockWOPasswordSuccessCount { get; set; }
            public uint AreaWriteLockWOPasswordFailureCount { get; set; }
        }

        public class ImpinjStatistics
        {
            public uint QTSuccessCount { get; set; }
            public uint QTFailureCount { get; set; }
        }
    }

    /// <summary>
    /// Reader system figures: versions, names, memory in bytes, CPU load in percent.
    /// </summary>
    public class SystemInfo
    {
        internal string radioFirmwareVersion;
        internal string fPGAVersion;
        internal string upTime;
        internal string readerName;
        internal string readerLocation;
        internal string serialNumber;
        internal uint ramAvailable;
        internal uint flashAvailable;
        internal uint ramUsed;
        internal uint ramTotal;
        internal byte cpuUsageForUserProcesses;
        internal byte cpuUsageForSystemProcesses;
        internal POWER_SOURCE_TYPE powerSourceType;
        internal string hostName;
        internal string manufacturer;
        internal string model;
        internal uint numPhysicalAntennas;
    }

    /// <summary>
    /// One application installed on the reader.
    /// </summary>
    public class UserAppInfo
    {
        internal string appName;
        internal string metaData;
        internal bool runStatus;
        internal bool autoStart;

        internal void SetName(string name) { appName = name; }
        internal void SetMetadata(string metadata) { metaData = metadata; }
        internal void SetRunStatus(bool running) { runStatus = running; }
        internal void SetAutoStart(bool start) { autoStart = start; }
    }

    public class LedInfo
    {
        public LED_COLOR LEDColor { get; set; }
        public uint DurationSeconds { get; set; }
        public bool Blink { get; set; }
    }

    /// <summary>
    /// A user's name with the old and the new password, for a password change.
    /// </summary>
    public class UserInfo
    {
        public string Username { get; set; }
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
    }

    /// <summary>
    /// Reader management login: host, user and password for a network reader, baud rate and COM
    /// port for a serial one.
    /// </summary>
    public class LoginInfo
    {
        public string HostName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool ForceLogin { get; set; }
        public SECURE_MODE SecureMode { get; set; }
        public SUPPORTED_BAUDRATE Baudrate { get; set; }
        public string Comport { get; set; }
    }

    /// <summary>
    /// Where a software update is fetched from, and the credentials for it.
    /// </summary>
    public class SoftwareUpdateInfo
    {
        public string HostName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}

/*
 * Defines mutable settings holders that are passed to and from the native configuration calls.
 * SerialPortConfig covers serial port and inventory options, NetworkInfo covers IPv4, IPv6, DHCP
 * and interface settings, and BluetoothInfo covers discoverability, pairing, a passkey and an IP
 * range. Each property only reads or writes its backing field, with no checks or conversions, so
 * values such as baud rate or parity are stored exactly as given.
 */
namespace rfid.api
{
    /// <summary>
    /// Numeric settings are unsigned integers, while parity, flow control and inventory control are
    /// strings; every field starts at 0, null or false.
    /// </summary>
    public class SerialPortConfig
    {
        private uint mode;
        public uint Mode
        {
            get { return mode; }
            set { mode = value; }
        }
        private uint baudrate;
        /// <summary>
        /// Stored as given; no set of allowed rates is checked.
        /// </summary>
        public uint Baudrate
        {
            get { return baudrate; }
            set { baudrate = value; }
        }
        private uint databits;
        public uint Databits
        {
            get { return databits; }
            set { databits = value; }
        }
        private string parity;
        public string Parity
        {
            get { return parity; }
            set { parity = value; }
        }
        private uint stopbits;
        public uint Stopbits
        {
            get { return stopbits; }
            set { stopbits = value; }
        }
        private string flowcontrol;
        public string Flowcontrol
        {
            get { return flowcontrol; }
            set { flowcontrol = value; }
        }
        private uint tagmetadata;
        public uint TagMetaData
        {
            get { return tagmetadata; }
            set { tagmetadata = value; }
        }
        private string inventoryControl;
        public string InventoryControl
        {
            get { return inventoryControl; }
            set { inventoryControl = value; }
        }
        /// <summary>
        /// A stored flag only; nothing in this class acts on it.
        /// </summary>
        private bool isAutostart;
        public bool IsAutostart
        {
            get { return isAutostart; }
            set { isAutostart = value; }
        }

    }
    /// <summary>
    /// Every address, mask and IP version is a string, so no format is checked here.
    /// NetworkConfiguration sets Interface and isCoreConfig before a read.
    /// </summary>
    public class NetworkInfo
    {
        private string iPAddress;
        private string mACAddress;
        private string subnetMask;
        private string gateway;
        private string dNSServer;
        private string iPVersion;
        private string iPV6Address;
        private string iPV6Suffix;
        private string iPV6DNS;
        private string iPV6GateWay;
        /// <summary>
        /// Backs Interface; GetNetworkInterfaceSettings stores the enum name here.
        /// </summary>
        private string networkInterface;
        private bool isdhcpEnabled;
        /// <summary>
        /// Backs isCoreConfig, which GetNetworkInterfaceSettings sets to false before querying.
        /// </summary>
        private bool iscoreConfig;
        private bool isdhcpv6Enabled;
        private bool enableRAPAckets;
        private string domainname;

        /// <summary>
        /// Leaves every string null and every flag false.
        /// </summary>
        public NetworkInfo() { }
        public string IPAddress
        {
            get { return iPAddress; }
            set { iPAddress = value; }
        }
        public string MACAddress
        {
            get { return mACAddress; }
            set { mACAddress = value; }
        }
        public string SubnetMask
        {
            get { return subnetMask; }
            set { subnetMask = value; }
        }
        public string Gateway
        {
            get { return gateway; }
            set { gateway = value; }
        }
        public string DNSServer
        {
            get { return dNSServer; }
            set { dNSServer = value; }
        }
        /// <summary>
        /// The IP version is plain text, so any string is accepted.
        /// </summary>
        public string IPVersion
        {
            get { return iPVersion; }
            set { iPVersion = value; }
        }
        public string IPV6Address
        {
            get { return iPV6Address; }
            set { iPV6Address = value; }
        }
        public string IPV6Suffix
        {
            get { return iPV6Suffix; }
            set { iPV6Suffix = value; }
        }
        public string IPV6DNS
        {
            get { return iPV6DNS; }
            set { iPV6DNS = value; }
        }
        public string IPV6GateWay
        {
            get { return iPV6GateWay; }
            set { iPV6GateWay = value; }
        }
        public string Interface
        {
            get { return networkInterface; }
            set { networkInterface = value; }
        }
        public bool isDHCPEnabled
        {
            get { return isdhcpEnabled; }
            set { this.isdhcpEnabled = value; }
        }
        public bool isCoreConfig
        {
            get { return iscoreConfig; }
            set { this.iscoreConfig = value; }
        }
        /// <summary>
        /// IPv6 DHCP has its own flag, separate from isDHCPEnabled, so both can be set together.
        /// </summary>
        public bool isDHCPv6Enabled
        {
            get { return isdhcpv6Enabled; }
            set { this.isdhcpv6Enabled = value; }
        }
        public bool EnableRAPAckets
        {
            get { return enableRAPAckets; }
            set { enableRAPAckets = value; }
        }
        public string DomainName
        {
            get { return domainname; }
            set { domainname = value; }
        }
    }
    /// <summary>
    /// Holds discoverable, pairable and passkey-enabled flags, a passkey string, and start and end
    /// IP strings. Nothing ties isPasskeyenabled to passKey; each is stored on its own.
    /// </summary>
    public class BluetoothInfo
    {
        private bool isdiscoverable;
        public bool isDiscoverable
        {
            get { return isdiscoverable; }
            set { isdiscoverable = value; }
        }
        private bool ispairable;
        public bool isPairable
        {
            get { return ispairable; }
            set { ispairable = value; }
        }
        private bool ispasskeyenabled;
        public bool isPasskeyenabled
        {
            get { return ispasskeyenabled; }
            set { ispasskeyenabled = value; }
        }
        private string passkey;
        public string passKey
        {
            get { return passkey; }
            set { passkey = value; }
        }
        /// <summary>
        /// startIP and endIP are independent strings, and no check keeps the start before the end.
        /// </summary>
        private string startip;

        public string startIP
        {
            get { return startip; }
            set { startip = value; }
        }
        private string endip;
        public string endIP
        {
            get { return endip; }
            set { endip = value; }
        }

    }
}

/*
 * Settings bag for FxConnect: HTTP post target and interval, peer and host verification, HTTP,
 * proxy and general credentials, output format, delimiter, line ending, timestamp, prefix and
 * suffix, plus port, tag metadata, inventory control, heartbeat, autostart and pre-filters. All
 * members except the last are auto-properties with no checks, so they read as null, zero or false
 * until set. ProxyPort is text while Port is a uint.
 */
using System.Runtime.CompilerServices;

namespace rfid.api
{
    public class FxConnect
    {
        public uint Mode { get; set; }

        public string ReaderName { get; set; }

        public string HttpServerURL { get; set; }

        public uint HttpPostInterval { get; set; }

        public bool IsVerifyPeer { get; set; }

        public bool IsVerifyHost { get; set; }

        public string HttpAuthenticationType { get; set; }

        public string HttpUserName { get; set; }

        public string HttpPassword { get; set; }

        public string ProxyServer { get; set; }

        public string ProxyPort { get; set; }

        public bool IsProxyTunnel { get; set; }

        public string AuthenticationType { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string Format { get; set; }

        public string Delimiter { get; set; }

        public string LineEnding { get; set; }

        public string TimestampFormat { get; set; }

        public string DataPrefix { get; set; }

        public string DataSuffix { get; set; }

        public uint Port { get; set; }

        public string TagMetaData { get; set; }

        public string InventoryControl { get; set; }

        public uint HeartBeatPeriod { get; set; }

        public bool IsAutostart { get; set; }

        public string PreFilterMode { get; set; }

        public string PreFilters { get; set; }

        /// <summary>
        /// A public field rather than a property, null until assigned; the caller's array is kept
        /// by reference, so later edits to that array show through here.
        /// </summary>
        public ushort[] TransmitPowerIndexValues;
    }
}

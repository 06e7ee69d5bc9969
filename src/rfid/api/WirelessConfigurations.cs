/*
 * Lists, inspects, configures and disconnects wireless networks for a reader through
 * RfidNativeMethods on the shared WirelessHandle. Each read builds a fresh holder (WireLessDevice,
 * WireLessProperties or WirelessConfiguredParams), passes it to the native call by reference and
 * returns it. AddWireless hands the caller's parameters to the native write. A result other than
 * RFID_API_SUCCESS goes to ResultChecker.ThrowFailure with an operation label. The holder classes
 * at the end are plain string and flag containers with no checks.
 */
using System;

namespace rfid.api
{
    public class WirelessConfigurations
    {
        /// <summary>
        /// Starts as IntPtr.Zero because the constructor leaves it unset, and is passed unchanged
        /// to each native call.
        /// </summary>
        internal IntPtr WirelessHandle;
        internal RfidApi4Abstract WirelessApi;
        public WirelessConfigurations()
        {
            WirelessApi = new RfidReaderApi();
        }

        /// <summary>
        /// Returns one WireLessDevice object holding an ESSID, signal strength and metadata string.
        /// </summary>
        public WireLessDevice GetWireLessList()
        {
            WireLessDevice Device = new WireLessDevice();
            RFIDResults result = RfidNativeMethods.ReadWirelessDevice(WirelessHandle, ref Device);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(WirelessHandle, "GetWirelessDevices", result, true, WirelessApi);
            }
            return Device;
        }
        public WireLessProperties GetWireLessProperties()
        {
            WireLessProperties properties = new WireLessProperties();
            RFIDResults result = RfidNativeMethods.ReadWirelessProperties(WirelessHandle, ref properties);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(WirelessHandle, "GetWireLessProperties", result, true, WirelessApi);
            }
            return properties;
        }
        public WirelessConfiguredParams GetWirelessConfiguredParams()
        {
            WirelessConfiguredParams wirelessConfiguredParams = new WirelessConfiguredParams();
            RFIDResults result = RfidNativeMethods.ReadWirelessConfig(WirelessHandle, ref wirelessConfiguredParams);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(WirelessHandle, "GetWirelessConfiguredParams", result, true, WirelessApi);
            }
            return wirelessConfiguredParams;
        }
        /// <summary>
        /// Passes the parameters by reference and reports failures under the AddWireless label.
        /// </summary>
        public void AddWireless(WirelessConfiguredParams wireLessConfiguredParams)
        {
            RFIDResults result = RfidNativeMethods.WriteWirelessConfig(WirelessHandle, ref wireLessConfiguredParams);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(WirelessHandle, "AddWireless", result, true, WirelessApi);
            }
        }
        /// <summary>
        /// Only the handle is passed, so no argument selects which network is dropped.
        /// </summary>
        public void DisconnectWireless()
        {
            RFIDResults result = RfidNativeMethods.DisconnectWireless(WirelessHandle);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(WirelessHandle, "DIsconnectWireless", result, true, WirelessApi);
            }
        }

    }

    /// <summary>
    /// Signal strength is kept as a string, so it is never compared or sorted numerically here.
    /// </summary>
    public class WireLessDevice
    {
        private string essid;
        public string Essid
        {
            get { return essid; }
            set { essid = value; }
        }
        private string signalStrength;
        public string SignalStrength
        {
            get { return signalStrength; }
            set { signalStrength = value; }
        }
        private string metaData;
        public string MetaData
        {
            get { return metaData; }
            set { metaData = value; }
        }
    }
    /// <summary>
    /// Holds the network name, passkey and auto-connect flag that AddWireless writes and
    /// GetWirelessConfiguredParams reads back.
    /// </summary>
    public class WirelessConfiguredParams
    {
        private string essid;
        public string Essid
        {
            get { return essid; }
            set { essid = value; }
        }
        private string passKey;
        public string PassKey
        {
            get { return passKey; }
            set { passKey = value; }
        }
        private bool autoConnect;
        public bool Autoconnect
        {
            get { return autoConnect; }
            set { autoConnect = value; }
        }

    }
    /// <summary>
    /// Holds ESSID, signal strength, connection status and IP address, all as strings, as returned
    /// by GetWireLessProperties.
    /// </summary>
    public class WireLessProperties
    {
        private string essid;
        public string Essid
        {
            get { return essid; }
            set { essid = value; }
        }
        private string signalStrength;
        public string SignalStrength
        {
            get { return signalStrength; }
            set { signalStrength = value; }
        }
        private string connectionStatus;
        public string Connectionstatus
        {
            get { return connectionStatus; }
            set { connectionStatus = value; }
        }
        private string ipAddress;
        public string IPAddress
        {
            get { return ipAddress; }
            set { ipAddress = value; }
        }

    }
}

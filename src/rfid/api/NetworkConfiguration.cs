/*
 * Reads and writes network interface, Bluetooth and DHCP settings for a reader over the shared
 * NetworkHandle. Getters build a fresh info object, pass it to the matching RfidNativeMethods call
 * by reference and return it. Setters pass the caller's object straight on. A result other than
 * RFID_API_SUCCESS goes to ResultChecker.ThrowFailure with an operation label.
 */
using System;

namespace rfid.api
{
    public class NetworkConfiguration
    {
        internal IntPtr NetworkHandle;
        internal RfidApi4Abstract NetworkApi;
        public NetworkConfiguration()
        {
            NetworkApi = new RfidReaderApi();
        }
        public NetworkInfo GetNetworkInterfaceSettings(NETWORK_INTERFACE networkInterface)
        {
            NetworkInfo networkInfo = new NetworkInfo();
            // The request is marked as not a core config. ToString("F") gives the enum member's
            // name, or comma-separated names for a combined value, before the native call fills
            // the rest.
            networkInfo.isCoreConfig = false;
            networkInfo.Interface = networkInterface.ToString("F");
            RFIDResults result = RfidNativeMethods.GetNetworkInfo(NetworkHandle, ref networkInfo);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(NetworkHandle, "GetNetworkInterfaceSettings", result, true, NetworkApi);
            }
            return networkInfo;
        }
        public void SetNetworkInterfaceSettings(NetworkInfo networkInfo)
        {
            RFIDResults result = RfidNativeMethods.SetNetworkInfo(NetworkHandle, networkInfo);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(NetworkHandle, "SetNetworkInterfaceSettings", result, true, NetworkApi);
            }
        }
        public BluetoothInfo GetBTConfig()
        {
            BluetoothInfo BTConfig = new BluetoothInfo();
            RFIDResults result = RfidNativeMethods.GetBluetoothInfo(NetworkHandle, ref BTConfig);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(NetworkHandle, "GetBTConfig", result, true, NetworkApi);
            }
            return BTConfig;
        }
        public void SetBTConfig(BluetoothInfo bluetoothInfo)
        {
            RFIDResults result = RfidNativeMethods.SetBluetoothInfo(NetworkHandle, bluetoothInfo);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(NetworkHandle, "SetBTConfig", result, true, NetworkApi);
            }
        }
        /// <summary>
        /// Failures here use the SetNetworkInterfaceSettings label, so that label alone does not
        /// distinguish this call from SetNetworkInterfaceSettings.
        /// </summary>
        public void SetDHCPConfig(NetworkInfo networkInfo)
        {

            RFIDResults result = RfidNativeMethods.SetDHCPConfig(NetworkHandle, ref networkInfo);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(NetworkHandle, "SetNetworkInterfaceSettings", result, true, NetworkApi);
            }
        }

    }
    
}

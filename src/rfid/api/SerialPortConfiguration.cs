/*
 * Reads and writes a reader's serial port settings over the shared SerialHandle. GetSerialConfig
 * builds a fresh SerialPortConfig, passes it by reference with the core-config flag to the native
 * read, and returns it. SetSerialConfig passes the caller's object to the native write. Any result
 * other than RFID_API_SUCCESS goes to ResultChecker.ThrowFailure.
 */
using System;

namespace rfid.api
{
    public class SerialPortConfiguration
    {
        internal IntPtr SerialHandle;
        internal RfidApi4Abstract SerialApi;
        public SerialPortConfiguration()
        {
            SerialApi = new RfidReaderApi();
        }
        public SerialPortConfig GetSerialConfig(bool isCoreConfig)
        {
            SerialPortConfig SerialConfig = new SerialPortConfig();
            RFIDResults result = RfidNativeMethods.GetSerialPortConfig(SerialHandle, ref SerialConfig, isCoreConfig);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(SerialHandle, "GetSerialConfig", result, true, SerialApi);
            }
            return SerialConfig;
        }
        public void SetSerialConfig(SerialPortConfig serialPort)
        {
            RFIDResults result = RfidNativeMethods.SetSerialPortConfig(SerialHandle, ref serialPort);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(SerialHandle, "SetSerialConfig", result, true, SerialApi);
            }
        }

    }

}

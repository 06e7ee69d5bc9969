/*
 * Reads and writes an FxConnect configuration through native calls on the shared FxHandle. The
 * setter writes the new value first and caches it in FxConnectConfig only after the result check.
 * The getter reads into that cached field and also passes transmitPowerLevelValues by reference.
 * As a result, TransmitPowerLevelValues stays null until a Config read sets it.
 */
using System;

namespace rfid.api
{
    public class ManageFxConnect
    {
        internal IntPtr FxHandle;
        private int[] transmitPowerLevelValues;
        internal RfidApi4Abstract FxApi;
        private FxConnect FxConnectConfig;

        public ManageFxConnect()
        {
            FxApi = new RfidReaderApi();
            // No initializer sets the field, so it is always null here and a default FxConnect is
            // always created.
            if (FxConnectConfig == null)
            {
                FxConnectConfig = new FxConnect();

            }
        }

        public int[] TransmitPowerLevelValues
        {
            get
            {
                return transmitPowerLevelValues;
            }
        }
        public FxConnect Config
        {
            set
            {
                RFIDResults result = RfidNativeMethods.WriteFxConnectConfig(FxHandle, ref value);
                if (result != RFIDResults.RFID_API_SUCCESS)
                {
                    ResultChecker.ThrowFailure(FxHandle, "SetFxConnectConfig", result, true, FxApi);
                }
                FxConnectConfig = value;
            }
            get
            {
                
                    RFIDResults result = RfidNativeMethods.ReadFxConnectConfig(FxHandle, ref FxConnectConfig, ref transmitPowerLevelValues);
                    if (result != RFIDResults.RFID_API_SUCCESS)
                    {
                        ResultChecker.ThrowFailure(FxHandle, "GetFxConnectConfig", result, true, FxApi);
                    }
                    return FxConnectConfig;
                
            }
        }
    }
}

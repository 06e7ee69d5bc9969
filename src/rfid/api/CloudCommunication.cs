/*
 * Wraps cloud enrollment and connection calls for a reader. Each method passes the shared
 * CloudHandle and its arguments to one native routine, either through the CloudApi object or
 * directly through RfidNativeMethods. On any result other than RFID_API_SUCCESS, the method hands
 * the code to ResultChecker.ThrowFailure with a label naming the operation. The two Is… queries
 * return a bool that the native call receives by reference.
 */
using System;

namespace rfid.api
{
    public class CloudCommunication
    {
        /// <summary>
        /// Starts as IntPtr.Zero because the constructor leaves it unset, and is passed unchanged
        /// to every native call and to ResultChecker.
        /// </summary>
        internal IntPtr CloudHandle;
        internal RfidApi4Abstract CloudApi;
        public CloudCommunication()
        {
            CloudApi = new RfidReaderApi();
        }
        /// <summary>
        /// Only enrollment goes through the CloudApi object; the other methods call
        /// RfidNativeMethods statically and use CloudApi only when reporting a failure.
        /// </summary>
        public void EnrollToCloud(bool autoConnect,string claimCode)
        {
            RFIDResults result = CloudApi.EnrollToCloud(CloudHandle, autoConnect, claimCode);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(CloudHandle, "EnrollToCloud", result, true, CloudApi);
            }

        }
        public void DisEnrollFromCloud(string claimCode)
        {
            RFIDResults result = RfidNativeMethods.RemoveLicense(CloudHandle, claimCode);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(CloudHandle, "DisEnrollFromCloud", result, true, CloudApi);
            }

        }
        public Boolean IsEnrolledToCloud()
        {
            // Starts false, so false is returned unless the native call sets it.
            Boolean cloudstatus = false;
            RFIDResults result = RfidNativeMethods.GetLicenseEnabled(CloudHandle, ref cloudstatus);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(CloudHandle, "IsEnrolledToCloud", result, true, CloudApi);
            }
            return cloudstatus;
        }
        public void ConnectToCloud()
        {
            RFIDResults result = RfidNativeMethods.ReleaseLicenses(CloudHandle);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(CloudHandle, "ConnectToCloud", result, true, CloudApi);
            }
        }
        public void DisConnectFromCloud()
        {
            RFIDResults result = RfidNativeMethods.CheckLicenseValidity(CloudHandle);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(CloudHandle, "DisconnectFromCloud", result, true, CloudApi);
            }
        }
        public Boolean IsConnectedToCloud()
        {
            Boolean status = false;
            RFIDResults result = RfidNativeMethods.GetAutoLicenseRenewal(CloudHandle, ref status);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(CloudHandle, "IsConnectedToCloud", result, true, CloudApi);
            }
            return status;
        }
        /// <summary>
        /// Sends the file name and install flag to SetLicenseEnabled, and reports failures under
        /// the label ActivateOffline.
        /// </summary>
        public void AcquireLicenseOffLine(string licenseBinFileName,bool installApp)
        {
            RFIDResults result = RfidNativeMethods.SetLicenseEnabled(CloudHandle, licenseBinFileName, installApp);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(CloudHandle, "ActivateOffline", result, true, CloudApi);
            }

        }
    }
}

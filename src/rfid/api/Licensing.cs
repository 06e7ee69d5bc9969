/*
 * Drives license activation, return and listing for a reader. Each call passes the shared Handle
 * and its arguments to the Api object built in the constructor. A result other than
 * RFID_API_SUCCESS goes to ResultChecker.ThrowFailure with a label. AvailableLicenses can return
 * null instead of reporting a failure.
 */
using System;

namespace rfid.api
{
    public class Licensing
    {
    	internal IntPtr Handle;
        internal RfidApi4Abstract Api;
        public Licensing()
        {
            Api = new RfidReaderApi();
        }
        public void ActivateOnline(string licenseServerURL, string activationID, Boolean installApp)
        {
            RFIDResults result = Api.OnlineActivate(Handle, licenseServerURL, activationID,
                                                    installApp);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(Handle, "Online Activation", result, true, Api);
            }
        }
        public void ActivateOffline(string licenseBinFileLocation, Boolean installApp)
        {
            // installApp is passed by reference, but anything the call writes back changes only
            // this local copy and never reaches the caller.
            RFIDResults result = Api.OfflineActivate(Handle, licenseBinFileLocation, ref installApp);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(Handle, "Offline Activation", result, true, Api);
            }
        }
        public void Return(string licenseServerURL, string activationID)
        {
            RFIDResults result = Api.ReturnLicense(Handle, licenseServerURL, activationID);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(Handle, "License Return", result, true, Api);
            }
        }
        public LicenseInfo[] AvailableLicenses()
        {
            uint licenseCount = 0;
            RFIDResults result;
            result = Api.GetLicenseCount(Handle, ref licenseCount);
            // A failed count query and a count of zero both return null without any report, so
            // callers get null rather than an empty array.
            if (result != RFIDResults.RFID_API_SUCCESS)
                return null;

            if (licenseCount == 0)
                return null;

            LicenseInfo[] objLicenseInfo = new LicenseInfo[(int)licenseCount];
            // Fills the slots from first to last. With a count of 3, the index is 3 - 3 = 0, then
            // 1, then 2, as licenseCount falls to 0.
            while (licenseCount > 0)
            {
                objLicenseInfo[(objLicenseInfo.Length - licenseCount)] = new LicenseInfo();
                licenseCount--;
            }
            result = Api.GetLicenseList(Handle, objLicenseInfo);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(Handle, "AvailableLicenses", result, true, Api);
                return null;
            }
            return objLicenseInfo;
        }
      

    }
}

/*
 * Carries a failed native result code along with a status description, vendor message and time
 * stamp, all set when the exception is built. ResultChecker.ThrowFailure builds it for every
 * failed result except parameter errors and out-of-range parameters, which become
 * InvalidUsageException instead. The reader-backed constructor tries the reader's last error
 * record when asked. Otherwise, or when that lookup fails, it uses the description of the result
 * code. The message-only constructor makes no API call. ToString appends these details to the base
 * exception text.
 */
using System;
using rfid.api;

namespace rfid.api
{
    /// <summary>
    /// C# exception class derived from excpetion class
    /// </summary>
    public class OperationFailureException : Exception
    {
        #region Internal Members
        /// <summary>
        /// Stored exactly as passed in, so Result reports the original failure code even when the
        /// description lookups fail.
        /// </summary>
        private RFIDResults m_result;
        private string m_sVendorMessage;
        private string m_sStatusDescription;
        private DateTime m_dtTimeStamp;
        private RfidApi4Abstract rfidApi4Abstract;

        internal OperationFailureException(IntPtr readerHandle, string sMessage, RFIDResults resResults, bool getLastError, RfidApi4Abstract rfidApi4Abstract)
            : base(sMessage)
        {
            this.rfidApi4Abstract = rfidApi4Abstract;
            // Defaults to the local clock, and only a successful last-error lookup replaces it
            // with the reader's own error time.
            this.m_dtTimeStamp = DateTime.Now;

            m_result = resResults;

            // With getLastError set, the reader's last error record is tried first, and it
            // supplies a status description and a separate vendor message.
            if (getLastError)
            {
                //Call GetLastErrorinfo
                ErrorInfo LastError = new ErrorInfo();

                RFIDResults resLastErr = this.rfidApi4Abstract.GetLastErrorInfo(readerHandle, ref LastError);

                if (resLastErr == RFIDResults.RFID_API_SUCCESS)
                {
                    this.m_sStatusDescription = "";
                    this.m_sVendorMessage = "";
                    DateTime ts = new DateTime(LastError.errorTimeStamp.Year,
                                                    LastError.errorTimeStamp.Month,
                                                    LastError.errorTimeStamp.Day,
                                                    LastError.errorTimeStamp.Hour,
                                                    LastError.errorTimeStamp.Minute,
                                                    LastError.errorTimeStamp.Second,
                                                    LastError.errorTimeStamp.Milliseconds);

                    this.m_sStatusDescription = LastError.statusDesc;
                    this.m_sVendorMessage = LastError.vendorMessage;
                    this.m_dtTimeStamp = ts;
                }
                else
                {
                    // This is the fallback after a failed last-error lookup, and it looks up the
                    // original result code, not the code of the failed lookup.
                    ErrorDescription errorDescription = new ErrorDescription();
                    RFIDResults errDesResult = this.rfidApi4Abstract.GetErrorDescription(resResults, ref errorDescription);

                    // When the lookup fails, the status becomes empty and the vendor message stays
                    // null, so VendorMessage reports "None".
                    if (errDesResult != RFIDResults.RFID_API_SUCCESS)
                    {
                        this.m_sStatusDescription = "";
                    }
                    else
                    {
                        this.m_sStatusDescription = errorDescription.statusDesc;
                        // The code's description fills both the status and the vendor message,
                        // because no separate vendor text is available on this path.
                        this.m_sVendorMessage = errorDescription.statusDesc;
                    }
                }
            }
            else
            {//vendor message use the description from the error description
                ErrorDescription ErrDescription = new ErrorDescription();
                RFIDResults errDesRes = this.rfidApi4Abstract.GetErrorDescription(resResults, ref ErrDescription);

                if (errDesRes != RFIDResults.RFID_API_SUCCESS)
                {
                    this.m_sStatusDescription = "";
                }
                else
                {
                    this.m_sStatusDescription = ErrDescription.statusDesc;
                    this.m_sVendorMessage = ErrDescription.statusDesc;
                }
            }
        } //OperationFailureException(IntPtr readerHandle, string sMessage, RFIDResults resResults, bool getLastError, RfidApi4Abstract rfidApi4Abstract)

        /// <summary>
        /// Builds the exception without querying the API, so the message, status and vendor message
        /// are the same text. TimeStamp keeps the DateTime default because nothing assigns it here.
        /// </summary>
        internal OperationFailureException(string sMessage, RFIDResults resResults, bool getLastError)
            : base(sMessage)
        {
            this.m_sStatusDescription = sMessage;
            this.m_sVendorMessage = sMessage;
            m_result = resResults;

        }
        #endregion #region Internal Members

        #region Properties

        public RFIDResults Result
        {
            get { return m_result; }
        }
        /// <summary>
        /// Retrives the Vendor message if any from the reader. Otherwise returns "None"
        /// </summary>
        public string VendorMessage
        {
            get
            {
                // Null and empty both map to "None", so a vendor message left null by a failed
                // description lookup still prints a word.
                if (m_sVendorMessage == null || m_sVendorMessage.Length == 0)
                    return "None";

                return m_sVendorMessage;
            }
        }

       

        public string StatusDescription
        {
            get { return m_sStatusDescription; }
        }
        public DateTime TimeStamp
        {
            get { return m_dtTimeStamp; }
        }
        #endregion Properties

        #region Public Methods
        /// <summary>
        /// Overriden ToString() function
        /// </summary>
        /// <returns>String containing the details of this exception</returns>
        public override string ToString()
        {
            return base.ToString() + "\nStatus: " + this.StatusDescription +
                    "\nVendor Message: " + this.VendorMessage + "\nTime stamp: " + this.TimeStamp.ToString();
        }
    }//public class OperationFailureException : Exception
    #endregion Public Methods 
}//namespace rfid.api

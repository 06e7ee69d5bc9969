using System;
using rfid.api;

namespace rfid.api
{
    /// <summary>
    /// C# exception class derived from System.Exception
    /// </summary>
    public class InvalidUsageException : Exception
    {
        #region Public Methods

        RfidApi4Abstract rfidApi4Abstract;

        private String m_Info;
        private String m_sVendorMessage;
        private DateTime m_dtTimeStamp;

        /// <summary>
        /// Public entry for argument and state misuse. No reader is queried. Info joins the message
        /// and the error text with a space.
        /// </summary>
        public InvalidUsageException(String sMessage, String sErrorString) : base(sMessage) 
        {
            m_sVendorMessage = "";
            m_dtTimeStamp = DateTime.Now;
            m_Info = sMessage + " " + sErrorString;
        } //public InvalidUsageException(String sMessage, String sErrorString)

        /// <summary>
        /// Queries the last error first, then the result code's description. If both fail, Info
        /// stays null and the vendor message is empty.
        /// </summary>
        internal InvalidUsageException(IntPtr readerHandle, string sMessage, RFIDResults results, RfidApi4Abstract rfidApi4Abstract): base(sMessage) {
            // Sets default value for the error message
            m_sVendorMessage = "";
            m_dtTimeStamp = DateTime.Now;

            this.rfidApi4Abstract = rfidApi4Abstract;

            // Get the last error info description
            ErrorInfo lastError = new ErrorInfo();
            if (this.rfidApi4Abstract.GetLastErrorInfo(readerHandle, ref lastError) == RFIDResults.RFID_API_SUCCESS) {
                DateTime ts = new DateTime(lastError.errorTimeStamp.Year,
                                                lastError.errorTimeStamp.Month,
                                                lastError.errorTimeStamp.Day,
                                                lastError.errorTimeStamp.Hour,
                                                lastError.errorTimeStamp.Minute,
                                                lastError.errorTimeStamp.Second,
                                                lastError.errorTimeStamp.Milliseconds);       
                // Info is the caller's message plus the reader's status text, for example "Connect
                // : " + desc.
                m_Info = sMessage + " " + lastError.statusDesc;
                m_sVendorMessage = lastError.vendorMessage;
                m_dtTimeStamp = ts;
            } else {
                ErrorDescription errorDescription = new ErrorDescription();

                // Get the status description of the last Error
                if (this.rfidApi4Abstract.GetErrorDescription(results, ref errorDescription) == RFIDResults.RFID_API_SUCCESS) {
                    m_Info = sMessage + " " + errorDescription.statusDesc;
                    m_sVendorMessage = errorDescription.statusDesc;
                } 
            }
        } //InvalidUsageException(IntPtr readerHandle, string sMessage, RFIDResults results, RfidApi4Abstract rfidApi4Abstract)
        #endregion //Public Methods

        #region Properties
        public String Info {
            get { return m_Info; }
        }

        /// <summary>
        /// Retrives the vendor message if any. Otherwise returns "None"
        /// </summary>
        public String VendorMessage {
            get {
                if (m_sVendorMessage == null || m_sVendorMessage.Length == 0)
                    return "None";

                return m_sVendorMessage;
            }
        }

        public DateTime TimeStamp {
            get { return m_dtTimeStamp; }
        }
        #endregion //Properties

        #region ToString
        /// <summary>
        /// Overriden ToString() function
        /// </summary>
        /// <returns>String containing the details of this exception</returns>
        public override string ToString() {
            return base.ToString() + "\nInfo: " + this.Info +
                    "\nVendor Message: " + this.VendorMessage + "\nTime stamp: " + this.TimeStamp.ToString();
        } //Tostring
        #endregion //ToString

    } //public class InvalidUsageException - Exception
} //namespace rfid.api

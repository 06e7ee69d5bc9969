/*
 * Holds the secure-connection settings that RFIDReader passes by reference into the reader API's
 * Connect and AcceptConnection calls. Each of its seven fields is exposed through a plain get/set
 * property with no validation.
 */
using System;

namespace rfid.api
{
    public class SecureConnectionInfo
    {
        private bool m_bSecureMode;
        private bool m_bValidatePeerCert;
        private string m_clientCertBuff;
        private string m_clientKeyBuff;
        private string m_phraseBuff;
        private string m_rootCertBuff;
        private UInt64 m_connStatus;

        /// <summary>
        /// By default, secure mode and peer certificate validation are off, all four text buffers
        /// are empty and the status is zero.
        /// </summary>
        public SecureConnectionInfo()
        {
            m_bSecureMode = false;
            m_bValidatePeerCert = false;

            m_clientCertBuff = "";
            m_clientKeyBuff = "";
            m_phraseBuff = "";
            m_rootCertBuff = "";

            m_connStatus = 0;
        }
        public bool SecureMode
        {
            get { return m_bSecureMode; }
            set { m_bSecureMode = value; }
        }

        /// <summary>
        /// Nothing here ties this flag to SecureMode, so either can be set without the other.
        /// </summary>
        public bool ValidatePeerCert
        {
            get { return m_bValidatePeerCert; }
            set { m_bValidatePeerCert = value; }
        }

        public string ClientCertBuff
        {
            get { return m_clientCertBuff; }
            set { m_clientCertBuff = value; }
        }

        public string ClientKeyBuff
        {
            get { return m_clientKeyBuff; }
            set { m_clientKeyBuff = value; }
        }

        public string PhraseBuff
        {
            get { return m_phraseBuff; }
            set { m_phraseBuff = value; }
        }

        public string RootCertBuff
        {
            get { return m_rootCertBuff; }
            set { m_rootCertBuff = value; }
        }

        public UInt64 ConnStatus
        {
            get { return m_connStatus; }
            set { m_connStatus = value; }
        }
    };
}

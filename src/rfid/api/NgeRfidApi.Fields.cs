/*
 * Holds the per-instance reader controller and connection flags, plus a static controller map that
 * every instance shares.
 */
using rfid.api;
using System.Collections.Concurrent;

namespace rfid.api
{
    internal partial class NgeRfidApi : RfidApi4Abstract
    {
        private ReaderController m_nGEAdapter = null;
        /// <summary>
        /// Keyed by the trimmed, lower-cased host or COM port; Connect and Login add entries, while
        /// Disconnect and disconnection events remove them.
        /// </summary>
        private static ConcurrentDictionary<string, ReaderController> c_RFIDHandler = null; 
        private RfidConnectionState m_RfidConnectionState;
        private bool m_isConnectFromRM;

    }
}

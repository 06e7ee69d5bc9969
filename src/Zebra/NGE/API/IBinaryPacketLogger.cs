namespace Zebra.NGE.API
{
    /// <summary>
    /// NGE APIs call "LogBinaryPacket" APIs to save data.
    /// </summary>
    public interface IBinaryPacketLogger
    {
        /// <summary>
        /// Save a binary array into log.
        /// </summary>
        /// <param name="message">message to be saved.</param>
        void LogBinaryPacket(byte[] message);

        /// <summary>
        /// Save a string into log.
        /// </summary>
        /// <param name="message">message to be saved.</param>
        void LogBinaryPacket(string message);

        /// <summary>
        /// Save a byte into log.
        /// </summary>
        /// <param name="message">byte to be saved.</param>
        void LogBinaryPacket(byte message);

        /// <summary>
        /// Before the NGE APIs send a packet to the reader,
        /// they call "LogForTXRawStart" API to start the packet.
        /// </summary>
        void LogForTXRawStart();

        /// <summary>
        /// After the NGE APIs receive a packet from the reader,
        /// they call "LogForRXRawStart" API to start the packet.
        /// </summary>
        void LogForRXRawStart();

        /// <summary>
        /// If the port emulator wants the NGE APIs TX/RX packets,
        /// it will invoke this API to enable the logging.
        /// </summary>
        /// <param name="filename">The packet data will be saved into this file.</param>
        void EnableLogging(string filename);

        /// <summary>
        /// If the port emulator doesn't want the NGE APIs TX/RX packets,
        /// it will invoke this API to disable the logging.
        /// </summary>
        void DisableLogging();
    }
}

/*
 * Logs frames as lines: a start call writes a new line with a timestamp and the direction, and the
 * byte overloads then append " XX" pairs to that same line. The writer and its lock are static, so
 * every instance writes to one file. When logging is off, writes are skipped without error.
 */
using System;
using System.IO;
using System.Text;

namespace Zebra.NGE.API
{
    /// <summary>
    /// Writes the raw TX/RX frames to a text file as hex. Each part of the layer holds its own
    /// instance, so the file is shared by all of them: logging enabled through Commands also
    /// records the frames BinaryTX sends and PacketProcessor receives.
    /// </summary>
    public class BinaryPacketLogger : IBinaryPacketLogger
    {
        /// <summary>
        /// Guards every open, close and write, so frames from different threads do not interleave
        /// mid-line.
        /// </summary>
        private static readonly object fileLock = new object();
        private static StreamWriter writer;

        public void EnableLogging(string filename)
        {
            lock (fileLock)
            {
                try
                {
                    // Re-enabling logging closes the previous file before the new one is opened.
                    if (writer != null)
                    {
                        writer.Dispose();
                    }
                    // Opens the file in append mode (true). AutoFlush pushes each write to the
                    // file immediately.
                    writer = new StreamWriter(filename, true) { AutoFlush = true };
                }
                catch (Exception e)
                {
                    // Leaves logging disabled before throwing, so later writes are quietly
                    // dropped.
                    writer = null;
                    throw new OperationFailureException("Cannot open packet log file: " + e.Message, NGE_API_STATUS.NGE_API_ENABLE_PACKET_LOGGING_ERROR);
                }
            }
        }

        public void DisableLogging()
        {
            lock (fileLock)
            {
                if (writer != null)
                {
                    writer.Dispose();
                    writer = null;
                }
            }
        }

        public void LogForTXRawStart()
        {
            Write(Environment.NewLine + Stamp() + " TX:");
        }

        public void LogForRXRawStart()
        {
            Write(Environment.NewLine + Stamp() + " RX:");
        }

        public void LogBinaryPacket(byte[] message)
        {
            if (message == null)
            {
                return;
            }
            // Sized at three characters per byte. For example, bytes 0x06, 0xEE become " 06 EE".
            StringBuilder hex = new StringBuilder(message.Length * 3);
            foreach (byte b in message)
            {
                hex.Append(' ').Append(b.ToString("X2"));
            }
            Write(hex.ToString());
        }

        public void LogBinaryPacket(string message)
        {
            Write(Environment.NewLine + Stamp() + " " + message);
        }

        public void LogBinaryPacket(byte message)
        {
            Write(" " + message.ToString("X2"));
        }

        private static string Stamp()
        {
            return DateTime.Now.ToString("HH:mm:ss.fff");
        }

        private static void Write(string text)
        {
            lock (fileLock)
            {
                // Null means logging is off, so the text is discarded.
                if (writer != null)
                {
                    writer.Write(text);
                }
            }
        }
    }
}

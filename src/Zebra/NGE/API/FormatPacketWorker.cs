/*
 * Splits bytes read from an IPort into frames. A binary frame is 0xAA 0xAB, a big-endian 16-bit
 * type, a big-endian 16-bit length, the payload and a big-endian 16-bit CRC checked with
 * NGEUtil.computeCRC. QueueReturnPackets is a loop that runs until RequestStop. It sorts valid
 * frames into SyncPacketQ or ASyncPacketQ and carries a partial frame over to the next read.
 * ReturnSyncPackets parses one read and returns the valid frames directly. ReturnRSMPackets
 * instead collects one frame that starts with 0x02 and takes its length from the second byte. All
 * three read the same port, so bytes taken by one of them are not seen by the others.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Zebra.NGE.API;

namespace Zebra.NGE.API
{
    internal class FormatPacketWorker
    {
        private const byte BIN_API_SOF_FIRST_BYTE = 0xAA;
        private const byte BIN_API_SOF_SECOND_BYTE = 0xAB;
        private const byte RSM_API_SOF_FIRST_BYTE = 0x02;
        /// <summary>
        /// XOR with this mask flips bit 0x0800 of the type. For example, 0x0801 gives 0x0001
        /// (MSG_TYPE_API_COMMAND) and 0x0811 gives 0x0011 (NGE_API_RESPONSE_PACKET).
        /// </summary>
        private const UInt16 NGE_API_MASK_ASYNC_EVENT = 0x0800;
        private const UInt16 MSG_TYPE_API_COMMAND = 0x0001;
        private const UInt16 NGE_API_RESPONSE_PACKET = 0x0011;

        private readonly IPort Connection;
        private IBinaryPacketLogger _Binarylogger = new BinaryPacketLogger();
        private int i = 0;
        /// <summary>
        /// Volatile so that a RequestStop from another thread is seen at the loop's next check.
        /// </summary>
        private volatile bool _shouldStop;
        private static readonly ILogger _logger = LogManager.GetLogger(typeof(NGEApi));
        public event EventHandler AsyncPacketReceived;
        /// <summary>
        /// Filled only by QueueReturnPackets; ConcurrentQueue lets other threads dequeue while the
        /// loop enqueues.
        /// </summary>
        internal ConcurrentQueue<NGE_packet_s> SyncPacketQ = new ConcurrentQueue<NGE_packet_s>();
        internal ConcurrentQueue<NGE_packet_s> ASyncPacketQ = new ConcurrentQueue<NGE_packet_s>();
        NGEUtil nGEutil = new NGEUtil();
        public FormatPacketWorker(IPort Connection)
        {
            this.Connection = Connection;
        }

        /// <summary>
        /// Returns null when the read brings no data, and otherwise the list of frames whose CRC
        /// matched, which may be empty. A frame cut off at the end of this read is dropped, because
        /// nothing is carried over to the next call.
        /// </summary>
        internal List<NGE_packet_s> ReturnSyncPackets()
        {
            List<NGE_packet_s> Packets = new List<NGE_packet_s>();
            byte[] Data = Connection.Read();
            Thread.Sleep(5);
            if (Data == null || Data.Length == 0)
            {
                return null;
            }
            for (int i = 0; i < Data.Length;)
            {
                Thread.Sleep(5);
                NGE_packet_s packet = new NGE_packet_s();
                List<byte> BinLogPacket = new List<byte>();
                BinLogPacket.Add(Data[i]);
                // A byte that is not 0xAA is logged and skipped on its own, so the parser resyncs
                // on the next 0xAA.
                if (Data[i++] == BIN_API_SOF_FIRST_BYTE)
                {
                    // At least five more bytes (second SOF byte plus four header bytes) must
                    // follow, or parsing of this read ends.
                    if (Data.Length <= i + 4)
                        break;
                    BinLogPacket.Add(Data[i]);
                    if (Data[i++] == BIN_API_SOF_SECOND_BYTE)
                    {

                        BinLogPacket.Add(Data[i]);
                        BinLogPacket.Add(Data[i+1]);
                        // The post-increments run left to right, so the first byte is the high
                        // byte: 0x08 then 0x11 gives 0x0811.
                        packet.type = (UInt16)((Data[i++] << 8) | Data[i++]);
                        BinLogPacket.Add(Data[i]);
                        BinLogPacket.Add(Data[i + 1]);
                        packet.length = (UInt16)((Data[i++] << 8) | Data[i++]);
                        // A frame with an oversize length is flagged and never added. Scanning
                        // resumes right after its length field.
                        if (packet.length > 4096)
                        {
                            packet.error = (byte)NGEApiError.NGE_API_PACKET_LENGTH_TOO_LONG;
                            _Binarylogger.LogBinaryPacket("ERROR: NGE_API_PACKET_LENGTH_TOO_LONG");
                            _logger.Error("NGE_API_PACKET_LENGTH_TOO_LONG :" + NGE_API_STATUS.NGE_API_PACKET_LENGTH_TOO_LONG);
                        }
                        else
                        {
                            // The payload and its two CRC bytes must all be in this read, or
                            // parsing stops.
                            if (Data.Length < i + packet.length + 2)
                                break;
                            packet.payload = new byte[packet.length];
                            int j = 0;
                            for (; j < packet.length; j++)
                            {
                                BinLogPacket.Add(Data[j + i]);
                                packet.payload[j] = Data[j + i];
                            }
                            i += j;
                            if (i > Data.Length)
                                break;
                            var calculated_crc = nGEutil.computeCRC(packet);
                            _Binarylogger.LogForRXRawStart();
                            BinLogPacket.Add(Data[i]);
                            BinLogPacket.Add(Data[i+1]);
                            _Binarylogger.LogBinaryPacket(BinLogPacket.ToArray());
                            // A frame whose CRC does not match is logged and left out of the
                            // result.
                            if (calculated_crc != ((Data[i++] << 8) | Data[i++]))
                            {
                                _Binarylogger.LogBinaryPacket("ERROR: NGE_API_ERROR_CRC_ERROR");                               
                                packet.error = (byte)NGEApiError.NGE_API_ERROR_CRC_ERROR;
                               _logger.Error("NGE_API_ERROR_CRC_ERROR :" + NGE_API_STATUS.NGE_API_ERROR_CRC_ERROR);
                            }
                            else
                            {
                                _Binarylogger.LogBinaryPacket("CRC Check Success");
                                Packets.Add(packet);
                            }
                            
                        }
                    }
                    else
                    {
                        _Binarylogger.LogBinaryPacket("ERROR: BIN_API_2ST_SOF_BYTE");
                    }

                }
                else
                {
                    _Binarylogger.LogBinaryPacket("ERROR: BIN_API_1ST_SOF_BYTE not r");
                }



            }
            return Packets;
        }

        /// <summary>
        /// The test is strictly greater than the timeout and uses wall-clock DateTime.Now, so a
        /// change to the system clock shifts the result.
        /// </summary>
        private bool IsTimerExpired(DateTime startTime, int timeOut)
        {
            if ((int)(DateTime.Now - startTime).TotalMilliseconds > timeOut)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Works in three timed phases: wait up to 2.5 s for a 0x02 byte, then wait up to 2.5 s for
        /// more than two bytes, then read until the length byte's count is reached. Whatever has
        /// been collected is returned when a phase times out, possibly an empty list.
        /// </summary>
        internal List<byte> ReturnRSMPackets()
        {
            List<byte> RSMPacket = new List<byte>();
            bool bfirstBytedetected = false;
            DateTime startTime = DateTime.Now;

            //Wait until start of Frame is detected before proceeding
            //If its not detected within some seconds, just return an empty packet
            while (true)
            {
                if (IsTimerExpired(startTime, 2500))// Timeout 2.5 secs
                {
                    break;
                }
                byte[] Data = Connection.Read();
                if (Data == null || Data.Length == 0)
                    continue;

                // Bytes before the first 0x02 in a chunk are dropped; that byte and every later
                // byte in the chunk are kept.
                for (int i = 0; i < Data.Length; i++)
                {
                    if (Data[i] == RSM_API_SOF_FIRST_BYTE)
                    {
                        bfirstBytedetected = true;
                    }
                    if (bfirstBytedetected)
                    {
                        RSMPacket.Add(Data[i]);
                    }
                }
                if (bfirstBytedetected)
                {
                    break;
                }
            }
            // Start of Frame is detected. Now look for the Length byte under 2.5 seconds
            //If Len is not detected send back RSMpacket as is
            if (!bfirstBytedetected)
                return RSMPacket;
            byte[] Data1;
            startTime = DateTime.Now;
            while (true)
            {
                // More than two bytes means the SOF byte, the length byte and at least one more
                // have arrived.
                if (RSMPacket.Count > 2 || IsTimerExpired(startTime, 2500))// Timeout 2.5 secs
                {
                    break;
                }

                Data1 = Connection.Read();
                if (Data1 == null || Data1.Length == 0)
                    continue;

                for (int i1 = 0; i1 < Data1.Length; i1++)
                {
                    RSMPacket.Add(Data1[i1]);
                }
            }

            if (RSMPacket.Count < 2)
                return RSMPacket;
            // Calculate the total packet length from Start of Frame and length byte detected
            int totElement = Convert.ToInt32(RSMPacket[1] + 3);
            // The total frame size is the length byte plus 3. For example, a length byte of 4
            // gives 7 bytes; with 3 already collected, 4 remain.
            int remainingBytes = totElement - RSMPacket.Count;
            while (remainingBytes > 0)
            {
                startTime = DateTime.Now;
                byte[] Data = null;
                while (true)
                {
                    // Each full second without data counts as one byte. With 4 bytes remaining and
                    // a silent device, the method returns after about 4 s.
                    if (IsTimerExpired(startTime, 1000))// wait 1 sec
                    {
                        remainingBytes--;
                        break;
                    }
                    Data = Connection.Read();
                    if (Data == null || Data.Length == 0)
                        continue;
                    break;
                }
                if (Data == null)
                    continue;
                // All bytes of a chunk are added, so the result can be longer than the computed
                // total if the device sent more.
                for (int i = 0; i < Data.Length; i++)
                {
                    remainingBytes--;
                    RSMPacket.Add(Data[i]);
                }
            }
            return RSMPacket;
        }

        /// <summary>
        /// Runs until RequestStop is called and sorts every CRC-valid binary frame into one of the
        /// two queues. Each parse step is wrapped in try/catch, so an exception is logged and
        /// scanning goes on from the current index.
        /// </summary>
        internal void QueueReturnPackets()
        {
            List<byte> leftOverbytes = new List<byte>();
            while (!_shouldStop)
            {

                byte[] Data = Connection.Read();
                if (Data == null || Data.Length == 0)
                {
                    // Sleeping 10 ms when there is no data keeps the loop from spinning on an
                    // empty port.
                    Thread.Sleep(10);
                    continue;
                }
                // Saved bytes are put in front of the new data, so a frame split across two reads
                // is parsed whole.
                if (leftOverbytes != null && leftOverbytes.Count > 0)
                {
                    List<byte> tempDataArray = new List<byte>();
                    tempDataArray.AddRange(leftOverbytes);
                    leftOverbytes = null;
                    tempDataArray.AddRange(Data);
                    Data = new byte[tempDataArray.Count];
                    Data = tempDataArray.ToArray();
                }
                for (int i = 0; i < Data.Length;)
                {

                    try
                    {
                        List<byte> BinLogPacket = new List<byte>();
                        NGE_packet_s packet = new NGE_packet_s();
                        BinLogPacket.Add(Data[i]);
                        if (Data[i++] == BIN_API_SOF_FIRST_BYTE)
                        {
                            if (Data.Length <= i + 4)
                            {
                                // Fewer than five bytes follow the SOF byte: the tail from the
                                // 0xAA (i - 1) to the end is saved for the next read.
                                leftOverbytes = new List<byte>();
                                for (int temp = i - 1; temp < Data.Length; temp++)
                                {
                                    leftOverbytes.Add(Data[temp]);
                                }
                                break;
                            }
                            BinLogPacket.Add(Data[i]);
                            if (Data[i++] == BIN_API_SOF_SECOND_BYTE)
                            {
                                BinLogPacket.Add(Data[i]);
                                BinLogPacket.Add(Data[i+1]);
                                packet.type = (UInt16)((Data[i++] << 8) | Data[i++]);
                                BinLogPacket.Add(Data[i]);
                                BinLogPacket.Add(Data[i + 1]);
                                packet.length = (UInt16)((Data[i++] << 8) | Data[i++]);

                                if (Data.Length < i + packet.length + 2)
                                {
                                    leftOverbytes = new List<byte>();
                                    // Six header bytes have been used by now, so i - 6 points back
                                    // to the 0xAA and the whole frame is saved for the next read.
                                    for (int temp = i - 6; temp < Data.Length; temp++)
                                    {
                                        leftOverbytes.Add(Data[temp]);
                                    }
                                    break;
                                }
                                if (packet.length > 4096)
                                {
                                    packet.error = (byte)NGEApiError.NGE_API_PACKET_LENGTH_TOO_LONG;
                                    _Binarylogger.LogBinaryPacket("ERROR: NGE_API_PACKET_LENGTH_TOO_LONG");
                                    _logger.Error("NGE_API_PACKET_LENGTH_TOO_LONG :" + NGE_API_STATUS.NGE_API_PACKET_LENGTH_TOO_LONG);
                                }
                                else
                                {
                                    packet.payload = new byte[packet.length];
                                    int j = 0;
                                    for (; j < packet.length; j++)
                                    {
                                        BinLogPacket.Add(Data[j + i]);
                                        packet.payload[j] = Data[j + i];
                                    }
                                    i += j;
                                    if (i > Data.Length)
                                        break;
                                    var calculated_crc = nGEutil.computeCRC(packet);
                                    _Binarylogger.LogForRXRawStart();
                                    BinLogPacket.Add(Data[i]);
                                    BinLogPacket.Add(Data[i+1]);
                                    _Binarylogger.LogBinaryPacket(BinLogPacket.ToArray());
                                    if (calculated_crc != ((Data[i++] << 8) | Data[i++]))
                                    {
                                        _Binarylogger.LogBinaryPacket("ERROR: NGE_API_ERROR_CRC_ERROR");
                                        packet.error = (byte)NGEApiError.NGE_API_ERROR_CRC_ERROR;
                                        _logger.Error("NGE_API_ERROR_CRC_ERROR :" + NGE_API_STATUS.NGE_API_ERROR_CRC_ERROR);
                                    }
                                    else
                                    {

                                        _Binarylogger.LogBinaryPacket("CRC Check Success");
                                        var PACKET_NGE_API_MASK_ASYNC_EVENT = packet.type;
                                        // Type 0x0801 is a command-type frame that is sorted by
                                        // sub-type below. Type 0x0811 goes to the sync queue. Any
                                        // other type, including 0x0001 and 0x0011, whose XOR sets
                                        // 0x0800, goes to the async queue.
                                        if ((PACKET_NGE_API_MASK_ASYNC_EVENT ^ NGE_API_MASK_ASYNC_EVENT) == MSG_TYPE_API_COMMAND)
                                        {
                                            // Example: payload bytes 0x08 0x01 give 2048 + 1 -
                                            // 2048 = 1, which goes to SyncPacketQ. A sub-type
                                            // missing from both case lists is dropped without
                                            // being queued.
                                            UInt16 sub_type = (UInt16)(packet.payload[0] * 256 + packet.payload[1] - 2048);
                                            switch (sub_type)
                                            {
                                                case 0x0001:
                                                case 0x0002:
                                                case 0x0003:
                                                case 0x0004:
                                                case 0x0006:
                                                case 0x0007:
                                                case 0x0008:
                                                case 0x000B:
                                                case 0x000D:
                                                case 0x0010:
                                                case 0x0014:
                                                case 0x0015:
                                                case 0x00D0:
                                                    SyncPacketQ.Enqueue(packet);
                                                    break;

                                                case 0x0009:
                                                case 0x000A:
                                                case 0x000C:
                                                case 0x000E:
                                                case 0x000F:
                                                case 0x0012:
                                                case 0x0013:
                                                case 0x0016:
                                                    ASyncPacketQ.Enqueue(packet);
                                                    break;

                                                case 0x00D2:
                                                case 0x00D3:
                                                case 0x00D4:
                                                    ASyncPacketQ.Enqueue(packet);
                                                    break;
                                            }
                                        }
                                        else if ((PACKET_NGE_API_MASK_ASYNC_EVENT ^ NGE_API_MASK_ASYNC_EVENT) == NGE_API_RESPONSE_PACKET)
                                        {
                                            SyncPacketQ.Enqueue(packet);
                                        }
                                        else
                                        {
                                            ASyncPacketQ.Enqueue(packet);
                                        }
                                    }

                                }
                                // By this point i is past the CRC, or past the length field for an
                                // oversize frame, so scanning continues from the next frame.
                                continue;

                            }
                            else
                            {
                                _Binarylogger.LogBinaryPacket("ERROR: BIN_API_2ST_SOF_BYTE");
                                _logger.Info("ERROR: BIN_API_2ST_SOF_BYTE");
                            }

                        }
                        else
                        {
                            _Binarylogger.LogBinaryPacket("ERROR: BIN_API_1ST_SOF_BYTE not r");
                            _logger.Info("ERROR: BIN_API_1ST_SOF_BYTE not r");
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Info("ERROR: while formatting or queuing packet:" + ex.Message + "Queue Size:" + ASyncPacketQ.Count);
                    }
                }
            }
        }
        /// <summary>
        /// The flag is checked only before each Read, so the loop ends after it finishes the chunk
        /// it is parsing.
        /// </summary>
        public void RequestStop()
        {
            _shouldStop = true;
        }
        /// <summary>
        /// Only clears the flag. QueueReturnPackets must be called again if its loop has already
        /// exited.
        /// </summary>
        public void RequestStart()
        {
            _shouldStop = false;
        }
    }
}

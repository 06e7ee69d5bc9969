/*
 * Turns raw bytes from an IPort into NGE_packet_s packets. Each frame is 0xAA 0xAB, a big-endian
 * 16-bit type, a big-endian 16-bit payload length, the payload and a big-endian 16-bit CRC, which
 * is checked with NGEUtil.computeCRC. RunFormatLoop is the long-running path: it reads chunk after
 * chunk and carries an incomplete trailing frame over to the next read. It then sorts each valid
 * packet into SyncQueue or AsyncQueue, which BinaryRX drains from other threads. RequestStop and
 * RequestStart flip the volatile flag the loop checks before each read. ReadPackets parses a
 * single read with no carry-over, and ReadFrameBytes gathers a different frame that starts at 0x02
 * and carries its own length byte.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Zebra.NGE.API;

internal class PacketProcessor 
{
    private static readonly ILogger logger = LogManager.GetLogger(typeof(NGEApi));
    public event EventHandler AsyncPacketReceived;
    private IBinaryPacketLogger mBinaryPacketLogger = new BinaryPacketLogger();

    /// <summary>
    /// Filled by RunFormatLoop and drained by BinaryRX on other threads, which is why both are
    /// concurrent queues; which of the two a packet goes to is decided by the type switch in
    /// RunFormatLoop.
    /// </summary>
    internal ConcurrentQueue<NGE_packet_s> SyncQueue = new ConcurrentQueue<NGE_packet_s>() ;
    internal ConcurrentQueue<NGE_packet_s> AsyncQueue = new ConcurrentQueue<NGE_packet_s>() ;

    private NGEUtil util = new NGEUtil();

    private int mReceivedCount;
    
    private IPort PortHandle;

    public PacketProcessor(IPort Connection)
    {
        PortHandle = Connection;
    }

    /// <summary>
    /// Parses one read's bytes without carrying anything over: returns null when the read is empty,
    /// otherwise the CRC-valid packets found, possibly none. A frame cut off by the chunk end stops
    /// parsing and is lost, and each pass of the loop also sleeps 5 ms.
    /// </summary>
    internal List<NGE_packet_s> ReadPackets()
    {            
        List<NGE_packet_s> packets = new List<NGE_packet_s>();
                  

        byte[] rcv = PortHandle.Read();
        Thread.Sleep(5);
        if (rcv == null || rcv.Length == 0)
        {
            return null;
        }
        for (int i = 0; i < rcv.Length; ) {
            Thread.Sleep(5);
            NGE_packet_s packet = new NGE_packet_s();
         var rawpacket = new List<byte>();
            
            rawpacket.Add(rcv[i]);


            // i moves past every byte it tests, so after a failed 0xAA or 0xAB check scanning
            // resumes at the next byte.
            if (rcv[i++] == 170)
            {    
                rawpacket.Add(rcv[i]);
                if (rcv[i++] == 171)
                {                        
                    rawpacket.Add(rcv[i]);
                    rawpacket.Add(rcv[i + 1]);
                    // C# evaluates the operands left to right, so the first byte is the high byte:
                    // 08 01 gives 0x0801, which is 2049.
                    packet.type =(ushort) ((rcv[i++] << 8) | rcv[i++]);

                    rawpacket.Add(rcv[i]);
                    rawpacket.Add(rcv[i + 1]);
                    packet.length = (ushort)((rcv[i++] << 8) | rcv[i++]);

                    // continue resumes scanning right after the length field, so the claimed
                    // payload bytes are searched for a new frame start.
                    if (packet.length > 4096)
                    {
                        packet.error = (byte)NGE_API_STATUS.NGE_API_PACKET_LENGTH_TOO_LONG;//error inserted here so is caught by api
                        mBinaryPacketLogger.LogBinaryPacket("ERROR: NGE_API_PACKET_LENGTH_TOO_LONG");
                        logger.Error("NGE_API_PACKET_LENGTH_TOO_LONG :" + NGE_API_STATUS.NGE_API_PACKET_LENGTH_TOO_LONG.ToString());
                        continue;
                    }

                    // Needs the payload and both CRC bytes in this chunk; a frame at offset 0 has
                    // i = 6 here, so a length of 10 needs at least 18 bytes.
                    if (rcv.Length < i + packet.length + 2) {
                        break;
                    }
                    packet.payload = new byte[packet.length];
                    var j = 0;
                    for (; j < packet.length; j++)
                    {
                        rawpacket.Add(rcv[j + i]);
                        packet.payload[j] = rcv[j + i];
                    }
                    i += (int)j;
                    if (i > rcv.Length) {
                        break;
                    }
                    var computedCRC = util.computeCRC(packet);
                    
                    mBinaryPacketLogger.LogForRXRawStart();
                    rawpacket.Add(rcv[i]);
                    rawpacket.Add(rcv[i+1]);
                    mBinaryPacketLogger.LogBinaryPacket(rawpacket.ToArray());
                    // On a mismatch the packet is logged and dropped; i has already moved past the
                    // CRC, so the next frame follows.
                    if (computedCRC != ((rcv[i++] << 8) | rcv[i++]))
                    {
                        mBinaryPacketLogger.LogBinaryPacket("ERROR: NGE_API_ERROR_CRC_ERROR");
                        packet.error = (byte)NGE_API_STATUS.NGE_API_ERROR_CRC_ERROR;    //error inserted here so is caught by api
                        logger.Error("NGE_API_ERROR_CRC_ERROR :" + NGE_API_STATUS.NGE_API_ERROR_CRC_ERROR.ToString());
                    }
                    else
                    {
                        mBinaryPacketLogger.LogBinaryPacket("CRC Check Success");
                        packets.Add(packet);
                    }
                    
                }  
                else
                {
                    mBinaryPacketLogger.LogBinaryPacket("ERROR: BIN_API_2ST_SOF_BYTE");
                }
            }
            else 
            {
                mBinaryPacketLogger.LogBinaryPacket("ERROR: BIN_API_1ST_SOF_BYTE not r");
                
            }
            
        }

        return packets;
    }



    /// <summary>
    /// Elapsed milliseconds are truncated to int and compared with &gt;, so exactly timeoutMs is
    /// not yet a timeout.
    /// </summary>
    private bool IsTimeOut(DateTime startTime, int timeoutMs)
    {
        if ((int)(DateTime.Now - startTime).TotalMilliseconds > timeoutMs)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Collects one frame that starts at 0x02 and whose total size is its second byte plus 3; for
    /// example, 02 05 means 8 bytes. The list is returned as gathered: empty if no 0x02 comes
    /// within 2500 ms, shorter than 2 if the length byte never arrives, and otherwise possibly
    /// short of that size or past it.
    /// </summary>
    internal List<byte> ReadFrameBytes()
    {
        
        List<byte> rcv = new List<byte>();
        bool start = false;
        var startTime = DateTime.Now;
        while (true)
        {
            if (IsTimeOut(startTime, 2500))
            {
                break;
            }
            byte[] itemsRead = PortHandle.Read();
            if (itemsRead == null || itemsRead != null && itemsRead.Length == 0)
            {
                continue;
            }
            // From the first 0x02 in a chunk, that byte and all later bytes of the chunk are kept,
            // and earlier ones are discarded.
            for (int i = 0; i < itemsRead.Length; i++)
            {
                if (itemsRead[i] == 0x02)
                {
                    start = true;
                }
                if (start)
                {
                    rcv.Add(itemsRead[i]);
                }
                
            }
            if (start)
            {
                break;
            }
        }
        if (!start)
        {
            return rcv;
        }
        startTime = DateTime.Now;
        while (true)
        {
            // Waits up to 2500 ms for at least 3 bytes so that rcv[1], the length byte, is
            // present.
            if (rcv.Count > 2 || IsTimeOut(startTime, 2500))
            {
                break;
            }
            byte[] result = PortHandle.Read();
            if(result == null || result != null && result.Length == 0)
            {
                continue;
            }
            for (int i = 0; i < result.Length; i++)
            {
                rcv.Add(result[i]);
            }
        }
        if (rcv.Count < 2)
        {
            return rcv;
        }
        var len = rcv[1] + 3;
        var remainingLen = len - rcv.Count;

        // Each added byte, and each 1000 ms without data, lowers remainingLen by one, so silence
        // ends the loop after about one second per missing byte. Whole chunks are appended: for
        // len 8 with 7 bytes held, a 3-byte chunk leaves 10 bytes and remainingLen at -2.
        while (remainingLen > 0 && rcv.Count < len)
        {
            startTime = DateTime.Now;
            byte[] item = null;
            bool timedOut = false;
            do
            {
                if (IsTimeOut(startTime, 1000))
                {
                    remainingLen--;
                    timedOut = true;
                    break;
                }
                item = PortHandle.Read();
            } while (item == null || item != null && item.Length == 0);

            if (timedOut)
            {
                continue;
            }
            
            for (int i = 0; i < item.Length; i++)
            {
                remainingLen--;
                rcv.Add(item[i]);
                

            }
        }

        return rcv;
    }

    /// <summary>
    /// Reads until RequestStop, puts any bytes held back from the previous chunk in front of the
    /// new ones, and walks the result frame by frame. A frame cut off by the chunk end is copied
    /// from its 0xAA into bufferedRawData and the rest of the chunk is abandoned, so that frame is
    /// parsed whole on the next pass. Bad start bytes, over-long lengths and CRC mismatches are
    /// logged and skipped; valid packets are queued by type.
    /// </summary>
    internal void RunFormatLoop()
    {           
        
        var bufferedRawData = new List<byte>();
        // The flag is checked only between reads, so a stop takes effect after the current Read
        // returns and its chunk is processed.
        while (!stopRequested)
        {
            byte[] rcv = PortHandle.Read();
            if(rcv == null || rcv.Length == 0)
            {
                continue;
            }
            // bufferedRawData is nulled once merged so the held bytes are used only once; a new
            // list is made if this chunk also ends mid-frame.
            if (bufferedRawData != null && bufferedRawData.Count > 0)
            {
                var mergedBuffer = new List<byte>();
                mergedBuffer.AddRange(bufferedRawData);
                bufferedRawData = null;
                mergedBuffer.AddRange(rcv);
                rcv = new byte[mergedBuffer.Count];
                rcv = mergedBuffer.ToArray();
               
            }              
            for (int i = 0; i < rcv.Length; )
            {                    
                
                try
                {                        
                    var rawpacket = new List<byte>();
                    NGE_packet_s packet = new NGE_packet_s();

                    rawpacket.Add(rcv[i]);                        

                    if (rcv[i++] == 170)
                    {
                        // The 0xAB byte and the four type and length bytes sit at i to i + 4; if
                        // the chunk ends sooner, the frame is kept from its 0xAA at i - 1. For
                        // example, a chunk AA AB 08 has i = 1 and 3 <= 5, so all three bytes carry
                        // over.
                        if (rcv.Length <= i + 4)
                        {
                            bufferedRawData = new List<byte>();
                            for (int j = i - 1; j < rcv.Length; j++)
                            {
                                bufferedRawData.Add(rcv[j]);
                            }
                            break;
                        }
                        rawpacket.Add(rcv[i]);
                        
                        if (rcv[i++] == 171)
                        {                                                                
                            rawpacket.Add(rcv[i]);
                            rawpacket.Add(rcv[i + 1]);
                            packet.type = (ushort)((rcv[i++] << 8) + rcv[i++]);
                                                            
                            rawpacket.Add(rcv[i]);
                            rawpacket.Add(rcv[i + 1]);
                            packet.length = (ushort)((rcv[i++] << 8) + rcv[i++]);
                            
                            // After the six-byte header, i - 6 is this frame's 0xAA. Only lengths
                            // that would be accepted are buffered, so an over-long length is
                            // rejected below instead of waiting for more data.
                            if (packet.length <= 4096 && rcv.Length < i + packet.length + 2) {
                                bufferedRawData = new List<byte>();
                                for (int t = i - 6; t < rcv.Length; t++)
                                {
                                    bufferedRawData.Add(rcv[t]);
                                }
                                break;
                            }
                            if (packet.length > 4096)
                            {
                                packet.error = (byte)NGE_API_STATUS.NGE_API_PACKET_LENGTH_TOO_LONG;//error inserted here so is caught by api
                                mBinaryPacketLogger.LogBinaryPacket("ERROR: NGE_API_PACKET_LENGTH_TOO_LONG");
                                logger.Error("NGE_API_PACKET_LENGTH_TOO_LONG :" + NGE_API_STATUS.NGE_API_PACKET_LENGTH_TOO_LONG.ToString());
                                // continue rescans from the byte after the length field.
                                continue;
                            }

                            packet.payload = new byte[packet.length];
                            var j = 0;
                            for (; j < packet.length; j++)
                            {
                                rawpacket.Add(rcv[j + i]);
                                packet.payload[j] = rcv[j + i];
                            }
                            i += (int)j;
                            if (i > rcv.Length)
                            {
                                break;
                            }
                            var computedCRC = util.computeCRC(packet);
                            
                            mBinaryPacketLogger.LogForRXRawStart();                                
                            rawpacket.Add(rcv[i]);
                            rawpacket.Add(rcv[i + 1]);
                            mBinaryPacketLogger.LogBinaryPacket(rawpacket.ToArray());
                            if (computedCRC != ((rcv[i++] << 8) + rcv[i++]))
                            {
                                mBinaryPacketLogger.LogBinaryPacket("ERROR: NGE_API_ERROR_CRC_ERROR");
                                packet.error = (byte)NGE_API_STATUS.NGE_API_ERROR_CRC_ERROR; //error inserted here so is caught by api
                                logger.Error("NGE_API_ERROR_CRC_ERROR :" + NGE_API_STATUS.NGE_API_ERROR_CRC_ERROR.ToString());
                                continue;
                            }
                            else {
                                mBinaryPacketLogger.LogBinaryPacket("CRC Check Success");
                            }
                            // Received types carry bit 0x0800 (2048), and XOR removes it: 2049
                            // becomes 1 and 2065 becomes 17. A type without that bit gains it,
                            // lands at 2048 or above and goes to AsyncQueue.
                            var actualType = packet.type ^ 2048;
                            switch (actualType)
                            {
                                case 1:

                                    // The first two payload bytes, minus 2048, pick the queue. For
                                    // example, 08 09 (2057, as sent by txStartCmd) gives 9 and
                                    // goes to AsyncQueue, while 08 01 (2049, txSetCMD) gives 1 and
                                    // goes to SyncQueue. Unlisted codes, including values below
                                    // 2048 that wrap as ushort, are dropped. A payload shorter
                                    // than two bytes throws into the catch, which moves on to the
                                    // next frame.
                                    var ackedCommand = (ushort)((packet.payload[0] * 256) + packet.payload[1] - 2048);

                                    switch (ackedCommand)
                                    {
                                        case 1:
                                        case 2:
                                        case 3:
                                        case 4:
                                        case 6:
                                        case 7:
                                        case 8:
                                        case 11:
                                        case 13:
                                        case 16:
                                        case 20:
                                        case 21:
                                        case 208:

                                            SyncQueue.Enqueue(packet);

                                            break;

                                        case 9:
                                        case 10:
                                        case 12:
                                        case 14:
                                        case 15:
                                        case 18:
                                        case 19:
                                        case 22:
                                        case 210:
                                        case 211:
                                        case 212:
                                            AsyncQueue.Enqueue(packet);
                                            break;

                                        default:
                                            break;
                                    }
                                    

                                    break;
                                case 17:
                                    SyncQueue.Enqueue(packet);
                                    break;
                                default:
                                    AsyncQueue.Enqueue(packet);

                                    break;
                            }
                            
                        }  
                        else
                        {
                            mBinaryPacketLogger.LogBinaryPacket("ERROR: BIN_API_2ST_SOF_BYTE");
                            logger.Info("ERROR: BIN_API_2ST_SOF_BYTE");
                        }
                    }
                    else 
                    {
                        mBinaryPacketLogger.LogBinaryPacket("ERROR: BIN_API_1ST_SOF_BYTE not r");
                        logger.Info("ERROR: BIN_API_1ST_SOF_BYTE not r");
                    }
                }
                catch(Exception ex)
                {
                    logger.Info("ERROR: while formatting or queuing packet:" + ex.Message + 
                                                "Queue Size:"+AsyncQueue.Count);
                    continue;
                }
                
            }

        }

    }

    /// <summary>
    /// volatile so that a RequestStop from another thread is seen at the loop's next check.
    /// </summary>
    private volatile bool stopRequested = false;
    public void RequestStop()
    {
        stopRequested = true;
    }
    /// <summary>
    /// Must be called before starting a new loop thread after a stop, otherwise RunFormatLoop
    /// returns at once.
    /// </summary>
    public void RequestStart()
    {
        stopRequested = false;
    }


}

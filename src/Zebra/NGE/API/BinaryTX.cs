/*
 * Encodes commands into the AA AB framed format that PacketProcessor parses: a big-endian 16-bit
 * type, a big-endian 16-bit payload length, the payload and a big-endian 16-bit CRC. Each tx
 * helper fixes a command type of 2048 plus a small code (2049 to 2059, and 2261 for reboot) and
 * passes its payload to WriteCmd, which frames, logs and writes it to Connection.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zebra.NGE.API
{
    public class BinaryTX
    {
        public IPort Connection;
        private NGEUtil util = new NGEUtil();
        private IBinaryPacketLogger mBinaryPacketLogger = new BinaryPacketLogger();

        public BinaryTX(IPort connection)
        {
            Connection = connection;
        }

        

        public NGE_API_STATUS txSetNVMCmd(List<byte> payload)
        {
            ushort cmdType = 2051;

            return WriteCmd(cmdType, payload);
        }

        /// <summary>
        /// Discards WriteCmd's result and returns the status with value 0 itself.
        /// </summary>
        public NGE_API_STATUS txSetCMD(List<byte> payload)
        {
            int ret = 0;
            ushort cmdType = 2049;

            WriteCmd(cmdType, payload);


            return (NGE_API_STATUS)ret;
        }
        /// <summary>
        /// Sends the parameter ID as two big-endian bytes; for example, paramID 0x1234 gives the
        /// payload 12 34.
        /// </summary>
        public NGE_API_STATUS txGetCMD(ushort paramID)
        {
            ushort cmdType = 2050;

            List<byte> payload = new List<byte>();

            payload.Add((byte)((paramID & 0xFF00) / 256));
            payload.Add((byte)(paramID & 0x00FF));

            return WriteCmd(cmdType, payload);
        }
        public NGE_API_STATUS txGetNVMCmd(ushort paramID)
        {
            ushort cmdType = 2052;

            List<byte> payload = new List<byte>();

            payload.Add((byte)((paramID & 0xFF00) / 256));
            payload.Add((byte)(paramID & 0x00FF));

            return WriteCmd(cmdType, payload);
        }

        public NGE_API_STATUS txStartCmd()
        {
            ushort cmdType = 2057;

            return WriteCmd(cmdType, null);
        }
        public NGE_API_STATUS txStopCmd()
        {
            ushort cmdType = 2056;

            return WriteCmd(cmdType, null);
        }
        public NGE_API_STATUS txResetdbCmd()
        {
            ushort cmdType = 2059;

            return WriteCmd(cmdType, null);
        }
        public NGE_API_STATUS txPauseCmd()
        {
            ushort cmdType = 2054;

            return WriteCmd(cmdType, null);
        }
        public NGE_API_STATUS txResumeCmd()
        {
            ushort cmdType = 2055;

            return WriteCmd(cmdType, null);
        }

       

        /// <summary>
        /// Builds the whole frame in one list so the CRC can be computed over it before the CRC
        /// bytes are appended, then logs it and writes it in a single Write call. For example,
        /// txStartCmd produces AA AB 08 09 00 00 plus two CRC bytes, 8 bytes in all. Only the low
        /// 16 bits of the payload count go into the length field. The returned status is the enum
        /// value 0 on every path.
        /// </summary>
        public NGE_API_STATUS WriteCmd(ushort cmdType, List<byte> payload)
        {
            int ret = 0;
            int payloadLen = 0;
            if (payload != null && payload.Count > 0)
            {
                payloadLen = payload.Count;
            }

            ushort crc;
            List<byte> packetBuf = new List<byte>();


            packetBuf.Add((byte)0xAA);
            packetBuf.Add((byte)0xAB);
            packetBuf.Add((byte)((cmdType & 0xFF00) >> 8));
            packetBuf.Add((byte)(cmdType & 0x00FF));
            packetBuf.Add((byte)((payloadLen & 0xFF00) >> 8));
            packetBuf.Add((byte)(payloadLen & 0x00FF));
            if (payload != null)
            {
                packetBuf.AddRange(payload);
            }
            
            // The CRC covers the 4 + payloadLen bytes after the AA AB start bytes (type, length,
            // payload). With an empty payload that is 4 bytes.
            crc = util.computeCRC(4 + payloadLen, packetBuf.ToArray());
            packetBuf.Add((byte)((crc & 0xFF00) >> 8));
            packetBuf.Add((byte)(crc & 0x00FF));


            mBinaryPacketLogger.LogForTXRawStart();
            mBinaryPacketLogger.LogBinaryPacket(packetBuf.ToArray());

            Connection.Write(packetBuf.ToArray(), 0, packetBuf.Count);

            return (NGE_API_STATUS)ret;
        }


        public NGE_API_STATUS txRebootCmd()
        {
            ushort cmdType = 2261;

            return WriteCmd(cmdType, null);
        }
    }

}

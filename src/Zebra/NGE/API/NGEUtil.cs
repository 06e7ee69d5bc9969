using System;
using System.Collections.Generic;

namespace Zebra.NGE.API
{
    /// <summary>
    /// Big-endian field helpers, the frame CRC and the ACK check shared by the transmit and receive
    /// sides.
    /// </summary>
    public class NGEUtil
    {
        public UInt16 readIn16BitValue(byte[] buffer, ref int index)
        {
            UInt16 value = (UInt16)((buffer[index] << 8) | buffer[index + 1]);
            index += 2;
            return value;
        }

        public UInt32 readIn32BitValue(byte[] buffer, ref int index)
        {
            UInt32 value = ((UInt32)buffer[index] << 24) | ((UInt32)buffer[index + 1] << 16) |
                           ((UInt32)buffer[index + 2] << 8) | buffer[index + 3];
            index += 4;
            return value;
        }

        public UInt64 readIn64BitValue(byte[] buffer, ref int index)
        {
            UInt64 value = 0;
            for (int i = 0; i < 8; i++)
            {
                value = (value << 8) | buffer[index + i];
            }
            index += 8;
            return value;
        }

        public void writeIn16BitValue(UInt16 value, List<byte> payload)
        {
            payload.Add((byte)(value >> 8));
            payload.Add((byte)value);
        }

        public void writeIn32BitValue(UInt32 value, List<byte> payload)
        {
            payload.Add((byte)(value >> 24));
            payload.Add((byte)(value >> 16));
            payload.Add((byte)(value >> 8));
            payload.Add((byte)value);
        }

        public void writeIn64BitValue(UInt64 value, List<byte> payload)
        {
            for (int shift = 56; shift >= 0; shift -= 8)
            {
                payload.Add((byte)(value >> shift));
            }
        }

        /// <summary>
        /// CRC of a received frame: type (2), length (2) and the payload, the same bytes the
        /// transmit side covers.
        /// </summary>
        public UInt16 computeCRC(NGE_packet_s packet)
        {
            UInt16 crc = 0xFFFF;
            crc = Update(crc, (byte)(packet.type >> 8));
            crc = Update(crc, (byte)packet.type);
            crc = Update(crc, (byte)(packet.length >> 8));
            crc = Update(crc, (byte)packet.length);
            if (packet.payload != null)
            {
                for (int i = 0; i < packet.payload.Length; i++)
                {
                    crc = Update(crc, packet.payload[i]);
                }
            }
            return crc;
        }

        /// <summary>
        /// CRC of count bytes of a frame buffer that starts with AA AB; the start bytes are skipped,
        /// so count is 4 + payload length.
        /// </summary>
        public UInt16 computeCRC(int count, byte[] frame)
        {
            UInt16 crc = 0xFFFF;
            for (int i = 2; i < 2 + count; i++)
            {
                crc = Update(crc, frame[i]);
            }
            return crc;
        }

        /// <summary>
        /// CRC-16/CCITT-FALSE step: polynomial 0x1021, most significant bit first, start 0xFFFF,
        /// no reflection and no final XOR.
        /// </summary>
        private static UInt16 Update(UInt16 crc, byte value)
        {
            crc ^= (UInt16)(value << 8);
            for (int bit = 0; bit < 8; bit++)
            {
                crc = (crc & 0x8000) != 0 ? (UInt16)((crc << 1) ^ 0x1021) : (UInt16)(crc << 1);
            }
            return crc;
        }

        /// <summary>
        /// An ACK is a type 0x0801 frame whose payload is 0x08, the low byte of the command it
        /// answers (cmd), and a status byte: 0 is success, any other value is the radio's
        /// NGE_API_STATUS code.
        /// </summary>
        public NGE_API_STATUS checkACK(int cmd, NGE_packet_s packet)
        {
            if (packet.type != 0x0801)
            {
                return NGE_API_STATUS.NGE_API_ERROR_UNEXPECTED_PACKET;
            }
            if (packet.payload == null || packet.payload.Length < 3)
            {
                return NGE_API_STATUS.NGE_API_ERROR_RECEIVE_ACK_ERROR;
            }
            if (((packet.payload[0] << 8) | packet.payload[1]) != (0x0800 | cmd))
            {
                return NGE_API_STATUS.NGE_API_ERROR_SER_ACK_NO_MATCH_CMD;
            }
            if (packet.payload[2] != 0)
            {
                return (NGE_API_STATUS)packet.payload[2];
            }
            return NGE_API_STATUS.NGE_API_STATUS_SUCCESS;
        }
    }
}

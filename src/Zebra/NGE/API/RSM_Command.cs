using System;
using System.Collections.Generic;

namespace Zebra.NGE.API
{
    /// <summary>
    /// One firmware-update command. The payload is a record as the image file holds it: length
    /// (2), command code (rsmOpcode, 0x64 for flash records), status (0), flash operation
    /// (flashOpcode) and its data. On the line it goes as 0x02, a length byte that counts itself
    /// and the payload, the payload, and the DatUtil check value high byte first; the replies that
    /// PacketProcessor.ReadFrameBytes collects have the same shape.
    /// </summary>
    class RSM_Command
    {
        public const byte START_OF_FRAME = 0x02;

        public byte[] TxPacket;
        public byte rsmOpcode;
        public byte flashOpcode;

        public RSM_Command(List<byte> payload)
        {
            rsmOpcode = payload[2];
            flashOpcode = payload[4];

            List<byte> frame = new List<byte>();
            frame.Add(START_OF_FRAME);
            frame.Add((byte)(payload.Count + 1));
            frame.AddRange(payload);
            int check = new DatUtil().ComputeChecksum(frame);
            frame.Add((byte)(check >> 8));
            frame.Add((byte)check);
            TxPacket = frame.ToArray();
        }
    }
}

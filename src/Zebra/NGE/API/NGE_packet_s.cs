using System;

namespace Zebra.NGE.API
{
    /// <summary>
    /// One binary frame as it travels on the port: AA AB, type, payload length, payload, CRC. The
    /// start bytes and the CRC are not kept; error is set by the receive side (16 for a CRC error,
    /// 27 for a length over 4096) on frames it then drops.
    /// </summary>
    public class NGE_packet_s
    {
        public UInt16 type;
        public UInt16 length;
        public Byte[] payload;
        public Byte error;
    }
}

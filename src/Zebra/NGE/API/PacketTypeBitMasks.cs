using System;

namespace Zebra.NGE.API
{
	/// <summary>
	/// One 32-bit word of the packet type enable bitmap (BIN_PARAM_PACKET_TYPE_000_01F and on).
	/// </summary>
	public class PacketTypeBitMasks
    {
        public UInt32 bitmask;
    }
}

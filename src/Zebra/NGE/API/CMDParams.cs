using System;

namespace Zebra.NGE.API
{
	/// <summary>
	/// Parameter numbers Commands names in its exchanges.
	/// </summary>
	public static class CMDParams
    {
        public const UInt16 PACKET_TYPE_ENABLE = Parameters.BIN_PARAM_PACKET_TYPE_ENABLE;
    }
}

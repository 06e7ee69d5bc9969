using System;

namespace Zebra.NGE.API
{
	/// <summary>
	/// Digital board version, at BIN_PARAM_DIGBOARD_VER.
	/// </summary>
	public class DigBoardV
    {
        public UInt16 Dbv;
    }
}

using System;

namespace Zebra.NGE.API
{
	/// <summary>
	/// Result of the mux loop-back test, BIN_PARAM_DIAGTEST_MUXBACK.
	/// </summary>
	public class MuxTest
    {
        public Byte passfail;
    }
}

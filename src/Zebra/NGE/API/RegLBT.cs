/*
 * Data holder for the LBT settings: type, signed threshold, filter bandwidth index and measurement
 * time.
 */
using System;

namespace Zebra.NGE.API
{
	public class RegLBT
	{
            public Byte typeLBT;
            public Int16 thrshldLBT;
            public Byte filterBWIdx;
            public Byte measurementTime_ms;
	}
}

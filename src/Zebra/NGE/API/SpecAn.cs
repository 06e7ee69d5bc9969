/*
 * Data holder with an RSSI sample count, a measurement iteration count and a filter bandwidth
 * index.
 */
using System;

namespace Zebra.NGE.API
{
	public class SpecAN
    {
        public UInt16 num_RSSI_samp;
        public Byte num_meas_iter;
        public Byte filterBWIdx;
	}
}

/*
 * Data holder for accelerometer roll and pitch readings as signed 16-bit values.
 */
using System;

namespace Zebra.NGE.API
{
	public class SensorAcc
    {
        public Int16 roll_measurement;
        public Int16 pitch_measurement;
	}

}

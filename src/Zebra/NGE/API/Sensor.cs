/*
 * Moves a single signed measurement to or from a sensor parameter. The index is
 * BIN_PARAM_SENSOR_PATEMP (0x2100) plus a which offset, so 0 gives the PA temperature index and 1
 * the ambient one. The other sensor indices in Parameters sit at offsets 8, 9 and 0x10. The Set
 * overload taking a raw value wraps it in a new Sensor, and the other overload and Get pass the
 * caller's object.
 */
using System;

namespace Zebra.NGE.API
{
	public class Sensor
    {
        public Int16 Measurement;
        /// <summary>
        /// Assigned only by the INGEApisCommands constructor; every Set and Get calls through it.
        /// </summary>
        INGEApisCommands m_NGECommands;
        public Sensor()
        {

        }

        public Sensor(INGEApisCommands cmd)
        {
            m_NGECommands = cmd;
        }

        /// <summary>
        /// This instance's Measurement is left unchanged; only the new object is sent.
        /// </summary>
        public void Set(Int16 measurement, UInt16 which)
        {
            try
            {
                Sensor sensor = new Sensor();

                sensor.Measurement = measurement;

                // The sum is computed as int and cast back to UInt16. For example, which 8 gives
                // 0x2108, the forward power index. A which of 0xFFFF wraps to 0x20FF.
                UInt16 idx = (UInt16)(Parameters.BIN_PARAM_SENSOR_PATEMP + which);

                // This sends NGE_setParam so the measurement argument is written.
                m_NGECommands.NGE_setParam(idx, sensor);
            }
            catch (InvalidUsageException ex)
            {
                throw ex;
            }
            catch (OperationFailureException ex)
            {
                throw ex;
            }
        }

        public void Set(
            UInt16 which,
            Sensor sensor
            )
        {
            UInt16 idx = (UInt16)(Parameters.BIN_PARAM_SENSOR_PATEMP + which);

            try
            {
                m_NGECommands.NGE_setParam(idx, sensor);
            }
            catch (InvalidUsageException ex)
            {
                throw ex;
            }
            catch (OperationFailureException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Only which affects the index; the result goes into the caller's Sensor object.
        /// </summary>
        public void Get(
            Boolean isPa,
            UInt16 which,
            Sensor sensor
            )
        {
            UInt16 idx = (UInt16)(Parameters.BIN_PARAM_SENSOR_PATEMP + which);
            try
            {
                    m_NGECommands.NGE_getParam(idx, sensor);
    
            }
            catch (InvalidUsageException ex)
            {
                throw ex;
            }
            catch (OperationFailureException ex)
            {
                throw ex;
            }
        }


    }
}

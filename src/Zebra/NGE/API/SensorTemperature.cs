/*
 * Reads and writes temperature readings through the sensor parameters at BIN_PARAM_SENSOR_PATEMP
 * (0x2100) plus which. All three methods send or receive Sensor objects rather than this type. Set
 * with a raw value builds its own Sensor, and the other Set and Get pass the caller's. A command
 * channel from the INGEApisCommands constructor is needed for every call.
 */
using System;

namespace Zebra.NGE.API
{
	public class Sensortemperature
    {
        public UInt16 TempValue;

        INGEApisCommands m_NGECommands;

        public  Sensortemperature()
        {

        }

        public Sensortemperature(INGEApisCommands cmd)
        {
            m_NGECommands = cmd;
        }

        /// <summary>
        /// Takes an unsigned value and an Int32 which, unlike the overloads below.
        /// </summary>
        public void Set(UInt16 measurement, Int32 which)
        {
            try
            {
                Sensor sensor = new Sensor();

                // The cast to Int16 reinterprets large values: 40000 becomes -25536.
                sensor.Measurement = (Int16)measurement;

                // which is Int32 here, so a negative value still gives a UInt16 after the cast.
                // For example, -1 yields 0x20FF.
                UInt16 idx = (UInt16)(Parameters.BIN_PARAM_SENSOR_PATEMP + which);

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
            UInt16 which,   // 0=PA, 1=AMB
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
        /// Reads into the caller's Sensor, so the result lands in its Measurement field.
        /// </summary>
        public void Get(
            UInt16 which,   // 0=PA, 1=AMB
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

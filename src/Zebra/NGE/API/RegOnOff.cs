/*
 * Holds MsMaxOnTime and MsMinOffTime. Set writes them to the device and Get reads them back, both
 * under BIN_PARAM_REG_ONOFF_TIMING (0x0883). Each call passes the caller's RegOnOff object, while
 * this instance supplies only the command channel.
 */
using System;

namespace Zebra.NGE.API
{
	public class RegOnOff
    {
        public UInt16 MsMaxOnTime;
        public UInt16 MsMinOffTime;
        /// <summary>
        /// Assigned only by the INGEApisCommands constructor. Instances from the parameterless
        /// constructor serve as data objects and leave this null.
        /// </summary>
        INGEApisCommands m_NGECommands;

        public RegOnOff()
        {

        }

        public RegOnOff( INGEApisCommands cmd)
        {
            m_NGECommands = cmd;
        }

        public void Set(
            RegOnOff regOnOff
            )
        {
            try
            {
                m_NGECommands.NGE_setParam(Parameters.BIN_PARAM_REG_ONOFF_TIMING, regOnOff);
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

        public void Get(
            RegOnOff regOnOff
            )
        {
            try
            {
                m_NGECommands.NGE_getParam(Parameters.BIN_PARAM_REG_ONOFF_TIMING, regOnOff);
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

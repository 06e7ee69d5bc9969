/*
 * Holds the RF board version in rfv. Get reads it through NGE_getParam under BIN_PARAM_RFBOARD_VER
 * (0x0006), using the command channel that only the INGEApisCommands constructor sets.
 */
using System;

namespace Zebra.NGE.API
{
	public class RFVersion
    {
        public UInt16 rfv;
        INGEApisCommands m_NGECommands;

        public RFVersion()
        {

        }

        public RFVersion(INGEApisCommands cmd)
        {
            m_NGECommands = cmd;
        }

        /// <summary>
        /// The object passed in, not this instance, is what NGE_getParam receives.
        /// </summary>
        public void Get(RFVersion rfVer)
        {

            try
            {
                m_NGECommands.NGE_getParam(Parameters.BIN_PARAM_RFBOARD_VER, rfVer);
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

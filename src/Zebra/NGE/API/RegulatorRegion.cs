/*
 * Stores the region index with the NVM calls NGE_setNVMParam and NGE_getNVMParam rather than the
 * plain parameter calls, always under BIN_PARAM_CFG_REBOOT_REGION (0x0400). Both Set overloads end
 * in the same NVM write. One sends the caller's object as given; the other wraps a bare index
 * first. Get reads into the object passed in.
 */
using System;

namespace Zebra.NGE.API
{
	public class RegulatorRegion
    {
        public UInt16 regionIdx;

        /// <summary>
        /// Set only by the INGEApisCommands constructor; all three methods call through it.
        /// </summary>
        INGEApisCommands m_NGECommands;

        public RegulatorRegion()
        {

        }

        public RegulatorRegion( INGEApisCommands cmd)
        {
            m_NGECommands = cmd;
        }

        /// <summary>
        /// Sends the caller's object unchanged. Its regionIdx field is the value that is stored.
        /// </summary>
        public void Set(
            RegulatorRegion regulatorRegion
            )
        {
            try
            {
                m_NGECommands.NGE_setNVMParam(Parameters.BIN_PARAM_CFG_REBOOT_REGION, regulatorRegion);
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
        /// Convenience overload: wraps the index in a new object. For example, Set(3) sends an
        /// object whose regionIdx is 3 and leaves this instance's regionIdx untouched.
        /// </summary>
        public void Set(ushort regionIdx)
        {
            try
            {
                RegulatorRegion regionIndex = new RegulatorRegion();

                regionIndex.regionIdx = regionIdx;

                m_NGECommands.NGE_setNVMParam(Parameters.BIN_PARAM_CFG_REBOOT_REGION, regionIndex);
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
        /// Reads from the same NVM index into the given object, not into this instance.
        /// </summary>
        public void Get(
            RegulatorRegion regulatorRegion
            )
        {
            try
            {
                m_NGECommands.NGE_getNVMParam(Parameters.BIN_PARAM_CFG_REBOOT_REGION, regulatorRegion);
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

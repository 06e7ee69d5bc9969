/*
 * Holds a 32-bit value kept in NVM under BIN_PARAM_CFG_USER_NVM (0x040C). Set writes it with
 * NGE_setNVMParam, and Get reads it with NGE_getNVMParam. Both go through the command channel
 * assigned only by the INGEApisCommands constructor.
 */
using System;

namespace Zebra.NGE.API
{
	public class UserNVM
    {
        public UInt32 value;

        INGEApisCommands m_NGECommands;

        public UserNVM()
        {

        }

        public UserNVM(INGEApisCommands cmd)
        {
            m_NGECommands = cmd;
        }

        public void Set(UInt32 value)
        {
            try
            {
                // This passes the boxed UInt32 itself, while Get passes a UserNVM object. The two
                // calls therefore hand different object types for the same index.
                m_NGECommands.NGE_setNVMParam(Parameters.BIN_PARAM_CFG_USER_NVM, (object)value);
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
            UserNVM userNVM
            )
        {
            try
            {
                m_NGECommands.NGE_getNVMParam(Parameters.BIN_PARAM_CFG_USER_NVM, userNVM);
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

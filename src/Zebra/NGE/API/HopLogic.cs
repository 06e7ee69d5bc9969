/*
 * Holds the hopping mode byte. An instance built with a commands object writes a given HopLogic to
 * the device; there is no read method here.
 */
using System;

namespace Zebra.NGE.API
{
	/// <summary>
	/// Channel hopping mode, at BIN_PARAM_REG_HOP_LOGIC.
	/// </summary>
	public class HopLogic
    {
        public Byte Hoplogic;
        INGEApisCommands m_NGECommands;

        public HopLogic()
        {

        }

        public HopLogic(INGEApisCommands cmd)
        {
            m_NGECommands = cmd;
        }

        public void Set(HopLogic hopLogic)
        {
            m_NGECommands.NGE_setParam(Parameters.BIN_PARAM_REG_HOP_LOGIC, hopLogic);
        }
    }
}

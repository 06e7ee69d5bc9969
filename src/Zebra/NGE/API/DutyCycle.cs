/*
 * Serves both as the value sent to the device and as the accessor that sends it. Only an instance
 * built with a commands object can Set or Get; one built with the parameterless constructor just
 * carries Percentage.
 */
using System;

namespace Zebra.NGE.API
{
	/// <summary>
	/// Radio duty cycle in percent, at BIN_PARAM_DUTY_CYCLE.
	/// </summary>
	public class DutyCycle
    {
        public Byte Percentage;
        INGEApisCommands m_NGECommands;

        public DutyCycle()
        {

        }

        public DutyCycle(INGEApisCommands cmd)
        {
            m_NGECommands = cmd;
        }

        public void Set(Byte Percentage)
        {
            // Set builds a new instance to send, so the accessor's own Percentage field is left
            // unchanged.
            DutyCycle dutyCycle = new DutyCycle();
            dutyCycle.Percentage = Percentage;

            m_NGECommands.NGE_setParam(Parameters.BIN_PARAM_DUTY_CYCLE, dutyCycle);
        }

        public void Get(DutyCycle dutyCycle)
        {
            // Fills in the object the caller passes, not this one.
            m_NGECommands.NGE_getParam(Parameters.BIN_PARAM_DUTY_CYCLE, dutyCycle);
        }
    }
}

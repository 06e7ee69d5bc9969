/*
 * Holds the stop conditions for a radio run: time, olio loop count, tag count, a GPIO bit mask and
 * two GPIO hold times. Set sends them to the device, and Get asks for them back, under
 * BIN_PARAM_PER_RADIO_STOP_PARAM (0x0005). Instances are used in two roles. One role is a plain
 * data object built with the parameterless or six-value constructor. The other is a command object
 * built with an INGEApisCommands, whose Set and Get pass such data objects on. Exceptions of type
 * InvalidUsageException and OperationFailureException reach the caller.
 */
using System;

namespace Zebra.NGE.API
{
	public class PerRadioStop
    {
        public UInt32 time;
        public UInt16 olioLoops;
        public UInt16 tagCount;
        public Byte gpioBitMask;
        public UInt16 gpio1HoldTime;
        public UInt16 gpio2HoldTime;

        /// <summary>
        /// Only the INGEApisCommands constructor assigns this. Set and Get call through it, so they
        /// need an instance built that way.
        /// </summary>
        INGEApisCommands m_NGECommands;

        public PerRadioStop()
        {

        }

        public PerRadioStop(INGEApisCommands cmd)
        {
            m_NGECommands = cmd;
        }

        /// <summary>
        /// Builds a data object to hand to Set(PerRadioStop) or Get on a command instance. The
        /// instance it creates has no command channel of its own.
        /// </summary>
        public PerRadioStop(UInt32 time, UInt16 olioLoops, UInt16 tagCount, Byte gpioBitMask, UInt16 gpio1HoldTime, UInt16 gpio2HoldTime)
        {
            this.time = time;
            this.olioLoops = olioLoops;
            this.tagCount = tagCount;
            this.gpioBitMask = gpioBitMask;
            this.gpio1HoldTime = gpio1HoldTime;
            this.gpio2HoldTime = gpio2HoldTime;
        }

        public void Set(
            UInt32 time,
            UInt16 olioLoops,
            UInt16 tagCount,
            Byte gpioBitMask,
            UInt16 gpio1HoldTime,
            UInt16 gpio2HoldTime
            )
        {
            // The arguments go into a fresh object, so this instance's own fields stay as they
            // were. Only the new object reaches NGE_setParam.
            PerRadioStop perRadioStop = new PerRadioStop()
            {
                time	= time,
                olioLoops	= olioLoops,
                tagCount	= tagCount,
                gpioBitMask	= gpioBitMask,
                gpio1HoldTime	= gpio1HoldTime,
                gpio2HoldTime	= gpio2HoldTime,
            };

            try
            {
                m_NGECommands.NGE_setParam(Parameters.BIN_PARAM_PER_RADIO_STOP_PARAM, perRadioStop);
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
            PerRadioStop perRadioStop
            )
        {
            try
            {
                m_NGECommands.NGE_setParam(Parameters.BIN_PARAM_PER_RADIO_STOP_PARAM, perRadioStop);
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
        /// The caller's object, not this instance, is passed to NGE_getParam under the same index
        /// that Set uses.
        /// </summary>
        public void Get(int olioIndex, PerRadioStop perRadioStop)
        {
            try
            {
                m_NGECommands.NGE_getParam(Parameters.BIN_PARAM_PER_RADIO_STOP_PARAM, perRadioStop);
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

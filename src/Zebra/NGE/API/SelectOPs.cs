/*
 * Holds one select operation: enable, target, action, memory bank, pointer, length, truncate and a
 * mask byte list. Set and Get move it to and from the device. Each operation slot gets its own
 * parameter index, worked out as BIN_PARAM_SELECT_PARAM_MIN (0x0100) plus the slot number. A
 * command instance built with INGEApisCommands does the transfer, while data instances built with
 * the other constructors carry the values.
 */
using System;
using System.Collections.Generic;

namespace Zebra.NGE.API
{
	public class SelectOPs
    {
        public Byte Enable;
        public Byte Target;
        public Byte Action;
        public Byte Membank;
        public UInt16 Pointer;
        public Byte Length;
        public UInt16 Truncate;
        public  List<byte> Mask = new List<byte>();
        /// <summary>
        /// Assigned only by the INGEApisCommands constructor; Set and Get need an instance built
        /// that way.
        /// </summary>
        INGEApisCommands m_NGECommands;

        public SelectOPs()
        {

        }

        public SelectOPs(
            INGEApisCommands cmd
            )
        {
            m_NGECommands = cmd;
        }

        /// <summary>
        /// Value constructor for building a data object to pass to Set(index, SelectOPs). It keeps
        /// the caller's Mask list reference rather than copying it.
        /// </summary>
        public SelectOPs(
            UInt32 index,
            byte Enable,
            byte Target,
            byte Action,
            byte Membank,
            UInt16 Pointer,
            Byte Length,
            UInt16 Truncate,
          List<byte> Mask
            )
        {
            this.Enable = Enable;
            this.Target = Target;
            this.Action = Action;
            this.Membank = Membank;
            this.Pointer = Pointer;
            this.Length = Length;
            this.Truncate = Truncate;
            this.Mask = Mask;
        }

        public void Set(
            UInt32 index,
            byte Enable,
            byte Target,
            byte Action,
            byte Membank,
            UInt16 Pointer,
            Byte Length,
            UInt16 Truncate,
            List<byte> Mask
            )
        {
            // Values go into a fresh object so this instance's fields are left alone.
            SelectOPs selectOps = new SelectOPs();

            // Slot index becomes the parameter index; for example, index 5 gives 0x0100 + 5 =
            // 0x0105. An index above 65535 makes Convert.ToUInt16 throw OverflowException. That
            // exception is not caught below, so it reaches the caller directly.
            UInt16 idx = (UInt16)(Parameters.BIN_PARAM_SELECT_PARAM_MIN + Convert.ToUInt16(index));

            selectOps.Enable  = Enable;          
            selectOps.Target  = Target;          
            selectOps.Action  = Action;          
            selectOps.Membank  = Membank;         
            selectOps.Pointer  = Pointer;         
            selectOps.Length  = Length;         
            selectOps.Truncate  = Truncate;
            // The list is shared, not copied, so the object sent refers to the caller's own list.
            selectOps.Mask = Mask ;             
            
            try
            {
                m_NGECommands.NGE_setParam(idx, selectOps);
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
            UInt32 index,
            SelectOPs selectOPs)
        {
            UInt16 idx = (UInt16)(Parameters.BIN_PARAM_SELECT_PARAM_MIN + Convert.ToUInt16(index));

            try
            {
                m_NGECommands.NGE_setParam(idx, selectOPs);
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
        /// Uses the same slot-to-index mapping as Set and reads into the caller's object.
        /// </summary>
        public void Get(UInt32 index, 
            SelectOPs selectOPs)
        {
            UInt16 idx = (UInt16)(Parameters.BIN_PARAM_SELECT_PARAM_MIN + Convert.ToUInt16(index));

            try
            {
                m_NGECommands.NGE_getParam(idx, selectOPs);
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

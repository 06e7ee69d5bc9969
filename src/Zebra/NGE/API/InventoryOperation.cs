/*
 * Builds one inventory operation entry and writes it to the device's parameter table through the
 * command interface given at construction. The two-argument Set maps the entry index onto the
 * parameter number and sends. The four-argument Set fills a fresh entry and hands it on to that
 * Set. Only an instance built with a command interface can send.
 */
using System;

namespace Zebra.NGE.API
{
	/// <summary>
	/// One entry of the inventory operation table, at BIN_PARAM_INV_PARAM_MIN + index. Protocol 1
	/// carries configInfo, protocol 3 carries accessOpBlockWrite.
	/// </summary>
	public class InventoryOperation
    {
        public Byte enable;
        public Byte protocol;
        public ConfigurationInfo configInfo = new ConfigurationInfo();
        public AccessOpBlockWrite accessOpBlockWrite = new AccessOpBlockWrite();
        INGEApisCommands m_NGECommands;

        public InventoryOperation()
        {

        }

        public InventoryOperation(INGEApisCommands cmd)
        {
            m_NGECommands = cmd;
        }

        public void Set(int index, InventoryOperation inventoryOperation)
        {
            // The index is an offset from the table start, so index 2 writes parameter
            // BIN_PARAM_INV_PARAM_MIN + 2.
            UInt16 idx = (UInt16)(Parameters.BIN_PARAM_INV_PARAM_MIN + index);

            m_NGECommands.NGE_setParam(idx, inventoryOperation);
        }

        public void Set(int index, Byte enable, Byte protocol, ConfigurationInfo configInfo)
        {
            // A new entry is sent, so this object's own fields stay unchanged, and the sent entry
            // keeps a default accessOpBlockWrite.
            InventoryOperation inventoryOperation = new InventoryOperation();
            inventoryOperation.enable = enable;
            inventoryOperation.protocol = protocol;
            inventoryOperation.configInfo = configInfo;

            Set(index, inventoryOperation);
        }
    }
}

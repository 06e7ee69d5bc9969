/*
 * Turns reporting of one device packet type on or off by writing the flag and type to one fixed
 * parameter through the command interface given at construction.
 */
using System;

namespace Zebra.NGE.API
{
	/// <summary>
	/// Turns reporting of one device packet type on or off, at BIN_PARAM_PACKET_TYPE_ENABLE.
	/// </summary>
	public class PacketTypeEnable
    {
        public Byte enable;
        public UInt16 packetRespType;
        INGEApisCommands m_NGECommands;

        public PacketTypeEnable()
        {

        }

        public PacketTypeEnable(INGEApisCommands cmd)
        {
            m_NGECommands = cmd;
        }

        public void Set(Byte enable, UInt16 packetRespType)
        {
            // A new object carries the values, so this instance's enable and packetRespType fields
            // are not changed by Set.
            PacketTypeEnable packetTypeEnable = new PacketTypeEnable();
            packetTypeEnable.enable = enable;
            packetTypeEnable.packetRespType = packetRespType;

            m_NGECommands.NGE_setParam(Parameters.BIN_PARAM_PACKET_TYPE_ENABLE, packetTypeEnable);
        }
    }
}

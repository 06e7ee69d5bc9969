/*
 * Groups the parameter objects of one connection, creating each in the constructor with the same
 * command interface, so every Set on any of them goes out through that connection. The properties
 * are assigned only there, so the group stays fixed for the life of the Params instance.
 */
using System;

namespace Zebra.NGE.API
{
	/// <summary>
	/// The parameter objects of one connection, each bound to the same command interface, so a
	/// caller writes ngeApi.Params.Olio.Set(...) and the like.
	/// </summary>
	public class Params
    {
        /// <summary>
        /// All objects share the one cmd reference; a second Params built with another cmd gives an
        /// independent group for another connection.
        /// </summary>
        public Params(INGEApisCommands cmd)
        {
            PacketTypeEnable = new PacketTypeEnable(cmd);
            InventoryOperation = new InventoryOperation(cmd);
            Olio = new Olio(cmd);
            GPIOStart = new GPIOStart(cmd);
            PerRadio = new PerRadioStop(cmd);
            SelectOPs = new SelectOPs(cmd);
            Channel = new Channel(cmd);
            HopLogic = new HopLogic(cmd);
            RegOnOff = new RegOnOff(cmd);
            RegulatorRegion = new RegulatorRegion(cmd);
            UserNVM = new UserNVM(cmd);
            DutyCycle = new DutyCycle(cmd);
            GpioReadWrite = new GpioReadWrite(cmd);
            Sensor = new Sensor(cmd);
            ReleaseVersion = new ReleaseVersion(cmd);
        }

        public PacketTypeEnable PacketTypeEnable { get; private set; }
        public InventoryOperation InventoryOperation { get; private set; }
        public Olio Olio { get; private set; }
        public GPIOStart GPIOStart { get; private set; }
        public PerRadioStop PerRadio { get; private set; }
        public SelectOPs SelectOPs { get; private set; }
        public Channel Channel { get; private set; }
        public HopLogic HopLogic { get; private set; }
        public RegOnOff RegOnOff { get; private set; }
        public RegulatorRegion RegulatorRegion { get; private set; }
        public UserNVM UserNVM { get; private set; }
        public DutyCycle DutyCycle { get; private set; }
        public GpioReadWrite GpioReadWrite { get; private set; }
        public Sensor Sensor { get; private set; }
        public ReleaseVersion ReleaseVersion { get; private set; }
    }
}

/*
 * Holds one status event: a type value plus one payload object for each event kind. The
 * constructor creates every payload, so none starts out null. Nothing in this class ties the
 * chosen type to the payload that carries its data.
 */
namespace Zebra.NGE.API
{
	/// <summary>
	/// Wrapper for the StatusEventData.
	/// </summary>
	public class StatusEventData
	{
		private STATUS_EVENT_TYPE StatusEventTypeVariable;
		public GPIEventData GPIEventData;
		public BufferFullWarningEventData BufferFullWarningEventData;
		public AntennaEventData AntennaEventData;
		public InventoryStartEventData InventoryStartEventData;
		public InventoryStopEventData InventoryStopEventData;
		public TemperatureAlarmData TemperatureAlarmEventData;

		public StatusEventData()
		{
			GPIEventData = new GPIEventData();
			BufferFullWarningEventData = new BufferFullWarningEventData();
			AntennaEventData = new AntennaEventData();
			InventoryStartEventData = new InventoryStartEventData();
			InventoryStopEventData = new InventoryStopEventData();
			TemperatureAlarmEventData = new TemperatureAlarmData();
		}

		/// <summary>
		/// A plain get and set over the private field with no checks; setting the type does not
		/// clear or change any payload object.
		/// </summary>
		public STATUS_EVENT_TYPE StatusEventType
		{
			get
			{
				return StatusEventTypeVariable;
			}
			set
			{
				StatusEventTypeVariable = value;
			}
		}
	}
}

/*
 * Starts and stops tag inventory on the reader named by ReaderHandle through the Api object. Each
 * Perform overload passes null for any post-filter, antenna or trigger settings it does not take,
 * and IntPtr.Zero as the last argument. The zone overloads call PerformZoneInventory instead. Any
 * result other than RFID_API_SUCCESS goes to ResultChecker.ThrowFailure. The constructor is
 * internal, and ReaderHandle and Api must be assigned before any call.
 */
using System;

namespace rfid.api
{
	public class Inventory
	{
		internal IntPtr ReaderHandle;
		internal RfidApi4Abstract Api;

		internal Inventory()
		{
		}

		public void Perform()
		{
			RFIDResults Result = RFIDResults.RFID_API_UNKNOWN_ERROR;
			Result = Api.PerformInventory(ReaderHandle, null, null, null, IntPtr.Zero);
			if (Result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(ReaderHandle, "PerformInventory", Result, true, Api);              
            }
		}

		public void Perform(PostFilter postFilterInfo, TriggerInfo triggerInfo, AntennaInfo antennaInfo)
		{
			RFIDResults Result = RFIDResults.RFID_API_UNKNOWN_ERROR;
			// antennaInfo goes before triggerInfo in the Api call, the reverse of the parameter
			// order here.
			Result = Api.PerformInventory(ReaderHandle, postFilterInfo, antennaInfo, triggerInfo, IntPtr.Zero);
			if (Result != RFIDResults.RFID_API_SUCCESS)
			{
				ResultChecker.ThrowFailure(ReaderHandle, "PerformInventory", Result, true, Api);
			}
		}

        public void Perform(ZoneSequence zoneSequence)
        {
            RFIDResults Result = RFIDResults.RFID_API_UNKNOWN_ERROR;
            // Only the zone sequence is given, so filter, antenna and trigger settings are passed
            // as null.
            Result = Api.PerformZoneInventory(ReaderHandle, null, null, null, zoneSequence, IntPtr.Zero);
            if (Result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(ReaderHandle, "PerformZoneInventory", Result, true, Api);
            }
        }

        public void Perform(PostFilter postFilterInfo, TriggerInfo triggerInfo, AntennaInfo antennaInfo, ZoneSequence zoneSequence)
        {
            RFIDResults Result = RFIDResults.RFID_API_UNKNOWN_ERROR;
            Result = Api.PerformZoneInventory(ReaderHandle, postFilterInfo, antennaInfo, triggerInfo,  zoneSequence, IntPtr.Zero);
            if (Result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(ReaderHandle, "PerformInventory", Result, true, Api);
            }
        }

		public void Stop()
		{
			RFIDResults Result = RFIDResults.RFID_API_UNKNOWN_ERROR;
			Result = Api.StopInventory(ReaderHandle);
			// RFID_NO_INVENTORY_IN_PROGRESS counts as success, so Stop can be called whether or
			// not an inventory is running.
			if (Result != RFIDResults.RFID_API_SUCCESS && Result != RFIDResults.RFID_NO_INVENTORY_IN_PROGRESS)
			{
				ResultChecker.ThrowFailure(ReaderHandle, "StopInventory", Result, true, Api);
			}
		}
	}
}

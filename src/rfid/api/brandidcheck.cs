/*
 * Runs and stops an NXP brand-ID check through its own ReaderHandle2 and Api2 fields. The Perform
 * overloads it inherits from Inventory use the separate ReaderHandle and Api fields instead.
 */
using System;

namespace rfid.api
{
	public class BrandIDCheck : Inventory
	{
		internal IntPtr ReaderHandle2;
		internal RfidApi4Abstract Api2;

		public void Perform(PostFilter postFilterInfo, TriggerInfo triggerInfo, AntennaInfo antennaInfo, UInt16 brandID)
		{
			RFIDResults Result = RFIDResults.RFID_API_UNKNOWN_ERROR;
			// antennaInfo is passed before triggerInfo, the reverse of this method's parameter
			// order.
			Result = Api2.PerformNXPBrandCheck(ReaderHandle2, postFilterInfo, antennaInfo, triggerInfo, brandID);
			if (Result != RFIDResults.RFID_API_SUCCESS)
			{
                ResultChecker.ThrowFailure(ReaderHandle2, "PerformNXPBrandCheck", Result, true, Api2);
            }
		}

		public void Stop()
		{
			RFIDResults Result = RFIDResults.RFID_API_UNKNOWN_ERROR;
			Result = Api2.StopNXPBrandCheck(ReaderHandle2);
			// No running check is reported as RFID_NO_INVENTORY_IN_PROGRESS and is accepted, so
			// Stop does not throw when nothing is running.
			if (Result != RFIDResults.RFID_API_SUCCESS && Result != RFIDResults.RFID_NO_INVENTORY_IN_PROGRESS)
			{
				ResultChecker.ThrowFailure(ReaderHandle2, "StopNXPBrandCheck", Result, true, Api2);
			}
		}
	}
}

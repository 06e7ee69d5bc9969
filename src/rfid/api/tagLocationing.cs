/*
 * Starts and stops locating one tag, given by its ID string, on the given antennas. Perform checks
 * the ID before the native call and throws InvalidUsageException for a null, empty or odd-length
 * ID. Any other result than success from the native call goes to ResultChecker.ThrowFailure.
 */
using System;
using System.Text;

namespace rfid.api
{
	public class TagLocationing
	{
		internal IntPtr ReaderHandle;
		internal RfidApi4Abstract Api;

		internal TagLocationing()
		{
		}

		public void Perform(string tagID, AntennaInfo antennaInfo)
		{
			RFIDResults Result = RFIDResults.RFID_API_UNKNOWN_ERROR;

			//check if parameters are clean.
			if (tagID == null)
			{
				throw new InvalidUsageException("PerformTagLocationing - tagID is null", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
			}
			if (tagID.Length == 0)
			{
				throw new InvalidUsageException("PerformTagLocationing - tagID is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));
			}
			// The length must be even: a 4-character ID passes and a 3-character one is rejected.
			// The characters themselves are not checked here.
			if ((tagID.Length % 2) != 0)
			{
				throw new InvalidUsageException("PerformTagLocationing - tagID is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
			}

			// antennaInfo is not checked for null before it is passed on.
			Result = Api.PerformTagLocationing(ReaderHandle, tagID, antennaInfo);
			if (Result != RFIDResults.RFID_API_SUCCESS)
			{
                ResultChecker.ThrowFailure(ReaderHandle, "PerformTagLocationing", Result, true, Api);
            }
		}

		public void Stop()
		{
			RFIDResults Result = RFIDResults.RFID_API_UNKNOWN_ERROR;
			Result = Api.StopTagLocationing(ReaderHandle);
			// This uses the same not-in-progress code that inventory stop accepts, so stopping
			// when nothing runs does not throw.
			if (Result != RFIDResults.RFID_API_SUCCESS && Result != RFIDResults.RFID_NO_INVENTORY_IN_PROGRESS)
			{
				ResultChecker.ThrowFailure(ReaderHandle, "StopTagLocatioing", Result, true, Api);
			}
		}
	}
}

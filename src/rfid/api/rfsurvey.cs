/*
 * Starts and stops an RF survey on one antenna across a start-to-end frequency range, through Api
 * on ReaderHandle. Failures are handed to ResultChecker.ThrowFailure.
 */
using System;

namespace rfid.api
{
	public class RFSurvey
	{
		internal IntPtr ReaderHandle;
		internal RfidApi4Abstract Api;

		internal RFSurvey()
		{
		}

		public void Perform(UInt16 antennaId, TriggerInfo triggerInfo, UInt32 startFrequency, UInt32 endFrequency)
		{
			RFIDResults Result = RFIDResults.RFID_API_UNKNOWN_ERROR;
			// The frequencies are passed unchecked, so a start above the end is not rejected here.
			Result = Api.PerformRFSurvey(ReaderHandle, antennaId, triggerInfo, startFrequency, endFrequency, IntPtr.Zero);
			if (Result != RFIDResults.RFID_API_SUCCESS)
			{
				ResultChecker.ThrowFailure(ReaderHandle, "PerformRFSurveyStart", Result, true, Api);
			}
		}

		public void Stop()
		{
			RFIDResults Result = RFIDResults.RFID_API_UNKNOWN_ERROR;
			Result = Api.StopRFSurvey(ReaderHandle);
			// Stopping when no survey runs returns RFID_NO_RFSURVEY_IN_PROGRESS, which is
			// accepted.
			if (Result != RFIDResults.RFID_API_SUCCESS && Result != RFIDResults.RFID_NO_RFSURVEY_IN_PROGRESS)
			{
				ResultChecker.ThrowFailure(ReaderHandle, "StopRFSurvey", Result, true, Api);
			}
		}
	}
}

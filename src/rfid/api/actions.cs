/*
 * Groups the per-operation objects (inventory, RF survey, tag access, prefilters, locationing,
 * brand check) and holds the reader handle and two native buffer pointers. The read methods pass
 * ReaderHandle and IsUTCClockSupported to the Api object and return what it gives back.
 * ReleaseResources frees any stored buffers through Api and drops most of the sub-objects, and the
 * finalizer calls it. ReaderHandle and Api are not assigned here, so they must be set before any
 * method that calls Api.
 */
using System;
using System.Security.Permissions;

namespace rfid.api
{
	public class Actions
	{
		internal IntPtr ReaderHandle;
		/// <summary>
		/// Zero means there is no buffer to free; a nonzero value is freed through
		/// Api.DeallocateTag in ReleaseResources.
		/// </summary>
		internal IntPtr TagBufferPointer;
		/// <summary>
		/// Follows the same rule as TagBufferPointer but is freed with Api.DeallocateRFSurvey.
		/// </summary>
		internal IntPtr RFSurveyBufferPointer;
		internal bool IsUTCClockSupported;
		internal RfidApi4Abstract Api;
		public Inventory Inventory;
		public RFSurvey RFSurvey;
		public TagAccess TagAccess;
		public PreFilters PreFilters;
		public TagLocationing TagLocationing;
		public BrandIDCheck BrandIdChk;

		internal Actions()
		{
			Inventory = new Inventory();
			RFSurvey = new RFSurvey();
			TagAccess = new TagAccess();
			TagLocationing = new TagLocationing();
			PreFilters = new PreFilters(false);
			BrandIdChk = new BrandIDCheck();
			// Both pointers start at zero, so ReleaseResources frees nothing until a setter stores
			// a buffer.
			TagBufferPointer = IntPtr.Zero;
			RFSurveyBufferPointer = IntPtr.Zero;
		}

		~Actions()
		{
			ReleaseResources();
		}

		/// <summary>
		/// Each pointer is zeroed after it is freed, and TagAccess is nulled after ReleaseTag, so a
		/// second call (explicit, then from the finalizer) skips them instead of freeing them
		/// again.
		/// </summary>
		internal void ReleaseResources()
		{
			if (TagBufferPointer != IntPtr.Zero)
			{
				Api.DeallocateTag(ReaderHandle, TagBufferPointer);
				TagBufferPointer = IntPtr.Zero;
			}
			if (RFSurveyBufferPointer != IntPtr.Zero)
			{
				Api.DeallocateRFSurvey(ReaderHandle, RFSurveyBufferPointer);
				RFSurveyBufferPointer = IntPtr.Zero;
			}

			if (TagAccess != null)
			{
				TagAccess.ReleaseTag();
			}

			Inventory = null;
			RFSurvey = null;
			TagAccess = null;
			PreFilters = null;
		}

		internal void OnReset()
		{
			//nothing to update
		}

		/// <summary>
		/// Only the pointer value is stored; the ref argument is not written back. Once stored,
		/// ReleaseResources deallocates it.
		/// </summary>
		internal void SetTagBufferPointer(ref IntPtr intPtr)
		{
			TagBufferPointer = intPtr;
		}

		internal void SetRFSurveyBufferPointer(ref IntPtr intPtr)
		{
			RFSurveyBufferPointer = intPtr;
		}

		/// <summary>
		/// Returns whatever the native call returns for up to numberOfTags; IsUTCClockSupported is
		/// passed through unchanged.
		/// </summary>
		public TagData[] GetReadTags(int numberOfTags)
		{
			return Api.GetReadTags(ReaderHandle, numberOfTags, IsUTCClockSupported);
		}

		/// <summary>
		/// Throws a plain Exception on any result other than success instead of going through
		/// ResultChecker; no tags are returned here.
		/// </summary>
		public void GetstationaryTags()
		{
			RFIDResults results = RFIDResults.RFID_API_SUCCESS;
			results = Api.GetstationaryTags(ReaderHandle);
			if (results != RFIDResults.RFID_API_SUCCESS)
			{
				throw new Exception("Failed to get GetstationaryTags");
			}
		}

			
		public RFSurveyData[] GetRFSurveyData(int dataCount)
		{
			return Api.GetRFSurveyData(ReaderHandle, dataCount, IsUTCClockSupported);
		}

		public RFSurveyData GetRFSurvey()
		{
			return Api.GetRFSurvey(ReaderHandle, IsUTCClockSupported);
		}

		/// <summary>
		/// Reports the outcome as a bool instead of throwing: true only for RFID_API_SUCCESS, false
		/// for every other result.
		/// </summary>
		public bool PurgeTags()
		{
			RFIDResults Result = RFIDResults.RFID_API_UNKNOWN_ERROR;
			bool Flag = false;

			Result = Api.PurgeTags(ReaderHandle, IntPtr.Zero);
			if (Result == RFIDResults.RFID_API_SUCCESS)
			{
				Flag = true;
			}
			else
			{
				Flag = false;
			}
			return Flag;
		}
	}
}

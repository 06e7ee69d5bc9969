/*
 * Queries and sets the reader's regulatory region, communication standard and channel settings
 * through the Api object and the shared Handle. Query methods start from an empty array or a
 * default info object, let the Api call fill it by reference, and return it. Setters check their
 * arguments first, throwing InvalidUsageException with a resource message, and then call the Api.
 * A result other than RFID_API_SUCCESS goes to ResultChecker.ThrowFailure. The nested info classes
 * expose read-only properties over internal fields, so only code in this assembly sets them.
 */
using System;
using System.Collections.Generic;

namespace rfid.api
{
    public class ReaderRegion
    {
        internal IntPtr Handle;
        internal RfidApi4Abstract Api;
        /// <summary>
        /// The constructor is internal, so instances are created only inside this assembly; Handle
        /// starts as IntPtr.Zero.
        /// </summary>
        internal ReaderRegion()
        {
            Api = new RfidReaderApi();
        }
        public string[] GetSupportedRegionList()
        {
            // Starts as an empty array, which the Api call may replace by reference.
            string[] RegionList = new string[0]; ;

            RFIDResults result = Api.GetSupportedRegionList(Handle, ref RegionList);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(Handle, "GetSupportedRegionList", result, true, Api);
            }
            return RegionList;
        }
        public CommunicationStandardInfo[] GetRegionStandardList(string regionName)
        {
            // The null check must come first, because reading Length on null would throw
            // NullReferenceException instead of InvalidUsageException.
            if (regionName == null)
            {
                throw new InvalidUsageException("GetRegionStandardList", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }

            if (regionName.Length == 0)
            {
                throw new InvalidUsageException("GetRegionStandardList", ResourceStrings.GetString("ERROR_PARAM_LENGTH_ZERO"));
            }

            if (regionName == "")
            {
                throw new InvalidUsageException("GetRegionStandardList", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));
            }
            CommunicationStandardInfo[] StandardList = new CommunicationStandardInfo[0];
            RFIDResults result = Api.GetRegionStandardList(Handle, regionName, ref StandardList);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(Handle, "GetRegionStandardList", result, true, Api);
            }
            return StandardList;
        }
        public List<string> GetChannelsStatus()
        {
            // Returns the Api's list directly, with no handle and no result check, so no failure
            // is reported here.
            return Api.GetChannelsStatus();
        }
        public void SetActiveRegion(string regionName, string StandardName)
        {
            // regionName is fully validated before StandardName, so when both are bad the error
            // names regionName. The label in each exception says which argument failed.
            if (regionName == null)
            {
                throw new InvalidUsageException("SetActiveRegion - regionName", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }
            if (regionName.Length == 0)
            {
                throw new InvalidUsageException("SetActiveRegion - regionName", ResourceStrings.GetString("ERROR_PARAM_LENGTH_ZERO"));
            }
            if (regionName == "")
            {
                throw new InvalidUsageException("SetActiveRegion - regionName", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));
            }
            if (StandardName == null)
            {
                throw new InvalidUsageException("SetActiveRegion - StandardName", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }

            if (StandardName.Length == 0)
            {
                throw new InvalidUsageException("SetActiveRegion - StandardName", ResourceStrings.GetString("ERROR_PARAM_LENGTH_ZERO"));
            }

            if (StandardName == "")
            {
                throw new InvalidUsageException("SetActiveRegion - StandardName", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));
            }
            RFIDResults result = Api.SetActiveRegion(Handle, regionName, StandardName);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(Handle, "SetActiveRegion", result, true, Api);
            }

        }
        public ActiveRegionInfo GetActiveRegion()
        {
            // Starts from defaults (empty names, hopping off, no channels), which the Api call
            // then fills by reference.
            ActiveRegionInfo info = new ActiveRegionInfo();
            RFIDResults result = Api.GetActiveRegion(Handle, ref info);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(Handle, "GetActiveRegion", result, true, Api);
            }
            return info;
        }
        public CommunicationStandardInfo GetActiveRegionStandardInfo()
        {
            CommunicationStandardInfo activeRegionStandardInfo = new CommunicationStandardInfo();
            RFIDResults result = Api.GetActiveRegionStandardInfo(Handle, ref activeRegionStandardInfo);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(Handle, "GetActiveRegionStandardInfo", result, true, Api);
            }
            return activeRegionStandardInfo;
        }
        /// <summary>
        /// Checks the channel list against the hopping mode: hopping needs at least two channel
        /// indices, and a fixed channel needs exactly one.
        /// </summary>
        public void SetFrequencySetting(bool enableFrequencyHopping, int[] channelIndexList)
        {
            if (channelIndexList == null)
            {
                throw new InvalidUsageException("SetFrequencySetting - channelIndexList", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }
            if (channelIndexList.Length == 0)
            {
                throw new InvalidUsageException("SetFrequencySetting - channelIndexList", ResourceStrings.GetString("ERROR_PARAM_LENGTH_ZERO"));
            }
            // Example: hopping with [3] fails because length 1 <= 1. No hopping with [3, 5] fails
            // because length 2 != 1. Hopping with [3, 5], or no hopping with [3], passes.
            if ((enableFrequencyHopping && channelIndexList.Length <= 1) || (!enableFrequencyHopping && channelIndexList.Length != 1))
            {
                throw new InvalidUsageException("SetFrequencySetting - channelIndexList", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }
            // Convert.ToByte maps true to 1 and false to 0 for the native call.
            byte FrequencyHopping = Convert.ToByte(enableFrequencyHopping);
            RFIDResults result = Api.SetFrequencySetting(Handle, FrequencyHopping, channelIndexList);
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(Handle, "SetFrequencySetting", result, true, Api);
            }
        }
        /// <summary>
        /// Describes one standard within a region: its names, whether hopping can be configured,
        /// and arrays of channel indices and channel frequency values.
        /// </summary>
        public class CommunicationStandardInfo
        {
            internal string InfoRegionName;
            internal string InfoStandardName;
            internal bool InfoHoppingConfigurable;
            internal int[] InfoChannelIndexList;
            internal int[] InfoChannelFrequencyValues;
            /// <summary>
            /// Sets empty strings and empty arrays, so a freshly built object holds no null values.
            /// </summary>
            internal CommunicationStandardInfo()
            {
                InfoRegionName = String.Empty;
                InfoStandardName = String.Empty;
                InfoHoppingConfigurable = false;
                InfoChannelIndexList = new int[0];
                InfoChannelFrequencyValues = new int[0];
            }

            public string RegionName
            {
                get { return InfoRegionName; }

            }
            public string StandardName
            {
                get { return InfoStandardName; }
            }
            public bool IsHoppingConfigurable
            {
                get { return InfoHoppingConfigurable; }

            }
            /// <summary>
            /// Returns the internal array itself, so a caller's changes to its elements show up in
            /// this object.
            /// </summary>
            public int[] ChannelIndexList
            {
                get { return InfoChannelIndexList; }

            }
            public int[] ChannelFrequencyValueList
            {
                get { return InfoChannelFrequencyValues; }
            }
        }

        /// <summary>
        /// Describes the active region: its names, whether hopping is on, and the active channel
        /// indices.
        /// </summary>
        public class ActiveRegionInfo
        {
            internal ActiveRegionInfo()
            {
                ActiveRegionName = String.Empty;
                ActiveStandardName = String.Empty;
                ActiveHoppingOn = false;
                ActiveChannelIndexList = new int[0];

            }
            internal string ActiveRegionName;
            internal string ActiveStandardName;
            internal bool ActiveHoppingOn;
            internal int[] ActiveChannelIndexList;
            /// <summary>
            /// RegionCode, StandardCode and RegulatoryCode have no public property, and the
            /// constructor leaves them at their enum default values.
            /// </summary>
            internal REGION_CODE RegionCode;
            internal COMMUNICATION_STANDARDS StandardCode;
            internal NGE_REGUALTORY_CODE RegulatoryCode;

            public string RegionName
            {
                get { return ActiveRegionName; }
            }
            public string StandardName
            {
                get { return ActiveStandardName; }
            }
            public bool IsHoppingOn
            {
                get { return ActiveHoppingOn; }

            }
            /// <summary>
            /// Also returns the internal array itself rather than a copy.
            /// </summary>
            public int[] ChannelIndexList
            {
                get { return ActiveChannelIndexList; }

            }
        }
    }
}

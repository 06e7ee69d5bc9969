using System;
using System.Collections;
using rfid.api;

namespace rfid.api
{
    #region ReaderModuleVersion
    /// <summary>
    /// Holds the module name and version
    /// </summary>
    public class ReaderModuleVersion
    {
        /// <summary>
        /// Filled in from outside this class; the public properties are read-only.
        /// </summary>
        internal string moduleName;
        internal string moduleVersion;

        public string ModuleName
        {
            get { return moduleName; }
        }

        public string ModuleVersion
        {
            get { return moduleVersion; }
        }
    }
    #endregion

    #region ReaderCapabilities
    /// <summary>
    /// ReaderCapabilities Class Definition
    /// </summary>
    public class ReaderCapabilities
    {
        #region ReaderCapabilitiesMembers
        /// <summary>
        /// Set by RFIDReader after connect. All the fields below are filled in by GetReaderCaps
        /// during LoadCapabilities.
        /// </summary>
        internal IntPtr readerHandle;
        internal string firmwareVersion;
        internal string modelName;
        internal Int32 numAntennaSupported;
        internal Int32 numGpiPorts;
        internal Int32 numGpoPorts;
        internal bool isUtcClockSupported;
        /// <summary>
        /// Arrays stay null until the first successful LoadCapabilities.
        /// </summary>
        internal Int32[] receiveSensitivityValues;
        internal UInt16[] dutyCycleValues;
        internal ReaderModuleVersion[] m_aReaderModuleVersion;
        internal RfidApi4Abstract rfidApi;

        internal bool isBlockEraseSupported;
        internal bool isBlockWriteSupported;
        internal bool isTagInventoryStateAwareSingulationSupported;
        internal bool isRecommissionSupported;
        internal bool isBlockPermalockSupported;
        internal bool isWriteUmiSupported;
        internal bool isRadioPowerControlSupported;
        internal bool isRadioTransmitDelaySupported;
        internal bool isNxpCommandSupported;
        internal bool isFujitsuCommandSupported;
        internal bool isImpinjCommandSupported;
        internal bool isSledBatteryStatusSupported;
        internal bool isTagLocationingSupported;
        internal bool isPeriodicTagReportsSupported;
        internal bool isTagPhaseReportingSupported;
        internal bool isZoneSupported;
        internal bool isAntennaRfConfigSupported;
        internal bool isTagMovingStationarySupported;
        internal int maxNumOperationsInAccessSequence;
        internal int maxNumPreFilters;
        internal int countryCode;
        internal COMMUNICATION_STANDARD communicationStandard;
        internal int[] transmitPowerLevelValues;
        internal bool isHoppingEnabled;
        internal int[] fixedFreqValues;
        internal PerAntennaReceiveSensitivityRange perAntennaReceiveSensitivityRange;
        internal bool isTagEventReportingSupported;
        internal bool isRssiFilterSupported;

        #endregion ReaderCapabilitiesMembers

        #region ReaderCapsClasses
        // Additional object modulues
        public RFModes RFModes;              // Regulatory/Physical layer modes available
        /// <summary>
        /// Created once in the constructor. Their internal lists are filled by the capability
        /// query, not here.
        /// </summary>
        public FrequencyHopInfo FrequencyHopInfo;      // Frequencies and hop tables
        public ReaderCapabilities.ReaderIdentification ReaderID;

#endregion //ReaderCapsClasses

#region ReaderCapability Constructor
        /// <summary>
        /// Used where the API is known at creation. The parameterless constructor leaves rfidApi
        /// null until RFIDReader sets it.
        /// </summary>
        internal ReaderCapabilities(RfidApi4Abstract rfidApi4Abstract)
        {
            rfidApi = rfidApi4Abstract;
            perAntennaReceiveSensitivityRange = new PerAntennaReceiveSensitivityRange();
            RFModes = new RFModes();
            FrequencyHopInfo = new FrequencyHopInfo();
            ReaderID = new ReaderIdentification();
            // Strings start empty rather than null, so readers see "" before the first load.
            firmwareVersion = string.Empty;
            modelName = string.Empty;
        }

        internal ReaderCapabilities()
        {
            perAntennaReceiveSensitivityRange = new PerAntennaReceiveSensitivityRange();
            RFModes = new RFModes();
            FrequencyHopInfo = new FrequencyHopInfo();
            ReaderID = new ReaderIdentification();

            firmwareVersion = string.Empty;
            modelName = string.Empty;
        }
        #endregion ReaderCapability Constructor

#region ReaderCapability Destructor / Dispose
        internal void ReleaseResources()
        {
            //No Disposal for ReaderCaps at this time
        }
#endregion //ReaderCapability Destructor / Dispose

#region ReaderCapability Methods
        /// <summary>
        /// Queries the reader for its capabilities
        /// </summary>
        /// <returns>void</returns>
        internal void LoadCapabilities()
        {
            // Needs readerHandle and rfidApi set beforehand. RFIDReader sets both in
            // setupReaderStruct.
            RFIDResults result = rfidApi.GetReaderCaps(readerHandle, this);

            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(readerHandle, "ReaderCapabilites", result, true, rfidApi);
            }
        }
#endregion
        #region ReaderCapability Properties
        /// <summary>
        /// readonly property returns the firmware version
        /// </summary>
        public string FirwareVersion
        {
            get { return firmwareVersion; }
        }

        /// <summary>
        /// readonly property returns the model name
        /// </summary>
        public string ModelName
        {
            get { return modelName; }
        }

        /// <summary>
        /// readonly property returns the number of antenna supported on the reader
        /// </summary>
        public int NumAntennaSupported
        {
            get { return numAntennaSupported; }
        }

        /// <summary>
        /// readonly property returns the number of GPI Ports on the reader
        /// </summary>
        public int NumGPIPorts
        {
            get { return numGpiPorts; }
        }

        /// <summary>
        /// readonly property returns the number of GPO Ports on the reader
        /// </summary>
        public int NumGPOPorts
        {
            get { return numGpoPorts; }
        }

        /// <summary>
        /// readonly property returns boolean value to indicate if reader has a UTC clock
        /// </summary>
        public bool IsUTCClockSupported
        {
            get { return isUtcClockSupported; }
        }

        /// <summary>
        /// readonly property returns the receive sensitivity values in an array
        /// </summary>
        public Int32[] ReceiveSensitivityValues
        {
            get { return receiveSensitivityValues; }
        }
    

        /// <summary>
        /// readonly property returns the array of ReaderModuleVersion instances
        /// for each module in the reader
        /// </summary>
        public ReaderModuleVersion[] Versions
        {
            get { return m_aReaderModuleVersion; }
        }

        /// <summary>
        /// readonly property returns the Duty Cycle Values in an array
        /// </summary>
        public UInt16[] DutyCycleValues
        {
            get { return dutyCycleValues; }
        }

        /// <summary>
        /// readonly property returns whether block erase is supported or not
        /// </summary>
        public bool IsBlockEraseSupported
        {
            get { return isBlockEraseSupported; }
        }

        /// <summary>
        /// readonly property returns whether block write is supported or not
        /// </summary>
        public bool IsBlockWriteSupported
        {
            get { return isBlockWriteSupported; }
        }

        /// <summary>
        /// readonly property returns whether Recommission is supported or not
        /// </summary>
        public bool IsRecommissionSupported
        {
            get { return isRecommissionSupported; }
        }

        /// <summary>
        /// readonly property returns whether block perma lock is supported or not
        /// </summary>
        public bool IsBlockPermalockSupported
        {
            get { return isBlockPermalockSupported; }
        }

        /// <summary>
        /// readonly property returns whether Write UMI is supported or not
        /// </summary>
        public bool IsWriteUMISupported
        {
            get { return isWriteUmiSupported; }
        }

        /// <summary>
        /// readonly property returns whether Tag Radio Power control is supported or not
        /// </summary>
        public bool IsRadioPowerControlSupported
        {
            get { return isRadioPowerControlSupported; }
        }

        /// <summary>
        /// readonly property returns whether Tag Radio transmit Delay is supported or not
        /// </summary>
        public bool IsRadioTransmitDelaySupported
        {
            get { return isRadioTransmitDelaySupported; }
        }

        /// <summary>
        /// readonly property returns whether Tag Locationing is supported or not
        /// </summary>
        public bool IsTagLocationingSupported
        {
            get { return isTagLocationingSupported; }
        }

        /// <summary>
        /// readonly property returns whether NXP Commands are supported or not
        /// </summary>
        public bool IsNXPCommandSupported
        {
            get { return isNxpCommandSupported; }
        }

        /// <summary>
        /// readonly property returns whether Fujitsu Commands are supported or not
        /// </summary>
        public bool IsFujitsuCommandSupported
        {
            get { return isFujitsuCommandSupported; }
        }

        /// <summary>
        /// readonly property returns whether Impinj Commands are supported or not
        /// </summary>
        public bool IsImpinjCommandSupported
        {
            get { return isImpinjCommandSupported; }
        }

        /// <summary>
        /// readonly property returns whether Sled Battery Status supported or not
        /// </summary>
        public bool IsSledBatteryStatusSupported
        {
            get { return isSledBatteryStatusSupported; }
        }

        /// <summary>
        /// readonly property returns whether TagEvents periodic or not
        /// </summary>
        public bool IsPeriodicTagReportsSupported
        {
            get { return isPeriodicTagReportsSupported; }
        }

        /// <summary>
        /// readonly property returns whether TagPhases reporting is supported or not
        /// </summary>
        public bool IsTagPhaseReportingSupported
        {
            get { return isTagPhaseReportingSupported; }
        }

        /// <summary>
        /// readonly property returns support for Zones
        /// </summary>
        public bool IsZoneSuppported
        {
            get { return isZoneSupported; }
        }
        
        /// <summary>
        /// readonly property returns whether Tag Moving is supported or not
        /// </summary>
        public bool IsTagMovingStationarySupported
        {
            get { return isTagMovingStationarySupported; }
        }

        /// <summary>
        /// readonly property returns whether per antenna RF Conf is supported or not
        /// </summary>
        public bool IsAntennaRFConfigSupported
        {
            get { return isAntennaRfConfigSupported; }
        }

        /// <summary>
        /// readonlyproperty returns true or false based on whether TagInventoryStateAwareSingulation
        /// commands are supported
        /// </summary>
        public bool IsTagInventoryStateAwareSingulationSupported
        {
            get { return isTagInventoryStateAwareSingulationSupported; }
        }
        
        /// <summary>
        /// readonly property returns the maximum number of operations supported within an access sequence
        /// </summary>
        public int MaxNumOperationsInAccessSequence
        {
            get { return maxNumOperationsInAccessSequence; }
        }

        /// <summary>
        /// readonly property returns the maximum number of prefilters supported 
        /// </summary>
        public int MaxNumPreFilters
        {
            get { return maxNumPreFilters; }
        }

        /// <summary>
        /// readonly property returns the country code that was programmed into the reader
        /// </summary>
        public int CountryCode
        {
            get { return countryCode; }
        }

        /// <summary>
        /// readonly property returns the Communication Standard that was programmed into the reader
        /// </summary>
        public COMMUNICATION_STANDARD CommunicationStandard
        {
            get { return communicationStandard; }
        }

        /// <summary>
        /// readonly property returns the array of transmit power level values
        /// </summary>
        public int[] TransmitPowerLevelValues
        {
            get { return transmitPowerLevelValues; }
        }

        /// <summary>
        /// readonly property returns whether Hopping is enabled or not
        /// </summary>
        public bool IsHoppingEnabled
        {
            get { return isHoppingEnabled; }
        }

        /// <summary>
        /// readonly property returns an array of Fixed Frequency values
        /// </summary>
        public int[] FixedFreqValues
        {
            get { return fixedFreqValues; }
        }

        /// <summary>
        /// readonly property returns whether Tag Event reporting is supported or not
        /// </summary>
        public bool IsTagEventReportingSupported
        {
            get { return isTagEventReportingSupported; }
        }

		/// <summary>
        /// readonly property returns whether RSSI filter is supported or not
        /// </summary>
        public bool IsRssiFilterSupported
        {
            get { return isRssiFilterSupported; }
        }
        #endregion //ReaderCapability Properties

        #region ReaderIdentification

        /// <summary>
        /// ReaderIdentification. Structure containing the ReaderID string and the ReaderID type
        /// </summary>
        public class ReaderIdentification
        {
            //members
            internal string identifier;
            internal READER_ID_TYPE identifierType;

            internal ReaderIdentification()
            {
                identifier = string.Empty;
            }
            //properties
            public string ID
            {
                get { return identifier; }
            }

            public READER_ID_TYPE Type
            {
                get { return identifierType; }
            }
        } //public class ReaderIdentification

        #endregion ReaderIdentification
    } //public class ReaderCapabilities
    #endregion //ReaderCapabilities

    /// <summary>
    /// Per antenna receive sensitivity range
    /// </summary>
    public class PerAntennaReceiveSensitivityRange
    {
        internal PerAntennaReceiveSensitivityRange()
        {
        }
    }

    #region RFModes
    /// <summary>
    /// RFMode.
    /// </summary>
    public class RFModes
    {
        /// <summary>
        /// This is an untyped list. Each element must be an RFModeTable, or the indexer cast
        /// throws.
        /// </summary>
        internal ArrayList modeTables; //array of RFModeTable

        internal RFModes()
        {
            modeTables = new ArrayList();
        }
        /// <summary>
        /// Number of Mode tables supported.
        /// </summary>
        public int Length
        {
            get { return modeTables.Count; }
        }
        /// <summary>
        /// Retrieved item at particular index
        /// </summary>
        /// <param name="index">the index</param>
        /// <returns>the item at the specified index</returns>
        public RFModeTable this[int index]
        {
            // An index outside 0..Length-1 throws ArgumentOutOfRangeException from the ArrayList.
            get { return (RFModeTable)modeTables[index]; }
        }
    } //public class RFMode

    /// <summary>
    /// RFModeTable - Collection of entries 
    /// </summary>
    public class RFModeTable
    {
        internal Int32 protocolId; //Unique protocol ID. Associated with the specific RF Modes table
        /// <summary>
        /// Each element must be an RFModeTableEntry, because the indexer casts without a check.
        /// </summary>
        internal ArrayList entries;

        internal RFModeTable()
        {
            entries = new ArrayList();
        }
        /// <summary>
        /// Protocol ID. Associated with the specific RF Modes table. 
        /// </summary>
        public int ProtocolID
        {
            get { return protocolId; }
        }

        /// <summary>
        /// Length of RF Mode Table.
        /// </summary>
        public int Length
        {
            get { return entries.Count; }
        }
        
        /// <summary>
        /// Retrieves the entry at particular index
        /// </summary>
        /// <param name="index">the index</param>
        /// <returns>the RFModeTableEntry</returns>
        public RFModeTableEntry this[int index]
        {
            get { return (RFModeTableEntry)entries[index]; }
        }
    } //public class RFModeTable

    /// <summary>
    /// RFModeTableEntry - Defines a specific RF Mode
    /// </summary>
    public class RFModeTableEntry
    {
        internal UInt32 modeIdentifier;                        // Mode identifier. Unique identifier for the specific RF mode.
        internal UInt32 bdrValue;                              // Backscatter data rate in KHz.
        internal MODULATION modulation;                        // Modulation type
        internal DIVIDE_RATIO divideRatio;                     // Divide ratio indicator
        internal FORWARD_LINK_MODULATION forwardLinkModulation;  // Forward link modulation type
        internal UInt32 pieValue;                              // PIE value
        internal UInt32 minTariValue;                          // Minimum Tari value
        internal UInt32 maxTariValue;                          // Maximum Tari value      
        internal UInt32 stepTariValue;                         // Tari step
        internal SPECTRAL_MASK_INDICATOR spectralMaskIndicator;        // Spectral Mask Indicator
        internal bool	epcHagtcConformance;                   // ECP HAG TC requirement conformance

        internal RFModeTableEntry() { }
        /// <summary>
        /// Mode identifier. Unique identifier for the specific RF mode.
        /// </summary>
        public UInt32 ModeIdentifier
        {
            get { return modeIdentifier; }
        }

        /// <summary>
        /// Backscatter data rate in KHz.
        /// </summary>
        public UInt32 BdrValue
        {
            get { return bdrValue; }
        }

        /// <summary>
        /// Modulation type
        /// </summary>
        public MODULATION Modulation  
        {
            get { return modulation; }
        }

        /// <summary>
        /// Divide ratio indicator
        /// </summary>
        public DIVIDE_RATIO DivideRatio
        {
            get { return divideRatio; }
        }

        /// <summary>
        /// Forward link modulation type
        /// </summary>
        public FORWARD_LINK_MODULATION ForwardLinkModulationType   
        {
            get { return forwardLinkModulation; }
        }

        /// <summary>
        /// PIE value
        /// </summary>
        public UInt32 PieValue              
        {
            get { return pieValue; }
        }

        /// <summary>
        /// Minimum Tari value
        /// </summary>
        public UInt32 MinTariValue          
        {
            get { return minTariValue; }
        }

        /// <summary>
        /// Maximum Tari value
        /// </summary>
        public UInt32 MaxTariValue          
        {
            get { return maxTariValue; }
        }

        /// <summary>
        /// Tari step
        /// </summary>
        public UInt32 StepTariValue        
        {
            get { return stepTariValue; }
        }

        /// <summary>
        /// Spectral Mask Indicator
        /// </summary>
        public SPECTRAL_MASK_INDICATOR SpectralMaskIndicator
        {
            get { return spectralMaskIndicator; }
        }

        /// <summary>
        /// ECP HAG TC requirement conformance
        /// </summary>
        public bool EPCHAGTCConformance      
        {
            get { return epcHagtcConformance; }
        }
    } // public class RFModeTableEntry
    #endregion //RFModes

    #region FrequencyHopInfo
    /// <summary>
    /// FrequencyHopInfo.
    /// </summary>
    public class FrequencyHopInfo
    {
        /// <summary>
        /// Each element must be a FrequencyHopTable, because the indexer casts without a check.
        /// </summary>
        internal ArrayList hopTables; // array of FrequencyHopTable
        internal FrequencyHopInfo()
        {
            hopTables = new ArrayList();
        }
        /// <summary>
        /// Number of frequency hop tables supported.
        /// </summary>
        public int Length
        {
            get { return hopTables.Count; }
        }
        
        /// <summary>
        /// Retrieved item at particular index
        /// </summary>
        /// <param name="index">the index</param>
        /// <returns>the item at the specified index</returns>
        public FrequencyHopTable this[int index]
        {
            get { return (FrequencyHopTable)hopTables[index]; }
        }
    } //public class FrequencyHopInfo

    /// <summary>
    /// FrequencyHopTable
    /// </summary>
    public class FrequencyHopTable
    {
        internal Int32 hopTableId;
        /// <summary>
        /// Null until filled by the capability query.
        /// </summary>
        internal Int32[] hopFrequencies;
        internal FrequencyHopTable() { }

        /// <summary>
        /// Specifies the unique ID of a hop table.
        /// </summary>
        public int HopTableID
        {
            get { return hopTableId; }
        }

        /// <summary>
        /// Specifies the list of frequency hop values.
        /// </summary>
        public Int32[] FrequencyHopValues
        {
            get { return hopFrequencies; }
        }
    } //public class FrequencyHopTable
    #endregion //FrequencyHopInfo
} //namespace rfid.api

using System;

#region RFID_API_Reader

namespace rfid.api
{
    #region TAG STORAGE

    /// <summary>
    /// TagPatternBase Class
    /// </summary>
    /// <remarks>
    /// The TagPatternBase class specifies information about a region of an RFID tag.
    /// </remarks>
    public class TagPatternBase
    {
        #region Declarations

        private MEMORY_BANK eMemoryBank;
        private byte [] tagPattern;
        /// <summary>
        /// The bit counts are kept apart from the arrays, so a count can cover fewer bits than the
        /// array holds. For example, 12 bits fit in a 2-byte pattern.
        /// </summary>
        private uint nTagPatternBitCount;
        private byte [] tagMask;
        private uint nTagMaskBitCount;
        private uint nBitOffset;

        #endregion

        #region Constructor

        /// <summary>
        /// TagPatternBase Class constructor.
        /// </summary>
        public TagPatternBase()
        {
            // A new pattern defaults to the EPC bank at offset 0, with no pattern and no mask, and
            // both bit counts are 0.
            eMemoryBank = MEMORY_BANK.MEMORY_BANK_EPC;
            tagPattern = null;
            nTagPatternBitCount = 0;
            nBitOffset = 0;
            nTagMaskBitCount = 0;
            tagMask = null;
        }

        #endregion

        /// <summary>
        /// Memory Bank
        /// </summary>
        public MEMORY_BANK MemoryBank
        {
            get
            {
                return eMemoryBank;
            }
            set
            {
                eMemoryBank = value;
            }
        }

        /// <summary>
        /// Tag Pattern
        /// </summary>
        public byte [] TagPattern
        {
            get
            {
                return tagPattern;
            }
            set
            {
                tagPattern = value;
            }
        }

        /// <summary>
        /// Number of bits in pattern
        /// </summary>
        public uint TagPatternBitCount
        {
            get
            {
                return nTagPatternBitCount;
            }
            set
            {
                nTagPatternBitCount = value;
            }
        }

        /// <summary>
        /// Tag Mask
        /// </summary>
        public byte [] TagMask
        {
            get
            {
                return tagMask;
            }
            set
            {
                tagMask = value;
            }
        }

        /// <summary>
        /// Number of bits in mask
        /// </summary>
        public uint TagMaskBitCount
        {
            get
            {
                return nTagMaskBitCount;
            }
            set
            {
                nTagMaskBitCount = value;
            }
        }

        /// <summary>
        /// Bit offset at which pattern and mask should be compared to tags memory bank
        /// </summary>
        public uint BitOffset
        {
            get
            {
                return nBitOffset;
            }
            set
            {
                nBitOffset = value;
            }
        }
    }

    /// <summary>
    /// RssiRangeFilter Class
    /// </summary>
    /// <remarks>
    /// The RssiRangeFilter allows the user to filter a tag read on the basis of its peak RSSI value. This filter is effective only when the filter criteria is unique per antenna. 
    /// To ensure that an antenna <c>0</c> is an excluded antenna, use anything except <b>MATCH_RANGE.LL_GREATER__PT</b> and <b>MATCH_RANGE.LL_GREATER_EQL__UL_LESSER_EQL__UL</b>. 
    /// For example, <b>LL_EQL_TO_PT</b> doesn't have any relation with the lower and upper limits so antenna <c>0</c> is ignored.
    /// </remarks>
    public class RssiRangeFilter
    {
        #region Declarations

        /// <summary>
        /// The limits are sbyte, so RSSI values must lie between -128 and 127.
        /// </summary>
        private sbyte nPeakRssiLowerLimit;
        private sbyte nPeakRssiUpperLimit;
        private MATCH_RANGE eMatchRange;

        #endregion

        #region Constructor

        /// <summary>
        /// RSSIRangeFilter Class
        /// </summary>
        public RssiRangeFilter()
        {
        }

        #endregion

        /// <summary>
        /// Peak RSSI lower limit to filter tags based on Received signal Strength Indicator (RSSI).
        /// </summary>
        public sbyte PeakRSSILowerLimit
        {
            get
            {
                return nPeakRssiLowerLimit;
            }
            set
            {
                nPeakRssiLowerLimit = value;
            }
        }

        /// <summary>
        /// Peak RSSI upper limit to filter tags based on Received signal Strength Indicator (RSSI).
        /// </summary>
        public sbyte PeakRSSIUpperLimit
        {
            get
            {
                return nPeakRssiUpperLimit;
            }
            set
            {
                nPeakRssiUpperLimit = value;
            }
        }

        /// <summary>
        /// Match Range for filtering tags
        /// </summary>
        public MATCH_RANGE MatchRange
        {
            get
            {
                return eMatchRange;
            }
            set
            {
                eMatchRange = value;
            }
        }
    }

    /// <summary>
    /// AntennaConfig Class
    /// </summary>
    /// <remarks>
    /// AntennaConfig combines <c>uiAntennaID</c>, <c>RfModeTableIndex</c>, <c>Tari</c>, <c>ReceiveSensitivityIndex</c>, <c>TransmitPowerIndex</c>, <c>TransmitFrequencyIndex</c>, <c>GetInventoryState</c>, 
    /// <c>TransmitPort</c>, <c>ReceivePort</c>, <c>AntennaStopTrigger.StopTriggerType</c>, <c>AntennaStopTrigger.AntennaStopConditionValue</c>, <c>SetInventoryState</c>, <c>GetSLFlag</c>, <c>SetSLFlag</c>, 
    /// <c>GetTagPopulation</c>, <c>SetTagPopulation</c>, <c>GetTagTransitTime</c>, <c>SetTagTransitTime</c> combines the configuration parameters relevant to the specified antenna like <c>ReceiveSensitivityIndex</c>, 
    /// <c>TransmitPowerIndex</c> and <c>TransmitFrequencyIndex</c>. <see cref="rfid.api.RFIDReader.SetAntennaConfig(ushort, AntennaConfig)">RFIDReader.SetAntennaConfig</see>
    /// uses the <b>AntennaConfig</b> object to configure the specified antenna.
    /// Every call to <b>RFIDReader.SetAntennaConfig</b> overwrites the previously set configuration.
    /// Readers capabilities define the number of possible receive sensitivities, transmit power and transmit frequency levels.
    /// So please specify the level for particular reader model.
    /// </remarks>
    /// <seealso cref="rfid.api.Antennas.AntennaProperties.SetConfig(rfid.api.Antennas.Config)">Antennas.AntennaProperties.SetConfig</seealso>
    /// <seealso cref="rfid.api.RFIDReader.SetAntennaRfConfig(ushort antennaID, RFID.Reader.Antennas.AntennaRfConfig config)">RFIDReader.SetAntennaRfConfig</seealso>
    /// <seealso cref="rfid.api.Antennas.AntennaProperties.SetRfConfig(rfid.api.Antennas.AntennaRfConfig)">Antennas.AntennaProperties.SetRfConfig</seealso>
    public class AntennaConfig
    {
        #region Declarations

        /// <summary>
        /// Session object
        /// </summary>
        private RfidApi4Abstract rfidGetSetInterface;

        /// <summary>
        /// Port Id
        /// </summary>
        private ushort nAntennaID;

        /// <summary>
        /// Filter list
        /// </summary>
        private PreFilters objPrefilterList;

        /// <summary>
        /// Rf Config
        /// </summary>
        private Antennas.AntennaRfConfig objAntennaRfConfig;

        /// <summary>
        /// Singulation Control
        /// </summary>
        private Antennas.SingulationControl objSingulationControl;
        #endregion

        /// <summary>
        /// Specifies Antenna Id.
        /// </summary>
        public ushort AntennaId
        {
            get
            {
                return nAntennaID;
            }
            set
            {
                nAntennaID = value;
            }
        }

        /// <summary>
        /// Specifies the pre filter list.
        /// </summary>
        /// <remarks>
        /// Pre filters are applied to tags by prior to tags being introduced into the antenna field.
        /// Use pre-filters to reduce the number of tags that singulate and advance to post filters.
        /// </remarks>
        public PreFilters PrefilterList
        {
            get
            {
                return objPrefilterList;
            }
            set
            {
                objPrefilterList = value;
            }
        }
        /// <summary>
        /// Specifies the Antenna Rf Config.
        /// </summary>
        public Antennas.AntennaRfConfig AntennaRfConfig
        {
            get
            {
                return objAntennaRfConfig;
            }
            set
            {
                objAntennaRfConfig = value;
            }
        }

        /// <summary>
        /// Specifies the Singulation Control.
        /// </summary>
        public Antennas.SingulationControl SingulationControl
        {
            get
            {
                return objSingulationControl;
            }
            set
            {
                objSingulationControl = value;
            }
        }

        #region Constructor

        /// <summary>
        /// Default AntennaConfig Class constructor
        /// </summary>
        public AntennaConfig(ushort antennaId)
        {
            nAntennaID = antennaId;
            // The prefilter list always starts empty and non-null, so callers can Add to it
            // straight away.
            objPrefilterList = new PreFilters(true);
            objSingulationControl = null;
            AntennaRfConfig = null;
        }

        /// <summary>
        /// AntennaConfig Class constructor.
        /// </summary>
        /// <param name="antennaId">Antenna Identifier.</param>
        /// <param name="preFilters">operation prefilter list.</param>
        /// <param name="antennaRfConfig">Antenna RF Configuration.</param>
        /// <param name="singulationControl">Singulation Control Configuration.</param>
        public AntennaConfig(ushort antennaId, PreFilters preFilters, Antennas.AntennaRfConfig antennaRfConfig,
                Antennas.SingulationControl singulationControl)
        {

            nAntennaID = antennaId;
            // Filters are copied one by one into a new list, so later changes to the list passed
            // in do not affect this config.
            objPrefilterList = new PreFilters(true);
            if (preFilters != null)
            {
                for (int i = 0; i < preFilters.Length; ++i)
                {
                    objPrefilterList.Add(preFilters[i]);
                }
            }

            // Singulation control and RF config keep the caller's instance, not a copy, so later
            // changes to the arguments show through here.
            if (singulationControl != null)
            {
                objSingulationControl = new Antennas.SingulationControl();
                objSingulationControl = singulationControl;
            }
            else
            {
                objSingulationControl = null;
            }

            if (antennaRfConfig != null)
            {
                AntennaRfConfig = new Antennas.AntennaRfConfig();
                AntennaRfConfig = antennaRfConfig;
            }
            else
            {
                AntennaRfConfig = null;
            }
        }
        #endregion
    }

    /// <summary>
    /// Config Class
    /// </summary>
    public class Config
    {
        #region Delegates
        /// <summary>
        /// These callbacks notify the owning reader when tag storage settings change or a reset
        /// happens.
        /// </summary>
        internal delegate void ConfigChangedCallback();
        internal delegate void ResetCallback();
        #endregion

        #region Declarations

        /// <summary>
        /// Capabilities, handle and rfidApi are assigned by the owner after construction. The lazy
        /// collections and the reader calls depend on them.
        /// </summary>
        internal ReaderCapabilities capabilities;
        private Antennas objAntennas;
        private GPIs objGPI;
        private GPOs objGPO;
        private Zones objZones;
        internal IntPtr readerHandle;
        private const int OUTPUT_BUFFER_SIZE = 10;
        private const int READ_TAGS_COUNT = 10;
        private int nReadTagsCount; //This variable will be user configurable for switching between Synchronous and Asynchronous.
        private int nRFSurveyCount;
        private TRACE_LEVEL ereaderTraceLevel;
        private RADIO_POWER_STATE eRadioPowerState;

        /// <summary>
        /// Callback invoked when the tag storage settings are set or read
        /// </summary>
        internal ConfigChangedCallback configChangedCallback;

        /// <summary>
        /// Reset callback
        /// </summary>
        internal ResetCallback resetCallback;

        internal ushort dutyCycleIndex;
        internal SledBatteryInfo sledBatteryInfo;

        /// <summary>
        /// Session object
        /// </summary>
        internal RfidApi4Abstract rfidApi; 

        #endregion

        #region Constructor
        /// <summary>
        /// Config Class constructor
        /// </summary>
        internal Config()
        {
            // Both counts start at 10. A read count of 0 selects asynchronous inventory, as the
            // DefaultReadTagsCount remarks describe.
            nReadTagsCount = READ_TAGS_COUNT;
            this.nRFSurveyCount = OUTPUT_BUFFER_SIZE;
            //Store Default Trace Level
            ereaderTraceLevel = TRACE_LEVEL.TRACE_LEVEL_OFF;

            dutyCycleIndex = 0;

            objAntennas = null;
            objGPI = null;
            objGPO = null;
        }

        /// <summary>
        /// Only one callback is held. A later call replaces the earlier one, and passing null makes
        /// the tag storage methods fail when they invoke it.
        /// </summary>
        internal void SetConfigChangedCallback(ConfigChangedCallback configChangedMethod)
        {
             configChangedCallback = configChangedMethod;
        }
        #endregion

        /// <summary>
        /// Specifies reader duty cycle configuration.
        /// </summary>
        public ushort DutyCycleIndex
        {
            get
            {
                RFIDResults result = RFIDResults.RFID_API_SUCCESS;
                // The reader value is written straight into the cached field. If the call fails,
                // ThrowFailure is reached before the cache is returned.
                result = rfidApi.GetDutyCycle(readerHandle, ref dutyCycleIndex);
                if (RFIDResults.RFID_API_SUCCESS != result)
                {
                    ResultChecker.ThrowFailure(readerHandle, "GetDutyCycle", result, true, rfidApi);
                }

                return dutyCycleIndex;
            }
            set
            {
                RFIDResults result = RFIDResults.RFID_API_SUCCESS;
                result = rfidApi.SetDutyCycle(readerHandle, value);
                if (RFIDResults.RFID_API_SUCCESS != result)
                {
                    ResultChecker.ThrowFailure(readerHandle, "SetDutyCycle", result, true, rfidApi);
                }

                // The cache is updated only after the reader accepts the new index.
                dutyCycleIndex = value;
            }
        }
        /// <summary>
        /// Specifies the Radio Power. If you want to perform tag operation must be RadioPowerState ON .
        /// </summary>
        public RADIO_POWER_STATE RadioPowerState
        {
            get
            {
                RFIDResults result = RFIDResults.RFID_API_SUCCESS;
                // Every get asks the reader, so the returned state reflects the device rather than
                // the last value set here.
                result = rfidApi.GetRadioPowerState(readerHandle, ref eRadioPowerState);
                if (RFIDResults.RFID_API_SUCCESS != result)
                {
                    ResultChecker.ThrowFailure(readerHandle, "GetRadioPowerState", result, true, rfidApi);
                }

                return eRadioPowerState;
            }
            set
            {
                RFIDResults result = RFIDResults.RFID_API_SUCCESS;
                result = rfidApi.SetRadioPowerState(readerHandle, value);
                if (RFIDResults.RFID_API_SUCCESS != result)
                {
                    ResultChecker.ThrowFailure(readerHandle, "SetRadioPowerState", result, true, rfidApi);
                }

                // The cache is updated only after the reader accepts the new state.
                eRadioPowerState = value;
            }
        }


        /// <summary>
        /// Specifies the reader temperature configuration.
        /// </summary>
        public TemperatureStatus TemperatureStatus
        {
            get
            {
                // A fresh status object is filled on each read, so results from earlier reads are
                // not reused.
                TemperatureStatus tempStatus = new TemperatureStatus();
                RFIDResults result = RFIDResults.RFID_API_SUCCESS;
                result = rfidApi.GetTemperatureStatus(readerHandle, ref tempStatus);
                return tempStatus;
            }
        }

        /// <summary>
        /// Specifies the reader sled battery level.
        /// </summary>
        public uint SledBatteryLevel
        {
            get
            {
                RFIDResults result = RFIDResults.RFID_API_SUCCESS;
                // Level and status come from the same battery query. Reading both properties
                // queries the reader twice, and the two values may come from different moments.
                result = rfidApi.GetSledBatteryStatus(readerHandle, ref sledBatteryInfo);
                if (RFIDResults.RFID_API_SUCCESS != result)
                {
                    ResultChecker.ThrowFailure(readerHandle, "GetSledBatteryStatus", result, true, rfidApi);
                }

                return sledBatteryInfo.batteryLevel;
            }
        }


        /// <summary>
        /// Specifies the reader sled battery status.
        /// </summary>
        public rfid.api.BATTERY_STATUS SledBatteryStatus
        {
            get
            {
                RFIDResults result = RFIDResults.RFID_API_SUCCESS;
                // This shares the cached sledBatteryInfo with SledBatteryLevel, and each get
                // overwrites it.
                result = rfidApi.GetSledBatteryStatus(readerHandle, ref sledBatteryInfo);
                if (RFIDResults.RFID_API_SUCCESS != result)
                {
                    ResultChecker.ThrowFailure(readerHandle, "GetSledBatteryStatus", result, true, rfidApi);
                }

                return sledBatteryInfo.status;
            }
        }

        /// <summary>
        /// Antennas collection
        /// </summary>
        public Antennas Antennas
        {
            get
            {
                // The collection is built once from capabilities.numAntennaSupported. Capabilities
                // must be filled before the first access.
                if (objAntennas == null)
                {
                    objAntennas = new Antennas(readerHandle, (int)capabilities.numAntennaSupported, this.rfidApi);
                }
                return objAntennas;
            }
        }

        /// <summary>
        /// GPI collection.
        /// </summary>
        public GPIs GPI
        {
            get
            {
                if (objGPI == null)
                {
                    // GPI ports are built lazily from capabilities.numGpiPorts and kept until
                    // ResetSubsystems clears them.
                    objGPI = new GPIs(readerHandle, (uint)capabilities.numGpiPorts, this.rfidApi);
                }
                return objGPI;
            }
        }

        /// <summary>
        /// GPO collection.
        /// </summary>
        public GPOs GPO
        {
            get
            {
                if (objGPO == null)
                {
                    // GPO ports are built lazily from capabilities.numGpoPorts and kept until
                    // ResetSubsystems clears them.
                    objGPO = new GPOs(readerHandle, (uint)capabilities.numGpoPorts, this.rfidApi);
                }
                return objGPO;
            }
        }

        /// <summary>
        /// Returns Zones.
        /// </summary>
        public Zones Zones
        {
            get
            {
                // Zones is built without a reader handle. ResetSubsystems does not clear it, so it
                // outlives resets.
                if (objZones == null)
                {
                    objZones = new Zones();
                }
                return objZones;
            }
        }

        /// <summary>
        /// Specifies the readin tags count.This count is used at the time of <see cref="RFIDReader.Actions.Inventory.Perform(IAsyncCallback asyncCallback, TagData tagAccessData, PreFilters objPrefilters, RFIDReader.Actions.Inventory.PerformInventoryConfig inventoryConfig)">RFIDReader.Actions.Inventory.Perform</see> operations.User can set tag read count 
        /// for Synchronous and ASynchronous Inventory.
        /// </summary>
        /// <remarks>
        /// If DefaultReadTagsCount = 0 is set then Asynchronous Inventory will be performed.
        /// To get the asynchronous tag data events please do not pass any Asynchronous Callback object as a first parameter in 
        /// <see cref="RFIDReader.Actions.Inventory.Perform(IAsyncCallback asyncCallback, TagData tagAccessData, PreFilters objPrefilters, RFIDReader.Actions.Inventory.PerformInventoryConfig inventoryConfig)">RFIDReader.Actions.Inventory.Perform</see>; keep the Perform call alive to listen the Asynchronous Tag Data Events.
        /// at the same time set the read count to zero. Please handle the event <see cref="rfid.api.IAsyncEvent.OnAsyncEvent">IAsyncEvent.OnAsyncEvent</see>.
        /// DefaultReadTagsCount = 0 won't work in case of Synchronous Inventory.
        /// Please refer RFIDReader.Actions.Inventory.Perform to know more about Synchronous and Asynchronous Inventory.
        /// </remarks>
        public int DefaultReadTagsCount
        {
            get { return nReadTagsCount; }
            set { nReadTagsCount = value; }
        }

        /// <summary>
        /// Specifies the Rf survey read out count.
        /// </summary>
        public int DefaultRFSurveyCount
        {
            get { return nRFSurveyCount; }
            set { nRFSurveyCount = value; }
        }

        /// <summary>
        /// Specifies the Trace Level.
        /// </summary>
        /// <remarks>By default Trace Level is set to TRACE_LEVEL_OFF.
        /// Trace files would be generated at current executable location.
        /// </remarks>
        public TRACE_LEVEL TraceLevel
        {
            get { return ereaderTraceLevel; }
            set
            {
                RFIDResults result = RFIDResults.RFID_API_SUCCESS;
                result = rfidApi.SetTraceLevel(readerHandle, (uint)value);
                // The cached level changes only when the reader accepts it. The getter returns
                // this cache and never asks the reader.
                if (RFIDResults.RFID_API_SUCCESS == result)
                {
                    ereaderTraceLevel = value;
                }
            }
        }

        #region TAG STORAGE

        /// <summary>
        /// This function configures the maximum tag count, the memory bank byte length and the maximum tag ID length allowed in Tag Storage.
        /// </summary>
        /// <param name="tagStorageSettings">Tag Storage settings</param>
        /// <exception cref="rfid.api.InvalidUsageException">
        /// This exception is thrown when required tag storage settings object is null.
        /// </exception>
        /// <exception cref="rfid.api.OperationFailureException">
        /// This exception is thrown when underlying RFID operations fails.
        /// </exception>
        public void SetTagStorageSettings(TagStorageSettings tagStorageSettings)
        {
            // A null settings object is rejected locally, before any call to the reader.
            if (tagStorageSettings == null)
            {
                throw new InvalidUsageException("SetTagStorageSettings - tagStorageSettings", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }
            // The settings object is passed to the reader as given. Its defaults (4096 tags,
            // 64-byte bank, 12-byte id) apply unless the caller changed them.
            RFIDResults result = rfidApi.SetTagStorageSettings(readerHandle, tagStorageSettings);
            if (RFIDResults.RFID_API_SUCCESS != result)
            {
                ResultChecker.ThrowFailure(readerHandle, "TagStorageSettings", result, true, rfidApi);
            }
            else
            {
                // Listeners are told only after the reader accepts the settings. On failure,
                // ThrowFailure is reached instead and the callback is not run.
                this.configChangedCallback();
            }
        }

        /// <summary>
        /// This function returns current tag storage settings.
        /// </summary>
        /// <returns>tag storage settings</returns>
        /// <exception cref="rfid.api.InvalidUsageException">
        /// This exception is thrown when required tag storage settings object is null.
        /// </exception>
        /// <exception cref="rfid.api.OperationFailureException">
        /// This exception is thrown when underlying RFID operations fails.
        /// </exception>
        public TagStorageSettings GetTagStorageSettings()
        {
            TagStorageSettings tagStorageSettings = new TagStorageSettings();
            RFIDResults result = rfidApi.GetTagStorageSettings(readerHandle, ref tagStorageSettings);
            if (RFIDResults.RFID_API_SUCCESS != result)
            {
                ResultChecker.ThrowFailure(readerHandle, "TagStorageSettings", result, true, rfidApi);
            }
            else
            {
                // Reading the settings also fires the changed callback, so listeners can refresh
                // from the values just fetched.
                this.configChangedCallback();
            }
            return tagStorageSettings;
        }
        #endregion

        /// <summary>
        /// Restores the reader's configuration (except the TagStorage configuration) to the factory defaults.
        /// </summary>
        /// <remarks>
        /// TagStorage configuration cannot be changed using this method.
        /// </remarks>
        /// <exception cref="OperationFailureException">occurs on operation failure</exception>
        public void ResetFactoryDefaults()
        {
            RFIDResults rfidStatus;

            // Tag storage settings are not affected by this reset.
            rfidStatus = rfidApi.ResetConfigToFactoryDefaults(readerHandle);

            if (rfidStatus != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(readerHandle, "ResetConfigToFactoryDefaults", rfidStatus, true, rfidApi);
            }
        }

        /// <summary>
        /// Save All LLRP configurations into reader memory.
        /// </summary>
        /// <remarks>
        /// Please Note: This implementation is asynchronous.
        /// It means this call returns immediately, and saving config in reader memory happens in the background.
        /// To know the status of saving LLRP configuration, please call GetSaveLlrpConfigStatus
        /// </remarks>
        public void SaveLlrpConfig()
        {
            RFIDResults rfidStatus;

            // No response buffer is passed, so nothing is read back here. Completion has to be
            // polled through GetSaveLlrpConfigStatus.
            IntPtr pSaveLlrpConfigResponse = IntPtr.Zero;
            rfidStatus = rfidApi.SaveLlrpConfig(readerHandle, pSaveLlrpConfigResponse);
            if (rfidStatus != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(readerHandle, "SaveLlrpConfig", rfidStatus, true, rfidApi);
            }
        }

        /// <summary>
        /// Get the configuration save operation status in blocking mode.
        /// </summary>
        /// <remarks>
        /// Typically this call will take less than one second, but sometimes may take upto few more seconds.
        /// </remarks>
        /// <returns>TRUE if save operation is successesful</returns>
        /// <exception cref="OperationFailureException">occurs on operation failure</exception>
        public bool GetSaveLlrpConfigStatus()
        {
            byte status = (byte)0;
            RFIDResults rfidStatus;

            // The status starts at 0, so the method returns false unless the call writes a 1 into
            // it.
            rfidStatus = rfidApi.GetSaveLlrpConfigStatus(readerHandle, ref status);
            if (rfidStatus != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(readerHandle, "GetSaveLlrpConfigStatus", rfidStatus, true, rfidApi);
            }
            // Only a status byte of exactly 1 counts as success; 0 and every other value return
            // false.
            if (status == (byte)1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>Set debug mask configuration</summary>
        /// <remarks>If user wanted to get a debug response from the reader, user need to use this configuration function before inventory
        /// <see cref="rfid.api.RFIDReader.Actions.Inventory.Perform"></see>.
        /// User need to pass the desired bitfield mask and bit offset as an input</remarks>
        /// <param name="debugMask">
        /// Type: string
        /// Length shall be up to 128 ASCII Hex characters(i.e 64 bytes)
        /// Specifies which bits shall apply to enable the debug info event: type 1 mask and byte offset starting from 'byteOffSet' input  
        /// </param>
        /// <param name="byteOffSet">
        /// Type: ushort
        /// Range: 0 to 63
        /// Specifies the byte number with respect to the start of the Debug bit field to allow for the extension for future
        /// </param>
        public void SetDebugMask(string debugMask, ushort byteOffSet)
        {
            // The checks run in order: null, then empty, then odd length, then offset. Each one
            // throws an InvalidUsageException before the reader is contacted.
            if (null == debugMask)
            {
                throw new InvalidUsageException("SetDebugMask - debugMask is null", ResourceStrings.GetString("ERROR_PARAMETER_NULL"));
            }
            if (debugMask.Length == 0)
            {
                throw new InvalidUsageException("SetDebugMask - debugMask is empty", ResourceStrings.GetString("ERROR_PARAMETER_EMPTY"));
            }
            //Check whether string has valid length
            if ((debugMask.Length % 2) != 0)
            {
                throw new InvalidUsageException("SetDebugMask - debugMask is Invalid", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }
            if (byteOffSet > 63)
            {
                // The byte offset limit of 63 matches the 64-byte debug field: a mask of up to 128
                // hex characters covers at most 64 bytes.
                throw new InvalidUsageException("SetDebugMask - byteOffSet is reaching maximum offset", ResourceStrings.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
            }
            // The mask is sent as a DEBUG_INFO_EVENT notification setting. It must be set before
            // inventory is performed so that debug events are produced.
            RFIDResults result = rfidApi.SetEventNotificationParams(readerHandle, RFID_EVENT_TYPE.DEBUG_INFO_EVENT, debugMask, byteOffSet);
            if (RFIDResults.RFID_API_SUCCESS != result)
            {

                ResultChecker.ThrowFailure(readerHandle, "SetDebugMask", result, true, rfidApi);
            }
        }

        /// <summary>
        /// Invalidate objects to be returned by new object properties
        /// </summary>
        internal void ResetSubsystems()
        {
            // Clearing these fields makes the next property access rebuild the collections from
            // the current capabilities and handle. Zones is left as it is.
            objAntennas = null;
            objGPI = null;
            objGPO = null;
        }
    }

    /// <summary>
    /// Ports Collection
    /// </summary>
    public class Antennas
    {
        #region Declarations
        private System.Collections.ArrayList objAntennaCollection;
        internal IntPtr readerHandle;
        private ushort[] availableAntennas;
        /// <summary>
        /// To store the SESSION interface object
        /// </summary>
        private RfidApi4Abstract rfidGetSetInterface;
        #endregion

        #region Constructor
        internal Antennas(IntPtr hReaderHandle, int nNumAntenna, RfidApi4Abstract rfidApi4Abstract)
        {
            this.readerHandle = hReaderHandle;
            this.rfidGetSetInterface = rfidApi4Abstract;
            objAntennaCollection = new System.Collections.ArrayList();
            // Antenna ids run from 1 to nNumAntenna. For example, 4 antennas give ids 1, 2, 3, 4
            // and collection slots 0 to 3.
            availableAntennas = new ushort[nNumAntenna];

            for (int iCount = 0; iCount < nNumAntenna; ++iCount)
            {
                // Each AntennaProperties shares the handle and interface of this collection. It
                // stores its 1-based port id for later reader calls.
                AntennaProperties objAntennaProperties = new AntennaProperties(this.readerHandle, (ushort)(iCount + 1), this.rfidGetSetInterface);
                objAntennaCollection.Add(objAntennaProperties);
                availableAntennas[iCount] = (ushort)(iCount + 1); // antenna port begin with index 1
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns the count of antennas.
        /// </summary>
        public int Length
        {
            get
            {
                return objAntennaCollection.Count;
            }
        }

        /// <summary>
        /// Returns <see cref="AntennaProperties"/> instance based on the index.
        /// </summary>
        /// <param name="index">Instance number of an <see cref="AntennaProperties"/>(RFID port).</param>
        /// <returns>Antenna Properties.</returns>
        /// <exception cref="InvalidUsageException">
        ///         This exception is raised when the index, instance number of an <b>AntennaProperties (RFID Port)</b>, is invalid.
        ///     </exception>
        public AntennaProperties this[int index]
        {
            get
            {
                // The indexer is 1-based: index 1 returns the first antenna, and 0 or Length+1
                // throws InvalidUsageException.
                if ((index > 0) && (index <= objAntennaCollection.Count))
                {
                    return (AntennaProperties)objAntennaCollection[index - 1];
                }
                else
                {
                    throw new InvalidUsageException("AntennaProperties[] : ", ResourceStrings.GetString("ERROR_INDEXOUTOFRANGE"));
                }
            }
        }
        /// <summary>
        /// Returns the ids of the available antennas, beginning with 1.
        /// </summary>
        public ushort[] AvailableAntennas
        {
            get
            {
                // The internal array itself is returned, so changes a caller makes to it are
                // visible to this collection.
                return availableAntennas;
            }
        }

        /// <summary>
        /// Specifies the antenna RF mode
        /// </summary>
        /// <param name="antennaRFMode">Antenna RF Mode</param>
        /// <exception cref="rfid.api.InvalidUsageException">
        /// This exception is thrown when required antenna rf mode object is null.
        /// </exception>
        /// <exception cref="rfid.api.OperationFailureException">
        /// This exception is thrown when underlying RFID operations fails.
        /// </exception>
        public void SetRFMode(RFMode antennaRFMode)
        {
            if (null == antennaRFMode)
            {
                // A null mode is reported through ResultChecker with RFID_API_PARAM_ERROR, and is
                // never sent to the reader.
                ResultChecker.ThrowFailure(readerHandle, "SetRFMode - antennaRFMode is null", RFIDResults.RFID_API_PARAM_ERROR, false, rfidGetSetInterface);
                return;
            }
            // Antenna id 0 is passed here instead of a port id. Port ids begin at 1, so this call
            // targets all antennas rather than a single port.
            RFIDResults result = rfidGetSetInterface.SetRFMode(readerHandle, 0, antennaRFMode);
            if (RFIDResults.RFID_API_SUCCESS != result)
            {
                ResultChecker.ThrowFailure(readerHandle, "SetRFMode", result, true, rfidGetSetInterface);
            }
        }

        /// <summary>
        /// Configure all of the available antennas with a given configuration.
        /// </summary>
        /// <param name="antennaConfig">Configuration for the specified antenna.</param>
        /// <remarks>
        /// <see cref="rfid.api.Antennas.Config">Config</see> combines <c>ReceiveSensitivityIndex</c>, <c>TransmitPowerIndex</c>, <c>TransmitFrequencyIndex</c>. Readers capabilities define the number of 
        /// possible receive sensitivities, transmit power and transmit frequency levels.
        /// </remarks>
        /// <exception cref="rfid.api.InvalidUsageException">
        /// This exception is thrown when required antenna configuration object is null.
        /// </exception>
        /// <exception cref="rfid.api.OperationFailureException">
        /// This exception is thrown when underlying RFID operations fails.
        /// </exception>
        public void SetConfig(Config antennaConfig)
        {
            if (null == antennaConfig)
            {
                ResultChecker.ThrowFailure(readerHandle, "SetConfig - antennaConfig is null", RFIDResults.RFID_API_PARAM_ERROR, false, rfidGetSetInterface);
                return;
            }
            // Antenna id 0 targets all antennas, as the summary states. The single-port SetConfig
            // passes its own 1-based index instead.
            RFIDResults result = rfidGetSetInterface.SetAntennaConfig(readerHandle, 0, antennaConfig);
            if (RFIDResults.RFID_API_SUCCESS != result)
            {
                ResultChecker.ThrowFailure(readerHandle, "SetConfig", result, true, rfidGetSetInterface);
            }
        }
        #endregion

        #region Subclasses
        /// <summary>
        /// Class for Antenna Properties.
        /// </summary>
        public class AntennaProperties
        {
            #region Declarations
            private ushort nAntennaPortIdx;
            internal IntPtr readerHandle;

            private RfidApi4Abstract rfidGetSetInterface;

            #endregion

            #region Constructor
            internal AntennaProperties(IntPtr hReaderHandle, ushort nIndex, RfidApi4Abstract rfidApi4Abstract)
            {
                nAntennaPortIdx = nIndex;
                this.rfidGetSetInterface = rfidApi4Abstract;
                this.readerHandle = hReaderHandle;
            }
            #endregion

            #region Properties
            /// <summary>
            /// Specifies antenna instance.
            /// </summary>
            /// <remarks>
            /// Port instance number begins with 1.
            /// </remarks>
            public ushort Index
            {
                get { return nAntennaPortIdx; }
            }
            #endregion

            #region Methods
            /// <summary>
            /// Get required antenna physical properties.
            /// </summary>
            /// <returns>Physical Properties</returns>
            /// <exception cref="rfid.api.OperationFailureException">
            /// This exception is thrown when underlying RFID operations fails.
            /// </exception>
            public PhysicalProperties GetPhysicalProperties()
            {
                PhysicalProperties objPhysicalProperties = new PhysicalProperties();
                // The reader writes connection state and gain directly into the internal fields of
                // the new object, which are read-only to callers.
                RFIDResults result = rfidGetSetInterface.GetPhysicalAntennaProperties(readerHandle,
                        nAntennaPortIdx, ref objPhysicalProperties.isConnected, ref objPhysicalProperties.antennaGain);
                if (RFIDResults.RFID_API_SUCCESS != result)
                {
                    ResultChecker.ThrowFailure(readerHandle, "GetPhysicalProperties", result, true, rfidGetSetInterface);
                }
                return objPhysicalProperties;
            }
            /// <summary>
            /// Get required antenna configuration.
            /// </summary>
            /// <returns>Antenna Configuration.</returns>
            /// <exception cref="rfid.api.OperationFailureException">
            /// This exception is thrown when underlying RFID operations fails.
            /// </exception>
            public Config GetConfig()
            {
                Config objConfig = new Config();
                // The object starts with all indices at 0. It is returned even if the reader
                // leaves it untouched, unless ThrowFailure throws.
                RFIDResults result = rfidGetSetInterface.GetAntennaConfig(readerHandle, nAntennaPortIdx, ref objConfig);
                if (RFIDResults.RFID_API_SUCCESS != result)
                {
                    ResultChecker.ThrowFailure(readerHandle, "GetConfig", result, true, rfidGetSetInterface);
                }
                return objConfig;
            }


            /// <summary>
            /// Configure the antenna with a given port configuration.
            /// </summary>
            /// <param name="antennaConfig">Configuration for the specified antenna.</param>
            /// <remarks>
            /// <see cref="rfid.api.Antennas.Config">Config</see> combines <c>ReceiveSensitivityIndex</c>, <c>TransmitPowerIndex</c>, <c>TransmitFrequencyIndex</c>. Readers capabilities define the number of 
            /// possible receive sensitivities, transmit power and transmit frequency levels.
            /// </remarks>
            /// <exception cref="rfid.api.InvalidUsageException">
            /// This exception is thrown when required antenna configuration object is null.
            /// </exception>
            /// <exception cref="rfid.api.OperationFailureException">
            /// This exception is thrown when underlying RFID operations fails.
            /// </exception>
            public void SetConfig(Config antennaConfig)
            {
                if (null == antennaConfig)
                {
                    ResultChecker.ThrowFailure(readerHandle, "SetConfig - antennaConfig is null", RFIDResults.RFID_API_PARAM_ERROR, false, rfidGetSetInterface);
                    return;
                }
                // This overwrites any earlier configuration for this port only.
                RFIDResults result = rfidGetSetInterface.SetAntennaConfig(readerHandle, nAntennaPortIdx, antennaConfig);
                if (RFIDResults.RFID_API_SUCCESS != result)
                {
                    ResultChecker.ThrowFailure(readerHandle, "SetConfig", result, true, rfidGetSetInterface);
                }
            }


            /// <summary>
            /// Specifies the antenna RF configuration
            /// </summary>
            /// <param name="antennaRfConfig">Antenna Rf Configuration</param>
            /// <exception cref="rfid.api.InvalidUsageException">
            /// This exception is thrown when required antenna config object is null.
            /// </exception>
            /// <exception cref="rfid.api.OperationFailureException">
            /// This exception is thrown when underlying RFID operations fails.
            /// </exception>
            public void SetRfConfig(AntennaRfConfig antennaRfConfig)
            {
                if (null == antennaRfConfig)
                {
                    ResultChecker.ThrowFailure(readerHandle, "SetRfConfig - antennaRfConfig is null", RFIDResults.RFID_API_PARAM_ERROR, false, rfidGetSetInterface);
                    return;
                }

                RFIDResults result = rfidGetSetInterface.SetAntennaRfConfig(readerHandle, nAntennaPortIdx, antennaRfConfig);
                if (RFIDResults.RFID_API_SUCCESS != result)
                {
                    ResultChecker.ThrowFailure(readerHandle, "Set RF Config", result, true, rfidGetSetInterface);
                }
            }

            /// <summary>
            /// Get antenna Rf configuration.
            /// </summary>
            /// <returns>Antenna Config</returns>
            /// <exception cref="rfid.api.InvalidUsageException">
            /// This exception is thrown when required antenna config object is null.
            /// </exception>
            /// <exception cref="rfid.api.OperationFailureException">
            /// This exception is thrown when underlying RFID operations fails.
            /// </exception>
            public AntennaRfConfig GetRfConfig()
            {
                AntennaRfConfig antennaRfConfig = new AntennaRfConfig();
                // The object is passed without ref, so the reader fills the instance that was just
                // created. A new stop trigger comes with it.
                RFIDResults result = rfidGetSetInterface.GetAntennaRfConfig(readerHandle, nAntennaPortIdx, antennaRfConfig);
                if (RFIDResults.RFID_API_SUCCESS != result)
                {
                    ResultChecker.ThrowFailure(readerHandle, "Get RF Config", result, true, rfidGetSetInterface);
                }
                return antennaRfConfig;
            }


            /// <summary>
            /// Specifies the singulation control configuration of the antenna.
            /// </summary>
            /// <returns>Singulation Control Configuration</returns>
            /// <exception cref="rfid.api.OperationFailureException">
            /// This exception is thrown when underlying RFID operations fails.
            /// </exception>
            public SingulationControl GetSingulationControl()
            {
                SingulationControl antennaSingulationControl = new SingulationControl();

                // The object starts with a fresh SingulationAction, so callers always get a
                // non-null Action.
                RFIDResults result = rfidGetSetInterface.GetSingulationControl(readerHandle, nAntennaPortIdx, ref antennaSingulationControl);
                if (RFIDResults.RFID_API_SUCCESS != result)
                {
                    ResultChecker.ThrowFailure(readerHandle, "GetSingulationControl", result, true, rfidGetSetInterface);
                }
                return antennaSingulationControl;
            }

            /// <summary>
            /// Specifies the singulation control configuration of the antenna
            /// </summary>
            /// <param name="antennaSingulationControl">Singulation Control Configuration</param>
            /// <exception cref="rfid.api.InvalidUsageException">
            /// This exception is thrown when required antenna singulation control config object is null.
            /// </exception>
            /// <exception cref="rfid.api.OperationFailureException">
            /// This exception is thrown when underlying RFID operations fails.
            /// </exception>
            public void SetSingulationControl(SingulationControl antennaSingulationControl)
            {
                if (null == antennaSingulationControl)
                {
                    ResultChecker.ThrowFailure(readerHandle, "SetSingulationControl - antennaSingulationControl is null", RFIDResults.RFID_API_PARAM_ERROR, false, rfidGetSetInterface);
                    return;
                }

                RFIDResults result = rfidGetSetInterface.SetSingulationControl(readerHandle, nAntennaPortIdx, antennaSingulationControl);
                if (RFIDResults.RFID_API_SUCCESS != result)
                {
                    ResultChecker.ThrowFailure(readerHandle, "SetSingulationControl", result, true, rfidGetSetInterface);
                }
            }

            /// <summary>
            /// Get the antenna RF mode.
            /// </summary>
            /// <returns>Antenna RF mode.</returns>
            /// <exception cref="rfid.api.OperationFailureException">
            /// This exception is thrown when underlying RFID operations fails.
            /// </exception>
            public RFMode GetRFMode()
            {
                RFMode antennaRFMode = new RFMode();
                RFIDResults result = rfidGetSetInterface.GetRFMode(readerHandle, nAntennaPortIdx, ref antennaRFMode);
                if (RFIDResults.RFID_API_SUCCESS != result)
                {
                    ResultChecker.ThrowFailure(readerHandle, "GetRFMode", result, true, rfidGetSetInterface);
                }
                return antennaRFMode;
            }

            /// <summary>
            /// Specifies the antenna RF mode
            /// </summary>
            /// <param name="antennaRFMode">Antenna RF Mode</param>
            /// <exception cref="rfid.api.InvalidUsageException">
            /// This exception is thrown when required antenna rf mode object is null.
            /// </exception>
            /// <exception cref="rfid.api.OperationFailureException">
            /// This exception is thrown when underlying RFID operations fails.
            /// </exception>
            public void SetRFMode(RFMode antennaRFMode)
            {
                if (null == antennaRFMode)
                {
                    ResultChecker.ThrowFailure(readerHandle, "SetRFMode - antennaRFMode is null", RFIDResults.RFID_API_PARAM_ERROR, false, rfidGetSetInterface);
                    return;
                }

                RFIDResults result = rfidGetSetInterface.SetRFMode(readerHandle, nAntennaPortIdx, antennaRFMode);
                if (RFIDResults.RFID_API_SUCCESS != result)
                {
                    // The result name is added to the operation text so the failure message shows
                    // which status the reader returned.
                    ResultChecker.ThrowFailure(readerHandle, "SetRFMode - " + result.ToString("f"), result, true, rfidGetSetInterface);
                }
            }

            #endregion
        }

        /// <summary>
        ///Class for Physical Properties
        /// </summary>
        public class PhysicalProperties
        {
            internal bool isConnected;
            internal uint antennaGain;

            #region Constructor
            /// <summary>
            /// PhysicalProperties Class OBject instantiation.
            /// </summary>
            public PhysicalProperties()
            {
            }
            #endregion

            /// <summary>
            /// Specifies whether anteena is connected or not.
            /// It will bring the information whether antenna is connected or not.
            /// </summary>
            public bool IsConnected
            {
                get { return this.isConnected; }
            }

            /// <summary>
            /// Specifies the antenna gain.
            /// </summary>
            public uint AntennaGain
            {
                get { return this.antennaGain; }
            }
        }


        /// <summary>
        /// Specifies antenna RF configuration
        /// </summary>
        public class AntennaRfConfig
        {
            #region Declarations
            private AntennaStopTrigger objAntennaTrigger;
            private ushort nReceiveSensitivityIndex;
            private ushort nTransmitPowerIndex;
            private ushort nTransmitFrequencyIndex;
            private uint nRfModeTableIndex;
            private uint nTari;
            private ushort nTransmitPort;
            private ushort nReceivePort;
            #endregion

            /// <summary>
            /// Antenna Stop Trigger configuration
            /// </summary>
            public AntennaStopTrigger AntennaStopTriggerConfig
            {
                get { return objAntennaTrigger; }
                set { objAntennaTrigger = value; }
            }

            /// <summary>
            /// Antenna's receive sensitivity index
            /// </summary>
            public ushort ReceiveSensitivityIndex
            {
                get
                {
                    return nReceiveSensitivityIndex;
                }
                set
                {
                    nReceiveSensitivityIndex = value;
                }
            }

            /// <summary>
            /// Antenna's transmit power index
            /// </summary>
            public ushort TransmitPowerIndex
            {
                get
                {
                    return nTransmitPowerIndex;
                }
                set
                {
                    nTransmitPowerIndex = value;
                }
            }

            /// <summary>
            /// Antenna's transmit frequency index
            /// </summary>
            public ushort TransmitFrequencyIndex
            {
                get
                {
                    return nTransmitFrequencyIndex;
                }
                set
                {
                    nTransmitFrequencyIndex = value;
                }
            }

            /// <summary>
            /// Antenna's rfMode table index
            /// </summary>
            public uint RfModeTableIndex
            {
                get
                {
                    return nRfModeTableIndex;
                }
                set
                {
                    nRfModeTableIndex = value;
                }
            }

            /// <summary>
            /// Antenna's Tari
            /// </summary>
            public uint Tari
            {
                get
                {
                    return nTari;
                }
                set
                {
                    nTari = value;
                }
            }

            /// <summary>
            /// Antenna's transmit Port.
            /// </summary>
            public ushort TransmitPort
            {
                get
                {
                    return nTransmitPort;
                }
                set
                {
                    nTransmitPort = value;
                }
            }

            /// <summary>
            /// Antenna's receive port.
            /// </summary>
            public ushort ReceivePort
            {
                get
                {
                    return nReceivePort;
                }
                set
                {
                    nReceivePort = value;
                }
            }
            #region Constructor
            /// <summary>
            /// AntennaRfConfig Class constructor
            /// </summary>
            public AntennaRfConfig()
            {
                // Every RF config starts with a non-null stop trigger, so callers can set trigger
                // fields without creating one.
                objAntennaTrigger = new AntennaStopTrigger();
            }
            #endregion
            /// <summary>
            /// Antenna Stop Trigger
            /// </summary>
            public class AntennaStopTrigger
            {
                #region Declarations
                private ANTENNA_STOP_TRIGGER_TYPE eStopTriggerType;
                private ushort nAntennaStopConditionValue;
                #endregion
                /// <summary>
                /// Specifies antennastoptrigger type
                /// </summary>
                public ANTENNA_STOP_TRIGGER_TYPE StopTriggerType
                {
                    get { return eStopTriggerType; }
                    set { eStopTriggerType = value; }
                }

                /// <summary>
                /// Specifies antenna stop condition value
                /// </summary>
                public ushort AntennaStopConditionValue
                {
                    get { return nAntennaStopConditionValue; }
                    set { nAntennaStopConditionValue = value; }
                }
            }
        }

        /// <summary>
        /// Antenna Configuration.
        /// </summary>
        /// <remarks>
        /// <see cref="rfid.api.Antennas.Config">Config</see> combines <c>ReceiveSensitivityIndex</c>, <c>TransmitPowerIndex</c>, <c>TransmitFrequencyIndex</c>. Readers capabilities define the number of 
        /// possible receive sensitivities, transmit power and transmit frequency levels.
        /// </remarks>
        public class Config
        {
            #region Declarations
            private ushort nReceiveSensitivityIndex;
            private ushort nTransmitPowerIndex;
            private ushort nTransmitFrequencyIndex;
            #endregion

            /// <summary>
            /// Specifies port receive sensitivity index.
            /// </summary>
            /// <remarks>
            /// Return available receive sensitivity level of reader capabilities. 
            /// <c>Please Note:</c>
            /// <b>RfidDevDefines.MAX_RECEIVE_SENSITIVITY_TABLE</b> defines max available rx sensitivity index.<BR />
            /// </remarks>
            /// <exception cref="rfid.api.InvalidUsageException">
            /// This exception is thrown when the required receive sensitivity index exceeds maximum number of sensitivity indices supported by Reader capabilities.
            /// </exception>
            /// <seealso cref="rfid.api.ReaderCapabilities.RFID_CAPABILITIES.MAX_RECEIVE_SENSITIVITY_TABLE"/>
            /// <seealso cref="rfid.api.ReaderCapabilities.ReceiveSensitivityTable"/>
            public ushort ReceiveSensitivityIndex
            {
                get { return nReceiveSensitivityIndex; }
                set { nReceiveSensitivityIndex = value; }
            }
            /// <summary>
            /// Specifies port transmit power index.
            /// </summary>
            /// <remarks>
            /// Return configured Transmitter Power state. 
            /// <c>Please Note:</c>
            /// <b>MAX_TRANSMIT_POWER_TABLE</b> defines max available tx power index.<BR />
            /// </remarks>
            /// <exception cref="rfid.api.InvalidUsageException">
            /// This exception is thrown when the required transmit power index exceeds maximum number of transmit power indices supported by Reader capabilities.
            /// </exception> 
            /// <seealso cref="rfid.api.ReaderCapabilities.RFID_CAPABILITIES.MAX_TRANSMWIT_POWER_TABLE"/>
            /// <seealso cref="rfid.api.ReaderCapabilities.TransmitPowerTable"/>
            public ushort TransmitPowerIndex
            {
                get
                {
                    return nTransmitPowerIndex;
                }
                set
                {
                    nTransmitPowerIndex = value;
                }
            }
            /// <summary>
            /// Specifies port transmit frequency index.
            /// </summary>
            /// <remarks>
            /// Return available transmit frequency state of reader capabilities.<BR />
            /// <c>Please Note:</c>
            /// <b>MAX_TRANSMWIT_FREQUENCY_TABLE</b> defines max available tx frequency indices.<BR />
            /// </remarks>
            /// <exception cref="rfid.api.InvalidUsageException">
            /// This exception is thrown when the required transmit frequency index exceeds maximum number of transmit frequency indices supported by Reader capabilities.
            /// </exception>
            /// <seealso cref="rfid.api.ReaderCapabilities.RFID_CAPABILITIES.MAX_TRANSMWIT_FREQUENCY_TABLE"/>
            /// <seealso cref="rfid.api.ReaderCapabilities.TransmitFrequencyTable"/>
            public ushort TransmitFrequencyIndex
            {
                get
                {
                    return nTransmitFrequencyIndex;
                }
                set
                {
                    nTransmitFrequencyIndex = value;
                }
            }

            #region Constructor
            /// <summary>
            /// Config Class constructor
            /// </summary>
            public Config()
            {
                // All indices default to 0. Whether 0 is valid depends on the reader's capability
                // tables.
                nReceiveSensitivityIndex = 0;
                nTransmitPowerIndex = 0;
                nTransmitFrequencyIndex = 0;
            }
            /// <summary>
            /// AntennaConfig Class constructor
            /// </summary>
            /// <param name="receiveSensitivityIndex">Required Antenna Receive sensitivity index.</param>
            /// <param name="transmitPowerIndex">Required Antenna transmits power index.</param>
            /// <param name="transmitFrequencyIndex">Required Antenna transmit frequency index.</param>
            public Config(ushort receiveSensitivityIndex, ushort transmitPowerIndex, ushort transmitFrequencyIndex)
            {
                nReceiveSensitivityIndex = receiveSensitivityIndex;
                nTransmitPowerIndex = transmitPowerIndex;
                nTransmitFrequencyIndex = transmitFrequencyIndex;
            }
            #endregion
        }

        /// <summary>
        /// ANTENNA_DATA Class
        /// </summary>
        /// <remarks>
        /// ANTENNA_DATA combines <c>GetInventoryState</c>, <c>SetInventoryState</c>, <c>GetSLFlag</c>, <c>SetSLFlag</c>, <c>GetTagPopulation</c>, <c>SetTagPopulation</c>, <c>GetTagTransitTime</c> and <c>SetTagTransitTime</c>.
        /// <see cref="rfid.api.Antennas.AntennaProperties.SetSingulationControl(SingulationControl)">AntennaProperties.SetSingulationControl</see> sets all properties in ANTENNA_DATA to the associated antenna. <see cref="rfid.api.Antennas.AntennaProperties.GetSingulationControl">AntennaProperties.GetSingulationControl</see> 
        /// retrieves all properties in ANTENNA_DATA for the associated antenna.
        /// </remarks>
        public class SingulationControl
        {
            #region Declarations
            private SESSION eSession;
            private ushort nTagPopulation;
            private ushort nTagTransitTime;
            public SingulationAction Action;

            #endregion
            #region Constructor
            /// <summary>
            /// Singulation_CONTROL Class constructor
            /// </summary>
            public SingulationControl()
            {
                // Action is a public field created here. Replacing it with null is possible,
                // because it is not protected by a property.
                Action = new SingulationAction();
            }
            #endregion

            /// <summary>
            /// Specifies the singulation property - session.
            /// </summary>
            public SESSION Session
            {
                get { return eSession; }
                set { eSession = value; }
            }
            /// <summary>
            /// Specifies the singulation property - tag population
            /// </summary>
            public ushort TagPopulation
            {
                get { return nTagPopulation; }
                set { nTagPopulation = value; }
            }
            /// <summary>
            /// Specifies the singulation property - tag transit time.
            /// </summary>
            public ushort TagTransitTime
            {
                get { return nTagTransitTime; }
                set { nTagTransitTime = value; }
            }
            /// <summary>
            /// SingulationAction Class
            /// </summary>
            public class SingulationAction
            {
                #region Declarations
                private bool bPerformStateAwareAction;
                private INVENTORY_STATE eInventoryState;
                private SL_FLAG eSlFlag;
                #endregion

                #region Constructor
                /// <summary>
                /// SingulationAction constructor
                /// </summary>
                public SingulationAction()
                {

                }
                #endregion

                /// <summary>
                /// Specifies whether to performStateAwareSingulationAction.
                /// </summary>
                public bool PerformStateAwareSingulationAction
                {
                    get { return bPerformStateAwareAction; }
                    set { bPerformStateAwareAction = value; }
                }

                /// <summary>
                /// Specifies InventoryState.
                /// </summary>
                public INVENTORY_STATE InventoryState
                {
                    get { return eInventoryState; }
                    set { eInventoryState = value; }
                }

                /// <summary>
                /// Specifies SL Flag.
                /// </summary>
                public SL_FLAG SLFlag
                {
                    get { return eSlFlag; }
                    set { eSlFlag = value; }
                }
            }

        }

        /// <summary>
        /// RF Mode Table
        /// </summary>
        public class RFMode
        {
            #region Declarations
            private uint nRfModeTableIndex;
            private uint nTari;
            #endregion

            #region Constructor
            /// <summary>
            /// Constructor for RFMode Class
            /// </summary>
            public RFMode()
            {
                // Index and tari both default to 0 until set.
                this.nRfModeTableIndex = 0;
                this.nTari = 0;
            }

            /// <summary>
            /// Constructor for RFMode Class with parameters
            /// </summary>
            /// <param name="tableIndex">Table Index value</param>
            /// <param name="tari">Tari value</param>
            public RFMode(uint tableIndex, uint tari)
            {
                this.nRfModeTableIndex = tableIndex;
                this.nTari = tari;
            }
            #endregion
            /// <summary>
            /// Returns RfModeTableIndex.
            /// </summary>
            public uint TableIndex
            {
                get { return (nRfModeTableIndex); }
                set { nRfModeTableIndex = value; }
            }

            /// <summary>
            /// Returns Tari.
            /// </summary>
            public uint Tari
            {
                get { return (nTari); }
                set { nTari = value; }
            }
        }
        #endregion
    }


    /// <summary>
    /// GPI collection
    /// </summary>
    public class GPIs
    {
        #region Declarations
        private System.Collections.ArrayList objPortCollection;
        internal IntPtr readerHandle;

        /// <summary>
        /// To store the SESSION interface object
        /// </summary>
        private RfidApi4Abstract rfidGetSetInterface;
        #endregion

        #region Constructor
        internal GPIs(IntPtr hReaderHandle, uint nNumGPIPort, RfidApi4Abstract rfidApi4Abstract)
        {
            this.readerHandle = hReaderHandle;
            this.rfidGetSetInterface = rfidApi4Abstract;
            objPortCollection = new System.Collections.ArrayList();

            for (uint iCount = 0; iCount < nNumGPIPort; ++iCount)
            {
                // Port ids start at 1, matching the 1-based indexer.
                Port objGPI_port = new Port(hReaderHandle, iCount + 1, this.rfidGetSetInterface);
                objPortCollection.Add(objGPI_port);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns the count of GPI ports.
        /// </summary>
        public int Length
        {
            get
            {
                return objPortCollection.Count;
            }
        }

        /// <summary>
        /// Returns <see cref="Port"/> instance based on the index.
        /// </summary>
        /// <param name="index">Instance number of an <see cref="Port"/>(Port Id).</param>
        /// <returns><see cref="Port"/> GPI Port instance.</returns>
        public Port this[int index]
        {
            get
            {
                // Ports are 1-based, the same as antennas: index 1 maps to slot 0.
                if ((index > 0) && (index <= objPortCollection.Count))
                {
                    return (Port)objPortCollection[index - 1];
                }
                else
                {
                    throw new InvalidUsageException("GPI_PORT[] : ", ResourceStrings.GetString("ERROR_INDEXOUTOFRANGE"));
                }
            }
        }
        #endregion

        #region Subclasses
        /// <summary>
        /// GPI Port.
        /// </summary>
        public class Port
        {
            #region Declarations
            private uint nPortId;
            internal IntPtr readerHandle;
            private bool bIsEnabled;
            private GPI_PORT_STATE ePortState;
            private RfidApi4Abstract _rfidGetSetIntf;
            #endregion

            #region Constructor
            internal Port(IntPtr hReaderHandle, uint nIndex, RfidApi4Abstract rfidApi4Abstract)
            {
                bIsEnabled = false;
                ePortState = GPI_PORT_STATE.GPI_PORT_STATE_LOW;
                this.nPortId = nIndex;
                this._rfidGetSetIntf = rfidApi4Abstract;
                this.readerHandle = hReaderHandle;
            }
            #endregion

            #region Properties
            /// <summary>
            /// Specifies whether GPI port is enabled or not.
            /// </summary>
            /// <exception cref="rfid.api.OperationFailureException">
            /// This exception is thrown when underlying RFID operations fails.
            /// </exception>
            public bool Enable
            {
                set
                {
                    // The local flag is stored before the reader call. It changes even if the call
                    // fails, and IsEnabled re-reads it from the reader anyway.
                    bIsEnabled = value;
                    byte enable = 0;

                    if (bIsEnabled)
                    {
                        enable = 1;
                    }
                    else
                    {
                        enable = 0;
                    }

                    RFIDResults result = _rfidGetSetIntf.EnableGPIPort(readerHandle, nPortId, enable);
                    if (RFIDResults.RFID_API_SUCCESS != result)
                    {
                        ResultChecker.ThrowFailure(readerHandle, "GPI-Port Enabled", result, true, _rfidGetSetIntf);
                    }
                }
            }
            /// <summary>
            /// Returns the status of the GPI port.
            /// </summary>
            /// <exception cref="rfid.api.OperationFailureException">
            /// This exception is thrown when underlying RFID operations fails.
            /// </exception>
            public bool IsEnabled
            {
                get
                {
                    byte enable = 0;
                    rfid.api.GPI_PORT_STATE state = rfid.api.GPI_PORT_STATE.GPI_PORT_STATE_LOW;
                    RFIDResults result = _rfidGetSetIntf.GetGPIState(readerHandle, nPortId, ref enable, ref state);
                    if (RFIDResults.RFID_API_SUCCESS != result)
                    {
                        ResultChecker.ThrowFailure(readerHandle, "GPI-Port IsEnabled", result, true, _rfidGetSetIntf);
                    }

                    // Any non-zero byte from the reader counts as enabled.
                    if (enable == 0)
                    {
                        bIsEnabled = false;
                    }
                    else
                    {
                        bIsEnabled = true;
                    }
                    return bIsEnabled;
                }
            }

            /// <summary>
            /// Returns GPI port state.
            /// </summary>
            /// <remarks>
            /// GPIPortState will be unknown if PortState is not configured.
            /// </remarks>
            /// <exception cref="rfid.api.OperationFailureException">
            /// This exception is thrown when underlying RFID operations fails.
            /// </exception>
            public GPI_PORT_STATE PortState
            {
                get
                {
                    byte enable = 0;
                    rfid.api.GPI_PORT_STATE state = rfid.api.GPI_PORT_STATE.GPI_PORT_STATE_LOW;
                    RFIDResults result = _rfidGetSetIntf.GetGPIState(readerHandle, nPortId, ref enable, ref state);
                    if (RFIDResults.RFID_API_SUCCESS != result)
                    {
                        ResultChecker.ThrowFailure(readerHandle, "GPI-Port State", result, true, _rfidGetSetIntf);
                    }
                    // Values other than HIGH and LOW map to UNKNOWN, for example when the port is
                    // not configured.
                    if (rfid.api.GPI_PORT_STATE.GPI_PORT_STATE_HIGH == state)
                    {
                        ePortState = GPI_PORT_STATE.GPI_PORT_STATE_HIGH;
                    }
                    else if (rfid.api.GPI_PORT_STATE.GPI_PORT_STATE_LOW == state)
                    {
                        ePortState = GPI_PORT_STATE.GPI_PORT_STATE_LOW;
                    }
                    else
                    {
                        ePortState = GPI_PORT_STATE.GPI_PORT_STATE_UNKNOWN;
                    }
                    return ePortState;
                }
            }
            #endregion
        }

        /// <summary>
        /// Specifies the GPI state.
        /// </summary>
        public enum GPI_PORT_STATE
        {
            /// <summary>
            /// GPI Port state LOW.
            /// </summary>
            GPI_PORT_STATE_LOW,
            /// <summary>
            /// GPI Port state HIGH.
            /// </summary>
            GPI_PORT_STATE_HIGH,
            /// <summary>
            /// GPI Port state UNKNOWN if configuration is not done.
            /// </summary>
            GPI_PORT_STATE_UNKNOWN
        }
        #endregion
    }

    /// <summary>
    /// GPO port collection
    /// </summary>
    public class GPOs
    {
        #region Declarations

        private System.Collections.ArrayList objPortCollection;
        internal IntPtr readerHandle;

        /// <summary>
        /// To store the SESSION interface object
        /// </summary>
        private RfidApi4Abstract rfidGetSetInterface;
        #endregion

        #region Constructor
        internal GPOs(IntPtr hReaderHandle, uint nNumGPOPort, RfidApi4Abstract rfidApi4Abstract)
        {
            this.readerHandle = hReaderHandle;
            this.rfidGetSetInterface = rfidApi4Abstract;
            objPortCollection = new System.Collections.ArrayList();

            for (uint iCount = 0; iCount < nNumGPOPort; ++iCount)
            {
                Port objGPO_Port = new Port(hReaderHandle, iCount + 1, this.rfidGetSetInterface);
                objPortCollection.Add(objGPO_Port);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns the count of GPO ports.
        /// </summary>
        public int Length
        {
            get
            {
                return objPortCollection.Count;
            }
        }

        /// <summary>
        /// Returns an instance of GPO port.
        /// </summary>
        /// <param name="index">Instance number of an <see cref="Port"/>(Port Id).</param>
        /// <returns><see cref="Port"/> GPO Port instance.</returns>

        public Port this[int index]
        {
            get
            {
                // Ports are 1-based: index 1 maps to slot 0, and 0 throws InvalidUsageException.
                if ((index > 0) && (index <= objPortCollection.Count))
                {
                    return (Port)objPortCollection[index - 1];
                }
                else
                {
                    throw new InvalidUsageException("GPO_PORT[] : ", ResourceStrings.GetString("ERROR_INDEXOUTOFRANGE"));
                }
            }
        }
        #endregion

        #region Subclasses

        /// <summary>
        /// GPO Port.
        /// </summary>
        public class Port
        {
            #region Declarations
            private uint nPortId;
            internal IntPtr readerHandle;
            private GPO_PORT_STATE ePortState;
            private RfidApi4Abstract rfidGetSetInterface;
            #endregion

            #region Constructor
            internal Port(IntPtr hReaderHandle, uint nIndex, RfidApi4Abstract rfidApi4Abstract)
            {
                this.nPortId = nIndex;
                this.readerHandle = hReaderHandle;
                this.rfidGetSetInterface = rfidApi4Abstract;
                ePortState = GPO_PORT_STATE.FALSE;
            }
            #endregion

            #region Properties
            /// <summary>
            /// Returns the state of the GPO port.
            /// </summary>
            public GPO_PORT_STATE PortState
            {
                get
                {
                    byte state = 0;
                    RFIDResults result = rfidGetSetInterface.GetGPOState(readerHandle, nPortId, ref state);
                    if (RFIDResults.RFID_API_SUCCESS != result)
                    {
                        ResultChecker.ThrowFailure(readerHandle, "GPO Get PortState", result, true, rfidGetSetInterface);
                    }
                    // Any non-zero byte from the reader reads as TRUE.
                    if (state == 0)
                    {
                        ePortState = GPO_PORT_STATE.FALSE;
                    }
                    else
                    {
                        ePortState = GPO_PORT_STATE.TRUE;
                    }
                    return ePortState;
                }
                set
                {
                    // The cached state is stored before the reader call, so it holds the requested
                    // value even if the call fails.
                    ePortState = value;
                    byte state = 0;

                    // FALSE is sent as byte 0 and every other value as byte 1.
                    if (GPO_PORT_STATE.FALSE == ePortState)
                    {
                        state = 0;
                    }
                    else
                    {
                        state = 1;
                    }

                    RFIDResults result = rfidGetSetInterface.SetGPOState(readerHandle, nPortId, state);
                    if (RFIDResults.RFID_API_SUCCESS != result)
                    {
                        ResultChecker.ThrowFailure(readerHandle, "GPO Set PortState", result, true, rfidGetSetInterface);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Specifies the GPO state.
        /// </summary>
        public enum GPO_PORT_STATE
        {
            /// <summary>
            /// Port state is FALSE. State is set to default value.
            /// </summary>
            FALSE,
            /// <summary>
            /// Port state is TRUE.
            /// </summary>
            TRUE
        }
        #endregion
    }
    #endregion

    #region TAG STORAGE

    /// <summary>Class for configure the Tag Storage Settings</summary>
    /// <remarks>
    /// the class object maintain the configurable tags settings information such as maximum tags allowed in the Tag Storage, the memory bank byte length and the maximum
    /// tag id length.
    ///
    /// User need to get this object using <see cref="rfid.api.Config.GetTagStorageSettings">GetTagStorageSettings</see> or create a new one:
    /// <code>
    /// //Get the Tag Storage Settings.
    /// rfidLib.Config.GetTagStorageSettings();
    /// //Create a new Tag Storage Settings.
    /// TagStorageSettings objStorageSettings = new TagStorageSettings();
    /// </code>
    /// Modify the required parameters and set the <see cref="rfid.api.Config.SetTagStorageSettings">SetTagStorageSettings</see> to the reader configuration,
    /// <code>
    /// rfidLib.Config.SetTagStorageSettings(TagStorageSettings);
    /// </code> 
    /// </remarks>
    public class TagStorageSettings
    {
        /// <summary>Default value for MaxTagCount</summary>
        private const uint MAX_TAG_COUNT = 4096;
        /// <summary>Default value for MaxSizeMemoryBank</summary>
        private const uint MAX_MEMORY_BANK_SIZE = 64;
        /// <summary>Default value for MaxTagIDLength</summary>
        private const uint MAX_TAG_ID_LENGTH = 12;
        private uint nMaxTagCount;
        private uint nMaxSizeMemoryBank;
        private uint nMaxTagIDLength;
        private TAG_FIELD tagFields;
        private bool isAccessReportEnabled;
        private bool bDiscardTagsOnInventoryStop;

        /// <summary> Constructor for tag storage class </summary>
        public TagStorageSettings()
        {
            this.nMaxTagCount = MAX_TAG_COUNT;
            this.nMaxSizeMemoryBank = MAX_MEMORY_BANK_SIZE;
            this.nMaxTagIDLength = MAX_TAG_ID_LENGTH;
            // ALL_TAG_FIELDS is the default, even though its variable size slows reads at high
            // rates.
            this.tagFields = TAG_FIELD.ALL_TAG_FIELDS;
            this.isAccessReportEnabled = false;
        }

        /// <summary>Constructor for tag storage class </summary>
        /// 
        /// <remarks>
        /// <c>Note: </c>
        /// If <b>enableAccessReports</b> is <c>True</c>, <b>maxTagCount</b> and <b>maxTagIDByteCount</b> can be not set to reader defaults.
        /// If <b>enableAccessReports</b> is <c>False</c>, the tag array should be emptied.
        /// Please Refer <seealso cref="rfid.api.Config.GetTagStorageSettings">GetTagStorageSettings</seealso>.
        /// 
        /// </remarks>
        /// <param name="maxTagCount">Maximum Tag Count</param>
        /// <param name="maxSizeMemoryBank">Maximum Memory Bank Size</param>
        /// <param name="maxTagIDByteCount">Maximum Tag Id Length</param>
        public TagStorageSettings(uint maxTagCount, uint maxSizeMemoryBank, uint maxTagIDByteCount)
        {
            // This constructor leaves EnableAccessReports false and DiscardTagsOnInventoryStop
            // false, the bool defaults.
            this.nMaxTagCount = maxTagCount;
            this.nMaxSizeMemoryBank = maxSizeMemoryBank;
            this.nMaxTagIDLength = maxTagIDByteCount;
            this.tagFields = TAG_FIELD.ALL_TAG_FIELDS;
        }

        /// <summary>Constructor for tag storage class </summary>
        /// 
        /// <remarks>
        /// <c>Note: </c>
        /// If <b>enableAccessReports</b> is <c>True</c>, <b>maxTagCount</b> and <b>maxTagIDByteCount</b> can be not set to reader defaults.
        /// If <b>enableAccessReports</b> is <c>False</c>, the tag array should be null.
        /// Please Refer <seealso cref="rfid.api.Config.GetTagStorageSettings">GetTagStorageSettings</seealso>.
        /// 
        /// </remarks>
        /// <param name="maxTagCount">Maximum Tag Count</param>
        /// <param name="maxMemoryBankByteCount">Maximum Memory Bank Size</param>
        /// <param name="maxTagIDByteCount">Maximum Tag Id Length</param>
        /// <param name="tagFields">Tag Field Configurable options</param>
        /// <param name="enableAccessReports">Advanced Operation reports feature</param>
        public TagStorageSettings(uint maxTagCount, uint maxMemoryBankByteCount, uint maxTagIDByteCount, TAG_FIELD tagFields, bool enableAccessReports)
        {
            // No limits are checked here. The reader decides whether the values are acceptable
            // when SetTagStorageSettings sends them.
            this.nMaxTagCount = maxTagCount;
            this.nMaxSizeMemoryBank = maxMemoryBankByteCount;
            this.nMaxTagIDLength = maxTagIDByteCount;
            this.tagFields = tagFields;
            this.isAccessReportEnabled = enableAccessReports;
        }

        /// <summary>Maximum number of tags that can be stored in the Tag Storage.</summary>
        public uint MaxTagCount
        {
            get { return nMaxTagCount; }
            set { nMaxTagCount = value; }
        }

        /// <summary>Maximum length of the memory that can be stored for each tag.</summary>
        public uint MaxSizeMemoryBank
        {
            get { return nMaxSizeMemoryBank; }
            set { nMaxSizeMemoryBank = value; }

        }

        /// <summary>Maximum length of a Tag ID that can be stored in the Tag Storage.</summary>
        public uint MaxTagIDLength
        {
            get { return nMaxTagIDLength; }
            set { nMaxTagIDLength = value; }
        }

        /// <summary> specifies the Options for configuring the tag reporting fields</summary>
        /// <remarks>
        /// <c>Note:</c>
        /// The application can select the information fields to be returned by the reader by using this property.
        /// For optimal performance while reading tags at higher read rates, the <b>ALL_TAG_FIELDS</b> option should NOT be configured as its size is variable.
        /// </remarks>
        public TAG_FIELD TagFields
        {
            get{ return tagFields; }
            set{ tagFields = value; }
        }

        /// <summary>
        /// Enable or disable tracking memory bank read-write operation performed on tag.
        /// </summary>
        /// <remarks>
        /// <c>Note: </c>
        /// if Advanced operation performed, if this setting is <b>false</b>, operation report of a tagdata will not update.
        /// </remarks>
        public bool EnableAccessReports
        {
            get { return isAccessReportEnabled; }
            set { isAccessReportEnabled = value; }
        }

        /// <summary>
        ///  Reset the Tags in internal tag storage on inventory stop event.
        /// </summary>
        /// <remarks>
        /// If this property is set to true, reader tags are discarded and <b>TagCount</b> will be reset.
        /// </remarks>
        public bool DiscardTagsOnInventoryStop
        {
            get { return bDiscardTagsOnInventoryStop; }
            set { bDiscardTagsOnInventoryStop = value; }
        }
    }
    #endregion
}
#endregion

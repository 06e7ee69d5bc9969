/*
 * Holds the in-memory configuration state of an RFID reader session: per-antenna RF configs,
 * singulation settings, pre-filter sets with their filter actions, the access operation sequence
 * and assorted reader settings. The add and set methods check a request against the limits in
 * Capabilities before changing state, and report the failures they check as RFIDResults codes. In
 * the singulation and pre-filter methods, antenna ID 0 stands for all antennas, and any other ID
 * maps to list slot ID minus one. Access operations and pre-filters take their keys from one
 * counter that runs 1 to 9999 and wraps, which keeps 0 free to mean "all" when removing. Init runs
 * from the constructor and DeInit from the finalizer.
 */
using System;
using System.Collections.Generic;
using Zebra.NGE.API;

namespace rfid.api
{
    using static TagAccess.Sequence;
    using static ReaderRegion;
    using static PreFilters;

    public  class RfidGlobalData
    {
        /// <summary>
        /// Backs GpiDebounceTime; Init resets it to 0.
        /// </summary>
        uint gpiDebounceTime;
        /// <summary>
        /// RF configuration per antenna ID, touched only by Init, DeInit, SetAntennaConfig and
        /// GetAntennaConfig; DeInit sets it to null and SetAntennaConfig recreates it.
        /// </summary>
        SortedDictionary<ushort, global::AntennaRfConfigNative> antennaRfConfigs;         
        /// <summary>
        /// Last index handed out by GetNewIndex; it starts at 0 and is only changed there, so
        /// issued indexes run from 1 to 9999.
        /// </summary>
        private int lastIndex;             
        internal ActiveRegionInfo activeRegionInfo;
        internal CommunicationStandardInfo activeStandardInfo;
        /// <summary>
        /// Limits read by the add and set methods: operation count, antenna count, pre-filter count
        /// and state-aware support.
        /// </summary>
        private ReaderCapabilities readerCapabilities;
        private SortedDictionary<ushort, Zebra.NGE.API.ANTENNA_EVENT_TYPE> antennaEventMap;
        /// <summary>
        /// One entry per antenna at position antenna ID minus one, created by SetAntennaSingulation
        /// when it is called with antenna 0 on an empty list.
        /// </summary>
        private List<AntennaSingulationState> lProgSingulationControl;
        /// <summary>
        /// One pre-filter set per antenna at position antenna ID minus one, keyed by filter index;
        /// a null entry means the antenna has no filters, and DeletePreFilter nulls a set rather
        /// than clearing it.
        /// </summary>
        private List<SortedDictionary<uint, PreFilter>> lPrefilters;
        /// <summary>
        /// Parallel to PreFilterSets: the filter action shared by all filters on that antenna, kept
        /// in step by AddPrefilterToAntenna.
        /// </summary>
        private List<FILTER_ACTION> lFilterAction;
        internal TagStorageSettings tagStorageSettings;
        private TriggerInfo progTriggerInfo;
        internal RfidNativeMethods.AccessOperationParams accessOperationParams;
        private ReportFilterRssi reportFilterRssi;
        /// <summary>
        /// Access operations keyed by GetNewIndex values; being sorted, enumeration follows index
        /// order, so after the counter wraps a new index 1 sorts ahead of an older 9998.
        /// </summary>
        private SortedDictionary<uint, Operation> mapOfOperations;
        private ushort[] antennaIDSupport;
        private List<PortInfo> gpiPorts;
        private bool isBrandIdCheckEnabled;
        private UserNVM userNVM;
        internal uint GpiDebounceTime
        {
            get { return gpiDebounceTime; }
            set { gpiDebounceTime = value; }
        }
        internal ReaderCapabilities Capabilities
        {
            get { return readerCapabilities; }
            set { readerCapabilities = value; }
        }
        internal SortedDictionary<ushort, Zebra.NGE.API.ANTENNA_EVENT_TYPE> AntennaEventTypes
        {
            get { return antennaEventMap; }
            set { antennaEventMap = value; }
        }
        internal List<AntennaSingulationState> AntennaSingulationStates
        {
            get { return lProgSingulationControl; }
            set { lProgSingulationControl = value; }
        }
        internal List<SortedDictionary<uint, PreFilter>> PreFilterSets
        {
            get { return lPrefilters; }
            set { lPrefilters = value; }
        }
        internal List<FILTER_ACTION> FilterActions
        {
            get { return lFilterAction; }
            set { lFilterAction = value; }
        }
        internal TriggerInfo Trigger
        {
            get { return progTriggerInfo; }
            set { progTriggerInfo = value; }
        }
        internal ReportFilterRssi RssiReportFilter
        {
            get { return reportFilterRssi; }
            set { reportFilterRssi = value; }
        }
        internal SortedDictionary<uint, Operation> AccessSequences
        {
            get { return mapOfOperations; }
            set { mapOfOperations = value; }
        }
        internal ushort[] AntennaIdMap
        {
            get { return antennaIDSupport; }
            set { antennaIDSupport = value; }
        }
        internal List<PortInfo> GpiPorts
        {
            get { return gpiPorts; }
            set { gpiPorts = value; }
        }
        internal bool IsBrandIdCheckEnabled
        {
            get { return isBrandIdCheckEnabled; }
            set { isBrandIdCheckEnabled = value; }
        }
        public ActiveRegionInfo ActiveRegionInfo
        {
            get { return activeRegionInfo; }
            set { activeRegionInfo = value; }
        }
        public UserNVM UserNVM
        {
            get { return userNVM; }
            set { userNVM = value; }
        }
        public CommunicationStandardInfo ActiveCommunicationStandardInfo
        {
            get { return activeStandardInfo; }
            set { activeStandardInfo = value; }
        }
        internal UpdateStatus statusUpdate = new UpdateStatus();

        /// <summary>
        /// Default Constructor for RfidGlobalData class
        /// </summary>
        public RfidGlobalData()
        {            
            Init();           
        }

        /// <summary>
        /// Initialize all Global Data Members
        /// </summary>
        void Init()
        {
            // AntennaSingulationStates starts empty, while PreFilterSets, AntennaIdMap, GpiPorts,
            // UserNVM, RssiReportFilter and the region and standard info are not created here and
            // stay null until assigned through their properties.
            antennaRfConfigs = new SortedDictionary<ushort, global::AntennaRfConfigNative>();
            Capabilities = new ReaderCapabilities();
            AntennaEventTypes = new SortedDictionary<ushort, Zebra.NGE.API.ANTENNA_EVENT_TYPE>();
            AntennaSingulationStates = new List<AntennaSingulationState>();
            FilterActions = new List<FILTER_ACTION>();
            accessOperationParams = new RfidNativeMethods.AccessOperationParams();
            AccessSequences = new SortedDictionary<uint, Operation>();
            Trigger = new TriggerInfo();
            gpiDebounceTime = 0;
        }

        /// <summary>
        /// After this, GetAntennaConfig reports RFID_CONFIG_GET_FAILED until SetAntennaConfig
        /// recreates the table.
        /// </summary>
        void DeInit()
        {
            antennaRfConfigs = null;
            Capabilities = null;
        }    
    
        /// <summary>
        /// Appends an operation and returns its new sequence index through operationIndex. Fails without
        /// side effects once the sequence holds MaxNumOperationsInAccessSequence entries.
        /// </summary>
        internal RFIDResults AddAccessOperation(ref Operation op, ref uint operationIndex)
        {
            RFIDResults ret = RFIDResults.RFID_API_SUCCESS;
            // Compared against the reader limit before an index is drawn, so with a limit of 8 and
            // 8 operations stored, the ninth call fails and consumes no index.
            if (AccessSequences.Count >= Capabilities.MaxNumOperationsInAccessSequence)
            {
                ret = RFIDResults.RFID_ACCESS_SEQUENCE_MAX_OP_EXCEEDED;
            }
            else
            {
                Operation operation = op;
                // operationIndex gets the value and is used as the key. Because the counter is
                // shared with AddPreFilter, indexes can skip: an operation gets 1, a pre-filter 2,
                // and the next operation 3.
                operation.sequenceIndex = operationIndex = (uint)GetNewIndex();
                AccessSequences.Add(operationIndex, op);
            }
            return ret;
        }

        /// <summary>
        /// An operationIndex of 0 clears the whole sequence. Any other value must be an existing index, or
        /// RFID_API_PARAM_ERROR is returned.
        /// </summary>
        internal RFIDResults RemoveAccessSequence(uint operationIndex)
        {
            RFIDResults ret = RFIDResults.RFID_API_SUCCESS;
            if (operationIndex == 0)
            {

                // 0 can mean clear-all because GetNewIndex never returns 0, so no stored operation
                // has that key.
                AccessSequences = new SortedDictionary<uint, Operation>();

            }
            else
            {
                if (AccessSequences.Remove(operationIndex))
                {
                    logger.Error("Deleted access sequence " + operationIndex.ToString());
                }
                else
                {
                    ret = RFIDResults.RFID_API_PARAM_ERROR;
                    logger.Error("Invalid Index:" + operationIndex.ToString());
                }
            }
            return ret;
        }
        internal RFIDResults SetAntennaSingulation(ushort antennaID, Antennas.SingulationControl singulationCtrl)
        {
            RFIDResults ret = RFIDResults.RFID_API_SUCCESS;
            // The check runs before any state changes, so a rejected call leaves every antenna's
            // settings as they were.
            bool stateAwareSupported = Capabilities.isTagInventoryStateAwareSingulationSupported;
            //If state AWARE is not supported by Reader, and if we are setting singulation control with state AWARE,
            //return RFID_API_PARAM_ERROR
            if (singulationCtrl.Action.PerformStateAwareSingulationAction && !stateAwareSupported)
            {
                ret = RFIDResults.RFID_API_PARAM_ERROR;
            }
            else
            {
                // For antenna 0, an empty list grows to NumAntennaSupported entries, while a
                // filled list has its first NumAntennaSupported entries overwritten in place;
                // every entry gets the same singulationCtrl value.
                if (antennaID == 0)
                {
                    // set config undefined antenna id, all antennas must be set
                    if (AntennaSingulationStates != null && AntennaSingulationStates.Count > 0)
                    {
                        for (ushort i = 0; i < Capabilities.NumAntennaSupported; i++)
                        {
                            AntennaSingulationStates[i].IsActive = false;
                            AntennaSingulationStates[i].SingulationSettings = singulationCtrl;
                        }
                    }
                    else
                    {
                        for (ushort i = 0; i < Capabilities.NumAntennaSupported; i++)
                        {
                            AntennaSingulationStates.Add(new AntennaSingulationState { IsActive = false, SingulationSettings = singulationCtrl });
                        }
                    }
                }
                else
                {
                    // A specific ID addresses slot ID minus one, so antenna 3 is slot 2, and the
                    // list must already have been filled by a call with antenna 0. IsActive is
                    // reset to false on every set.
                    AntennaSingulationStates[antennaID - 1].IsActive = false;
                    AntennaSingulationStates[antennaID - 1].SingulationSettings = singulationCtrl;
                }
            }            
            return ret;
        }


        internal RFIDResults GetAntennaSingulation(ushort antennaID, ref Antennas.SingulationControl singulationCnrl)
        {
            RFIDResults ret = RFIDResults.RFID_API_SUCCESS;
            // antennaID must be from 1 up to the list length, since it addresses slot antennaID
            // minus one; a missing list or missing settings gives RFID_API_UNKNOWN_ERROR and
            // leaves singulationCnrl untouched.
            if (AntennaSingulationStates == null ||
                AntennaSingulationStates.Count == 0 ||
                AntennaSingulationStates[antennaID - 1].SingulationSettings == null)
            {
                return RFIDResults.RFID_API_UNKNOWN_ERROR;
            }
            // The result and its Action are new instances filled field by field, so the returned
            // object is not the one held in AntennaSingulationStates.
            singulationCnrl = new Antennas.SingulationControl();
            singulationCnrl.Action = new Antennas.SingulationControl.SingulationAction();
            singulationCnrl.Action.InventoryState = AntennaSingulationStates[antennaID - 1].SingulationSettings.Action.InventoryState;
            singulationCnrl.Action.PerformStateAwareSingulationAction = AntennaSingulationStates[antennaID - 1].SingulationSettings.Action.PerformStateAwareSingulationAction;
            singulationCnrl.Action.SLFlag = AntennaSingulationStates[antennaID - 1].SingulationSettings.Action.SLFlag;
            singulationCnrl.Session = AntennaSingulationStates[antennaID - 1].SingulationSettings.Session;
            singulationCnrl.TagPopulation = AntennaSingulationStates[antennaID - 1].SingulationSettings.TagPopulation;
            singulationCnrl.TagTransitTime = AntennaSingulationStates[antennaID - 1].SingulationSettings.TagTransitTime;
            return ret;
        }
        internal RFIDResults SetAntennaConfig(ushort antennaId, global::AntennaRfConfigNative antennaRfConfig)
        {
            int ret = (int)RFIDResults.RFID_API_SUCCESS;

            // Adds or replaces the entry for antennaId and returns success on each path; a null
            // table, as DeInit leaves it, is recreated first.
            if (antennaRfConfigs != null && antennaRfConfigs.Count > 0)
            {
                if (antennaRfConfigs.ContainsKey(antennaId))
                {
                    antennaRfConfigs[antennaId] = antennaRfConfig;
                    return (RFIDResults)ret;

                }
                else
                {

                    antennaRfConfigs.Add(antennaId, antennaRfConfig);
                    return (RFIDResults)ret;

                }
            }
            else
            {
                if (antennaRfConfigs == null)
                {
                    antennaRfConfigs = new SortedDictionary<ushort, global::AntennaRfConfigNative>();
                }
                antennaRfConfigs.Add(antennaId, antennaRfConfig);
            }
            return (RFIDResults)ret;
        }
        /// <summary>
        /// A missing key, or a cleared or empty table, gives RFID_CONFIG_GET_FAILED and leaves
        /// antennaRfConfig unchanged.
        /// </summary>
        internal RFIDResults GetAntennaConfig(ushort antennaId, ref global::AntennaRfConfigNative antennaRfConfig)
        {
            RFIDResults ret = RFIDResults.RFID_API_SUCCESS;
            if (antennaRfConfigs != null && antennaRfConfigs.Count > 0 && antennaRfConfigs.ContainsKey(antennaId))
            {
                antennaRfConfig = antennaRfConfigs[antennaId];
            }
            else
            {
                ret = RFIDResults.RFID_CONFIG_GET_FAILED;
            }
            return ret;
        }
        internal RFIDResults AddPreFilter(ushort antennaId, PreFilter filter)
        {
            RFIDResults ret = RFIDResults.RFID_API_SUCCESS;

            // An out-of-range ID or a reserved memory bank sets ret but does not return, so the
            // action switch below still runs and can replace ret with its own error; any failure
            // then skips the count and add steps.
            if (antennaId < 0 || antennaId > Capabilities.numAntennaSupported)
            {
                ret = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                logger.Error("Error Code:" + ret.ToString("f") + " AntennaID: " + antennaId.ToString() + " is out of range  [0-" + Capabilities.numAntennaSupported.ToString() + "]");
            }
            else if (filter.MemoryBank == MEMORY_BANK.MEMORY_BANK_RESERVED)
            {
                ret = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("Error Code:" + ret.ToString("f") + " Prefilter cannot be set on MEMORY_BANK_RESERVED");
            }
            bool stateAwareSupported = Capabilities.isTagInventoryStateAwareSingulationSupported;
            // Only DEFAULT, STATE_UNAWARE and STATE_AWARE pass, and STATE_AWARE only when the
            // reader supports state-aware singulation; any other action returns at once.
            switch (filter.FilterAction)
            {
                case FILTER_ACTION.FILTER_ACTION_STATE_AWARE:
                    if (!stateAwareSupported)
                    {
                        ret = RFIDResults.RFID_API_PARAM_ERROR;
                        logger.Error("Error Code:" + ret.ToString("f") + " STATE_AWARE filterAction is not supported by Reader");
                        return ret;
                    }
                    break;
                case FILTER_ACTION.FILTER_ACTION_DEFAULT:
                    break;
                case FILTER_ACTION.FILTER_ACTION_STATE_UNAWARE:
                    break;
                default:
                    ret = RFIDResults.RFID_API_PARAM_ERROR;
                    logger.Error("Error Code:" + ret.ToString("f") + " Invalid filterAction");
                    return ret;

            }
            if (ret == RFIDResults.RFID_API_SUCCESS)
            {
                int maxPftpersupported = Capabilities.maxNumPreFilters;
                // A single antenna needs one free slot under maxNumPreFilters, counted over all
                // antennas together.
                if (antennaId != 0)
                {
                    int totalPrefiltersSet = GetPrefilterCount();
                    if (totalPrefiltersSet >= maxPftpersupported)
                    {
                        ret = RFIDResults.RFID_FILTER_MAX_FILTERS_EXCEEDED;
                        logger.Error("Error Code:" + ret.ToString("f") + " " + totalPrefiltersSet.ToString() + " filters set out of max " + maxPftpersupported.ToString() + " for antenna " + antennaId.ToString());
                        return ret;
                    }
                }
                else
                {
                    // For all antennas the loop needs room for one filter per antenna, because its
                    // last pass checks total + (numAntennaSupported - 1) against the max. With a
                    // max of 32 and 4 antennas, 28 existing filters pass (28 + 3 = 31), but 29
                    // fail (29 + 3 = 32).
                    for (int AntPort = 0; AntPort < Capabilities.numAntennaSupported; AntPort++)
                    {
                        int totalPrefiltersSet = GetPrefilterCount();
                        if (totalPrefiltersSet + AntPort >= maxPftpersupported)
                        {
                            ret = RFIDResults.RFID_FILTER_MAX_FILTERS_EXCEEDED;
                            logger.Error("Error Code:" + ret.ToString("f") + " " + totalPrefiltersSet.ToString() + " filters set out of max " + maxPftpersupported.ToString() + " for antenna " + (AntPort + 1).ToString());
                            return ret;
                        }
                    }

                }
            }
            if (ret == RFIDResults.RFID_API_SUCCESS)
            {
                // One index is drawn and used on every antenna, so DeletePreFilter with antenna 0
                // and that index removes the filter everywhere.
                uint filterIndex = (uint)GetNewIndex();
                filter.filterIndexValue = filterIndex;
                if (antennaId != 0)
                {
                    ret = AddPrefilterToAntenna(antennaId, filterIndex, filter);
                }
                else
                {
                    // The loop stops at the first antenna that fails; antennas before it keep the
                    // filter, and the index stays consumed.
                    for (int antIndex = 0; antIndex < Capabilities.numAntennaSupported && ret == RFIDResults.RFID_API_SUCCESS; antIndex++)
                    {
                        ret = AddPrefilterToAntenna((ushort)(antIndex + 1), filterIndex, filter);
                    }
                }
            }

            return ret;
        }
        /// <summary>
        /// Counts filters across all antenna sets. Null entries count as empty.
        /// </summary>
        private int GetPrefilterCount()
        {
            int count = 0;
            // Any exception is swallowed and the count summed so far is returned.
            try
            {
                if (PreFilterSets != null && PreFilterSets.Count > 0)
                {

                    // A null set adds nothing, and filters on later antennas are still counted.
                    PreFilterSets.ForEach(delegate(SortedDictionary<uint, PreFilter> preFlter) { count += preFlter == null ? 0 : preFlter.Count; });
                }
            }
            catch
            { }
            return count;
        }
        private RFIDResults AddPrefilterToAntenna(ushort antennaId, uint filterIndex, PreFilter filter)
        {
            RFIDResults ret = RFIDResults.RFID_API_SUCCESS;

            // PreFilterSets and FilterActions must already have a slot for this antenna. A null
            // set passes this check and is recreated before the Add below.
            if (PreFilterSets != null && PreFilterSets[antennaId - 1] != null && PreFilterSets[antennaId - 1].Count > 0)
            {
                // An antenna still at DEFAULT adopts the new filter's action, otherwise the
                // actions must match. For example, antenna 2 holding STATE_UNAWARE filters rejects
                // a STATE_AWARE one with PARAM_ERROR, and nothing is added.
                if (FilterActions[antennaId - 1] == FILTER_ACTION.FILTER_ACTION_DEFAULT)
                {
                    FilterActions[antennaId - 1] = filter.FilterAction;
                }
                else if (FilterActions[antennaId - 1] != filter.FilterAction)
                {
                    ret = RFIDResults.RFID_API_PARAM_ERROR;
                    logger.Error("Error Code:" + ret.ToString("f") + " All prefilters set on an Antenna should have the same filterAction. Antenna " + antennaId.ToString() + " is already set to filter action " + filter.FilterAction.ToString());
                }
            }
            else
            {
                // An empty or null set takes the new filter's action outright, whatever the
                // antenna held before, so FilterActions must already have an entry at this
                // position.
                FilterActions[antennaId - 1] = filter.FilterAction;
                if (PreFilterSets[antennaId - 1] == null)
                {
                    PreFilterSets[antennaId - 1] = new SortedDictionary<uint, PreFilter>();
                }
            }
            
            //Matching index with filter index (Which is a running common index for all antennas)
            if (ret == RFIDResults.RFID_API_SUCCESS)
            {
                PreFilterSets[antennaId - 1].Add(filterIndex, filter);
                logger.Info("Added newFilterIndex " + filterIndex.ToString() + " to Antenna " + antennaId.ToString());
            }
            return ret;
        }

        internal RFIDResults DeletePreFilter(ushort antennaId, uint filterIndex)
        {
            RFIDResults ret = RFIDResults.RFID_API_SUCCESS;
            // A null PreFilterSets gives NO_FILTER. For a single antenna, the range and empty-set
            // checks run first, and either failure skips removal.
            if (PreFilterSets != null)
            {
                if (antennaId != 0)
                {
                    if (antennaId < 0 || antennaId > Capabilities.numAntennaSupported)
                    {
                        ret = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                        logger.Error("Error Code:" + ret.ToString("f") + " AntennaID: " + antennaId.ToString() + " is out of range  [0-" + Capabilities.numAntennaSupported.ToString() + "]");
                    }
                    else if (PreFilterSets[antennaId - 1] == null || PreFilterSets[antennaId - 1].Count == 0)
                    {
                        ret = RFIDResults.RFID_FILTER_NO_FILTER;
                        logger.Error("Error Code:" + ret.ToString("f") + " No filters added yet");
                    }
                }
                if (ret == RFIDResults.RFID_API_SUCCESS)
                {
                    if (antennaId != 0)
                    {
                        // Index 0 deletes the whole set by nulling it; AddPrefilterToAntenna
                        // recreates a null set, and GetPrefilterCount counts it as zero.
                        if (filterIndex == 0 && PreFilterSets[antennaId - 1] != null && PreFilterSets[antennaId - 1].Count > 0)
                        {

                            PreFilterSets[antennaId - 1] = null;
                            logger.Error("Deleted all prefilters for antenna " + antennaId.ToString());
                        }
                        else if (PreFilterSets[antennaId - 1].ContainsKey(filterIndex))
                        {

                            PreFilterSets[antennaId - 1].Remove(filterIndex);
                            logger.Error("Deleted prefilter " + filterIndex.ToString() + " for antenna " + antennaId.ToString());
                        }
                        else
                        {
                            ret = RFIDResults.RFID_FILTER_INVALID_INDEX;
                            logger.Error("Invalid Index:" + filterIndex.ToString());
                        }
                    }
                    else
                    {
                        // In all-antenna mode, any antenna without a nonzero index sets
                        // INVALID_INDEX even if others removed it. With index 0 (delete all), an
                        // antenna that has no filters is skipped. If nothing at all was removed,
                        // NO_FILTER overrides both.
                        bool filtersDeleted = false;
                        for (int i = 0; i < Capabilities.numAntennaSupported; i++)
                        {
                            if (filterIndex == 0 && PreFilterSets[i] != null && PreFilterSets[i].Count > 0)
                            {
                                filtersDeleted = true;
                                PreFilterSets[i] = null;
                                logger.Error("Deleted All prefilters for antenna" + (i + 1).ToString());
                            }
                            else if (PreFilterSets[i] != null && PreFilterSets[i].ContainsKey(filterIndex))
                            {
                                filtersDeleted = true;
                                PreFilterSets[i].Remove(filterIndex);
                                logger.Error("Deleted filterIndex " + filterIndex.ToString() + " for antenna" + (i + 1).ToString());
                            }
                            else if (filterIndex != 0)
                            {
                                ret = RFIDResults.RFID_FILTER_INVALID_INDEX;
                                logger.Error("Invalid Index: " + filterIndex.ToString());
                            }


                        }
                        // For example, with index 5 on 4 antennas where only antenna 1 holds it,
                        // antenna 1 loses it, antennas 2 to 4 leave ret at INVALID_INDEX, and
                        // filtersDeleted keeps NO_FILTER from replacing that.
                        if (!filtersDeleted)
                        {
                            ret = RFIDResults.RFID_FILTER_NO_FILTER;
                            logger.Error("No filters added yet");
                        }
                    }

                }

            }
            else
            {
                ret = RFIDResults.RFID_FILTER_NO_FILTER;
                logger.Error("Filters not initialized");
            }
            return ret;
        }
        internal void GetTagStorageSettings(ref TagStorageSettings tagSetting)
        {
            // Returns whatever SetTagStorageSettings last stored, or the field's default value if
            // it was never called.
            tagSetting = tagStorageSettings;
        }
        private int GetNewIndex()
        {
            // The counter wraps after 9999, giving 9998, 9999, 1, 2; it never returns 0, which
            // lets 0 mean "all" in RemoveAccessSequence and DeletePreFilter.
            if (lastIndex == 9999)
            {
                lastIndex = 0;
            }
            return ++lastIndex;
        }
        internal void SetTagStorageSettings(TagStorageSettings tagSetting)
        {
            tagStorageSettings = tagSetting;

        }
        ~RfidGlobalData()
        {
            DeInit();
        }

        private static readonly ILogger logger = Zebra.NGE.API.LogManager.GetLogger(typeof(ReaderController));

    }
}

/// <summary>
/// Per-antenna singulation slot held in AntennaSingulationStates; every SetAntennaSingulation call
/// that reaches a slot sets its IsActive to false and replaces its settings.
/// </summary>
internal class AntennaSingulationState
{
    internal bool IsActive;
    internal rfid.api.Antennas.SingulationControl SingulationSettings;
}

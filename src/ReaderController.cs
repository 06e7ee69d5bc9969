/*
 * Keeps one RFID reader's capability and configuration state in fields and in a shared
 * RfidGlobalData object, and sends commands to the device through the NGEApi instance. A
 * controller is built for either a network or a serial link, and both constructors start from the
 * same zeroed capability values. ResetGlobalData rebuilds the per-antenna state from
 * globalData.Capabilities and pushes each antenna's settings to the device, and
 * ResetConfigToFactoryDefaults wraps it. Events work by polling: a caller enables event types with
 * RegisterEventNotification, polls RFID_GetNGEEvent, and then reads the details of the returned
 * type with RFID_GetEventData. The brand ID check sets a device filter and the
 * IsBrandIdCheckEnabled flag before it starts inventory, and RFID_StopNXPBrandCheck undoes both.
 */
using Zebra.NGE.API;
using rfid.api;
using static rfid.api.Events;
using static rfid.api.PreFilters;
using static rfid.api.Antennas;
using System;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using RFID_EVENT_TYPE = rfid.api.RFID_EVENT_TYPE;
using PostFilter = rfid.api.PostFilter;
using TagStorageSettings = rfid.api.TagStorageSettings;
using TAG_FIELD = rfid.api.TAG_FIELD;

internal partial class ReaderController
{
    #region Variables

    /// <summary>
    /// Every command and event poll goes through this device API object. Both constructors create
    /// it, and RFID_GetNGEEvent still checks it for null before polling.
    /// </summary>
    private NGEApi ngeApi;
    /// <summary>
    /// Holds state shared with the rest of the partial class. Each constructor replaces this
    /// instance with a new one, and ResetGlobalData rebuilds its per-antenna and GPI collections.
    /// </summary>
    private RfidGlobalData globalData = new RfidGlobalData();

    private const int bufferSize = 260;

    /// <summary>
    /// These capability counts start at zero in both constructors, except maxNumberOfAntennas,
    /// which starts at 2. maxNumberOfGpi decides how many GPI port entries ResetGlobalData creates.
    /// </summary>
    private ushort maxNumberOfAntennas;
    private ushort maxNumberOfGpi;
    private ushort maxNumberOfGpo;
    private ushort maxNumOperationsInAccessSequence;
    private ushort maxNumPreFilters;
    private uint hardwareId;

    private string firmwareRevision = bufferSize.ToString();
    private string modelName = bufferSize.ToString();

    /// <summary>
    /// These feature flags all start false. The serial constructor is the only place that sets any
    /// of them true, and only for radio power control and radio transmit delay.
    /// </summary>
    private bool isUtcClockSupported;
    private bool isBlockEraseSupported;
    private bool isBlockWriteSupported;
    private bool isStateAwareSingulationSupported;
    private bool isRecommissionSupported;
    private bool isBlockPermalockSupported;
    private bool isWriteUmiSupported;
    private bool isRadioPowerControlSupported;
    private bool isRadioTransmitDelaySupported;
    private bool isTagEventReportingSupported;
    private bool isRssiFilterSupported;
    private bool isNxpCommandSupported;
    private bool isTagLocationingSupported;
    private bool isFujitsuCommandSupported;
    private bool isImpinjCommandSupported;
    private bool isSledBatteryStatusSupported;
    private bool isPeriodicTagReportsSupported;
    private bool isTagPhaseReportingSupported;
    private bool isZoneSupported;
    private bool isAntennaRfConfigSupported;
    private bool isTagMovingStationarySupported;
    private rfid.api.NGEAPIAdapter.RADIO_BOARD_TYPE radioBoardType;
    private ReaderId readerId;
    private bool isHoppingEnabled;
    private ushort countryCode;
    private COMMUNICATION_STANDARD communicationStandard;
    private FrequencyTableSet frequencyHopInfo;
    private FixedFrequencyList frequencyTable;
    private DutyCycleList dutyCycleInfo;
    private TransmitPowerLevelTable antennaSet;

    private const int defaultRetryLimit = 50;
    private const int maxFilterCount = 16;
    private const int maxTagCount = 256;
    private const int defaultSessionId = 1;

    private uint numRfModesSupported;
    private List<UhfC1G2RfModeEntry> rfModeEntries = new List<UhfC1G2RfModeEntry>();
    private ushort powerTableLength;
    private List<int> powerTableValues = new List<int>();

    private short minPower;
    private short maxPower;
    private short powerStep;
    private short defaultPower;
    private short defaultPowerIndex;
    /// <summary>
    /// This is the adapter-level connection state. rfidConnectionState, exposed through
    /// ConnectionState, is a second representation, and the shown code always sets the two
    /// together: to idle in the constructors and to closed or lost on a disconnection event.
    /// </summary>
    private rfid.api.NGEAPIAdapter.CONNECTION_STATE connectionState;

    private ConcurrentQueue<ReaderEvent> eventQueue = new ConcurrentQueue<ReaderEvent>();
    private int regulatoryRegionDomain;
    private RadioLinkProfile[] linkProfiles;
    private int linkProfileCount;
    private int defaultLinkProfileIndex;
    private List<uint> activeFrequencies = new List<uint>();
    private uint numberOfChannels;
    private ushort activeRegionIndex;
    private ushort defaultPowerLevel;
    private Zebra.NGE.API.AccessOperations accessOperations;
    private int baudRate;
    private const int defaultAntennaId = 0;
    /// <summary>
    /// Holds at most one EventSetting per event type as long as entries are added only through
    /// RegisterEventNotification, because it looks for an existing entry before adding one.
    /// Deregistering clears IsEnabled and keeps the entry.
    /// </summary>
    private List<EventSetting> eventRegistrations = new List<EventSetting>();
    private const int maxConnectRetries = 5;
    private const int maxAccessDataLength = 96;
    private const int bitArraySize = 32;
    private const int maxPasswordWords = 16;
    private const int eventLogSize = 21;
    private READER_TYPE readerType;
    private bool isRssiFilterApplied;
    private RfidConnectionState rfidConnectionState;
    internal bool isConnectionFromRm;
    /// <summary>
    /// A new ReaderEvent is created in each constructor, so this public field is never null right
    /// after construction.
    /// </summary>
    public ReaderEvent Events;
    private const int retryDelayMs = 4;
    private const int defaultMode = 0;
    private bool isEventsPaused;
    /// <summary>
    /// RFID_GetEventData holds this lock while it fetches an event from the device and copies it
    /// into the caller's object. This keeps two threads from interleaving those two steps for the
    /// same event kind.
    /// </summary>
    private readonly object eventLock = new object();
    private const int antennaPortCount = 3;
    private const int defaultAntennaCount = 1;
    private bool setTargetFromFilter = true;
    private int readerEventCount;
    private int reconnectRetryCount;
    private const int maxParallelOps = 2;
    private const int maxAccessRetries = 2;
    private const int eventQueueLimit = 50;

    /// <summary>
    /// A plain wrapper over rfidConnectionState with no side effects. RFID_GetNGEEvent sets it to
    /// CONNECTION_LOST when it sees a disconnection.
    /// </summary>
    internal RfidConnectionState ConnectionState {get {
            return rfidConnectionState;
        }
        set { rfidConnectionState = value; }
    }
    #endregion

    #region init

    /// <summary>
    /// Network (FX) reader. Both constructors give the same default state, except that logging and
    /// auto-reconnect start off here and on for the serial reader. maxNumberOfAntennas starts at 2 in
    /// both.
    /// </summary>
    public ReaderController(string host, int port, int timeOut = 500)
    {
        // Marks the controller as a network reader. The timeOut argument, 500 by default, goes
        // straight to the NGEApi constructor. Creating the API object here does not open a
        // connection.
        readerType = READER_TYPE.FX;
        globalData = new RfidGlobalData();
        ngeApi = new NGEApi(host, port, timeOut);
        Events = new ReaderEvent();
        accessOperations = new Zebra.NGE.API.AccessOperations();
        hardwareId = 0;

        // With two antennas as the default, per-antenna code has a nonzero count to work with
        // before any capabilities are read from the device.
        maxNumberOfAntennas = 2;
        maxNumberOfGpi = 0;
        maxNumberOfGpo = 0;
        maxNumOperationsInAccessSequence = 0;
        maxNumPreFilters = 0;

        modelName = "";
        firmwareRevision = "";

        #region inventory related params

        isUtcClockSupported = false;
        isBlockEraseSupported = false;
        isBlockWriteSupported = false;
        isStateAwareSingulationSupported = false;
        isRecommissionSupported = false;
        isBlockPermalockSupported = false;
        isWriteUmiSupported = false;
        isRadioPowerControlSupported = false;
        isRadioTransmitDelaySupported = false;
        isTagEventReportingSupported = false;
        isRssiFilterSupported = false;
        isNxpCommandSupported = false;
        isTagLocationingSupported = false;
        isFujitsuCommandSupported = false;
        isImpinjCommandSupported = false;
        isSledBatteryStatusSupported = false;
        isPeriodicTagReportsSupported = false;
        isTagPhaseReportingSupported = false;
        isZoneSupported = false;
        isAntennaRfConfigSupported = false;
        isTagMovingStationarySupported = false;

        // These table and identity objects are created empty rather than left null, so later code
        // can read them before the reader has reported its real values.
        readerId = new ReaderId();
        frequencyHopInfo = new FrequencyTableSet();
        isHoppingEnabled = false;
        countryCode = 0;
        communicationStandard = COMMUNICATION_STANDARD.UNSPECIFIED;
        dutyCycleInfo = new DutyCycleList();
        antennaSet = new TransmitPowerLevelTable();

        minPower = 0;
        maxPower = 0;
        powerStep = 0;
        defaultPower = 0;
        defaultPowerIndex = 0;
        // Both connection state fields start idle so they agree with each other.
        connectionState = rfid.api.NGEAPIAdapter.CONNECTION_STATE.CONNECTION_IDLE;
        ConnectionState = rfid.api.RfidConnectionState.CONNECTION_IDLE;
        activeRegionIndex = 0;
        defaultPowerLevel = 0;
        #endregion
    }


    /// <summary>
    /// Serial reader on a COM port. The baud rate is kept in a field as well as passed to NGEApi.
    /// Apart from the reader type and the connection arguments, the only default that differs from
    /// the network constructor is the pair of radio power control and transmit delay flags, which
    /// start true here.
    /// </summary>
    public ReaderController(string comport, int baudRate)
    {
        readerType = READER_TYPE.RE;
        this.baudRate = baudRate;
        globalData = new RfidGlobalData();
        Events = new ReaderEvent();
        ngeApi = new NGEApi(comport, baudRate);

        accessOperations = new Zebra.NGE.API.AccessOperations();

        hardwareId = 0;

        maxNumberOfAntennas = 2;
        maxNumberOfGpi = 0;
        maxNumberOfGpo = 0;
        maxNumOperationsInAccessSequence = 0;
        maxNumPreFilters = 0;

        modelName = "";
        firmwareRevision = "";

        #region Inventory related params

        isUtcClockSupported = false;
        isBlockEraseSupported = false;
        isBlockWriteSupported = false;
        isStateAwareSingulationSupported = false;
        isRecommissionSupported = false;
        isBlockPermalockSupported = false;
        isWriteUmiSupported = false;
        // These are the only two support flags that start true in this constructor.
        isRadioPowerControlSupported = true;
        isRadioTransmitDelaySupported = true;
        isTagEventReportingSupported = false;
        isRssiFilterSupported = false;
        isNxpCommandSupported = false;
        isTagLocationingSupported = false;
        isFujitsuCommandSupported = false;
        isImpinjCommandSupported = false;
        isSledBatteryStatusSupported = false;
        isPeriodicTagReportsSupported = false;
        isTagPhaseReportingSupported = false;
        isZoneSupported = false;
        isAntennaRfConfigSupported = false;
        isTagMovingStationarySupported = false;

        readerId = new ReaderId();
        frequencyHopInfo = new FrequencyTableSet();
        isHoppingEnabled = false;
        countryCode = 0;
        communicationStandard = COMMUNICATION_STANDARD.UNSPECIFIED;
        dutyCycleInfo = new DutyCycleList();
        antennaSet = new TransmitPowerLevelTable();

        minPower = 0;
        maxPower = 0;
        powerStep = 0;
        defaultPower = 0;
        defaultPowerIndex = 0;

        connectionState = rfid.api.NGEAPIAdapter.CONNECTION_STATE.CONNECTION_IDLE;
        ConnectionState = rfid.api.RfidConnectionState.CONNECTION_IDLE;
        activeRegionIndex = 0;
        defaultPowerLevel = 0;

        #endregion
    }

    /// <summary>
    /// Resets Global object
    /// </summary>
    /// <returns>Returns reset status</returns>
    private RFIDResults ResetGlobalData()
    {
        // Rebuilds globalData's GPI and per-antenna collections from globalData.Capabilities and
        // sends each antenna's RF and power configuration to the device. It then stores tag
        // storage settings and resets the device. Any exception is logged and caught, so the
        // method does not throw.
        logger.Info("Start RFID_ResetGlobalDataTable: ");
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        try
        {
            // New collections are made on each call, so a repeated reset starts from empty lists
            // instead of appending to the entries of an earlier reset.
            globalData.PreFilterSets = new List<SortedDictionary<UInt32, rfid.api.PreFilters.PreFilter>>();
            globalData.FilterActions = new List<FILTER_ACTION>();
            globalData.AntennaEventTypes = new SortedDictionary<ushort, Zebra.NGE.API.ANTENNA_EVENT_TYPE>();
            globalData.AntennaSingulationStates = new List<AntennaSingulationState>();
            globalData.GpiPorts = new List<PortInfo>();
            globalData.Trigger = new TriggerInfo();

            // One GPI port entry per unit of maxNumberOfGpi, numbered from 1 and starting in the high
            // state. maxNumberOfGpi is 0 after either constructor, so this loop adds nothing unless the
            // value has been set elsewhere first.
            for (int i = 1; i <= maxNumberOfGpi; i++)
            {
                globalData.GpiPorts.Add(new PortInfo(i, true, Zebra.NGE.API.PORT_STATE.GPI_PORT_STATE_HIGH));
            }


            // Antennas are numbered from 1 to numAntennaSupported inclusive. AntennaEventTypes is
            // keyed by that number, so running this loop twice on the same dictionary would throw
            // on a duplicate key. That is why the dictionary is recreated above. With a
            // numAntennaSupported of 0 every per-antenna list stays empty.
            for (ushort antennaId = 1; antennaId <= globalData.Capabilities.numAntennaSupported; antennaId++)
            {

                // The four per-antenna collections each get exactly one entry per antenna, in the
                // same order. Entry antennaId - 1 in each list therefore belongs to antenna
                // antennaId. For example, antenna 3 is at position 2 in FilterActions,
                // PreFilterSets and AntennaSingulationStates.
                globalData.FilterActions.Add(FILTER_ACTION.FILTER_ACTION_DEFAULT);
                globalData.AntennaEventTypes.Add(antennaId, Zebra.NGE.API.ANTENNA_EVENT_TYPE.ANTENNA_CONNECTED);
                globalData.PreFilterSets.Add(new SortedDictionary<uint, rfid.api.PreFilters.PreFilter>());
                globalData.AntennaSingulationStates.Add(new AntennaSingulationState());

                // Default singulation for every antenna: session S0, an expected population of 100
                // tags, transit time 0, inventory state A/B flip, SL flag matching all tags, and
                // no state-aware action.
                SingulationControl singulationControl = new SingulationControl();

                singulationControl.Session = SESSION.SESSION_S0;
                singulationControl.TagPopulation = 100;
                singulationControl.TagTransitTime = 0;
                singulationControl.Action.PerformStateAwareSingulationAction = false;
                singulationControl.Action.InventoryState = INVENTORY_STATE.INVENTORY_STATE_AB_FLIP;
                singulationControl.Action.SLFlag = SL_FLAG.SL_ALL;

                globalData.SetAntennaSingulation(antennaId, singulationControl);

                Antennas.Config config = new Antennas.Config();
                config.ReceiveSensitivityIndex = 0;
                config.TransmitFrequencyIndex = 1;
                config.TransmitPowerIndex = 270;

                AntennaRfConfigNative antennaConfiguration;
                antennaConfiguration = new AntennaRfConfigNative();

                AntennaStopTriggerInfo antennaStopTrigger;
                antennaStopTrigger = new AntennaStopTriggerInfo();

                // The stop trigger depends on the antenna count. With more than one antenna, each
                // antenna stops after a 100 ms duration. With a single antenna, it stops after 1
                // attempt. For example, numAntennaSupported of 4 gives every antenna the 100 ms
                // trigger.
                if (globalData.Capabilities.numAntennaSupported > 1)
                {
                    antennaStopTrigger.stopTriggerType = ANTENNA_STOP_TRIGGER_TYPE.ANTENNA_STOP_TRIGGER_TYPE_DURATION_MILLISECS;
                    antennaStopTrigger.stopTriggerValue = 100;
                }
                else
                {
                    antennaStopTrigger.stopTriggerType = ANTENNA_STOP_TRIGGER_TYPE.ANTENNA_STOP_TRIGGER_TYPE_N_ATTEMPTS;
                    antennaStopTrigger.stopTriggerValue = 1;
                }

                antennaConfiguration.antennaStopTrigger = antennaStopTrigger;
                antennaConfiguration.receivePort = 1;
                antennaConfiguration.transmitPort = 1;
                antennaConfiguration.receiveSensitivityIndex = 0;
                antennaConfiguration.rfModeTableIndex = 0;
                antennaConfiguration.tari = 0;
                antennaConfiguration.transmitFrequencyIndex = 1;

                // Sends this antenna's RF settings to the device. It always uses port 1 for both
                // transmit and receive, and index 0 for sensitivity, RF mode and tari.
                RFID_SetAntennaRfConfig(antennaId, antennaConfiguration);

                if (globalData.Capabilities.IsHoppingEnabled)
                {
                    // hopTables[0] is read but not used further. It still throws if the hop table
                    // list is empty, and the catch below then ends the whole reset early.
                    FrequencyHopTable frequencyHopTable = (FrequencyHopTable)globalData.Capabilities.FrequencyHopInfo.hopTables[0];
                    // The last index of the power and sensitivity tables is passed, so every antenna
                    // starts at the top table entry. For example, a power table of 300 entries
                    // gives index 299. An empty table would give -1 cast to ushort, which is
                    // 65535.
                    RFIDResults res = RFID_SetAntennaConfig(antennaId, (ushort)(globalData.Capabilities.receiveSensitivityValues.Length - 1), (ushort)(globalData.Capabilities.transmitPowerLevelValues.Length - 1), 1);
                }
                else
                {
                    // With hopping off, the count of fixed frequencies is passed where the hopping
                    // branch passes 1. For example, four fixed frequencies give 4. The power and
                    // sensitivity arguments are the same last-index values as in the hopping
                    // branch.
                    RFIDResults res = RFID_SetAntennaConfig(antennaId, (ushort)(globalData.Capabilities.receiveSensitivityValues.Length - 1), (ushort)(globalData.Capabilities.transmitPowerLevelValues.Length - 1), (ushort)globalData.Capabilities.FixedFreqValues.Length);
                }
            }

            // The compound AND with the complement clears only the ANTENNA_ID bit of the default
            // TagFields and keeps every other field. For example, fields with EPC and ANTENNA_ID
            // set end up with only EPC set.
            TagStorageSettings tagStorageSettings = new TagStorageSettings();
            tagStorageSettings.TagFields &= ~TAG_FIELD.ANTENNA_ID;
            globalData.SetTagStorageSettings(tagStorageSettings);

            // The device reset is sent last, after all the per-antenna settings above have been
            // sent.
            ngeApi.ResetToDefault();
        }
        catch (Exception exception)
        {
            logger.Error("RFID_ResetGlobalDataTable: " + exception.Message);
        }
        return result;
    }

    /// <summary>
    /// Reset the configuration of reader in case of error connecting with the reader.
    /// </summary>
    /// <returns>Returns the status of operation.</returns>
    public RFIDResults ResetConfigToFactoryDefaults()
    {
        // The result only becomes RFID_COMM_OPEN_ERROR if the second ResetToDefault call throws.
        // ResetGlobalData catches its own exceptions, so a failure inside it leaves the result at
        // success.
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        logger.Info("Start ResetConfigToFactoryDefaults");

        try
        {
            // Set the values in global object to default
            ResetGlobalData();
            // Reset to factory defaults
            ngeApi.ResetToDefault();
        }
        catch (Exception exception)
        {
            result = RFIDResults.RFID_COMM_OPEN_ERROR;
             logger.Error("RFID_ResetGlobalDataTable: " + exception.Message);
        }

        logger.Info("End ResetConfigToFactoryDefaults");
        return result;
    }

    /// <summary>
    /// Polls the device once for a pending event. A disconnection is always returned and marks both
    /// connection state fields as closed or lost. Any other event is returned only if an enabled
    /// registration exists for its type. Otherwise it is dropped and NO_EVENT_SET is returned.
    /// </summary>
    public NGE_EVENT_TYPE RFID_GetNGEEvent()
    {
        if (ngeApi != null)
        {
            NGE_EVENT_TYPE result = ngeApi.GetNGEEvent();
            if (result != NGE_EVENT_TYPE.NO_EVENT_SET)
            {
                // The disconnection check comes before the registration check, so a lost
                // connection is reported even when DISCONNECTION_EVENT was never registered or was
                // deregistered.
                if (result == NGE_EVENT_TYPE.DISCONNECTION_EVENT)
                {
                    connectionState = rfid.api.NGEAPIAdapter.CONNECTION_STATE.CONNECTION_CLOSE_NOTIFIED;
                    ConnectionState = rfid.api.RfidConnectionState.CONNECTION_LOST;
                    return result;
                }

                // Only an entry that is both present and enabled passes the event on. An event
                // whose type was deregistered is consumed here and never reaches the caller.
                EventSetting _event = eventRegistrations.FirstOrDefault(e => e.EventType == result && e.IsEnabled);
                if (_event != null)
                {
                    return result;
                }

                // Each path that returns NO_EVENT_SET sleeps about one millisecond first. A caller
                // polling in a tight loop therefore yields the thread on every empty poll.
                Thread.Sleep(1);
                return NGE_EVENT_TYPE.NO_EVENT_SET;
            }
            else
            {
                Thread.Sleep(1);
                return NGE_EVENT_TYPE.NO_EVENT_SET;
            }
        }
        else
        {
            Thread.Sleep(1);
            return NGE_EVENT_TYPE.NO_EVENT_SET;
        }
    }

    /// <summary>
    /// Returns true as soon as any registration is enabled, whatever its type. A null or empty
    /// list, or a list where every entry is disabled, gives false.
    /// </summary>
    public bool RFID_IsAnyEventExists()
    {
        bool result = false;
        if (eventRegistrations != null && eventRegistrations.Count > 0)
        {
            EventSetting _event = eventRegistrations.FirstOrDefault(e => e.IsEnabled);
            if (_event != null)
            {
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// Compares elapsed local time in whole milliseconds against maxTime, and only a strictly
    /// larger value counts as a timeout. For example, a start 500.7 ms ago truncates to 500, which
    /// with maxTime 500 gives false. At 501.2 ms it gives true.
    /// </summary>
    private bool IsTimedOut(DateTime dateTime, int maxTime)
    {
        if ((int)(DateTime.Now - dateTime).TotalMilliseconds > maxTime)
            return true;

        return false;
    }

    /// <summary>
    /// Copies the details of the last reported event of the given type into EventData, which the
    /// caller must supply as an object of the matching rfid.api type. A null result from the device
    /// gives RFID_NO_REPORTED_EVENTS and leaves the caller's object unchanged.
    /// </summary>
    public RFIDResults RFID_GetEventData(NGE_EVENT_TYPE eventType, object EventData)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        switch (eventType)
        {
            case NGE_EVENT_TYPE.GPI_EVENT:
            lock (eventLock)
                {
                    // The cast throws InvalidCastException if EventData is not the type that
                    // matches eventType. Nothing in this method catches it.
                    rfid.api.Events.GPIEventData gpiEvent = (rfid.api.Events.GPIEventData)EventData;
                    global::Zebra.NGE.API.GPIEventData gpiEvent1 = ngeApi.GetgpiEventData();
                    if (gpiEvent1 == null)
                    {
                        result = RFIDResults.RFID_NO_REPORTED_EVENTS;
                        logger.Error("No GPI event reported from Reader");
                    }
                    else
                    {
                        gpiEvent.SetData(gpiEvent1.PortNumber, gpiEvent1.GPIEvent);
                    }
                }

                break;
            case NGE_EVENT_TYPE.ANTENNA_EVENT:
            lock (eventLock)
                {
                    rfid.api.Events.AntennaEventData antennaEvent = (rfid.api.Events.AntennaEventData)EventData;
                    global::Zebra.NGE.API.AntennaEventData antennaEvent1 = ngeApi.GetAntennaEventData();
                    if (antennaEvent1 == null)
                    {
                        result = RFIDResults.RFID_NO_REPORTED_EVENTS;
                        logger.Error("No Antenna event reported from Reader");
                    }
                    else
                    {
                        antennaEvent.SetData(antennaEvent1.AntennaID, ConvertAntennaEventType(antennaEvent1.AntennaEvent));
                        // The dictionary indexer overwrites the stored state for a known antenna
                        // ID and adds an entry for an unknown one. So the latest connect or
                        // disconnect report is always what globalData holds.
                        globalData.AntennaEventTypes[antennaEvent1.AntennaID] = antennaEvent1.AntennaEvent;
                    }
                }

                break;
            case NGE_EVENT_TYPE.TEMPERATURE_ALARM_EVENT:
            lock (eventLock)
                {
                    rfid.api.Events.TemperatureAlarmData temperatuerAlarmEvent = (rfid.api.Events.TemperatureAlarmData)EventData;
                    global::Zebra.NGE.API.TemperatureAlarmData temperatuerAlarmEvent1 = ngeApi.GetTemperatureAlarmData();
                    if (temperatuerAlarmEvent1 == null)
                    {
                        result = RFIDResults.RFID_NO_REPORTED_EVENTS;
                        logger.Error("No Temperature event reported from Reader");
                    }
                    else
                    {
                        // Alarm level and source are converted between the two APIs' enum types by
                        // numeric value. Each device value therefore maps to the rfid.api member
                        // with the same number.
                        temperatuerAlarmEvent.SetAlarmLevel((rfid.api.ALARM_LEVEL)temperatuerAlarmEvent1.AlarmLevel);
                        temperatuerAlarmEvent.SetSourceName((rfid.api.TEMPERATURE_SOURCE)temperatuerAlarmEvent1.SourceName);
                        temperatuerAlarmEvent.SetCurrentTemperature(temperatuerAlarmEvent1.CurrentTemperature);
                    }
                }

                break;
            // Tag read, inventory, access, buffer and disconnection events have no detail data
            // here, so asking for them gives RFID_API_PARAM_ERROR.
            default:
                result = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("Invalid Event");
                break;
        }

        return result;
    }

    /// <summary>
    /// Converts the device's antenna event type to the rfid.api one. Any value other than connected
    /// or disconnected maps to ANTENNA_DISCONNECTED, because that is the starting value.
    /// </summary>
    private rfid.api.ANTENNA_EVENT_TYPE ConvertAntennaEventType(Zebra.NGE.API.ANTENNA_EVENT_TYPE ant)
    {
        rfid.api.ANTENNA_EVENT_TYPE result = rfid.api.ANTENNA_EVENT_TYPE.ANTENNA_DISCONNECTED;

        if (ant == global::Zebra.NGE.API.ANTENNA_EVENT_TYPE.ANTENNA_DISCONNECTED)
            result = rfid.api.ANTENNA_EVENT_TYPE.ANTENNA_DISCONNECTED;
        else if (ant == global::Zebra.NGE.API.ANTENNA_EVENT_TYPE.ANTENNA_CONNECTED)
            result = rfid.api.ANTENNA_EVENT_TYPE.ANTENNA_CONNECTED;

        return result;
    }

    /// <summary>
    /// Disables the matching registration but keeps it in the list, so a later
    /// RegisterEventNotification can switch it back on. An unregistered or unlisted event type
    /// changes nothing, and the method always returns success.
    /// </summary>
    public RFIDResults DeregisterEventNotification(RFID_EVENT_TYPE m_eEventType)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;

        switch (m_eEventType)
        {
            case RFID_EVENT_TYPE.TAG_READ_EVENT:
                EventSetting tag_read = eventRegistrations.FirstOrDefault(e => e.EventType == NGE_EVENT_TYPE.TAG_READ_EVENT);
                if(tag_read != null)
                {
                    tag_read.IsEnabled = false;
                }

                break;
            case RFID_EVENT_TYPE.INVENTORY_START_EVENT:
                EventSetting invStart = eventRegistrations.FirstOrDefault(e => e.EventType == NGE_EVENT_TYPE.INVENTORY_START_EVENT);
                if(invStart != null)
                {
                    invStart.IsEnabled = false;
                }     
                break;
            case RFID_EVENT_TYPE.INVENTORY_STOP_EVENT:
                EventSetting invStop = eventRegistrations.FirstOrDefault(e => e.EventType == NGE_EVENT_TYPE.INVENTORY_STOP_EVENT);
                if(invStop != null)
                {
                    invStop.IsEnabled = false;
                }
                break;
            case RFID_EVENT_TYPE.GPI_EVENT:
                EventSetting gpi = eventRegistrations.FirstOrDefault(e => e.EventType == NGE_EVENT_TYPE.GPI_EVENT);
                if(gpi != null)
                {
                    gpi.IsEnabled = false;
                }

                break;
            case RFID_EVENT_TYPE.ANTENNA_EVENT:
                EventSetting antenna = eventRegistrations.FirstOrDefault(e => e.EventType == NGE_EVENT_TYPE.ANTENNA_EVENT);
                if(antenna != null)
                {
                    antenna.IsEnabled = false;
                }

                break;
            case RFID_EVENT_TYPE.ACCESS_START_EVENT:
                EventSetting accessStart = eventRegistrations.FirstOrDefault(e => e.EventType == NGE_EVENT_TYPE.ACCESS_START_EVENT);
                if(accessStart != null)
                {
                    accessStart.IsEnabled = false;
                }
                
                break;
            case RFID_EVENT_TYPE.ACCESS_STOP_EVENT:
                EventSetting accessStop = eventRegistrations.FirstOrDefault(e => e.EventType == NGE_EVENT_TYPE.ACCESS_STOP_EVENT);
                if(accessStop != null)
                {
                    accessStop.IsEnabled = false;
                }
                break;
            case RFID_EVENT_TYPE.BUFFER_FULL_WARNING_EVENT:
                EventSetting buffFullWarning = eventRegistrations.FirstOrDefault(e => e.EventType == NGE_EVENT_TYPE.BUFFER_FULL_WARNING_EVENT);
                // These last four cases also check IsEnabled first. Since they only ever set
                // false, the outcome is the same as the unconditional cases above.
                if(buffFullWarning != null && buffFullWarning.IsEnabled)
                {
                    buffFullWarning.IsEnabled = false;
                }
                break;
            case RFID_EVENT_TYPE.BUFFER_FULL_EVENT:
                EventSetting buffFull = eventRegistrations.FirstOrDefault(e => e.EventType == NGE_EVENT_TYPE.BUFFER_FULL_EVENT);
                if(buffFull != null && buffFull.IsEnabled)
                {
                    buffFull.IsEnabled = false;
                }
                
                break;
            case RFID_EVENT_TYPE.TEMPERATURE_ALARM_EVENT:
                
                    EventSetting tempEvent = eventRegistrations.FirstOrDefault(e => e.EventType == NGE_EVENT_TYPE.TEMPERATURE_ALARM_EVENT);
                    if (tempEvent != null && tempEvent.IsEnabled)
                    {
                        tempEvent.IsEnabled = false;
                    }
                
                break;
            case RFID_EVENT_TYPE.DISCONNECTION_EVENT:
                EventSetting disconnEvent = eventRegistrations.FirstOrDefault(e => e.EventType == NGE_EVENT_TYPE.DISCONNECTION_EVENT);
                if (disconnEvent != null && disconnEvent.IsEnabled)
                {
                    disconnEvent.IsEnabled = false;
                }
                break;
        }

        return result;
    }

    /// <summary>
    /// Enables an event type's registration, adding a new one if needed, and always returns
    /// success. Event types not listed in the switch change nothing.
    /// </summary>
    public RFIDResults RegisterEventNotification(RFID_EVENT_TYPE m_eEventType)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;

        switch (m_eEventType)
        {
            case RFID_EVENT_TYPE.TAG_READ_EVENT:

                EventSetting tagReadEvent = eventRegistrations.FirstOrDefault(e => e.EventType == NGE_EVENT_TYPE.TAG_READ_EVENT);
                if(tagReadEvent != null)
                {
                    tagReadEvent.IsEnabled = true;
                }
                else
                {
                    eventRegistrations.Add(new EventSetting() { EventType = NGE_EVENT_TYPE.TAG_READ_EVENT, IsEnabled = true });
                }
                
                break;
            case RFID_EVENT_TYPE.INVENTORY_START_EVENT:
                EventSetting invStart = eventRegistrations.FirstOrDefault(e => e.EventType == NGE_EVENT_TYPE.INVENTORY_START_EVENT);
                if(invStart != null)
                {
                    invStart.IsEnabled = true;
                }
                else
                {
                    eventRegistrations.Add(new EventSetting() { EventType = NGE_EVENT_TYPE.INVENTORY_START_EVENT, IsEnabled = true });
                }

                break;
            case RFID_EVENT_TYPE.INVENTORY_STOP_EVENT:
                EventSetting invStop = eventRegistrations.FirstOrDefault(e => e.EventType == NGE_EVENT_TYPE.INVENTORY_STOP_EVENT);
                if(invStop != null)
                {
                    invStop.IsEnabled = true;
                }
                else
                {
                    eventRegistrations.Add(new EventSetting() { EventType = NGE_EVENT_TYPE.INVENTORY_STOP_EVENT, IsEnabled = true });
                }
                break;
            case RFID_EVENT_TYPE.GPI_EVENT:
                EventSetting gpi= eventRegistrations.FirstOrDefault(e => e.EventType == NGE_EVENT_TYPE.GPI_EVENT);
                if(gpi != null)
                {
                    gpi.IsEnabled = true;
                }
                else
                {
                    eventRegistrations.Add(new EventSetting() { EventType = NGE_EVENT_TYPE.GPI_EVENT, IsEnabled = true });
                }
                break;
            case RFID_EVENT_TYPE.ANTENNA_EVENT:
                EventSetting ant= eventRegistrations.FirstOrDefault(e => e.EventType == NGE_EVENT_TYPE.ANTENNA_EVENT);
                if(ant != null)
                {
                    ant.IsEnabled = true;
                }
                else
                {
                    eventRegistrations.Add(new EventSetting() { EventType = NGE_EVENT_TYPE.ANTENNA_EVENT, IsEnabled = true });
                }
                break;
            case RFID_EVENT_TYPE.ACCESS_START_EVENT:
                EventSetting accessStart = eventRegistrations.FirstOrDefault(e => e.EventType == NGE_EVENT_TYPE.ACCESS_START_EVENT);
                if(accessStart != null)
                {
                    accessStart.IsEnabled = true;

                }
                else
                {
                    eventRegistrations.Add(new EventSetting() { EventType = NGE_EVENT_TYPE.ACCESS_START_EVENT, IsEnabled = true });
                }
                break;
            case RFID_EVENT_TYPE.ACCESS_STOP_EVENT:

                EventSetting accessStop = eventRegistrations.FirstOrDefault(e => e.EventType == NGE_EVENT_TYPE.ACCESS_STOP_EVENT);
                if(accessStop != null)
                {
                    accessStop.IsEnabled = true;
                }
                else
                {
                    eventRegistrations.Add(new EventSetting() { EventType = NGE_EVENT_TYPE.ACCESS_STOP_EVENT, IsEnabled = true });
                }
                break;
            // Unlike the cases above, buffer-full warning, buffer-full, temperature alarm and
            // disconnection only re-enable an entry that already exists. If no entry is in the
            // list, the call adds nothing and RFID_GetNGEEvent will not report these events, apart
            // from disconnection, which it always reports.
            case RFID_EVENT_TYPE.BUFFER_FULL_WARNING_EVENT:
                EventSetting buffFullWarning = eventRegistrations.FirstOrDefault(e => e.EventType == NGE_EVENT_TYPE.BUFFER_FULL_WARNING_EVENT);
                if(buffFullWarning != null)
                {
                    buffFullWarning.IsEnabled = true;
                }
                break;
            case RFID_EVENT_TYPE.BUFFER_FULL_EVENT:
                EventSetting buffFull= eventRegistrations.FirstOrDefault(e => e.EventType == NGE_EVENT_TYPE.BUFFER_FULL_EVENT);
                if(buffFull != null)
                {
                    buffFull.IsEnabled = true;
                }
                
                break;
            case RFID_EVENT_TYPE.TEMPERATURE_ALARM_EVENT:
                    EventSetting temp = eventRegistrations.FirstOrDefault(e => e.EventType == NGE_EVENT_TYPE.TEMPERATURE_ALARM_EVENT);
                    if (temp != null)
                    {
                        temp.IsEnabled = true;
                    }
                    
                break;
            case RFID_EVENT_TYPE.DISCONNECTION_EVENT:
                EventSetting disconn = eventRegistrations.FirstOrDefault(e => e.EventType == NGE_EVENT_TYPE.DISCONNECTION_EVENT);
                if (disconn != null)
                {
                    disconn.IsEnabled = true;
                }
                break;
        }
        
        return result;
    }


    /// <summary>
    /// IsBrandIdCheckEnabled is set before the filter is sent. A failure to set the filter or to start the
    /// inventory, or an exception, clears it.
    /// </summary>
    public RFIDResults RFID_PerformNXPBrandCheck(PostFilter postFilter, AntennaInfo antennaInfo, TriggerInfo triggerInfo, ushort brandID)
    {
        // The steps run in order: set the flag, clear earlier select operations, send the brand ID
        // filter, then start inventory with the same brand ID. Inventory starts only after the
        // filter has been set successfully.
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        try
        {
            globalData.IsBrandIdCheckEnabled = true;
            ResetSelectOps();

            // Setup the Inventory in the reader.
            result = SetBrandIdFilter(brandID);

            if (result == RFIDResults.RFID_API_SUCCESS)
            {
                result = PerformInventory(postFilter, triggerInfo, antennaInfo, brandID);
            }
            // This one check covers both a filter failure and an inventory failure, so the flag
            // stays set only when both steps succeed.
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                globalData.IsBrandIdCheckEnabled = false;
            }
        }
        catch (Exception exception)
        {
            globalData.IsBrandIdCheckEnabled = false;
            logger.Error("RFID_PerformNXPBrandCheck Failed to start inventory : " + exception.Message);
            // Every exception that escapes here is reported as RFID_API_PARAM_ERROR.
            // SetBrandIdFilter catches its own exceptions, so in practice this covers only the
            // flag, the select reset and the inventory call.
            result = RFIDResults.RFID_API_PARAM_ERROR;
            return result;
        }

        return result;
    }

    /// <summary>
    /// Sends the brand ID filter to the device as a single parameter write. A device failure is
    /// mapped to an RFIDResults value through MapConnectionStatus. Any other exception gives
    /// RFID_API_PARAM_ERROR.
    /// </summary>
    private RFIDResults SetBrandIdFilter(ushort brandID)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;

        try
        {
            Zebra.NGE.API.SelectNxpBrandIds select = new Zebra.NGE.API.SelectNxpBrandIds();
            select.Enable = (byte)3; // enable filter
            // The ushort brand ID is passed through unchanged. The cast does not change its value.
            select.BrandID = (UInt16)brandID; // using same unique ID as selected in the inventory criteria

            // set the NXP Brand ID filter 
            ngeApi.Commands.NGE_setParam(257, select);

        }
        catch (Zebra.NGE.API.OperationFailureException ex)
        {
            // The OperationFailureException handler is listed first, so device-reported failures
            // keep their own mapped code instead of falling into the general handler below.
            result = MapConnectionStatus(ex.Result);
            logger.Error("Faild to set BrandID Filter : " + ex.Result.ToString("f"));
        }
        catch (Exception ex)
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Faild to set BrandID Filter.: " + ex.Message);
        }
        return result;
    }

    /// <summary>
    /// Undoes the brand check in the reverse order of setup: stop inventory, clear the select
    /// operations, then clear the flag. The results of the stop and reset calls are not checked, so
    /// the method always returns success.
    /// </summary>
    public RFIDResults RFID_StopNXPBrandCheck()
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        RFID_StopInventory();
        ResetSelectOps();
        globalData.IsBrandIdCheckEnabled = false;

        return result;
    }

    #endregion
}

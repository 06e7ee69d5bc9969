/*
 * Adapts an NGE reader library object, created over either a network host and port or a serial
 * port, to this RFID API, keeping reader capabilities, per-antenna settings and event
 * registrations in fields shared by the whole partial class. Both constructors create the library
 * handle, then reset the capability flags and reader tables to defaults. RFID_ResetGlobalDataTable
 * rebuilds the per-antenna tables from rfidGlobalData.ReaderCapabilities and pushes default
 * settings, so those capabilities must already hold the reader's antenna count and value tables.
 * Event handling is a poll-then-fetch pair: RFID_GetNGEEvent returns the next event type that
 * passes the registration table, and RFID_GetEventData then copies that event's details into an
 * object of the matching type. DeregisterEventNotification clears registration flags, but
 * disconnection events bypass registration and also update the connection state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Zebra.NGE.API;
using System.Net.Sockets;
using System.Collections.Concurrent;
using rfid.api.Exceptions;



namespace rfid.api.NGEAPIAdapter
{
    partial class NGEAdapter
    {

#region Private Variables

        /// <summary>
        /// Library handle set by both constructors; every reader call in this part goes through it,
        /// and RFID_GetNGEEvent still checks it for null before polling.
        /// </summary>
        Zebra.NGE.API.NGEApi nGEApi;

        /// <summary>
        /// Used only as the initial text of modelName and firmWareVersion, which both constructors
        /// replace with empty strings.
        /// </summary>
        const int maxPath = 260;

        /// <summary>
        /// Both constructors set this to 2; the antenna loop in RFID_ResetGlobalDataTable counts
        /// from ReaderCapabilities.m_nNumAntennaSupported instead.
        /// </summary>
        ushort maxNumberofAntennas;

        /// <summary>
        /// RFID_ResetGlobalDataTable creates one GPI entry per port numbered 1 to this value, so
        /// while it is 0 the GpiPorts list stays empty.
        /// </summary>
        ushort maxNumberofGPI;

        ushort maxNumberofGPO;

        ushort maxNumOperationsInAccessSequence;

        ushort maxNumPreFilters;

        uint hardwareID;

        /// <summary>
        /// Store the Model Name from NGE API
        /// </summary>
        String modelName = maxPath.ToString();

        /// <summary>
        /// Store the Firware Version from NGE API
        /// </summary>
        String firmWareVersion = maxPath.ToString();


        /// <summary>
        /// Capability flags start false in the network constructor; the serial constructor sets
        /// only radioPowerControlSupported and radioTransmitDelaySupported to true.
        /// </summary>
        bool utcClockSupported;

        bool blockEraseSupported;

        bool blockWriteSupported;

        bool stateAwareSingulationSupported;

        bool recommissionSupported;

        bool blockPermalockSupported;

        bool writeUMISupported;

        bool radioPowerControlSupported;

        bool radioTransmitDelaySupported;

        bool tagEventReportingSupported;

        bool rssiFilterSupported;

        bool nXPCommandsSupported;

        bool tagLocationingSupported;

        bool fujitsuCommandsSupported;

        bool impinjCommandSupported;

        bool sledBatteryStatusSupported;

        bool periodicTagReportsSupported;

        bool tagPhaseReportingSupported;

        bool zoneSuppported;

        bool antennaRFConfigSupported;

        bool tagMovingStationarySupported;

        RADIO_BOARD_TYPE boardType;

        // Store the GlobalData info from NGE API
        RfidGlobalData rfidGlobalData = new RfidGlobalData();


        private List<UhfC1G2RfModeEntryT> rfModeData = new List<UhfC1G2RfModeEntryT>();

        const int MAX_RF_MODES_SUPPORTED = 50;
        const int MAX_NUM_FREQUENCY_HOP_TABLES = 16;
        const int MAX_POWER_VALUES = 256;
        /// <summary>
        /// Hop table ids are 1-based while m_FrepuencyHopTables is 0-based, so id 1 is read from
        /// element 0.
        /// </summary>
        const int HOPPING_TABLE_ID = 1;
        private uint numRfModesSupported;

        List<int> powerTableValue = new List<int>();

        ushort powerTableLength = 0;
        short powerMin = 0;
        short powerMax = 0;
        short powerStep = 0;
        short powerDefault = 0;
        short powerDefaultIndex = 0;

        ReaderID readerID = new ReaderID();

        bool isHoppingEnabled = false;

        ushort countryCode = 0;

        COMMUNICATION_STANDARD communicationStandard = COMMUNICATION_STANDARD.UNSPECIFIED;

        FreqHopInfoT freqHopInfo = new FreqHopInfoT();

        fixedFreqInfoT fixedFreqInfo;

        DUTYCycle dutyCycle = new DUTYCycle();

        TransmitPowerLevelTable transmitPowerLevelTable = new TransmitPowerLevelTable();

        ConcurrentQueue<AdapterEvents> eventsQueue = new ConcurrentQueue<AdapterEvents>();

        //Reader-specific BEGIN
        private CONNECTION_STATE connectionToReaderStatus = CONNECTION_STATE.CONNECTION_IDLE;
        //Reader-specific END
        internal RfidConnectionState RfidConnectionState { get; set; } = RfidConnectionState.CONNECTION_IDLE;
        int regulatoryDomain;

        LINK_PROFILE_DATA[] ngeLinkProfileData;
        int maxLinkProfiles;
        int defaultLinkProfileIdx;
        uint numberOfChannels;

        private List<uint> frequenciesOfChannels = new List<uint>();

        ushort uMACRegulatoryId;
        ushort uPowerMaxRegulatory;

        READER_TYPE readerType;

        private const int ALL_ANTENNA_CONFIG = 0;

        const int NumOfLockDataFields = 5;
        const int TRUCATE_DEFAULT_TAG_MAXBIT_LEN = 96;
        const int TRUCATE_TAG_EPCSTARTBIT = 32;
        const int TRUCATE_TAG_PCSTARTBIT = 16;
        const int TRUCATE_TAG_PCCRCBIT_LEN = 21;

        bool IsRSSIFilterApplied;

        /// <summary>
        /// Registration table read by RFID_GetNGEEvent and RFID_IsAnyEventExists and cleared by
        /// DeregisterEventNotification; entries are found by EVENT_TYPE with FirstOrDefault, so
        /// deregistration only clears the first entry of a type.
        /// </summary>
        private List<EventRegistration> eventRegistrationStatus = new List<EventRegistration>();

        private const int ACCESS_PWD_OFFSET = 4;
        private const int KILL_PWD_OFFSET = 0;

        /// <summary>
        /// Each case of RFID_GetEventData holds this lock while it fetches data from nGEApi and
        /// copies it into the caller's object.
        /// </summary>
        readonly object balanceLock = new object();
        public AdapterEvents Events;

        private Boolean IsStartStopRequested = false;

        private AccessOperations accessOpParams;

        private const int SELECT_NXP_BRAND_ID_ENABLE = 0x3;
        private const int PROT_C1G2 = 1;


        int ii = 0;
        int retryCount = 0;


        int baudrate;

        // PC bits
        private const int PC_OFFSET = 2;
        private const int PC_FIELD_LENGTH = 2;

        private bool setTargetFromFilter = true;
        private const int MAX_CHANNELS = 50;


        internal bool IsConnectionFromRM;
        #endregion Private Variables

#region Contructor and Destructor
        /// <summary>
        /// Network constructor: marks the reader as FX, builds the library handle from host, port
        /// and timeout (500 when omitted), and puts every capability, power value and connection
        /// state back to its default; no connection is opened here.
        /// </summary>
        public NGEAdapter(String host, int port, int timeOut = 500)
        {
            readerType = READER_TYPE.FX;

            rfidGlobalData = new RfidGlobalData();

            nGEApi = new Zebra.NGE.API.NGEApi(host, port, timeOut);

            Events = new AdapterEvents();
            accessOpParams = new AccessOperations();

            hardwareID = 0;
            // Two antennas is the starting count, in use until real capabilities are known.
            maxNumberofAntennas = 2;
            maxNumberofGPI = 0;
            maxNumberofGPO = 0;
            maxNumOperationsInAccessSequence = 0;
            maxNumPreFilters = 0;
            modelName = "";
            firmWareVersion = "";
            utcClockSupported = false;
            blockEraseSupported = false;
            blockWriteSupported = false;
            stateAwareSingulationSupported = false;
            recommissionSupported = false;
            blockPermalockSupported = false;
            writeUMISupported = false;
            radioPowerControlSupported = false;
            radioTransmitDelaySupported = false;
            tagEventReportingSupported = false;
            rssiFilterSupported = false;
            nXPCommandsSupported = false;
            tagLocationingSupported = false;
            fujitsuCommandsSupported = false;
            impinjCommandSupported = false;
            sledBatteryStatusSupported = false;
            periodicTagReportsSupported = false;
            tagPhaseReportingSupported = false;
            zoneSuppported = false;
            antennaRFConfigSupported = false;
            tagMovingStationarySupported = false;

            //Reader-specific BEGIN
            readerID = new ReaderID();
            freqHopInfo = new FreqHopInfoT();
            isHoppingEnabled = false;
            countryCode = 0;
            communicationStandard = COMMUNICATION_STANDARD.UNSPECIFIED;
            dutyCycle = new DUTYCycle();
            transmitPowerLevelTable = new TransmitPowerLevelTable();
            powerMin = 0;
            powerMax = 0;
            powerStep = 0;
            powerDefault = 0;
            powerDefaultIndex = 0;
            connectionToReaderStatus = CONNECTION_STATE.CONNECTION_IDLE;
            RfidConnectionState = RfidConnectionState.CONNECTION_IDLE; 
            //Reader-specific END

            uMACRegulatoryId = 0;
            uPowerMaxRegulatory = 0;

        }

        /// <summary>
        /// Serial constructor: marks the reader as RE, keeps the baud rate, and builds the library
        /// handle from the COM port and baud rate; the remaining setup matches the network
        /// constructor apart from the two radio flags below.
        /// </summary>
        public NGEAdapter(String comport, int baudRate)
        {
            readerType = READER_TYPE.RE;

            baudrate = baudRate;

            rfidGlobalData = new RfidGlobalData();

            Events = new AdapterEvents();

            nGEApi = new Zebra.NGE.API.NGEApi(comport, baudRate);

            accessOpParams = new AccessOperations();

            hardwareID = 0;
            maxNumberofAntennas = 2;
            maxNumberofGPI = 0;
            maxNumberofGPO = 0;
            maxNumOperationsInAccessSequence = 0;
            maxNumPreFilters = 0;
            modelName = "";
            firmWareVersion = "";
            utcClockSupported = false;
            blockEraseSupported = false;
            blockWriteSupported = false;
            stateAwareSingulationSupported = false;
            recommissionSupported = false;
            blockPermalockSupported = false;
            writeUMISupported = false;
            // Unlike the network constructor, the serial reader starts with radio power control
            // and transmit delay reported as supported.
            radioPowerControlSupported = true;
            radioTransmitDelaySupported = true;
            tagEventReportingSupported = false;
            rssiFilterSupported = false;
            nXPCommandsSupported = false;
            tagLocationingSupported = false;
            fujitsuCommandsSupported = false;
            impinjCommandSupported = false;
            sledBatteryStatusSupported = false;
            periodicTagReportsSupported = false;
            tagPhaseReportingSupported = false;
            zoneSuppported = false;
            antennaRFConfigSupported = false;
            tagMovingStationarySupported = false;

            //Reader-specific BEGIN
            readerID = new ReaderID();
            freqHopInfo = new FreqHopInfoT();
            isHoppingEnabled = false;
            countryCode = 0;
            communicationStandard = COMMUNICATION_STANDARD.UNSPECIFIED;
            dutyCycle = new DUTYCycle();
            transmitPowerLevelTable = new TransmitPowerLevelTable();
            powerMin = 0;
            powerMax = 0;
            powerStep = 0;
            powerDefault = 0;
            powerDefaultIndex = 0;
            connectionToReaderStatus = CONNECTION_STATE.CONNECTION_IDLE;
            RfidConnectionState = RfidConnectionState.CONNECTION_IDLE;

            //Reader-specific END
           
            uMACRegulatoryId = 0;
            uPowerMaxRegulatory = 0;

        }




       
#endregion


#region General API Functions


/// <summary> This function resets all internal data structures to default values. </summary>

        RFIDResults RFID_ResetGlobalDataTable()
        {
            logger.Info("Start RFID_ResetGlobalDataTable: ");

            RFIDResults rfidResults = RFIDResults.RFID_API_SUCCESS;

            try
            {

                // Fresh collections replace the old ones, so prefilters, filter actions, antenna
                // states and singulation entries from an earlier configuration are dropped before
                // being rebuilt.
                rfidGlobalData.PreFilterList = new List<SortedDictionary<UInt32, PreFilters.PreFilter>>();
                rfidGlobalData.m_UserPreFilterAction = new List<FILTER_ACTION>();
                rfidGlobalData.AntennaState = new SortedDictionary<ushort, Zebra.NGE.API.ANTENNA_EVENT_TYPE>();
                rfidGlobalData.SingulationInfoArray = new List<SingulationControlInfo>();

                rfidGlobalData.GpiPorts = new List<GPI>();
                rfidGlobalData.TriggerInfo = new TriggerInfo();

                if (rfidGlobalData.GpiPorts == null)
                {
                    rfidGlobalData.GpiPorts = new List<GPI>();
                }
                // Ports are numbered from 1 and each starts enabled with state HIGH; for 3 GPIs
                // the list holds ports 1, 2 and 3.
                for (int i = 1; i <= maxNumberofGPI; i++)
                {
                    rfidGlobalData.GpiPorts.Add(new GPI(i, true, PORT_STATE.GPI_PORT_STATE_HIGH));
                }

                // Runs from 1 to the supported antenna count inclusive, appending to each
                // per-antenna list in antenna order, so list index antennaId - 1 belongs to that
                // antenna; with a count of 0 nothing is added.
                for (UInt16 antennaId = 1; antennaId <= rfidGlobalData.ReaderCapabilities.m_nNumAntennaSupported; antennaId++)
                {
                    //adding indexes for each antenna
                    rfidGlobalData.m_UserPreFilterAction.Add(FILTER_ACTION.FILTER_ACTION_DEFAULT);
                    // Keys are antenna ids; Add would throw on a duplicate key, but the dictionary
                    // was just recreated, so each id appears once.
                    rfidGlobalData.AntennaState.Add(antennaId, Zebra.NGE.API.ANTENNA_EVENT_TYPE.ANTENNA_CONNECTED);
                    rfidGlobalData.PreFilterList.Add(new SortedDictionary<uint, PreFilters.PreFilter>());
                    rfidGlobalData.SingulationInfoArray.Add(new SingulationControlInfo());

                    // Default singulation for this antenna id, stored through
                    // SetSingulationControl into the entry appended above.
                    Antennas.SingulationControl singulationControl = new Antennas.SingulationControl();
                    singulationControl.Session = SESSION.SESSION_S0;
                    singulationControl.TagPopulation = 100;
                    singulationControl.TagTransitTime = 0;
                    singulationControl.Action.PerformStateAwareSingulationAction = false;
                    singulationControl.Action.InventoryState = INVENTORY_STATE.INVENTORY_STATE_AB_FLIP;
                    singulationControl.Action.SLFlag = SL_FLAG.SL_ALL;
                    rfidGlobalData.SetSingulationControl(antennaId, singulationControl);

                    Antennas.Config antConfig = new Antennas.Config();
                    antConfig.ReceiveSensitivityIndex = 0;
                    antConfig.TransmitFrequencyIndex = 1;
                    antConfig.TransmitPowerIndex = 270; //Max power index

                    ANTENNA_RF_CONFIG perAntennaRFConfig = new ANTENNA_RF_CONFIG();
                    ANTENNA_STOP_TRIGGER antStopTrigger = new ANTENNA_STOP_TRIGGER();

					//Setting the ANTENNA_STOP_TRIGGER for FX and RE readers
					if (rfidGlobalData.ReaderCapabilities.m_nNumAntennaSupported > 1)
                    {
                        // With more than one antenna each antenna dwells 100 milliseconds before
                        // the next; a single-antenna reader instead stops after one attempt, so 4
                        // antennas give DURATION_MILLISECS 100 and 1 antenna gives N_ATTEMPTS 1.
                        antStopTrigger.stopTriggerType = ANTENNA_STOP_TRIGGER_TYPE.ANTENNA_STOP_TRIGGER_TYPE_DURATION_MILLISECS;
                        antStopTrigger.stopTriggerValue = 100;
                    }
                    else
                    {
                        antStopTrigger.stopTriggerType = ANTENNA_STOP_TRIGGER_TYPE.ANTENNA_STOP_TRIGGER_TYPE_N_ATTEMPTS;
                        antStopTrigger.stopTriggerValue = 1;
                    }

                    perAntennaRFConfig.antennaStopTrigger = antStopTrigger;
                    // Transmit and receive port 1, sensitivity index 0, RF mode index 0, tari 0
                    // and frequency index 1 are the defaults handed to RFID_SetAntennaRfConfig for
                    // this antenna.
                    perAntennaRFConfig.receivePort = 1;
                    perAntennaRFConfig.transmitPort = 1;
                    perAntennaRFConfig.receiveSensitivityIndex = 0;
                    perAntennaRFConfig.rfModeTableIndex = 0;
                    perAntennaRFConfig.tari = 0;

                    perAntennaRFConfig.transmitFrequencyIndex = 1;

                    RFID_SetAntennaRfConfig(antennaId, perAntennaRFConfig);

                    // Both branches choose the last index of the receive sensitivity and transmit
                    // power tables (a 201-entry power table gives 200); an empty table gives -1,
                    // which the ushort cast turns into 65535. With hopping the frequency argument
                    // is 1, otherwise it is the count of fixed frequencies, so 4 fixed channels
                    // give 4.
                    if (rfidGlobalData.ReaderCapabilities.IsHoppingEnabled)
                    {
                        FrequencyHopTable frequencyHopTable =
                            rfidGlobalData.ReaderCapabilities.FrequencyHopInfo.m_FrepuencyHopTables[HOPPING_TABLE_ID - 1];

                        RFID_SetAntennaConfig(antennaId, (ushort)(rfidGlobalData.ReaderCapabilities.m_ReceiveSensitivityValues.Length - 1),
                                              (ushort)(rfidGlobalData.ReaderCapabilities.m_TransmitPowerLevelValues.Length - 1),
                                              1);

                    }
                    else
                    {
                        RFID_SetAntennaConfig(antennaId, (ushort)(rfidGlobalData.ReaderCapabilities.m_ReceiveSensitivityValues.Length - 1),
                                                (ushort)(rfidGlobalData.ReaderCapabilities.m_TransmitPowerLevelValues.Length - 1),
                                         (ushort)(rfidGlobalData.ReaderCapabilities.FixedFreqValues.Length));
                    }

                }

                TagStorageSettings tagStorageSettings = new TagStorageSettings();
                // Clearing the phase bit from the default field set means tag reports stored with
                // these settings carry no phase information.
                tagStorageSettings.TagFields &= ~TAG_FIELD.TAG_FIELD_PHASE_INFO;

                rfidGlobalData.SetTagStorageSettings(tagStorageSettings);

                // Reached only after every antenna was rebuilt; an exception in an earlier step
                // skips this reader-side reset.
                nGEApi.ResetToDefault();              

            }
            catch (Exception ex)
            {
                // The exception ends the rebuild where it happened and is only logged; the method
                // still returns RFID_API_SUCCESS.
                logger.Error("RFID_ResetGlobalDataTable: " + ex.Message);

            }

            return rfidResults;
        }

        /// <summary> API to Reset to Factory Default Setting. NGE API connects to reader and call 
        /// ResetToDefault to reset reader to Factory Default setting</summary>
        /// <return> RFIDResults API result code <see cref="RFIDResults"> </return>

        public RFIDResults ResetConfigToFactoryDefaults()
        {

            // Local tables are rebuilt first, and RFID_ResetGlobalDataTable itself ends by calling
            // nGEApi.ResetToDefault, so the reader receives the reset request there and again
            // below. Exceptions inside RFID_ResetGlobalDataTable are caught there, so this catch
            // handles failures of the second ResetToDefault call, reported as
            // RFID_COMM_OPEN_ERROR.
            RFIDResults rfidResults = RFIDResults.RFID_API_SUCCESS;

            logger.Info("Start ResetConfigToFactoryDefaults");

            try
            {
                RFID_ResetGlobalDataTable();
                nGEApi.ResetToDefault();
               
            }
            catch (Exception ex)
            {
                rfidResults = RFIDResults.RFID_COMM_OPEN_ERROR;
                logger.Error("RFID_ResetGlobalDataTable: " + ex.Message);
            }
            logger.Info("End ResetConfigToFactoryDefaults");
            return rfidResults;
        }
#endregion Connection Related API


#region Async Event Handling


        /// <summary>
        /// Polls the library once. A disconnection event is always returned and updates both
        /// connection state fields; any other event is returned only when a registered entry of
        /// that type exists. Every other path sleeps 1 ms and returns NO_EVENT_SET, which keeps a
        /// caller's polling loop from spinning.
        /// </summary>
        public NGE_EVENT_TYPE RFID_GetNGEEvent()
        {

                

            if (nGEApi != null)
            {
                NGE_EVENT_TYPE nGEEvent = nGEApi.GetNGEEvent();
                if (nGEEvent != NGE_EVENT_TYPE.NO_EVENT_SET)
                {
                    if (nGEEvent == NGE_EVENT_TYPE.DISCONNECTION_EVENT)
                    {
                        connectionToReaderStatus = CONNECTION_STATE.CONNECTION_CLOSE_NOTIFIED;
                        RfidConnectionState = RfidConnectionState.CONNECTION_LOST;
                        // Returned before the registration check, so deregistering
                        // DISCONNECTION_EVENT does not hide a disconnection.
                        return nGEEvent;
                    }

                    // An event with no registered entry has already been taken from the library,
                    // so it is dropped here and never reaches the caller.
                    EventRegistration nGEEventStatus = eventRegistrationStatus.FirstOrDefault<EventRegistration>((EventRegistration e) => e.EVENT_TYPE == nGEEvent && e.IsRegistred == true);
                    if (nGEEventStatus != null)
                    {
                        return nGEEvent;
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
            else
            {
                Thread.Sleep(1);
                return NGE_EVENT_TYPE.NO_EVENT_SET;
            }
            
          
        }

        /// <summary>
        /// Reports whether any event type is currently registered, not whether an event is waiting;
        /// a null or empty table gives false.
        /// </summary>
        public bool RFID_IsAnyEventExists()
        {
            bool anyEvent = false;
            if(eventRegistrationStatus != null && eventRegistrationStatus.Count>0)
            {
                EventRegistration nge = eventRegistrationStatus.FirstOrDefault<EventRegistration>((EventRegistration e) => e.IsRegistred == true);
                if (nge != null)
                {
                    anyEvent = true;
                }
            }
            return anyEvent;
        }

        /// <summary>
        /// Compares elapsed local time against a timeout in milliseconds, strictly greater than.
        /// With timeout 500, an elapsed 501 ms gives true, while 500.9 ms is cut to 500 by the int
        /// cast and gives false.
        /// </summary>
        bool IsTimerExpired(DateTime startTime, int timeOut)
        {
            DateTime currentDateTime = DateTime.Now;
            TimeSpan timeDiff = currentDateTime - startTime;
           
            if ((int)timeDiff.TotalMilliseconds > timeOut)
            {
                return true;
            }
               
            return false;
        }


/// <summary><B>API Description:</B> Function to Get Event Data reported by reader. It calls
/// NGE API GetNGEEvent and returns parsed event data (GPI, Antenna Events etc )</summary>
/// <param name="eventType">Event Type registered<see cref="RFID_EVENT_TYPE"></param>
/// <param name="EventData">GPI,Antenna,TempEvents data as out parameter</param>
/// <return> RFIDResults API result code <see cref="RFIDResults"> </return>
        public RFIDResults RFID_GetEventData(NGE_EVENT_TYPE eventType, object EventData)
        {
            RFIDResults rfidResults = RFIDResults.RFID_API_SUCCESS;

            // EventData must be the object type matching eventType (GPIEventData, AntennaEventData
            // or TemperatureAlarmData); any other object makes the cast throw, and nothing here
            // catches it. A null fetch from the library gives RFID_NO_REPORTED_EVENTS, and event
            // types without a case give RFID_API_PARAM_ERROR.
            switch (eventType)
            {
                case NGE_EVENT_TYPE.GPI_EVENT:
                    lock (balanceLock)
                    {
                        Events.GPIEventData gpiEvent = (Events.GPIEventData)EventData;
                        Zebra.NGE.API.GPIEventData nGEAGPIData = nGEApi.GetgpiEventData();

                        if (nGEAGPIData != null)
                        {
                            // Port number and GPI event are copied as the library reported them.
                            gpiEvent.SetGPIEventData(
                                nGEAGPIData.PortNumber,
                                nGEAGPIData.GPIEvent);
                        }
                        else
                        {
                            rfidResults = RFIDResults.RFID_NO_REPORTED_EVENTS;
                            logger.Error("No GPI event reported from Reader");
                            // This break leaves the switch; the lock is released as control leaves
                            // its block.
                            break;
                        }
                    }

                    break;

                case NGE_EVENT_TYPE.ANTENNA_EVENT:
                    lock (balanceLock)
                    {
                        Events.AntennaEventData antennaEvent = (Events.AntennaEventData)EventData;
                        Zebra.NGE.API.AntennaEventData nGEAAntennaData = nGEApi.GetAntennaEventData();

                        if (nGEAAntennaData != null)
                        {
                            // The library's antenna event value goes through
                            // ConvertNGEAntennEventTypeToRFID4AntennaEventType rather than a
                            // numeric cast.
                            antennaEvent.SetAntennaEventData(
                                        nGEAAntennaData.AntennaID,
                                        ConvertNGEAntennEventTypeToRFID4AntennaEventType(nGEAAntennaData.AntennaEvent));
                        }
                        else
                        {
                            rfidResults = RFIDResults.RFID_NO_REPORTED_EVENTS;
                            logger.Error("No Antenna event reported from Reader");
                            break;
                        }
                    }

                    break;
                case NGE_EVENT_TYPE.TEMPERATURE_ALARM_EVENT:
                    lock (balanceLock)
                    {
                        Events.TemperatureAlarmData temperatureAlarmEvent = (Events.TemperatureAlarmData)EventData;
                        Zebra.NGE.API.TemperatureAlarmData nGEATemperatureAlarmData = nGEApi.GetTemperatureAlarmData();

                        if (nGEATemperatureAlarmData != null)
                        {
                            // Alarm level and source are cast by numeric value, so these enums
                            // must keep the same values as the library's.
                            temperatureAlarmEvent.setAlarmLevel((ALARM_LEVEL)nGEATemperatureAlarmData.AlarmLevel);
                            temperatureAlarmEvent.setSourceName((TEMPERATURE_SOURCE)nGEATemperatureAlarmData.SourceName);
                            temperatureAlarmEvent.setCurrentTemperature(nGEATemperatureAlarmData.CurrentTemperature);
                        }
                        else
                        {
                            rfidResults = RFIDResults.RFID_NO_REPORTED_EVENTS;
                            logger.Error("No Temperature event reported from Reader");
                            break;
                        }
                    }
                    break;
                default:
                    rfidResults = RFIDResults.RFID_API_PARAM_ERROR;
                    logger.Error("Invalid Event");
                    break;

            }

            return rfidResults;
        }

        /// <summary>
        /// Maps connected and disconnected by name; any other library value falls back to
        /// ANTENNA_DISCONNECTED.
        /// </summary>
        private ANTENNA_EVENT_TYPE ConvertNGEAntennEventTypeToRFID4AntennaEventType(Zebra.NGE.API.ANTENNA_EVENT_TYPE aNTENNA_EVENT_TYPE)
        {
            ANTENNA_EVENT_TYPE rETYPE = ANTENNA_EVENT_TYPE.ANTENNA_DISCONNECTED;

            switch (aNTENNA_EVENT_TYPE)
            {
                case Zebra.NGE.API.ANTENNA_EVENT_TYPE.ANTENNA_DISCONNECTED:
                {
                    rETYPE = ANTENNA_EVENT_TYPE.ANTENNA_DISCONNECTED;
                    break;
                }
                case Zebra.NGE.API.ANTENNA_EVENT_TYPE.ANTENNA_CONNECTED:
                {
                    rETYPE = ANTENNA_EVENT_TYPE.ANTENNA_CONNECTED;
                    break;
                }
                default:
                    break;
            }
            return rETYPE;
        }

        /// <summary>
        /// Clears IsRegistred on the first table entry of the matching type and always returns
        /// RFID_API_SUCCESS. A missing entry, or an event type with no case here, leaves the table
        /// unchanged; entries stay in the list with their flag cleared.
        /// </summary>
        public RFIDResults DeregisterEventNotification(RFID_EVENT_TYPE m_eEventType)
        {
            RFIDResults rfidResults = RFIDResults.RFID_API_SUCCESS;

            switch (m_eEventType)
            {
                case RFID_EVENT_TYPE.TAG_READ_EVENT:
                {
                    EventRegistration tagReadStatus = eventRegistrationStatus.FirstOrDefault<EventRegistration>((EventRegistration e) => e.EVENT_TYPE == NGE_EVENT_TYPE.TAG_READ_EVENT);
                    if (tagReadStatus != null)
                        tagReadStatus.IsRegistred = false;
                    break;
                }
                case RFID_EVENT_TYPE.INVENTORY_START_EVENT:
                {
                    EventRegistration inventoryStart = eventRegistrationStatus.FirstOrDefault<EventRegistration>((EventRegistration e) => e.EVENT_TYPE == NGE_EVENT_TYPE.INVENTORY_START_EVENT);
                    if (inventoryStart != null)
                        inventoryStart.IsRegistred = false;
                    break;
                }
                case RFID_EVENT_TYPE.INVENTORY_STOP_EVENT:
                {
                    EventRegistration inventoryStop = eventRegistrationStatus.FirstOrDefault<EventRegistration>((EventRegistration e) => e.EVENT_TYPE == NGE_EVENT_TYPE.INVENTORY_STOP_EVENT);
                    if (inventoryStop != null)
                        inventoryStop.IsRegistred = false;
                    break;
                }
                case RFID_EVENT_TYPE.GPI_EVENT:
                {
                    EventRegistration gPIEvent =  eventRegistrationStatus.FirstOrDefault<EventRegistration>((EventRegistration e) => e.EVENT_TYPE == NGE_EVENT_TYPE.GPI_EVENT);
                    if (gPIEvent != null)
                        gPIEvent.IsRegistred = false;
                    break;
                }
                case RFID_EVENT_TYPE.ANTENNA_EVENT:
                {
                    EventRegistration antennaEvent = eventRegistrationStatus.FirstOrDefault<EventRegistration>((EventRegistration e) => e.EVENT_TYPE == NGE_EVENT_TYPE.ANTENNA_EVENT);
                    if (antennaEvent != null)
                        antennaEvent.IsRegistred = false;
                    break;
                }
                case RFID_EVENT_TYPE.ACCESS_START_EVENT:
                {
                    EventRegistration accessStart =  eventRegistrationStatus.FirstOrDefault<EventRegistration>((EventRegistration e) => e.EVENT_TYPE == NGE_EVENT_TYPE.ACCESS_START_EVENT);
                    if (accessStart != null)
                        accessStart.IsRegistred = false;
                    break;
                }
                case RFID_EVENT_TYPE.ACCESS_STOP_EVENT:
                {
                    EventRegistration accessStop =  eventRegistrationStatus.FirstOrDefault<EventRegistration>((EventRegistration e) => e.EVENT_TYPE == NGE_EVENT_TYPE.ACCESS_STOP_EVENT);
                    if (accessStop != null)
                        accessStop.IsRegistred = false;
                    break;
                }
                case RFID_EVENT_TYPE.BUFFER_FULL_WARNING_EVENT:
                {
                    EventRegistration bufferStatus = eventRegistrationStatus.FirstOrDefault<EventRegistration>((EventRegistration e) => e.EVENT_TYPE == NGE_EVENT_TYPE.BUFFER_FULL_WARNING_EVENT);
                    if (bufferStatus != null)
                    {
                        if (bufferStatus.IsRegistred == true)
                        {
                            bufferStatus.IsRegistred = false;
                        }
                    }
                    break;
                }
                case RFID_EVENT_TYPE.BUFFER_FULL_EVENT:
                {
                    EventRegistration bufferFullEvent = eventRegistrationStatus.FirstOrDefault<EventRegistration>((EventRegistration e) => e.EVENT_TYPE == NGE_EVENT_TYPE.BUFFER_FULL_EVENT);
                    if (bufferFullEvent != null)
                    {
                        if (bufferFullEvent.IsRegistred == true)
                        {
                            bufferFullEvent.IsRegistred = false;
                        }
                    }
                    break;
                }
                case RFID_EVENT_TYPE.TEMPERATURE_ALARM_EVENT:
                {
                    EventRegistration TemperatureAlarmStatus =eventRegistrationStatus.FirstOrDefault<EventRegistration>((EventRegistration e) => e.EVENT_TYPE == NGE_EVENT_TYPE.TEMPERATURE_ALARM_EVENT);
                    if (TemperatureAlarmStatus != null)
                    {
                        if (TemperatureAlarmStatus.IsRegistred == true)
                        {
                            TemperatureAlarmStatus.IsRegistred = false;
                        }
                    }
                    break;
                }
                // Clearing this flag does not stop RFID_GetNGEEvent from returning disconnection
                // events, since it returns them before any registration check.
                case RFID_EVENT_TYPE.DISCONNECTION_EVENT:
                {
                    EventRegistration DisConnectionEvent = eventRegistrationStatus.FirstOrDefault<EventRegistration>((EventRegistration e) => e.EVENT_TYPE == NGE_EVENT_TYPE.DISCONNECTION_EVENT);
                    if (DisConnectionEvent != null)
                    {
                        if (DisConnectionEvent.IsRegistred == true)
                        {
                            DisConnectionEvent.IsRegistred = false;
                        }
                    }
                    break;
                }
            }

            return rfidResults;
        }
#endregion


    }
}

/*
 * Starts inventory runs on the reader and records which event notifications are wanted.
 * PerformInventory checks connection and access state, clears olio, access-criteria and (usually)
 * select settings, then validates and stores triggers. It goes on to configure post filtering and
 * per-antenna select, query and antenna settings, enable report packet types, and apply report and
 * stop triggers before Start applies the start trigger and calls NGE_start.
 * RFID_PerformNXPBrandCheck wraps PerformInventory with a brand-ID select parameter, and the two
 * share rfidGlobalData.IsBrandIDCheckEnable, which RFID_StopNXPBrandCheck clears after stopping
 * inventory. Reader exceptions of type OperationFailureException are mapped through ErrorHelper;
 * other exceptions become fixed result codes or are swallowed.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Zebra.NGE.API;

namespace rfid.api.NGEAPIAdapter
{
    internal partial class NGEAdapter
    {
        /// <summary>
        /// Marks an event type as registered in eventRegistrationStatus, mapping each
        /// RFID_EVENT_TYPE case to the NGE_EVENT_TYPE of the same name. Nothing is sent to the
        /// reader here; the list is only updated. Calling it twice for the same type is harmless,
        /// because the second call finds the existing entry and sets its flag to true again.
        /// </summary>
        public RFIDResults RegisterEventNotification(RFID_EVENT_TYPE m_eEventType)
        {
            RFIDResults result = RFIDResults.RFID_API_SUCCESS;

            switch (m_eEventType)
            {
                case RFID_EVENT_TYPE.TAG_READ_EVENT:

                    // FirstOrDefault updates only the first entry with a matching type, so any
                    // later duplicates in the list keep their previous flag.
                    EventRegistration tagRegistration = eventRegistrationStatus.FirstOrDefault(e => e.EVENT_TYPE == NGE_EVENT_TYPE.TAG_READ_EVENT);
                    if (tagRegistration != null)
                    {
                        tagRegistration.IsRegistred = true;
                    }
                    else
                    {
                        // Tag-read and the six cases after it create a new registered entry when
                        // none exists yet.
                        eventRegistrationStatus.Add(new EventRegistration()
                        {
                            EVENT_TYPE = NGE_EVENT_TYPE.TAG_READ_EVENT,
                            IsRegistred = true
                        });
                    }
                    break;
                case RFID_EVENT_TYPE.INVENTORY_START_EVENT:

                    EventRegistration invStartRegistration = eventRegistrationStatus.FirstOrDefault(e => e.EVENT_TYPE == NGE_EVENT_TYPE.INVENTORY_START_EVENT);
                    if (invStartRegistration != null)
                    {
                        invStartRegistration.IsRegistred = true;
                    }
                    else
                    {
                        eventRegistrationStatus.Add(new EventRegistration()
                        {
                            EVENT_TYPE = NGE_EVENT_TYPE.INVENTORY_START_EVENT,
                            IsRegistred = true
                        });
                    }

                    break;
                case RFID_EVENT_TYPE.INVENTORY_STOP_EVENT:

                    EventRegistration invStopRegistration = eventRegistrationStatus.FirstOrDefault(e => e.EVENT_TYPE == NGE_EVENT_TYPE.INVENTORY_STOP_EVENT);
                    if (invStopRegistration != null)
                    {
                        invStopRegistration.IsRegistred = true;
                    }
                    else
                    {
                        eventRegistrationStatus.Add(new EventRegistration()
                        {
                            EVENT_TYPE = NGE_EVENT_TYPE.INVENTORY_STOP_EVENT,
                            IsRegistred = true
                        });
                    }
                    break;

                case RFID_EVENT_TYPE.GPI_EVENT:

                    EventRegistration GPIRegistration = eventRegistrationStatus.FirstOrDefault(e => e.EVENT_TYPE == NGE_EVENT_TYPE.GPI_EVENT);
                    if (GPIRegistration != null)
                    {
                        GPIRegistration.IsRegistred = true;
                    }
                    else
                    {
                        eventRegistrationStatus.Add(new EventRegistration()
                        {
                            EVENT_TYPE = NGE_EVENT_TYPE.GPI_EVENT,
                            IsRegistred = true
                        });
                    }
                    break;

                case RFID_EVENT_TYPE.ANTENNA_EVENT:


                    EventRegistration AntennaRegistration = eventRegistrationStatus.FirstOrDefault(e => e.EVENT_TYPE == NGE_EVENT_TYPE.ANTENNA_EVENT);
                    if (AntennaRegistration != null)
                    {
                        AntennaRegistration.IsRegistred = true;
                    }
                    else
                    {
                        eventRegistrationStatus.Add(new EventRegistration()
                        {
                            EVENT_TYPE = NGE_EVENT_TYPE.ANTENNA_EVENT,
                            IsRegistred = true
                        });
                    }
                    break;

                case RFID_EVENT_TYPE.ACCESS_START_EVENT:

                    EventRegistration accessStartRegistration = eventRegistrationStatus.FirstOrDefault(e => e.EVENT_TYPE == NGE_EVENT_TYPE.ACCESS_START_EVENT);
                    if (accessStartRegistration != null)
                    {
                        accessStartRegistration.IsRegistred = true;
                    }
                    else
                    {
                        eventRegistrationStatus.Add(new EventRegistration()
                        {
                            EVENT_TYPE = NGE_EVENT_TYPE.ACCESS_START_EVENT,
                            IsRegistred = true
                        });
                    }
                    break;

                case RFID_EVENT_TYPE.ACCESS_STOP_EVENT:

                    EventRegistration accessStopRegistration = eventRegistrationStatus.FirstOrDefault(e => e.EVENT_TYPE == NGE_EVENT_TYPE.ACCESS_STOP_EVENT);
                    if (accessStopRegistration != null)
                    {
                        accessStopRegistration.IsRegistred = true;
                    }
                    else
                    {
                        eventRegistrationStatus.Add(new EventRegistration()
                        {
                            EVENT_TYPE = NGE_EVENT_TYPE.ACCESS_STOP_EVENT,
                            IsRegistred = true
                        });
                    }
                    break;
                case RFID_EVENT_TYPE.BUFFER_FULL_WARNING_EVENT:

                    // The four cases from here on only flip an entry that is already in the list;
                    // if no entry exists, the call changes nothing and still reports success.
                    EventRegistration bufferFullWarnigRegistration = eventRegistrationStatus.FirstOrDefault(e => e.EVENT_TYPE == NGE_EVENT_TYPE.BUFFER_FULL_WARNING_EVENT);
                    if (bufferFullWarnigRegistration != null)
                    {
                        bufferFullWarnigRegistration.IsRegistred = true;
                    }

                    break;

                case RFID_EVENT_TYPE.BUFFER_FULL_EVENT:

                    EventRegistration bufferFullRegistration = eventRegistrationStatus.FirstOrDefault(e => e.EVENT_TYPE == NGE_EVENT_TYPE.BUFFER_FULL_EVENT);
                    if (bufferFullRegistration != null)
                    {
                        bufferFullRegistration.IsRegistred = true;
                    }
                    break;
                case RFID_EVENT_TYPE.TEMPERATURE_ALARM_EVENT:

                    EventRegistration tempAlarmRegistration = eventRegistrationStatus.FirstOrDefault(e => e.EVENT_TYPE == NGE_EVENT_TYPE.TEMPERATURE_ALARM_EVENT);
                    if (tempAlarmRegistration != null)
                    {
                        tempAlarmRegistration.IsRegistred = true;
                    }
                    break;

                case RFID_EVENT_TYPE.DISCONNECTION_EVENT:

                    EventRegistration DisconnectionRegistration = eventRegistrationStatus.FirstOrDefault(e => e.EVENT_TYPE == NGE_EVENT_TYPE.DISCONNECTION_EVENT);
                    if (DisconnectionRegistration != null)
                    {
                        DisconnectionRegistration.IsRegistred = true;
                    }
                    break;
                // Event types with no case here are ignored without error.
                default:
                    break;
            }
            // The result is never changed from success, so callers cannot detect an unknown or
            // unlisted event type from the return value.
            return result;
        }

        /// <summary>
        /// Runs an inventory restricted to tags of one NXP brand ID. It resets select parameters,
        /// writes the brand-ID select parameter, and then starts inventory through PerformInventory
        /// with the brand flag set.
        /// </summary>
        public RFIDResults RFID_PerformNXPBrandCheck(PostFilter postFilter, AntennaInfo antennaInfo, TriggerInfo triggerInfo, ushort brandID)
        {
            RFIDResults result = RFIDResults.RFID_API_SUCCESS;
            try
            {
                // The flag is set before PerformInventory runs because PerformInventory reads it
                // to skip select-filter setup and to add 0x40000 to the custom flags. It is
                // cleared here on an exception or a non-success result.
                rfidGlobalData.IsBrandIDCheckEnable = true;
                // Select index 0 is cleared here because PerformInventory skips its own
                // DisableSelectParams call while the brand flag is set.
                DisableSelectParams();
                // Inventory is started only if the brand-ID parameter was written successfully.
                result = ConfigBrandIDSelectFilters(brandID);
                if (result == RFIDResults.RFID_API_SUCCESS)
                {
                     result = PerformInventory(postFilter, triggerInfo, antennaInfo, brandID);
                }
                // Clearing the flag on any failure keeps a later ordinary PerformInventory call
                // from inheriting the brand-check select flags and the 0x40000 custom flag.
                if (result != RFIDResults.RFID_API_SUCCESS)
                {
                    rfidGlobalData.IsBrandIDCheckEnable = false;
                }
            }
            catch (System.Exception Ex)
            {
                rfidGlobalData.IsBrandIDCheckEnable = false;
                logger.Error("RFID_PerformNXPBrandCheck Failed to start inventory : " + Ex.Message);
                // Every exception collapses to RFID_API_PARAM_ERROR. This includes the exception
                // PerformInventory throws when the reader is not connected, so that case is not
                // reported as a connection error.
                result = RFIDResults.RFID_API_PARAM_ERROR;
            }

            return result;
        }

        /// <summary>
        /// Writes a SelectNxpBrandIds parameter carrying the given brand ID to the reader. It
        /// returns success, the ErrorHelper mapping of a reader failure, or RFID_API_PARAM_ERROR
        /// for any other exception.
        /// </summary>
        private RFIDResults ConfigBrandIDSelectFilters(ushort brandID)
        {
            RFIDResults result = RFIDResults.RFID_API_SUCCESS;
            System.Collections.BitArray epcBitArray = new System.Collections.BitArray(TRUCATE_TAG_EPCSTARTBIT);

            try
            {
                SelectNxpBrandIds brandIDSelectParam = new SelectNxpBrandIds();
                brandIDSelectParam.Enable = 3;
                brandIDSelectParam.BrandID = brandID;

                nGEApi.Commands.NGE_setParam(0x101, brandIDSelectParam);
            }
            catch (OperationFailureException opEx)
            {
                result = ErrorHelper(opEx.Result);
                logger.Error("Faild to set BrandID Filter : " + opEx.Result.ToString("f"));
            }
            catch (System.Exception Ex)
            {
                result = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("Faild to set BrandID Filter.: " + Ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Ends a brand-check run. The order is: stop inventory, clear select index 0, then drop
        /// the brand flag so the next PerformInventory uses normal select filters again.
        /// </summary>
        public RFIDResults RFID_StopNXPBrandCheck()
        {
            int result = 0;
            RFID_StopInventory();
            DisableSelectParams();
            rfidGlobalData.IsBrandIDCheckEnable = false;
            // The returned value is always the zero value cast to RFIDResults; the outcomes of the
            // stop and disable calls are not inspected.
            return (RFIDResults)result;
        }

        /// <summary>
        /// Configures and starts an inventory run. The order of steps is required: reader state is
        /// cleared, triggers are validated, the post filter sets the access bitmask that every
        /// antenna config receives, antenna configs are written, packet types are enabled, and then
        /// report, stop and start triggers follow. Each trigger step runs only if the previous one
        /// succeeded. brandID is accepted but not read in this method.
        /// </summary>
        public RFIDResults PerformInventory(PostFilter postFilterInfo, TriggerInfo triggerInfo, AntennaInfo antennaInfo, ushort brandID =0)
        {

            // A lost connection is reported by throwing, not by a result code, so callers must
            // catch it.
            if (this.RfidConnectionState != RfidConnectionState.CONNECTED)
            {
                throw new Exception("Connection lost due to device disconnection!");
            }
            ulong accessOpBitmask = 0;
            // These per-run flags are reset on every call, before any early return, so a run
            // refused for an access operation still clears them.
            this.nGEApi.IsGpiStart = false;
            this.setTargetFromFilter = false;

            RFIDResults result = RFIDResults.RFID_API_SUCCESS;

            // An access operation in progress blocks inventory before any reader parameter is
            // touched.
            if (nGEApi.IsAccessOperation)
            {
                logger.Error("Access Operation in Progress.");
                return RFIDResults.RFID_ACCESS_IN_PROGRESS;
            }

           

            DisableOlios();
            disableAccessCritHandler();
            // While a brand check is active, select index 0 is left alone so the brand-ID setup
            // written just before this call is not undone.
            if (!rfidGlobalData.IsBrandIDCheckEnable)
            {
                DisableSelectParams();
            }

            // filterIndex starts at 1 and is passed by ref to ConfigSelectFilters for every
            // antenna, so filter numbering continues across antennas instead of restarting for
            // each one.
            uint filterIndex = 1;

            // Valid triggers are stored in rfidGlobalData and used by the steps below. With null
            // triggerInfo, the triggers stored by an earlier call are used instead. An invalid
            // trigger leaves result non-success, which skips all antenna and trigger setup.
            if (triggerInfo != null)
            {
                result = this.ValidateTriggers(triggerInfo);
                if (result == RFIDResults.RFID_API_SUCCESS)
                {
                    rfidGlobalData.TriggerInfo = triggerInfo;
                }      
            }
           
            // The post filter is configured even if trigger validation failed. Its returned
            // bitmask is passed to each antenna config so access operations can be tied to the
            // filter.
            if (postFilterInfo != null)
            {
                nGEApi.IsPostFilterEnabled = true;
                accessOpBitmask = ConfigurePostFilter(postFilterInfo);
                nGEApi.AccessOperationType = 1;
                
            }
            else
            {
                nGEApi.IsPostFilterEnabled = false;
                nGEApi.AccessOperationType = 0;
            }

            if (result == RFIDResults.RFID_API_SUCCESS)
            {
                if (antennaInfo != null)
                {
                    // Only the listed antennas are configured, and the list length is passed on to
                    // UpdateAntennaConfig.
                    foreach (UInt16 m_usAntennaID in antennaInfo.AntennaID)
                    {
                        Antennas.SingulationControl antennaSingulationControl = new Antennas.SingulationControl();

                        UInt16 inventoryConfigIndex = 0;


                        // Each antenna starts from a fresh SingulationControl that
                        // GetSingulationControl fills from the stored per-antenna settings.
                        this.rfidGlobalData.GetSingulationControl(m_usAntennaID, ref antennaSingulationControl);

                        uint selectfilterFlags = 0;
                        if (!rfidGlobalData.IsBrandIDCheckEnable)
                        {
                            selectfilterFlags = this.ConfigSelectFilters(m_usAntennaID, ref filterIndex, ref antennaSingulationControl);

                        }
                        else
                        {
                            // In brand-check mode, regular select filters are not built and a
                            // fixed select flag value of 1 is used for every antenna.
                            selectfilterFlags = 1;
                        }
                        inventoryConfigIndex = this.UpdateConfigQueryParams(m_usAntennaID, antennaSingulationControl);
                        this.UpdateAntennaConfig(m_usAntennaID, inventoryConfigIndex, antennaSingulationControl.Action.InventoryState, selectfilterFlags, accessOpBitmask, antennaInfo.AntennaID.Length);
                    }
                }
                else
                {
                    // With no antenna list, every antenna from 1 to NumAntennaSupported is
                    // configured in turn; for example, with 4 supported antennas the IDs are 1, 2,
                    // 3 and 4.
                    for (ushort m_usAntennaID = 1; m_usAntennaID <= this.rfidGlobalData.ReaderCapabilities.NumAntennaSupported; m_usAntennaID++)
                    {
                        Antennas.SingulationControl antennaSingulationControl = new Antennas.SingulationControl();
                        UInt16 inventoryConfigIndex = 0;

                        this.rfidGlobalData.GetSingulationControl(m_usAntennaID, ref antennaSingulationControl);

                        uint selectfilterFlags = 0;
                        if (!rfidGlobalData.IsBrandIDCheckEnable)
                        {
                            selectfilterFlags = this.ConfigSelectFilters(m_usAntennaID, ref filterIndex, ref antennaSingulationControl);
                        }
                        else
                        {
                            selectfilterFlags = 1;
                        }
                        inventoryConfigIndex = this.UpdateConfigQueryParams(m_usAntennaID, antennaSingulationControl);
                        // Zero is passed as the antenna count in this path, unlike the
                        // explicit-list path.
                        this.UpdateAntennaConfig(m_usAntennaID, inventoryConfigIndex, antennaSingulationControl.Action.InventoryState, selectfilterFlags, accessOpBitmask, 0);

                    }
                }

                try
                {
                    this.nGEApi.Params.PacketTypeEnable.Set((byte)1, (ushort)5);
                    // Brand check adds bit 0x40000 to the base flags, giving 0xA671 | 0x40000 =
                    // 0x4A671.
                    UInt32 customFlags = 0xA671;

                    if (rfidGlobalData.IsBrandIDCheckEnable)
                    {
                        customFlags |= 0x40000;
                    }

                    this.nGEApi.Commands.NGE_setParam((UInt16)9, customFlags);
                }
                catch (OperationFailureException opEx)
                {
                    result = ErrorHelper(opEx.Result);
                    logger.Error("Faild to set custom tag filed: " + opEx.Result.ToString("f"));
                }
                catch (System.Exception Ex)
                {
                    this.nGEApi.Params.PacketTypeEnable.Set((byte)1, (ushort)8);
                    logger.Error("Faild to set custom tag filed: " + Ex.Message);
                }


                // This packet type is enabled only when a post filter was configured above.
                if (nGEApi.IsPostFilterEnabled)
                {
                    this.nGEApi.Params.PacketTypeEnable.Set((byte)1, (ushort)780);
                }

                this.nGEApi.Params.PacketTypeEnable.Set((byte)1, (ushort)657);
                
                this.nGEApi.Params.PacketTypeEnable.Set((byte)1, (ushort)776);
                this.nGEApi.Params.PacketTypeEnable.Set((byte)1, (ushort)913);
                this.nGEApi.Params.PacketTypeEnable.Set((byte)1, (ushort)902);
                this.nGEApi.Params.PacketTypeEnable.Set((byte)1, (ushort)901);
                this.nGEApi.Params.PacketTypeEnable.Set((byte)1, (ushort)903);


                // Triggers are read from rfidGlobalData, not from the triggerInfo argument, which
                // covers both the freshly validated case and the null case.
                result = this.UpdateReportTrigger(rfidGlobalData.TriggerInfo.ReportTriggers);

                if (result == RFIDResults.RFID_API_SUCCESS)
                {
                    result = this.UpdateRadioStopTrigger(rfidGlobalData.TriggerInfo.StopTrigger);

                    if (result == RFIDResults.RFID_API_SUCCESS)
                    {
                        // The inventory flag is raised before Start is called, then set to the
                        // final state from Start's result.
                        this.nGEApi.IsInventoryOperation = true;
                        result = this.Start(rfidGlobalData.TriggerInfo);
                        if (result == RFIDResults.RFID_API_SUCCESS)
                        {
                            nGEApi.IsInventoryOperation = true;
                        }
                        else
                        {
                            nGEApi.IsInventoryOperation = false;
                        }
                    }
                    else
                    {
                        logger.Error("Faild to set stop trigger: " + result.ToString("f"));
                    }
                }
                else
                {
                    logger.Error("Faild to set periodic report trigger: " + result.ToString("f"));
                }
            }
            return result;
        }

        /// <summary>
        /// Applies the start trigger and the RSSI report filter, then issues NGE_start. The reply
        /// queue is purged first so data from an earlier run is not mixed into this one. If the
        /// start trigger fails, nothing else is sent.
        /// </summary>
        private RFIDResults Start(TriggerInfo triggerInfo)
        {
            RFIDResults result = RFIDResults.RFID_API_SUCCESS;
            logger.Info("Start Call: STarted");
            PurgeQueue();

            result = this.UpdateRadioStartTrigger(triggerInfo.StartTrigger);
            if (result == RFIDResults.RFID_API_SUCCESS)
            {
                // A pending RSSI filter is applied once. Its pending state is cleared on success
                // and on both failure paths, so it never carries over into the next start.
                if (IsRSSIFilterApplied && rfidGlobalData.reportFilterRssi != null)
                {
                    try
                    {
                        this.nGEApi.Commands.NGE_setParam((UInt16)0x10FD, rfidGlobalData.reportFilterRssi);
                        IsRSSIFilterApplied = false;
                        rfidGlobalData.reportFilterRssi = null;
                    }
                    catch (OperationFailureException opEx)
                    {
                        IsRSSIFilterApplied = false;
                        rfidGlobalData.reportFilterRssi = null;
                        result = this.ErrorHelper(opEx.Result);
                        logger.Error("Faild to set Rssi Filter: " + opEx.Result.ToString("f"));
                    }
                    catch (System.Exception Ex)
                    {
                        IsRSSIFilterApplied = false;
                        rfidGlobalData.reportFilterRssi = null;

                        result = RFIDResults.RFID_API_PARAM_ERROR;
                        logger.Error("Faild to set Rssi Filter: " + Ex.Message);
                    }
                    
                }
                else
                {
                    // Without a pending filter, a disabled RSSI filter is written so one from an
                    // earlier run does not stay active; failures here are ignored.
                    try
                    {
                        ReportFilterRssi ReportFilterRssi = new ReportFilterRssi();
                        ReportFilterRssi.Enable = 0;
                        ReportFilterRssi.RSSI_thresholdA = 0;
                        ReportFilterRssi.RSSI_thresholdB = 0;
                        this.nGEApi.Commands.NGE_setParam((UInt16)0x10FD, ReportFilterRssi);
                    }
                    catch
                    {
                    }
                }

                if (result == RFIDResults.RFID_API_SUCCESS)
                {
                    try
                    {
                        // When either stored trigger is not immediate, this waits while the
                        // commands object reports a temperature call in progress, leaving early
                        // once IsTimerExpired returns true. With both triggers immediate,
                        // NGE_start is issued without waiting.
                        if (this.rfidGlobalData.TriggerInfo.StartTrigger.Type != START_TRIGGER_TYPE.START_TRIGGER_TYPE_IMMEDIATE || this.rfidGlobalData.TriggerInfo.StopTrigger.Type != STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_IMMEDIATE)
                        {
                            while (this.nGEApi.Commands.isTemperatureCall == true)
                            {
                                if (IsTimerExpired(DateTime.Now, 1000))
                                {
                                    break;
                                }
                            }
                        }

                        this.nGEApi.Commands.NGE_start();
                        
                        result = RFIDResults.RFID_API_SUCCESS;
                    }
                    catch (OperationFailureException opEx)
                    {
                        result = this.ErrorHelper(opEx.Result);
                        logger.Error("Faild to start: " + opEx.Result.ToString("f"));
                    }
                    catch (System.Exception Ex)
                    {
                        result = RFIDResults.RFID_API_PARAM_ERROR;
                        logger.Error("Faild to start: " + Ex.Message);
                    }
                    
                }
            }
            else
            {
                logger.Error("Faild to set start trigger: " + result.ToString("f"));
            }

            return result;
        }

        /// <summary>
        /// Checks the trigger settings before anything is stored and returns the first failure
        /// found. Tag report counts above 1, handheld start triggers and periodic start triggers
        /// are rejected for READER_TYPE.RE. GPI start and stop ports must be in the range 1 to
        /// NumGPIPorts.
        /// </summary>
        private RFIDResults ValidateTriggers(TriggerInfo triggerInfo)
        {
            RFIDResults result = RFIDResults.RFID_API_SUCCESS;

            // For example, a TagReportTrigger of 2 on a reader of type RE returns
            // RFID_READER_FUNCTION_UNSUPPORTED; a value of 1 passes this check.
            if (triggerInfo.TagReportTrigger > 1 && this.readerType == READER_TYPE.RE)
            {
                logger.Error("Pixie supports n = 1 report only." +result.ToString("f"));
                return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
            }

            if (triggerInfo.StartTrigger.Type == START_TRIGGER_TYPE.START_TRIGGER_TYPE_HANDHELD || triggerInfo.StartTrigger.Type == START_TRIGGER_TYPE.START_TRIGGER_TYPE_PERIODIC)
            {
                if (this.readerType == READER_TYPE.RE)
                {
                    logger.Error("Pixie does not support Handheld and periodic start triggers." + result.ToString("f"));
                    return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
                }
            }

            if (triggerInfo.StartTrigger.Type == START_TRIGGER_TYPE.START_TRIGGER_TYPE_GPI)
            {
                Int32 GPIPortNumber = triggerInfo.StartTrigger.GPI.PortNumber;

                // The range is 1-based. With NumGPIPorts of 2, ports 1 and 2 pass, while ports 0
                // and 3 return RFID_API_PARAM_OUT_OF_RANGE.
                if (GPIPortNumber <= 0 || GPIPortNumber > this.rfidGlobalData.ReaderCapabilities.NumGPIPorts)
                {
                    logger.Error("Start Trigger GPI port: " + GPIPortNumber.ToString() + " is out of range [1-" + this.rfidGlobalData.ReaderCapabilities.NumGPIPorts.ToString() + "]");
                    return RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                }
            }

            // The stop trigger GPI port is checked only for the GPI-with-timeout stop type; other
            // stop types ignore the GPI settings.
            if (triggerInfo.StopTrigger.Type == STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_GPI_WITH_TIMEOUT)
            {
                Int32 GPIPortNumber = triggerInfo.StopTrigger.GPI.PortNumber;

                if (GPIPortNumber <= 0 || GPIPortNumber > this.rfidGlobalData.ReaderCapabilities.NumGPIPorts)
                {
                    logger.Error("Stop Trigger GPI port: " + GPIPortNumber.ToString() + " is out of range [1-" + this.rfidGlobalData.ReaderCapabilities.NumGPIPorts.ToString() + "]");
                    return RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                }
            }

            return result;
        }

        /// <summary>
        /// Writes an all-zero, disabled Olio parameter so no olio from an earlier run stays active.
        /// Every exception is swallowed, and the return value is always 0.
        /// </summary>
        private int DisableOlios()
        {
            Olio Olio = new Olio();
            Olio.enabled = 0;
            Olio.virtTxAnt = 0;
            Olio.virtRxAnt = 0;
            Olio.stopCondType = 0;
            Olio.stopCondValue = 0;
            Olio.txPwr = 0;
            Olio.selectOpsBitMask = 0;
            Olio.invParamIdx = 0;
            Olio.accessOpsBitMask = 0;
            Olio.LPIdx = 0;
            try
            {
                this.nGEApi.Commands.NGE_setParam((UInt16)0x400, Olio);
            }
            catch (InvalidUsageException)
            {
            }
            catch
            {
            }
            return 0;
        }

        /// <summary>
        /// Writes a disabled, all-zero select operation at index 0. Errors are swallowed, and the
        /// method always returns 0.
        /// </summary>
        private int DisableSelectParams()
        {
            try
            {
                SelectOPs selectDefaultParam = new SelectOPs();
                selectDefaultParam.Enable = (byte)0;
                selectDefaultParam.Target = 0x00;
                selectDefaultParam.Action = 0;
                selectDefaultParam.Membank = (byte)0;
                selectDefaultParam.Pointer = 0;
                selectDefaultParam.Length = 0;
                selectDefaultParam.Truncate = (byte)0;
                this.nGEApi.Params.SelectOPs.Set((ushort)0, selectDefaultParam);
            }
            catch
            {
            }
            return 0;
        }

        /// <summary>
        /// Writes a disabled, all-zero access operations parameter. Failures are ignored, and the
        /// method always returns 0.
        /// </summary>
        private int DisableAccessParams()
        {
            AccessOperations accessOperationsParam = new AccessOperations();
            accessOperationsParam.Enabled = (byte)0;
            accessOperationsParam.AccessOpType = (byte)0;
            accessOperationsParam.AccessCriteriaIdx = (byte)0;
            accessOperationsParam.AccessStopCount = (UInt16)0;
            try
            {
                this.nGEApi.Commands.NGE_setParam((UInt16)0x300, accessOperationsParam);
            }
            catch 
            {

            }
            return 0;
        }

        /// <summary>
        /// Writes a disabled inventory operation at index 0 with protocol 0. Exceptions are
        /// swallowed, and the method always returns 0.
        /// </summary>
        private int DisableInvHandler()
        {
            InventoryOperation invDefaultParams = new InventoryOperation();
            invDefaultParams.enable = 0;
            invDefaultParams.protocol = 0;
            try
            {
                nGEApi.Params.InventoryOperation.Set(0, invDefaultParams);

            }
            catch { }
            return 0;
        }

        /// <summary>
        /// Writes a disabled access criteria parameter with both filters zeroed, so access criteria
        /// from an earlier run do not apply. Any exception is swallowed, and the method always
        /// returns 0.
        /// </summary>
        private int disableAccessCritHandler()
        {

            try
            {
                AccessCriteria accessCriteriaParam3 = new AccessCriteria();
                // Filter 1 
                accessCriteriaParam3.Filter1 = new CriteriaFilter();
                accessCriteriaParam3.Enabled = 0x0;
                accessCriteriaParam3.Filter1.Membank = 0x0;
                accessCriteriaParam3.Filter1.WordPointer = 0x0;
                accessCriteriaParam3.Filter1.WordCount = 0x0;
                // Each filter gets one zero word in Mask and in BitPattern rather than empty
                // lists.
                accessCriteriaParam3.Filter1.Mask.Add(0x0);
                accessCriteriaParam3.Filter1.BitPattern.Add(0x0);
                accessCriteriaParam3.Filter1.Match_NonMatch = 0x0;
                accessCriteriaParam3.Filter2 = new CriteriaFilter();
                accessCriteriaParam3.Filter2.Membank = 0x0;
                accessCriteriaParam3.Filter2.WordPointer = 0x0;
                accessCriteriaParam3.Filter2.WordCount = 0x0;
                accessCriteriaParam3.Filter2.Mask.Add(0x0);
                accessCriteriaParam3.Filter2.BitPattern.Add(0x0);
                accessCriteriaParam3.Filter2.Match_NonMatch = 0x0;
                this.nGEApi.Commands.NGE_setParam((UInt16)0x380, accessCriteriaParam3);
            }
            catch { }
            return 0;
        }

        /// <summary>
        /// Converts the stop trigger into a PerRadioStop parameter and writes it even when the
        /// switch has set an error result. A write failure then replaces that error with the
        /// ErrorHelper result.
        /// </summary>
        private RFIDResults UpdateRadioStopTrigger(StopTrigger stopTriggerInfo)
        {
            RFIDResults result = RFIDResults.RFID_API_SUCCESS;
            PerRadioStop stopDefaultParams = new PerRadioStop();
            // Eight bits are copied into one byte for the GPIO bit mask; bit 0 is the least
            // significant bit of that byte.
            System.Collections.BitArray bitArray = new System.Collections.BitArray(8);
            switch (stopTriggerInfo.Type)
            {
                case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_IMMEDIATE:
                    stopDefaultParams.time = 0;
                    stopDefaultParams.olioLoops = 0;
                    stopDefaultParams.tagCount = 0;
                    stopDefaultParams.gpioBitMask = 0;
                    stopDefaultParams.gpio1HoldTime = 0;
                    stopDefaultParams.gpio2HoldTime = 0;
                    break;
                case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_DURATION:
                    // A duration of 0 is raised to 1, so 0 becomes 1 and 500 stays 500.
                    stopDefaultParams.time = stopTriggerInfo.Duration == 0 ? (uint)1 : stopTriggerInfo.Duration;
                    stopDefaultParams.olioLoops = 0;
                    stopDefaultParams.tagCount = 0;
                    stopDefaultParams.gpioBitMask = 0;
                    stopDefaultParams.gpio1HoldTime = 0;
                    stopDefaultParams.gpio2HoldTime = 0;
                    break;
                case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_TAG_OBSERVATION_WITH_TIMEOUT:
                    // Tag observation maps N to tagCount and its timeout to time, while
                    // attempt-count mode below maps N to olioLoops instead.
                    stopDefaultParams.time = stopTriggerInfo.TagObservation.Timeout;
                    stopDefaultParams.olioLoops = 0;
                    stopDefaultParams.tagCount = stopTriggerInfo.TagObservation.N;
                    stopDefaultParams.gpioBitMask = 0;
                    stopDefaultParams.gpio1HoldTime = 0;
                    stopDefaultParams.gpio2HoldTime = 0;
                    break;
                case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT:
                    stopDefaultParams.time = stopTriggerInfo.NumAttempts.Timeout;
                    stopDefaultParams.olioLoops = stopTriggerInfo.NumAttempts.N;
                    stopDefaultParams.tagCount = 0;
                    stopDefaultParams.gpioBitMask = 0;
                    stopDefaultParams.gpio1HoldTime = 0;
                    stopDefaultParams.gpio2HoldTime = 0;
                    break;
                case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_GPI_WITH_TIMEOUT:

                    byte[] bitArrayBytes = new byte[1];

                    // The port must exist in GpiPorts and be enabled. Otherwise the mask stays 0,
                    // the result is RFID_GPIO_PORT_DISABLED, and the parameter is still written.
                    GPI gpiPort = this.rfidGlobalData.GpiPorts.FirstOrDefault(e => e.Index == stopTriggerInfo.GPI.PortNumber);
                    if (gpiPort != null && gpiPort.IsEnabled)
                    {
                        // The upper bit marks the port and the lower bit holds the GPIEvent value.
                        // For port 2 with GPIEvent true, bits 5 and 1 are set, giving 0x22; for
                        // port 1 with GPIEvent false, only bit 4 is set, giving 0x10.
                        bitArray[stopTriggerInfo.GPI.PortNumber + 3] = true;
                        bitArray[stopTriggerInfo.GPI.PortNumber - 1] = stopTriggerInfo.GPI.GPIEvent;
                        bitArray.CopyTo(bitArrayBytes, 0);
                    }
                    else
                    {
                        result = RFIDResults.RFID_GPIO_PORT_DISABLED;
                        logger.Error("GPIO Port " + stopTriggerInfo.GPI.PortNumber.ToString() + " is disabled." + "Error: " + result.ToString("f"));
                    }

                    stopDefaultParams.time = stopTriggerInfo.GPI.Timeout;
                    stopDefaultParams.olioLoops = 0;
                    stopDefaultParams.tagCount = 0;
                    stopDefaultParams.gpioBitMask = bitArrayBytes[0];

                    // Debounce time goes to gpio1HoldTime only for port 1; every other port number
                    // uses gpio2HoldTime.
                    if (stopTriggerInfo.GPI.PortNumber == 1)
                    {
                        stopDefaultParams.gpio1HoldTime = (UInt16)this.rfidGlobalData.DebounceTime;
                        stopDefaultParams.gpio2HoldTime = 0;
                    }
                    else
                    {
                        stopDefaultParams.gpio1HoldTime = 0;
                        stopDefaultParams.gpio2HoldTime = (UInt16)this.rfidGlobalData.DebounceTime;
                    }
                    break;
                case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_HANDHELD_WITH_TIMEOUT:
                    // Handheld stop is refused, but the parameter object is still written with its
                    // default field values.
                    result = RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
                    break;
                default:
                    stopDefaultParams.time = 0;
                    stopDefaultParams.olioLoops = 0;
                    stopDefaultParams.tagCount = 0;
                    stopDefaultParams.gpioBitMask = 0;
                    stopDefaultParams.gpio1HoldTime = 0;
                    stopDefaultParams.gpio2HoldTime = 0;
                    break;
            }

            // Only OperationFailureException is caught here; any other exception propagates to the
            // caller.
            try
            {
                this.nGEApi.Params.PerRadio.Set(stopDefaultParams);
            }
            catch (OperationFailureException opEx)
            {
                result = ErrorHelper(opEx.Result);
                logger.Error("Faild to stop condition." + "Error: " + opEx.Result.ToString("f"));
            }

            return result;
        }

        /// <summary>
        /// Writes the last-report filter from the report trigger period. A period above 0 enables
        /// it with that duration, and any other period disables it. A null trigger sends nothing
        /// and returns success.
        /// </summary>
        private RFIDResults UpdateReportTrigger(ReportTriggers reportTrigger)
        {
            RFIDResults result = RFIDResults.RFID_API_SUCCESS;
            if (reportTrigger != null)
            {
                if (reportTrigger.Period > 0)
                {
                    ReportFilterLastReport reportFilterLastReport = new ReportFilterLastReport();
                    reportFilterLastReport.Duration = reportTrigger.Period;
                    reportFilterLastReport.Enable = 1;
                    reportFilterLastReport.GlobalOrPerOlio = 0x00;
                    try
                    {
                        this.nGEApi.Commands.NGE_setParam((UInt16)0x10FF, reportFilterLastReport);
                    }
                    catch (OperationFailureException opEx)
                    {
                        result = ErrorHelper(opEx.Result);
                        logger.Error("Faild to set report trigger." + opEx.Result.ToString("f"));
                    }
                    catch
                    {
                        // Exceptions other than OperationFailureException are reported as
                        // RFID_API_PARAM_OUT_OF_RANGE.
                        result = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                        logger.Error("Faild to start trigger condition.");
                    }
                }
                else
                {
                    // The disabling write is sent too, so a periodic report from an earlier run is
                    // switched off when the new period is not above 0.
                    ReportFilterLastReport reportFilterLastReport = new ReportFilterLastReport();
                    reportFilterLastReport.Duration = reportTrigger.Period;
                    reportFilterLastReport.Enable = 0;
                    reportFilterLastReport.GlobalOrPerOlio = 0x00;
                    try
                    {
                        this.nGEApi.Commands.NGE_setParam((UInt16)0x10FF, reportFilterLastReport);
                    }
                   catch (OperationFailureException opEx)
                    {
                        result = ErrorHelper(opEx.Result);
                        logger.Error("Faild to set report trigger." + opEx.Result.ToString("f"));
                    }
                    catch
                    {
                        result = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                        logger.Error("Faild to start trigger condition.");
                    }
                }
            }

            return result;
        }
    }
}

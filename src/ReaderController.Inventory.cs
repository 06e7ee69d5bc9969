/*
 * Configures an RFID reader for an inventory run and then starts it. PerformInventory first checks
 * the connection and any running access operation. It then resets the Olio, the access criteria
 * and, unless brand-ID checking is on, select-op slot 0, and validates the triggers and keeps them
 * in globalData.Trigger. For each antenna it writes pre-filter select ops, an inventory operation
 * and an Olio, then enables report packet types and writes the report, stop and start triggers in
 * that order; SetStartTrigger issues the actual start. The fields setTargetFromFilter and
 * isRssiFilterApplied, together with the ngeApi flags, carry state between these helpers during a
 * call.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Threading;
using System.IO.Ports;
using Zebra.NGE.API;
using System.Linq;
using System.Reflection;
using rfid.api;
using PostFilter = rfid.api.PostFilter;

partial class ReaderController
{
    // PerformInventory
    public RFIDResults PerformInventory(PostFilter postFilterInfo, TriggerInfo triggerInfo, AntennaInfo antennaInfo, UInt16 brandID = 0)
    {
        // Check Connection State
        if (this.ConnectionState != RfidConnectionState.CONNECTED)
        {
            // A lost connection throws instead of returning a result code, so callers must catch
            // it. No reader setting has been written at this point.
            throw new Exception("Connection lost due to device disconnection!");
        }
        // Stays 0 unless a post filter is supplied. The same value is then attached to every
        // antenna's Olio in the loops below.
        UInt64 accessOpsBitMask = 0;
        // Cleared here and again in SetStartCondition, which sets it back to true only for an
        // enabled GPI start port.
        this.ngeApi.IsGpiStart = false;
        // This flag lives for one call: ApplyPreFilters sets it and SetInventoryQuery reads it.
        // Clearing it here keeps filters from an earlier call from forcing target 0 with sel all.
        setTargetFromFilter = false;

        RFIDResults api_err = RFIDResults.RFID_API_SUCCESS;

        // The check runs before any reset, so an access operation in progress keeps its reader
        // configuration untouched.
        if (this.ngeApi.IsAccessOperation)
        {
            logger.Error("Access Operation in Progress.");
            return RFIDResults.RFID_ACCESS_IN_PROGRESS;
        }
        // Reset Olio and access criteria settings
        ResetOlio();
        ResetAccessCriteria();

        // Clear SelOp settings
        if (!this.globalData.IsBrandIdCheckEnabled)
        {
            // Only select-op slot 0 is cleared. Pre-filters written below start at slot 1, and
            // with brand-ID checking on, select ops are neither reset nor written.
            ResetSelectOps();
        }

        //Setting all params from API and TriggerInfo
        UInt32 filterIndex = 1;
        // A null triggerInfo keeps whatever globalData.Trigger already holds. An invalid one
        // leaves it unchanged, and its non-success code skips every step inside the check below.
        if (triggerInfo != null)
        {
            api_err = ValidateTriggers(triggerInfo);
            if (api_err == RFIDResults.RFID_API_SUCCESS)
            {
                globalData.Trigger = triggerInfo;
            }
        }
        //if POST filter is there, Set it.
        if (postFilterInfo != null)
        {
            // IsPostFilterEnabled must be set before the antenna loop, because SetInventoryQuery
            // reads it to force target A. The packet-type setup after the loop reads it too.
            this.ngeApi.IsPostFilterEnabled = true;
            accessOpsBitMask = ConfigurePostFilter(postFilterInfo);
            this.ngeApi.AccessOperationType = 1;//Used for POST filtering.
        }
        else
        {
            this.ngeApi.IsPostFilterEnabled = false;
            this.ngeApi.AccessOperationType = 0;
        }

        // A trigger validation failure skips all antenna, packet and trigger programming. The
        // post-filter flags set above are still left in place.
        if (api_err == RFIDResults.RFID_API_SUCCESS)
        {
            if (antennaInfo != null)
            {
                foreach (UInt16 antennaId in antennaInfo.AntennaID)
                {
                    rfid.api.Antennas.SingulationControl singulationInfo = new rfid.api.Antennas.SingulationControl();
                    UInt16 invIdx = 0;
                    // The singulation data is copied into a fresh object. ApplyPreFilters may
                    // overwrite its action fields before SetInventoryQuery reads them, so these
                    // calls must keep this order.
                    this.globalData.GetAntennaSingulation(antennaId, ref singulationInfo);
                    UInt32 selectFilterFlags = 0;
                    if (!this.globalData.IsBrandIdCheckEnabled)
                    {
                        // filterIndex is shared by ref across antennas, so each antenna's filters
                        // take the next free select slots. With two filters on antenna 1 and one
                        // on antenna 2, antenna 1 gets slots 1 and 2 with mask 0x3, and antenna 2
                        // gets slot 3 with mask 0x4.
                        selectFilterFlags = ApplyPreFilters(antennaId, ref filterIndex, ref singulationInfo);
                    }
                    else
                    {
                        // With IsBrandIdCheckEnabled set, pre-filters are skipped and only this nonzero value is
                        // passed on.
                        selectFilterFlags = 1;   // this is a flag
                    }
                    // The returned index is the antenna ID itself, so inventory operation N and
                    // Olio N both belong to antenna N.
                    invIdx = SetInventoryQuery(antennaId, singulationInfo);
                    // The antenna list length is passed as nAnt. SetAntennaOlio overrides the stop
                    // trigger only when exactly one antenna is listed.
                    SetAntennaOlio(antennaId, invIdx, singulationInfo.Action.InventoryState, selectFilterFlags, accessOpsBitMask, antennaInfo.AntennaID.Length);
                }
            }
            else
            {
                // With no antenna list, every antenna from 1 to NumAntennaSupported is programmed.
                // nAnt is 0 here, so each stop trigger comes from that antenna's own
                // configuration.
                for (UInt16 a_ID = 1; a_ID <= this.globalData.Capabilities.NumAntennaSupported; a_ID++)
                {
                    rfid.api.Antennas.SingulationControl singulationInfo = new rfid.api.Antennas.SingulationControl();
                    this.globalData.GetAntennaSingulation(a_ID, ref singulationInfo);
                    UInt32 selectFilterFlags = 0;
                    if (!this.globalData.IsBrandIdCheckEnabled)
                    {
                        selectFilterFlags = ApplyPreFilters(a_ID, ref filterIndex, ref singulationInfo);
                    }
                    else
                    {
                        selectFilterFlags = 1;   // this is a flag
                    }
                    UInt16 invIdx = SetInventoryQuery(a_ID, singulationInfo);
                    SetAntennaOlio(a_ID, invIdx, singulationInfo.Action.InventoryState, selectFilterFlags, accessOpsBitMask, 0);
                }
            }

            try
            {
                // Packet type 0x0005 is enabled before the custom tag-info parameter is written.
                // Every PacketTypeEnable call in this method passes 1 as its first argument.
                this.ngeApi.Params.PacketTypeEnable.Set((byte)1, (ushort)0x0005);

                UInt32 customFlags;
                // The two custom tag-info masks differ only in bit 0x40000, which is set only when
                // brand-ID checking is on.
                if (this.globalData.IsBrandIdCheckEnabled)
                {
                    customFlags = 0x4A671;
                }
                else 
                { 
                    customFlags = 0x0A671;
                }
                {
                    this.ngeApi.Commands.NGE_setParam(Parameters.BIN_PARAM_TAG_INFO_CUSTOM, customFlags);
                }
            }
            catch (Zebra.NGE.API.OperationFailureException e)
            {
                // A reader-side failure is mapped to a result code and logged, but the setup
                // sequence continues.
                api_err = MapConnectionStatus(e.Result);
                logger.Error("Faild to set custom tag filed: " + e.Result.ToString("f"));
            }
            catch (Exception e)
            {
                // Any other exception enables packet type 0x0008 in place of the custom fields and
                // leaves api_err unchanged.
                this.ngeApi.Params.PacketTypeEnable.Set((byte)1, (ushort)0x0008);
                logger.Error("Faild to set custom tag filed: " + e.Message);
            }

            // Enable POST filter
            if (this.ngeApi.IsPostFilterEnabled)
                this.ngeApi.Params.PacketTypeEnable.Set((byte)1, (ushort)0x030C);
            // Enable the tag report fields.
            this.ngeApi.Params.PacketTypeEnable.Set((byte)1, (ushort)0x0291);
            // These report packet types are enabled on every call, whatever the triggers and
            // filters are.
            this.ngeApi.Params.PacketTypeEnable.Set((byte)1, (ushort)0x0308);
            this.ngeApi.Params.PacketTypeEnable.Set((byte)1, (ushort)0x0391);
            this.ngeApi.Params.PacketTypeEnable.Set((byte)1, (ushort)0x0386);
            this.ngeApi.Params.PacketTypeEnable.Set((byte)1, (ushort)0x0385);
            this.ngeApi.Params.PacketTypeEnable.Set((byte)1, (ushort)0x0387);

            //1.Report Triggers
            api_err = SetReportTrigger(globalData.Trigger.ReportTriggers);
            // Each trigger step runs only if the one before it succeeded. The reader is started
            // inside SetStartTrigger, so that call has to come after the report and stop settings.
            if (api_err == RFIDResults.RFID_API_SUCCESS)
            {
                //2.Stop Triggers
                api_err = SetStopCondition(globalData.Trigger.StopTrigger);
                if (api_err == RFIDResults.RFID_API_SUCCESS)
                {
                    //3.Start Trigger
                    this.ngeApi.IsInventoryOperation = true;
                    // IsInventoryOperation is already true while SetStartTrigger runs. It stays
                    // true only if the start succeeds and is cleared otherwise.
                    api_err = SetStartTrigger(globalData.Trigger);//start here
                    if (api_err == RFIDResults.RFID_API_SUCCESS)
                    {
                        this.ngeApi.IsInventoryOperation = true;
                    }
                    else
                    {
                        this.ngeApi.IsInventoryOperation = false;
                    }
                }
                else
                {
                    logger.Error("Faild to set stop trigger: " + api_err.ToString("f"));
                }
            }
            else
            {
                logger.Error("Faild to set periodic report trigger: " + api_err.ToString("f"));
            }
        }
        // Returns the code of the last step attempted. The results of SetAntennaOlio and
        // SetInventoryQuery are only logged or ignored, so they never reach this value.
        return api_err;
    }

    //Start inventory
    private RFIDResults SetStartTrigger(TriggerInfo triggerInfo)
    {
        // Called last by PerformInventory. It purges queued reports, writes the start condition,
        // applies or clears the RSSI report filter, and then issues NGE_start.
        RFIDResults api_err = RFIDResults.RFID_API_SUCCESS;
        logger.Info("Start Call: STarted");

        //1)Purge pending reports.
        PurgeQueue();
        //2)start trigger
        api_err = SetStartCondition(triggerInfo.StartTrigger);
        if (api_err == RFIDResults.RFID_API_SUCCESS)
        {
            // A pending RSSI filter is used once. It is cleared after it is sent and also when
            // sending fails, so the next start without a new filter takes the branch that disables
            // it.
            if (this.isRssiFilterApplied && globalData.RssiReportFilter != null)
            {
                try
                {
                    this.ngeApi.Commands.NGE_setParam(Parameters.BIN_PARAM_REPORT_RSSI_FILTER, globalData.RssiReportFilter);
                    this.isRssiFilterApplied = false;
                    globalData.RssiReportFilter = null;
                }
                catch (Zebra.NGE.API.OperationFailureException e)
                {
                    this.isRssiFilterApplied = false;
                    globalData.RssiReportFilter = null;
                    // A reader failure while setting the RSSI filter is returned, and the reader
                    // is not started.
                    api_err = MapConnectionStatus(e.Result);
                    logger.Error("Faild to set Rssi Filter: " + e.Result.ToString("f"));
                }
                catch (Exception e)
                {
                    this.isRssiFilterApplied = false;
                    globalData.RssiReportFilter = null;
                    // Any non-reader exception here becomes RFID_API_PARAM_ERROR, and NGE_start is
                    // skipped.
                    api_err = RFIDResults.RFID_API_PARAM_ERROR;
                    logger.Error("Faild to set Rssi Filter: " + e.Message);
                }
            }
            else
            {
                try
                {
                    // With no pending filter, a disabled filter with both thresholds at 0 is sent
                    // and any error is ignored. This leaves no filter from an earlier run active
                    // on the reader.
                    ReportFilterRssi rssiInfo = new ReportFilterRssi();
                    rssiInfo.Enable = 0;
                    rssiInfo.RSSI_thresholdA = 0;
                    rssiInfo.RSSI_thresholdB = 0;
                    this.ngeApi.Commands.NGE_setParam(Parameters.BIN_PARAM_REPORT_RSSI_FILTER, rssiInfo);
                }
                catch { }
            }
            //3) Trigger start/stop condition
            if (api_err == RFIDResults.RFID_API_SUCCESS)
            {
                //Unless both triggers are immediate, wait for a pending temperature call.
                try
                {
                    // The stored globalData.Trigger is read here rather than the triggerInfo
                    // parameter; PerformInventory passes that same object.
                    if (globalData.Trigger.StartTrigger.Type != START_TRIGGER_TYPE.START_TRIGGER_TYPE_IMMEDIATE ||
                        globalData.Trigger.StopTrigger.Type != STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_IMMEDIATE)
                    {
                        // Polls isTemperatureCall without sleeping, and leaves when the flag
                        // clears or IsTimedOut returns true.
                        while (this.ngeApi.Commands.isTemperatureCall)
                        {
                            //wait until the temperature call completed.
                            if (IsTimedOut(DateTime.Now, 1000))
                                break;
                        }
                    }
                    // Reached only after the start condition and the RSSI filter step both
                    // succeeded.
                    this.ngeApi.Commands.NGE_start();
                    api_err = RFIDResults.RFID_API_SUCCESS;
                }
                catch (Zebra.NGE.API.OperationFailureException e)
                {
                    api_err = MapConnectionStatus(e.Result);
                    logger.Error("Faild to start: " + e.Result.ToString("f"));
                }
                catch (Exception e)
                {
                    // Non-reader exceptions from the wait or the start are reported as
                    // RFID_API_PARAM_ERROR.
                    api_err = RFIDResults.RFID_API_PARAM_ERROR;
                    logger.Error("Faild to start: " + e.Message);
                }
            }
        }
        else
        {
            // Returns the start-condition error without touching the RSSI filter or starting the
            // reader.
            logger.Error("Faild to set start trigger: " + api_err.ToString("f"));
        }

        return api_err;
    }

    //Checks Trigger Info
    private RFIDResults ValidateTriggers(TriggerInfo triggerInfo)
    {
        // The checks run in order and return on the first failure. RE readers reject report counts
        // above 1 and handheld or periodic starts. A GPI port must lie in 1..NumGPIPorts, so with
        // 2 ports, port 0 or port 3 returns RFID_API_PARAM_OUT_OF_RANGE.
        RFIDResults api_err = RFIDResults.RFID_API_SUCCESS;
        if (triggerInfo.TagReportTrigger > 1)
        {
            if (this.readerType == READER_TYPE.RE)
            {
                logger.Error("Pixie supports n = 1 report only." + api_err.ToString("f"));
                api_err = RFIDResults.RFID_API_PARAM_START_TRIGGER;
                return api_err;
            }
        }
        // Handheld and periodic are not supported for Pixie
        if ((triggerInfo.StartTrigger.Type == START_TRIGGER_TYPE.START_TRIGGER_TYPE_HANDHELD) || (triggerInfo.StartTrigger.Type == START_TRIGGER_TYPE.START_TRIGGER_TYPE_PERIODIC))
        {
            if (this.readerType == READER_TYPE.RE)
            {
                logger.Error("Pixie does not support Handheld and periodic start triggers." + api_err.ToString("f"));
                api_err = RFIDResults.RFID_API_PARAM_START_TRIGGER;
                return api_err;
            }
        }

        if (triggerInfo.StartTrigger.Type == START_TRIGGER_TYPE.START_TRIGGER_TYPE_GPI)
        {
            int portNum = triggerInfo.StartTrigger.GPI.PortNumber;
            if (portNum <= 0 || portNum > this.globalData.Capabilities.NumGPIPorts)
            {
                logger.Error("Start Trigger GPI port: " + portNum + " is out of range [1-" + this.globalData.Capabilities.NumGPIPorts + "]");
                api_err = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                return api_err;
            }
        }
        // Only the GPI-with-timeout stop type has its port checked. Other stop types are not
        // validated here.
        if (triggerInfo.StopTrigger.Type == STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_GPI_WITH_TIMEOUT)
        {
            int portNum = triggerInfo.StopTrigger.GPI.PortNumber;
            if (portNum <= 0 || portNum > this.globalData.Capabilities.NumGPIPorts)
            {
                logger.Error("Stop Trigger GPI port: " + portNum + " is out of range [1-" + this.globalData.Capabilities.NumGPIPorts + "]");
                api_err = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                return api_err;
            }
        }

        return api_err;
    }

    private int ResetOlio()
    {
        // Builds a disabled Olio with every field 0 and writes it to parameter 1024. Every error
        // is swallowed and the method returns 0.
        Olio olioDefault = new Olio();
        olioDefault.enabled = 0;
        // Reset Antenna virtual ID to zero
        olioDefault.virtTxAnt = 0;
        olioDefault.virtRxAnt = 0;
        olioDefault.stopCondType = 0;
        olioDefault.stopCondValue = 0;
        olioDefault.txPwr = 0;
        olioDefault.selectOpsBitMask = 0;
        olioDefault.invParamIdx = 0;
        olioDefault.accessOpsBitMask = 0;
        olioDefault.LPIdx = 0;
        try
        {
            this.ngeApi.Commands.NGE_setParam(1024, olioDefault);
        }
        catch (Zebra.NGE.API.InvalidUsageException)
        {
        }
        catch { }
        return 0;
    }
    private int ResetSelectOps()
    {
        try
        {
            // Disables select-op slot 0 only. Slots written by ApplyPreFilters start at 1 and are
            // left as they are.
            SelectOPs selectOps = new SelectOPs();
            selectOps.Enable = 0;
            selectOps.Target = (byte)0;
            selectOps.Action = (byte)0;
            selectOps.Membank = (byte)0;
            selectOps.Pointer = (UInt16)0;
            selectOps.Length = (byte)0;
            selectOps.Truncate = (UInt16)0;
            this.ngeApi.Params.SelectOPs.Set((UInt32)0, selectOps);

        }
        catch { }
        return 0;
    }
    private int ResetAccessOperations()
    {
        // Writes a disabled access operation with zero type, criteria index and stop count to
        // parameter 768, and ignores any error.
        AccessOperations accOpConfig = new AccessOperations();
        accOpConfig.Enabled = 0;
        accOpConfig.AccessOpType = (byte)0;
        accOpConfig.AccessCriteriaIdx = (byte)0;
        accOpConfig.AccessStopCount = (byte)0;

        try
        {
            this.ngeApi.Commands.NGE_setParam(768, accOpConfig);
        }
        catch { }

        return 0;
    }

    private int ResetInventoryOperation()
    {
        // Disables inventory-operation slot 0 only. The per-antenna slots that SetInventoryQuery
        // writes at the antenna ID are not touched.
        InventoryOperation invOp = new InventoryOperation();
        invOp.enable = 0;
        invOp.protocol = (byte)0;

        try
        {
            this.ngeApi.Params.InventoryOperation.Set((int)0, invOp);
        }
        catch { }
        return 0;
    }

    /// <summary>
    /// Resets the Access Criteria
    /// </summary>
    /// <returns></returns>
    private int ResetAccessCriteria()
    {
        try
        {
            // Each criteria filter gets one 0x00 byte added to its Mask and BitPattern. The
            // disabled criteria are then written to parameter 896, and any error is ignored.
            AccessCriteria accCriteria = new AccessCriteria();
            accCriteria.Filter1 = new CriteriaFilter();
            accCriteria.Enabled = 0;
            accCriteria.Filter1.Membank = 0x00;
            accCriteria.Filter1.WordPointer = 0x00;
            accCriteria.Filter1.WordCount = 0x00;
            accCriteria.Filter1.Mask.Add(0x00);
            accCriteria.Filter1.BitPattern.Add(0x00);
            accCriteria.Filter1.Match_NonMatch = 0x00;
            accCriteria.Filter2 = new CriteriaFilter();
            accCriteria.Filter2.Membank = 0x00;
            accCriteria.Filter2.WordPointer = 0x00;
            accCriteria.Filter2.WordCount = 0x00;
            accCriteria.Filter2.Mask.Add(0x00);
            accCriteria.Filter2.BitPattern.Add(0x00);
            accCriteria.Filter2.Match_NonMatch = 0x00;
            this.ngeApi.Commands.NGE_setParam(896, accCriteria);
        }
        catch { }
        return 0;
    }

    /// <summary>
    /// Sets stop trigger 
    /// </summary>
    /// <param name="stopTriggerInfo"></param>
    /// <returns></returns>
    private RFIDResults SetStopCondition(StopTrigger stopTriggerInfo)
    {
        // Turns the stop trigger into one PerRadioStop record, which is written after the switch
        // for every type. Only a failed write replaces a code already set inside the switch.
        RFIDResults api_err = RFIDResults.RFID_API_SUCCESS;
        PerRadioStop stop = new PerRadioStop();
        BitArray bits = new BitArray(8);
        switch (stopTriggerInfo.Type)
        {
            case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_IMMEDIATE:
                stop.time = 0;
                stop.olioLoops = 0;
                stop.tagCount = 0;
                stop.gpioBitMask = 0;
                stop.gpio1HoldTime = 0;
                stop.gpio2HoldTime = 0;
                break;
            case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_DURATION:
                stop.time = (stopTriggerInfo.Duration == 0) ? 1 : stopTriggerInfo.Duration;//0 is not valid timeout, hence the check
                stop.olioLoops = 0;
                stop.tagCount = 0;
                stop.gpioBitMask = 0;
                stop.gpio1HoldTime = 0;
                stop.gpio2HoldTime = 0;
                break;
            case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_TAG_OBSERVATION_WITH_TIMEOUT:
                // TagObservation.N goes to tagCount and NumAttempts.N goes to olioLoops. Fields
                // that a stop type does not use stay 0.
                stop.time = stopTriggerInfo.TagObservation.Timeout;
                stop.olioLoops = 0;
                stop.tagCount = stopTriggerInfo.TagObservation.N;
                stop.gpioBitMask = 0;
                stop.gpio1HoldTime = 0;
                stop.gpio2HoldTime = 0;
                break;
            case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT:
                stop.time = stopTriggerInfo.NumAttempts.Timeout;
                stop.olioLoops = stopTriggerInfo.NumAttempts.N;
                stop.tagCount = 0;
                stop.gpioBitMask = 0;
                stop.gpio1HoldTime = 0;
                stop.gpio2HoldTime = 0;
                break;
            case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_GPI_WITH_TIMEOUT:
                byte[] gpiBitMaskBytes = new byte[1];
                int portNum = stopTriggerInfo.GPI.PortNumber;
                // The port must be in GpiPorts and enabled. Bit portNum+3 is set and bit portNum-1
                // carries GPIEvent. BitArray.CopyTo puts bit 0 in the low bit, so port 1 with
                // GPIEvent true gives 0x11 and port 2 with GPIEvent false gives 0x20.
                PortInfo gpiPort = this.globalData.GpiPorts.FirstOrDefault(e => e.Index == portNum);
                if (gpiPort != null && gpiPort.IsEnabled)
                {
                    bits[portNum + 3] = true;
                    bits[portNum - 1] = stopTriggerInfo.GPI.GPIEvent;
                    bits.CopyTo(gpiBitMaskBytes, 0);
                }
                else
                {
                    api_err = RFIDResults.RFID_GPIO_PORT_DISABLED;
                    logger.Error("GPIO Port " + stopTriggerInfo.GPI.GPIEvent.ToString() + " is disabled." + "Error: " + api_err.ToString("f"));
                }
                // For a disabled port the mask byte stays 0, but the timeout and hold time are
                // still filled in and written.
                stop.time = stopTriggerInfo.GPI.Timeout;
                stop.olioLoops = 0;
                stop.tagCount = 0;
                stop.gpioBitMask = gpiBitMaskBytes[0];

                //gpio hold time
                if (portNum == 1)
                {
                    // The debounce time goes into the port 1 hold-time field, or into the port 2
                    // field for any other port number.
                    stop.gpio1HoldTime = (UInt16)this.globalData.GpiDebounceTime;
                    stop.gpio2HoldTime = 0;
                }
                else
                {
                    stop.gpio1HoldTime = 0;
                    stop.gpio2HoldTime = (UInt16)this.globalData.GpiDebounceTime;
                }
                break;
            case STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_HANDHELD_WITH_TIMEOUT:
                // Returns unsupported without setting any stop field; the record is still written
                // below.
                api_err = RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
                break;
            default:
                stop.time = 0;
                stop.olioLoops = 0;
                stop.tagCount = 0;
                stop.gpioBitMask = 0;
                stop.gpio1HoldTime = 0;
                stop.gpio2HoldTime = 0;
                break;
        }
        try
        {
            // A reader failure here replaces any code set in the switch with the mapped connection
            // status.
            this.ngeApi.Params.PerRadio.Set(stop);
        }
        catch (Zebra.NGE.API.OperationFailureException e)
        {
            api_err = MapConnectionStatus(e.Result);
            logger.Error("Faild to stop condition." + "Error: " + e.Result.ToString("f"));
        }
        return api_err;
    }

    /// <summary>
    /// Sets Report Trigger
    /// </summary>
    /// <param name="ReportTriggers"></param>
    /// <returns></returns>
    private RFIDResults SetReportTrigger(ReportTriggers ReportTriggers)
    {
        RFIDResults api_err = RFIDResults.RFID_API_SUCCESS;
        // A null ReportTriggers writes nothing and returns success. A positive Period such as 500
        // enables the last-report filter with Duration 500. Zero or less sends the same filter
        // with Enable 0.
        if (ReportTriggers != null)
        {
            if (ReportTriggers.Period > 0)
            {
                ReportFilterLastReport reportFilterLastRpt = new ReportFilterLastReport();
                reportFilterLastRpt.Duration = ReportTriggers.Period;
                reportFilterLastRpt.Enable = 1;
                reportFilterLastRpt.GlobalOrPerOlio = 0;
                try
                {
                    this.ngeApi.Commands.NGE_setParam(Parameters.BIN_PARAM_REPORT_LAST_REPORT_FILTER, reportFilterLastRpt);
                }
                catch (Zebra.NGE.API.OperationFailureException e)
                {
                    api_err = MapConnectionStatus(e.Result);
                    logger.Error("Faild to set report trigger." + e.Result.ToString("f"));
                }
                catch (Exception)
                {
                    // Non-reader exceptions are reported as RFID_API_PARAM_OUT_OF_RANGE.
                    api_err = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                    logger.Error("Faild to start trigger condition.");
                }
            }
            else
            {
                ReportFilterLastReport reportFilterLastRpt = new ReportFilterLastReport();
                //No validation for Period
                reportFilterLastRpt.Duration = ReportTriggers.Period;
                reportFilterLastRpt.Enable = 0;
                reportFilterLastRpt.GlobalOrPerOlio = 0;
                try
                {
                    this.ngeApi.Commands.NGE_setParam(Parameters.BIN_PARAM_REPORT_LAST_REPORT_FILTER, reportFilterLastRpt);
                }
                catch (Zebra.NGE.API.OperationFailureException e)
                {
                    api_err = MapConnectionStatus(e.Result);
                    logger.Error("Faild to set report trigger." + e.Result.ToString("f"));
                }
                catch (Exception)
                {
                    api_err = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                    logger.Error("Faild to start trigger condition.");
                }
            }
        }
        return api_err;
    }

    /// <summary>
    /// Sets and Enables Start Trigger
    /// </summary>
    /// <param name="StartTrigger"></param>
    /// <returns></returns>
    private RFIDResults SetStartCondition(StartTrigger StartTrigger)
    {
        RFIDResults api_err = RFIDResults.RFID_API_SUCCESS;
        // IsGpiStart ends true only for an enabled GPI start port. In that case automatic restart
        // is switched back on after GPIOStart is written.
        this.ngeApi.IsGpiStart = false;
        //condition for automatic start enable
        GPIOStart GPIOInfo = new GPIOStart();

        // Change the Auto start back to 0 for immediate and GPI trigger
        try
        {
            // Automatic restart is switched off before any start type is handled. A failure here
            // is only logged.
            byte restartAutomatically = 0;
            ngeApi.Commands.NGE_setParam(Parameters.BIN_PARAM_RESTART_AUTOMATICALLY, restartAutomatically);
        }
        catch (System.Exception se)
        {
            logger.Error("Faild to RESTART_AUTOMATICALLY in Start trigger condition." + "Error: " + se.Message);
        }

        switch (StartTrigger.Type)
        {
            case START_TRIGGER_TYPE.START_TRIGGER_TYPE_IMMEDIATE:
                // An immediate start writes an all-zero GPIOStart.
                GPIOInfo.GpioBitMask = 0;
                GPIOInfo.Gpio1HoldTime = 0;
                GPIOInfo.Gpio2HoldTime = 0;
                api_err = RFIDResults.RFID_API_SUCCESS;
                break;
            case START_TRIGGER_TYPE.START_TRIGGER_TYPE_GPI:
                BitArray bits = new BitArray(8);
                int portNum = StartTrigger.GPI.PortNumber;
                // Uses the same bit layout as the GPI stop mask. The debounce time is the first
                // hold-time argument for port 1, otherwise the second.
                PortInfo gpiPort = this.globalData.GpiPorts.FirstOrDefault(e => e.Index == portNum);
                if (gpiPort != null && gpiPort.IsEnabled)
                {
                    bits[portNum + 3] = true;
                    bits[portNum - 1] = StartTrigger.GPI.GPIEvent;
                    byte[] startGpiBits = new byte[1];
                    bits.CopyTo(startGpiBits, 0);
                    if (StartTrigger.GPI.PortNumber == 1)
                    {
                        GPIOInfo = new GPIOStart(startGpiBits[0], (UInt16)this.globalData.GpiDebounceTime, 0);
                    }
                    else
                    {
                        GPIOInfo = new GPIOStart(startGpiBits[0], 0, (UInt16)this.globalData.GpiDebounceTime);
                    }
                    this.ngeApi.IsGpiStart = true;
                }
                else
                {
                    api_err = RFIDResults.RFID_GPIO_PORT_DISABLED;
                    logger.Error("GPIO Port " + StartTrigger.GPI.PortNumber.ToString() + " is disabled." + "Error: " + api_err.ToString("f"));
                }
                break;
            case START_TRIGGER_TYPE.START_TRIGGER_TYPE_PERIODIC:
                // Periodic and handheld starts return RFID_READER_FUNCTION_UNSUPPORTED. GPIOInfo
                // keeps the value from its constructor and is still written below.
                api_err = RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
                logger.Error("Faild to set start trigger condition." + "Error: " + api_err.ToString("f"));
                break;
            case START_TRIGGER_TYPE.START_TRIGGER_TYPE_HANDHELD:
                api_err = RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
                logger.Error("Faild to set start trigger condition." + "Error: " + api_err.ToString("f"));
                break;
        }
        try
        {
            // GPIOStart is written for every start type. A write failure replaces the result from
            // the switch.
            ngeApi.Params.GPIOStart.Set(GPIOInfo);
            if (this.ngeApi.IsGpiStart)
            {
                try
                {
                    byte restartAutomatically = 1;
                    // Automatic restart is enabled only after GPIOStart was written without error.
                    // A failure here is logged and does not change the result.
                    ngeApi.Commands.NGE_setParam(Parameters.BIN_PARAM_RESTART_AUTOMATICALLY, restartAutomatically);
                }
                catch (Exception e)
                {
                    logger.Error("Faild to start trigger condition." + "Error: " + e.Message);
                }
            }
        }
        catch (Zebra.NGE.API.OperationFailureException e)
        {
            api_err = MapConnectionStatus(e.Result);
            logger.Error("Faild to start trigger condition." + "Error: " + e.Result.ToString("f"));
        }
        catch (System.Exception e)
        {
            api_err = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Faild to start trigger condition." + "Error: " + e.Message);
        }

        return api_err;
    }

    /// <summary>
    /// Sets the Olio of an antenna
    /// </summary>
    /// <param name="antennaID"></param>
    /// <param name="invIdx"></param>
    /// <param name="inventoryState"></param>
    /// <param name="selectOpsBitMask"></param>
    /// <param name="accessOpsBitMask"></param>
    /// <param name="nAnt"></param>
    /// <returns></returns>
    private RFIDResults SetAntennaOlio(UInt16 antennaID, UInt16 invIdx, INVENTORY_STATE inventoryState, UInt32 selectOpsBitMask = 0, UInt64 accessOpsBitMask = 0, int nAnt = 0)
    {
        // Builds one antenna's Olio from its stored RF configuration. The Olio index and both
        // antenna fields are antennaID, the transmit power index is offset by 100, and the last
        // argument is the link-profile start ID for the RF mode.
        RFIDResults api_err = RFIDResults.RFID_API_SUCCESS;
        AntennaRfConfigNative antennaPropertyList = default(AntennaRfConfigNative);
        api_err = this.globalData.GetAntennaConfig(antennaID, ref antennaPropertyList);
        ANTENNA_STOP_TRIGGER_TYPE antennaStopTriggerType = antennaPropertyList.antennaStopTrigger.stopTriggerType;
        UInt16 antennaStopValue = antennaPropertyList.antennaStopTrigger.stopTriggerValue;
        if (api_err == RFIDResults.RFID_API_SUCCESS)
        {
            // Seconds are converted to milliseconds, for example 5 seconds becomes 5000. The
            // result stays a 16-bit value; ValidateRadioConfig refuses 66 seconds or more.
            if (antennaStopTriggerType == ANTENNA_STOP_TRIGGER_TYPE.ANTENNA_STOP_TRIGGER_TYPE_DURATION_SECS)
            {
                antennaStopTriggerType = ANTENNA_STOP_TRIGGER_TYPE.ANTENNA_STOP_TRIGGER_TYPE_DURATION_MILLISECS;
                antennaStopValue *= 1000;
            }
            // nAnt 1 replaces the configured stop trigger with one attempt. PerformInventory
            // passes the antenna list length here, so this happens only for a one-antenna list.
            if (nAnt == 1)
            {
                antennaStopTriggerType = ANTENNA_STOP_TRIGGER_TYPE.ANTENNA_STOP_TRIGGER_TYPE_N_ATTEMPTS;
                antennaStopValue = 1;
            }

            // With AB flip, an odd attempt count is raised by one: 1 becomes 2 and 3 becomes 4. A
            // one-antenna AB flip run therefore gets 2 attempts.
            if ((inventoryState == INVENTORY_STATE.INVENTORY_STATE_AB_FLIP) && (antennaStopTriggerType == ANTENNA_STOP_TRIGGER_TYPE.ANTENNA_STOP_TRIGGER_TYPE_N_ATTEMPTS) && (antennaStopValue % 2 != 0))
            {
                antennaStopValue++;
            }

            try
            {
                ngeApi.Params.Olio.Set((int)antennaID, (ushort)1, antennaID, antennaID,
                    (UInt16)antennaStopTriggerType, antennaStopValue,
                    (ushort)(antennaPropertyList.transmitPowerIndex + 100),
                    selectOpsBitMask, invIdx, accessOpsBitMask,
                    GetRadioLPStartId(antennaPropertyList.rfModeTableIndex)
                    );
            }
            catch (Zebra.NGE.API.OperationFailureException e)
            {
                api_err = MapConnectionStatus(e.Result);
                // A failed write is logged and mapped, but PerformInventory ignores this method's
                // result.
                logger.Error("Faild to Olio index " + antennaID.ToString() + ". Error: " + e.Result.ToString("f"));
            }

        }
        else
        {
            //Use Default Antenna Propeties
            try
            {
                // If the configuration lookup failed, fixed values are used: stop type 2, stop
                // value 100, power 270 and last argument 908. The lookup's error code is returned
                // even when this write succeeds.
                ngeApi.Params.Olio.Set((int)antennaID, (ushort)1, antennaID, antennaID,
                    (ushort)2,
                    (ushort)100,
                    (ushort)270,
                    selectOpsBitMask, invIdx, accessOpsBitMask, (ushort)908);
            }
            catch (Zebra.NGE.API.OperationFailureException e)
            {
                api_err = MapConnectionStatus(e.Result);
            }

        }

        return api_err;
    }
    /// <summary>
    /// Maps an antenna's rfModeTableIndex to the link-profile start ID that SetAntennaOlio passes
    /// as the last Olio argument.
    /// </summary>
    ushort GetRadioLPStartId(uint mode)
    {
        RFModeTable rfModeTable = (RFModeTable)this.globalData.Capabilities.RFModes.modeTables[0];
        // Only the first supported mode table is consulted. ModeIdentifier is 1-based and indexes
        // linkProfiles, and an out-of-range mode throws.
        return this.linkProfiles[rfModeTable[(int)mode].ModeIdentifier - 1].radioLPStartId;
    }
    
    /// <summary>
    /// Sets the default Olio of an antenna
    /// </summary>
    /// <param name="antennaID"></param>
    /// <param name="invIdx"></param>
    /// <param name="selectOpsBitMask"></param>
    /// <param name="accessOpsBitMask"></param>
    /// <returns></returns>
    private RFIDResults SetAccessAntennaOlio(UInt16 antennaID, UInt16 invIdx, UInt32 selectOpsBitMask = 0, UInt64 accessOpsBitMask = 0)
    {
        // Works like SetAntennaOlio, but the stop type, stop value and last argument are fixed at
        // 1, 1 and 202. Only the transmit power comes from the configuration, and it falls back to
        // 270 when the lookup fails.
        RFIDResults api_err = RFIDResults.RFID_API_SUCCESS;
        AntennaRfConfigNative antennaPropertyList = default(AntennaRfConfigNative);
        api_err = this.globalData.GetAntennaConfig(antennaID, ref antennaPropertyList);

        if (api_err == RFIDResults.RFID_API_SUCCESS)
        {

            try
            {
                ngeApi.Params.Olio.Set((int)antennaID, (ushort)1, antennaID, antennaID, (ushort)1, (ushort)1, (ushort)(antennaPropertyList.transmitPowerIndex + 100), selectOpsBitMask, invIdx, accessOpsBitMask, (ushort)202);
            }
            catch (Zebra.NGE.API.OperationFailureException e)
            {
                api_err = MapConnectionStatus(e.Result);
                logger.Error("Faild to Olio index " + antennaID.ToString() + ". Error: " + e.Result.ToString("f"));
            }

        }
        else
        {
            //Use Default Antenna Propeties
            try
            {
                ngeApi.Params.Olio.Set((int)antennaID, (ushort)1, antennaID, antennaID, (ushort)1, (ushort)1, (ushort)270, selectOpsBitMask, invIdx, accessOpsBitMask, (ushort)202);
            }
            catch (Zebra.NGE.API.OperationFailureException e)
            {
                api_err = MapConnectionStatus(e.Result);
            }

        }

        return api_err;
    }
    
    /// <summary>
    /// Sets the Inventory Params Singulation
    /// </summary>
    /// <param name="antennaID"></param>
    /// <param name="singulationInfo"></param>
    /// <returns></returns>
    private UInt16 SetInventoryQuery(UInt16 antennaID, rfid.api.Antennas.SingulationControl singulationInfo)
    {
        // The inventory-operation index is the antenna ID, so each antenna has its own slot.
        UInt16 invIdx = antennaID;

        if (singulationInfo != null)
        {
            InventoryOperation invOp = new InventoryOperation();
            invOp.enable = 1;
            invOp.protocol = (byte)1; // C1G2 protocol
            invOp.configInfo.session = Convert.ToByte(singulationInfo.Session);
            // State-aware singulation takes sel from the SL flag: asserted 0x3, deasserted 0x2,
            // all 0x1, and any other value leaves sel unset. The target comes from InventoryState.
            if (singulationInfo.Action.PerformStateAwareSingulationAction)
            {
                if (singulationInfo.Action.SLFlag == SL_FLAG.SL_FLAG_ASSERTED)
                {
                    invOp.configInfo.sel = 0x3; //assert SL
                }
                else if (singulationInfo.Action.SLFlag == SL_FLAG.SL_FLAG_DEASSERTED)
                {
                    invOp.configInfo.sel = 0x2; //de-assert SL
                }
                else if (singulationInfo.Action.SLFlag == SL_FLAG.SL_ALL)
                {
                    invOp.configInfo.sel = 0x1;
                }

                invOp.configInfo.target = Convert.ToByte(singulationInfo.Action.InventoryState);
            }
            else if (this.setTargetFromFilter)
            {
                // Without a state-aware action, a pre-filter that set setTargetFromFilter earlier
                // in this call forces target 0 and sel all.
                invOp.configInfo.target = 0;
                invOp.configInfo.sel = 0x1; //all
            }
            else if (singulationInfo.Session == SESSION.SESSION_S0)
            {
                // Session S0 alone picks target 2; every other session picks target 0.
                invOp.configInfo.target = 2; //b
                invOp.configInfo.sel = 0x1; //all
            }
            else
            {
                invOp.configInfo.target = 0; //A
                invOp.configInfo.sel = 0x1; //all
            }

            invOp.configInfo.initQ = TagCountToQValue(singulationInfo.TagPopulation);

            //Postfilter
            if (ngeApi.IsPostFilterEnabled)
            {
                // A post filter overrides every branch above and always inventories state A.
                invOp.configInfo.target = Convert.ToByte(INVENTORY_STATE.INVENTORY_STATE_A);//Always Inv State A
            }
            try
            {
                ngeApi.Params.InventoryOperation.Set(invIdx, invOp);

            }
            catch (Zebra.NGE.API.OperationFailureException e)
            {
                // Failures are only logged. The index is still returned and used for this
                // antenna's Olio.
                MapConnectionStatus(e.Result);
                logger.Error("Faild to set query params. Error: " + e.Result.ToString("f"));
            }
        }
        else
        {
            try
            {
                // Without singulation data, the defaults are sel 0x1, session 0, target 2 and
                // initial Q 12.
                InventoryOperation invOp = new InventoryOperation();
                invOp.enable = 1;
                invOp.protocol = (byte)1; // C1G2 protocol
                invOp.configInfo.sel = 0x1;
                invOp.configInfo.session = 0;
                invOp.configInfo.target = 2;
                invOp.configInfo.initQ = 12;
                ngeApi.Params.InventoryOperation.Set((int)antennaID, invOp);

            }
            catch (Zebra.NGE.API.OperationFailureException e)
            {
                MapConnectionStatus(e.Result);
                logger.Error("Faild to set query params. Error: " + e.Result.ToString("f"));
            }
        }
        return invIdx;
    }
    /// <summary>
    /// Inventory PRE filters.
    /// </summary>
    /// <param name="antennaID"></param>
    /// <param name="filterIndex"></param>
    /// <param name="singulationInfo"></param>
    /// <returns></returns>
    private UInt32 ApplyPreFilters(UInt16 antennaID, ref UInt32 filterIndex, ref rfid.api.Antennas.SingulationControl singulationInfo)
    {
        // Bit N-1 marks select slot N as written for this antenna. The packed value becomes the
        // Olio's select mask, and it is 0 when the antenna has no filters.
        BitArray bits = new BitArray(32);
        // PreFilterSets is indexed by antenna ID minus 1. An antenna past its count, or one with a
        // null set, gets no filters and mask 0.
        if (this.globalData.PreFilterSets.Count >= antennaID)
        {
            SortedDictionary<UInt32, rfid.api.PreFilters.PreFilter> pFileters = this.globalData.PreFilterSets[antennaID - 1];
            if (pFileters != null)
            {
                // SortedDictionary yields filters in ascending key order, so select slots are
                // filled in that order.
                foreach (KeyValuePair<UInt32, rfid.api.PreFilters.PreFilter> eachFilter in pFileters)
                {
                    SelectOPs param = new SelectOPs();
                    param.Enable = 1;
                    if (eachFilter.Value.FilterAction == FILTER_ACTION.FILTER_ACTION_STATE_AWARE)
                    {
                        // A state-aware filter keeps the singulation settings as they are and sets
                        // setTargetFromFilter.
                        param.Target = Convert.ToByte(ConvertActionTarget(eachFilter.Value.StateAwareAction.Target));
                        param.Action = Convert.ToByte(eachFilter.Value.StateAwareAction.Action);
                        this.setTargetFromFilter = true;
                    }
                    else if (eachFilter.Value.FilterAction == FILTER_ACTION.FILTER_ACTION_STATE_UNAWARE)
                    {
                        // The table turns the state-unaware action enum value into a select action
                        // code: value 3 gives 5 and value 4 gives 4.
                        byte[] actionTable = new byte[6] { 0, 1, 2, 5, 4, 6 };
                        param.Action = actionTable[(int)eachFilter.Value.StateUnawareAction.Action];
                        // The session is the target. Singulation is switched to state-aware with
                        // SL all and state A, so SetInventoryQuery takes its first branch and does
                        // not read setTargetFromFilter.
                        param.Target = (byte)singulationInfo.Session;
                        singulationInfo.Action.SLFlag = SL_FLAG.SL_ALL;
                        singulationInfo.Action.PerformStateAwareSingulationAction = true;
                        singulationInfo.Action.InventoryState = INVENTORY_STATE.INVENTORY_STATE_A;
                    }
                    else
                    {
                        // Any other filter action writes action 0, applies the same singulation
                        // overrides and sets setTargetFromFilter.
                        singulationInfo.Action.InventoryState = INVENTORY_STATE.INVENTORY_STATE_A;
                        singulationInfo.Action.PerformStateAwareSingulationAction = true;
                        singulationInfo.Action.SLFlag = SL_FLAG.SL_ALL;
                        param.Target = (byte)singulationInfo.Session;
                        this.setTargetFromFilter = true;
                        param.Action = 0x0;
                    }
                    param.Membank = Convert.ToByte(eachFilter.Value.MemoryBank);
                    param.Pointer = (UInt16)eachFilter.Value.BitOffset;
                    param.Mask = new List<byte>();
                    // The mask takes (bits + 7) / 8 pattern bytes; for example, 12 bits take 2
                    // bytes. Convert.ToByte below throws OverflowException when the bit count is
                    // above 255.
                    for (int i = 0; i < ((eachFilter.Value.TagPatternBitCount + 7) / 8); i++)
                    {
                        param.Mask.Add(eachFilter.Value.TagPattern[i]);
                    }

                    param.Length = Convert.ToByte(eachFilter.Value.TagPatternBitCount);

                    //EPCLength (Truncation) calculation
                    //Only passing 16 bit from REDM and masking the rest(5) bits in firmware itself
                    if (eachFilter.Value.TruncateAction == TRUNCATE_ACTION.TRUNCATE_ACTION_TRUNCATE)
                    {
                        int ToBeTrunced = 0;
                        uint mask = 0;
                        // The first branch needs an offset of at most 16 that reaches past bit 21.
                        // It packs up to 4 pattern bytes big-endian and shifts them left by 16
                        // minus the pointer. With pointer 16, length 24 and bytes 30 00 AA, mask
                        // becomes 0x3000AA00.
                        if (eachFilter.Value.BitOffset <= 16 && param.Length + eachFilter.Value.BitOffset > 16 + 5)
                        {//First Section
                            for (int i = 0; i < 4 && i < param.Length / 8; i++)
                            {
                                mask |= ((uint)param.Mask[i] << ((3 - i) * 8));
                            }
                            mask <<= 16 - param.Pointer;
                        }
                        else
                        {
                            // Otherwise a fixed mask of 0x30000000 is used.
                            mask = 0x30000000;
                        }
                        // The top 5 mask bits shifted right by 23 give that field times 16. For
                        // 0x30000000 this is 6 times 16, which is 96. With length 8 and offset 32
                        // the result is 96 - 8 = 88, so Truncate becomes 88 + 21 = 109; a negative
                        // result gives 0.
                        ToBeTrunced = (int)((int)((mask & 0xF8000000) >> 23) - (param.Length + eachFilter.Value.BitOffset - 32));
                        if (ToBeTrunced >= 0)
                        {
                            param.Truncate = (UInt16)(ToBeTrunced + 16 + 5);
                        }
                        else
                        {
                            param.Truncate = (UInt16)(0);
                        }
                    }
                    else
                    {
                        param.Truncate = (UInt16)(0);
                    }
                    try
                    {
                        ngeApi.Params.SelectOPs.Set((UInt32)filterIndex, param);
                        // The slot's bit is set only after a successful write. A failed filter is
                        // logged, and its slot is reused by the next filter.
                        bits[(int)filterIndex - 1] = true;
                        filterIndex++;
                    }
                    catch (Zebra.NGE.API.OperationFailureException e)
                    {
                        logger.Error("Faild to set Filter index " + eachFilter.Key.ToString() + ". Error: " + e.Result.ToString("f"));
                    }
                    // The mask has room for 32 select slots, so the loop stops once slot 32 has
                    // been filled.
                    if (filterIndex == 33)
                        break;
                }
            }
            else
            {
                return 0;
            }
        }
        else
        {
            return 0;
        }
        // Packs the 32 slot bits into the select mask that PerformInventory passes on to
        // SetAntennaOlio.
        return BitArrayToUInt32(bits);
    }
}

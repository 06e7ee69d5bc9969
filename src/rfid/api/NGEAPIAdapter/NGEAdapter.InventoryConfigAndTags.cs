/*
 * Converts the application's RFID configuration into engine parameters and converts the engine's
 * buffered tag reports back into API TagData objects. Start triggers, per-antenna Olio entries,
 * per-antenna inventory-operation (query) settings and Select filters are each written through
 * nGEApi.Params setters. Engine OperationFailureExceptions are turned into RFIDResults by
 * ErrorHelper and logged instead of being rethrown. ConfigSelectFilters and
 * UpdateConfigQueryParams share state: the first sets setTargetFromFilter and rewrites the
 * SingulationControl it receives by ref, and the second reads both, so the filters must be
 * configured first. Stopping inventory retries the engine stop call, and opening a connection runs
 * post-connect initialisation before the connection state is marked CONNECTED.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zebra.NGE.API;
using System.Linq;
using System.Collections.Concurrent;
using System.Threading;
using System.Net.NetworkInformation;




namespace rfid.api.NGEAPIAdapter
{
    internal partial class NGEAdapter
    {
        #region Reader Configuration
        /// <summary>
        /// Programs the engine's GPIO start condition from StartTrigger and returns the first error
        /// it meets. Parameter 4331 is written as 0 before the switch and as 1 afterwards only when
        /// a GPI start was built, so every non-GPI trigger leaves it at 0. A failed write of 4331
        /// is only logged and does not change the result.
        /// </summary>
        private RFIDResults UpdateRadioStartTrigger(StartTrigger StartTrigger)
        {
            RFIDResults result = RFIDResults.RFID_API_SUCCESS;
            // Cleared first so that a previous GPI trigger cannot leave the flag set when this
            // call configures another trigger type or fails.
            nGEApi.IsGpiStart = false;
            GPIOStart gpiStart = new GPIOStart();

            try
            {
                Byte RestartOn = 0;
                nGEApi.Commands.NGE_setParam(4331, RestartOn);
            }
            catch (Exception ex)
            {
                logger.Error("Faild to RESTART_AUTOMATICALLY in Start trigger condition." + "Error: " + ex.Message);
            }

            switch (StartTrigger.Type)
            {
                case START_TRIGGER_TYPE.START_TRIGGER_TYPE_IMMEDIATE:
                    // An immediate start is written as an all-zero GPIOStart, which removes any
                    // earlier GPI mask and hold times.
                    gpiStart.GpioBitMask = 0;
                    gpiStart.Gpio1HoldTime = 0;
                    gpiStart.Gpio2HoldTime = 0;
                    result = RFIDResults.RFID_API_SUCCESS;
                    break;
                case START_TRIGGER_TYPE.START_TRIGGER_TYPE_GPI:
                    BitArray GpioBitMaskArray = new BitArray(8);
                    // GpiPorts is searched by 1-based port Index. A port number that is not
                    // present gives null and is reported the same way as a disabled port.
                    Zebra.NGE.API.GPI Gpi = (from Port in rfidGlobalData.GpiPorts where Port.Index == StartTrigger.GPI.PortNumber select Port).FirstOrDefault();
                    // After this error the method does not return early: it skips the mask build,
                    // but the default GPIOStart is still written below.
                    if ((Gpi == null || Gpi.IsEnabled == false))
                    {
                        result = RFIDResults.RFID_GPIO_PORT_DISABLED;
                        logger.Error("GPIO Port " + StartTrigger.GPI.PortNumber.ToString() + " is disabled." + "Error: " + result.ToString("f"));
                    }
                    if (result == RFIDResults.RFID_API_SUCCESS)
                    {
                        //array starts from 0 and in the c# bitarray bit representation the bit from the LSB
                        GpioBitMaskArray[StartTrigger.GPI.PortNumber + 3] = true;
                        // The bit at PortNumber+3 selects the port and the bit at PortNumber-1
                        // carries the event level. For example, port 2 with GPIEvent true sets
                        // bits 5 and 1, which gives 0x22, and port 1 with GPIEvent false sets only
                        // bit 4, which gives 0x10.
                        GpioBitMaskArray[(StartTrigger.GPI.PortNumber - 1)] = StartTrigger.GPI.GPIEvent == true ? true : false;
                        Byte[] byteGpio = new Byte[1];
                        // BitArray.CopyTo packs bit 0 into the least significant bit of the byte,
                        // so the indexes above map directly onto the mask byte.
                        GpioBitMaskArray.CopyTo(byteGpio, 0);
                        // The debounce time goes into the hold-time slot of the chosen port: the
                        // first slot for port 1 and the second slot for any other port.
                        if (StartTrigger.GPI.PortNumber == 1)
                            gpiStart = new GPIOStart(byteGpio[0], (ushort)rfidGlobalData.DebounceTime, 0);
                        else
                            gpiStart = new GPIOStart(byteGpio[0], 0, (ushort)rfidGlobalData.DebounceTime);
                        nGEApi.IsGpiStart = true;
                    }

                    break;

                // Periodic and handheld triggers return unsupported, but gpiStart is still the
                // default object, so the GPIO start written below is cleared.
                case START_TRIGGER_TYPE.START_TRIGGER_TYPE_PERIODIC:
                    result = RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
                    logger.Error("Faild to set start trigger condition." + "Error: " + result.ToString("f"));
                    break;
                case START_TRIGGER_TYPE.START_TRIGGER_TYPE_HANDHELD:
                    result = RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
                    logger.Error("Faild to set start trigger condition." + "Error: " + result.ToString("f"));
                    break;
            }

            try
            {
                // This Set always runs, even when the switch has already chosen an error. If Set
                // throws, its error replaces the earlier result.
                nGEApi.Params.GPIOStart.Set(gpiStart);
                // IsGpiStart is only true when the GPI branch completed, so parameter 4331 is
                // turned back on only for a valid GPI start.
                if (nGEApi.IsGpiStart)
                {
                    try
                    {
                        Byte RestartOn = 1;
                        nGEApi.Commands.NGE_setParam(4331, RestartOn);
                    }
                    catch (Exception ex)
                    {
                        logger.Error("Faild to start trigger condition." + "Error: " + ex.Message);
                    }
                }
            }
            catch (Zebra.NGE.API.OperationFailureException e)
            {
                // Engine failures keep their specific mapped code. Any other exception is reported
                // as RFID_API_PARAM_ERROR.
                result = ErrorHelper(e.Result);
                logger.Error("Faild to start trigger condition." + "Error: " + e.Result.ToString("f"));
            }
            catch (Exception e)
            {
                result = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("Faild to start trigger condition." + "Error: " + e.Message);
            }
            return result;
        }

        /// <summary>
        /// Writes one Olio entry, indexed by the antenna number, that ties together the antenna,
        /// its stop condition, its power, the select and access op masks, the singulation parameter
        /// index and the link profile. Only OperationFailureException is caught; any other
        /// exception reaches the caller.
        /// </summary>
        private RFIDResults UpdateAntennaConfig(UInt16 antenna, UInt16 invParamIndex, INVENTORY_STATE iNVENTORY_STATE, UInt32 selectOpsBitMask = 0, UInt64 accessOpsBitMask = 0, int numAntEnabled = 0)
        {
            RFIDResults result = RFIDResults.RFID_API_SUCCESS;
            ANTENNA_RF_CONFIG antennaRfConfig = new ANTENNA_RF_CONFIG();

            // If the RF config lookup fails, its error is kept as the result and a fixed fallback
            // entry is still written in the else branch.
            result = rfidGlobalData.GetAntennaRfConfig(antenna, ref antennaRfConfig);

            // These fields are read before the result is checked, and they are only used in the
            // success branch.
            ANTENNA_STOP_TRIGGER_TYPE attemptType = antennaRfConfig.antennaStopTrigger.stopTriggerType;
            UInt16 attemptValue = antennaRfConfig.antennaStopTrigger.stopTriggerValue;

            if (result == RFIDResults.RFID_API_SUCCESS)
            {
                if (attemptType == ANTENNA_STOP_TRIGGER_TYPE.ANTENNA_STOP_TRIGGER_TYPE_DURATION_SECS)
                {
                    attemptType = ANTENNA_STOP_TRIGGER_TYPE.ANTENNA_STOP_TRIGGER_TYPE_DURATION_MILLISECS;
                    // The engine takes milliseconds. The product is cast to 16 bits, which holds
                    // up to 65 seconds; validateAntennaRfConfig refuses more.
                    attemptValue = (UInt16)(attemptValue * 1000);
                }

                // Set N attempts -> once to 1 when a single antenna is in use
                if (numAntEnabled == 1)
                {
                    attemptType = ANTENNA_STOP_TRIGGER_TYPE.ANTENNA_STOP_TRIGGER_TYPE_N_ATTEMPTS;
                    attemptValue = 1;
                }

                // With AB flip, an odd attempt count is rounded up to an even one: 3 becomes 4.
                // Because the single-antenna case above forces 1, a single antenna under AB flip
                // ends up with 2 attempts.
                if (iNVENTORY_STATE == INVENTORY_STATE.INVENTORY_STATE_AB_FLIP &&
                    attemptType == ANTENNA_STOP_TRIGGER_TYPE.ANTENNA_STOP_TRIGGER_TYPE_N_ATTEMPTS
                    && attemptValue % 2 != 0)
                {
                    attemptValue++;
                }

                try
                {
                    // Power is sent as transmitPowerIndex plus 100. The last argument is the
                    // engine link-profile start id that getLPIndex finds for the antenna's RF
                    // mode.
                    nGEApi.Params.Olio.Set(antenna,//startIndex
                                    1,//count
                                    (UInt16)antenna,//antennaConfigId
                                    (UInt16)antenna,//antennaSenseId
                                    (UInt16)attemptType,
                                    attemptValue,
                                    (UInt16)(antennaRfConfig.transmitPowerIndex + 100), //newMaxMinPower
                                    selectOpsBitMask,//selectOpsBitMask
                                    invParamIndex,
                                    accessOpsBitMask,//accessOpsBitMask
                                    getLPIndex(antennaRfConfig.rfModeTableIndex)
                                    );
                }
                catch (Zebra.NGE.API.OperationFailureException e)
                {
                    result = ErrorHelper(e.Result);
                    logger.Error("Faild to Olio index " + antenna.ToString() + ". Error: " + e.Result.ToString("f"));
                }

            }
            else
            {
                try
                {
                    // These constants are written without an RF config. If this write succeeds,
                    // the method still returns the error from GetAntennaRfConfig.
                    nGEApi.Params.Olio.Set(antenna,//startIndex
                                    1,//count
                                    (UInt16)antenna,//antennaConfigId
                                    (UInt16)antenna,//antennaSenseId
                                    (UInt16)2,
                                    100,
                                    270, //newMaxMinPower
                                    selectOpsBitMask,//selectOpsBitMask
                                    invParamIndex,//singulationParamIndex
                                    accessOpsBitMask,//accessOpsBitMask
                                    908);
                }
                catch (Zebra.NGE.API.OperationFailureException e)
                {
                    result = ErrorHelper(e.Result);
                }
            }
            return result;
        }

        /// <summary>
        /// Maps an RF mode table index to the engine link-profile start id. Only the first RF mode
        /// table in the reader capabilities is consulted.
        /// </summary>
        private UInt16 getLPIndex(UInt32 rfModeIndex)
        {
            RFModes SupportedRFModes;
            SupportedRFModes = rfidGlobalData.ReaderCapabilities.RFModes;

            //Assuming only one RF table is used for now via the implementation
            RFModeTable rfModeTable = SupportedRFModes.m_RFModeTables[0] as RFModeTable;
            // ModeIdentifier is treated as 1-based: mode identifier 1 reads ngeLinkProfileData[0].
            return ngeLinkProfileData[(rfModeTable[(int)rfModeIndex].ModeIdentifier) - 1].radioLPStartId;
        }

        /// <summary>
        /// Like UpdateAntennaConfig, but the stop type, attempt count and link profile are fixed
        /// values instead of being taken from the antenna's RF config. Only the power depends on
        /// the lookup, with 270 used when the lookup fails, in which case the lookup error is
        /// returned.
        /// </summary>
        private RFIDResults UpdateAntennaConfigForAccessEvents(UInt16 antenna, UInt16 invParamIndex, UInt32 selectOpsBitMask = 0, UInt64 accessOpsBitMask = 0)
        {
            RFIDResults result = RFIDResults.RFID_API_SUCCESS;
            ANTENNA_RF_CONFIG antennaRfConfig = new ANTENNA_RF_CONFIG();
            result = rfidGlobalData.GetAntennaRfConfig(antenna, ref antennaRfConfig);
            if (result == RFIDResults.RFID_API_SUCCESS)
            {
                try
                {
                    nGEApi.Params.Olio.Set(antenna,//startIndex
                                    1,//count
                                    (UInt16)antenna,//antennaConfigId
                                    (UInt16)antenna,//antennaSenseId
                                    (UInt16)1,
                                    1,
                                    (UInt16)(antennaRfConfig.transmitPowerIndex + 100), //newMaxMinPower
                                    selectOpsBitMask,//selectOpsBitMask
                                    invParamIndex,//singulationParamIndex
                                    accessOpsBitMask,//accessOpsBitMask
                                    (UInt16)202);
                }
                catch (Zebra.NGE.API.OperationFailureException e)
                {
                    result = ErrorHelper(e.Result);
                    logger.Error("Faild to Olio index " + antenna.ToString() + ". Error: " + e.Result.ToString("f"));
                }
            }
            else
            {
                try
                {
                    nGEApi.Params.Olio.Set(antenna,//startIndex
                                    1,//count
                                    (UInt16)antenna,//antennaConfigId
                                    (UInt16)antenna,//antennaSenseId
                                    (UInt16)1,
                                    1,
                                    270, //newMaxMinPower
                                    selectOpsBitMask,//selectOpsBitMask
                                    invParamIndex,//singulationParamIndex
                                    accessOpsBitMask,//accessOpsBitMask
                                    (UInt16)202);
                }
                catch (Zebra.NGE.API.OperationFailureException e)
                {
                    result = ErrorHelper(e.Result);
                }
            }
            return result;
        }

        /// <summary>
        /// Builds and writes the inventory-operation entry for one antenna. It always returns
        /// antennaID unchanged; engine errors are logged, and the ErrorHelper result is discarded.
        /// </summary>
        private UInt16 UpdateConfigQueryParams(UInt16 antennaID, Antennas.SingulationControl SingulationControl)
        {
            UInt16 result;
            result = antennaID;

            // A null SingulationControl falls through to the fixed defaults in the else branch.
            if (SingulationControl != null)
            {
                InventoryOperation inventoryOperation = new InventoryOperation();
                inventoryOperation.enable = 1;
                inventoryOperation.protocol = 1; //always 1 in this version - EPC

                inventoryOperation.configInfo.session = Convert.ToByte(SingulationControl.Session);
                // In the state-aware case, sel comes from the SL flag: asserted gives 3,
                // deasserted gives 2 and all gives 1. Any other SL flag leaves sel at its default.
                // Target is copied from the requested inventory state.
                if (SingulationControl.Action.PerformStateAwareSingulationAction)
                {
                    if (SingulationControl.Action.SLFlag == SL_FLAG.SL_FLAG_ASSERTED)
                    {
                        inventoryOperation.configInfo.sel = 3;
                    }
                    else if (SingulationControl.Action.SLFlag == SL_FLAG.SL_FLAG_DEASSERTED)
                    {
                        inventoryOperation.configInfo.sel = 2;
                    }
                    else if (SingulationControl.Action.SLFlag == SL_FLAG.SL_ALL)
                    {
                        inventoryOperation.configInfo.sel = 1;
                    }
                    inventoryOperation.configInfo.target = Convert.ToByte(SingulationControl.Action.InventoryState);

                }
                else if (setTargetFromFilter)
                {
                    inventoryOperation.configInfo.target = 0;
                    inventoryOperation.configInfo.sel = 1;
                }
                else
                {
                    // Without state-aware action or filters, session S0 targets value 2 and every
                    // other session targets 0, with sel 1 in both cases.
                    if (SingulationControl.Session == SESSION.SESSION_S0)
                    {
                        inventoryOperation.configInfo.target = 2;
                        inventoryOperation.configInfo.sel = 1;
                    }
                    else
                    {
                        inventoryOperation.configInfo.target = 0;
                        inventoryOperation.configInfo.sel = 1;
                    }
                }
                // The initial Q is the bit position of the highest set bit of the expected tag
                // population; see TagCount2QValue.
                inventoryOperation.configInfo.initQ = TagCount2QValue(SingulationControl.TagPopulation);
                // This runs after every branch above, so an enabled post filter always forces the
                // target to state A.
                if (nGEApi.IsPostFilterEnabled)
                {
                    inventoryOperation.configInfo.target = Convert.ToByte(INVENTORY_STATE.INVENTORY_STATE_A);
                }

                try
                {

                    nGEApi.Params.InventoryOperation.Set(antennaID, inventoryOperation);
                }
                catch (Zebra.NGE.API.OperationFailureException e)
                {
                    ErrorHelper(e.Result);
                    logger.Error("Faild to set query params. Error: " + e.Result.ToString("f"));
                }
            }
            else
            {
                try
                {
                    // The defaults are session 0, target 2 and an initial Q of 0x0c (12).
                    InventoryOperation inventoryOperation = new InventoryOperation();
                    inventoryOperation.enable = 1;
                    inventoryOperation.protocol = 1; //always 1 in this version - EPC
                    inventoryOperation.configInfo.sel = 1;// DONOT_CARE 
                    inventoryOperation.configInfo.session = 0;
                    inventoryOperation.configInfo.target = 2;
                    inventoryOperation.configInfo.initQ = 0x0c;
                    nGEApi.Params.InventoryOperation.Set(antennaID, inventoryOperation);
                }
                catch (Zebra.NGE.API.OperationFailureException e)
                {
                    ErrorHelper(e.Result);
                    logger.Error("Faild to set query params. Error: " + e.Result.ToString("f"));
                }

            }
            return result;
        }

        /// <summary>
        /// Writes one SelectOPs entry for each pre-filter of the antenna, starting at slot
        /// filterParamIndex, and returns a 32-bit mask of the 1-based slots that were written
        /// successfully. filterParamIndex is advanced by ref so that later calls continue after
        /// these slots. SingulationControl and setTargetFromFilter may be changed as a side effect.
        /// If the antenna has no filter set, 0 is returned.
        /// </summary>
        private UInt32 ConfigSelectFilters(UInt16 antennaID, ref UInt32 filterParamIndex, ref Antennas.SingulationControl SingulationControl)
        {
            // Bit n-1 of this array marks slot n as written. BitArrayToUint32 later packs the
            // array into the return value.
            BitArray SelectFilterIndex = new BitArray(TRUCATE_TAG_EPCSTARTBIT);

            // PreFilterList is indexed from 0 while antennaID counts from 1, so the list must hold
            // at least antennaID entries.
            if (rfidGlobalData.PreFilterList.Count >= antennaID)
            {
                SortedDictionary<UInt32, PreFilters.PreFilter> perFilters = rfidGlobalData.PreFilterList[antennaID - 1];
                if (perFilters != null)
                {
                    foreach (var perFilterItem in perFilters)
                    {
                        SelectOPs selectOPs = new SelectOPs();
                        selectOPs.Enable = 1;
                        // State-aware filters take their target and action straight from the
                        // filter, with the target translated to engine numbering.
                        if (perFilterItem.Value.FilterAction == FILTER_ACTION.FILTER_ACTION_STATE_AWARE)
                        {
                            selectOPs.Target = Convert.ToByte(ConvertRFIDAPI4ActionTargetToNGEActionTarget(perFilterItem.Value.StateAwareAction.Target));
                            selectOPs.Action = Convert.ToByte(perFilterItem.Value.StateAwareAction.Action);
                            setTargetFromFilter = true;
                        }
                        else if (perFilterItem.Value.FilterAction == FILTER_ACTION.FILTER_ACTION_STATE_UNAWARE)
                        {
                            // State-unaware actions are translated by position in this table, so
                            // action 3 becomes 5 and action 5 becomes 6, while the others keep
                            // their value. This branch also forces state-aware singulation with
                            // SL_ALL and state A on the shared SingulationControl.
                            byte[] rfidActionMap = new byte[] { 0, 1, 2, 5, 4, 6 };
                            selectOPs.Action = rfidActionMap[(int)perFilterItem.Value.StateUnawareAction.Action];
                            selectOPs.Target = (byte)SingulationControl.Session;
                            SingulationControl.Action.SLFlag = SL_FLAG.SL_ALL;
                            SingulationControl.Action.PerformStateAwareSingulationAction = true;
                            SingulationControl.Action.InventoryState = INVENTORY_STATE.INVENTORY_STATE_A;
                        }
                        else
                        {
                            //configure the pre filters required to perform single target operations
                            SingulationControl.Action.InventoryState = INVENTORY_STATE.INVENTORY_STATE_A;
                            SingulationControl.Action.PerformStateAwareSingulationAction = true;
                            SingulationControl.Action.SLFlag = SL_FLAG.SL_ALL;
                            selectOPs.Target = (byte)SingulationControl.Session;
                            setTargetFromFilter = true;
                            selectOPs.Action = 0;
                        }
                        selectOPs.Membank = Convert.ToByte(perFilterItem.Value.MemoryBank);
                        selectOPs.Pointer = (UInt16)perFilterItem.Value.BitOffset;
                        selectOPs.Mask = new List<Byte>();
                        // The pattern length is rounded up to whole bytes. For example, 12 bits
                        // copies 2 bytes, and the Length field stores the exact bit count, 12.
                        for (int maskByte = 0; maskByte < ((perFilterItem.Value.TagPatternBitCount + 7) / 8); maskByte++)
                        {
                            selectOPs.Mask.Add(perFilterItem.Value.TagPattern[maskByte]);
                        }
                        selectOPs.Length = Convert.ToByte(perFilterItem.Value.TagPatternBitCount);
                        if (perFilterItem.Value.TruncateAction == TRUNCATE_ACTION.TRUNCATE_ACTION_TRUNCATE)
                        {
                            int data = 0;
                            UInt32 TagPC = 0;
                            // When the mask starts within the first 16 bits and reaches past
                            // TRUCATE_TAG_PCCRCBIT_LEN, up to four mask bytes are packed
                            // most-significant first. TagPC is then shifted left by 16 minus the
                            // pointer. Otherwise the fixed value below is used.
                            if (perFilterItem.Value.BitOffset <= 16 && (selectOPs.Length + perFilterItem.Value.BitOffset) > TRUCATE_TAG_PCCRCBIT_LEN)
                            {
                                for (int maskByte = 0; (maskByte < 4) && ((maskByte) < (selectOPs.Length / 8)); maskByte++)
                                {
                                    TagPC |= (UInt32)((UInt32)selectOPs.Mask[maskByte] << (24 - ((maskByte) * 8)));
                                }
                                TagPC <<= (UInt16)(16 - selectOPs.Pointer);
                            }
                            else
                            {
                                TagPC = (UInt32)0x30000000;
                            }
                            // The top five bits of TagPC are masked and shifted right by 23, so
                            // their value comes out multiplied by 16. With the fallback 0x30000000
                            // this gives 96. The end of the mask beyond TRUCATE_TAG_EPCSTARTBIT is
                            // subtracted, and a negative difference turns truncation off.
                            data = (int)(Convert.ToInt32((TagPC & 0xF8000000) >> 23) - (selectOPs.Length + perFilterItem.Value.BitOffset - TRUCATE_TAG_EPCSTARTBIT));
                            if (data >= 0)
                            {
                                selectOPs.Truncate = (UInt16)(data + TRUCATE_TAG_PCCRCBIT_LEN);
                            }
                            else
                            {
                                selectOPs.Truncate = (UInt16)(0);
                            }

                        }
                        else
                        {
                            selectOPs.Truncate = (UInt16)(0);
                        }

                        try
                        {
                            nGEApi.Params.SelectOPs.Set(filterParamIndex, selectOPs);
                            // A slot is marked only when the engine accepted it. A failed slot is
                            // logged, the index is not advanced, and the next filter reuses the
                            // same slot.
                            SelectFilterIndex[(int)filterParamIndex - 1] = true;
                            filterParamIndex++;

                        }
                        catch (Zebra.NGE.API.OperationFailureException e)
                        {
                            logger.Error("Faild to set Filter index " + perFilterItem.Key.ToString() + ". Error: " + e.Result.ToString("f"));
                        }
                        // The loop stops after slot 32, because the returned mask can describe
                        // only 32 slots.
                        if (filterParamIndex == 33)
                            break;
                    }
                }
                else
                {
                    // No filter set for this antenna: no slots are written and the caller gets an
                    // empty mask.
                    return 0;
                }
            }
            else
            {
                return 0;
            }

            return BitArrayToUint32(SelectFilterIndex);
        }

        /// <summary>
        /// Returns floor(log2(tagCount)) by binary search over the bit positions. For example, 100
        /// (0x64) passes the 4-bit and 2-bit tests and fails the 1-bit test, which gives 6. Inputs
        /// 0 and 1 both give 0.
        /// </summary>
        private byte TagCount2QValue(uint tagCount)
        {
            if (tagCount == 1)
                return 0;

            // The starting position is 16 when any of the upper 16 bits is set, and 0 otherwise.
            // Each following test moves the position up by half of the remaining range.
            uint shiftStart = (byte)((((tagCount & 0xFFFF0000) != 0) ? 1U : 0U) << 4);
            if (((tagCount) & (0xFF << (int)(shiftStart + 8))) != 0) shiftStart = shiftStart + 8;
            if (((tagCount) & (0x0F << (int)(shiftStart + 4))) != 0) shiftStart = shiftStart + 4;
            if (((tagCount) & (0x03 << (int)(shiftStart + 2))) != 0) shiftStart = shiftStart + 2;
            if (((tagCount) & (0x01 << (int)(shiftStart + 1))) != 0) shiftStart = shiftStart + 1;
            return (byte)shiftStart;
        }

        /// <summary>
        /// Translates a TARGET into the engine's numbering. SL maps to 4 and S0 to S3 map to 0 to
        /// 3. Any other value gives 0.
        /// </summary>
        private int ConvertRFIDAPI4ActionTargetToNGEActionTarget(TARGET tARGET)
        {
            int result = 0;
            switch (tARGET)
            {
                case TARGET.TARGET_SL: result = 4; break;
                case TARGET.TARGET_INVENTORIED_STATE_S0: result = 0; break;
                case TARGET.TARGET_INVENTORIED_STATE_S1: result = 1; break;
                case TARGET.TARGET_INVENTORIED_STATE_S2: result = 2; break;
                case TARGET.TARGET_INVENTORIED_STATE_S3: result = 3; break;
            }
            return result;
        }

        /// <summary>
        /// Packs up to 32 bits into a uint, with bit 0 of the array becoming the least significant
        /// bit of the result.
        /// </summary>
        private UInt32 BitArrayToUint32(BitArray BitMaskArray)
        {
            byte[] GpioBitMaskArray = new byte[4];
            BitMaskArray.CopyTo(GpioBitMaskArray, 0);
            return Convert.ToUInt32(BitConverter.ToUInt32(GpioBitMaskArray, 0));
        }

        /// <summary>
        /// Returns the first eight bits of the array as one byte, with bit 0 as the least
        /// significant bit.
        /// </summary>
        private byte BitArrayToByte(BitArray BitMaskArray)
        {
            byte[] GpioBitMaskArray = new byte[1];
            BitMaskArray.CopyTo(GpioBitMaskArray, 0);
            return GpioBitMaskArray[0];
        }
        #endregion

        #region Tag Reporting
        /// <summary>
        /// Returns the position of olioIndex in AntennaOlioMap plus one, so the first map entry
        /// corresponds to antenna 1.
        /// </summary>
        private UInt16 GetMappedAntenna(int olioIndex)
        {
            return (UInt16)(ArrayExtensions.FindIndex(rfidGlobalData.AntennaOlioMap, i => i == olioIndex) + 1);
        }

        /// <summary>
        /// API to fetch the tags buffered in the device. 
        /// </summary>
        /// <param name="numberOfTags">numberOfTags denotes the number of tags to be read from the device buffer.</param>
        /// <param name="isUTCClockSupported">isUTCClockSupported denoted if the device supports reporting time in UTC format.</param>
        /// <returns></returns>
        public TagData[] RFID_GetReadTags(int numberOfTags, bool isUTCClockSupported)
        {
            // Requests up to numberOfTags tags from the engine buffer. The array returned is sized
            // by the number of tags actually delivered.
            List<Zebra.NGE.API.TagData> tagList = nGEApi.GetTagData(numberOfTags);
            TagData[] tags = null;
            int tagCount = 0;

            TagStorageSettings settings = null;
            // When there are no storage settings, fieldList stays 0 and only the fields that are
            // copied without a bit check are filled in.
            RFID_GetTagStorageSettings(ref settings);

            UInt16 fieldList = 0;
            if (settings != null)
                fieldList = (UInt16)settings.TagFields;

            // When the engine returns no tags, tags is still null, so callers receive null instead
            // of an empty array.
            if (tagList.Count > 0)
            {
                tags = new TagData[tagList.Count];
                foreach (Zebra.NGE.API.TagData idata in tagList)
                {
                    TagData tag = new TagData();
                    tag.m_sTagID = idata.TagID;
                    // Phase is copied only when the reader reports phase support and bit 4096 of
                    // the field list is set. The other optional fields are each gated by one
                    // field-list bit.
                    if (rfidGlobalData.ReaderCapabilities.IsTagPhaseReportingSupported && (fieldList & 4096) != 0)
                    {
                        tag.m_PhaseInfo = idata.PhaseInfo;
                    }
                    tag.m_brandValid = idata.m_brandValid;
                    if ((fieldList & 1) != 0)
                    {
                        tag.m_AntennaID = idata.OlioID;
                    }
                    if ((fieldList & 32) != 0 ||
                        (fieldList & 128) != 0)
                    {
                        tag.m_PC = idata.PC;
                        tag.m_CRC = idata.CRC;
                    }
                    if ((fieldList & 256) != 0)
                    {
                        tag.m_ChannelIndex = idata.ChannelIndex;
                    }
                    if ((fieldList & 8) != 0)
                    {
                        tag.m_PeakRSSI = idata.PeakRSSI;
                    }
                    // The event time stamp is always set. When UTC is supported, the engine's
                    // SeenTime is converted with ToUniversalTime.
                    if (!isUTCClockSupported)
                        tag.m_tagEventTimeStamp = idata.SeenTime;
                    else
                        tag.m_tagEventTimeStamp = idata.SeenTime.ToUniversalTime();//UTC time stamp
                    // The first-seen and last-seen times are both taken from the same SeenTime
                    // value. The UpTime forms always hold the raw Ticks, even when UTC is
                    // requested.
                    if ((fieldList & 2) != 0)
                    {
                        if (!isUTCClockSupported)
                        {
                            tag.SeenTime.UTCTime.m_FirstSeenTimeStamp = idata.SeenTime;
                            tag.SeenTime.UpTime.m_FirstSeenTimeStamp = Convert.ToUInt64(idata.SeenTime.Ticks);
                        }
                        else
                        {
                            tag.SeenTime.UTCTime.m_FirstSeenTimeStamp = idata.SeenTime.ToUniversalTime();
                            tag.SeenTime.UpTime.m_FirstSeenTimeStamp = Convert.ToUInt64(idata.SeenTime.Ticks);
                        }
                    }
                    if ((fieldList & 4) != 0)
                    {
                        if (!isUTCClockSupported)
                        {
                            tag.SeenTime.UTCTime.m_LastSeenTimeStamp = idata.SeenTime;
                            tag.SeenTime.UpTime.m_LastSeenTimeStamp = Convert.ToUInt64(idata.SeenTime.Ticks);
                        }
                        else
                        {
                            tag.SeenTime.UTCTime.m_LastSeenTimeStamp = idata.SeenTime.ToUniversalTime();
                            tag.SeenTime.UpTime.m_LastSeenTimeStamp = Convert.ToUInt64(idata.SeenTime.Ticks);
                        }
                    }
                    if ((fieldList & 16) != 0)
                    {
                        tag.m_TagSeenCount = idata.TagSeenCount;
                    }
                    tag.m_MemoryBankData = idata.MemoryBankData;
                    if ((fieldList & 64) != 0)
                    {
                        tag.m_XPC = idata.XPCW1;
                    }
                    // The three switches below map engine enums onto API enums by name. An engine
                    // value with no case leaves the TagData field at its default.
                    switch (idata.MemoryBank)
                    {
                        case Zebra.NGE.API.MEMORY_BANK.MEMORY_BANK_EPC:
                            tag.m_eMemoryBank = MEMORY_BANK.MEMORY_BANK_EPC;
                            break;
                        case Zebra.NGE.API.MEMORY_BANK.MEMORY_BANK_RESERVED:
                            tag.m_eMemoryBank = MEMORY_BANK.MEMORY_BANK_RESERVED;
                            break;
                        case Zebra.NGE.API.MEMORY_BANK.MEMORY_BANK_TID:
                            tag.m_eMemoryBank = MEMORY_BANK.MEMORY_BANK_TID;
                            break;
                        case Zebra.NGE.API.MEMORY_BANK.MEMORY_BANK_USER:
                            tag.m_eMemoryBank = MEMORY_BANK.MEMORY_BANK_USER;
                            break;
                    }
                    switch (idata.OpCode)
                    {
                        case Zebra.NGE.API.ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ:
                            tag.m_eOpCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ;
                            break;
                        case Zebra.NGE.API.ACCESS_OPERATION_CODE.ACCESS_OPERATION_WRITE:
                            tag.m_eOpCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_WRITE;
                            break;
                        case Zebra.NGE.API.ACCESS_OPERATION_CODE.ACCESS_OPERATION_KILL:
                            tag.m_eOpCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_KILL;
                            break;
                        case Zebra.NGE.API.ACCESS_OPERATION_CODE.ACCESS_OPERATION_LOCK:
                            tag.m_eOpCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_LOCK;
                            break;
                        case Zebra.NGE.API.ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_ERASE:
                            tag.m_eOpCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_ERASE;
                            break;
                        case Zebra.NGE.API.ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_WRITE:
                            tag.m_eOpCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_WRITE;
                            break;
                        case Zebra.NGE.API.ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_PERMALOCK:
                            tag.m_eOpCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_PERMALOCK;
                            break;
                        // For Impinj QT and NXP change-config operations, the engine's ControlData
                        // is also returned through a newly created AccessOperationResult.
                        case Zebra.NGE.API.ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_READ:
                            tag.m_eOpCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_READ;
                            tag.AccessOperationResult = new AccessOperationResult();
                            tag.AccessOperationResult.ImpinjQTData = new Impinj.QTData();
                            tag.AccessOperationResult.ImpinjQTData.m_QTControlData = idata.ControlData;
                            break;
                        case Zebra.NGE.API.ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_WRITE:
                            tag.m_eOpCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_WRITE;
                            tag.AccessOperationResult = new AccessOperationResult();
                            tag.AccessOperationResult.ImpinjQTData = new Impinj.QTData();
                            tag.AccessOperationResult.ImpinjQTData.m_QTControlData = idata.ControlData;
                            break;
                        case Zebra.NGE.API.ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_CHANGE_CONFIG:
                            tag.m_eOpCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_CHANGE_CONFIG;
                            tag.AccessOperationResult = new AccessOperationResult();
                            tag.AccessOperationResult.NXPChangeConfigResult = new NXP.ChangeConfigResult();
                            tag.AccessOperationResult.NXPChangeConfigResult.m_ConfigWord = idata.ControlData;
                            break;
                        case Zebra.NGE.API.ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_RESET_READ_PROTECT:
                            tag.m_eOpCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_RESET_READ_PROTECT;
                            break;
                        case Zebra.NGE.API.ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_READ_PROTECT:
                            tag.m_eOpCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_READ_PROTECT;
                            break;
                        case Zebra.NGE.API.ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_SET_EAS:
                            tag.m_eOpCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_SET_EAS;
                            break;
                    }

                    switch (idata.ACCESS_OPERATION_STATUS)
                    {
                        case Zebra.NGE.API.ACCESS_OPERATION_STATUS.ACCESS_SUCCESS:
                            tag.m_eOpStatus = ACCESS_OPERATION_STATUS.ACCESS_SUCCESS;
                            break;
                        case Zebra.NGE.API.ACCESS_OPERATION_STATUS.ACCESS_TAG_NON_SPECIFIC_ERROR:
                            tag.m_eOpStatus = ACCESS_OPERATION_STATUS.ACCESS_TAG_NON_SPECIFIC_ERROR;
                            break;
                        case Zebra.NGE.API.ACCESS_OPERATION_STATUS.ACCESS_READER_NON_SPECIFIC_ERROR:
                            tag.m_eOpStatus = ACCESS_OPERATION_STATUS.ACCESS_READER_NON_SPECIFIC_ERROR;
                            break;
                        case Zebra.NGE.API.ACCESS_OPERATION_STATUS.ACCESS_NO_RESPONSE_FROM_TAG:
                            tag.m_eOpStatus = ACCESS_OPERATION_STATUS.ACCESS_NO_RESPONSE_FROM_TAG;
                            break;
                        case Zebra.NGE.API.ACCESS_OPERATION_STATUS.ACCESS_INSUFFIFICENT_POWER:
                            tag.m_eOpStatus = ACCESS_OPERATION_STATUS.ACCESS_INSUFFIFICENT_POWER;
                            break;
                        case Zebra.NGE.API.ACCESS_OPERATION_STATUS.ACCESS_TAG_MEMORY_LOCKED_ERROR:
                            tag.m_eOpStatus = ACCESS_OPERATION_STATUS.ACCESS_TAG_MEMORY_LOCKED_ERROR;
                            break;
                        case Zebra.NGE.API.ACCESS_OPERATION_STATUS.ACCESS_TAG_MEMORY_OVERRUN_ERROR:
                            tag.m_eOpStatus = ACCESS_OPERATION_STATUS.ACCESS_TAG_MEMORY_OVERRUN_ERROR;
                            break;
                        case Zebra.NGE.API.ACCESS_OPERATION_STATUS.ACCESS_ZERO_KILL_PASSWORD_ERROR:
                            tag.m_eOpStatus = ACCESS_OPERATION_STATUS.ACCESS_ZERO_KILL_PASSWORD_ERROR;
                            break;
                        case Zebra.NGE.API.ACCESS_OPERATION_STATUS.TAG_ACCESS_RAGULATORY_TIMEOUT_ERROR:
                            tag.m_eOpStatus = ACCESS_OPERATION_STATUS.TAG_ACCESS_RAGULATORY_TIMEOUT_ERROR;
                            break;
                    }
                    tag.AccessOptErrorCode = idata.AccessOptErrorCode;
                    tag.m_nMemoryBankDataOffset = idata.MemoryBankDataOffset;
                    tags[tagCount++] = tag;
                }
            }

            return tags;
        }
        #endregion

        /// <summary>
        /// Throws when not connected. Otherwise it waits briefly for a temperature call to finish
        /// and then calls the engine stop up to five times, returning the result of the last
        /// attempt.
        /// </summary>
        public RFIDResults RFID_StopInventory()
        {
            if (this.RfidConnectionState != RfidConnectionState.CONNECTED)
            {
                throw new Exception("Connection lost due to device disconnection");
            }

            RFIDResults response = RFIDResults.RFID_API_SUCCESS;
            int retryCount = 0;
            bool retryStop = false;
            // This spins without sleeping until the temperature-call flag clears or IsTimerExpired
            // reports that its time limit has passed.
            while (nGEApi.Commands.isTemperatureCall)
            {
                if (IsTimerExpired(DateTime.Now, 1000))
                    break;
            }
            // IsStartStopRequested stays true for the whole retry loop and is cleared once the
            // loop ends, whether or not the stop succeeded.
            IsStartStopRequested = true;
            do
            {
                // Attempts 0 to 4 can run. After the fifth failure the loop exits and the error
                // from that last attempt is returned.
                if (retryCount == 5)
                {
                    break;
                }
                try
                {
                    response = RFIDResults.RFID_API_SUCCESS;
                    nGEApi.Commands.NGE_stop();
                    logger.Error("RFID_StopInventory:Success-------------------------------------------------------" + "RetryCount" + retryCount.ToString());
                    retryStop = false;
                    break;
                }
                catch (Zebra.NGE.API.OperationFailureException exe)
                {
                    // Each failed attempt waits 100 ms in the catch block and another 100 ms after
                    // it, about 200 ms between retries.
                    Thread.Sleep(100);
                    logger.Error("RFID_StopInventory -Retry stop call Count: " + retryCount.ToString() + " with error " + exe.Result.ToString());
                    response = ErrorHelper(exe.Result);
                    retryStop = true;
                }
                catch (Exception ex)
                {
                    Thread.Sleep(100);
                    logger.Error("RFID_StopInventory -Retry stop call Count: " + retryCount.ToString() + " with error " + ex.Message);
                    response = RFIDResults.RFID_API_UNKNOWN_ERROR;
                    retryStop = true;
                }
                Thread.Sleep(100);
                retryCount++;
            }
            while (retryStop);

            IsStartStopRequested = false;
            return response;
        }

        /// <summary>
        /// A method to obtain the Antenna Properties for a given antenna port
        /// </summary>
        /// <param name="antennaID">Antenna ID (or the port number) of the Reader</param>
        /// <param name="isConnected">Defines whether there is an antenna attached to the port (connected) or not</param>
        /// <returns>
        /// 
        /// RFID_API_SUCCESS - indicates the successful completion of the function
        /// RFID_API_UNKNOWN_ERROR - Indicates operation failed with unexpected and unknown error occured
        /// </returns>
        #region Antenna Management API
        public RFIDResults RFID_GetPhysicalAntennaProperties(UInt16 antennaID, ref bool isConnected)
        {
            // Looks up the last known connection state of the antenna port. isConnected is written
            // only when the antenna is found, and any state other than ANTENNA_CONNECTED counts as
            // not connected.
            RFIDResults retVal = RFIDResults.RFID_API_SUCCESS;

            // An empty or missing state table and an unknown antenna ID both return
            // RFID_API_UNKNOWN_ERROR, with isConnected left unchanged.
            if (rfidGlobalData.AntennaState != null &&
                rfidGlobalData.AntennaState.Count > 0)
            {
                if (rfidGlobalData.AntennaState.ContainsKey(antennaID))
                {
                    if (rfidGlobalData.AntennaState[antennaID] ==
                                           Zebra.NGE.API.ANTENNA_EVENT_TYPE.ANTENNA_CONNECTED)
                    {
                        isConnected = true;
                    }
                    else
                    {
                        isConnected = false;
                    }
                }
                else
                {
                    retVal = RFIDResults.RFID_API_UNKNOWN_ERROR;
                }
            }
            else
            {
                retVal = RFIDResults.RFID_API_UNKNOWN_ERROR;
            }

            return retVal;
        }
        #endregion

        

        #region ConnectionManagement
        /// <summary>
        /// The method attempts a connection to the device.
        /// If the connection is successful then the reader configurations are synchronized between the application host and the device.
        /// </summary>
        /// <returns>
        /// RFID_API_SUCCESS - indicates that the connection to the device has been established.
        /// RFID_READER_REGION_NOT_CONFIGURED - Indicates a failure to configure the device with the current operating region of the device.
        /// RFID_COMM_CONNECTION_ALREADY_EXISTS - Indicates a prior existing connection.
        /// RFID_API_CONNECTION_TIMEOUT - Indicates the API did not receive ReaderInfo from the remote reader/host within the timeout.
        /// RFID_READER_NOT_AVAILABLE - Indicates the device is currently unable to perform the function. It may be busy performing a reset or other function.
        /// RFID_RESPONSE_PORT_UNAVAILABLE - Indicates the API is unable to open the response TCP port (4161).
        /// RFID_COMM_CONNECTIONESTABLISHMENT_FAILURE - Indicates the API is not be able to establish an LLRP connection to the remote reader/host.
        /// RFID_COMM_CONNECTION_RESET - Indicates a connection to the reader is unexpectedly lost.
        /// RFID_INVALID_ERROR_CODE - Indicates an unexpected API error code from the underlying LLRP stack.
        /// </returns>
        public RFIDResults RFID_OpenConnection()
        {
            // Connects to the engine and then runs PostConnectInitialize. Both connection-state
            // fields are set to CONNECTED only after initialisation succeeds.
            RFIDResults result = RFIDResults.RFID_INVALID_ERROR_CODE;
            IsConnectionFromRM = false;

            try
            {
                // If the connect or initialisation throws, the catches below set the state to
                // CONNECTION_IDLE.
                nGEApi.NGE_Connect(false);
                result = PostConnectInitialize();
                if (result == RFIDResults.RFID_API_SUCCESS)
                {
                    connectionToReaderStatus = CONNECTION_STATE.CONNECTED;
                    RfidConnectionState = RfidConnectionState.CONNECTED;
                    result = RFIDResults.RFID_API_SUCCESS;

                }
                else
                {
                    // When initialisation fails, the engine link is closed again and the
                    // initialisation error is returned, with the connection-state fields left as
                    // they were.
                    nGEApi.NGE_Disconnect();
                }
            }
            catch (Zebra.NGE.API.OperationFailureException exe)
            {
                // An engine failure is reported through its mapped ErrorHelper code, while any
                // other exception is reported as RFID_COMM_NO_CONNECTION.
                RfidConnectionState = RfidConnectionState.CONNECTION_IDLE;
                result = ErrorHelper(exe.Result);
            }
            catch
            {
                result = RFIDResults.RFID_COMM_NO_CONNECTION;
                RfidConnectionState = RfidConnectionState.CONNECTION_IDLE;


            }
            return result;
        }
        #endregion

    }
}

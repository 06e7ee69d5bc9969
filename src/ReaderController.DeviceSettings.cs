/*
 * Validates and applies per-antenna radio settings, singulation, pre-filters, GPIO ports, tag
 * storage and duty cycle, and runs firmware updates and statistics reads against the reader. Most
 * methods first check their input against the capability tables in globalData.Capabilities. They
 * then return an RFIDResults code rather than throwing, and device calls go through ngeApi with
 * its OperationFailureException mapped by MapConnectionStatus. GPI and GPO ports share one GPIO
 * register: GPI port n is read as pin n, and GPO port n as pin n+2. A firmware update runs as a
 * background task whose callbacks fill globalData.statusUpdate, which GetUpdateStatus reads back,
 * and completion reconnects the reader and clears the expected-disconnect flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using rfid.api;
using System.Net.Sockets;
using Zebra.NGE.API;
using NGEAPIAdapter = rfid.api.NGEAPIAdapter;
using System.Xml.Serialization;

internal partial class ReaderController
{   
    /// <summary>
    /// Checks an antenna RF configuration in a fixed order: antenna, receive sensitivity, transmit
    /// power, frequency, RF mode, tari, then stop trigger. Each stage runs only while the result is
    /// still 0, so the first failing check decides the returned code.
    /// </summary>
    internal RFIDResults ValidateRadioConfig(ushort antennaID, AntennaRfConfigNative antennaRfConfig)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        result = ValidateAntenna(antennaID);
        // Called before any capability array below is read, and whether or not the antenna check
        // passed.
        PushCapabilities();
        if (0 == result)
        {
            // Both index checks treat the field as a zero-based position in the capability array,
            // so with 4 sensitivity values only 0 to 3 pass.
            if (antennaRfConfig.receiveSensitivityIndex < 0 || antennaRfConfig.receiveSensitivityIndex >= globalData.Capabilities.ReceiveSensitivityValues.Length)
                result = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
        }
        if (0 == result)
        {
            if (antennaRfConfig.transmitPowerIndex < 0 || antennaRfConfig.transmitPowerIndex >= globalData.Capabilities.TransmitPowerLevelValues.Length)
                result = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
        }
        if (0 == result)
        {
            // With hopping, the frequency index is matched against HopTableID values, not
            // positions, so a table holding IDs 1 and 3 rejects 2 even though it has two entries.
            if (globalData.Capabilities.IsHoppingEnabled)
            {
                // Failure is assumed until a matching ID is found, so an empty FrequencyHopInfo
                // rejects every index.
                result = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                for (UInt32 ii = 0; ii < globalData.Capabilities.FrequencyHopInfo.Length; ii++)
                {
                    if (antennaRfConfig.transmitFrequencyIndex == globalData.Capabilities.FrequencyHopInfo[(int)ii].HopTableID)
                    {
                        result = RFIDResults.RFID_API_SUCCESS;
                        break;
                    }
                }
                // Returns straight away; the later stages would be skipped anyway because the
                // result is not 0.
                if (RFIDResults.RFID_API_PARAM_OUT_OF_RANGE == result)
                {
                    return result;
                }
               
            }
            else
            {
                // Without hopping the index is one-based: with 10 fixed frequencies, 1 to 10 pass
                // and 0 or 11 fail.
                if (antennaRfConfig.transmitFrequencyIndex < 1 || antennaRfConfig.transmitFrequencyIndex > globalData.Capabilities.FixedFreqValues.Length)
                {
                    result = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                }
                else
                {
                    result = RFIDResults.RFID_API_SUCCESS;
                }
            }
        }
        if (0 == result)
        {
            // Only the first RF mode table is consulted, and the index must be a valid position in
            // it.
            if (antennaRfConfig.rfModeTableIndex >= ((RFModeTable)globalData.Capabilities.RFModes[0]).Length)
            {
                result = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
            }
        }     
        if (0 == result)
        {
            RFModeTable rfMode = (RFModeTable)globalData.Capabilities.RFModes[0];
            // A mode whose min and max tari are equal accepts only tari 0 or that exact value, and
            // anything else is a PARAM_ERROR rather than out of range. Example: min = max = 25000
            // with tari 12500 gives PARAM_ERROR.
            if (rfMode[(int)antennaRfConfig.rfModeTableIndex].maxTariValue == rfMode[(int)antennaRfConfig.rfModeTableIndex].minTariValue && antennaRfConfig.tari != 0 && antennaRfConfig.tari != rfMode[(int)antennaRfConfig.rfModeTableIndex].maxTariValue)
            {
                result = RFIDResults.RFID_API_PARAM_ERROR;
            }
            else if (antennaRfConfig.tari == 0 || (antennaRfConfig.tari <= rfMode[(int)antennaRfConfig.rfModeTableIndex].maxTariValue &&
                antennaRfConfig.tari >= rfMode[(int)antennaRfConfig.rfModeTableIndex].minTariValue))
            {
                // Tari 0 always passes; otherwise it must lie within [minTariValue, maxTariValue],
                // so for a 6250..25000 mode a tari of 30000 falls to the out-of-range branch.
                result = RFIDResults.RFID_API_SUCCESS;
            }
            else
            {
                result = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
            }
        }
        // The radio takes an antenna stop time as 16-bit milliseconds (SetAntennaOlio), so a stop
        // of 66 seconds or more cannot be sent.
        if (0 == result && antennaRfConfig.antennaStopTrigger.stopTriggerType == ANTENNA_STOP_TRIGGER_TYPE.ANTENNA_STOP_TRIGGER_TYPE_DURATION_SECS && antennaRfConfig.antennaStopTrigger.stopTriggerValue > ushort.MaxValue / 1000)
        {
            result = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
        }
        return result;
    }
    /// <summary>
    /// Copies three indices out of the stored antenna configuration. If validation or the fetch
    /// fails, the ref arguments keep the values the caller passed in.
    /// </summary>
    internal RFIDResults RFID_GetAntennaConfig(ushort antennaID, ref ushort receiveSensitivityIndex, ref ushort transmitPowerIndex, ref ushort transmitFrequencyIndex)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;

        result = ValidateAntenna(antennaID);
                
        AntennaRfConfigNative antennaRfConfig = new AntennaRfConfigNative();
        if (0 == result)
        {
            result = globalData.GetAntennaConfig(antennaID, ref antennaRfConfig);
        }
        if (0 == result)
        {
            receiveSensitivityIndex = antennaRfConfig.receiveSensitivityIndex;
            transmitPowerIndex = antennaRfConfig.transmitPowerIndex;
            transmitFrequencyIndex = antennaRfConfig.transmitFrequencyIndex;
        }        
        return result;
    }
    /// <summary>
    /// Antenna 0 skips ValidateAntenna here and is passed unchanged to SetAntennaSingulation,
    /// whereas GetSingulationControl validates every ID.
    /// </summary>
    internal RFIDResults SetSingulationControl(ushort antennaID, Antennas.SingulationControl singulationControl)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;

        // AB-flip inventory or SL_ALL needs antenna RF config support; without it the call fails
        // before the antenna is even validated.
        if (singulationControl.Action.InventoryState == INVENTORY_STATE.INVENTORY_STATE_AB_FLIP || singulationControl.Action.SLFlag == SL_FLAG.SL_ALL)
        {
            if (!globalData.Capabilities.IsAntennaRFConfigSupported)
            {              
                result = RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
                return result;
            }
        }
        if (antennaID != 0)
        {
            result = ValidateAntenna(antennaID);
        }

        if (0 == result)
        {
            bool stateAwareSupported = globalData.Capabilities.IsTagInventoryStateAwareSingulationSupported;
            // A state-aware action is refused when the reader does not report state-aware
            // singulation, and nothing is sent.
            if (singulationControl.Action.PerformStateAwareSingulationAction && !stateAwareSupported)
            {
                result = RFIDResults.RFID_API_PARAM_ERROR;
            }
            if (0 == result)
            {
                // The settings reach globalData only after the capability checks and the antenna
                // validation have all passed.
                result = globalData.SetAntennaSingulation(antennaID, singulationControl);
            }
        }

        return result;
    }
    /// <summary>
    /// The antenna is validated in every case, including ID 0, and the control is filled only after
    /// that check passes.
    /// </summary>
    internal RFIDResults GetSingulationControl(ushort antennaID, ref Antennas.SingulationControl singulationControl)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        result = ValidateAntenna(antennaID);

        if (0 == result)
        {
            result = globalData.GetAntennaSingulation(antennaID, ref singulationControl);
        }
        return result;
    }
    /// <summary>
    /// Rejects a null filter, a non-zero bit count with no pattern, or a negative index, logging
    /// each case. A zero bit count with a null pattern passes through to globalData.AddPreFilter.
    /// </summary>
    internal RFIDResults AddPreFilter(ushort antennaID, ref PreFilters.PreFilter preFilter)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        if (preFilter == null)
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Error Code:" + result.ToString("f") + "PreFilter is NULL");
        }
        else if (preFilter.TagPatternBitCount != 0 && preFilter.TagPattern == null)
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Error Code:" + result.ToString("f") + "TagPattern is NULL");
        }
        else if (preFilter.FilterIndex < 0)
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Error Code:" + result.ToString("f") + "FilterIndex is NULL");
        }
        else
        {
            // The result from globalData is returned unchanged.
            result = globalData.AddPreFilter(antennaID, preFilter);
            return result;
        }

        return result;
    }
    /// <summary>
    /// No antenna or index check is done at this layer; the outcome is whatever
    /// globalData.DeletePreFilter returns.
    /// </summary>
    internal RFIDResults DeletePreFilter(ushort antennaID, uint filterIndex)
    {
        return globalData.DeletePreFilter(antennaID, filterIndex);
    }
    /// <summary>
    /// Marks a GPI port enabled or disabled in the cached globalData.GpiPorts list. Any non-zero
    /// gpiEnable counts as enabled through Convert.ToBoolean, and port numbers are one-based, from
    /// 1 to NumGPIPorts.
    /// </summary>
    internal RFIDResults EnableGpiPort(UInt32 port, byte gpiEnable)
    {
        UInt32 portNumber = port;
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        if (portNumber <= 0 || portNumber > globalData.Capabilities.NumGPIPorts)
        {
            result = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
            logger.Error("Error Code:" + result.ToString("f") + " port " + portNumber + "  is out of range [1-" + globalData.Capabilities.NumGPIPorts + "]");
        }
        if (RFIDResults.RFID_API_SUCCESS == result)
        {
            try
            {
                if (globalData.GpiPorts != null && globalData.GpiPorts.Count > 0)
                {
                    // The list is searched by PortInfo.Index, not by position, so a port inside
                    // the capability range can still be missing from the list and fail.
                    PortInfo gpiPort = globalData.GpiPorts.FirstOrDefault(i => i.Index == portNumber);
                    if (gpiPort != null)
                    {
                        gpiPort.IsEnabled = Convert.ToBoolean(gpiEnable);
                        // The cached state is reset to unknown; GetGpiPortState reads the live pin
                        // rather than this field.
                        gpiPort.PortState = Zebra.NGE.API.PORT_STATE.GPI_PORT_STATE_UNKNOWN;
                    }
                    else
                    {
                        result = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                        logger.Error("Error Code:" + result.ToString("f") + "portNumber " + portNumber + "is not available in GPIPorts list");
                    }
                }
                else
                {
                    // A null or empty port list means no port can be changed, and this is reported
                    // as a set failure rather than a range error.
                    result = RFIDResults.RFID_CONFIG_SET_FAILED;
                    logger.Error("Error Code:" + result.ToString("f") + " GPIPorts list is not populate");
                }
            }
            catch (Exception)
            {
                // Any exception during the lookup or the update is reported as a set failure.
                result = RFIDResults.RFID_CONFIG_SET_FAILED;
                logger.Error("Error Code:" + result.ToString("f") + " Failed to Enable GPI Pin" + portNumber);
            }
        }
        return result;
    }
    /// <summary>
    /// Reports the cached enable flag together with a live pin read. Unlike EnableGpiPort there is
    /// no range check against NumGPIPorts, only the lookup by Index.
    /// </summary>
    internal RFIDResults GetGpiPortState(UInt32 port, ref byte isGpiEnabled, ref GPI_PORT_STATE portState)
    {
        UInt32 portNumber = port;
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
       
        // With a null or empty list the method returns success and leaves both outputs as they
        // were passed in.
        if (globalData.GpiPorts != null && globalData.GpiPorts.Count > 0)
        {
            PortInfo gpiPort = globalData.GpiPorts.FirstOrDefault(n => n.Index == portNumber);
            if (gpiPort != null)
            {
                isGpiEnabled = Convert.ToByte(gpiPort.IsEnabled ? 1 : 0);
                // GPI port n is read as pin n, that is register bit n-1, so port 1 is bit 0.
                ReadGpioPin((int)portNumber, ref portState);
            }
            else
            {
                result = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                logger.Error("Error Code:" + result.ToString("f") + "portNumber " + portNumber + "is not available in GPIPorts list");
            }
        }
        return result;
    }
    /// <summary>
    /// Reads the whole GPIO register and tests bit gpioPin-1, so pins are one-based: pin 3 tests
    /// mask 0x04. On failure portState is left unchanged and the mapped error is returned.
    /// </summary>
    private RFIDResults ReadGpioPin(int gpioPin, ref GPI_PORT_STATE portState)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        try
        {
            GpioReadWrite gpioReadWrite = new GpioReadWrite();
            ngeApi.Params.GpioReadWrite.Get(gpioReadWrite);
            if ((byte)((gpioReadWrite.GpioRdWrt & (1 << (gpioPin - 1)))) > 0)
            {
                portState = GPI_PORT_STATE.GPI_PORT_STATE_HIGH;
            }
            else
            {
                portState = GPI_PORT_STATE.GPI_PORT_STATE_LOW;
            }
        }
        catch (Zebra.NGE.API.OperationFailureException ex)
        {
            result = MapConnectionStatus(ex.Result);
            logger.Error("Faild to get GPO status. Error: " + ex.Result.ToString("f"));
        }
        catch (Exception ex)
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Faild to get GPO status." + ex.Message);
        }
        return result;
    }
    /// <summary>
    /// GPO ports are one-based and become GPIO pins by adding 2: GPO 1 is read as pin 3 (bit 2) and
    /// GPO 2 as pin 4 (bit 3).
    /// </summary>
    internal RFIDResults GetGpoPortState(UInt32 portNumber, ref byte portState)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        if (portNumber <= 0 || portNumber > globalData.Capabilities.NumGPOPorts)
        {
            result = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
            logger.Error("port: " + portNumber + " is out of range [1-" + globalData.Capabilities.NumGPOPorts + "]");
        }
        if (RFIDResults.RFID_API_SUCCESS == result)
        {
            GPI_PORT_STATE gpoState = GPI_PORT_STATE.GPI_PORT_STATE_UNKNOWN;
            result = ReadGpioPin((int)(portNumber + 2), ref gpoState);
            // Anything other than HIGH is reported as 0, including a failed read that leaves the
            // state UNKNOWN.
            if (gpoState == GPI_PORT_STATE.GPI_PORT_STATE_HIGH)
            {
                portState = 1;
            }
            else
            {
                portState = 0;
            }
        }
        return result;
    }
    /// <summary>
    /// Drives one GPO output. It validates the one-based port, turns it into a GPIO pin by adding
    /// 2, writes that pin's direction bit, and then writes the value bit.
    /// </summary>
    internal RFIDResults SetGpoPortState(int portNumber, byte gpoState)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        if (portNumber <= 0 || portNumber > globalData.Capabilities.NumGPOPorts)
        {
            result = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
            logger.Error("port: " + portNumber + " is out of range [1-" + globalData.Capabilities.NumGPOPorts + "]");
        }
        // The shift happens even for an out-of-range port, but nothing below runs unless
        // validation passed.
        portNumber = portNumber + 2;
        if (RFIDResults.RFID_API_SUCCESS == result)
        {
            // Direction is written first; if that fails, the value is never written.
            result = SetGpioDirection(portNumber);
            if (RFIDResults.RFID_API_SUCCESS == result)
            {
                byte gpo_mask = 0;
                // The value goes in bit pin-1, and bit pin+3 (the same bit SetGpioDirection
                // writes) is also set. Example: port 1 with state 1 gives pin 3 and mask 0x04 |
                // 0x40 = 0x44, while state 0 gives 0x40.
                gpo_mask |= (byte)(gpoState << (portNumber - 1));
                gpo_mask |= (byte)(1 << (portNumber + 3));
                GpioReadWrite gpioReadWrite = new GpioReadWrite();
                try
                {
                    gpioReadWrite.GpioRdWrt = gpo_mask;
                    // The mask is sent as the full GpioRdWrt value; it is built from zero, not
                    // from a prior register read.
                    ngeApi.Params.GpioReadWrite.Set(gpioReadWrite);
                }
                catch (Zebra.NGE.API.OperationFailureException exc)
                {
                    result = MapConnectionStatus(exc.Result);
                    logger.Error("Faild to get GPO status. Error: " + exc.Result.ToString("f"));
                }
                catch (Exception exc)
                {
                    result = RFIDResults.RFID_API_PARAM_ERROR;
                    logger.Error("Faild to Set GPO status. " + result.ToString("f") + exc.Message);
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Sends a direction byte with only bit gpioPin+3 set, so pin 4 gives 1 &lt;&lt; 7 = 0x80. No
    /// other direction bit is set in the value written.
    /// </summary>
    private RFIDResults SetGpioDirection(int gpioPin)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        GpioDir gpioDir = new GpioDir();
        byte gpo_mask = 0;
        try
        {
            gpo_mask = 0;
            gpo_mask |= (byte)(1 << (gpioPin + 3));
            gpioDir.gpioDir = gpo_mask;
            ngeApi.Commands.NGE_setParam(Parameters.BIN_PARAM_GPIO_DIR, gpioDir.gpioDir);

        }
        catch (Zebra.NGE.API.OperationFailureException exc)
        {
            result = MapConnectionStatus(exc.Result);
            logger.Error("Faild to get GPO status. Error: " + exc.Result.ToString("f"));
        }
        catch (Exception exc)
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Faild to Set  GPIO Direction. " + result.ToString("f") + exc.Message);
        }
        return result;
    }
    /// <summary>
    /// Translates the NGE port state to the rfid.api enum by name; a value outside the three listed
    /// cases yields HIGH, the initial value.
    /// </summary>
    private GPI_PORT_STATE ConvertPortState(PORT_STATE portState)
    {
        GPI_PORT_STATE result = GPI_PORT_STATE.GPI_PORT_STATE_HIGH;
        switch (portState)
        {
            case PORT_STATE.GPI_PORT_STATE_HIGH:
                result = GPI_PORT_STATE.GPI_PORT_STATE_HIGH;
                break;
            case PORT_STATE.GPI_PORT_STATE_LOW:
                result = GPI_PORT_STATE.GPI_PORT_STATE_LOW;
                break;
            case PORT_STATE.GPI_PORT_STATE_UNKNOWN:
                result = GPI_PORT_STATE.GPI_PORT_STATE_UNKNOWN;
                break;
        }
        return result;
    }
    /// <summary>
    /// Returns 0 whatever globalData.GetTagStorageSettings does, because its outcome is not read.
    /// </summary>
    internal RFIDResults GetTagStorageSettings(ref rfid.api.TagStorageSettings tagStorageSettings)
    {
        RFIDResults result = 0;
        globalData.GetTagStorageSettings(ref tagStorageSettings);
        return result;
    }
    /// <summary>
    /// Checks run in order, and the first failure is logged and returned. The memory bank size must
    /// be positive and even, so 64 passes and 63 fails.
    /// </summary>
    internal RFIDResults SetTagStorageSettings(rfid.api.TagStorageSettings tagStorageSettings)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;

        if (tagStorageSettings == null)
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Error Code:" + result.ToString("f") + " TagStorageSettings is a null");
        }
        else if (tagStorageSettings.MaxTagCount <= 0)
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Error Code:" + result.ToString("f") + " Max Tag count should be > 0");
        }
        else if (tagStorageSettings.MaxSizeMemoryBank <= 0)
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Error Code:" + result.ToString("f") + " Max size of the memory bank should be > 0");
        }
        else if (tagStorageSettings.MaxSizeMemoryBank % 2 != 0)
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Error Code:" + result.ToString("f") + " Max size of the memory bank expected in multiples of 2");
        }
        else if (tagStorageSettings.MaxTagIDLength <= 0)
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
            logger.Error("Error Code:" + result.ToString("f") + " Max size of the EPC bank should be > 0");
        }
        else
        {
            // The full settings are stored locally, but only MaxTagCount is sent to ngeApi.
            globalData.SetTagStorageSettings(tagStorageSettings);
            ngeApi.SetTagStorageSettings(tagStorageSettings.MaxTagCount);
        }
        return result;
    }
    /// <summary>
    /// Reads the current duty cycle percentage from the device and returns its position in
    /// DutyCycleValues. Example: with values {10, 50, 100} and a reading of 50, the index is 1.
    /// </summary>
    internal RFIDResults GetDutyCycle(out ushort dutyCycleIndex)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        // The out value is set to 0 first so every return path assigns it; this is also the value
        // the range check below sees.
        dutyCycleIndex = 0;
        DutyCycle dutyCycle = new DutyCycle();
        // A null or empty capability list marks duty cycle as unsupported, here and in
        // SetDutyCycle.
        if (globalData.Capabilities.DutyCycleValues == null || globalData.Capabilities.DutyCycleValues.Length == 0)
        {
            result = RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }
        else if (dutyCycleIndex < 0 || dutyCycleIndex > globalData.Capabilities.DutyCycleValues.Length)
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
        }

        if (RFIDResults.RFID_API_SUCCESS == result)
        {
            // Only OperationFailureException and InvalidUsageException are caught; any other
            // exception reaches the caller.
            try
            {
                ngeApi.Params.DutyCycle.Get(dutyCycle);
                // The device percentage is looked up by value, so the order of DutyCycleValues
                // defines the index reported.
                dutyCycleIndex = (ushort)globalData.Capabilities.DutyCycleValues.ToList().IndexOf((ushort)dutyCycle.Percentage);
            }
            catch (Zebra.NGE.API.OperationFailureException e)
            {
                result = MapConnectionStatus(e.Result);
                string error = "Faild to get duty cycle. Error: " + e.Result.ToString("f");
                logger.Error(error);
            }
            catch (Zebra.NGE.API.InvalidUsageException e)
            {
                result = MapConnectionStatus(e.Result);
                string error = "Faild to get duty cycle. Error: " + e.Result.ToString("f");
                logger.Error(error);
            }
        }
        return result;
    }
    /// <summary>
    /// The index is zero-based, from 0 to Length-1, and selects a percentage from DutyCycleValues
    /// to send. With {10, 50, 100}, index 2 sends 100.
    /// </summary>
    internal RFIDResults SetDutyCycle(ushort dutyCycleIndex)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        if (globalData.Capabilities.DutyCycleValues == null || globalData.Capabilities.DutyCycleValues.Length == 0)
        {
            result = RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
        }
        else if (dutyCycleIndex < 0 || dutyCycleIndex >= globalData.Capabilities.DutyCycleValues.Length)
        {
            result = RFIDResults.RFID_API_PARAM_ERROR;
        }

        if (RFIDResults.RFID_API_SUCCESS == result)
        {
            ushort dutyCycleValue = globalData.Capabilities.DutyCycleValues[dutyCycleIndex];
            try
            {
                // The ushort percentage is cast to a byte for DutyCycle.Set, which keeps its low 8
                // bits.
                byte dutyCycle = (byte)dutyCycleValue;
                ngeApi.Params.DutyCycle.Set(dutyCycle);
            }
            catch (Zebra.NGE.API.OperationFailureException e)
            {
                result = MapConnectionStatus(e.Result);
                string error = "Faild to set duty cycle. Error: " + e.Result.ToString("f");
                logger.Error(error);
            }
            catch (Zebra.NGE.API.InvalidUsageException e)
            {
                result = MapConnectionStatus(e.Result);
                string error = "Faild to set duty cycle. Error: " + e.Result.ToString("f");
                logger.Error(error);
            }
        }
        return result;
    }
    /// <summary>
    /// Starts a firmware update in the background and returns at once; progress arrives through the
    /// update callbacks. The expected-disconnect flag is set first so the reboot is not treated as
    /// a lost connection. An update that throws ends at 100 percent with an "Error:" status.
    /// </summary>
    public RFIDResults UpdateSoftware(SoftwareUpdateInfo softwareUpdateInfo)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        // Cleared again either by the task's catch or by OnUpdateCompleted, whichever ends the
        // update.
        ngeApi.DisconnectExpected = true;
        // A fresh status object is made before the task runs, so GetUpdateStatus and the callbacks
        // never see a previous update's percentage or error.
        globalData.statusUpdate = new UpdateStatus();
        Task downloadtask = new Task(() =>
        {
            try
            {
                // Runs on the task, off the caller's thread, with HostName as the only argument.
                ngeApi.Commands.NGE_fwUpdateDatFile(softwareUpdateInfo.HostName);
            }
            catch (Exception ex)
            {
                logger.Error("Faild to update firmware: " + ex.Message);
                globalData.statusUpdate.status = "Error: " + ex.Message;
                globalData.statusUpdate.percentComplete = 100;
                ngeApi.DisconnectExpected = false;
            }
        });

        // The task is started but never awaited, so this method returns success even if the update
        // later fails.
        downloadtask.Start();
        return result;
    }
    /// <summary>
    /// Copies the shared status into the caller's object, then throws once the update has finished
    /// with a status containing "Error:". The thrown message has that marker removed, so "Error:
    /// timeout" becomes " timeout".
    /// </summary>
    public RFIDResults GetUpdateStatus(UpdateStatus updateStatus)
    {
        updateStatus.percentComplete = globalData.statusUpdate.percentComplete;
        updateStatus.status = globalData.statusUpdate.status;
        if (globalData.statusUpdate.percentComplete == 100 && updateStatus.status.IndexOf("Error:") > -1)
        {
             throw new rfid.api.OperationFailureException(updateStatus.status.Replace("Error:",""), RFIDResults.RFID_RM_NO_UPDATION_IN_PROGRESS, false);
        }

        return RFIDResults.RFID_API_SUCCESS;
    }
    /// <summary>
    /// The double is truncated, so 42.7 percent is stored as 42.
    /// </summary>
    private void OnUpdateProgress(object sender, double percentage)
    {
        globalData.statusUpdate.percentComplete = (uint)percentage;
    }
    /// <summary>
    /// Handles the device's final update code: 0 and 19 reconnect, and any other code marks the
    /// connection lost without reconnecting. In every case the update ends at 100 percent and the
    /// expected-disconnect flag is cleared.
    /// </summary>
    private void OnUpdateCompleted(object sender, byte updateStatus)
    {
        // Reset before ReconnectReader, which counts its own attempts starting from here.
        reconnectRetryCount = 0;       
        if (updateStatus == 0)
        {
            ReconnectReader();
            Zebra.NGE.API.ReleaseVersion rv = new Zebra.NGE.API.ReleaseVersion();
            try
            {
                Zebra.NGE.API.PixieModelInfo pmi = new Zebra.NGE.API.PixieModelInfo();
                // After a successful update the revision string is read again, so firmwareRevision
                // and the capabilities report the new firmware.
                ngeApi.Commands.NGE_getParam(Parameters.BIN_PARAM_PRODUCT_REV_STR, pmi);

                if (globalData != null && globalData.Capabilities != null)
                {
                    firmwareRevision = pmi.RevStr;
                    globalData.Capabilities.firmwareVersion = pmi.RevStr;
                }
                // If the revision read throws, this message is skipped and the status keeps the
                // last text set by OnUpdateMessage.
                globalData.statusUpdate.status = "Firmware Update Successful, Device rebooted successfully";
            }
            catch (Zebra.NGE.API.OperationFailureException)
            {
                
            }

        }
        else if (updateStatus == 19)
        {
            ReconnectReader();
            // This text starts with "Error:", so GetUpdateStatus throws for it once
            // percentComplete is 100.
            globalData.statusUpdate.status = "Error: Firmware image already up-to-date, Device rebooted successfully";
        }
        else
        {
            ConnectionState = RfidConnectionState.CONNECTION_LOST;
        }
        globalData.statusUpdate.percentComplete = 100;
        ngeApi.DisconnectExpected = false;
    }
    /// <summary>
    /// Retries by recursion. The counter grows before each try, and another try follows a failure
    /// while the counter is at most 3, so starting from 0 there are at most four attempts. A
    /// failure on the last attempt is swallowed.
    /// </summary>
    private void ReconnectReader()
    {
        try
        {
            reconnectRetryCount++;
            ngeApi.TryReconnect(baudRate);
        }
        catch
        {
            if (reconnectRetryCount <= 3)
            {
                ReconnectReader();
            }
        }
    }
    /// <summary>
    /// Overwrites the status text. A message containing "Error:" makes GetUpdateStatus throw once
    /// percentComplete reaches 100.
    /// </summary>
    private void OnUpdateMessage(object sender, string message)
    {
        globalData.statusUpdate.status = message;
    }
    /// <summary>
    /// Reads 13 counters, each as a parameter ID equal to a base plus antennaID; for example,
    /// antenna 2 reads BIN_PARAM_STAT_READ_COUNT_SUCCESS + 2. Each read has its own try, so one
    /// failure does not stop the rest.
    /// </summary>
    public RFIDResults GetReaderStats(ushort antennaID, ref ReaderStatistics readerStats)
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        // A new object replaces the caller's, so any counter whose read fails keeps its default
        // value.
        readerStats = new ReaderStatistics();
        // One ValueObject is reused for every read, and each counter copies Uint32Value right
        // after its own call.
        ValueObject refObject = new ValueObject();
        try
        {
            ngeApi.Commands.NGE_getParam((ushort)(Parameters.BIN_PARAM_STAT_IDENTIFICATION_COUNT + antennaID), refObject);
            readerStats.identifiedSuccessCount = refObject.Uint32Value;
        }
        catch (Zebra.NGE.API.OperationFailureException exc)
        {
            // Only OperationFailureException changes the result, and a later failure overwrites an
            // earlier one, so the returned code comes from the last failing read. Other exceptions
            // are only logged.
            result = MapConnectionStatus(exc.Result);
            logger.Error("Faild to GetReaderStats IdentifiedSuccessCount: " + exc.Result.ToString("f"));
        }
        catch (Exception exc)
        {
            logger.Error("Faild to GetReaderStats IdentifiedSuccessCount: " + exc.Message);
        }
        try
        {
            ngeApi.Commands.NGE_getParam((ushort)(Parameters.BIN_PARAM_STAT_READ_COUNT_SUCCESS + antennaID), refObject);
            readerStats.readSuccessCount = refObject.Uint32Value;
        }
        catch (Zebra.NGE.API.OperationFailureException exc)
        {
            result = MapConnectionStatus(exc.Result);
            logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_READ_COUNT_SUCCESS: " + exc.Result.ToString("f"));
        }
        catch (Exception exc)
        {
            logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_READ_COUNT_SUCCESS: " + exc.Message);
        }
        try
        {
            ngeApi.Commands.NGE_getParam((ushort)(Parameters.BIN_PARAM_STAT_READ_COUNT_FAIL + antennaID), refObject);
            readerStats.readFailureCount = refObject.Uint32Value;

        }
        catch (Zebra.NGE.API.OperationFailureException exc)
        {
            result = MapConnectionStatus(exc.Result);
            logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_READ_COUNT_FAIL: " + exc.Result.ToString("f"));
        }
        catch (Exception exc)
        {
            logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_READ_COUNT_FAIL: " + exc.Message);
        }
        try
        {
            ngeApi.Commands.NGE_getParam((ushort)(Parameters.BIN_PARAM_STAT_WRITE_COUNT_SUCCESS + antennaID), refObject);
            readerStats.writeSuccessCount = refObject.Uint32Value;

        }
        catch (Zebra.NGE.API.OperationFailureException exc)
        {
            result = MapConnectionStatus(exc.Result);
            logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_WRITE_COUNT_SUCCESS: " + exc.Result.ToString("f"));
        }
        catch (Exception exc)
        {
            logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_WRITE_COUNT_SUCCESS: " + exc.Message);
        }
        try
        {
            ngeApi.Commands.NGE_getParam((ushort)(Parameters.BIN_PARAM_STAT_WRITE_COUNT_FAIL + antennaID), refObject);
            readerStats.writeFailureCount = refObject.Uint32Value;

        }
        catch (Zebra.NGE.API.OperationFailureException exc)
        {
            result = MapConnectionStatus(exc.Result);
            logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_WRITE_COUNT_FAIL: " + exc.Result.ToString("f"));
        }
        catch (Exception exc)
        {
            logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_WRITE_COUNT_FAIL: " + exc.Message);
        }
        try
        {
            ngeApi.Commands.NGE_getParam((ushort)(Parameters.BIN_PARAM_STAT_LOCK_COUNT_SUCCESS + antennaID), refObject);
            readerStats.intLockSuccessCount = refObject.Uint32Value;

        }
        catch (Zebra.NGE.API.OperationFailureException exc)
        {
            result = MapConnectionStatus(exc.Result);
            logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_LOCK_COUNT_SUCCESS: " + exc.Result.ToString("f"));
        }
        catch (Exception exc)
        {
            logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_LOCK_COUNT_SUCCESS: " + exc.Message);
        }
        try
        {
            ngeApi.Commands.NGE_getParam((ushort)(Parameters.BIN_PARAM_STAT_LOCK_COUNT_FAIL + antennaID), refObject);
            readerStats.intLockFailCount = refObject.Uint32Value;

        }
        catch (Zebra.NGE.API.OperationFailureException exc)
        {
            result = MapConnectionStatus(exc.Result);
            logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_LOCK_COUNT_FAIL: " + exc.Result.ToString("f"));
        }
        catch (Exception exc)
        {
            logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_LOCK_COUNT_FAIL: " + exc.Message);
        }
        try
        {
            ngeApi.Commands.NGE_getParam((ushort)(Parameters.BIN_PARAM_STAT_FWD_PWR_HI_COUNT + antennaID), refObject);
            readerStats.forwardPwrHiCount = refObject.Uint32Value;

        }
        catch (Zebra.NGE.API.OperationFailureException exc)
        {
            result = MapConnectionStatus(exc.Result);
            logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_FWD_PWR_HI_COUNT: " + exc.Result.ToString("f"));
        }
        catch (Exception exc)
        {
            logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_FWD_PWR_HI_COUNT: " + exc.Message);
        }
        try
        {
            ngeApi.Commands.NGE_getParam((ushort)(Parameters.BIN_PARAM_STAT_FWD_PWR_LO_COUNT + antennaID), refObject);
            readerStats.forwardPwrLowCount = refObject.Uint32Value;

        }
        catch (Zebra.NGE.API.OperationFailureException exc)
        {
            result = MapConnectionStatus(exc.Result);
            logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_FWD_PWR_LO_COUNT: " + exc.Result.ToString("f"));
        }
        catch (Exception exc)
        {
            logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_FWD_PWR_LO_COUNT: " + exc.Message);
        }
        try
        {
            ngeApi.Commands.NGE_getParam((ushort)(Parameters.BIN_PARAM_STAT_PA_TEMP_HI_COUNT + antennaID), refObject);
            readerStats.antennaTempHiCount = refObject.Uint32Value;

        }
        catch (Zebra.NGE.API.OperationFailureException exc)
        {
            result = MapConnectionStatus(exc.Result);
            logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_PA_TEMP_HI_COUNT: " + exc.Result.ToString("f"));
        }
        catch (Exception exc)
        {
            logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_PA_TEMP_HI_COUNT: " + exc.Message);
        }
        try
        {
            ngeApi.Commands.NGE_getParam((ushort)(Parameters.BIN_PARAM_STAT_PA_TEMP_CRIT_COUNT + antennaID), refObject);
            readerStats.antennaTempHighShutdownCount = refObject.Uint32Value;

        }
        catch (Zebra.NGE.API.OperationFailureException exc)
        {
            result = MapConnectionStatus(exc.Result);
            logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_PA_TEMP_CRIT_COUNT: " + exc.Result.ToString("f"));
        }
        catch (Exception exc)
        {
            logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_PA_TEMP_CRIT_COUNT: " + exc.Message);
        }
        try
        {
            ngeApi.Commands.NGE_getParam((ushort)(Parameters.BIN_PARAM_STAT_DATABASE_WARN_COUNT + antennaID), refObject);
            readerStats.warningCount = refObject.Uint32Value;

        }
        catch (Zebra.NGE.API.OperationFailureException exc)
        {
            result = MapConnectionStatus(exc.Result);
            logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_DATABASE_WARN_COUNT: " + exc.Result.ToString("f"));
        }
        catch (Exception exc)
        {
            logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_DATABASE_WARN_COUNT: " + exc.Message);
        }
        try
        {
            ngeApi.Commands.NGE_getParam((ushort)(Parameters.BIN_PARAM_STAT_DATABASE_ERR_COUNT + antennaID), refObject);
            readerStats.errorCount = refObject.Uint32Value;

        }
        catch (Zebra.NGE.API.OperationFailureException exc)
        {
            result = MapConnectionStatus(exc.Result);
            logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_DATABASE_ERR_COUNT: " + exc.Result.ToString("f"));
        }
        catch (Exception exc)
        {
            logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_DATABASE_ERR_COUNT: " + exc.Message);
        }
        return result;
    }
    /// <summary>
    /// Only an OperationFailureException changes the returned code; any other exception is logged
    /// and success is still returned.
    /// </summary>
    public RFIDResults ClearReaderStats()
    {
        RFIDResults result = RFIDResults.RFID_API_SUCCESS;
        try
        {
            ngeApi.Commands.NGE_setParam(49152, 0);
             
        }
        catch (Zebra.NGE.API.OperationFailureException exc)
        {
            result = MapConnectionStatus(exc.Result);
            logger.Error("Faild to ClearReaderStats : " + exc.Result.ToString("f"));
        }
        catch (Exception exc)
        {
            logger.Error("Faild to ClearReaderStats: " + exc.Message);
        }
        return result;
    }

    /// <summary>
    /// Probes every serial port by opening an NGEApi on it at the given baud rate and asking for
    /// the firmware version; only ports that answer without throwing are listed. Returns
    /// RFID_NO_COM_PORT_AVAILABLE when none answer, including when no ports exist.
    /// </summary>
    public static RFIDResults RFID_GetAvailableCOMPorts(ref List<string> comPorts, int baudrate)
    {
        RFIDResults rs = RFIDResults.RFID_API_SUCCESS;
        bool isComport = false;
        // The caller's list is replaced, so it is empty rather than null when no port answers.
        comPorts = new List<string>();
        string[] ports = Zebra.NGE.API.SerialPort.GetAvailableCOMPorts();
        if (ports != null && ports.Length > 0)
        {
            foreach (string item in ports)
            {
                try
                {
                    Zebra.NGE.API.NGEApi nge = new Zebra.NGE.API.NGEApi(item, baudrate);
                    // Any exception from opening the port or from the version query drops that
                    // port from the list.
                    nge.GetFirmwareVersion();
                    comPorts.Add(item);
                    isComport = true;
                }
                catch
                {
                    logger.Error("RFID_GetAvailableCOMPorts Faild:" + DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt"));
                }
            }
        }
        if (isComport)
        {
            rs = RFIDResults.RFID_API_SUCCESS;
        }
        else
        {
            rs = RFIDResults.RFID_NO_COM_PORT_AVAILABLE;
        }
        logger.Error("RFID_GetAvailableCOMPorts ends:" + DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt"));
        return rs;
    }
    /// <summary>
    /// Sets board-specific sizes. For this board type, maxNumberOfAntennas comes from the port list
    /// built from the antenna count, with a single antenna when the query fails. The FX9600 types
    /// only set the port count, and other types leave all fields unchanged.
    /// </summary>
    private void InitializeRadioBoard(NGEAPIAdapter.RADIO_BOARD_TYPE boardType)
    {
        switch (boardType)
        {
            case NGEAPIAdapter.RADIO_BOARD_TYPE.RADIO_BOARD_TYPE_PIXIE:
                try
                {
                    Zebra.NGE.API.PixieModelInfo pmi = new Zebra.NGE.API.PixieModelInfo();
                    ngeApi.Commands.NGE_getParam(Parameters.BIN_PARAM_CFG_NUM_ANTENNAS, pmi);                    
                    // The antenna count is BuildPortList's return value, not the raw count read
                    // from the board.
                    maxNumberOfAntennas = (UInt16)BuildPortList(pmi.NumOfAntennas);                    
                }
                catch
                {                    
                    maxNumberOfAntennas = (UInt16)BuildPortList(1);
                }
                maxNumberOfGpi = 2;
                maxNumberOfGpo = 2;
                maxNumOperationsInAccessSequence = 8;
                maxNumPreFilters = 32;
                break;
            case NGEAPIAdapter.RADIO_BOARD_TYPE.RADIO_BOARD_TYPE_FX9600_PORT_4:
                maxNumberOfAntennas = 4;
                break;
            case NGEAPIAdapter.RADIO_BOARD_TYPE.RADIO_BOARD_TYPE_FX9600_PORT_8:
                maxNumberOfAntennas = 8;
                break;
            default:
                break;
        }
    }
}

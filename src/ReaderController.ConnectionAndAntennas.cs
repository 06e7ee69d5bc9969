using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using rfid.api;
using Zebra.NGE.API;
using rfid.api.NGEAPIAdapter;
using TagData = rfid.api.TagData;
using MEMORY_BANK = rfid.api.MEMORY_BANK;
using ACCESS_OPERATION_CODE = rfid.api.ACCESS_OPERATION_CODE;
using ACCESS_OPERATION_STATUS = rfid.api.ACCESS_OPERATION_STATUS;

/// <summary>
/// Connection, tag report, antenna and capability methods that NgeRfidApi calls. They come from the
/// older copy of this class (rfid/api/NGEAPIAdapter/NGEAdapter.3.cs and NGEAdapter.4.cs), adapted to
/// this class's fields and helpers.
/// </summary>
internal partial class ReaderController
{
    #region ConnectionManagement
    /// <summary>
    /// Connects to the device and synchronizes the reader configuration with it. The state is marked
    /// connected only when both succeed; a failed initialization closes the link again.
    /// </summary>
    public RFIDResults RFID_OpenConnection()
    {
        RFIDResults result = RFIDResults.RFID_INVALID_ERROR_CODE;
        // Cleared on every attempt, so this connection is not treated as one made through reader
        // management.
        isConnectionFromRm = false;

        try
        {
            ngeApi.DisconnectExpected = false;
            ngeApi.NGE_Connect(false);
            result = PostConnectInitialize();
            if (result == RFIDResults.RFID_API_SUCCESS)
            {
                connectionState = CONNECTION_STATE.CONNECTED;
                ConnectionState = RfidConnectionState.CONNECTED;
            }
            else
            {
                // The connection state is left unchanged here, only the engine link is closed.
                ngeApi.NGE_Disconnect();
            }
        }
        catch (Zebra.NGE.API.OperationFailureException exe)
        {
            ConnectionState = RfidConnectionState.CONNECTION_IDLE;
            result = MapConnectionStatus(exe.Result);
        }
        catch
        {
            result = RFIDResults.RFID_COMM_NO_CONNECTION;
            ConnectionState = RfidConnectionState.CONNECTION_IDLE;
        }
        return result;
    }

    /// <summary>
    /// Opens the link for reader management and marks the controller as connected. If post-connect
    /// initialisation fails, the controller gets a fresh, empty RfidGlobalData and still reports
    /// success and CONNECTED. A reader failure disconnects and is mapped to an RFIDResults code.
    /// </summary>
    public RFIDResults RFID_OpenConnectionToReaderManagement(int baudrate, string comPort)
    {
        RFIDResults rfidStatus = RFIDResults.RFID_INVALID_ERROR_CODE;
        // Set before the try block, so it stays true even when connecting fails.
        isConnectionFromRm = true;
        try
        {
            if (ngeApi == null)
            {
                ngeApi = new NGEApi(comPort, baudrate);
            }
            ngeApi.DisconnectExpected = false;
            ngeApi.NGE_Connect(false);

            rfidStatus = PostConnectInitialize();
            if (rfidStatus != RFIDResults.RFID_API_SUCCESS)
            {
                globalData = new RfidGlobalData();
                rfidStatus = RFIDResults.RFID_API_SUCCESS;
            }
            connectionState = CONNECTION_STATE.CONNECTED;
            ConnectionState = RfidConnectionState.CONNECTED;
        }
        catch (Zebra.NGE.API.OperationFailureException e)
        {
            // The status comes from the connect failure, not from the disconnect.
            RFID_Disconnect();
            rfidStatus = MapConnectionStatus(e.Result);
        }

        return rfidStatus;
    }

    /// <summary>
    /// Closes the link. The port closing is announced to the packet thread first, so a plain
    /// disconnect does not raise a disconnection event. The controller keeps its NGEApi and global
    /// data, so a later RFID_OpenConnection reopens the same port. A failure while closing still
    /// leaves the state IDLE and returns the mapped error code.
    /// </summary>
    public RFIDResults RFID_Disconnect()
    {
        RFIDResults rfidStatus = RFIDResults.RFID_API_SUCCESS;
        try
        {
            ngeApi.DisconnectExpected = true;
            ngeApi.NGE_Disconnect();
            connectionState = CONNECTION_STATE.CONNECTION_CLOSE_NOTIFIED;
            ConnectionState = RfidConnectionState.CONNECTION_IDLE;
        }
        catch (Zebra.NGE.API.OperationFailureException e)
        {
            rfidStatus = MapConnectionStatus(e.Result);
            connectionState = CONNECTION_STATE.CONNECTION_IDLE;
            ConnectionState = RfidConnectionState.CONNECTION_IDLE;
        }

        return rfidStatus;
    }
    #endregion

    /// <summary>
    /// Stops inventory with up to five attempts, sleeping 100 ms after each failure. Throws if the
    /// connection is not in the CONNECTED state.
    /// </summary>
    public RFIDResults RFID_StopInventory()
    {
        if (ConnectionState != RfidConnectionState.CONNECTED)
        {
            throw new Exception("Connection lost due to device disconnection");
        }

        RFIDResults response = RFIDResults.RFID_API_SUCCESS;
        int retryCount = 0;
        bool retryStop = false;
        // Busy-waits while a temperature command is in progress, ending early once IsTimedOut
        // reports that the 1000 limit has passed.
        while (ngeApi.Commands.isTemperatureCall)
        {
            if (IsTimedOut(DateTime.Now, 1000))
                break;
        }
        do
        {
            // Ends the loop after the fifth failed attempt.
            if (retryCount == 5)
            {
                break;
            }
            try
            {
                response = RFIDResults.RFID_API_SUCCESS;
                ngeApi.Commands.NGE_stop();
                logger.Error("RFID_StopInventory:Success-------------------------------------------------------" + "RetryCount" + retryCount.ToString());
                retryStop = false;
                break;
            }
            catch (Zebra.NGE.API.OperationFailureException exe)
            {
                Thread.Sleep(100);
                logger.Error("RFID_StopInventory -Retry stop call Count: " + retryCount.ToString() + " with error " + exe.Result.ToString());
                response = MapConnectionStatus(exe.Result);
                retryStop = true;
            }
            catch (Exception ex)
            {
                Thread.Sleep(100);
                logger.Error("RFID_StopInventory -Retry stop call Count: " + retryCount.ToString() + " with error " + ex.Message);
                response = RFIDResults.RFID_API_UNKNOWN_ERROR;
                retryStop = true;
            }
            // Runs only after a caught failure, because success breaks out of the loop first.
            Thread.Sleep(100);
            retryCount++;
        }
        while (retryStop);

        return response;
    }

    #region Tag Reporting
    /// <summary>
    /// Fetches up to numberOfTags buffered tag reports and turns each into an rfid.api TagData.
    /// Optional fields are copied only when the tag storage settings ask for them. Returns null
    /// rather than an empty array when no tags are buffered.
    /// </summary>
    public TagData[] RFID_GetReadTags(int numberOfTags, bool isUTCClockSupported)
    {
        List<Zebra.NGE.API.TagData> tagList = ngeApi.GetTagData(numberOfTags);
        TagData[] tags = null;
        int tagCount = 0;

        rfid.api.TagStorageSettings settings = null;
        GetTagStorageSettings(ref settings);

        UInt16 fieldList = 0;
        // With no storage settings, fieldList stays 0 and every optional field is left at its
        // default.
        if (settings != null)
            fieldList = (UInt16)settings.TagFields;

        if (tagList.Count > 0)
        {
            tags = new TagData[tagList.Count];
            foreach (Zebra.NGE.API.TagData idata in tagList)
            {
                TagData tag = new TagData();
                tag.tagId = idata.TagID;
                // Phase is copied only when the reader supports it and bit 4096 is requested.
                if (globalData.Capabilities.IsTagPhaseReportingSupported && (fieldList & 4096) != 0)
                {
                    tag.phaseInfo = idata.PhaseInfo;
                }
                tag.brandValid = idata.BrandValid;
                if ((fieldList & 1) != 0)
                {
                    // The raw Olio id is reported as the antenna id.
                    tag.antennaId = idata.OlioID;
                }
                // PC and CRC are copied together when either the PC bit or the CRC bit is
                // requested.
                if ((fieldList & 32) != 0 ||
                    (fieldList & 128) != 0)
                {
                    tag.pc = idata.PC;
                    tag.crc = idata.CRC;
                }
                if ((fieldList & 256) != 0)
                {
                    tag.channelIndex = idata.ChannelIndex;
                }
                if ((fieldList & 8) != 0)
                {
                    tag.peakRssi = idata.PeakRSSI;
                }
                // The engine gives one SeenTime per report, so the event time, first-seen time and
                // last-seen time all come from the same value.
                if (!isUTCClockSupported)
                    tag.tagEventTimeStamp = idata.SeenTime;
                else
                    tag.tagEventTimeStamp = idata.SeenTime.ToUniversalTime();
                if ((fieldList & 2) != 0)
                {
                    // UpTime holds the ticks of the local SeenTime in both branches; only the UTC
                    // field is converted.
                    tag.SeenTime.UTCTime.firstSeenTimeStamp = isUTCClockSupported ? idata.SeenTime.ToUniversalTime() : idata.SeenTime;
                    tag.SeenTime.UpTime.firstSeenTimeStamp = Convert.ToUInt64(idata.SeenTime.Ticks);
                }
                if ((fieldList & 4) != 0)
                {
                    tag.SeenTime.UTCTime.lastSeenTimeStamp = isUTCClockSupported ? idata.SeenTime.ToUniversalTime() : idata.SeenTime;
                    tag.SeenTime.UpTime.lastSeenTimeStamp = Convert.ToUInt64(idata.SeenTime.Ticks);
                }
                if ((fieldList & 16) != 0)
                {
                    tag.tagSeenCount = idata.TagSeenCount;
                }
                // Memory bank data and its offset are copied regardless of fieldList.
                tag.memoryBankData = idata.MemoryBankData;
                if ((fieldList & 64) != 0)
                {
                    tag.xpcWord = idata.XPCW1;
                }
                // Engine values that are not listed leave the tag's default memory bank, op code or
                // status in place.
                switch (idata.MemoryBank)
                {
                    case Zebra.NGE.API.MEMORY_BANK.MEMORY_BANK_EPC:
                        tag.memoryBank = MEMORY_BANK.MEMORY_BANK_EPC;
                        break;
                    case Zebra.NGE.API.MEMORY_BANK.MEMORY_BANK_RESERVED:
                        tag.memoryBank = MEMORY_BANK.MEMORY_BANK_RESERVED;
                        break;
                    case Zebra.NGE.API.MEMORY_BANK.MEMORY_BANK_TID:
                        tag.memoryBank = MEMORY_BANK.MEMORY_BANK_TID;
                        break;
                    case Zebra.NGE.API.MEMORY_BANK.MEMORY_BANK_USER:
                        tag.memoryBank = MEMORY_BANK.MEMORY_BANK_USER;
                        break;
                }
                switch (idata.OpCode)
                {
                    case Zebra.NGE.API.ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ:
                        tag.opCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ;
                        break;
                    case Zebra.NGE.API.ACCESS_OPERATION_CODE.ACCESS_OPERATION_WRITE:
                        tag.opCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_WRITE;
                        break;
                    case Zebra.NGE.API.ACCESS_OPERATION_CODE.ACCESS_OPERATION_KILL:
                        tag.opCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_KILL;
                        break;
                    case Zebra.NGE.API.ACCESS_OPERATION_CODE.ACCESS_OPERATION_LOCK:
                        tag.opCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_LOCK;
                        break;
                    case Zebra.NGE.API.ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_ERASE:
                        tag.opCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_ERASE;
                        break;
                    case Zebra.NGE.API.ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_WRITE:
                        tag.opCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_WRITE;
                        break;
                    case Zebra.NGE.API.ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_PERMALOCK:
                        tag.opCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_PERMALOCK;
                        break;
                    case Zebra.NGE.API.ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_READ:
                        tag.opCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_READ;
                        // Quiet-tag and change-config results carry their payload in the auxiliary
                        // word, so an AccessOperationResult is created only for these op codes.
                        tag.AccessOperationResult = new AccessOperationResult();
                        tag.AccessOperationResult.ImpinjQTData = new Impinj.QTData();
                        tag.AccessOperationResult.ImpinjQTData.ControlDataValue = idata.AuxiliaryWord;
                        break;
                    case Zebra.NGE.API.ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_WRITE:
                        tag.opCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_WRITE;
                        tag.AccessOperationResult = new AccessOperationResult();
                        tag.AccessOperationResult.ImpinjQTData = new Impinj.QTData();
                        tag.AccessOperationResult.ImpinjQTData.ControlDataValue = idata.AuxiliaryWord;
                        break;
                    case Zebra.NGE.API.ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_CHANGE_CONFIG:
                        tag.opCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_CHANGE_CONFIG;
                        tag.AccessOperationResult = new AccessOperationResult();
                        tag.AccessOperationResult.NXPChangeConfigResult = new NXP.ChangeConfigResult();
                        tag.AccessOperationResult.NXPChangeConfigResult.ConfigWordValue = idata.AuxiliaryWord;
                        break;
                    case Zebra.NGE.API.ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_RESET_READ_PROTECT:
                        tag.opCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_RESET_READ_PROTECT;
                        break;
                    case Zebra.NGE.API.ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_READ_PROTECT:
                        tag.opCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_READ_PROTECT;
                        break;
                    case Zebra.NGE.API.ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_SET_EAS:
                        tag.opCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_SET_EAS;
                        break;
                }

                switch (idata.ACCESS_OPERATION_STATUS)
                {
                    case Zebra.NGE.API.ACCESS_OPERATION_STATUS.ACCESS_SUCCESS:
                        tag.opStatus = ACCESS_OPERATION_STATUS.ACCESS_SUCCESS;
                        break;
                    case Zebra.NGE.API.ACCESS_OPERATION_STATUS.ACCESS_TAG_NON_SPECIFIC_ERROR:
                        tag.opStatus = ACCESS_OPERATION_STATUS.ACCESS_TAG_NON_SPECIFIC_ERROR;
                        break;
                    case Zebra.NGE.API.ACCESS_OPERATION_STATUS.ACCESS_READER_NON_SPECIFIC_ERROR:
                        tag.opStatus = ACCESS_OPERATION_STATUS.ACCESS_READER_NON_SPECIFIC_ERROR;
                        break;
                    case Zebra.NGE.API.ACCESS_OPERATION_STATUS.ACCESS_NO_RESPONSE_FROM_TAG:
                        tag.opStatus = ACCESS_OPERATION_STATUS.ACCESS_NO_RESPONSE_FROM_TAG;
                        break;
                    case Zebra.NGE.API.ACCESS_OPERATION_STATUS.ACCESS_INSUFFIFICENT_POWER:
                        tag.opStatus = ACCESS_OPERATION_STATUS.ACCESS_INSUFFIFICENT_POWER;
                        break;
                    case Zebra.NGE.API.ACCESS_OPERATION_STATUS.ACCESS_TAG_MEMORY_LOCKED_ERROR:
                        tag.opStatus = ACCESS_OPERATION_STATUS.ACCESS_TAG_MEMORY_LOCKED_ERROR;
                        break;
                    case Zebra.NGE.API.ACCESS_OPERATION_STATUS.ACCESS_TAG_MEMORY_OVERRUN_ERROR:
                        tag.opStatus = ACCESS_OPERATION_STATUS.ACCESS_TAG_MEMORY_OVERRUN_ERROR;
                        break;
                    case Zebra.NGE.API.ACCESS_OPERATION_STATUS.ACCESS_ZERO_KILL_PASSWORD_ERROR:
                        tag.opStatus = ACCESS_OPERATION_STATUS.ACCESS_ZERO_KILL_PASSWORD_ERROR;
                        break;
                    case Zebra.NGE.API.ACCESS_OPERATION_STATUS.TAG_ACCESS_RAGULATORY_TIMEOUT_ERROR:
                        tag.opStatus = ACCESS_OPERATION_STATUS.TAG_ACCESS_RAGULATORY_TIMEOUT_ERROR;
                        break;
                }
                tag.AccessOptErrorCode = idata.AccessOptErrorCode;
                tag.memoryBankDataOffset = idata.MemoryBankDataOffset;
                tags[tagCount++] = tag;
            }
        }

        return tags;
    }
    #endregion

    #region Antenna Management API
    /// <summary>
    /// Reports whether the last antenna event recorded for the port was ANTENNA_CONNECTED.
    /// isConnected is left unchanged when the result is an error; a port with no recorded event is
    /// reported as an unknown error, not as disconnected.
    /// </summary>
    public RFIDResults RFID_GetPhysicalAntennaProperties(UInt16 antennaID, ref bool isConnected)
    {
        RFIDResults retVal = RFIDResults.RFID_API_SUCCESS;

        if (globalData.AntennaEventTypes != null &&
            globalData.AntennaEventTypes.Count > 0)
        {
            if (globalData.AntennaEventTypes.ContainsKey(antennaID))
            {
                isConnected = globalData.AntennaEventTypes[antennaID] == Zebra.NGE.API.ANTENNA_EVENT_TYPE.ANTENNA_CONNECTED;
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

    /// <summary>
    /// Antenna IDs are 1-based. 0 and anything above the supported count are out of range. For
    /// example, with 4 antennas the valid IDs are 1 to 4.
    /// </summary>
    private RFIDResults ValidateAntenna(ushort antennaID)
    {
        RFIDResults rfidStatus = RFIDResults.RFID_API_SUCCESS;

        if (antennaID <= 0 || antennaID > globalData.Capabilities.numAntennaSupported)
        {
            rfidStatus = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
        }

        return rfidStatus;
    }

    /// <summary>
    /// Sets the receive sensitivity, transmit power and transmit frequency indexes of one antenna.
    /// Sensitivity and power are zero-based positions in their capability tables. The frequency index
    /// must equal a HopTableID when hopping is on, and is 1-based into the fixed frequencies
    /// otherwise. An antenna with a stored config keeps its other fields, such as RF mode and tari.
    /// </summary>
    public RFIDResults RFID_SetAntennaConfig(ushort antennaID, ushort receiveSensitivityIndex, ushort transmitPowerIndex, ushort transmitFrequencyIndex)
    {
        RFIDResults rfidStatus = RFIDResults.RFID_API_SUCCESS;

        if (antennaID <= 0 || antennaID > globalData.Capabilities.numAntennaSupported)
        {
            rfidStatus = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
            logger.Error("AntennaID: " + antennaID.ToString() + " is out of range [1-" + globalData.Capabilities.numAntennaSupported.ToString() + "]");
        }

        if (rfidStatus == RFIDResults.RFID_API_SUCCESS)
        {
            if (receiveSensitivityIndex < 0 || receiveSensitivityIndex >= globalData.Capabilities.ReceiveSensitivityValues.Length)
            {
                rfidStatus = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                logger.Error(string.Format("Error Code: {0} receiveSensitivityIndex:{1} is out of Range [0-{2}]", rfidStatus.ToString(), receiveSensitivityIndex, globalData.Capabilities.ReceiveSensitivityValues.Length));
                return rfidStatus;
            }

            if (transmitPowerIndex < 0 || transmitPowerIndex >= globalData.Capabilities.TransmitPowerLevelValues.Length)
            {
                rfidStatus = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                logger.Error(string.Format("Error Code: {0} transmitPowerIndex:{1} is out of Range [0-{2}]", rfidStatus.ToString(), transmitPowerIndex, globalData.Capabilities.TransmitPowerLevelValues.Length));
                return rfidStatus;
            }

            if (globalData.Capabilities.isHoppingEnabled)
            {
                // The status starts as out of range and changes only on a matching HopTableID.
                rfidStatus = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                for (int i = 0; i < globalData.Capabilities.FrequencyHopInfo.Length; i++)
                {
                    FrequencyHopTable fht = (FrequencyHopTable)(globalData.Capabilities.FrequencyHopInfo.hopTables[i]);
                    if (transmitFrequencyIndex == fht.HopTableID)
                    {
                        rfidStatus = RFIDResults.RFID_API_SUCCESS;
                        break;
                    }
                }

                if (rfidStatus != RFIDResults.RFID_API_SUCCESS)
                {
                    logger.Error(string.Format("Error Code: {0} transmitFrequencyIndex is out of Range", rfidStatus.ToString()));
                    return rfidStatus;
                }
            }
            else
            {
                // For fixed-frequency mode the index is 1-based. With 10 fixed frequencies the valid
                // range is 1 to 10, and 0 is rejected.
                if (transmitFrequencyIndex < 1 || transmitFrequencyIndex > globalData.Capabilities.FixedFreqValues.Length)
                {
                    rfidStatus = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                    logger.Error(string.Format("Error Code: {0} transmitFrequencyIndex:{1} is out of Range [0-{2}]", rfidStatus.ToString(), transmitFrequencyIndex, globalData.Capabilities.FixedFreqValues.Length));
                    return rfidStatus;
                }
                rfidStatus = RFIDResults.RFID_API_SUCCESS;
            }
        }

        if (rfidStatus == RFIDResults.RFID_API_SUCCESS)
        {
            AntennaRfConfigNative antennaRfConfig = new AntennaRfConfigNative();

            if (antennaID != 0)
            {
                // If the antenna already has a stored config, only the three index fields are
                // overwritten. Otherwise a new entry holding just these three values is inserted.
                rfidStatus = globalData.GetAntennaConfig(antennaID, ref antennaRfConfig);
                if (rfidStatus == RFIDResults.RFID_API_SUCCESS)
                {
                    antennaRfConfig.transmitPowerIndex = transmitPowerIndex;
                    antennaRfConfig.receiveSensitivityIndex = receiveSensitivityIndex;
                    antennaRfConfig.transmitFrequencyIndex = transmitFrequencyIndex;
                    globalData.SetAntennaConfig(antennaID, antennaRfConfig);
                }
                else
                {
                    AntennaRfConfigNative uhfConfigDefault = new AntennaRfConfigNative();
                    uhfConfigDefault.transmitPowerIndex = transmitPowerIndex;
                    uhfConfigDefault.receiveSensitivityIndex = receiveSensitivityIndex;
                    uhfConfigDefault.transmitFrequencyIndex = transmitFrequencyIndex;

                    globalData.SetAntennaConfig(antennaID, uhfConfigDefault);
                    rfidStatus = RFIDResults.RFID_API_SUCCESS;
                }
            }
            else
            {
                for (ushort i = 1; i <= globalData.Capabilities.numAntennaSupported; i++)
                {
                    AntennaRfConfigNative uhfConfig = new AntennaRfConfigNative();
                    uhfConfig.transmitPowerIndex = transmitPowerIndex;
                    uhfConfig.receiveSensitivityIndex = receiveSensitivityIndex;
                    uhfConfig.transmitFrequencyIndex = transmitFrequencyIndex;

                    globalData.SetAntennaConfig(i, uhfConfig);
                }
            }
        }

        return rfidStatus;
    }

    /// <summary>
    /// Returns the stored RF mode table index and tari for one antenna. rfMode is left unchanged
    /// when the antenna is invalid or has no stored config.
    /// </summary>
    internal RFIDResults RFID_GetRFMode(ushort antennaID, ref Antennas.RFMode rfMode)
    {
        RFIDResults rfidStatus = ValidateAntenna(antennaID);

        if (rfidStatus == RFIDResults.RFID_API_SUCCESS)
        {
            AntennaRfConfigNative antennaRfConfig = new AntennaRfConfigNative();
            rfidStatus = globalData.GetAntennaConfig(antennaID, ref antennaRfConfig);
            if (rfidStatus == RFIDResults.RFID_API_SUCCESS)
            {
                rfMode.TableIndex = antennaRfConfig.rfModeTableIndex;
                rfMode.Tari = antennaRfConfig.tari;
            }
        }
        return rfidStatus;
    }

    /// <summary>
    /// Sets the RF mode table index and tari of one antenna, or of every antenna for antenna 0. Only
    /// the first RF mode table is used to check them: the index must be below its length, and a
    /// nonzero tari must lie within the mode's tari range (or equal it when the range is a single
    /// value).
    /// </summary>
    internal RFIDResults RFID_SetRFMode(ushort antennaID, uint rfModeTableIndex, uint tari)
    {
        RFIDResults rfidStatus = RFIDResults.RFID_API_SUCCESS;

        // Refreshes the capability tables before validating, so the RF mode table bounds reflect
        // the reader's current data.
        BuildCapabilityTables();
        PushCapabilities();

        if (antennaID != 0)
        {
            rfidStatus = ValidateAntenna(antennaID);
        }

        if (rfModeTableIndex >= globalData.Capabilities.RFModes[0].Length)
        {
            rfidStatus = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
        }

        if (rfidStatus == RFIDResults.RFID_API_SUCCESS)
        {
            RFModeTable rfModeTable = (RFModeTable)globalData.Capabilities.RFModes.modeTables[0];
            // A tari of 0 passes both checks. For a mode whose min and max tari are both 25000,
            // tari 12500 gives PARAM_ERROR. For a range of 6250 to 25000, tari 30000 gives
            // PARAM_OUT_OF_RANGE.
            if (rfModeTable[(int)rfModeTableIndex].minTariValue == rfModeTable[(int)rfModeTableIndex].maxTariValue && tari != 0 && tari != rfModeTable[(int)rfModeTableIndex].minTariValue)
            {
                rfidStatus = RFIDResults.RFID_API_PARAM_ERROR;
            }
            else if (tari != 0 && (tari < rfModeTable[(int)rfModeTableIndex].minTariValue || tari > rfModeTable[(int)rfModeTableIndex].maxTariValue))
            {
                rfidStatus = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
            }
            else
            {
                rfidStatus = RFIDResults.RFID_API_SUCCESS;
            }
        }

        if (rfidStatus == RFIDResults.RFID_API_SUCCESS)
        {
            AntennaRfConfigNative antennaRfConfig = new AntennaRfConfigNative();

            if (antennaID != 0)
            {
                // Reads the existing config first, so only the RF mode index and tari change and the
                // antenna's power, sensitivity and frequency indices are kept.
                rfidStatus = RFID_GetAntennaRfConfig(antennaID, ref antennaRfConfig);
                if (rfidStatus == RFIDResults.RFID_API_SUCCESS)
                {
                    antennaRfConfig.rfModeTableIndex = rfModeTableIndex;
                    antennaRfConfig.tari = tari;
                    globalData.SetAntennaConfig(antennaID, antennaRfConfig);
                }
            }
            else
            {
                for (ushort i = 1; i <= globalData.Capabilities.numAntennaSupported; i++)
                {
                    antennaRfConfig = new AntennaRfConfigNative();
                    globalData.GetAntennaConfig(i, ref antennaRfConfig);
                    antennaRfConfig.rfModeTableIndex = rfModeTableIndex;
                    antennaRfConfig.tari = tari;
                    globalData.SetAntennaConfig(i, antennaRfConfig);
                }
            }
        }

        return rfidStatus;
    }

    /// <summary>
    /// Only the antenna check decides the returned status. If no config is stored for a valid
    /// antenna, the ref argument is left as the lookup leaves it.
    /// </summary>
    internal RFIDResults RFID_GetAntennaRfConfig(ushort antennaID, ref AntennaRfConfigNative antennaRfConfig)
    {
        RFIDResults status = ValidateAntenna(antennaID);

        if (status == RFIDResults.RFID_API_SUCCESS)
        {
            globalData.GetAntennaConfig(antennaID, ref antennaRfConfig);
        }
        return status;
    }

    /// <summary>
    /// Validates the whole config first and stores nothing if any field fails. With antennaID 0 the
    /// same config is written to every antenna, and the status from the last write is returned.
    /// </summary>
    internal RFIDResults RFID_SetAntennaRfConfig(ushort antennaID, AntennaRfConfigNative antennaRfConfig)
    {
        RFIDResults rfidStatus = ValidateRadioConfig(antennaID, antennaRfConfig);
        if (rfidStatus == RFIDResults.RFID_API_SUCCESS)
        {
            if (antennaID != 0)
            {
                rfidStatus = globalData.SetAntennaConfig(antennaID, antennaRfConfig);
            }
            else
            {
                for (ushort i = 1; i <= globalData.Capabilities.numAntennaSupported; i++)
                {
                    rfidStatus = globalData.SetAntennaConfig(i, antennaRfConfig);
                }
            }
        }

        return rfidStatus;
    }
    #endregion

    #region Access sequence
    /// <summary>
    /// A null operation is rejected before it reaches the sequence store. On success, operationIndex
    /// receives the index the store assigns.
    /// </summary>
    internal RFIDResults RFID_AddOperationToAccessSequence(ref TagAccess.Sequence.Operation operation, ref uint operationIndex)
    {
        RFIDResults rfidStatus = RFIDResults.RFID_API_SUCCESS;

        if (operation == null)
        {
            rfidStatus = RFIDResults.RFID_API_PARAM_ERROR;
        }
        else
        {
            rfidStatus = globalData.AddAccessOperation(ref operation, ref operationIndex);
        }

        return rfidStatus;
    }

    /// <summary>
    /// Always returns success. The result of the delete is not checked.
    /// </summary>
    internal RFIDResults RFID_DeleteOperationFromAccessSequence(uint opCodeIndex)
    {
        globalData.RemoveAccessSequence(opCodeIndex);
        return RFIDResults.RFID_API_SUCCESS;
    }
    #endregion

    #region Inventory helpers
    /// <summary>
    /// Returns floor(log2(tagCount)) as the initial Q, by binary search over the bit positions. For
    /// example, 100 (0x64) gives 6 and 1024 gives 10. Both 0 and 1 return 0.
    /// </summary>
    private byte TagCountToQValue(uint tagCount)
    {
        if (tagCount == 1)
            return 0;

        // Starts at bit 16 when any upper-half bit is set, otherwise at bit 0.
        uint shiftStart = (byte)((((tagCount & 0xFFFF0000) != 0) ? 1U : 0U) << 4);
        if (((tagCount) & (0xFF << (int)(shiftStart + 8))) != 0) shiftStart = shiftStart + 8;
        if (((tagCount) & (0x0F << (int)(shiftStart + 4))) != 0) shiftStart = shiftStart + 4;
        if (((tagCount) & (0x03 << (int)(shiftStart + 2))) != 0) shiftStart = shiftStart + 2;
        if (((tagCount) & (0x01 << (int)(shiftStart + 1))) != 0) shiftStart = shiftStart + 1;
        return (byte)shiftStart;
    }

    /// <summary>
    /// Converts the API select target to the value the reader expects. Targets that are not listed
    /// map to 0, the same as S0.
    /// </summary>
    private int ConvertActionTarget(TARGET target)
    {
        int result = 0;
        switch (target)
        {
            case TARGET.TARGET_SL: result = 4; break;
            case TARGET.TARGET_INVENTORIED_STATE_S0: result = 0; break;
            case TARGET.TARGET_INVENTORIED_STATE_S1: result = 1; break;
            case TARGET.TARGET_INVENTORIED_STATE_S2: result = 2; break;
            case TARGET.TARGET_INVENTORIED_STATE_S3: result = 3; break;
        }
        return result;
    }
    #endregion

    #region Information
    /// <summary>
    /// Returns the text of the first table entry whose code matches. Codes not in the table get the
    /// generic text, which includes a trailing space.
    /// </summary>
    public string RFID_GetErrorDescription(RFIDResults rFIDResults)
    {
        ApiErrorInfo entry = ApiErrorInfo.g_oRFIDAPIErrorDescription.FirstOrDefault(e => e.StatusCode == rFIDResults);
        if (entry != null)
        {
            return entry.StatusDescription;
        }

        return "unspecified error ";
    }

    /// <summary>
    /// Returns the radio's release version as "major.minor.build.flag", or an empty string when the
    /// reader refuses the request.
    /// </summary>
    public string RFID_GetDllVersionInfo()
    {
        string versionInfo = "";
        try
        {
            Zebra.NGE.API.ReleaseVersion releaseVersion = new Zebra.NGE.API.ReleaseVersion();
            ngeApi.Commands.NGE_getAPIVerNum(releaseVersion);
            versionInfo = releaseVersion.major + "." + releaseVersion.minor + "." + releaseVersion.build + "." + releaseVersion.flag;
        }
        catch (Zebra.NGE.API.OperationFailureException)
        {
            versionInfo = "";
        }

        return versionInfo;
    }

    /// <summary>
    /// Copies the cached capabilities field by field into the caller's object. ReaderID and the
    /// tables are assigned by reference, so the caller's object shares them with the cache. Returns
    /// RFID_CAP_GET_FAILED when no capabilities have been cached yet.
    /// </summary>
    public RFIDResults GetReaderCaps(ReaderCapabilities readerCaps)
    {
        ReaderCapabilities caps = globalData.Capabilities;
        if (caps == null)
        {
            return RFIDResults.RFID_CAP_GET_FAILED;
        }
        readerCaps.firmwareVersion = caps.firmwareVersion;
        readerCaps.modelName = caps.modelName;
        readerCaps.numAntennaSupported = caps.numAntennaSupported;
        readerCaps.numGpiPorts = caps.numGpiPorts;
        readerCaps.numGpoPorts = caps.numGpoPorts;
        readerCaps.isUtcClockSupported = caps.isUtcClockSupported;
        readerCaps.isBlockEraseSupported = caps.isBlockEraseSupported;
        readerCaps.isBlockWriteSupported = caps.isBlockWriteSupported;
        readerCaps.isTagInventoryStateAwareSingulationSupported = caps.isTagInventoryStateAwareSingulationSupported;
        readerCaps.isRssiFilterSupported = caps.isRssiFilterSupported;
        readerCaps.isTagEventReportingSupported = caps.isTagEventReportingSupported;
        readerCaps.isBlockPermalockSupported = caps.isBlockPermalockSupported;
        readerCaps.isRecommissionSupported = caps.isRecommissionSupported;
        readerCaps.isWriteUmiSupported = caps.isWriteUmiSupported;
        readerCaps.isRadioPowerControlSupported = caps.isRadioPowerControlSupported;
        readerCaps.isNxpCommandSupported = caps.isNxpCommandSupported;
        readerCaps.isFujitsuCommandSupported = caps.isFujitsuCommandSupported;
        readerCaps.isTagLocationingSupported = caps.isTagLocationingSupported;
        readerCaps.isImpinjCommandSupported = caps.isImpinjCommandSupported;
        readerCaps.isPeriodicTagReportsSupported = caps.isPeriodicTagReportsSupported;
        readerCaps.isTagPhaseReportingSupported = caps.isTagPhaseReportingSupported;
        readerCaps.isZoneSupported = caps.isZoneSupported;
        readerCaps.isAntennaRfConfigSupported = caps.isAntennaRfConfigSupported;
        readerCaps.isTagMovingStationarySupported = caps.isTagMovingStationarySupported;
        readerCaps.maxNumOperationsInAccessSequence = caps.maxNumOperationsInAccessSequence;
        readerCaps.maxNumPreFilters = caps.maxNumPreFilters;
        readerCaps.countryCode = caps.countryCode;
        readerCaps.communicationStandard = caps.communicationStandard;
        readerCaps.ReaderID = caps.ReaderID;
        readerCaps.transmitPowerLevelValues = caps.transmitPowerLevelValues;
        readerCaps.RFModes = caps.RFModes;
        readerCaps.fixedFreqValues = caps.fixedFreqValues;
        readerCaps.isHoppingEnabled = caps.isHoppingEnabled;
        readerCaps.FrequencyHopInfo = caps.FrequencyHopInfo;
        readerCaps.dutyCycleValues = caps.dutyCycleValues;
        readerCaps.receiveSensitivityValues = caps.receiveSensitivityValues;
        return RFIDResults.RFID_API_SUCCESS;
    }
    #endregion
}

/*
 * Connects this adapter to the reader engine over a COM port and tears that connection down. It
 * also checks and stores per-antenna RF settings, RF modes, singulation control, prefilters,
 * access-sequence operations and GPI/GPO state. The setters check their arguments against the
 * capabilities cached in rfidGlobalData, where antenna IDs run from 1 to the supported count, and
 * write the result into rfidGlobalData. Several setters treat antenna ID 0 as every antenna and
 * loop over 1..N. The engine object nGEApi is used directly here for connecting, disconnecting,
 * the version query and reading the GPIO register. RFID_Disconnect sets nGEApi and rfidGlobalData
 * to null, so the open call has to run again before the other methods are used.
 */
using Zebra.NGE.API;
using rfid.api.TagAccess.Sequence;
using rfid.api.PreFilters;
using rfid.api.Antennas;

namespace rfid.api.NGEAPIAdapter
{
    using System;
    using System.Linq;

    internal partial class NGEAdapter
    {
        /// <summary>
        /// Opens the engine connection on the given COM port and baud rate. It reuses the existing
        /// NGEApi object when one is present; otherwise it creates one, as after RFID_Disconnect
        /// has cleared it. The result is the post-connect initialization status, or the mapped
        /// engine error if connecting throws.
        /// </summary>
        public RFIDResults RFID_OpenConnectionToReaderManagement(int baudrate, string comPort)
        {
            RFIDResults rfidStatus = RFIDResults.RFID_INVALID_ERROR_CODE;
            // Set before connecting, so the flag is already true even when the connection attempt
            // fails.
            IsConnectionFromRM = true;
            try
            {
                if (this.nGEApi == null)
                {
                    nGEApi = new Zebra.NGE.API.NGEApi(comPort, baudrate);
                    nGEApi.NGE_Connect(false);
                }
                else
                {
                    nGEApi.NGE_Connect(false);
                }

                // PostConnectInitialize runs only after NGE_Connect returns without throwing.
                rfidStatus = PostConnectInitialize();
                // If initialization does not succeed, rfidGlobalData is replaced with a fresh
                // RfidGlobalData and the call still reports success. From then on the
                // capability-based checks in this file read that fresh object.
                if (rfidStatus != RFIDResults.RFID_API_SUCCESS)
                {
                    this.rfidGlobalData = new RfidGlobalData();
                    this.connectionToReaderStatus = CONNECTION_STATE.CONNECTED;
                    this.RfidConnectionState = RfidConnectionState.CONNECTED;
                    rfidStatus = RFIDResults.RFID_API_SUCCESS;
                }
                // Both connection-state fields are set to connected on every path that gets past
                // initialization.
                this.connectionToReaderStatus = CONNECTION_STATE.CONNECTED;
                this.RfidConnectionState = RfidConnectionState.CONNECTED;
            }
            catch (Zebra.NGE.API.OperationFailureException e)
            {
                // Disconnecting on failure sets nGEApi to null, so the next open builds a new
                // engine object instead of reusing the failed one.
                this.RFID_Disconnect();
                rfidStatus = this.ErrorHelper(e.Result);
            }

            return rfidStatus;
        }

        /// <summary>
        /// Disconnects the engine if one exists, then clears the cached objects through Dispose and
        /// marks the connection closed. If the engine disconnect throws, Dispose is skipped and
        /// both state fields are set to idle instead. The method then returns the mapped error.
        /// </summary>
        public RFIDResults RFID_Disconnect()
        {
            RFIDResults rfidStatus = RFIDResults.RFID_API_SUCCESS;
            try
            {
                if (this.nGEApi != null)
                    this.nGEApi.NGE_Disconnect();                
                // After this, rfidGlobalData is null. Any method here that reads capabilities,
                // antenna configs or GPI ports throws a null reference until a new connection is
                // opened.
                this.Dispose();
                this.connectionToReaderStatus = CONNECTION_STATE.CONNECTION_CLOSE_NOTIFIED;
                this.RfidConnectionState = RfidConnectionState.CONNECTION_IDLE;
            }
            catch (Zebra.NGE.API.OperationFailureException e)
            {
                rfidStatus = this.ErrorHelper(e.Result);
                this.connectionToReaderStatus = CONNECTION_STATE.CONNECTION_IDLE;
                this.RfidConnectionState = RfidConnectionState.CONNECTION_IDLE;
            }

            return rfidStatus;
        }

        /// <summary>
        /// Drops the references to the engine, the event registration status and the global reader
        /// data. It does not close anything itself; RFID_Disconnect calls NGE_Disconnect before it.
        /// </summary>
        private void Dispose()
        {
            this.eventRegistrationStatus = null;
            this.nGEApi = null;
            this.rfidGlobalData = null;
        }

        /// <summary>
        /// API will provide the corresponding error description associated with a status code returned by an API call.
        /// </summary>
        /// <param name="rFIDResults">RFID_RESULTS</param>
        /// <returns> Error description string</returns>
        public string RFID_GetErrorDescription(RFIDResults rFIDResults)
        {
            // Looks up the first table entry whose status code matches. The same search runs again
            // on the next line to read its text. A code with no entry returns the fixed fallback
            // text, including its trailing space.
            if (ErrorDescription.g_oRFIDAPIErrorDescription.FirstOrDefault(e => e.rfidStatusCode == rFIDResults) != null)
            {
                return ErrorDescription.g_oRFIDAPIErrorDescription.FirstOrDefault(e => e.rfidStatusCode == rFIDResults).statusDesc;
            }

            return "unspecified error ";
        }

        /// <summary>
        /// Returns API version information.
        /// </summary>
        /// <returns>Version Information</returns>
        public string RFID_GetDllVersionInfo()
        {
            // Stays empty when the engine reports an OperationFailureException. Any other
            // exception, such as nGEApi being null when no connection is open, is not caught here.
            string RFIDVersionInfo = "";
            try
            {
                ReleaseVersion pBuildNumberVersion = new ReleaseVersion();
                this.nGEApi.Commands.NGE_getAPIVerNum(pBuildNumberVersion);
                RFIDVersionInfo = pBuildNumberVersion.major + "." + pBuildNumberVersion.minor + "." + pBuildNumberVersion.build + "." + pBuildNumberVersion.flag;
            }

            catch (Zebra.NGE.API.OperationFailureException)
            {
                RFIDVersionInfo = "";
            }

            return RFIDVersionInfo;
        }

        /// <summary>
        /// Copies the capability values cached in rfidGlobalData into the caller's object field by
        /// field. The caller must pass a non-null object. When no capabilities have been cached
        /// yet, nothing is copied and RFID_CAP_GET_FAILED is returned.
        /// </summary>
        public RFIDResults GetReaderCaps(ReaderCapabilities readerCaps)
        {
            if (this.rfidGlobalData.ReaderCapabilities != null)
            {
                readerCaps.m_sFirwareVersion = this.rfidGlobalData.ReaderCapabilities.m_sFirwareVersion;
                readerCaps.m_sModelName = this.rfidGlobalData.ReaderCapabilities.m_sModelName;
                readerCaps.m_nNumAntennaSupported = this.rfidGlobalData.ReaderCapabilities.m_nNumAntennaSupported;
                readerCaps.m_nNumGPIPorts = this.rfidGlobalData.ReaderCapabilities.m_nNumGPIPorts;
                readerCaps.m_nNumGPOPorts = this.rfidGlobalData.ReaderCapabilities.m_nNumGPOPorts;
                readerCaps.m_bIsUTCClockSupported = this.rfidGlobalData.ReaderCapabilities.m_bIsUTCClockSupported;
                readerCaps.m_bIsBlockEraseSupported = this.rfidGlobalData.ReaderCapabilities.m_bIsBlockEraseSupported;
                readerCaps.m_bIsBlockWriteSupported = this.rfidGlobalData.ReaderCapabilities.m_bIsBlockWriteSupported;
                readerCaps.m_bIsTagInventoryStateAwareSingulationSupported = this.rfidGlobalData.ReaderCapabilities.m_bIsTagInventoryStateAwareSingulationSupported;
                readerCaps.m_bIsRSSIFilterSupported = this.rfidGlobalData.ReaderCapabilities.m_bIsRSSIFilterSupported;
                readerCaps.m_bIsTagEventReportingSupported = this.rfidGlobalData.ReaderCapabilities.m_bIsTagEventReportingSupported;
                readerCaps.m_bIsBlockPermalockSupported = this.rfidGlobalData.ReaderCapabilities.m_bIsBlockPermalockSupported;
                readerCaps.m_bIsRecommisionSupported = this.rfidGlobalData.ReaderCapabilities.m_bIsRecommisionSupported;
                readerCaps.m_bIsWriteUMISupported = this.rfidGlobalData.ReaderCapabilities.m_bIsWriteUMISupported;
                readerCaps.m_bIsRadioPowerControlSupported = this.rfidGlobalData.ReaderCapabilities.m_bIsRadioPowerControlSupported;
                readerCaps.m_bIsNXPCommandSupported = this.rfidGlobalData.ReaderCapabilities.m_bIsNXPCommandSupported;
                readerCaps.m_bIsFujitsuCommandSupported = this.rfidGlobalData.ReaderCapabilities.m_bIsFujitsuCommandSupported;
                readerCaps.m_bIsTagLocationingSupported = this.rfidGlobalData.ReaderCapabilities.m_bIsTagLocationingSupported;
                readerCaps.m_bIsImpinjCommandSupported = this.rfidGlobalData.ReaderCapabilities.m_bIsImpinjCommandSupported;
                readerCaps.m_bIsPeriodicTagReportsSupported = this.rfidGlobalData.ReaderCapabilities.m_bIsPeriodicTagReportsSupported;
                readerCaps.m_bIsTagPhaseReportingSupported = this.rfidGlobalData.ReaderCapabilities.m_bIsTagPhaseReportingSupported;
                readerCaps.m_bIsZoneSuppported = this.rfidGlobalData.ReaderCapabilities.m_bIsZoneSuppported;
                readerCaps.m_bIsAntennaRFConfigSupported = this.rfidGlobalData.ReaderCapabilities.m_bIsAntennaRFConfigSupported;
                readerCaps.m_bIsTagMovingStationarySupported = this.rfidGlobalData.ReaderCapabilities.m_bIsTagMovingStationarySupported;
                readerCaps.ReaderID.m_eType = this.rfidGlobalData.ReaderCapabilities.ReaderID.m_eType;
                readerCaps.ReaderID.m_sID = this.rfidGlobalData.ReaderCapabilities.ReaderID.m_sID;
                readerCaps.m_nMaxNumOperationsInAccessSequence = this.rfidGlobalData.ReaderCapabilities.m_nMaxNumOperationsInAccessSequence;
                readerCaps.m_nMaxNumPreFilters = this.rfidGlobalData.ReaderCapabilities.m_nMaxNumPreFilters;
                readerCaps.m_nCountryCode = (this.rfidGlobalData.ReaderCapabilities.m_nCountryCode);
                readerCaps.m_eCommunicationStandard = (this.rfidGlobalData.ReaderCapabilities.m_eCommunicationStandard);
                readerCaps.m_FixedFreqValues = (this.rfidGlobalData.ReaderCapabilities.m_FixedFreqValues);
                readerCaps.ReaderID = (this.rfidGlobalData.ReaderCapabilities.ReaderID);
                readerCaps.m_TransmitPowerLevelValues = (this.rfidGlobalData.ReaderCapabilities.m_TransmitPowerLevelValues);
                readerCaps.RFModes = (this.rfidGlobalData.ReaderCapabilities.RFModes);
                readerCaps.m_FixedFreqValues = (this.rfidGlobalData.ReaderCapabilities.m_FixedFreqValues);
                readerCaps.m_bIsHoppingEnabled = (this.rfidGlobalData.ReaderCapabilities.m_bIsHoppingEnabled);
                readerCaps.FrequencyHopInfo = (this.rfidGlobalData.ReaderCapabilities.FrequencyHopInfo);
                readerCaps.m_DutyCycleValues = (this.rfidGlobalData.ReaderCapabilities.m_DutyCycleValues);
                readerCaps.m_ReceiveSensitivityValues = (this.rfidGlobalData.ReaderCapabilities.m_ReceiveSensitivityValues);                
                return RFIDResults.RFID_API_SUCCESS;
            }
            return RFIDResults.RFID_CAP_GET_FAILED;
        }

        /// <summary>
        /// Antenna IDs are 1-based. With 4 supported antennas, IDs 1 through 4 pass, while 0 and 5
        /// give RFID_API_PARAM_OUT_OF_RANGE. Because 0 fails here, callers that use 0 for all
        /// antennas skip this check when the ID is 0.
        /// </summary>
        private RFIDResults IsValidAntenna(ushort antennaID)
        {
            RFIDResults rfidStatus = RFIDResults.RFID_API_SUCCESS;

            if (antennaID <= 0 || antennaID > this.rfidGlobalData.ReaderCapabilities.m_nNumAntennaSupported)
            {
                rfidStatus = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
            }

            return rfidStatus;
        }

        /// <summary>
        /// Sets antenna transmit, receive settings.
        /// </summary>
        /// <param name="antennaID">the ID of the antenna for which config is being set.</param>
        /// <param name="receiveSensitivityIndex">the index of the receive sensitivity to be used for an interrogation cycle on a specified antenna. Set to value returned by RFID_GetReceiveSensitivityTableEntry().</param>
        /// <param name="transmitPowerIndex">the transmitter power level index to be used for an interrogation cycle on a specified antenna. Set to value returned by RFID_GetTransmitPowerTableEntry().</param>
        /// <param name="transmitFrequencyIndex">the transmit frequency to use Value returned by RFID_GetFixedFrequencyTableEntry() if fixed frequency mode, Value returned by RFID_GetFrequencyHopTableEntry() if hopping enabled.</param>
        public RFIDResults RFID_SetAntennaConfig(ushort antennaID, ushort receiveSensitivityIndex, ushort transmitPowerIndex, ushort transmitFrequencyIndex)
        {
            // Checks run in order: antenna ID, receive sensitivity index, transmit power index,
            // then transmit frequency index. The first one that fails decides the returned status.
            RFIDResults rfidStatus = RFIDResults.RFID_API_SUCCESS;

            // An out-of-range ID is logged but does not return at once; the non-success status
            // makes the following blocks skip, so the method ends with it.
            if (antennaID <= 0 || antennaID > this.rfidGlobalData.ReaderCapabilities.m_nNumAntennaSupported)
            {
                rfidStatus = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                logger.Error("AntennaID: " + antennaID.ToString() + " is out of range [1-" + this.rfidGlobalData.ReaderCapabilities.m_nNumAntennaSupported.ToString() + "]");
            }

            if (rfidStatus == RFIDResults.RFID_API_SUCCESS)
            {
                // Sensitivity and power are 0-based indexes into the capability tables. With 5
                // power levels, indexes 0 through 4 are accepted and 5 is rejected.
                if (receiveSensitivityIndex < 0 || receiveSensitivityIndex >= this.rfidGlobalData.ReaderCapabilities.ReceiveSensitivityValues.Length)
                {
                    rfidStatus = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                    logger.Error(string.Format("Error Code: {0} receiveSensitivityIndex:{1} is out of Range [0-{2}]", rfidStatus.ToString(), receiveSensitivityIndex, this.rfidGlobalData.ReaderCapabilities.ReceiveSensitivityValues.Length));
                    return rfidStatus;
                }

                if (transmitPowerIndex < 0 || transmitPowerIndex >= this.rfidGlobalData.ReaderCapabilities.TransmitPowerLevelValues.Length)
                {
                    rfidStatus = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                    logger.Error(string.Format("Error Code: {0} transmitPowerIndex:{1} is out of Range [0-{2}]", rfidStatus.ToString(), transmitPowerIndex, this.rfidGlobalData.ReaderCapabilities.TransmitPowerLevelValues.Length));
                    return rfidStatus;
                }

                // With hopping enabled, the frequency argument is not a position: it has to equal
                // the HopTableID of one of the hop tables. Status starts as out-of-range and turns
                // to success only when a match is found.
                if (this.rfidGlobalData.ReaderCapabilities.m_bIsHoppingEnabled)
                {
                    rfidStatus = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                    for (int i = 0; i < this.rfidGlobalData.ReaderCapabilities.FrequencyHopInfo.Length; i++)
                    {
                        FrequencyHopTable fht = (FrequencyHopTable)(this.rfidGlobalData.ReaderCapabilities.FrequencyHopInfo.m_FrepuencyHopTables[i]);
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
                    // In fixed-frequency mode the index is 1-based. With 4 fixed frequencies,
                    // values 1 through 4 pass and 0 is rejected.
                    if (transmitFrequencyIndex < 1 || transmitFrequencyIndex > this.rfidGlobalData.ReaderCapabilities.FixedFreqValues.Length)
                    {
                        rfidStatus = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                        logger.Error(string.Format("Error Code: {0} transmitFrequencyIndex:{1} is out of Range [0-{2}]", rfidStatus.ToString(), transmitFrequencyIndex, this.rfidGlobalData.ReaderCapabilities.FixedFreqValues.Length));
                        return rfidStatus;
                    }
                    rfidStatus = RFIDResults.RFID_API_SUCCESS;
                }
            }

            if (rfidStatus == RFIDResults.RFID_API_SUCCESS)
            {
                ANTENNA_RF_CONFIG antennaRfConfig = new ANTENNA_RF_CONFIG();

                if (antennaID != 0)
                {

                    // When the antenna already has a stored config, only the three index fields
                    // are replaced. Its RF mode, tari and other settings are kept.
                    rfidStatus = this.rfidGlobalData.GetAntennaRfConfig(antennaID, ref antennaRfConfig);
                    if (rfidStatus == RFIDResults.RFID_API_SUCCESS)
                    {
                        antennaRfConfig.transmitPowerIndex = transmitPowerIndex;
                        antennaRfConfig.receiveSensitivityIndex = receiveSensitivityIndex;
                        antennaRfConfig.transmitFrequencyIndex = transmitFrequencyIndex;
                        this.rfidGlobalData.AddAntennaRfConfig(antennaID, antennaRfConfig);
                    }
                    else
                    {
                        //INSERT an entry in the antennaRFConfigs dictionary
                        ANTENNA_RF_CONFIG uhfConfigDefault = new ANTENNA_RF_CONFIG();
                        uhfConfigDefault.transmitPowerIndex = transmitPowerIndex;
                        uhfConfigDefault.receiveSensitivityIndex = receiveSensitivityIndex;
                        uhfConfigDefault.transmitFrequencyIndex = transmitFrequencyIndex;

                        this.rfidGlobalData.AddAntennaRfConfig(antennaID, uhfConfigDefault);
                        rfidStatus = RFIDResults.RFID_API_SUCCESS;
                    }
                }
                else
                {
                    for (ushort i = 1; i <= this.rfidGlobalData.ReaderCapabilities.m_nNumAntennaSupported; i++)
                    {
                        ANTENNA_RF_CONFIG uhfConfig = new ANTENNA_RF_CONFIG();
                        uhfConfig.transmitPowerIndex = transmitPowerIndex;
                        uhfConfig.receiveSensitivityIndex = receiveSensitivityIndex;
                        uhfConfig.transmitFrequencyIndex = transmitFrequencyIndex;

                        this.rfidGlobalData.AddAntennaRfConfig(i, antennaRfConfig);
                    }
                }
            }

            return rfidStatus;
        }



        /// <summary>
        /// Reads the RF mode table index and tari from the stored config of one antenna. ID 0 is
        /// rejected. rfMode is written only when both the antenna check and the config lookup
        /// succeed, so the caller must pass a non-null object.
        /// </summary>
        internal RFIDResults RFID_GetRFMode(ushort antennaID, ref Antennas.RFMode rfMode)
        {
            RFIDResults rfidStatus = RFIDResults.RFID_API_SUCCESS;

            rfidStatus = IsValidAntenna(antennaID);

            if (rfidStatus == RFIDResults.RFID_API_SUCCESS)
            {
                ANTENNA_RF_CONFIG aNTENNA_RF_CONFIG = new ANTENNA_RF_CONFIG();
                rfidStatus = rfidGlobalData.GetAntennaRfConfig(antennaID, ref aNTENNA_RF_CONFIG);
                if (rfidStatus == RFIDResults.RFID_API_SUCCESS)
                {
                    rfMode.TableIndex = aNTENNA_RF_CONFIG.rfModeTableIndex;
                    rfMode.Tari = aNTENNA_RF_CONFIG.tari;
                }
            }
            return rfidStatus;
        }

        /// <summary>
        /// Sets RFMode table index and Tari values
        /// </summary>
        /// <param name="antennaID">the ID of the antenna for which RF mode table index is being set</param>
        /// <param name="rfModeTableIndex">RFMode table index</param>
        /// <param name="tari">Tari value</param>
        internal RFIDResults RFID_SetRFMode(ushort antennaID, uint rfModeTableIndex, uint tari)
        {
            // Validates a mode index and tari against the first RF mode table, then stores them in
            // the config of one antenna, or of every antenna when antennaID is 0. The other fields
            // of each stored config are left as they were.
            RFIDResults rfidStatus = RFIDResults.RFID_API_SUCCESS;

            // Both capability caches are refreshed first, so the table bounds used below reflect
            // the reader's current tables.
            this.PopulateReaderCapabilityTables();
            PopulateReaderCapabilities();

            if (antennaID != 0)
            {
                rfidStatus = IsValidAntenna(antennaID);
            }

            // This check runs even when the antenna ID has already failed; either failure leaves
            // the status out of range. With 10 modes in the first table, indexes 0 through 9 pass.
            if (rfModeTableIndex >= this.rfidGlobalData.ReaderCapabilities.RFModes[0].Length)
            {
                rfidStatus = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
            }

            if (rfidStatus == RFIDResults.RFID_API_SUCCESS)
            {
                // Only the first RFMode table is used to validate the rfModeIndex and tari provided.
                RFModeTable rfModeTable = (RFModeTable)this.rfidGlobalData.ReaderCapabilities.RFModes.m_RFModeTables[0];
                // A tari of 0 passes both checks. A mode whose min and max tari are equal accepts
                // only that exact value; for min and max both 25000, a tari of 12500 gives
                // RFID_API_PARAM_ERROR.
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
                ANTENNA_RF_CONFIG antennaRfConfig = new ANTENNA_RF_CONFIG();

                if (antennaID != 0)
                {
                    // The single-antenna path reads the config through RFID_GetAntennaRfConfig,
                    // which validates the ID again before the lookup.
                    rfidStatus = RFID_GetAntennaRfConfig(antennaID, ref antennaRfConfig);
                    if (rfidStatus == RFIDResults.RFID_API_SUCCESS)
                    {
                        antennaRfConfig.rfModeTableIndex = rfModeTableIndex;
                        antennaRfConfig.tari = tari;
                        this.rfidGlobalData.AddAntennaRfConfig(antennaID, antennaRfConfig);
                    }
                }
                else
                {
                    for (ushort i = 1; i <= this.rfidGlobalData.ReaderCapabilities.m_nNumAntennaSupported; i++)
                    {
                        antennaRfConfig = new ANTENNA_RF_CONFIG();
                        // The lookup's status is ignored here. Every antenna from 1 to the
                        // supported count gets an entry written, whether or not one already
                        // existed.
                        this.rfidGlobalData.GetAntennaRfConfig(i, ref antennaRfConfig);
                        antennaRfConfig.rfModeTableIndex = rfModeTableIndex;
                        antennaRfConfig.tari = tari;
                        this.rfidGlobalData.AddAntennaRfConfig(i, antennaRfConfig);
                    }
                }
            }

            return rfidStatus;
        }
        /// <summary>
        /// Rejects a null operation. Otherwise rfidGlobalData adds it to the access sequence and
        /// reports its position through OperationIndex.
        /// </summary>
        internal RFIDResults RFID_AddOperationToAccessSequence(ref TagAccess.Sequence.Operation operation, ref uint OperationIndex)
        {
            RFIDResults rfidStatus = RFIDResults.RFID_API_SUCCESS;

            if (operation == null)
            {
                rfidStatus = RFIDResults.RFID_API_PARAM_ERROR;
            }
            else
            {
                rfidStatus = this.rfidGlobalData.AddOperationToAccessSequence(ref operation, ref OperationIndex);
            }

            return rfidStatus;
        }
        /// <summary>
        /// Returns RFID_API_SUCCESS whenever the delete call returns without throwing. No result
        /// from rfidGlobalData is passed back to the caller.
        /// </summary>
        internal RFIDResults RFID_DeleteOperationFromAccessSequence(uint opCodeIndex)
        {
            int rfidStatus = (int)RFIDResults.RFID_API_SUCCESS;
            this.rfidGlobalData.DeleteOperationFromAccessSequence(opCodeIndex);
            return (RFIDResults)rfidStatus;
        }

        /// <summary>
        /// Only the antenna ID is checked, and the returned status comes from that check; ID 0 is
        /// rejected. When the ID is valid, the config is read into the caller's ref argument.
        /// </summary>
        internal RFIDResults RFID_GetAntennaRfConfig(ushort antennaID, ref ANTENNA_RF_CONFIG aNTENNA_RF_CONFIG)
        {
            RFIDResults status = RFIDResults.RFID_API_SUCCESS;

            status = this.IsValidAntenna(antennaID);

            if (status == RFIDResults.RFID_API_SUCCESS)
            {
                this.rfidGlobalData.GetAntennaRfConfig(antennaID, ref aNTENNA_RF_CONFIG);
            }
            return status;
        }

        /// <summary>
        /// Validates the whole config first, then stores it for one antenna or, for ID 0, for every
        /// antenna from 1 to the supported count. In the all-antennas case the status returned is
        /// that of the last store.
        /// </summary>
        internal RFIDResults RFID_SetAntennaRfConfig(ushort antennaID, ANTENNA_RF_CONFIG aNTENNA_RF_CONFIG)
        {
            RFIDResults rfidStatus = this.validateAntennaRfConfig(antennaID, aNTENNA_RF_CONFIG);
            if (rfidStatus == RFIDResults.RFID_API_SUCCESS)
            {
                if (antennaID != 0)
                {
                    rfidStatus = this.rfidGlobalData.AddAntennaRfConfig(antennaID, aNTENNA_RF_CONFIG);
                }
                else
                {
                    for (ushort i = 1; i <= this.rfidGlobalData.ReaderCapabilities.m_nNumAntennaSupported; i++)
                    {
                        rfidStatus = this.rfidGlobalData.AddAntennaRfConfig(i, aNTENNA_RF_CONFIG);
                    }
                }
            }

            return rfidStatus;
        }

        /// <summary>
        /// Checks a complete antenna RF config in a fixed order: antenna ID (skipped for 0),
        /// receive sensitivity, transmit power, transmit frequency, RF mode index, tari, then
        /// stop-trigger duration. Each step runs only while the status is still success, so the
        /// first failure decides the result.
        /// </summary>
        internal RFIDResults validateAntennaRfConfig(ushort antennaID, ANTENNA_RF_CONFIG antennaRFConfig)
        {
            RFIDResults rfidStatus = RFIDResults.RFID_API_SUCCESS;
            if (antennaID != 0)
            {
                rfidStatus = IsValidAntenna(antennaID);
            }
            // Refreshes the cached capabilities before the table lengths below are read.
            this.PopulateReaderCapabilities();
            if (rfidStatus == RFIDResults.RFID_API_SUCCESS)
            {
                if (antennaRFConfig.receiveSensitivityIndex < 0 || antennaRFConfig.receiveSensitivityIndex >= this.rfidGlobalData.ReaderCapabilities.ReceiveSensitivityValues.Length)
                {
                    rfidStatus = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                }
            }

            if (rfidStatus == RFIDResults.RFID_API_SUCCESS)
            {
                if (antennaRFConfig.transmitPowerIndex < 0 || antennaRFConfig.transmitPowerIndex >= this.rfidGlobalData.ReaderCapabilities.TransmitPowerLevelValues.Length)
                {
                    rfidStatus = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                }
            }

            if (rfidStatus == RFIDResults.RFID_API_SUCCESS)
            {
                // Frequency rules match RFID_SetAntennaConfig. When hopping, the value must equal
                // a hop table's HopTableID; otherwise it is a 1-based index into the fixed
                // frequency list.
                if (this.rfidGlobalData.ReaderCapabilities.IsHoppingEnabled == true)
                {
                    rfidStatus = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                    for (uint i = 0; i < this.rfidGlobalData.ReaderCapabilities.FrequencyHopInfo.Length; i++)
                    {
                        if (antennaRFConfig.transmitFrequencyIndex == ((FrequencyHopTable)this.rfidGlobalData.ReaderCapabilities.FrequencyHopInfo.m_FrepuencyHopTables[(int)i]).HopTableID)
                        {
                            rfidStatus = RFIDResults.RFID_API_SUCCESS;
                            break;
                        }
                    }
                }
                else
                {
                    if (antennaRFConfig.transmitFrequencyIndex < 1 || antennaRFConfig.transmitFrequencyIndex > this.rfidGlobalData.ReaderCapabilities.FixedFreqValues.Length)
                    {
                        rfidStatus = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                    }
                    else
                    {
                        rfidStatus = RFIDResults.RFID_API_SUCCESS;
                    }
                }
            }
            if (rfidStatus == RFIDResults.RFID_API_SUCCESS)
            {
                // Mode index and tari are checked only against the first RF mode table, using the
                // same rules as RFID_SetRFMode.
                if (antennaRFConfig.rfModeTableIndex >= this.rfidGlobalData.ReaderCapabilities.RFModes[0].Length)
                {
                    rfidStatus = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                }
            }

            if (rfidStatus == RFIDResults.RFID_API_SUCCESS)
            {
                RFModeTable rfModeTable = (RFModeTable)this.rfidGlobalData.ReaderCapabilities.RFModes.m_RFModeTables[0];
                if (rfModeTable[(int)antennaRFConfig.rfModeTableIndex].minTariValue == rfModeTable[(int)antennaRFConfig.rfModeTableIndex].maxTariValue && antennaRFConfig.tari != 0 && antennaRFConfig.tari != rfModeTable[(int)antennaRFConfig.rfModeTableIndex].minTariValue)
                {
                    rfidStatus = RFIDResults.RFID_API_PARAM_ERROR;
                }
                else if (antennaRFConfig.tari != 0 && (antennaRFConfig.tari < rfModeTable[(int)antennaRFConfig.rfModeTableIndex].minTariValue || antennaRFConfig.tari > rfModeTable[(int)antennaRFConfig.rfModeTableIndex].maxTariValue))
                {
                    rfidStatus = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                }
                else
                {
                    rfidStatus = RFIDResults.RFID_API_SUCCESS;
                }
            }
            // The engine takes an antenna stop time as 16-bit milliseconds, so a stop of 66
            // seconds or more cannot be sent.
            if (rfidStatus == RFIDResults.RFID_API_SUCCESS && antennaRFConfig.antennaStopTrigger.stopTriggerType == ANTENNA_STOP_TRIGGER_TYPE.ANTENNA_STOP_TRIGGER_TYPE_DURATION_SECS && antennaRFConfig.antennaStopTrigger.stopTriggerValue > ushort.MaxValue / 1000)
            {
                rfidStatus = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
            }

            return rfidStatus;
        }

        /// <summary>
        /// Returns the three indexes stored for one antenna. ID 0 is rejected. The ref outputs are
        /// written only when the antenna is valid and a stored config is found; otherwise they keep
        /// whatever the caller passed in.
        /// </summary>
        internal RFIDResults RFID_GetAntennaConfig(ushort antennaID, ref ushort ReceiveSensitivityIndex, ref ushort TransmitPowerIndex, ref ushort TransmitFrequencyIndex)
        {
            RFIDResults rfidStatus = RFIDResults.RFID_API_SUCCESS;

            rfidStatus = this.IsValidAntenna(antennaID);
            ANTENNA_RF_CONFIG antennaRfConfig = new ANTENNA_RF_CONFIG();
            if (rfidStatus == RFIDResults.RFID_API_SUCCESS)
            {
                rfidStatus = this.rfidGlobalData.GetAntennaRfConfig(antennaID, ref antennaRfConfig);
            }
            if (rfidStatus == RFIDResults.RFID_API_SUCCESS)
            {
                ReceiveSensitivityIndex = antennaRfConfig.receiveSensitivityIndex;
                TransmitPowerIndex = antennaRfConfig.transmitPowerIndex;
                TransmitFrequencyIndex = antennaRfConfig.transmitFrequencyIndex;
            }

            return rfidStatus;
        }

        internal RFIDResults RFID_SetSingulationControl(ushort antennaID, SingulationControl SingulationControl)
        {
            RFIDResults rfidStatus = RFIDResults.RFID_API_SUCCESS;

            // An AB-flip inventory state or an SL flag of SL_ALL is refused with
            // RFID_READER_FUNCTION_UNSUPPORTED when the reader does not report antenna RF config
            // support. This check runs before the antenna ID is looked at.
            if ((SingulationControl.Action.InventoryState == Antennas.INVENTORY_STATE.INVENTORY_STATE_AB_FLIP) || (SingulationControl.Action.SLFlag == Antennas.SL_FLAG.SL_ALL))
            {
                if (!this.rfidGlobalData.ReaderCapabilities.m_bIsAntennaRFConfigSupported)
                {
                    rfidStatus = RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
                    return rfidStatus;
                }
            }

            // ID 0 is not validated here and is passed unchanged to
            // rfidGlobalData.SetSingulationControl.
            if (antennaID != 0)
            {
                rfidStatus = this.IsValidAntenna(antennaID);
            }

            if (rfidStatus == RFIDResults.RFID_API_SUCCESS)
            {
                bool inventoryStateAwareSingulationSupported = this.rfidGlobalData.ReaderCapabilities.m_bIsTagInventoryStateAwareSingulationSupported;
                // A state-aware singulation action is accepted only when the reader reports
                // support for inventory-state-aware singulation.
                if (SingulationControl.Action.PerformStateAwareSingulationAction && !inventoryStateAwareSingulationSupported)
                {
                    rfidStatus = RFIDResults.RFID_API_PARAM_ERROR;
                }

                if (rfidStatus == RFIDResults.RFID_API_SUCCESS)
                {
                    rfidStatus = this.rfidGlobalData.SetSingulationControl(antennaID, SingulationControl);
                }
            }

            return rfidStatus;
        }

        /// <summary>
        /// Reads the stored singulation control for one antenna into the caller's ref argument. ID
        /// 0 is rejected here, unlike in the setter.
        /// </summary>
        internal RFIDResults RFID_GetSingulationControl(ushort antennaID, ref Antennas.SingulationControl SingulationControl)
        {
            RFIDResults rfidStatus = RFIDResults.RFID_API_SUCCESS;

            rfidStatus = this.IsValidAntenna(antennaID);
            if (rfidStatus == RFIDResults.RFID_API_SUCCESS)
            {
                rfidStatus = this.rfidGlobalData.GetSingulationControl(antennaID, ref SingulationControl);
            }

            return rfidStatus;
        }

        /// <summary>
        /// Rejects a null prefilter, a nonzero pattern bit count without a pattern, and a negative
        /// filter index, logging each case. A pattern of null with a bit count of 0 is allowed. A
        /// prefilter that passes is handed to rfidGlobalData with the antenna ID as given, without
        /// checking that ID here.
        /// </summary>
        internal RFIDResults RFID_AddPreFilter(ushort antennaID, ref PreFilters.PreFilter preFilter)
        {
            RFIDResults rfidStatus = RFIDResults.RFID_API_SUCCESS;

            if (preFilter == null)
            {
                rfidStatus = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("Error Code:" + rfidStatus.ToString("f") + "PreFilter is NULL");
            }
            else if (preFilter.TagPatternBitCount != 0 && preFilter.TagPattern == null)
            {
                rfidStatus = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("Error Code:" + rfidStatus.ToString("f") + "TagPattern is NULL");
            }
            else if (preFilter.FilterIndex < 0)
            {
                rfidStatus = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("Error Code:" + rfidStatus.ToString("f") + "FilterIndex is NULL");
            }
            else
            {
                rfidStatus = this.rfidGlobalData.AddPrefilter(antennaID, preFilter);
                return rfidStatus;
            }

            return rfidStatus;
        }

        /// <summary>
        /// Passes straight to rfidGlobalData without any checks here, and returns its status.
        /// </summary>
        internal RFIDResults RFID_DeletePreFilter(ushort antennaID, uint filterIndex)
        {
            RFIDResults rfidStatus;
            rfidStatus = this.rfidGlobalData.DeletePrefilters(antennaID, filterIndex);
            return rfidStatus;
        }

        /// <summary>
        /// Ports are 1-based, from 1 to the reported GPI count. Only the cached GPI entry whose
        /// Index equals the port is changed; this method makes no engine call.
        /// </summary>
        internal RFIDResults RFID_EnableGPIPort(uint portNumber, byte gpiEnable)
        {
            RFIDResults rfidStatus = RFIDResults.RFID_API_SUCCESS;
            if (portNumber <= 0 || portNumber > this.rfidGlobalData.ReaderCapabilities.m_nNumGPIPorts)
            {
                rfidStatus = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                logger.Error("Error Code:" + rfidStatus.ToString("f") + " port " + portNumber.ToString() + "  is out of range [1-" + this.rfidGlobalData.ReaderCapabilities.m_nNumGPIPorts.ToString() + "]");
            }

            if (rfidStatus == RFIDResults.RFID_API_SUCCESS)
            {
                try
                {
                    // A null or empty GPI list means the port entries were never filled in, so the
                    // call fails with RFID_CONFIG_SET_FAILED rather than out of range.
                    if (rfidGlobalData.GpiPorts != null && rfidGlobalData.GpiPorts.Count > 0)
                    {
                        GPI gpi = rfidGlobalData.GpiPorts.FirstOrDefault(e => e.Index == portNumber);
                        if (gpi != null)
                        {
                                // Any nonzero gpiEnable value enables the port and 0 disables it.
                                // The cached state is reset to unknown because it is no longer
                                // known after the change.
                                gpi.IsEnabled = Convert.ToBoolean(gpiEnable);
                                gpi.PortState = PORT_STATE.GPI_PORT_STATE_UNKNOWN;
                        }
                        else
                        {
                            rfidStatus = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                            logger.Error("Error Code:" + rfidStatus.ToString("f") + "portNumber " + portNumber.ToString() + "is not available in GPIPorts list");
                            return rfidStatus;
                        }
                    }
                    else
                    {
                        rfidStatus = RFIDResults.RFID_CONFIG_SET_FAILED;
                        logger.Error("Error Code:" + rfidStatus.ToString("f") + " GPIPorts list is not populate");
                        return rfidStatus;
                    }
                }
                catch (Exception)
                {
                    rfidStatus = RFIDResults.RFID_CONFIG_SET_FAILED;
                    logger.Error("Error Code:" + rfidStatus.ToString("f") + " Failed to Enable GPI Pin" + portNumber.ToString());
                    return rfidStatus;
                }
            }

            return rfidStatus;
        }

        /// <summary>
        /// Reports the enabled flag from the cached GPI list and the level read live from the
        /// engine through GetPortState. The port number is not range-checked against the GPI count;
        /// a port missing from the list gives out of range. When the list is null or empty, success
        /// is returned and both outputs keep their incoming values.
        /// </summary>
        internal RFIDResults RFID_GetGPIState(uint portNumber, ref byte isGPIEnable, ref GPI_PORT_STATE State)
        {
            RFIDResults rfidStatus = RFIDResults.RFID_API_SUCCESS;
            if (this.rfidGlobalData.GpiPorts != null && this.rfidGlobalData.GpiPorts.Count > 0)
            {
                GPI gpi = this.rfidGlobalData.GpiPorts.FirstOrDefault(e => e.Index == portNumber);
                if (gpi != null)
                {                   
                        isGPIEnable = Convert.ToByte(gpi.IsEnabled == true ? 1 : 0);                      
                        GetPortState((int)portNumber, ref State);                    
                }
                else
                {
                    rfidStatus = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                    logger.Error("Error Code:" + rfidStatus.ToString("f") + "portNumber " + portNumber.ToString() + "is not available in GPIPorts list");
                    return rfidStatus;
                }
            }

            return rfidStatus;
        }
        /// <summary>
        /// Reads the engine's GPIO register and tests bit (portNumber - 1). For port 2 the mask is
        /// 1 &lt;&lt; 1 = 2, so a register value of 6 (binary 110) reads high. State is changed
        /// only when the read succeeds. Engine failures are mapped through ErrorHelper, and any
        /// other exception gives RFID_API_PARAM_ERROR.
        /// </summary>
        private RFIDResults GetPortState(int portNumber, ref GPI_PORT_STATE State)
        {
            RFIDResults status = RFIDResults.RFID_API_SUCCESS;
            try
            {
                GpioReadWrite rw = new GpioReadWrite();
                this.nGEApi.Params.GpioReadWrite.Get(rw);

                if ((byte)(rw.GpioRdWrt & (1 << (portNumber - 1))) > 0)
                {
                    State = GPI_PORT_STATE.GPI_PORT_STATE_HIGH;
                }
                else
                {
                    State = GPI_PORT_STATE.GPI_PORT_STATE_LOW;
                }
            }
            catch (Zebra.NGE.API.OperationFailureException ex)
            {
                status = this.ErrorHelper(ex.Result);
                logger.Error("Faild to get GPO status. Error: " + ex.Result.ToString("f"));
            }
            catch (Exception ex)
            {
                status = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("Faild to get GPO status." + ex.Message);
            }
            return status;
        }

        /// <summary>
        /// GPO ports are 1-based, from 1 to the reported GPO count. The level is read from the
        /// shared GPIO register through GetPortState.
        /// </summary>
        internal RFIDResults RFID_GetGPOState(uint portNumber, ref byte GPOState)
        {
            RFIDResults rfidStatus = RFIDResults.RFID_API_SUCCESS;
            GPI_PORT_STATE State = GPI_PORT_STATE.GPI_PORT_STATE_UNKNOWN;
            if (portNumber <= 0 || portNumber > this.rfidGlobalData.ReaderCapabilities.NumGPOPorts)
            {
                rfidStatus = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                logger.Error("port: " + portNumber.ToString() + " is out of range [1-" + this.rfidGlobalData.ReaderCapabilities.NumGPOPorts.ToString() + "]");
            }
            if (rfidStatus == RFIDResults.RFID_API_SUCCESS)
            {
                // GPO numbers are shifted by 2 before the bit test, so GPO 1 reads bit 2 (mask 4)
                // and GPO 2 reads bit 3 (mask 8).
                rfidStatus = GetPortState((int)(portNumber + 2), ref State);

                // State starts as unknown, so if the read fails it stays unknown and GPOState is
                // reported as 0, alongside the failure status.
                if (State == GPI_PORT_STATE.GPI_PORT_STATE_HIGH)
                {
                    GPOState = 1;
                }
                else
                {
                    GPOState = 0;
                }
            }
            return rfidStatus;
        }




    }
}

/*
 * Device-level settings for the reader are handled here: general-purpose outputs, tag storage
 * limits, duty cycle, firmware update, statistics counters, serial port discovery, board and power
 * capabilities, and regulatory link profiles. Most public-facing methods check their inputs
 * against rfidGlobalData, call nGEApi, and map OperationFailureException results through
 * ErrorHelper into an RFIDResults code instead of letting them propagate. The firmware update runs
 * on a background task, and the Commands_* notify handlers report progress into the shared
 * rfidGlobalData.FirmwareUpdateStatus, which GetUpdateStatus reads back. SetBoardAndModelType
 * picks the board type, then fills antenna, GPIO and power limits, which
 * GeneratetTransmitPowerTable and other code depend on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Zebra.NGE.API;
using System.Threading.Tasks;

namespace rfid.api.NGEAPIAdapter
{
    internal partial class NGEAdapter
    {
        /// <summary>
        /// Drives one output pin high or low. Valid ports run from 1 to
        /// ReaderCapabilities.NumGPOPorts. A failed range check leaves ret non-success, so the
        /// shift and the device calls below are skipped.
        /// </summary>
        internal RFIDResults RFID_SetGPOState(int portNumber, byte GPOState)
        {
            RFIDResults ret = RFIDResults.RFID_API_SUCCESS;
            if (portNumber <= 0 || portNumber > rfidGlobalData.ReaderCapabilities.NumGPOPorts)
            {
                ret = RFIDResults.RFID_API_PARAM_OUT_OF_RANGE;
                logger.Error("port: " + portNumber.ToString() + " is out of range [1-"
               + rfidGlobalData.ReaderCapabilities.NumGPOPorts.ToString() + "]");
            }

            // Moves the port to the device's pin numbering. Port 1 becomes 3 and port 2 becomes 4;
            // the same shifted number is passed to setGPIODirectionToOutput, so the direction bit
            // and the enable bit below line up.
            portNumber = portNumber + 2;
            if (ret == RFIDResults.RFID_API_SUCCESS)
            {
                // The output value is only written once the pin has been switched to output; if
                // that fails, its error code is returned and no value is written.
                ret = setGPIODirectionToOutput(portNumber);
                if (ret == RFIDResults.RFID_API_SUCCESS)
                {
                    Zebra.NGE.API.GpioReadWrite gpioRead = new Zebra.NGE.API.GpioReadWrite();
                    try
                    {
                        // Worked example, port 1 (shifted to 3) with GPOState 1: the state bit is
                        // 1 << 2 = 0x04 and the enable bit is 1 << 6 = 0x40, so 0x44 is written.
                        // For port 2 (shifted to 4) the bits are 0x08 and 0x80. The (byte) casts
                        // keep only the low 8 bits of each shift.
                        byte gpio = 0;
                        // GPO's 
                        gpio |= (byte)(GPOState << (portNumber - 1));

                        gpio |= (byte)(1 << (portNumber + 3));
                        gpioRead.GpioRdWrt = gpio;
                        nGEApi.Params.GpioRead.Set(gpioRead);
                    }
                    catch (Zebra.NGE.API.OperationFailureException ex)
                    {
                        // Device-reported failures are converted through ErrorHelper; any other
                        // exception is reported as RFID_API_PARAM_ERROR.
                        ret = ErrorHelper(ex.Result);
                        logger.Error("Faild to get GPO status. Error: " + ex.Result.ToString("f"));
                    }
                    catch (Exception ex)
                    {
                        ret = RFIDResults.RFID_API_PARAM_ERROR;
                        logger.Error("Faild to Set GPO status. " + ret.ToString("f") + ex.Message);
                    }
                }
            }

            return ret;
        }


        /// <summary>
        /// Writes a direction byte in which only this pin's bit (1 &lt;&lt; (GPIPort + 3)) is set,
        /// using the same bit position as the enable bit in RFID_SetGPOState. For pin 3 that is
        /// 0x40. The value goes to device parameter 53249 through NGE_setParam.
        /// </summary>
        private RFIDResults setGPIODirectionToOutput(int GPIPort)
        {
            RFIDResults ret = RFIDResults.RFID_API_SUCCESS;
            Zebra.NGE.API.GpioDir gpioDirection = new Zebra.NGE.API.GpioDir();
            byte gpioDirValue = 0x00;
            try
            {
                gpioDirValue = 0x00;
                // GPO's 
                gpioDirValue |= (byte)(1 << (GPIPort + 3));
                gpioDirection.gpioDir = gpioDirValue;
                nGEApi.Commands.NGE_setParam(53249, gpioDirection.gpioDir);


            }
            catch (Zebra.NGE.API.OperationFailureException ex)
            {
                ret = ErrorHelper(ex.Result);
                logger.Error("Faild to get GPO status. Error: " + ex.Result.ToString("f"));
            }
            catch (Exception ex)
            {
                ret = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("Faild to Set  GPIO Direction. " + ret.ToString("f") + ex.Message);
            }
            return ret;

        }

        /// <summary>
        /// Converts the device library's port state into the API's GPI_PORT_STATE. A value matching
        /// none of the cases falls through to the initial GPI_PORT_STATE_HIGH.
        /// </summary>
        private GPI_PORT_STATE MapPortState(PORT_STATE pORT_STATE)
        {
            GPI_PORT_STATE gpio_state = GPI_PORT_STATE.GPI_PORT_STATE_HIGH;
            switch (pORT_STATE)
            {
                case PORT_STATE.GPI_PORT_STATE_HIGH:
                    gpio_state = GPI_PORT_STATE.GPI_PORT_STATE_HIGH;
                    break;
                case PORT_STATE.GPI_PORT_STATE_LOW:
                    gpio_state = GPI_PORT_STATE.GPI_PORT_STATE_LOW;
                    break;
                case PORT_STATE.GPI_PORT_STATE_UNKNOWN:
                    gpio_state = GPI_PORT_STATE.GPI_PORT_STATE_UNKNOWN;
                    break;
            }
            return gpio_state;
        }

        /// <summary>
        /// Only copies the settings held in rfidGlobalData into the caller's object; the device is
        /// not queried and success is always returned.
        /// </summary>
        internal RFIDResults RFID_GetTagStorageSettings(ref TagStorageSettings tagStorageSettings)
        {
            int ret = (int)RFIDResults.RFID_API_SUCCESS;
            rfidGlobalData.GetTagStorageSettings(ref tagStorageSettings);
            return (RFIDResults)ret;
        }

        /// <summary>
        /// The checks run in order and only the first failing one is logged. The memory bank size
        /// must be positive and even, for example 64 passes and 63 is rejected. Only after every
        /// check passes is the full object stored in rfidGlobalData and MaxTagCount alone passed to
        /// nGEApi.
        /// </summary>
        internal RFIDResults RFID_SetTagStorageSettings(TagStorageSettings tagStorageSettings)
        {
            RFIDResults ret = RFIDResults.RFID_API_SUCCESS;
            if (tagStorageSettings == null)
            {
                ret = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("Error Code:" + ret.ToString("f") + " TagStorageSettings is a null");
            }
            else if (tagStorageSettings.MaxTagCount <= 0)
            {
                ret = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("Error Code:" + ret.ToString("f") + " Max Tag count should be > 0");
            }
            else if (tagStorageSettings.MaxSizeMemoryBank <= 0)
            {
                ret = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("Error Code:" + ret.ToString("f") + " Max size of the memory bank should be > 0");
            }
            else if ((tagStorageSettings.MaxSizeMemoryBank % 2) != 0)
            {
                ret = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("Error Code:" + ret.ToString("f") + " Max size of the memory bank expected in multiples of 2");
            }
            else if (tagStorageSettings.MaxTagIDLength <= 0)
            {
                ret = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("Error Code:" + ret.ToString("f") + " Max size of the EPC bank should be > 0");
            }
            else
            {
                rfidGlobalData.SetTagStorageSettings(tagStorageSettings);
                nGEApi.SetTagStorageSettings(tagStorageSettings.MaxTagCount);

            }
            return ret;
        }
        /// <summary>
        /// Reports the active duty cycle as an index into ReaderCapabilities.DutyCycleValues, not
        /// as a percentage. An empty or null capability list means the reader does not support the
        /// feature.
        /// </summary>
        internal RFIDResults RFID_GetDutyCycle(out UInt16 pDutyCycleIndex)
        {
            RFIDResults ret = RFIDResults.RFID_API_SUCCESS;
            pDutyCycleIndex = 0;
            DutyCycle dutyCycle = new DutyCycle();
            if (rfidGlobalData.ReaderCapabilities.DutyCycleValues == null
                || rfidGlobalData.ReaderCapabilities.DutyCycleValues.Length == 0)
            {
                ret = RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
            }
            else if (pDutyCycleIndex < 0
            || pDutyCycleIndex > rfidGlobalData.ReaderCapabilities.DutyCycleValues.Length)
            {
                ret = RFIDResults.RFID_API_PARAM_ERROR;
            }
            if (ret == RFIDResults.RFID_API_SUCCESS)
            {
                try
                {
                    // Reads the percentage from the device and looks it up in the capability list.
                    // If the percentage is not in the list, IndexOf returns -1, and the ushort
                    // cast turns that into 65535.
                    nGEApi.Params.DutyCycle.Get(dutyCycle);
                    pDutyCycleIndex = (ushort)rfidGlobalData.ReaderCapabilities.DutyCycleValues.ToList().IndexOf(Convert.ToUInt16(dutyCycle.Percentage));
                }
                catch (Zebra.NGE.API.OperationFailureException ex)
                {
                    ret = ErrorHelper(ex.Result);
                    logger.Error("Faild to get duty cycle. Error: " + ex.Result.ToString("f"));
                }
                catch (Zebra.NGE.API.InvalidUsageException ex)
                {
                    ret = ErrorHelper(ex.Result);
                    logger.Error("Faild to get duty cycle. Error: " + ex.Result.ToString("f"));
                }
            }
            return ret;
        }

        /// <summary>
        /// Takes an index into ReaderCapabilities.DutyCycleValues, which must be below the list
        /// length. For values such as {25, 50, 100}, index 1 sends 50 and index 3 is rejected with
        /// RFID_API_PARAM_ERROR.
        /// </summary>
        internal RFIDResults RFID_SetDutyCycle(UInt16 pDutyCycleIndex)
        {
            RFIDResults ret = RFIDResults.RFID_API_SUCCESS;

            if (rfidGlobalData.ReaderCapabilities.DutyCycleValues == null
                || rfidGlobalData.ReaderCapabilities.DutyCycleValues.Length == 0)
            {
                ret = RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
            }
            else if (pDutyCycleIndex < 0
            || pDutyCycleIndex >= rfidGlobalData.ReaderCapabilities.DutyCycleValues.Length)
            {
                ret = RFIDResults.RFID_API_PARAM_ERROR;
            }

            if (ret == RFIDResults.RFID_API_SUCCESS)
            {
                var dutyCycleValue = rfidGlobalData.ReaderCapabilities.DutyCycleValues[pDutyCycleIndex];

                try
                {
                    // The list entry is cast to byte before being sent, so only its low 8 bits
                    // reach the device.
                    nGEApi.Params.DutyCycle.Set((byte)dutyCycleValue);

                }

                catch (Zebra.NGE.API.OperationFailureException ex)
                {
                    ret = ErrorHelper(ex.Result);
                    logger.Error("Faild to set duty cycle. Error: " + ex.Result.ToString("f"));
                }
                catch (Zebra.NGE.API.InvalidUsageException ex)
                {
                    ret = ErrorHelper(ex.Result);
                    logger.Error("Faild to set duty cycle. Error: " + ex.Result.ToString("f"));
                }
            }
            return ret;
        }

        /// <summary>
        /// Starts the update and returns success right away; the result arrives later through
        /// FirmwareUpdateStatus. The in-progress flag is set and the status object replaced before
        /// the task starts, so a status read made straight after this call sees a fresh status.
        /// </summary>
        public RFIDResults UpdateSoftware(SoftwareUpdateInfo softwareUpdateInfo)
        {
            nGEApi.IsFirmwareUpdateInProgress = true;
            rfidGlobalData.FirmwareUpdateStatus = new UpdateStatus();
            int retval = 0;
            Task runTask = new Task(() =>
            {
                try
                {
                    // Only failures thrown by this call are handled here. The status text gets an
                    // "Error: " prefix and the percentage is set to 100, which is the pair
                    // GetUpdateStatus treats as a failed update.
                    nGEApi.Commands.NGE_fwUpdateDatFile(softwareUpdateInfo.HostName);
                }
                catch (Exception ex)
                {
                    logger.Error("Faild to update firmware: " + ex.Message);
                    rfidGlobalData.FirmwareUpdateStatus.m_sUpdateInfo = "Error: " + ex.Message;
                    rfidGlobalData.FirmwareUpdateStatus.m_nPercentage = 100;
                    nGEApi.IsFirmwareUpdateInProgress = false;
                }

            });

            runTask.Start();

            return (RFIDResults)retval;
        }
        /// <summary>
        /// Copies progress and text into the caller's object. When the percentage is 100 and the
        /// text contains "Error:", it throws OperationFailureException with the prefix removed
        /// instead of returning. Because of the short-circuit &amp;&amp;, the text is only searched
        /// once the percentage reaches 100.
        /// </summary>
        public RFIDResults GetUpdateStatus(UpdateStatus updateStatus)
        {
            updateStatus.m_nPercentage = rfidGlobalData.FirmwareUpdateStatus.m_nPercentage;
            updateStatus.m_sUpdateInfo = rfidGlobalData.FirmwareUpdateStatus.m_sUpdateInfo;
            if (rfidGlobalData.FirmwareUpdateStatus.m_nPercentage == 100 && updateStatus.m_sUpdateInfo.IndexOf("Error:") > -1)
            {
                throw new OperationFailureException(updateStatus.m_sUpdateInfo.Replace("Error:", ""),
                RFIDResults.RFID_RM_NO_UPDATION_IN_PROGRESS, false);
            }

            return RFIDResults.RFID_API_SUCCESS;
        }
        /// <summary>
        /// Progress arrives as a double, and the cast to uint drops the fraction, so 42.9 is stored
        /// as 42.
        /// </summary>
        private void Commands_UpdateProgressNotify(object sender, double percentage)
        {
            rfidGlobalData.FirmwareUpdateStatus.m_nPercentage = (uint)percentage;

        }

        /// <summary>
        /// Handles the final update result. Code 0 means success: the handler reconnects and
        /// re-reads the version. Code 19 means the image is already current: it reconnects and
        /// stores text with the "Error:" prefix, so GetUpdateStatus throws. Any other code marks
        /// the connection as lost. Every path ends with percentage 100 and the in-progress flag
        /// cleared.
        /// </summary>
        private void Commands_UpdateStatusNotify(object sender, byte updateStatus)
        {
            // Resets the counter before TryReconnet, so each finished update gets its own full set
            // of reconnect attempts.
            retryCount = 0;

            if (updateStatus == 0)
            {
                TryReconnet();
                ReleaseVersion releaseVersion = new Zebra.NGE.API.ReleaseVersion();
                try
                {
                    Zebra.NGE.API.PixieModelInfo pixieModelInfo = new Zebra.NGE.API.PixieModelInfo();
                    // Parameter 15 is read to get the revision string after the reboot. If the
                    // read fails, the OperationFailureException is swallowed and the version and
                    // status text stay unchanged.
                    nGEApi.Commands.NGE_getParam(15,
                   pixieModelInfo);
                    if (rfidGlobalData != null && rfidGlobalData.ReaderCapabilities != null)
                    {
                        firmWareVersion = pixieModelInfo.RevStr;
                        rfidGlobalData.ReaderCapabilities.m_sFirwareVersion = pixieModelInfo.RevStr;
                    }
                    rfidGlobalData.FirmwareUpdateStatus.m_sUpdateInfo = "Firmware Update Successful, Device rebooted successfully";
                }
                catch (Zebra.NGE.API.OperationFailureException)
                {

                }
            }
            else if (updateStatus == 19)
            {
                TryReconnet();
                rfidGlobalData.FirmwareUpdateStatus.m_sUpdateInfo = "Error: Firmware image already up-to-date, Device rebooted successfully";
            }
            else
            {
                RfidConnectionState = RfidConnectionState.CONNECTION_LOST;
            }

            rfidGlobalData.FirmwareUpdateStatus.m_nPercentage = 100;
            nGEApi.IsFirmwareUpdateInProgress = false;
        }

        /// <summary>
        /// Calls itself after each failed reconnect. Starting from retryCount 0, attempts run with
        /// counts 1 through 4 and stop once the count exceeds 3, so there are at most four
        /// attempts. The last failure is swallowed and the caller is not told.
        /// </summary>
        private void TryReconnet()
        {
            try
            {
                retryCount = retryCount + 1;
                nGEApi.TryReconnect(baudrate);
            }
            catch
            {
                if (retryCount <= 3)
                {
                    TryReconnet();
                }
            }
        }

        /// <summary>
        /// Replaces the status text with the device's latest message. The "Error:" check in
        /// GetUpdateStatus is applied to this text as well.
        /// </summary>
        private void Commands_UpdateMessagesNotify(object sender, string message)
        {
            rfidGlobalData.FirmwareUpdateStatus.m_sUpdateInfo = message;
        }

        /// <summary>
        /// Reads each counter from a per-counter base parameter plus antennaID; for example,
        /// antennaID 2 reads identification successes from 49170. Each read has its own try block,
        /// so a failure leaves that field as created in the new ReaderStatistics and the remaining
        /// counters are still read. ret holds the mapped error of the last
        /// OperationFailureException, while other exceptions are only logged.
        /// </summary>
        public RFIDResults GetReaderStats(ushort antennaID, ref ReaderStatistics readerStats)
        {
            RFIDResults ret = RFIDResults.RFID_API_SUCCESS;
            readerStats = new ReaderStatistics();
            // One ValueObject is reused for every read; each field is copied out right after its
            // own read.
            Zebra.NGE.API.ValueObject value = new Zebra.NGE.API.ValueObject();
            //BIN_PARAM_STAT_IDENT_COUNT_SUCCESS   
            try
            {
                nGEApi.Commands.NGE_getParam((ushort)(49168 + antennaID), value);

                readerStats.m_IdentifiedSuccessCount = value.Uint32Value;
            }
            catch (Zebra.NGE.API.OperationFailureException ex)
            {
                ret = ErrorHelper(ex.Result);
                logger.Error("Faild to GetReaderStats IdentifiedSuccessCount: " + ex.Result.ToString("f"));
            }
            catch (Exception ex)
            {
                logger.Error("Faild to GetReaderStats IdentifiedSuccessCount: " + ex.Message);
            }
            // BIN_PARAM_STAT_READ_COUNT_SUCCESS                 
            try
            {
                nGEApi.Commands.NGE_getParam((ushort)(49184 + antennaID), value);

                readerStats.m_ReadSuccessCount = value.Uint32Value;
            }
            catch (Zebra.NGE.API.OperationFailureException ex)
            {
                ret = ErrorHelper(ex.Result);
                logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_READ_COUNT_SUCCESS: " + ex.Result.ToString("f"));
            }
            catch (Exception ex)
            {
                logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_READ_COUNT_SUCCESS: " + ex.Message);
            }

            // BIN_PARAM_STAT_READ_COUNT_FAIL                
            try
            {
                nGEApi.Commands.NGE_getParam((ushort)(49200 + antennaID), value);

                readerStats.m_ReadFailureCount = value.Uint32Value;
            }
            catch (Zebra.NGE.API.OperationFailureException ex)
            {
                ret = ErrorHelper(ex.Result);
                logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_READ_COUNT_FAIL: " + ex.Result.ToString("f"));
            }
            catch (Exception ex)
            {
                logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_READ_COUNT_FAIL: " + ex.Message);
            }

            // BIN_PARAM_STAT_WRITE_COUNT_SUCCESS                
            try
            {
                nGEApi.Commands.NGE_getParam((ushort)(49216 + antennaID), value);

                readerStats.m_WriteSuccessCount = value.Uint32Value;
            }
            catch (Zebra.NGE.API.OperationFailureException ex)
            {
                ret = ErrorHelper(ex.Result);
                logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_WRITE_COUNT_SUCCESS: " + ex.Result.ToString("f"));
            }
            catch (Exception ex)
            {
                logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_WRITE_COUNT_SUCCESS: " + ex.Message);
            }

            // BIN_PARAM_STAT_WRITE_COUNT_FAIL              
            try
            {
                nGEApi.Commands.NGE_getParam((ushort)(49232 + antennaID), value);

                readerStats.m_WriteFailureCount = value.Uint32Value;
            }
            catch (Zebra.NGE.API.OperationFailureException ex)
            {
                ret = ErrorHelper(ex.Result);
                logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_WRITE_COUNT_FAIL: " + ex.Result.ToString("f"));
            }
            catch (Exception ex)
            {
                logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_WRITE_COUNT_FAIL: " + ex.Message);
            }

            // BIN_PARAM_STAT_LOCK_COUNT_SUCCESS               
            try
            {
                nGEApi.Commands.NGE_getParam((ushort)(49248 + antennaID), value);

                readerStats.m_LockSuccessCount = value.Uint32Value;
            }
            catch (Zebra.NGE.API.OperationFailureException ex)
            {
                ret = ErrorHelper(ex.Result);
                logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_LOCK_COUNT_SUCCESS: " + ex.Result.ToString("f"));
            }
            catch (Exception ex)
            {
                logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_LOCK_COUNT_SUCCESS: " + ex.Message);
            }

            try
            {
                // Lock failure count, read the same way as the counters above.
                nGEApi.Commands.NGE_getParam((ushort)(49264 + antennaID), value);

                readerStats.m_LockFailureCount = value.Uint32Value;
            }
            catch (Zebra.NGE.API.OperationFailureException ex)
            {
                ret = ErrorHelper(ex.Result);
                logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_LOCK_COUNT_FAIL: " + ex.Result.ToString("f"));
            }
            catch (Exception ex)
            {
                logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_LOCK_COUNT_FAIL: " + ex.Message);
            }

            // BIN_PARAM_STAT_FWD_PWR_HI_COUNT             
            try
            {
                nGEApi.Commands.NGE_getParam((ushort)(49280 + antennaID), value);

                readerStats.m_ForwardPowerHighAlarmCount = value.Uint32Value;
            }
            catch (Zebra.NGE.API.OperationFailureException ex)
            {
                ret = ErrorHelper(ex.Result);
                logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_FWD_PWR_HI_COUNT: " + ex.Result.ToString("f"));
            }
            catch (Exception ex)
            {
                logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_FWD_PWR_HI_COUNT: " + ex.Message);
            }

            // BIN_PARAM_STAT_FWD_PWR_LO_COUNT                 
            try
            {
                nGEApi.Commands.NGE_getParam((ushort)(49296 + antennaID), value);

                readerStats.m_ForwardPowerLowAlarmCount = value.Uint32Value;
            }
            catch (Zebra.NGE.API.OperationFailureException ex)
            {
                ret = ErrorHelper(ex.Result);
                logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_FWD_PWR_LO_COUNT: " + ex.Result.ToString("f"));
            }
            catch (Exception ex)
            {
                logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_FWD_PWR_LO_COUNT: " + ex.Message);
            }

            // BIN_PARAM_STAT_PA_TEMP_HI_COUNT
            try
            {
                // From here the base parameters are consecutive (51201 to 51204), while the bases
                // above are 16 apart (49168, 49184, and so on).
                nGEApi.Commands.NGE_getParam((ushort)(51201 + antennaID), value);

                readerStats.m_PaTemperatureHighAlarmCount = value.Uint32Value;
            }
            catch (Zebra.NGE.API.OperationFailureException ex)
            {
                ret = ErrorHelper(ex.Result);
                logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_PA_TEMP_HI_COUNT: " + ex.Result.ToString("f"));
            }
            catch (Exception ex)
            {
                logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_PA_TEMP_HI_COUNT: " + ex.Message);
            }

            // BIN_PARAM_STAT_PA_TEMP_CRITICAL_COUNT 
            try
            {
                nGEApi.Commands.NGE_getParam((ushort)(51202 + antennaID), value);

                readerStats.m_PaTemperatureCriticalAlarmCount = value.Uint32Value;
            }
            catch (Zebra.NGE.API.OperationFailureException ex)
            {
                ret = ErrorHelper(ex.Result);
                logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_PA_TEMP_CRIT_COUNT: " + ex.Result.ToString("f"));
            }
            catch (Exception ex)
            {
                logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_PA_TEMP_CRIT_COUNT: " + ex.Message);
            }

            // BIN_PARAM_STAT_DATABASE_WARN_COUNT              
            try
            {
                nGEApi.Commands.NGE_getParam((ushort)(51203 + antennaID), value);

                readerStats.m_DatabaseWarningCount = value.Uint32Value;
            }
            catch (Zebra.NGE.API.OperationFailureException ex)
            {
                ret = ErrorHelper(ex.Result);
                logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_DATABASE_WARN_COUNT: " + ex.Result.ToString("f"));
            }
            catch (Exception ex)
            {
                logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_DATABASE_WARN_COUNT: " + ex.Message);
            }

            // BIN_PARAM_STAT_DATABASE_ERR_COUNT               
            try
            {
                nGEApi.Commands.NGE_getParam((ushort)(51204 + antennaID), value);

                readerStats.m_DatabaseErrorCount = value.Uint32Value;
            }
            catch (Zebra.NGE.API.OperationFailureException ex)
            {
                ret = ErrorHelper(ex.Result);
                logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_DATABASE_ERR_COUNT: " + ex.Result.ToString("f"));
            }
            catch (Exception ex)
            {
                logger.Error("Faild to GetReaderStats BIN_PARAM_STAT_DATABASE_ERR_COUNT: " + ex.Message);
            }

            return ret;
        }

        /// <summary>
        /// Writes 0 to parameter 49152. Only OperationFailureException changes the result; any
        /// other exception is logged and success is still returned.
        /// </summary>
        public RFIDResults ClearReaderStats()
        {
            RFIDResults ret = RFIDResults.RFID_API_SUCCESS;
            try
            {
                nGEApi.Commands.NGE_setParam(49152, 0);
            }
            catch (Zebra.NGE.API.OperationFailureException ex)
            {
                ret = ErrorHelper(ex.Result);
                logger.Error("Faild to ClearReaderStats : " + ex.Result.ToString("f"));
            }
            catch (Exception ex)
            {
                logger.Error("Faild to ClearReaderStats: " + ex.Message);
            }
            return ret;
        }

        /// <summary>
        /// Static, so it can run before any adapter exists. A port is kept only if opening an
        /// NGEApi on it and calling GetReleaseVersion both succeed; any exception skips the port.
        /// comPorts is always replaced with a new list, and RFID_NO_COM_PORT_AVAILABLE is returned
        /// when no port answers.
        /// </summary>
        public static RFIDResults RFID_GetAvailableCOMPorts(ref List<string> comPorts, int baudrate)
        {
            RFIDResults ret = RFIDResults.RFID_API_SUCCESS;
            bool isFoundDevice = false;
            comPorts = new List<string>();
            string[] deviceCOMPorts = Zebra.NGE.API.SerialPort.GetAvailableCOMPorts();
            if (deviceCOMPorts != null && deviceCOMPorts.Length > 0)
            {
                foreach (var comPort in deviceCOMPorts)
                {
                    try
                    {

                        NGEApi nGEApi = new NGEApi(comPort, baudrate);
                        nGEApi.GetReleaseVersion();
                        comPorts.Add(comPort);
                        isFoundDevice = true;

                    }
                    catch
                    {
                        logger.Error("RFID_GetAvailableCOMPorts Faild:" + DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt"));
                    }
                }
            }
            if (isFoundDevice)
            {
                ret = RFIDResults.RFID_API_SUCCESS;
            }
            else
            {
                ret = RFIDResults.RFID_NO_COM_PORT_AVAILABLE;
            }
            logger.Error("RFID_GetAvailableCOMPorts ends:" + DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt"));
            return ret;
        }
        /// <summary>
        /// Fills capability fields for the board type. Only the pixie branch sets GPI, GPO, access
        /// sequence and pre-filter limits; the FX9600 branches set only the antenna count, and
        /// unknown boards leave everything unchanged.
        /// </summary>
        private void SetBoardTypeCaps(RADIO_BOARD_TYPE boardType)
        {
            switch (boardType)
            {
                case RADIO_BOARD_TYPE.RADIO_BOARD_TYPE_PIXIE:
                    try
                    {
                        Zebra.NGE.API.PixieModelInfo pixieModelInfo = new Zebra.NGE.API.PixieModelInfo();
                        // Parameter 17 gives the antenna value, which SetAnteenaOlioMap turns into
                        // the antenna map and count. If the read fails, a single-antenna map is
                        // used.
                        nGEApi.Commands.NGE_getParam(17, pixieModelInfo);
                        maxNumberofAntennas = (ushort)SetAnteenaOlioMap(pixieModelInfo.NumOfAntennas);

                    }
                    catch
                    {
                        maxNumberofAntennas = (ushort)SetAnteenaOlioMap(1);
                    }
                    maxNumberofGPI = 2;
                    maxNumberofGPO = 2;
                    maxNumOperationsInAccessSequence = 8;
                    maxNumPreFilters = 32;
                    break;
                case RADIO_BOARD_TYPE.RADIO_BOARD_TYPE_FX9600_PORT_4:
                    maxNumberofAntennas = 4;
                    break;
                case RADIO_BOARD_TYPE.RADIO_BOARD_TYPE_FX9600_PORT_8:
                    maxNumberofAntennas = 8;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Rebuilds rfidGlobalData.AntennaOlioMap from the device's antenna value and returns how
        /// many entries it holds. Value 3 produces two entries, 1 and 4, rather than three. Any
        /// value outside 1 to 4 leaves the map unchanged and returns 0.
        /// </summary>
        private int SetAnteenaOlioMap(uint ngeAntennaValue)
        {
            int anteenaCount = 0;
            switch (ngeAntennaValue)
            {
                case 0x01:

                    rfidGlobalData.AntennaOlioMap = new ushort[1];
                    rfidGlobalData.AntennaOlioMap[0] = 0x01;
                    anteenaCount = 1;
                    break;
                case 0x02:
                    rfidGlobalData.AntennaOlioMap = new ushort[2];
                    rfidGlobalData.AntennaOlioMap[0] = 0x01;
                    rfidGlobalData.AntennaOlioMap[1] = 0x02;
                    anteenaCount = 2;
                    break;
                case 0x03:

                    rfidGlobalData.AntennaOlioMap = new ushort[2];
                    rfidGlobalData.AntennaOlioMap[0] = 0x01;
                    rfidGlobalData.AntennaOlioMap[1] = 0x04;
                    anteenaCount = 2;
                    break;
                case 0x04:
                    rfidGlobalData.AntennaOlioMap = new ushort[4];
                    rfidGlobalData.AntennaOlioMap[0] = 0x01;
                    rfidGlobalData.AntennaOlioMap[1] = 0x02;
                    rfidGlobalData.AntennaOlioMap[2] = 0x03;
                    rfidGlobalData.AntennaOlioMap[3] = 0x04;
                    anteenaCount = 4;
                    break;
            }
            return anteenaCount;
        }

        /// <summary>
        /// Returns the pixie hardware id constant without asking the device, so
        /// SetBoardAndModelType takes its pixie branch.
        /// </summary>
        uint GgetHardwareID()
        {
            return Convert.ToUInt32(HardwareId.HARDWARE_ID_PIXIE);
        }

        /// <summary>
        /// Sets modelName, boardType, capabilities and power limits together. In the pixie branch
        /// SetBoardTypeCaps runs before SetPowerBoundary, and the model name comes from parameter
        /// 14, with a fixed fallback name if that read fails. The default branch leaves the power
        /// limits unchanged.
        /// </summary>
        void SetBoardAndModelType()
        {
            hardwareID = GgetHardwareID();
            switch (hardwareID)
            {
                case (uint)HardwareId.HARDWARE_ID_FX9600_PORT4:
                    modelName = "96004";
                    boardType = RADIO_BOARD_TYPE.RADIO_BOARD_TYPE_FX9600_PORT_4;
                    SetPowerBoundary(1000, 3000, 10, 3000);
                    break;
                case (uint)HardwareId.HARDWARE_ID_FX9600_PORT8:
                    modelName = "96008";
                    boardType = RADIO_BOARD_TYPE.RADIO_BOARD_TYPE_FX9600_PORT_8;
                    SetPowerBoundary(1000, 3000, 10, 3000);
                    break;
                case (uint)HardwareId.HARDWARE_ID_PIXIE:
                    try
                    {
                        Zebra.NGE.API.PixieModelInfo pixieModelInfo = new Zebra.NGE.API.PixieModelInfo();
                        nGEApi.Commands.NGE_getParam(14, pixieModelInfo);
                        modelName = pixieModelInfo.ModelName;
                    }
                    catch
                    {
                        modelName = "RE40";
                    }
                    boardType = RADIO_BOARD_TYPE.RADIO_BOARD_TYPE_PIXIE;
                    SetBoardTypeCaps(boardType);
                    SetPowerBoundary(1000, 2700, 10, 2400);
                    break;
                default:
                    modelName = "Not Known";
                    boardType = RADIO_BOARD_TYPE.RADIO_BOARD_TYPE_UNKNOWN;
                    break;
            }
        }
        /// <summary>
        /// Appends power values to powerTableValue and stores their count in powerTableLength.
        /// Entries start at 1000 (the value computed from the minimum is overwritten), rise by 10,
        /// and stop once a value would exceed ten times the region's maximum, or after 256 entries.
        /// For example, a maximum of 300 gives powerMaxIndex 3000 and 201 entries from 1000 to
        /// 3000. Entries are appended, not cleared first.
        /// </summary>
        void GeneratetTransmitPowerTable()
        {
            int i;
            int powerTableIndex;
            ushort minPowerOutputSupportedInDbm = GetMinPowerSupported();
            ushort maxPowerOutputSupportedInDbm = GetMaxPowerSupported();
            ushort maxEntriesInTable = 255;

            ushort incrementInPowerTable = 10;

            ushort powerMinIndex = (ushort)(minPowerOutputSupportedInDbm * 10);
            ushort powerMaxIndex = (ushort)(maxPowerOutputSupportedInDbm * 10);
            ushort powerIncrement = Convert.ToUInt16(incrementInPowerTable);

            powerMinIndex = 1000;
            for (powerTableIndex = 0, i = 0; i <= maxEntriesInTable; ++i)
            {
                int power = (short)(powerMinIndex + (i * powerIncrement));
                if (power > powerMaxIndex)
                {
                    break;
                }
                powerTableValue.Add(power);
                ++powerTableIndex;
            }
            powerTableLength = Convert.ToUInt16(powerTableIndex);
        }

        ushort GetMinPowerSupported()
        {
            /*
             * return what should be the minimum supported power
             * to the layer above
             */
            return 0;
        }

        /// <summary>
        /// Looks up the active region's regulatory code in RegionConfig.RegulatoryConfiguration and
        /// returns the matching maxRFPower, which GeneratetTransmitPowerTable multiplies by 10.
        /// </summary>
        ushort GetMaxPowerSupported()
        {
            /*
                 * Read the maximum power supported in the current regulatory
                 * domain and return this to the layer above
                 */
            return RegionConfig.RegulatoryConfiguration.FirstOrDefault(e => e.regulatoryCode == rfidGlobalData.ActiveRegionInfo.m_ReualtoryCode).maxRFPower;
        }

        /// <summary>
        /// Stores the power limits and snaps the maximum and default down onto the step grid
        /// measured from powerMin. A default of 0, or one above the maximum, is first replaced by
        /// the maximum.
        /// </summary>
        void SetPowerBoundary(Int16 powerMin, Int16 powerMax, Int16 powerStep, Int16 defaultPower)
        {
            this.powerMin = powerMin;
            this.powerMax = powerMax;
            this.powerStep = powerStep;
            this.powerDefault = defaultPower;
            this.powerDefaultIndex = 0;

            if (this.powerDefault == 0 || this.powerDefault > this.powerMax)
            {
                /* Set the default value to the max power in the given region */
                this.powerDefault = this.powerMax;
            }
            /* Set the power boundaries to the exact increment boundary */
            if (this.powerStep > 0)
            {
                // Integer division rounds down. With (1000, 2700, 10, 2400): index (2700-1000)/10
                // = 170, so the maximum stays 2700; default index (2400-1000)/10 = 140, so the
                // default stays 2400. A maximum of 2705 would be lowered to 2700.
                Int16 powerIndex = Convert.ToInt16((this.powerMax - this.powerMin) / this.powerStep);
                this.powerMax = Convert.ToInt16(this.powerMin + (powerIndex) * this.powerStep);
                this.powerDefaultIndex = Convert.ToInt16((this.powerDefault - this.powerMin) / this.powerStep);
                this.powerDefault = Convert.ToInt16(this.powerMin + (this.powerDefaultIndex) * this.powerStep);
            }
        }
        /// <summary>
        /// Maps the MAC regulatory id to a domain value, a link profile table, that table's length
        /// and a default profile index. Each default index has to stay below the length of its
        /// table.
        /// </summary>
        void SetRegulatoryDomain(ushort uMACRegulatoryId)
        {
            switch (uMACRegulatoryId)
            {
                case 2:
                case 6:
                case 24:
                case 25:
                case 28:
                case 31:

                    {
                        this.regulatoryDomain = Convert.ToInt32(REG_REGION_DOMAIN.REG_REGION_ETSI_302_208_STD);
                        this.ngeLinkProfileData = NGELinkProfiles.ngeLinkProfileData_ETSI_302_208;

                        this.maxLinkProfiles = NGELinkProfiles.ngeLinkProfileData_ETSI_302_208.Length;
                        this.defaultLinkProfileIdx = 21;
                    }
                    break;
                // Sets the FCC domain value but takes the same link profile table and default
                // index 21 as the first group.
                case 4:
                    {
                        this.regulatoryDomain = Convert.ToInt32(REG_REGION_DOMAIN.REG_REGION_US_FCC_Part_15_STD);
                        this.ngeLinkProfileData = NGELinkProfiles.ngeLinkProfileData_ETSI_302_208;

                        this.maxLinkProfiles = NGELinkProfiles.ngeLinkProfileData_ETSI_302_208.Length;
                        this.defaultLinkProfileIdx = 21;
                    }
                    break;
                case 12:
                case 18:
                    {
                        this.regulatoryDomain = Convert.ToInt32(REG_REGION_DOMAIN.REG_REGION_ETSI_302_208_STD);
                        // boardType is a local fixed at 6, not the adapter's boardType field. The
                        // table choice depends only on whether 6 equals the numeric value of
                        // either FX9600 board type.
                        int boardType = 6;
                        if ((int)RADIO_BOARD_TYPE.RADIO_BOARD_TYPE_FX9600_PORT_4 == boardType ||
                            (int)RADIO_BOARD_TYPE.RADIO_BOARD_TYPE_FX9600_PORT_8 == boardType)
                        {
                            this.ngeLinkProfileData = NGELinkProfiles.ngeLinkProfileData_Japan_9600;
                            this.maxLinkProfiles = NGELinkProfiles.ngeLinkProfileData_Japan_9600.Length;
                            this.defaultLinkProfileIdx = 11;
                        }
                        else
                        {
                            this.ngeLinkProfileData = NGELinkProfiles.ngeLinkProfileData_Japan_7500;
                            this.maxLinkProfiles = NGELinkProfiles.ngeLinkProfileData_Japan_7500.Length;
                            this.defaultLinkProfileIdx = 5;
                        }
                    }
                    break;
                default:
                    {
                        // Unlisted ids use domain value 1, the FCC Part 15 profile table and
                        // default index 23.
                        this.regulatoryDomain = 1;
                        this.ngeLinkProfileData = NGELinkProfiles.ngeLinkProfileData_FCC_Part_15;
                        this.maxLinkProfiles = NGELinkProfiles.ngeLinkProfileData_FCC_Part_15.Length;
                        this.defaultLinkProfileIdx = 23;
                    }
                    break;
            }
        }
    }
}

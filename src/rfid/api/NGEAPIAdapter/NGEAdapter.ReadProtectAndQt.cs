using System;
using System.Collections;
using Zebra.NGE.API;

namespace rfid.api.NGEAPIAdapter
{
	using Impinj = rfid.api.RFIDDotCom.Impinj;
	using NXP = rfid.api.RFIDDotCom.NXP;
	/// <summary>
	///  The nGE Adapter class, which manages all the nGE APIs.
	/// </summary>
	internal partial class NGEAdapter
	{
        #region Setting eas parameter 

        /// <summary>
        /// This method Confifures the Eas operation 
        /// </summary>
        /// <param name="setEASParams">eas parameters</param>

        /// <returns>RFID operation result if successful or RFID operaion error code</returns>

		private RFIDResults ConfigureSetEASParams(
			/*in*/ NXP.SetEASParams setEASParams,
			/*in*/ bool isaccessPasswordParam,
            /*in*/ uint accessCriteriaId , ushort accessStopCount = 1)
		{
			// The result stays at success unless NGE_setParam throws, so a caller sees a failure
			// only through one of the two catch blocks below.
			RFIDResults	result = RFIDResults.RFID_API_SUCCESS; 
			int paramIndex = 1 ;

			// The packet count is rebuilt from zero on every call, so it ends at 1 without an
			// access password or 2 with one, and only if NGE_setParam succeeds.
			nGEApi.ExpectedAccessPackets = 0 ;

			// The access password parameter takes the slot before this operation, so its presence
			// moves paramIndex from 1 to 2 and adds one expected packet.
			if(isaccessPasswordParam == true)
			{
				// new ID (acceesss_password)
				paramIndex += 1;
				nGEApi.ExpectedAccessPackets++;
			}

			// A fresh AccessOperations is filled for each call, so no field from an earlier
			// operation carries over.
			Zebra.NGE.API.AccessOperations accessOperations = new Zebra.NGE.API.AccessOperations();
			accessOperations.Enabled = 0x01;
			// The reader matches this value with the access operation type, so any change here
			// needs the same change wherever the EAS operation is started.
			accessOperations.AccessOpType = 0x34;
            // Convert.ToByte maps the SetEAS flag to 1 for true and 0 for false.
            accessOperations.NXPChangeEASStruct.setReset = System.Convert.ToByte(setEASParams.SetEAS);
			// Convert.ToByte throws OverflowException above 255, and neither catch block below
			// handles it, so the criteria index has to fit in one byte.
			accessOperations.AccessCriteriaIdx = System.Convert.ToByte(accessCriteriaId);
			// With the default of 1 the reader applies the operation once per matching tag
			// observation.
			accessOperations.AccessStopCount = accessStopCount ;
            accessOperations.accessStruct.password = setEASParams.AccessPassword;

			// now configure the param
			ushort configParamID = (ushort)(768 + paramIndex) ;
			try 
			{
                // The expected-packet count rises only after a successful NGE_setParam, so after a
                // failure it reflects only the password packet, if any.
                nGEApi.Commands.NGE_setParam(configParamID, accessOperations);
				nGEApi.ExpectedAccessPackets++;
			}
			catch (Zebra.NGE.API.OperationFailureException opFailureEx)
			{
				// Reader-side failures are mapped through ErrorHelper and returned, not rethrown,
				// so callers must check the result.
				result = ErrorHelper(opFailureEx.Result);
                logger.Error("Failed to set ConfigureSetEASParams params: " + result.ToString("f"), null, null);
            }
			catch (Zebra.NGE.API.InvalidUsageException exp)
			{
				result = ErrorHelper(exp.Result);
                logger.Error("Failed to set ConfigureSetEASParams params: " + result.ToString("f"), null, null);
            }

			return result;
		}

		#endregion

		#region ReadProtect REST

		/// <summary>
		/// The ReadProtect function is used to set the given tag’s Memory Block to become read protected in a blocking call.
		/// This call will block until the response is received or the operation times out. 
		/// That is, method returns only if success or error
		/// </summary>
		/// <param name="tagID">TID of the tag</param>
		/// <param name="readProtectParams">Read Protect Configurations for the RFID Operation.</param>
		/// <param name="antennaInfo">Configurations for the Antennas to Perform the RFID Operation</param>
		/// <param name="triggerInfo">Configurations for Triggers for the Operation</param>
		/// <param name="tagData">TagData to Read</param>
		/// <returns>RFID operation result if successful or RFID operaion error code</returns>
		public RFIDResults ReadProtectWait(String tagID, NXP.ReadProtectParams readProtectParams, 
			AntennaInfo antennaInfo, TriggerInfo triggerInfo, ref TagData tagData)
		{
			// Starts as success and is replaced by each configuration step, so the first failing
			// step decides what is returned or thrown.
			RFIDResults     result = RFIDResults.RFID_API_SUCCESS;

			// Access operations share the radio with inventory, so the call is refused while an
			// inventory is running and nothing is configured or changed.
			if (nGEApi.IsInventoryOperation)
			{
                logger.Error("ReadProtectWait: Faild to start Access Operation. Inventory is in progress.", null, null);
                return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
			}

			// Verify that the tagID lenght 
			if((tagID != null) && ((tagID.Length %(2) != 0)) )
			{
				result =RFIDResults.RFID_API_PARAM_ERROR; 
				throw new InvalidUsageException("ReadProtectWait - tagID is Invalid", Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
			}

			// Verify that the parameters are present
			if(readProtectParams == null)
			{
				result =RFIDResults.RFID_API_PARAM_ERROR; 
				throw new InvalidUsageException("ReadProtectWait - readAccessParams", Resources.GetString("ERROR_PARAMETER_NULL"));
			}

			// The stored reference is what later access event handling reads back for this
			// operation, so it must be set before Start.
			rfidGlobalData.CurrentAccessOpInfo.m_ReadProtectParams = new rfid.api.RFIDDotCom.NXP.ReadProtectParams();
			rfidGlobalData.CurrentAccessOpInfo.m_ReadProtectParams = readProtectParams;

			bool isAccessPasswordParamPresent = false;
			UInt32 selectFilterID = 0 ;
			UInt32  accessCriteriaID = 0 ;
			ushort inventoryParamID = 0 ;
			int enableIndex = 0;
			// Bit i marks access parameter slot i as enabled for every antenna: the password takes
			// bit 0 when present, and the read protect operation takes the next bit.
			System.Collections.BitArray enableBits = new System.Collections.BitArray(64);
			// to Configure Access Criteria
			accessCriteriaID = ConfigureAccessCriteria(tagID);

			// An access password of zero means no password, so no password parameter is sent and
			// the operation moves down to the first slot.
			if(readProtectParams.AccessPassword != 0)
			{
				// Set access password
				result = ConfigureAccessPasswordParams(readProtectParams.AccessPassword,1);
				if(result != RFIDResults.RFID_API_SUCCESS)
				{
                    throw new OperationFailureException("ReadProtectWait - ConfigureAccessPasswordParams" , result, false );
				}
				isAccessPasswordParamPresent = true;
				enableBits.Set(enableIndex , true);
				enableIndex++;
			}

			// to Configure Read Protect Parameters
			result = ConfigureReadProtectParams(readProtectParams , isAccessPasswordParamPresent , accessCriteriaID , 1);
			if(result != RFIDResults.RFID_API_SUCCESS)
			{
                throw new OperationFailureException("ReadProtectWait - ReadProtectParams" , result, false );
			}
			// This bit is set only after the operation parameter succeeded, so the mask never
			// enables a slot the reader failed to accept.
			enableBits.Set(enableIndex , true);
			enableIndex++;


			// to Configure Select Filter
			selectFilterID = ConfigureSelectFilters(tagID );

			// Configure Antenna params
			if(antennaInfo != null)
			{
				foreach ( ushort antennaID in antennaInfo.AntennaID )
				{
					inventoryParamID = ConfigureInventoryParams(antennaID) ;
					// Each antenna gets the same filter and enable mask, so the operation runs on
					// whichever antenna sees the tag first.
					UpdateAntennaConfigForAccessEvents(antennaID, inventoryParamID, selectFilterID, BitMaskArrayToULong(enableBits));
				}
			}
			else   
			{
				for (ushort i = 1 ; i <= rfidGlobalData.ReaderCapabilities.NumAntennaSupported ;i++)
				{
					inventoryParamID = ConfigureInventoryParams(i) ;
					UpdateAntennaConfigForAccessEvents(i, inventoryParamID, selectFilterID, BitMaskArrayToULong(enableBits));
				}
			}

            // Enable event packets for Access operation.
            // Packet content: Tag ID only.
            EnablePacketTypeForAccess();

			// to Configure Start/Stop triggers
            // Stop Trigger shouldn't be present  from Application 
            // to stop the accesss operation it self
			triggerInfo = new TriggerInfo();
			triggerInfo.StopTrigger = new StopTrigger();
			// The radio stops after one tag observation or after the 500 timeout, whichever comes
			// first, so the blocking call cannot wait forever for an absent tag.
			triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_TAG_OBSERVATION_WITH_TIMEOUT;
			triggerInfo.StopTrigger.TagObservation.N = 1 ;
			triggerInfo.StopTrigger.TagObservation.Timeout = 500;

			if( (triggerInfo != null) && (triggerInfo.StopTrigger != null)) 
			{
				UpdateRadioStopTrigger(triggerInfo.StopTrigger);
			}
			// Start Access Operation
			nGEApi.IsAccessOperation = true;
			// The access operation type must match the AccessOpType sent with the parameter, here
			// 0x32 for read protect, so that returned packets are read as this operation.
			nGEApi.AccessOperationType = 0x32 ;

			// IsAccessOperation is set before Start so that packets arriving during start-up are
			// handled as access results.
			result = Start(triggerInfo);
			if(result != RFIDResults.RFID_API_SUCCESS)
			{
				// On a failed start the access flag is cleared, so a later inventory or access
				// call is not refused.
				this.nGEApi.IsAccessOperation = false;
				return result;
			}

			//Get the tag data from access read
			TagData retTagData = null;
			// The tag data comes from the access packets collected for this operation and is
			// looked up by the same tagID used for the filter.
			result = GetAccessTagData(tagID, ref retTagData);

			if( result == RFIDResults.RFID_API_SUCCESS )
			{
                // Success needs a returned packet for the same tag ID with a successful status; a
                // packet for another tag or with a failed status is turned into an error code.
                if( (retTagData != null) && (tagID == retTagData.TagID) && (retTagData.m_eOpStatus == A2200_Operation_Status.BPC_OPERATION_SUCCESS))
				{
					result = RFIDResults.RFID_API_SUCCESS;   					
				}
				else
				{
					result = GetRFIDErrorFromAcessResult(retTagData.m_eOpStatus);
				}
			}
			return result;
		}

		/// <summary>
		/// The ReadProtect function is used to set the given tag’s Memory Block to become read protected in an event driven approach. 
		/// it is also a non-blocking call in a way that the method returns as soon as it successfully invokes the operation.
		/// On read protect success or any error, application will get a notification event. 
		/// </summary>
		/// <param name="readProtectParams">Read Protect Configurations for the RFID Operation.</param>
		/// <param name="accessFilter">Configurations for the Operation on Host Specifed Tag/s</param>
		/// <param name="antennaInfo">Configurations for the Antennas to Perform the RFID Operation</param>
		/// <returns>RFID operation result if successful or RFID operaion error code</returns>
		public RFIDResults ReadProtectEvent(NXP.ReadProtectParams readProtectParams,
			AccessFilter accessFilter, AntennaInfo antennaInfo)
		{
			// Same flow as ReadProtectWait, but the call returns once the operation starts and
			// results arrive as events.
			RFIDResults     result = RFIDResults.RFID_API_SUCCESS;

			// Check for Invalid condition
			if (nGEApi.IsInventoryOperation)
			{
                logger.Error("Faild to start Access Operation. Inventory is in progress.", null, null);
				return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
			}

			// Verify that the parameters are present
			if(readProtectParams == null)
			{
				result =RFIDResults.RFID_API_PARAM_ERROR; 
				throw new InvalidUsageException("ReadWait - readAccessParams", Resources.GetString("ERROR_PARAMETER_NULL"));
			}

			// The stored parameters are read when each access event is reported, so they must be
			// in place before Start.
			rfidGlobalData.CurrentAccessOpInfo.m_ReadProtectParams = new rfid.api.RFIDDotCom.NXP.ReadProtectParams();
			rfidGlobalData.CurrentAccessOpInfo.m_ReadProtectParams = readProtectParams;

			bool isAccessPasswordParamPresent = false;
			int enableIndex = 0;
			UInt32 accessCriteriaID = 0 ;
			UInt32 selectFilterID = 0 ;
			ushort inventoryParamID = 0 ;

			System.Collections.BitArray enableBits = new System.Collections.BitArray(64);

			// to Configure Access Criteria
			accessCriteriaID = ConfigureAccessCriteria(accessFilter);

			if(readProtectParams.AccessPassword != 0)
			{
				// Set access password
				result = ConfigureAccessPasswordParams(readProtectParams.AccessPassword,1);
				if(result != RFIDResults.RFID_API_SUCCESS)
				{
                    throw new OperationFailureException("ReadProtectWait - ConfigureAccessPasswordParams" , result, false );
				}
				isAccessPasswordParamPresent = true;
				enableBits.Set(enableIndex , true);
				enableIndex++;
			}

			// to Configure Read Protect Parameters
			result = ConfigureReadProtectParams(readProtectParams , isAccessPasswordParamPresent , accessCriteriaID , 0);
			if(result != RFIDResults.RFID_API_SUCCESS)
			{
                throw new OperationFailureException("ReadProtectWait - ReadProtectParams" , result, false );
			}
			enableBits.Set(enableIndex , true);
			enableIndex++;

			// Configure Antenna params
			if(antennaInfo != null)
			{
				foreach ( ushort antennaID in antennaInfo.AntennaID )
				{
					inventoryParamID = ConfigureInventoryParams(antennaID) ;
					UpdateAntennaConfigForAccessEvents(antennaID, inventoryParamID, selectFilterID, BitMaskArrayToULong(enableBits));
				}
			}
			else
			{
				for (ushort i = 1 ; i <= rfidGlobalData.ReaderCapabilities.NumAntennaSupported ;i++)
				{
					inventoryParamID = ConfigureInventoryParams(i) ;
					UpdateAntennaConfigForAccessEvents(i, inventoryParamID, selectFilterID, BitMaskArrayToULong(enableBits));
				}
			}

			// Enable event packets for Access operation.
			// Packet content: Tag ID only.
			EnablePacketTypeForAccess();

			// A new TriggerInfo is built because this method takes no trigger argument, and the
			// stop trigger is fixed to one attempt.
			TriggerInfo triggerInfo = new TriggerInfo();

			// to Configure Start/Stop triggers
            // Stop Trigger shouldn't be present  from Application 
            // to stop the accesss operation it self
			triggerInfo.StopTrigger = new StopTrigger();
			// Unlike the blocking call, the radio stops after one access attempt or after the 500
			// timeout, not after a tag observation.
			triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT;
			triggerInfo.StopTrigger.NumAttempts.N = 1 ;
			triggerInfo.StopTrigger.NumAttempts.Timeout = 500;

			if( (triggerInfo != null) && (triggerInfo.StopTrigger != null)) 
			{
				UpdateRadioStopTrigger(triggerInfo.StopTrigger);
			}
			// Start Access Operation
			nGEApi.IsAccessOperation = true;
			nGEApi.AccessOperationType = 0x32 ;

			// A start failure is returned directly; success means only that the operation was
			// started, with the tag's result reported later as an event.
			result = Start(triggerInfo);
			if(result != RFIDResults.RFID_API_SUCCESS)
			{
				this.nGEApi.IsAccessOperation = false;
			}

			return result;
		}

		/// <summary>
		/// This method Configures the ReadProtect Parameters 
		/// </summary>
		/// <param name="readProtectParams">Read Protect Parameters</param>
		/// <param name="isaccessPasswordParam">is Access Password Parameter Present</param>
		/// <param name="accessCriteriaId">Access Criteria Id</param>
		/// <param name="accessStopCount">Access Stop Count</param>
		/// <returns>RFID operation result if successful or RFID operaion error code</returns>
		private RFIDResults ConfigureReadProtectParams(NXP.ReadProtectParams readProtectParams,
			bool isaccessPasswordParam, UInt32 accessCriteriaId, ushort accessStopCount= 1)
		{
			// A failure in NGE_setParam is logged and returned here, never thrown, so callers must
			// check the result.
			RFIDResults result = RFIDResults.RFID_API_SUCCESS;
			
			// The operation goes in slot 1, or in slot 2 when the access password parameter fills
			// slot 1.
			int paramIndex = 1 ;

			if(isaccessPasswordParam == true)
			{
				paramIndex += 1;
			}

			Zebra.NGE.API.AccessOperations accessOperations = new Zebra.NGE.API.AccessOperations();
			accessOperations.Enabled = 0x01;
			accessOperations.AccessOpType = 0x32;
			accessOperations.AccessCriteriaIdx = System.Convert.ToByte(accessCriteriaId);
			accessOperations.AccessStopCount = accessStopCount ;
			// The same password is also put in the common access structure on the next line, so
			// both structures carry it.
			accessOperations.NXPResetReadProtectStruct.password = readProtectParams.AccessPassword;

            accessOperations.accessStruct.password = readProtectParams.AccessPassword;

			// Now configure the param
			// Update param ID
			ushort resetReadProtectParamID = (ushort)(768 + paramIndex) ;
			try 
			{
                nGEApi.Commands.NGE_setParam(resetReadProtectParamID, accessOperations);
			}
			catch (Zebra.NGE.API.OperationFailureException opFailureEx)
			{
				result = ErrorHelper(opFailureEx.Result);
                logger.Error("Failed to set ReadProtectParams:" + result.ToString("f"), null, null);
            }
			catch (System.Exception )
			{
				result = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("Failed to set ReadProtectParams:" + result.ToString("f"), null, null);
            }

			return result;
		}

		#endregion


		#region ResetReadProtect
		/// <summary>
		/// The ResetReadProtect function is used to reset the given tag’s Memory Block read protection in a blocking call.
		/// This call will block until the response is received or the operation times out. 
		/// That is, method returns only if success or error
		/// </summary>
		/// <param name="tagID">TID of the tag</param>
		/// <param name="resetReadProtectParams">Reset Read Protect Parameters</param>
		/// <param name="antennaInfo">Configurations for the Antennas to Perform the RFID Operation</param>
		/// <param name="triggerInfo">Configurations for Triggers for the Operation</param>
		/// <param name="tagData">TagData to Read</param>
		/// <returns>RFID operation result if successful or RFID operaion error code</returns>
		public RFIDResults ResetReadProtectWait(String tagID, NXP.ResetReadProtectParams resetReadProtectParams, 
			AntennaInfo antennaInfo, TriggerInfo triggerInfo, ref TagData tagData)
		{
			// Same flow as ReadProtectWait, but with the reset read protect operation; failures in
			// configuration are returned here instead of thrown.
			RFIDResults     result = RFIDResults.RFID_API_SUCCESS;

			// Access operations are refused while an inventory is running, before any reader state
			// is changed.
			if (nGEApi.IsInventoryOperation)
			{
                logger.Error("Faild to start Access Operation. Inventory is in progress.", null, null);
                return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
			}

			// Verify that the tagID lenght 
			if((tagID != null) && ((tagID.Length %(2) != 0)) )
			{
				result =RFIDResults.RFID_API_PARAM_ERROR; 
				throw new InvalidUsageException("ReadWait - tagID is Invalid", Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
			}

			// Verify that the parameters are present
			if(resetReadProtectParams == null)
			{
				result =RFIDResults.RFID_API_PARAM_ERROR; 
				throw new InvalidUsageException("ReadWait - readAccessParams", Resources.GetString("ERROR_PARAMETER_NULL"));
			}

			// The event handling reads these stored parameters, so they must be set before Start.
			rfidGlobalData.CurrentAccessOpInfo.m_ResetReadProtectParams = new rfid.api.RFIDDotCom.NXP.ResetReadProtectParams();
			rfidGlobalData.CurrentAccessOpInfo.m_ResetReadProtectParams = resetReadProtectParams;

			bool isAccessPasswordParamPresent = false;
			UInt32 selectFilterID = 0 ;
			UInt32 accessCriteriaID = 0 ;
			ushort inventoryParamID = 0 ;
			System.Collections.BitArray enableBits = new System.Collections.BitArray(64);
			int enableIndex = 0;
			// to Configure Access Criteria
			accessCriteriaID = ConfigureAccessCriteria(tagID);

			// A zero password means none is sent, and the reset operation takes bit 0 and the
			// first slot.
			if(resetReadProtectParams.AccessPassword != 0)
			{
				// Set access password
				result = ConfigureAccessPasswordParams(resetReadProtectParams.AccessPassword,1);
				if(result != RFIDResults.RFID_API_SUCCESS)
				{
					return result;
				}
				isAccessPasswordParamPresent = true;
				enableBits.Set(enableIndex , true);
				enableIndex++;
			}

			// to Configure Reset Read Protect Parameters
			result = ConfigureResetReadProtectParams(resetReadProtectParams , isAccessPasswordParamPresent , accessCriteriaID , 1);
			if(result != RFIDResults.RFID_API_SUCCESS)
			{
				return result;
			}

			// Bit set only after the reset parameter is accepted, keeping the mask in step with
			// the reader's slots.
			enableBits.Set(enableIndex , true);
			enableIndex++;


			// to Configure Select Filter
			selectFilterID = ConfigureSelectFilters(tagID );

			// Configure Antenna params
			if(antennaInfo != null)
			{
				foreach ( ushort antennaID in antennaInfo.AntennaID )
				{
					inventoryParamID = ConfigureInventoryParams(antennaID) ;
					UpdateAntennaConfigForAccessEvents(antennaID, inventoryParamID, selectFilterID, BitMaskArrayToULong(enableBits));
				}
			}
			else
			{
				for (ushort i = 1 ; i <= rfidGlobalData.ReaderCapabilities.NumAntennaSupported ;i++)
				{
					inventoryParamID = ConfigureInventoryParams(i) ;
					UpdateAntennaConfigForAccessEvents(i, inventoryParamID, selectFilterID, BitMaskArrayToULong(enableBits));
				}
			}

			// Enable event packets for Access operation.
			// Packet content: Tag ID only.
			EnablePacketTypeForAccess();


			// to Configure Start/Stop triggers
            // Stop Trigger shouldn't be present  from Application 
            // to stop the accesss operation it self
			triggerInfo = new TriggerInfo();
			triggerInfo.StopTrigger = new StopTrigger();
			triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_TAG_OBSERVATION_WITH_TIMEOUT;
			triggerInfo.StopTrigger.TagObservation.N = 1 ;
			triggerInfo.StopTrigger.TagObservation.Timeout = 500;

			if( (triggerInfo != null) && (triggerInfo.StopTrigger != null)) 
			{
				UpdateRadioStopTrigger(triggerInfo.StopTrigger);
			}
			// Start Access Operation
			nGEApi.IsAccessOperation = true;
			// This has to match the AccessOpType 0x33 sent by ConfigureResetReadProtectParams.
			nGEApi.AccessOperationType = 0x33 ;

			result = Start(triggerInfo);
			if(result != RFIDResults.RFID_API_SUCCESS)
			{
				// Clearing the flag on a failed start keeps later inventory and access calls from
				// being refused.
				this.nGEApi.IsAccessOperation = false;
				return result;
			}

			//Get the tag data from access read
			TagData retTagData = null;
			result = GetAccessTagData(tagID, ref retTagData);

			if( result == RFIDResults.RFID_API_SUCCESS )
			{
                // Only a packet for the requested tag with a successful status counts as success.
                if( (retTagData != null) && (tagID == retTagData.TagID) && (retTagData.m_eOpStatus == A2200_Operation_Status.BPC_OPERATION_SUCCESS))
				{
					result = RFIDResults.RFID_API_SUCCESS;   					
				}
				else
				{
					result = GetRFIDErrorFromAcessResult(retTagData.m_eOpStatus);
				}
			}
			return result;
		}

		/// <summary>
		/// The ResetReadProtect function is used to reset the given tag’s Memory Block read protection in an event driven approach. 
		/// it is also a non-blocking call in a way that the method returns as soon as it successfully invokes the operation.
		/// On reset read protect success or any error, application will get a notification event. 
		/// </summary>
		/// <param name="resetReadProtectParams">Reset Read Protect Parameters</param>
		/// <param name="accessFilter">Configurations for the Operation on Host Specifed Tag/s</param>
		/// <param name="antennaInfo">Configurations for the Antennas to Perform the RFID Operation</param>
		/// <returns>RFID operation result if successful or RFID operaion error code</returns>
		public RFIDResults ResetReadProtectEvent(NXP.ResetReadProtectParams resetReadProtectParams,
			AccessFilter accessFilter, AntennaInfo antennaInfo)
		{
			// Event-driven reset read protect: returns once started, and results are reported as
			// events.
			RFIDResults     result = RFIDResults.RFID_API_SUCCESS;

			// Check for Invalid condition
			if (nGEApi.IsInventoryOperation)
			{
                logger.Error("Faild to start Access Operation. Inventory is in progress.", null, null);
				return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
			}

			// Verify that the parameters are present
			if(resetReadProtectParams == null)
			{
				result =RFIDResults.RFID_API_PARAM_ERROR; 
				throw new InvalidUsageException("ReadWait - readAccessParams", Resources.GetString("ERROR_PARAMETER_NULL"));
			}

			rfidGlobalData.CurrentAccessOpInfo.m_ResetReadProtectParams = new rfid.api.RFIDDotCom.NXP.ResetReadProtectParams();
			rfidGlobalData.CurrentAccessOpInfo.m_ResetReadProtectParams = resetReadProtectParams;

			bool isAccessPasswordParamPresent = false;
			UInt32 accessCriteriaID = 0;
			UInt32 selectFilterID = 0;
			ushort inventoryParamID = 0;
			System.Collections.BitArray enableBits = new System.Collections.BitArray(64);
			int enableIndex = 0;

			// to Configure Access Criteria
			accessCriteriaID = ConfigureAccessCriteria(accessFilter);


			if(resetReadProtectParams.AccessPassword != 0)
			{
				// Set access password
				result = ConfigureAccessPasswordParams(resetReadProtectParams.AccessPassword, 1);
				if(result != RFIDResults.RFID_API_SUCCESS)
				{
					return result;
				}
				isAccessPasswordParamPresent = true;
				enableBits.Set(enableIndex , true);
				enableIndex++;
			}

			// to Configure ResetRead Protect Parameters
			result = ConfigureResetReadProtectParams(resetReadProtectParams , isAccessPasswordParamPresent , accessCriteriaID , 1);
			if(result != RFIDResults.RFID_API_SUCCESS)
			{
				return result;
			}

			enableBits.Set(enableIndex , true);
			enableIndex++;

			// Configure Antenna params
			if(antennaInfo != null)
			{
				foreach ( ushort antennaID in antennaInfo.AntennaID )
				{
					// This variant configures the antennas with
					// ConfigureAccessEventInventoryParams, unlike the read protect event call,
					// which uses ConfigureInventoryParams.
					inventoryParamID = ConfigureAccessEventInventoryParams(antennaID) ;
					UpdateAntennaConfigForAccessEvents(antennaID, inventoryParamID, selectFilterID, BitMaskArrayToULong(enableBits));
				}
			}
			else 
			{
				for (ushort i = 1 ; i <= rfidGlobalData.ReaderCapabilities.NumAntennaSupported ;i++)
				{
					inventoryParamID = ConfigureAccessEventInventoryParams(i) ;
					UpdateAntennaConfigForAccessEvents(i, inventoryParamID, selectFilterID, BitMaskArrayToULong(enableBits));
				}
			}

			// Enable event packets for Access operation.
			// Packet content: Tag ID only.
			EnablePacketTypeForAccess();


			// to Configure Start/Stop triggers
            // Stop Trigger shouldn't be present  from Application 
            // to stop the accesss operation it self
			TriggerInfo triggerInfo = new TriggerInfo();
			triggerInfo.StopTrigger = new StopTrigger();
			// One access attempt ends the radio run, but no timeout value is set here, unlike
			// ReadProtectEvent.
			triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT;
			triggerInfo.StopTrigger.NumAttempts.N = 1 ;

			if( (triggerInfo != null) && (triggerInfo.StopTrigger != null)) 
			{
				UpdateRadioStopTrigger(triggerInfo.StopTrigger);
			}
			// Start Access Operation
			nGEApi.IsAccessOperation = true;
			nGEApi.AccessOperationType = 0x33 ;

			// Success means only that the operation started; the tag's result arrives as an event.
			result = Start(triggerInfo);
			if(result != RFIDResults.RFID_API_SUCCESS)
			{
				this.nGEApi.IsAccessOperation = false;
			}

			return result;
		}

		/// <summary>
		/// This method Configures the Reset Read Protect Parameters 
		/// </summary>
		/// <param name="resetReadProtectParams">Reset Read Protect Parameters</param>
		/// <param name="isaccessPasswordParam">is Access Password Parameter Present</param>
		/// <param name="accessCriteriaId">Access Criteria Id</param>
		/// <param name="accessStopCount">Access Stop Count</param>
		/// <returns>RFID operation result if successful or RFID operaion error code</returns>
		private RFIDResults ConfigureResetReadProtectParams(NXP.ResetReadProtectParams resetReadProtectParams, 
			bool isaccessPasswordParam, UInt32 accessCriteriaId, ushort accessStopCount= 1)
		{
			// A NGE_setParam failure is logged and returned, not thrown.
			RFIDResults result = RFIDResults.RFID_API_SUCCESS;
			
			// The count is rebuilt from zero: one packet for the password parameter when present,
			// plus one once this parameter is accepted.
			nGEApi.ExpectedAccessPackets = 0 ;

			int paramIndex = 1 ;

			if(isaccessPasswordParam == true)
			{
				paramIndex += 1;
				nGEApi.ExpectedAccessPackets++;
			}

			Zebra.NGE.API.AccessOperations accessOperations = new Zebra.NGE.API.AccessOperations();
			accessOperations.Enabled = 0x01;
			accessOperations.AccessOpType = 0x33;
			accessOperations.AccessCriteriaIdx = System.Convert.ToByte(accessCriteriaId);
			accessOperations.AccessStopCount = accessStopCount ;
			accessOperations.NXPResetReadProtectStruct.password = resetReadProtectParams.AccessPassword;

            accessOperations.accessStruct.password = resetReadProtectParams.AccessPassword;

			// Now configure the param
			// Update param ID
            ushort resetReadProtectParamID = (ushort)(768 + paramIndex);
			try 
			{
                nGEApi.Commands.NGE_setParam(resetReadProtectParamID, accessOperations);
				// Counted only after the reader accepts the parameter.
				nGEApi.ExpectedAccessPackets++;
			}
			catch (Zebra.NGE.API.OperationFailureException opFailureEx)
			{
				result = ErrorHelper(opFailureEx.Result);
                logger.Error("Failed to set ConfigureResetReadProtectParams params: " + result.ToString("f"), null, null);
            }
			catch (Zebra.NGE.API.InvalidUsageException exp)
			{
				result = ErrorHelper(exp.Result);
                logger.Error("Failed to set ConfigureResetReadProtectParams params: " + result.ToString("f"), null, null);
            }

			return result;
		}

		#endregion

		#region QT
		/// <summary>
		/// The QTRead function is used to set the given tag’s behavior for control of DRM and Control of Public Memory 
		/// and QT Public Memories in a blocking call.
		/// This call will block until the response is received or the operation times out. 
		/// That is, method returns only if success or error
		/// </summary>
		/// <param name="tagID">TID of the tag</param>
		/// <param name="qtReadAccessParams">Impinj QT Read Parameters</param>
		/// <param name="antennaInfo">Configurations for the Antennas to Perform the RFID Operation</param>
		/// <param name="tagData">TagData to Read</param>
		/// <returns>RFID operation result if successful or RFID operaion error code</returns>
		public RFIDResults QTReadWait(String tagID, Impinj.QTReadAccessParams qtReadAccessParams, 
			AntennaInfo antennaInfo, ref TagData tagData)
		{
			// Same flow as the other blocking calls, but a successful result is copied into
			// tagData for the caller.
			RFIDResults     result = RFIDResults.RFID_API_SUCCESS;

			if (nGEApi.IsInventoryOperation)
			{
                logger.Error("Faild to start Access Operation. Inventory is in progress.", null, null);
				return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
			}

			// Verify that the tagID lenght 
			if((tagID != null) && ((tagID.Length %(2) != 0)) )
			{
				result =RFIDResults.RFID_API_PARAM_ERROR; 
				throw new InvalidUsageException("ReadWait - tagID is Invalid", Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
			}

			// Verify that the parameters are present
			if(qtReadAccessParams == null)
			{
				result =RFIDResults.RFID_API_PARAM_ERROR; 
				throw new InvalidUsageException("ReadWait - readAccessParams", Resources.GetString("ERROR_PARAMETER_NULL"));
			}

			// The event handling reads the stored QT read parameters, so they must be set before
			// Start.
			rfidGlobalData.CurrentAccessOpInfo.m_ImpinjQTReadParams = new rfid.api.RFIDDotCom.Impinj.QTReadAccessParams();
			rfidGlobalData.CurrentAccessOpInfo.m_ImpinjQTReadParams = qtReadAccessParams;

			bool isAccessPasswordParamPresent = false;
			UInt32 accessCriteriaID  = 0;
			UInt32 selectFilterID = 0;
			ushort inventoryParamID = 0;
			System.Collections.BitArray enableBits = new System.Collections.BitArray(64);
			int enableIndex = 0;

			// to Configure Access Criteria
			accessCriteriaID = ConfigureAccessCriteria(tagID);

			// A zero password means none; the QT read operation then takes bit 0 and slot 1.
			if(qtReadAccessParams.AccessPassword != 0)
			{
				// Set access password
				result = ConfigureAccessPasswordParams(qtReadAccessParams.AccessPassword,1);
				if(result != RFIDResults.RFID_API_SUCCESS)
				{
					return result;
				}
				isAccessPasswordParamPresent = true;
				enableBits.Set(enableIndex , true);
				enableIndex++;
			}

			// to Configure QTRead Access Parameters
			result = ConfigureQTReadAccessParams(qtReadAccessParams , isAccessPasswordParamPresent , accessCriteriaID , 1);
			if(result != RFIDResults.RFID_API_SUCCESS)
			{
				return result;
			}

			enableBits.Set(enableIndex , true);
			enableIndex++;

			// to Configure Select Filter
			selectFilterID = ConfigureSelectFilters(tagID );

			// Configure Antenna params
			if(antennaInfo != null)
			{
				foreach ( ushort antennaID in antennaInfo.AntennaID )
				{
					inventoryParamID = ConfigureInventoryParams(antennaID) ;
					UpdateAntennaConfigForAccessEvents(antennaID, inventoryParamID, selectFilterID, BitMaskArrayToULong(enableBits));
				}
			}
			else
			{
				for (ushort i = 1 ; i <= rfidGlobalData.ReaderCapabilities.NumAntennaSupported ;i++)
				{
					inventoryParamID = ConfigureInventoryParams(i) ;
					UpdateAntennaConfigForAccessEvents(i, inventoryParamID, selectFilterID, BitMaskArrayToULong(enableBits));
				}
			}

			// Enable event packets for Access operation.
			// Packet content: Tag ID only.
			EnablePacketTypeForAccess();

			// to Configure Start/Stop triggers
            // Stop Trigger shouldn't be present  from Application 
            // to stop the accesss operation it self
			TriggerInfo triggerInfo = new TriggerInfo();
			triggerInfo.StopTrigger = new StopTrigger();
			triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_TAG_OBSERVATION_WITH_TIMEOUT;
			triggerInfo.StopTrigger.TagObservation.N = 1 ;
			// The operation stops after one observation of the tag or after the 500 timeout.
			triggerInfo.StopTrigger.TagObservation.Timeout = 500;

			if( (triggerInfo != null) && (triggerInfo.StopTrigger != null)) 
			{
				UpdateRadioStopTrigger(triggerInfo.StopTrigger);
			}
			// Start Access Operation
			nGEApi.IsAccessOperation = true;
			// This has to match the AccessOpType 0x41 used by ConfigureQTReadAccessParams.
			nGEApi.AccessOperationType = 0x41 ;

			result = Start(triggerInfo);
			if(result != RFIDResults.RFID_API_SUCCESS)
			{
				this.nGEApi.IsAccessOperation = false;
				return result;
			}

			//Get the tag data from access read
			TagData retTagData = null;
			result = GetAccessTagData(tagID, ref retTagData);

			if( result == RFIDResults.RFID_API_SUCCESS )
			{
                // On success the caller's tagData refers to the returned object, with the QT
                // control data copied into a new result.
                if( (retTagData != null) && (tagID == retTagData.TagID) && (retTagData.m_eOpStatus == A2200_Operation_Status.BPC_OPERATION_SUCCESS))
				{
					tagData = retTagData;
					tagData.m_sTagID = retTagData.TagID;
					tagData.m_AntennaID = retTagData.AntennaID;
					tagData.m_CRC = retTagData.CRC;
					tagData.m_ChannelIndex = retTagData.ChannelIndex;
					tagData.AccessOperationResult = new AccessOperationResult()
					{
						ImpinjQTData = new rfid.api.RFIDDotCom.Impinj.QTData()
						{
							m_QTControlData = retTagData.AccessOperationResult.ImpinjQTData.ControlData
						}
					};
					tagData.m_eOpCode = retTagData.OpCode ;
					tagData.m_eOpStatus = retTagData.m_eOpStatus ;
				}
				else
				{
					result = GetRFIDErrorFromAcessResult(retTagData.m_eOpStatus);
				}
			}
			return result;
		}

		/// <summary>
		/// The ImpinjQTRead function is used to set the given tag’s behavior for control of DRM and Control of Public Memory 
		/// and QT Public Memories in an event driven approach.
		/// it is also a non-blocking call in a way that the method returns as soon as it successfully invokes the operation.
		/// On ImpinjQTRead success or any error, application will get a notification event. 
		/// </summary>
		/// <param name="qtReadAccessParams">Impinj QT Read Configurations for the RFID Operation.</param>
		/// <param name="accessFilter">Configurations for the Operation on Host Specifed Tag/s</param>
		/// <param name="antennaInfo">Configurations for the Antennas to Perform the RFID Operation</param>
		/// <returns>RFID operation result if successful or RFID operaion error code</returns>
		public RFIDResults QTReadEvent(Impinj.QTReadAccessParams qtReadAccessParams, 
			AccessFilter accessFilter, AntennaInfo antennaInfo)
		{
			// Event-driven QT read: returns once started, and results are reported as events.
			RFIDResults     result = RFIDResults.RFID_API_SUCCESS;

			// Check for Invalid condition
			if (nGEApi.IsInventoryOperation)
			{
                logger.Error("Faild to start Access Operation. Inventory is in progress.", null, null);
				return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
			}

			// Verify that the parameters are present
			if(qtReadAccessParams == null)
			{
				result =RFIDResults.RFID_API_PARAM_ERROR; 
				throw new InvalidUsageException("ReadWait - readAccessParams", Resources.GetString("ERROR_PARAMETER_NULL"));
			}

			rfidGlobalData.CurrentAccessOpInfo.m_ImpinjQTReadParams = new rfid.api.RFIDDotCom.Impinj.QTReadAccessParams();
			rfidGlobalData.CurrentAccessOpInfo.m_ImpinjQTReadParams = qtReadAccessParams;

			bool isAccessPasswordParamPresent = false;
			UInt32 accessCriteriaID = 0;
			UInt32 selectFilterID = 0;
			ushort inventoryParamID = 0;
			System.Collections.BitArray enableBits = new System.Collections.BitArray(64);
			int enableIndex = 0;

			// to Configure Access Criteria
			accessCriteriaID = ConfigureAccessCriteria(accessFilter);

			if(qtReadAccessParams.AccessPassword != 0)
			{
				// Set access password
				result = ConfigureAccessPasswordParams(qtReadAccessParams.AccessPassword,1);
				if(result != RFIDResults.RFID_API_SUCCESS)
				{
					return result;
				}
				isAccessPasswordParamPresent = true;
				enableBits.Set(enableIndex , true);
				enableIndex++;
			}
			// to Configure QTRead Access Parameters
			result = ConfigureQTReadAccessParams(qtReadAccessParams , isAccessPasswordParamPresent , accessCriteriaID , 1);
			if(result != RFIDResults.RFID_API_SUCCESS)
			{
				return result;
			}

			enableBits.Set(enableIndex , true);
			enableIndex++;

			// Configure Antenna params
			if(antennaInfo != null)
			{
				foreach ( ushort antennaID in antennaInfo.AntennaID )
				{
					inventoryParamID = ConfigureAccessEventInventoryParams(antennaID) ;
					UpdateAntennaConfigForAccessEvents(antennaID, inventoryParamID, selectFilterID, BitMaskArrayToULong(enableBits));
				}
			}
			else
			{
				for (ushort i = 1 ; i <= rfidGlobalData.ReaderCapabilities.NumAntennaSupported ;i++)
				{
					inventoryParamID = ConfigureAccessEventInventoryParams(i) ;
					UpdateAntennaConfigForAccessEvents(i, inventoryParamID, selectFilterID, BitMaskArrayToULong(enableBits));
				}
			}

			// Enable event packets for Access operation.
			// Packet content: Tag ID only.
			EnablePacketTypeForAccess();


			// to Configure Start/Stop triggers
            // Stop Trigger shouldn't be present  from Application 
            // to stop the accesss operation it self
			TriggerInfo triggerInfo = new TriggerInfo();
			triggerInfo.StopTrigger = new StopTrigger();
			triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_N_ATTEMPTS_WITH_TIMEOUT;
			// One access attempt ends the radio run; no timeout value is set here.
			triggerInfo.StopTrigger.NumAttempts.N = 1 ;

			if( (triggerInfo != null) && (triggerInfo.StopTrigger != null)) 
			{
				UpdateRadioStopTrigger(triggerInfo.StopTrigger);
			}
			// Start Access Operation
			nGEApi.IsAccessOperation = true;
			nGEApi.AccessOperationType = 0x41 ;

			result = Start(triggerInfo);
			if(result != RFIDResults.RFID_API_SUCCESS)
			{
				this.nGEApi.IsAccessOperation = false;
			}

			return result;

		}

		/// <summary>
		/// This method Configures the ImpinjQTRead Parameters 
		/// </summary>
		/// <param name="qtReadAccessParams">Impinj QT Read Parameters</param>
		/// <param name="isaccessPasswordParam">is Access Password Parameter Present</param>
		/// <param name="accessCriteriaId">Access Criteria Id</param>
		/// <param name="accessStopCount">Access Stop Count</param>
		/// <returns>RFID operation result if successful or RFID operaion error code</returns>
		private RFIDResults ConfigureQTReadAccessParams(Impinj.QTReadAccessParams qtReadAccessParams, 
			bool isaccessPasswordParam, UInt32 accessCriteriaId, ushort accessStopCount= 1)
		{
			// The count is rebuilt from zero: one packet for the password parameter when present,
			// plus one once the QT read parameter is accepted.
			RFIDResults result = RFIDResults.RFID_API_SUCCESS;
			
			nGEApi.ExpectedAccessPackets = 0 ;

			// Indicates that the opcode being configured is Impinj QT Read
			nGEApi.ImpinjQTRead = true;

			int paramIndex = 1 ;

			if(isaccessPasswordParam == true)
			{
				paramIndex += 1;
				nGEApi.ExpectedAccessPackets++;
			}

			Zebra.NGE.API.AccessOperations accessOperations = new Zebra.NGE.API.AccessOperations();
			accessOperations.Enabled = 0x01; 
			accessOperations.AccessOpType = 0x41; 
			// The variable readWrite is to be ignored by the reader when issuing impin_qt_read. 
			accessOperations.ImpinjQTStruct.readWrite = 0x00;

			// The variable persistence is to be ignored by the reader when issuing impin_qt_read. 
			accessOperations.ImpinjQTStruct.persistence = 0x00;

			// qtControl control tag's QT data (for Impinj QT Read).
			accessOperations.ImpinjQTStruct.qtControl = 0x00;
			accessOperations.AccessCriteriaIdx = System.Convert.ToByte(accessCriteriaId);
			accessOperations.AccessStopCount = accessStopCount ;
			accessOperations.accessStruct.password = qtReadAccessParams.AccessPassword;

			// Now configure the param
			// Update param ID
            ushort qtReadParamID = (ushort)(768 + paramIndex);
			try 
			{
                nGEApi.Commands.NGE_setParam(qtReadParamID, accessOperations);
				nGEApi.ExpectedAccessPackets++;
			}
			catch (Zebra.NGE.API.OperationFailureException opFailureEx)
			{
				result = ErrorHelper(opFailureEx.Result);
                logger.Error("Failed to set impinj QT read access params: " + result.ToString("f"), null, null);
            }
			catch (System.Exception ex)
			{
				result = RFIDResults.RFID_API_PARAM_ERROR;
                logger.Error("Failed to set impinj QT read access params: " + ex.Message, null, null);
            }

			return result;
		}

		/// <summary>
		/// The QTWrite function is used to set the given tag’s behavior for setting DRM and Control of Public Memory  
		/// and QT Public Memories in a blocking call.
		/// This call will block until the response is received or the operation times out. 
		/// That is, method returns only if success or error
		/// </summary>
		/// <param name="tagID">TID of the tag</param>
		/// <param name="qtWriteAccessParams">Impinj QT write Parameters</param>
		/// <param name="antennaInfo">Configurations for the Antennas to Perform the RFID Operation</param>
		/// <param name="tagData">TagData to Write</param>
		/// <returns>RFID operation result if successful or RFID operaion error code</returns>
		public RFIDResults QTWriteWait(String tagID, Impinj.QTWriteAccessParams qtWriteAccessParams, 
			AntennaInfo antennaInfo, ref TagData tagData)
		{
			// Same flow as QTReadWait, and on success the QT control data is copied into tagData.
			RFIDResults     result = RFIDResults.RFID_API_SUCCESS;

			if (nGEApi.IsInventoryOperation)
			{
                logger.Error("Faild to start Access Operation. Inventory is in progress.", null, null);
				return RFIDResults.RFID_INVENTORY_IN_PROGRESS;
			}

			// Verify that the tagID lenght 
			if((tagID != null) && ((tagID.Length %(2) != 0)) )
			{
				result =RFIDResults.RFID_API_PARAM_ERROR; 
				throw new InvalidUsageException("ReadWait - tagID is Invalid", Resources.GetString("ERROR_PARAMETER_LENGTH_INVALID"));
			}

			// Verify that the parameters are present
			if(qtWriteAccessParams == null)
			{
				result =RFIDResults.RFID_API_PARAM_ERROR; 
				throw new InvalidUsageException("ReadWait - readAccessParams", Resources.GetString("ERROR_PARAMETER_NULL"));
			}

			rfidGlobalData.CurrentAccessOpInfo.m_ImpinjQTWriteParams = new rfid.api.RFIDDotCom.Impinj.QTWriteAccessParams();
			rfidGlobalData.CurrentAccessOpInfo.m_ImpinjQTWriteParams = qtWriteAccessParams;

			bool isAccessPasswordParamPresent = false;
			System.Collections.BitArray enableBits = new System.Collections.BitArray(64);
			// These starting values are replaced below by ConfigureSelectFilters and
			// ConfigureAccessCriteria.
			UInt32 selectFilterID = 1 ;
			UInt32 accessCriteriaID = 1 ;
			int enableIndex = 0;
			ushort inventoryParamID = 0 ;

			// to Configure Access Criteria
			accessCriteriaID = ConfigureAccessCriteria(tagID);

			if(qtWriteAccessParams.AccessPassword != 0)
			{
				// Set access password
				result = ConfigureAccessPasswordParams(qtWriteAccessParams.AccessPassword,1);
				if(result != RFIDResults.RFID_API_SUCCESS)
				{
					logger.Error("QTWriteWait: Faild to ConfigureAccessPasswordParams :" + result.ToString("f"), null, null);
					return result;
				}
				enableBits.Set(enableIndex , true);
				enableIndex++;

				isAccessPasswordParamPresent = true;
			}

			// to Configure QTWrite Access Parameters
			result = ConfigureQTWriteAccessParams(qtWriteAccessParams , isAccessPasswordParamPresent , accessCriteriaID , 1);
			if(result != RFIDResults.RFID_API_SUCCESS)
			{
				logger.Error("QTWriteWait: Faild to ConfigureReadAccessParams :" + result.ToString("f"), null, null);
				return result;
			}

			enableBits.Set(enableIndex , true);
			enableIndex++;

			// to Configure Select Filter
			selectFilterID = ConfigureSelectFilters(tagID );

			// Configure Antenna params
			if(antennaInfo != null)
			{
				foreach ( ushort antennaID in antennaInfo.AntennaID )
				{
					inventoryParamID = ConfigureInventoryParams(antennaID) ;
					UpdateAntennaConfigForAccessEvents(antennaID, inventoryParamID, selectFilterID, BitMaskArrayToULong(enableBits));
				}
			}
			else
			{
				for (ushort i = 1 ; i <= rfidGlobalData.ReaderCapabilities.NumAntennaSupported ;i++)
				{
					inventoryParamID = ConfigureInventoryParams(i) ;
					UpdateAntennaConfigForAccessEvents(i, inventoryParamID, selectFilterID, BitMaskArrayToULong(enableBits));
				}
			}

			// Enable event packets for Access operation.
			// Packet content: Tag ID only.
			EnablePacketTypeForAccess();

			// to Configure Start/Stop triggers
            // Stop Trigger shouldn't be present  from Application 
            // to stop the accesss operation it self
			TriggerInfo triggerInfo = new TriggerInfo();
			triggerInfo.StopTrigger = new StopTrigger();
			triggerInfo.StopTrigger.Type = STOP_TRIGGER_TYPE.STOP_TRIGGER_TYPE_TAG_OBSERVATION_WITH_TIMEOUT;
			triggerInfo.StopTrigger.TagObservation.N = 1 ;
			triggerInfo.StopTrigger.TagObservation.Timeout = 500;

			if( (triggerInfo != null) && (triggerInfo.StopTrigger != null)) 
			{
				UpdateRadioStopTrigger(triggerInfo.StopTrigger);
			}
			// Start Access Operation
			nGEApi.IsAccessOperation = true;
			// This is the same type value that the QT read calls use.
			nGEApi.AccessOperationType = 0x41 ;

			result = Start(triggerInfo);
			if(result != RFIDResults.RFID_API_SUCCESS)
			{
				this.nGEApi.IsAccessOperation = false;
				return result;
			}

			//Get the tag data from access read
			TagData retTagData = null;
			result = GetAccessTagData(tagID, ref retTagData);

			if( result == RFIDResults.RFID_API_SUCCESS )
			{
                // Only a packet for the requested tag with a successful status is copied into
                // tagData; otherwise its status is mapped to an error code.
                if( (retTagData != null) && (tagID == retTagData.TagID) && (retTagData.m_eOpStatus == A2200_Operation_Status.BPC_OPERATION_SUCCESS))
				{
					tagData = retTagData;
					tagData.m_sTagID = retTagData.TagID;
					tagData.m_AntennaID = retTagData.AntennaID;
					tagData.m_CRC = retTagData.CRC;
					tagData.m_ChannelIndex = retTagData.ChannelIndex;
					tagData.AccessOperationResult = new AccessOperationResult()
					{
						ImpinjQTData = new rfid.api.RFIDDotCom.Impinj.QTData()
						{
							m_QTControlData = retTagData.AccessOperationResult.ImpinjQTData.ControlData
						}
					};
					tagData.m_eOpCode = retTagData.OpCode ;
					tagData.m_eOpStatus = retTagData.m_eOpStatus ;
				}
				else
				{
					result = GetRFIDErrorFromAcessResult(retTagData.m_eOpStatus);
				}
			}
			return result;

		}



		#endregion

	}
}

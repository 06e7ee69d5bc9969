using rfid.api;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Zebra.NGE.API;
using static rfid.api.Antennas;
using static rfid.api.Antennas.Config;
using static rfid.api.Events;
using static rfid.api.PreFilters;
using static rfid.api.ReaderRegion;
using static rfid.api.Zones;
namespace rfid.api
{
	internal partial class NgeRfidApi : RfidApi4Abstract
	{
		/// <summary>
		/// Key under which this instance's controller is looked up in the shared RFIDHandler map.
		/// It holds the host name or COM port as passed in, and every lookup trims and lower-cases
		/// it, so "COM3 " and "com3" name the same shared connection.
		/// </summary>
		private string handlerKey;
		/// <summary>
		/// Process-wide map from normalized host or COM port to the open ReaderController. It is
		/// static, so every NgeRfidApi instance for the same endpoint reuses the controller stored
		/// here instead of opening a second connection to the device.
		/// </summary>
		public static ConcurrentDictionary<string, ReaderController> RFIDHandler
		{
			get
			{
				return c_RFIDHandler;
			}
			// The null check only creates a dictionary that the next assignment overwrites.
			// Assigning null clears the map, and Connect, Login and Disconnect then skip the
			// lookup branch.
			set
			{
				if (c_RFIDHandler == null)
				{
					c_RFIDHandler = new ConcurrentDictionary<string, ReaderController>();
				}
				c_RFIDHandler = value;
			}
		}
		/// <summary>
		/// Controller this instance talks to. Connect and Login may swap it for the controller
		/// already held in RFIDHandler, so after a connect it can be a different object from the
		/// one the constructor built.
		/// </summary>
		internal override ReaderController nGEAdapter
		{
			get
			{
				return m_nGEAdapter;
			}
			set
			{
				m_nGEAdapter = value;
			}
		}
		internal override RfidConnectionState RfidConnectionState
		{
			get
			{
				return m_RfidConnectionState;
			}
			set
			{
				m_RfidConnectionState = value;
			}
		}
		internal override bool IsConnectFromRM
		{
			get
			{
				return m_isConnectFromRM;
			}
			set
			{
				m_isConnectFromRM = value;
			}
		}
		/// <summary>
		/// Network form. The host string becomes the sharing key, so two instances built with the
		/// same host share one controller once either of them connects.
		/// </summary>
		public NgeRfidApi(string host, int port, int timeOut = 500)
		{
			// A fresh controller is always built here, but it is only used if no shared controller
			// for this host is already connected when Connect runs.
			nGEAdapter = new ReaderController(host, port, timeOut);
			handlerKey = host;
			// Lazily creates the shared map on first use. Two constructors running at once can
			// each assign a new map, and the later assignment wins.
			if (RFIDHandler == null)
			{
				RFIDHandler = new ConcurrentDictionary<string, ReaderController>();
			}
		}

		/// <summary>
		/// Serial form. The COM port name becomes the sharing key used by Connect, Login and
		/// Disconnect.
		/// </summary>
		public NgeRfidApi(string comport, int baudrate)
		{
			nGEAdapter = new ReaderController(comport, baudrate);
			handlerKey = comport;
			if (RFIDHandler == null)
			{
				RFIDHandler = new ConcurrentDictionary<string, ReaderController>();
			}
		}

		/// <summary>
		/// This function adds an operation to an access sequence.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="operation">Specifies the access operation to be added to the sequence.</param>

		internal override RFIDResults AddOperationToAccessSequence([In] IntPtr readerHandle, ref TagAccess.Sequence.Operation operation)
		{

			// The operation's own sequenceIndex is passed by ref, so the controller can write the
			// index it assigns back into the caller's operation.
			return nGEAdapter.RFID_AddOperationToAccessSequence(ref operation, ref operation.sequenceIndex);

		}

		/// <summary>
		/// This function adds a prefilter to a target tag population.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="preFilter">Specifies the filter to be added.</param>
		/// <?appdoc IsForEntireSystem?>
		internal override RFIDResults AddPreFilter([In] IntPtr readerHandle, ref PreFilter preFilter)
		{
			// The antenna is taken from the filter itself, so the filter is applied to whatever
			// antenna its AntennaID names.
			return nGEAdapter.AddPreFilter(preFilter.AntennaID, ref preFilter);

		}


		/// <summary>
		/// This function allocates memory for a tag.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <returns>The buffer pointer to the tag, or NULL if an error occurs.</returns>
		/// <?appdoc IsForEntireSystem?>
		internal override IntPtr AllocateTag([In] IntPtr readerHandle)
		{
			// This adapter hands out no native tag buffer. Callers always receive IntPtr.Zero and
			// must rely on the managed TagData path.
			return IntPtr.Zero;
		}

		/// <summary>
		/// This function allocates memory for a RFIDResults.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <returns>The buffer pointer to the tag, or NULL if an error occurs.</returns>
		/// <?appdoc IsForEntireSystem?>
		internal override IntPtr AllocateRFSurvey([In] IntPtr readerHandle)
		{
			// No native survey buffer is allocated. The result is always IntPtr.Zero.
			return IntPtr.Zero;

		}


		/// <summary>
		/// This function performs a Access Operation on a tag.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="tagId">Specifies the tag ID, the function uses this to select the tag to execute the access operation.</param>
		/// <param name="readerDevice">Reader information.</param>
		/// <param name="accessOperationReadParams">Specifies the read parameters for the read access operation.</param>
		/// <param name="tagData">Receives the data of the accessed tag.</param>
		/// <param name="lpTagData">Buffer to store the read tag information, This buffer should be allocated by calling RFID_AllocateTag.</param>
		/// <param name="rsvd">Reserved.</param>
		/// <since>1.1.0</since>
		internal override RFIDResults C1G2AccessOperation([In] IntPtr readerHandle, string tagID, ref RfidNativeMethods.AccessOperationParams accessOperationParams,
			AccessFilter accessFilter, AntennaInfo antennaInfo, [In] TriggerInfo triggerInfo, ref TagData tagData, [In, Out] IntPtr lpTagData, [In] bool isUTCClockSupported,
			[In] IntPtr rsvd)
		{

			// Checked before any dispatch, so a dropped device surfaces as an exception here
			// rather than as a result code from the controller.
			if (nGEAdapter.ConnectionState != RfidConnectionState.CONNECTED)
				throw new Exception("Connection lost due to device disconnection!");

			// Stays SUCCESS for an operation code that no case handles, so unknown codes report
			// success without touching the tag.
			RFIDResults rfidResults = RFIDResults.RFID_API_SUCCESS;

			// A queued access sequence ignores tagID and the single-operation code and runs
			// everything added through AddOperationToAccessSequence.
			if (!accessOperationParams.isPerformingAccessSequence)
			{

				// In every case below, a non-empty tagID selects the ...Wait call that targets
				// that one tag. A null or empty tagID selects the call that takes accessFilter
				// instead.
				switch (accessOperationParams.m_AccessOperationCode)
				{

					case ACCESS_OPERATION_CODE.ACCESS_OPERATION_READ:
						if (!string.IsNullOrEmpty(tagID))
						{
							rfidResults = nGEAdapter.ReadWait(tagID, accessOperationParams.m_ReadAccessParams, antennaInfo,
								triggerInfo, ref tagData);
						}
						else
						{
							rfidResults = nGEAdapter.Read(accessOperationParams.m_ReadAccessParams, accessFilter, antennaInfo,
								triggerInfo, ref tagData);
						}

						break;

					case ACCESS_OPERATION_CODE.ACCESS_OPERATION_WRITE:
						if (!string.IsNullOrEmpty(tagID))
						{
							rfidResults = nGEAdapter.WriteWait(tagID, accessOperationParams.m_WriteAccessParams, antennaInfo,
								triggerInfo, ref tagData);
						}
						else
						{
							rfidResults = nGEAdapter.Write(accessOperationParams.m_WriteAccessParams, accessFilter, antennaInfo,
								triggerInfo, ref tagData);
						}

						break;

					case ACCESS_OPERATION_CODE.ACCESS_OPERATION_LOCK:
						if (!string.IsNullOrEmpty(tagID))
						{
							rfidResults = nGEAdapter.LockWait(tagID, accessOperationParams.m_LockAccessParams, antennaInfo,
								triggerInfo);
						}
						else
						{
							rfidResults = nGEAdapter.Lock(accessOperationParams.m_LockAccessParams, accessFilter, antennaInfo,
								triggerInfo);
						}

						break;

					case ACCESS_OPERATION_CODE.ACCESS_OPERATION_KILL:
						if (!string.IsNullOrEmpty(tagID))
						{
							rfidResults = nGEAdapter.KillWait(tagID, accessOperationParams.m_KillAccessParams, antennaInfo,
								triggerInfo);
						}
						else
						{
							rfidResults = nGEAdapter.Kill(accessOperationParams.m_KillAccessParams, accessFilter, antennaInfo,
								triggerInfo);
						}

						break;

					case ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_WRITE:
						if (!string.IsNullOrEmpty(tagID))
						{
							rfidResults = nGEAdapter.BlockWriteWait(tagID, accessOperationParams.m_WriteAccessParams, antennaInfo,
								triggerInfo);
						}
						else
						{
							rfidResults = nGEAdapter.BlockWrite(accessOperationParams.m_WriteAccessParams, accessFilter, antennaInfo,
								triggerInfo);
						}

						break;

					case ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_ERASE:
						if (!string.IsNullOrEmpty(tagID))
						{
							rfidResults = nGEAdapter.BlockEraseWait(tagID, accessOperationParams.m_BlockEraseAccessParams, antennaInfo,
								triggerInfo);
						}
						else
						{
							rfidResults = nGEAdapter.BlockErase(accessOperationParams.m_BlockEraseAccessParams, accessFilter, antennaInfo,
								triggerInfo);
						}

						break;

					case ACCESS_OPERATION_CODE.ACCESS_OPERATION_BLOCK_PERMALOCK:
						if (!string.IsNullOrEmpty(tagID))
						{
							rfidResults = nGEAdapter.BlockPermaLockWait(tagID, accessOperationParams.m_BlockPermalockAccessParams,
								antennaInfo, triggerInfo, ref tagData);
						}
						else
						{
							rfidResults = nGEAdapter.BlockPermaLock(accessOperationParams.m_BlockPermalockAccessParams, accessFilter,
								antennaInfo, triggerInfo, ref tagData);
						}
						break;

					case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_CHANGE_CONFIG:
						if (!string.IsNullOrEmpty(tagID))
						{
							// With a tag ID the result lands in tagData. The filter-based form
							// takes no trigger info and reports through events, so tagData is left
							// untouched.
							rfidResults = nGEAdapter.ChangeConfigWait(tagID, accessOperationParams.m_NXPChangeConfigParams,
								antennaInfo, triggerInfo, ref tagData);
						}
						else
						{
							rfidResults = nGEAdapter.ChangeConfigEvent(accessOperationParams.m_NXPChangeConfigParams, accessFilter,
								antennaInfo);
						}
						break;

					case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_READ_PROTECT:
						if (!string.IsNullOrEmpty(tagID))
						{
							rfidResults = nGEAdapter.ReadProtectWait(tagID, accessOperationParams.m_ReadProtectParams,
								antennaInfo, triggerInfo, ref tagData);
						}
						else
						{
							rfidResults = nGEAdapter.ReadProtectEvent(accessOperationParams.m_ReadProtectParams, accessFilter,
								antennaInfo);
						}
						break;

					case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_SET_EAS:
						if (!string.IsNullOrEmpty(tagID))
						{
							rfidResults = nGEAdapter.SetEASWait(tagID, accessOperationParams.m_SetEASParams, antennaInfo);
						}
						else
						{
							rfidResults = nGEAdapter.SetEASEvent(accessOperationParams.m_SetEASParams, accessFilter, antennaInfo);
						}
						break;

					case ACCESS_OPERATION_CODE.ACCESS_OPERATION_NXP_RESET_READ_PROTECT:
						if (!string.IsNullOrEmpty(tagID))
						{
							rfidResults = nGEAdapter.ResetReadProtectWait(tagID, accessOperationParams.m_ResetReadProtectParams,
								antennaInfo, triggerInfo, ref tagData);
						}
						else
						{
							rfidResults = nGEAdapter.ResetReadProtectEvent(accessOperationParams.m_ResetReadProtectParams, accessFilter,
								antennaInfo);
						}
						break;

					case ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_READ:
						if (!string.IsNullOrEmpty(tagID))
						{
							// The QT calls take no trigger info on either path.
							rfidResults = nGEAdapter.QTReadWait(tagID, accessOperationParams.m_ImpinjQTReadParams,
								antennaInfo, ref tagData);
						}
						else
						{
							rfidResults = nGEAdapter.QTReadEvent(accessOperationParams.m_ImpinjQTReadParams, accessFilter,
								antennaInfo);
						}
						break;

					case ACCESS_OPERATION_CODE.ACCESS_OPERATION_IMPINJ_QT_WRITE:
						if (!string.IsNullOrEmpty(tagID))
						{
							rfidResults = nGEAdapter.QTWriteWait(tagID, accessOperationParams.m_ImpinjQTWriteParams,
								antennaInfo, ref tagData);
						}
						else
						{
							rfidResults = nGEAdapter.QTWriteEvent(accessOperationParams.m_ImpinjQTWriteParams, accessFilter,
								antennaInfo);
						}
						break;

					default:
						break;
				}
			}
			else
			{
				// Runs the accumulated sequence using the filter, trigger and antenna settings of
				// this call.
				rfidResults = nGEAdapter.RFID_PerformSequence(accessFilter, triggerInfo, antennaInfo);
			}
			return rfidResults;
		}

		internal override RFIDResults C1G2SpecificFieldWriteAccessOperation([In] IntPtr readerHandle, string tagID,
			ref TagAccess.WriteSpecificFieldAccessParams writeSpecificFieldAccessOperationParams, WRITE_FIELD_CODE writeFieldCode, AntennaInfo antennaInfo, [In] IntPtr rsvd)
		{
			// Only the three field codes below reach the controller. Any other code returns
			// PARAM_ERROR before anything is written.
			RFIDResults result = RFIDResults.RFID_API_SUCCESS;

			switch (writeFieldCode)
			{
				case WRITE_FIELD_CODE.WRITE_FIELD_TAGID:

					result = nGEAdapter.RFID_WriteSpecificFieldAccessParams(writeFieldCode, tagID, ref writeSpecificFieldAccessOperationParams, antennaInfo);

					break;


				case WRITE_FIELD_CODE.WRITE_FIELD_KILLPASSWORD:

					result = nGEAdapter.RFID_WriteSpecificFieldAccessParams(writeFieldCode, tagID, ref writeSpecificFieldAccessOperationParams, antennaInfo);

					break;


				case WRITE_FIELD_CODE.WRITE_FIELD_ACCESSPASSWORD:

					result = nGEAdapter.RFID_WriteSpecificFieldAccessParams(writeFieldCode, tagID, ref writeSpecificFieldAccessOperationParams, antennaInfo);

					break;

				default:
					return RFIDResults.RFID_API_PARAM_ERROR;

			}

			return result;

		}

		/// <summary>
		/// Static, so ports can be enumerated before any instance or connection exists. The retry
		/// count is passed through unchanged.
		/// </summary>
		internal static RFIDResults GetAvailableComPorts(ref List<string> comPorts, int baudrate)
		{
			return ReaderController.RFID_GetAvailableCOMPorts(ref comPorts, baudrate);

		}
		/// <summary>
		/// This function clears the data in the reader counters.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>

		internal override RFIDResults ClearReaderStats([In] IntPtr readerHandle)
		{
			return nGEAdapter.ClearReaderStats();
		}

		/// <param name="pReaderHandle">A pointer to hold the handle to the opened RFID reader.</param>
		/// <param name="pHostName">Host name of the RFID reader being opened.</param>
		/// <param name="port">The TCP socket port number of the RFID reader.</param>
		/// <param name="timeOut">Operation time out. If timeout is zero, default timeout 2000 milli seconds is considered. If timeout is -1, infinite wait will happen to connect the port.</param>
		/// <param name="rsvd">RESERVED. Set to NULL.</param>
		/// <param name="SecConnInfoObj">The structure that holds the secure connection credentials</param>
		/// <returns>
		/// 	RFID_API_SUCCESS: Sucess.
		/// 	RFID_COMM_CONNECTION_ESTABLISHMENT_FAILED: New. Communication connection establishment attempt failed. The return value could be due to any of the followings:
		/// 		1. Host name doesn't exist.
		/// 		2. Port number is invalid.
		/// 		3. TCP socket server isn't up or accepting connection requests.
		/// 		4. Network related errors.
		/// 	RFID_API_UNABLE_TO_CREATE_AN_INSTANCE: New
		/// 		1. The reader isn't discoverable because it is either in deep sleep or power down state.
		/// 		2. Invalid IP address or URL.
		/// </returns>
		/// <remarks>
		/// The returned handle {pReaderHandle} by this function is the first argument to rest of API functions which use reader connection info.
		/// A thread calling this function may not be the one that subsequently calls {RFID_Disconnect}.
		/// 
		/// This function uses cached knowledge of reader capabilities - that is the API module is aware of a reader's capabilities and 
		/// doesn't need to query the reader. This cached knowledge is obtained by calling {RFID_GetReaderCaps} and is stored in shared library's memory. 
		/// The cached knowledge isn't persisted in any form (like XML). As a result, in cases like when application is restarted, the API library
		/// doesn't know about a reader's capabilities.
		/// </remarks>
		/// <?appdoc IsForEntireSystem?>
		/// <?/appdoc?>
		internal override RFIDResults Connect([In] ref IntPtr pReaderHandle, [In] string pHostName, [In] uint port, [In] uint timeOut
			, [In] IntPtr rsvd, [In] ref SecureConnectionInfo SecConnInfoObj)
		{


			// Reuse check. If a controller for this endpoint is already open and connected, this
			// instance adopts it instead of opening a new connection.
			if (RFIDHandler != null && RFIDHandler.Count > 0 && RFIDHandler.ContainsKey(handlerKey.Trim().ToLower()))
			{
				RFIDHandler.TryGetValue(handlerKey.Trim().ToLower(), out ReaderController nGEAd);
				// Adopts the shared controller even when it turns out not to be connected.
				// Replacing this instance's own controller here means the open attempt below runs
				// on the shared object.
				nGEAdapter = nGEAd;
				if (nGEAdapter != null && nGEAdapter.ConnectionState == RfidConnectionState.CONNECTED)
				{
					// A connected controller that has already been started counts as this caller's
					// success. A connected one that was not started is reported as ALREADY_EXISTS.
					if (nGEAdapter.isConnectionFromRm)
					{
						return RFIDResults.RFID_API_SUCCESS;
					}

					return RFIDResults.RFID_COMM_CONNECTION_ALREADY_EXISTS;

				}
			}

			// Reached when no shared entry exists or the shared one is not connected.
			RFIDResults results = nGEAdapter.RFID_OpenConnection();

			if (results == RFIDResults.RFID_API_SUCCESS)
			{
				// TryAdd does not overwrite. If a stale entry is still under this key, the newly
				// opened controller is not stored and the old entry stays.
				RFIDHandler.TryAdd(handlerKey.Trim().ToLower(), nGEAdapter);
			}

			// Marks this connection as not made through reader management, unlike Login.
			IsConnectFromRM = false;

			return results;
		}

		/// <param name="readerHandleManagementHandle">Handle to the opened RFID reader management area.</param>
		/// <param name="loginInfo">login info of RFID reader.</param>
		/// <param name="readerType">Specify the readertype as gen2.</param>
		/// <param name="rsvd">RESERVED. Set to NULL.</param>
		/// <returns>
		/// 	RFID_API_SUCCESS: Sucess.
		/// 	RFID_COMM_NO_CONNECTION : Specified port doesn't exists or port is already open or application doesn't have right permissions or port hardware is broken
		/// </returns>
		/// <remarks>
		/// The returned handle {readerHandleManagementHandle} by this function is the first argument to rest of RM API functions which use reader connection info.
		/// </remarks>
		/// <?appdoc IsForEntireSystem?>
		/// <?/appdoc?>
		internal override RFIDResults Login([In][Out] ref IntPtr readerHandleManagementHandle, LoginInfo loginInfo, READER_TYPE readerType, [In]IntPtr rsvd)
		{
			RFIDResults results;


			// Same reuse rule as Connect, but any connected shared controller counts as success,
			// with no started check.
			if (RFIDHandler != null && RFIDHandler.Count > 0 && RFIDHandler.ContainsKey(handlerKey.Trim().ToLower()))
			{
				RFIDHandler.TryGetValue(handlerKey.Trim().ToLower(), out ReaderController nGEAd);
				nGEAdapter = nGEAd;
				if (nGEAdapter != null && nGEAdapter.ConnectionState == RfidConnectionState.CONNECTED)
				{
					return RFIDResults.RFID_API_SUCCESS;
				}
			}

			// The baud rate and COM port come from loginInfo rather than from the values given to
			// the constructor.
			results = nGEAdapter.RFID_OpenConnectionToReaderManagement((int)loginInfo.Baudrate, loginInfo.Comport);
			if (results == RFIDResults.RFID_API_SUCCESS)
			{
				RFIDHandler.TryAdd(handlerKey.Trim().ToLower(), nGEAdapter);
			}
			else
			{
				// Every open failure is reported as NO_CONNECTION, so the controller's specific
				// error code is lost.
				results = RFIDResults.RFID_COMM_NO_CONNECTION;
			}
			return results;

		}

		/// <summary>
		/// This function disconnects from reader.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <returns>
		/// 	RFID_API_SUCCESS: Sucess.
		/// 	RFID_COMM_RESPONSE_TIMEOUT: Timeout.
		/// 	RFID_COMM_RESPONSE_INVALID: Response packet for the command is invalid.
		/// 	RFID_COMM_SEND_FAILED: Send operation over communication layer failed.
		/// 	RFID_COMM_RECEIVE_FAILED: Receive operation over communication layer failed.
		/// 	RFID_COMM_SERIAL_PORT_CLOSING_FAILED: Closing a serial port failed. 
		/// 	RFID_READER_MGMT_CONNECTION_DOESNT_EXIST: When the function is called without opening a connection to reader (LLRP).
		/// 	RFID_COMM_CONNECTION_DOESNT_EXIST: The function is called without opening a connection to reader (Comm).
		/// 	RFID_READER_MGMT_CONNECTION_CLOSING_FAILED: Closing a serial port failed.
		/// 	RFID_API_PARAM_ERROR: Parameter value is wrong.
		/// 	RFID_API_RESPONSE_FOR_REQUEST_IS_AN_ERROR: The reader response is an error (LLRP).
		/// </returns>
		/// <remarks>
		/// 	{readerHandle} is the same that {RFID_Connect} returns.
		/// 	A {pReaderHandle} cannot be used after being disconnected by calling this function.
		/// </remarks>
		/// <?appdoc IsForEntireSystem?>
		/// <?/appdoc?>
		internal override RFIDResults Disconnect([In] IntPtr readerHandle)
		{
			try
			{
				// The shared entry is dropped first, so later instances open a fresh connection.
				// Other instances already holding this controller keep their reference.
				if (RFIDHandler != null && RFIDHandler.Count > 0 && RFIDHandler.ContainsKey(handlerKey.Trim().ToLower()))
				{
					RFIDHandler.TryRemove(handlerKey.Trim().ToLower(), out ReaderController nGEAd);
				}
			}
			catch
			{
			}

			// Disconnects this instance's controller even when the map lookup fails or throws,
			// because the catch above swallows the error.
			return nGEAdapter.RFID_Disconnect();
		}

		/// <summary>
		/// This function reconnects to the reader.
		/// </summary>
		/// <param name="readerHandle">Handle to the opened RFID reader management area.</param>
		/// <remarks>Not supported for NGE product</remarks>
		internal override RFIDResults Reconnect([In] IntPtr readerHandle)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// This function deallocates memory for a tag.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="lpTagData">The buffer pointer for the tag to deallocate.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <remarks>Not supported for NGE product</remarks>
		internal override RFIDResults DeallocateTag([In] IntPtr readerHandle, [In] IntPtr lpTagData)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;

		}

		/// <summary>
		/// This function deallocates memory for a RFIDResults.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="lpTagData">The buffer pointer for the tag to deallocate.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <remarks>Not supported for NGE product</remarks>
		internal override RFIDResults DeallocateRFSurvey([In] IntPtr readerHandle, [In] IntPtr lpRFSurveyData)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;


		}


		/// <summary>
		/// This function de Initializes an access sequence.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <remarks>Not supported for NGE product</remarks>
		internal override RFIDResults DeinitializeAccessSequence([In] IntPtr readerHandle)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;

		}

		/// <summary>
		/// Sets the cable lose compensation.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="cableLossInfo">The cable loss info.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <remarks>Not supported for NGE product</remarks>
		internal override RFIDResults SetCableLossCompensation([In] IntPtr readerHandleManagementHandle, [In] CableLossCompensation[] cableLossInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}
		/// <summary>
		/// This function gets the cable lose compensation.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="cableLossCompensationInfo">The cable loss info.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <remarks>Not supported for NGE product</remarks>
		internal override RFIDResults GetCableLossCompensation([In] IntPtr readerHandleManagementHandle, [In, Out] ref CableLossCompensation cableLossCompensationInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// This function deletes an operation to an access sequence.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="opCodeIndex">Specifies the index of the operation code in the target list to be deleted.</param>

		internal override RFIDResults DeleteOperationFromAccessSequence([In] IntPtr readerHandle, [In] uint opCodeIndex)
		{
			return nGEAdapter.RFID_DeleteOperationFromAccessSequence(opCodeIndex);
		}

		/// <summary>
		///This function deletes a pre filter from the target tag population.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="preFilter">Specifies the filter to be deleted. Null deletes all the filters.</param>
		internal override RFIDResults DeletePreFilter([In] IntPtr readerHandle, PreFilter preFilter)
		{
			// A null filter clears all filters. It passes antenna 0 and index 0 to the controller.
			if (preFilter == null)
			{
				return nGEAdapter.DeletePreFilter(0, 0u);
			}

			return nGEAdapter.DeletePreFilter(preFilter.AntennaID, preFilter.FilterIndex);
		}

		/// <summary>
		/// This function de registers for the specified event notification. 
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="eventInfo">The EventInfo structure.</param>
		/// <?appdoc IsForEntireSystem?>
		internal override RFIDResults DeregisterEventNotification([In] IntPtr readerHandle, EventHandle eventInfo)
		{
			return nGEAdapter.DeregisterEventNotification(eventInfo.eventType);
		}

		/// <summary>
		/// Determines whether any event exists.
		/// </summary>
		internal override bool IsAnyEventExists()
		{
			return nGEAdapter.RFID_IsAnyEventExists();
		}

		/// <summary>
		/// This function imports a profile or a configuration from a reader.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="pPrfileName">The profile name.</param>
		/// <param name="pProfilePath">The profile location to import.</param>
		/// <returns></returns>
		internal override RFIDResults ImportProfileFromReader([In] IntPtr readerHandleManagementHandle, [In] string pProfileName, [In] string pProfilePath)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// This function Gets the profile List from reader.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="profileList">The profile List.</param>
		/// <param name="activeProfileIndex">The active Profile Index.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <remarks> This function is not supported for gen 2 readers</remarks>
		internal override RFIDResults GetProfileList([In] IntPtr readerHandleManagementHandle, ref string[] profileList, ref int activeProfileIndex)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// This function Sets the Active Profile.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="profileName">The profile name.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <remarks> This function is not supported for gen 2 readers</remarks>
		internal override RFIDResults SetActiveProfile([In] IntPtr readerHandleManagementHandle, [In] string profileName)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// This function Delete the specified Profile.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="profileName">The profile name.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <remarks> This function is not supported for gen 2 readers</remarks>
		internal override RFIDResults DeleteProfile([In] IntPtr readerHandleManagementHandle, [In] string profileName)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}
		/// <summary>
		/// This function enables the GPI port.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="portNumber">The port number.</param>
		/// <param name="GpiEnable">Whether to enable or disable the port (1= enable, 0= disable)</param>

		internal override RFIDResults EnableGPIPort([In] IntPtr readerHandle, [In] uint portNumber, [In] byte gpiEnable)
		{
			return nGEAdapter.EnableGpiPort(portNumber, gpiEnable);
		}

		/// <summary>
		/// This function enables the Read points.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="antennaID">The antenna ID.</param>
		/// <param name="readpointStatus">The Read point status.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <remarks>This function is not supported on this product category</remarks>
		internal override RFIDResults EnableReadPoint([In] IntPtr readerHandleManagementHandle, [In] ushort antennaID, READPOINT_STATUS readpointStatus)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;

		}

		/// <summary>
		/// This function gets the antenna config.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="antennaID">The antenna ID.</param>
		/// <param name="antennaConfig">The config of the Antenna.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <since>1.1.0</since>
		internal override RFIDResults GetAntennaConfig([In] IntPtr readerHandle, [In] ushort antennaID, [In] ref Antennas.Config antennaConfig)
		{
			// The values stay 0 and antennaConfig stays unchanged unless the reader call succeeds.
			UInt16 receiveSensitivityIndex = 0, transmitPowerIndex = 0, transmitFrequencyIndex = 0;
			RFIDResults results = nGEAdapter.RFID_GetAntennaConfig(antennaID, ref receiveSensitivityIndex,
				ref transmitPowerIndex, ref transmitFrequencyIndex);


			if (results == RFIDResults.RFID_API_SUCCESS)
			{
				antennaConfig.ReceiveSensitivityIndex = receiveSensitivityIndex;
				antennaConfig.TransmitPowerIndex = transmitPowerIndex;
				antennaConfig.TransmitFrequencyIndex = transmitFrequencyIndex;
			}

			return results;
		}



		/// <summary>
		/// This function gets the tag ciphersuite end support on an antenna.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="antennaID">Antenna ID for the antenna</param>
		/// <param name="pAntennaMode">Gets the cipher suite for the antenna.</param>
		/// <?appdoc IsForEntireSystem?>
		internal override RFIDResults GetAntennaMode([In] IntPtr readerHandleManagementHandle, [In, Out] ref ANTENNA_MODE pAntennaMode)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;

		}

		/// <summary>
		/// This function turns off the power optimization & charging when the reader is idle. 
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="TimeOut">Timeout value in minutes       [60000 = 1 minute]. Parameter value 0 = off.</param>
		/// <?appdoc IsForEntireSystem?>
		internal override RFIDResults TurnOffRadioWhenIdle([In] IntPtr readerHandleManagementHandle, [In] int Timeout)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;

		}

		/// <summary>
		/// This function gets the current Radio idle timeout.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="TimeOut">Timeout in 10minutes.</param>
		/// <?appdoc IsForEntireSystem?>
		internal override RFIDResults GetRadioIdleTimeout([In] IntPtr readerHandleManagementHandle, [In, Out] ref int Timeout)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;

		}

		/// <summary>
		/// This function installs an application package.
		/// </summary>
		/// <param name="readerManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="pathToPackage">The path to the app package.</param>
		/// <returns>RFID_API_SUCCESS. RFID_READER_UPDATION_FAILED. On failure. If Software auto update is in progress.
		/// Result code : RFID_READER_MGMT_UPDATE_IN_PROGRESS</returns>
		internal override RFIDResults InstallUserApp([In] IntPtr readerManagementHandle, [In] string pathToPackage)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;

		}

		/// <summary>
		/// This function uninstalls an application package.
		/// </summary>
		/// <param name="readerManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="appName">The App name.</param>
		/// <returns> RFID_API_SUCCESS. RFID_READER_UPDATION_FAILED. On failure. If Software auto update is in progress
		/// Result code : RFID_READER_MGMT_UPDATE_IN_PROGRESS</returns>
		internal override RFIDResults UninstallUserApp([In] IntPtr readerManagementHandle, [In] string appName)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;

		}

		/// <summary>
		/// This function starts running an application package.
		/// </summary>
		/// <param name="readerManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="appName">The App name.</param>
		/// <returns>RFID_API_SUCCESS. RFID_READER_UPDATION_FAILED. On failure. If Software auto update is in progress.
		/// Result code : RFID_READER_MGMT_UPDATE_IN_PROGRESS</returns>
		internal override RFIDResults StartUserApp([In] IntPtr readerManagementHandle, [In] string appName)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;

		}

		/// <summary>
		/// This function stops running an application package.
		/// </summary>
		/// <param name="readerManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="appName">The App name.</param>
		/// <returns>RFID_API_SUCCESS. RFID_READER_UPDATION_FAILED. On failure. If Software auto update is in progress
		/// Result code : RFID_READER_MGMT_UPDATE_IN_PROGRESS</returns>
		internal override RFIDResults StopUserApp([In] IntPtr readerManagementHandle, [In] string appName)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;

		}

		/// <summary>
		/// This function sets an application package to start automatically.
		/// </summary>
		/// <param name="readerManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="appName">The App name.</param>
		/// <param name="autoStart">Whether application should be auto start or not. true if auto start , else false</param>
		/// <returns> RFID_API_SUCCESS. RFID_READER_UPDATION_FAILED. On failure. If Software auto update is in progress
		/// Result code : RFID_READER_MGMT_UPDATE_IN_PROGRESS</returns>

		internal override RFIDResults SetAutoStartUserApp([In] IntPtr readerManagementHandle, [In] string appName, [In] bool autoStart)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;

		}

		/// <summary>
		/// This function determines whether  an application is running or not.
		/// </summary>
		/// <param name="readerManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="appName">The App name.</param>
		/// <param name="runStatus">Whether application is running or not. true if running , else false</param>
		/// <returns>RFID_API_SUCCESS. RFID_API_UNCLASSIFIED. On failure</returns>
		internal override RFIDResults GetUserAppRunStatus([In] IntPtr readerManagementHandle, [In] string appName, [In] ref bool runStatus)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// This function gets the list of installed application packages.
		/// </summary>
		/// <param name="readerManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="AppInfoList">Get the list of app packages (UserAppInfo). Memmory has to be allocated by the caller. Number of entries can be known by calling 
		/// RFID_GetNumInstalledApps. </param>
		/// <returns>RFID_API_SUCCESS.</returns>
		internal override RFIDResults ListUserApps([In] IntPtr readerManagementHandle, [In, Out] UserAppInfo[] AppInfoList)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;

		}

		/// <summary>
		/// This function gets the Number of installed application packages.
		/// </summary>
		/// <param name="readerManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="pNumApps">The number of app packages installed on the reader</param>
		/// <returns>RFID_API_SUCCESS.</returns>
		internal override RFIDResults GetNumInstalledApps([In] IntPtr readerManagementHandle, [In, Out] ref uint pNumApps)
		{

			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}
		/// <summary>
		/// This function gets the RFID API DLL version number.
		/// </summary>
		/// <param name="versionInfo">Receives the DLL version information.</param>
		/// <returns>
		/// 	RFID_API_SUCCESS: Sucess.
		/// 	RFID_API_UNKNOWN_ERROR: The version could not be read.
		/// </returns>
		/// <?appdoc IsForEntireSystem?>
		/// <?/appdoc?>
		internal override RFIDResults GetDllVersionInfo([In, Out] ref DllVersionInfo versionInfo)
		{
			string DLLVersion = "";
			DLLVersion = nGEAdapter.RFID_GetDllVersionInfo();

			// An empty version string is treated as a failure, and versionInfo is then left as it
			// was.
			if (DLLVersion != "")
			{
				versionInfo.dllVersion = DLLVersion;
				return RFIDResults.RFID_API_SUCCESS;
			}
			return RFIDResults.RFID_API_UNKNOWN_ERROR;

		}

		/// <summary>
		/// This function gets the description of RESULT.
		/// </summary>
		/// <param name="errorCode">Result code for which description is being sought. Refer RESULT enum</param>
		/// <param name="lpErrorDesc">Result code description</param>
		/// <returns>
		/// 	RFID_API_SUCCESS: Sucess. For both valid and invalid result code, RFID_API_SUCCESS is returned
		/// </returns>
		/// <?appdoc IsForEntireSystem?>
		/// <?/appdoc?>
		internal override RFIDResults GetErrorDescription([In] RFIDResults errorCode, [In, Out] ref ErrorDescription lpErrorDesc)
		{
			// Always reports success, even for unknown codes, matching the documented contract.
			lpErrorDesc.statusDesc = nGEAdapter.RFID_GetErrorDescription(errorCode);
			return RFIDResults.RFID_API_SUCCESS;
		}


		/// <summary>
		/// This function gets the event data.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="eventType">The event type. <see cref="T:RFID_EVENT_TYPE"/></param>
		/// <param name="eventData">The pointer to the data associated with the event. See RFID_EVENT_TYPE for the array type</param> 
		/// <remarks> This function is not supported for gen 2 readers</remarks>
		internal override RFIDResults GetEventData([In]  IntPtr readerHandle, [In] RFID_EVENT_TYPE eventType, object eventData)
		{

			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// This function gets the GPI port state.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="portNumber">The port number.</param>
		/// <param name="pGPIState">The pointer to the gpi port state (0 for disabled, 1 for enabled).</param>
		/// <param name="pState">The pointer to GPI port state.</param>

		internal override RFIDResults GetGPIState([In] IntPtr readerHandle, [In] uint portNumber, [In, Out] ref byte pGPIState, [In, Out] ref GPI_PORT_STATE pState)
		{
			return nGEAdapter.GetGpiPortState(portNumber, ref pGPIState, ref pState);
		}

		/// <summary>
		/// This function gets the GPO(General Purpose Output) port status.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="portNumber">1, 2(if available).</param>
		/// <param name="GPOState">TRUE = GPO is on , FALSE = GPO is off</param>
		internal override RFIDResults GetGPOState([In] IntPtr readerHandle, [In] uint portNumber, [In, Out] ref byte GPOState)
		{
			return nGEAdapter.GetGpoPortState(portNumber, ref GPOState);
		}

		/// <summary>
		/// This function gets the results of the last synchronous tag access.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="pSuccessCount">The pointer to success count.</param>
		/// <param name="pFailureCount">The pointer to failure count.</param>

		internal override RFIDResults GetLastAccessResult([In] IntPtr readerHandle, [In, Out] ref uint pSuccessCount, [In, Out] ref uint pFailureCount)
		{
			return nGEAdapter.RFID_GetLastAccessResult(ref  pSuccessCount, ref pFailureCount);
		}
		/// <summary>
		/// This function retrieves the most recent LLRP error. Not Supported
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="lpErrorInfo">The buffer to get the LLRP error info.</param>
		/// <remarks>Not supported for NGE product</remarks>
		internal override RFIDResults GetLastErrorInfo([In] IntPtr readerHandle, [In, Out] ref ErrorInfo lpErrorInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// This function gets the physical attachment antenna state on the reader. ON/OFF.
		/// </summary>
		/// <param name="m_hReaderHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="antennaID">Antenna ID for which the status needs to be Gotten </param>
		/// <param name="pbEnable">Gets the state of the Antenna(On/Off)</param>
		/// <param name="pAntennaGain">Gets the Gain of the Antenna</param>

		internal override RFIDResults GetPhysicalAntennaProperties([In] IntPtr readerHandle, [In] ushort antennaID, [In, Out] ref bool pbEnable, [In, Out] ref UInt32 pAntennaGain)
		{
			// Antenna gain is neither queried nor written here. pAntennaGain keeps whatever value
			// the caller passed in.
			return nGEAdapter.RFID_GetPhysicalAntennaProperties(antennaID, ref pbEnable);

		}

		/// <summary>
		/// This function Gets the current state (ON/OFF)
		///  of the Radio power on the reader.
		/// </summary>
		/// <param name="m_hReaderHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="powerState">Gets the state of the Radio power(ON / OFF)</param>
		internal override RFIDResults GetRadioPowerState([In] IntPtr m_hReaderHandle, ref RADIO_POWER_STATE powerState)
		{
			// Reports ON without asking the device, so this value does not reflect the real radio
			// state.
			powerState = RADIO_POWER_STATE.ON;



			return RFIDResults.RFID_API_SUCCESS;
		}
		/// <summary>
		/// This function gets the remaining life and the number of charge cyles
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="SledBatteryStatus">Sled battery status structure</param>
		/// <remarks>This function is not supported for gen2 reader</remarks>
		internal override RFIDResults GetSledBatteryStatus([In] IntPtr m_hReaderHandle, ref SledBatteryInfo SledBatteryStatus)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}
		/// <summary>
		/// This function gets the capabilities and <see cref="T:ReaderDevice" />.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="readerCaps">Set of parameters and criteria that are required or supported by the RFID reader.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <since>1.1.0</since>
		internal override RFIDResults GetReaderCaps([In] IntPtr readerHandle, ReaderCapabilities readerCaps)
		{
			return nGEAdapter.GetReaderCaps(readerCaps);
		}

		/// <summary>
		/// This function gets the reader statistics for the requested antenna and the reader.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="antennaID">The value of reader Antenna associated with reader stats. A value of zero indicates the combined counters for whole reader.</param>
		/// <param name="readerStats">The reader statistics</param>
		internal override RFIDResults GetReaderStats([In] IntPtr readerHandle, [In] ushort antennaID, ref ReaderStatistics readerStats)
		{
			return nGEAdapter.GetReaderStats(antennaID, ref readerStats);
		}

		/// <summary>
		/// This function gets the Read point status.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="antennaID">The antenna ID for which read point status to get.</param>
		/// <param name="readpointStatus">The Read point status.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <remarks>This function is not supported on this product category</remarks>
		internal override RFIDResults GetReadPointStatus([In] IntPtr readerHandleManagementHandle, [In] ushort antennaID, ref READPOINT_STATUS readpointStatus)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;

		}

		/// <summary>
		/// This function gets the tags that are read requested by the RFID_PerformInventory()/Async() function calls
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="numberOfTags">The array size and on return number of tags read</param>
		/// <?appdoc IsForEntireSystem?> 
		internal override TagData[] GetReadTags([In] IntPtr readerHandle, int numberOfTags, bool isUTCClockSupported)
		{
			return nGEAdapter.RFID_GetReadTags(numberOfTags, isUTCClockSupported);
		}

		internal override RFSurveyData[] GetRFSurveyData([In] IntPtr readerHandle, int dataCount, bool isUTCClockSupported)
		{

			// Surveys are unsupported, so callers always get null and must handle it.
			return null;

		}

		internal override RFSurveyData GetRFSurvey([In] IntPtr readerHandle, bool isUTCClockSupported)
		{
			return null;

		}
		/// <summary>
		/// This function purges the tag queue. If tags have been returned using RFID_GetReadTags() or RFID_PerformInventory() then they are not purged.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="rsvd">Reserved.</param>
		/// <remarks>
		/// 	The tags that are held in the memory of reader API dll after being read from the reader are cleared.
		/// </remarks>
		internal override RFIDResults PurgeTags([In] IntPtr readerHandle, IntPtr rsvd)
		{
			return nGEAdapter.PurgeQueue();

		}
		/// <summary>
		/// This function gets the  RF mode information.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="antennaID">Antenna ID for the antenna</param>
		/// <param name="pRFMode">Gets the RF mode for the antenna.</param>
		/// <?appdoc IsForEntireSystem?> 
		/// <since>1.1.0</since>
		internal override RFIDResults GetRFMode([In] IntPtr readerHandle, [In] ushort antennaID, [In, Out] ref RFMode pRFMode)
		{
			return nGEAdapter.RFID_GetRFMode(antennaID, ref pRFMode);
		}
		/// <summary>
		/// This function gets the singulation control parameters.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="antennaID">Antenna ID for the antenna</param>
		/// <param name="pSingulationControl">Gets the singulation control parameter.</param>
		/// <?appdoc IsForEntireSystem?>
		internal override RFIDResults GetSingulationControl([In] IntPtr readerHandle, [In] ushort antennaID, [In, Out] ref SingulationControl pSingulationControl)
		{
			return nGEAdapter.GetSingulationControl(antennaID, ref pSingulationControl);
		}


		/// <summary>
		/// This function gets the system information.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="systemInfo">System information.</param>
		/// <?appdoc IsForEntireSystem?>
		internal override RFIDResults GetSystemInfo([In] IntPtr readerHandleManagementHandle, ref SystemInfo systemInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// This function gets the health status of the specific service.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="serviceID">The service for which the health status to be queried.</param>
		/// <param name="healthStatus">The health status.</param>
		/// <param name="rsvd">Reserved.</param>
		/// <?appdoc IsForEntireSystem?> 
		internal override RFIDResults GetHealthStatus([In] IntPtr readerHandleManagementHandle, [In] SERVICE_ID serviceID, [In, Out] ref HEALTH_STATUS healthStatus, [In] IntPtr rsvd)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// This function gets the software update status from the reader.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="updateStatus">Update status information.</param>
		internal override RFIDResults GetUpdateStatus([In] IntPtr readerHandleManagementHandle, ref UpdateStatus updateStatus)
		{
			return nGEAdapter.GetUpdateStatus(updateStatus);
		}

		/// <summary>
		/// This function gets the reader time for the reader.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="dateTime">Current time of the reader.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <remarks>Not supported for NGE product</remarks>
		internal override RFIDResults GetLocalTime([In] IntPtr readerHandleManagementHandle, [In, Out] ref DateTime dateTime)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}
		/// <summary>
		/// This function sets the local time and date.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="dateTime">Date & time to set.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <remarks>Not supported for NGE product</remarks>
		internal override RFIDResults SetLocalTime([In] IntPtr readerHandleManagementHandle, [In] ref DateTime dateTime)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}
		/// <summary>
		/// This function gets the list of the Time zone.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="tmeZoneList">Retrieves the list of supported time zones.</param>
		/// <param name="activeTimeZoneIndex">Retrieves the current time zone.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <remarks>Not supported for NGE product</remarks>
		internal override RFIDResults GetTimeZoneList([In] IntPtr readerHandleManagementHandle, ref string[] timeZoneList, ref int activeTimeZoneIndex)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// This function sets the Time zone.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="timeZoneIndex">The time Zone index to set.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <remarks>Not supported for NGE product</remarks>
		internal override RFIDResults SetTimeZone([In] IntPtr readerHandleManagementHandle, [In] ushort timeZoneIndex)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}
		/// <summary>
		/// This function gets the USB operational mode.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="pUSBOperationInfo">the buffer to get the USB operational mode info.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <remarks>Not supported for NGE product</remarks>
		internal override RFIDResults GetUSBOperationMode([In] IntPtr readerHandleManagementHandle, [In, Out] ref USBOperationMode pUSBOperationInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// This function gets the power negotiation state.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="pPowerNegInfo">the buffer to get the power negotiation state.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <remarks>Not supported for NGE product</remarks>
		internal override RFIDResults GetPowerNegotiationState([In] IntPtr readerHandleManagementHandle, [In, Out] ref bool pPowerNegInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// This function gets the power negotiation status.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="pPowerNegotiationInfo">the buffer to get the power negotiation status.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <remarks>Not supported for NGE product</remarks>
		internal override RFIDResults GetPowerNegotiationStatus([In] IntPtr readerHandleManagementHandle, [In, Out] ref POWER_NEGOTIATION_STATUS pPowerNegotiationInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// This function sets the power negotiation state.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="pPowerNegInfo">the power negotiation state to set.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <remarks>Not supported for NGE product</remarks>
		internal override RFIDResults SetPowerNegotiationState([In] IntPtr readerHandleManagementHandle, [In] bool pPowerNegInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// This function sets the USB operational mode.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="pUSBOperationInfo">the buffer to get the USB operational mode info.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <remarks>Not supported for NGE product</remarks>
		internal override RFIDResults SetUSBOperationMode([In] IntPtr readerHandleManagementHandle, [In, Out] ref USBOperationMode pUSBOperationInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}
		/// <summary>
		/// This function gets the digital debounce time-GPI.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="pDebounceTime">Pointer to DebounceTime object</param>
		/// <param name="rsvd">reserved</param>
		internal override RFIDResults GetGPIDebounceTime([In] IntPtr readerHandleManagementHandle, [In, Out] ref UInt32 pDebounceTime, [In] IntPtr rsvd)
		{
			// Returns the debounce time the controller has cached, with no query to the device.
			return nGEAdapter.GetGpiDebounceTime(ref pDebounceTime);
		}

		/// <summary>
		/// This function sets the digital debounce time-GPI.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="debounceTime">Digital Debounce time object</param>
		/// <param name="rsvd">reserved</param>
		internal override RFIDResults SetGPIDebounceTime([In] IntPtr readerHandleManagementHandle, [In] UInt32 debounceTime, [In] IntPtr rsvd)
		{

			return nGEAdapter.SetGpiDebounceTime(debounceTime);
		}

		/// <summary>
		/// This function sets the user LED.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="ledInfo">the LED information.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <remarks>Not supported for NGE product</remarks>
		internal override RFIDResults SetUserLED([In] IntPtr readerHandleManagementHandle, [In] ref LedInfo ledInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;

		}

		/// <summary>
		/// This function gets the device information.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="readerInfo">the reader info.</param>
		/// <?appdoc IsForEntireSystem?>
		internal override RFIDResults GetReaderInfo([In] IntPtr readerHandleManagementHandle, [In, Out] ref ReaderInfo readerInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}
		/// <summary>
		/// This function sets the device information.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="readerInfo">the reader info.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <remarks>Not supported for NGE product</remarks>
		internal override RFIDResults SetReaderInfo([In] IntPtr readerHandleManagementHandle, [In] ref ReaderInfo readerInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;

		}
		/// <summary>
		/// This function changes the password.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="changePassword">The password to set.</param>
		/// <returns>RFID_API_SUCCESS. RFID_READER_UPDATION_FAILED. On failure.</returns>
		/// <remarks>Not supported for NGE product</remarks>
		internal override RFIDResults ChangePassword([In] IntPtr readerHandleManagementHandle, [In] ref UserInfo changePassword)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;

		}

		/// <summary>
		/// This function gets the LLRP connection configuration.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="LLRPConnectionConfig">the llrp configurations</param>
		/// <remarks>Not supported for NGE product</remarks>
		internal override RFIDResults GetLLRPConnectionConfig([In] IntPtr readerHandleManagementHandle, [In, Out] ref LLRPConnectionConfig LLRPConnectionConfig)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// This function  ets the llrp configuration.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="LLRPConnectionConfig">The network connection settings like port, timeout, host mode are sent to/configured on the reader.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <remarks>Not supported for NGE product</remarks>
		internal override RFIDResults SetLLRPConnectionConfig([In] IntPtr readerHandleManagementHandle, [In] ref LLRPConnectionConfig LLRPConnectionConfig)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// This function initiates the llrp connection from reader.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="rsvd">RESERVED. Set to NULL.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <remarks>Not supported for NGE product</remarks>
		internal override RFIDResults InitiateLLRPConnectionFromReader([In] IntPtr readerHandleManagementHandle, [In] IntPtr rsvd)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;

		}
		/// <summary>
		/// This function disconnects llrp connection from reader.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <?appdoc IsForEntireSystem?>
		internal override RFIDResults DisconnectLLRPConnectionFromReader([In] IntPtr readerHandleManagementHandle)
		{
			return nGEAdapter.RFID_Disconnect();
		}

		/// <summary>
		/// This function Initializes an access sequence.
		/// </summary>
		/// <param name="readerHandle">The reader handle.</param>
		internal override RFIDResults InitializeAccessSequence([In] IntPtr readerHandle)
		{
			// Nothing to prepare here. Operations are collected by the controller as they are
			// added.
			return RFIDResults.RFID_API_SUCCESS;
		}
		/// <summary>
		/// This function logs out from the reader management.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <remarks>Not supported for NGE product</remarks>
		internal override RFIDResults Logout([In] IntPtr readerHandleManagementHandle)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}
		/// <summary>
		/// This function performs inventory.
		/// </summary>
		/// <param name="readerHandle">The reader handle.</param>
		/// <param name="postFilter">Specifies the post filter information.</param>
		/// <param name="antennaInfo">The antenna info to use.</param>
		/// <param name="triggerInfo">Specifies the trigger info.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <since>1.1.0</since>
		internal override RFIDResults PerformInventory([In] IntPtr readerHandle, [In] PostFilter postFilter, [In] AntennaInfo antennaInfo, [In] TriggerInfo triggerInfo, [In] IntPtr rsvd)
		{
			// Session number 0 is always passed, so no session override reaches the controller.
			ushort brandId = 0;
			return nGEAdapter.PerformInventory(postFilter, triggerInfo, antennaInfo, brandId);
		}

		/// <summary>
		/// This function performs a RF Survey.
		/// </summary>
		/// <param name="readerHandle">Reader device information.</param>
		/// <param name="antennaID">The antenna ID.</param>
		/// <param name="lpRfSurveyStopTriggerInfo">specifies the R-survey stop trigger information</param>
		/// <param name="startFrequency">Specifies the starting frequency for the R-survey.</param>
		/// <param name="endFrequency">Specifies the ending frequency for the R-survey.</param>
		/// <?appdoc IsForEntireSystem?>
		internal override RFIDResults PerformRFSurvey([In] IntPtr readerHandle, [In] ushort antennaID, [In] TriggerInfo lpRfSurveyStopTriggerInfo, [In] uint startFrequency, [In] uint endFrequency, [In] IntPtr rsvd)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// This function starts tag locationing for a particular tagID.
		/// </summary>
		/// <param name="readerHandle">The reader handle.</param>
		/// <param name="tagID">The tag ID to start locationing.</param>
		/// <param name="antennaInfo">The antenna info to use.</param>
		/// <remarks>Not supported for NGE product</remarks>
		internal override RFIDResults PerformTagLocationing([In] IntPtr readerHandle, string tagID, [In] AntennaInfo antennaInfo)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;

		}

		/// <summary>
		/// Performs the NXPs easscan.
		/// </summary>
		/// <param name="readerHandle">The reader handle.</param>
		/// <param name="antennaInfo">The antenna info to use.</param>
		/// <param name="triggerInfo">The trigger info to use.</param>
		/// <remarks>Not supported for NGE product</remarks>
		internal override RFIDResults PerformNXPEASScan([In] IntPtr readerHandle, [In] AntennaInfo antennaInfo, [In] TriggerInfo triggerInfo, [In] IntPtr rsvd)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// This function stops tag locationing.
		/// </summary>
		/// <param name="readerHandle">The reader handle.</param>
		/// <remarks>Not supported for NGE product</remarks>
		internal override RFIDResults StopTagLocationing([In] IntPtr readerHandle)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}
		/// <summary>
		/// This function stop performing NXPs easscan.
		/// </summary>
		/// <param name="readerHandle">The reader handle.</param>
		/// <remarks>Not supported for NGE product</remarks>
		internal override RFIDResults StopNXPEASScan([In] IntPtr readerHandle)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}
		/// <summary>
		/// This function registers for the specified event notification.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		internal override RFIDResults RegisterEventNotification([In] IntPtr readerHandle, EventHandle eventInfo)
		{
			return nGEAdapter.RegisterEventNotification(eventInfo.eventType);
		}
		/// <summary>
		/// This function sets the event notification parameters.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="eventType">The event type see <see cref="T:RFID_EVENT_TYPE"/></param>
		/// <param name="debugMask">Hex value for selecting event types </param>
		/// <param name="offSet">Time offset for limiting events</param>
		internal override RFIDResults SetEventNotificationParams([In] IntPtr readerHandle, RFID_EVENT_TYPE eventType, string debugMask, ushort offSet)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// This function resets the llrp configuration to factory defaults.
		/// </summary>
		/// <?appdoc IsForEntireSystem?>
		internal override RFIDResults ResetConfigToFactoryDefaults([In] IntPtr readerHandle)
		{
			return nGEAdapter.ResetConfigToFactoryDefaults();
		}

		/// <summary>
		/// This function saves the LLRP configuration.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="rsvd">RESERVED. Set to NULL.</param>
		/// <?appdoc IsForEntireSystem?>
		internal override RFIDResults SaveLlrpConfig([In] IntPtr readerHandle, [In] IntPtr rsvd)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="pSaveStatus">RESERVED. Set to NULL.</param>
		/// <?appdoc IsForEntireSystem?>
		internal override RFIDResults GetSaveLlrpConfigStatus([In] IntPtr readerHandle, [In, Out] ref byte pSaveStatus)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// This function restarts the reader.
		/// </summary>
		internal override RFIDResults Restart([In] IntPtr readerHandleManagementHandle)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// This function gets the Tag Storage Settings field values.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="tagStorageSettings"> Get the Tag storage attributes</param>
		internal override RFIDResults GetTagStorageSettings([In] IntPtr readerHandle, ref TagStorageSettings tagStorageSettings)
		{
			return nGEAdapter.GetTagStorageSettings(ref tagStorageSettings);
		}

		/// <summary>
		/// This function sets the Tag Storage Settings field values.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="tagStorageSettings"> Get the Tag storage attributes</param>
		internal override RFIDResults SetTagStorageSettings([In] IntPtr readerHandle, TagStorageSettings tagStorageSettings)
		{
			return nGEAdapter.SetTagStorageSettings(tagStorageSettings);
		}

		/// <summary>
		/// This function sets the antenna config.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="antennaID">The antenna ID.</param>
		/// <param name="antennaConfig">The config of the Antenna.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <since>1.1.0</since>
		internal override RFIDResults SetAntennaConfig([In] IntPtr readerHandle, [In] ushort antennaID, [In] Antennas.Config antennaConfig)
		{
			return nGEAdapter.RFID_SetAntennaConfig(antennaID, antennaConfig.ReceiveSensitivityIndex,
				antennaConfig.TransmitPowerIndex, antennaConfig.TransmitFrequencyIndex);
		}

		/// <summary>
		/// This function sets the antenna RF config.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="antennaID">The antenna ID.</param>
		/// <param name="antennaRfConfig">The config of the Antenna.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <since>2.0.0.0</since>
		internal override RFIDResults SetAntennaRfConfig([In] IntPtr readerHandle, [In] ushort antennaID, [In] AntennaRfConfig antennaRfConfig)
		{
			//Fields 
			global::AntennaRfConfigNative antennaRFConfigNGE;
			// Copies every field of the public config one-to-one into the reader's AntennaConfig
			// type. A field added to either type must be mapped both here and in
			// GetAntennaRfConfig.
			antennaRFConfigNGE = new global::AntennaRfConfigNative();

			antennaRFConfigNGE.antennaStopTrigger.stopTriggerType = antennaRfConfig.AntennaStopTriggerConfig.StopTriggerType;
			antennaRFConfigNGE.antennaStopTrigger.stopTriggerValue = antennaRfConfig.AntennaStopTriggerConfig.AntennaStopConditionValue;
			antennaRFConfigNGE.receivePort = antennaRfConfig.ReceivePort;
			antennaRFConfigNGE.receiveSensitivityIndex = antennaRfConfig.ReceiveSensitivityIndex;
			antennaRFConfigNGE.rfModeTableIndex = antennaRfConfig.RfModeTableIndex;
			antennaRFConfigNGE.tari = antennaRfConfig.Tari;
			antennaRFConfigNGE.transmitFrequencyIndex = antennaRfConfig.TransmitFrequencyIndex;
			antennaRFConfigNGE.transmitPort = antennaRfConfig.TransmitPort;
			antennaRFConfigNGE.transmitPowerIndex = antennaRfConfig.TransmitPowerIndex;
			return nGEAdapter.RFID_SetAntennaRfConfig(antennaID, antennaRFConfigNGE);
		}

		/// <summary>
		/// This function gets the antenna RF config.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="antennaID">The antenna ID.</param>
		/// <param name="antennaRfConfig">The config of the Antenna.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <since>2.0.0.0</since>
		internal override RFIDResults GetAntennaRfConfig([In] IntPtr readerHandle, [In] ushort antennaID, [Out] AntennaRfConfig antennaRfConfig)
		{
			//Fields 
			global::AntennaRfConfigNative antennaRFConfigNGE;
			antennaRFConfigNGE = new global::AntennaRfConfigNative();

			// The caller's object is filled only on success. On failure it keeps its previous
			// values.
			RFIDResults result = nGEAdapter.RFID_GetAntennaRfConfig(antennaID, ref antennaRFConfigNGE);

			if (result == RFIDResults.RFID_API_SUCCESS)
			{

				antennaRfConfig.AntennaStopTriggerConfig.StopTriggerType = antennaRFConfigNGE.antennaStopTrigger.stopTriggerType;
				antennaRfConfig.AntennaStopTriggerConfig.AntennaStopConditionValue = antennaRFConfigNGE.antennaStopTrigger.stopTriggerValue;
				antennaRfConfig.ReceivePort = antennaRFConfigNGE.receivePort;
				antennaRfConfig.ReceiveSensitivityIndex = antennaRFConfigNGE.receiveSensitivityIndex;
				antennaRfConfig.RfModeTableIndex = antennaRFConfigNGE.rfModeTableIndex;
				antennaRfConfig.Tari = antennaRFConfigNGE.tari;
				antennaRfConfig.TransmitFrequencyIndex = antennaRFConfigNGE.transmitFrequencyIndex;
				antennaRfConfig.TransmitPort = antennaRFConfigNGE.transmitPort;
				antennaRfConfig.TransmitPowerIndex = antennaRFConfigNGE.transmitPowerIndex;

			}

			return result;

		}
		public override List<string> GetChannelsStatus()
		{
			return nGEAdapter.GetChannelsStatus();
		}

		/// <summary>
		/// This function sets the antenna ciphersuite type. 
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="antennaMode">New tag ciphersuite for the antenna.</param>
		/// <?appdoc IsForEntireSystem?>
		internal override RFIDResults SetAntennaMode([In] IntPtr readerHandleManagementHandle, [In] ANTENNA_MODE antennaMode)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// This function sets the GPO (General Purpose Output) port state.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="portNumber">1, 2(if available).</param>
		/// <param name="GPOState">TRUE = GPO is on , FALSE = GPO is off</param>
		internal override RFIDResults SetGPOState([In] IntPtr readerHandle, [In] uint portNumber, [In] byte gpoState)
		{
			return nGEAdapter.SetGpoPortState((int)portNumber, gpoState);
		}


		/// <summary>
		/// This function sets the reader's duty cycle index value.
		/// </summary>
		/// <param name="m_hReaderHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="dutyCycleIndex">duty cycle index value.<seealso cref="DutyCycleInfo"> </param>

		internal override RFIDResults SetDutyCycle([In] IntPtr m_hReaderHandle, ushort dutyCycleIndex)
		{
			return nGEAdapter.SetDutyCycle(dutyCycleIndex);
		}

		/// <summary>
		/// This function gets the reader's duty cycle index value.
		/// </summary>
		/// <param name="m_hReaderHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="dutyCycleIndex">duty cycle index value.<seealso cref="DutyCycleInfo"> </param>
		internal override RFIDResults GetDutyCycle([In] IntPtr m_hReaderHandle, ref ushort dutyCycleIndex)
		{
			return nGEAdapter.GetDutyCycle(out dutyCycleIndex);
		}

		/// <summary>
		/// This function sets the Radio power on the reader. ON/OFF.
		/// </summary>
		/// <param name="m_hReaderHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="powerState">Gets the state of the Radio power(ON / OFF)</param>
		internal override RFIDResults SetRadioPowerState([In] IntPtr m_hReaderHandle, RADIO_POWER_STATE powerState)
		{

			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}


		/// <summary>
		/// This function sets the RF mode information.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="antennaID">Antenna ID for the antenna</param>
		/// <param name="pRFMode">New RF mode for the antenna.</param>
		/// <?appdoc IsForEntireSystem?>
		/// <since>1.1.0</since>
		internal override RFIDResults SetRFMode([In] IntPtr readerHandle, [In] ushort antennaID, [In] RFMode pRFMode)
		{
			return nGEAdapter.RFID_SetRFMode(antennaID, pRFMode.TableIndex, pRFMode.Tari);
		}

		/// <summary>
		/// This function sets the singulation control parameters.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="antennaID">Antenna ID for the antenna</param>
		/// <param name="pSingulationControl">New singulation control parameter for the antenna.</param>
		/// <?appdoc IsForEntireSystem?>
		internal override RFIDResults SetSingulationControl([In] IntPtr readerHandle, [In] ushort antennaID, [In] SingulationControl pSingulationControl)
		{
			return nGEAdapter.SetSingulationControl(antennaID, pSingulationControl);
		}

		/// <summary>
		/// This function sets the trace leve on reader.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="traceLevel">New trace level.</param>
		internal override RFIDResults SetTraceLevel([In] IntPtr readerHandle, [In] uint traceLevel)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// This function aborts all tag accesses.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <remarks>This is a blocking call</remarks>
		internal override RFIDResults StopAccessSequence([In] IntPtr readerHandle)
		{
			// Aborting access uses the same stop call as StopInventory.
			return nGEAdapter.RFID_StopInventory();
		}

		/// <summary>
		/// This function stops the inventory round.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <remarks>This is a blocking call</remarks>
		internal override RFIDResults StopInventory([In] IntPtr readerHandle)
		{
			return nGEAdapter.RFID_StopInventory();
		}

		/// <summary>
		/// This function stops the RF Survey.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		internal override RFIDResults StopRFSurvey([In] IntPtr readerHandle)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;

		}

		internal override RFIDResults AddZone([In] IntPtr readerHandle, [In] UInt16 zoneId, [In] ZoneConfig zoneConfig)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}
		internal override RFIDResults DeleteZone([In] IntPtr readerHandle, [In] UInt16 zoneId)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}
		internal override RFIDResults PerformZoneInventory([In] IntPtr readerHandle, [In] PostFilter postFilter, [In] AntennaInfo antennaInfo, [In] TriggerInfo triggerInfo, [In] ZoneSequence zoneSequence, [In] IntPtr rsvd)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// This function performs the radio firmware update in the given path.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="pFileName">FileName with path to update.</param>
		internal override RFIDResults UpdateRadioFirmware([In] IntPtr readerHandleManagementHandle, [In] string pFileName)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// This function performs the radio configuration update in the given path.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="pFileName">FileName with path to update.</param>
		internal override RFIDResults UpdateRadioConfig([In] IntPtr readerHandleManagementHandle, [In] string pFileName)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}
		/// <summary>
		/// This function performs the software update.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="softwareUpdateInfo">The update information; its host name is a .dat file or a directory holding one.</param>
		internal override RFIDResults UpdateSoftware([In] IntPtr readerHandleManagementHandle, [In] SoftwareUpdateInfo softwareUpdateInfo)
		{

			// A missing path yields NO_UPDATION_IN_PROGRESS rather than a path error, so the two
			// cases can be told apart.
			if (string.IsNullOrEmpty(softwareUpdateInfo.HostName))
				return RFIDResults.RFID_RM_NO_UPDATION_IN_PROGRESS;

			string fileName = "";
			try
			{
				// Any path containing ".dat", in any case, is treated as a single file and must
				// exist. Otherwise the path is searched as a directory.
				if (softwareUpdateInfo.HostName.Trim().ToLower().IndexOf(".dat") > -1)
				{
					if (System.IO.File.Exists(softwareUpdateInfo.HostName.Trim()))
					{
						fileName = softwareUpdateInfo.HostName.Trim();
					}
					else
					{
						return RFIDResults.RFID_FIRMWARE_UPDATE_FILE_PATH_ERROR;
					}
				}
				else
				{
					var dirInfo = new System.IO.DirectoryInfo(softwareUpdateInfo.HostName);
					// Tries upper-case "*.DAT" and then lower-case "*.dat" on the directory
					// listing.
					System.IO.FileInfo[] fileInfos = dirInfo.GetFiles("*.DAT");
					if (fileInfos == null || fileInfos.Length == 0)
					{
						fileInfos = dirInfo.GetFiles("*.dat");
					}

					if (fileInfos != null && fileInfos.Length > 0)
					{
						// Among the .dat files, the one whose name starts with CAAF is preferred,
						// then PAAF, then BAAF. With several files of the same prefix, the first
						// in listing order wins. For example, files BAAF1.dat and PAAF2.dat select
						// PAAF2.dat.
						var filerFileInfo = fileInfos.FirstOrDefault(e => e.Name.ToUpper().Contains(".DAT") && e.Name.ToUpper().IndexOf("CAAF") == 0);
						if (filerFileInfo == null)
						{
							filerFileInfo = fileInfos.FirstOrDefault(e => e.Name.ToUpper().Contains(".DAT") && e.Name.ToUpper().IndexOf("PAAF") == 0);
							if (filerFileInfo == null)
							{
								filerFileInfo = fileInfos.FirstOrDefault(e => e.Name.ToUpper().Contains(".DAT") && e.Name.ToUpper().IndexOf("BAAF") == 0);
							}
						}
						if (filerFileInfo != null)
						{
							fileName = filerFileInfo.FullName;
						}
						else
						{
							return RFIDResults.RFID_FIRMWARE_UPDATE_FILE_PATH_ERROR;
						}
					}
					else
					{
						return RFIDResults.RFID_FIRMWARE_UPDATE_FILE_PATH_ERROR;
					}
				}
			}
			catch
			{
				return RFIDResults.RFID_FIRMWARE_UPDATE_FILE_PATH_ERROR;
			}
			// Overwrites the caller's HostName with the resolved file path before handing the info
			// to the controller.
			softwareUpdateInfo.HostName = fileName;
			return nGEAdapter.UpdateSoftware(softwareUpdateInfo);
		}

		/// <summary>
		/// This function exports a profile or a configuration to another reader.
		/// </summary>
		/// <param name="readerHandle">Reader handle which needs to be checked with reader management handle.</param>
		/// <param name="pPrfileName">The profile name.</param>
		/// <param name="pProfilePath">The profile location to Export.</param>
		/// <param name="activation">Whether to activate automatically.</param>
		/// <returns></returns>
		internal override RFIDResults ExportProfileToReader([In] IntPtr readerHandleManagementHandle, [In] string pProfileName, [In] string pProfilePath, [In] bool activation)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}

		/// <summary>
		/// This function gets the list of regions supported by the reader.
		/// </summary>
		/// <param name="readerHandleManagementHandle">Handle to the opened RFID reader management area.</param>
		/// <param name="regionNameList">Region names in the order {ETSI, FCC} </param>
		internal override RFIDResults GetSupportedRegionList([In] IntPtr readerHandleManagementHandle, ref string[] regionNameList)
		{
			return nGEAdapter.RFID_GetSupportedRegionList(ref regionNameList);
		}


		internal override RFIDResults GetRegionStandardList([In] IntPtr readerManagementHandle, [In] string regionName, ref CommunicationStandardInfo[] standardInfoList)
		{
			return nGEAdapter.RFID_GetRegionStandardList(regionName, ref standardInfoList);
		}
		/// <summary>
		/// Sets the active region.
		/// </summary>
		/// <param name="readerManagementHandle">Handle to the opened RFID reader management area.</param>
		/// <param name="regionName">Name of the region to set as active</param>
		/// <param name="communicationStandardName">Name of the Communication standard to set as active</param>
		internal override RFIDResults SetActiveRegion([In] IntPtr readerManagementHandle, [In] string regionName, [In] string CommunicationStandardName)
		{
			return nGEAdapter.RFID_SetActiveRegion(regionName, CommunicationStandardName);
		}

		/// <summary>
		/// This function gets the active region.
		/// </summary>
		/// <param name="readerManagementHandle">Handle to the opened RFID reader management area.</param>
		/// <param name="activeRegionInfo">The data structure to store the active region info. Created if NULL.</param>
		internal override RFIDResults GetActiveRegion([In] IntPtr readerManagementHandle, ref ActiveRegionInfo activeRegionInfo)
		{
			try
			{
				var result = nGEAdapter.RFID_GetActiveRegionInfo();
				// Creates the result object when the caller passes null. The check below is then
				// always true.
				if (activeRegionInfo == null)
				{
					activeRegionInfo = new ActiveRegionInfo();
				}
				if (activeRegionInfo != null)
				{
					activeRegionInfo.ActiveChannelIndexList = result.ChannelIndexList;
					activeRegionInfo.ActiveHoppingOn = result.ActiveHoppingOn;
					activeRegionInfo.ActiveRegionName = result.ActiveRegionName;
					activeRegionInfo.ActiveStandardName = result.ActiveStandardName;
				}
			}
			catch
			{
				return RFIDResults.RFID_READER_REGION_NOT_CONFIGURED;
			}
			return RFIDResults.RFID_API_SUCCESS;
		}

		/// <summary>
		/// This function gets the active region standard description information.
		/// </summary>
		/// <param name="readerManagementHandle">IN. Handle to the opened RFID reader management area.</param>
		/// <param name="communicationStandardInfo">Buffer in which to store the standard information.</param>
		internal override RFIDResults GetActiveRegionStandardInfo([In] IntPtr readerManagementHandle, ref CommunicationStandardInfo communicationStandardInfo)
		{
			return nGEAdapter.RFID_GetActiveRegionStandardInfo(ref communicationStandardInfo);
		}

		/// <summary>
		/// This function sets the frequency setting.
		/// </summary>
		/// <param name="readerManagementHandle">Handle to the opened RFID reader management area.</param>
		/// <param name="enableFrequencyHopping">To enable or disable the frequency hopping.</param>
		/// <param name="channelIndexList">A null terminated frequency channel index list which are sent to the reader.</param>
		internal override RFIDResults SetFrequencySetting([In] IntPtr readerManagementHandle, [In] byte enableFrequencyHopping, [In] int[] channelIndexList)
		{
			return nGEAdapter.RFID_SetFrequencySetting(enableFrequencyHopping, channelIndexList);

		}
		internal override RFIDResults PerformNXPBrandCheck([In] IntPtr readerHandle, [In] PostFilter postFilter, [In] AntennaInfo antennaInfo, [In] TriggerInfo triggerInfo, ushort brandID)
		{
			return nGEAdapter.RFID_PerformNXPBrandCheck(postFilter, antennaInfo, triggerInfo, brandID);
		}
		internal override RFIDResults StopNXPBrandCheck([In] IntPtr readerHandle)
		{
			return nGEAdapter.RFID_StopNXPBrandCheck();
		}
		/// <summary>
		/// This and the following rfidUtils members are stubs that create, set and close no
		/// handles. The wait calls always return the same fixed value without waiting, and no real
		/// event objects are used on this path.
		/// </summary>
		internal override int rfidUtils_SetEvent(IntPtr m_hCancelAndReWaitEvent)
		{
			return 8;
		}
		internal override IntPtr rfidUtils_CreateEvent(IntPtr passZero, int manualReset, int initState, string name)
		{
			return IntPtr.Zero;
		}

		internal override bool rfidUtils_CloseHandle(IntPtr hObject)
		{
			return false;
		}
		internal override UInt32 rfidUtils_WaitForSingleObject(IntPtr lpHandle, UInt32 dwMilliseconds)
		{
			return 8u;
		}
		internal override int rfidUtils_ResetEvent(IntPtr hEvent)
		{
			return 8;
		}
		internal override UInt32 rfidUtils_WaitForMultipleObjects(UInt32 nCount, IntPtr[] lpHandles, bool fWaitAll, UInt32 dwMilliseconds)
		{
			return 8u;
		}

		/// <summary>
		/// This function gets the next NGE event and drops the shared connection on a disconnection event.
		/// </summary>
		/// <returns>The NGE event type</returns>
		/// <?appdoc IsForEntireSystem?>
		internal override NGE_EVENT_TYPE GetNGEEvents()
		{
			var nge_EVENT = nGEAdapter.RFID_GetNGEEvent();
			// On a disconnection event the shared entry is removed, so the next Connect or Login
			// opens a new connection instead of reusing the dead one. The event itself is still
			// returned to the caller.
			if (nge_EVENT == NGE_EVENT_TYPE.DISCONNECTION_EVENT)
			{
				try
				{
					if (RFIDHandler != null && RFIDHandler.Count > 0 && RFIDHandler.ContainsKey(handlerKey.Trim().ToLower()))
					{
						RFIDHandler.TryRemove(handlerKey.Trim().ToLower(), out ReaderController nGEAd);
					}
				}
				catch
				{
				}
			}


			return nge_EVENT;
		}
		internal override RFIDResults RFID_GetEventData(NGE_EVENT_TYPE eventType, object EventData)
		{
			return nGEAdapter.RFID_GetEventData(eventType, EventData);
		}

		internal override RFIDResults GetstationaryTags([In] IntPtr readerHandle)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;

		}

		internal override RFIDResults RFID_GetPhysicalAntennaProperties([In] IntPtr readerHandle, [In] ushort antennaID, [In, Out] ref bool pbEnable, [In, Out] ref UInt32 pAntennaGain)
		{
			// Gain is not available from this reader, so 0 is always reported.
			pAntennaGain = 0;
			return nGEAdapter.RFID_GetPhysicalAntennaProperties(antennaID, ref pbEnable);

		}

		internal override RFIDResults GetTemperatureStatus([In] IntPtr readerHandle, ref TemperatureStatus temperatureStatus)
		{
			return nGEAdapter.RFID_GetTemperatureStatus(ref temperatureStatus);
		}
		internal override RFIDResults EnrollToCloud([In] IntPtr readerManagementHandle, [In, Out] bool autoConnect, [In] String claimCode)
		{
			return RfidNativeMethods.SetAutoLicenseRenewal(readerManagementHandle, autoConnect, claimCode);
		}

		internal override RFIDResults DisEnrollFromCloud([In] IntPtr readerManagementHandle, [In] String claimCode)
		{

			return RfidNativeMethods.RemoveLicense(readerManagementHandle, claimCode);
		}
		internal override RFIDResults IsEnrolledToCloud([In] IntPtr readerManagementHandle, [In, Out] ref bool Status)
		{
			return RfidNativeMethods.GetLicenseEnabled(readerManagementHandle, ref Status);
		}
		internal override RFIDResults ConnectToCloud([In] IntPtr readerManagementHandle)
		{
			return RfidNativeMethods.ReleaseLicenses(readerManagementHandle);
		}
		internal override RFIDResults DisconnectFromCloud([In] IntPtr readerManagementHandle)
		{
			return RfidNativeMethods.CheckLicenseValidity(readerManagementHandle);
		}
		internal override RFIDResults IsConnectedToCloud([In] IntPtr readerManagementHandle)
		{
			bool isConnected = false;
			return RfidNativeMethods.GetAutoLicenseRenewal(readerManagementHandle, ref isConnected);
		}
		internal override RFIDResults AcquireLicenseOffLine([In] IntPtr readerManagementHandle, [In] String licenseBinFileName, [In] bool installApp)
		{
			return RfidNativeMethods.SetLicenseEnabled(readerManagementHandle, licenseBinFileName, installApp);
		}

		internal override RFIDResults GetNetworkInterfaceSettings([In] IntPtr readerManagementHandle, [In, Out] ref NetworkInfo networkInfo)
		{
			return RfidNativeMethods.GetNetworkInfo(readerManagementHandle, ref networkInfo);
		}

		internal override RFIDResults SetNetworkInterfaceSettings([In] IntPtr readerManagementHandle, [In, Out] NetworkInfo networkInfo)
		{

			return RfidNativeMethods.SetNetworkInfo(readerManagementHandle, networkInfo);
		}
		internal override RFIDResults GetBTConfig([In] IntPtr readerManagementHandle, [In, Out] ref BluetoothInfo bluetoothInfo)
		{
			return RfidNativeMethods.GetBluetoothInfo(readerManagementHandle, ref bluetoothInfo);
		}

		internal override RFIDResults SetBTConfig([In] IntPtr readerManagementHandle, [In, Out] BluetoothInfo bluetoothInfo)
		{
			return RfidNativeMethods.SetBluetoothInfo(readerManagementHandle, bluetoothInfo);
		}
		internal override RFIDResults SetDHCPConfig([In] IntPtr readerManagementHandle, [In, Out] ref NetworkInfo networkInfo)
		{
			return RfidNativeMethods.SetDHCPConfig(readerManagementHandle, ref networkInfo);
		}
		internal override RFIDResults FactoryReset([In] IntPtr readerManagementHandle)
		{
			return RFIDResults.RFID_READER_FUNCTION_UNSUPPORTED;
		}
	}
}

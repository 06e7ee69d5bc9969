/*
 * Wraps the native reader library for connection setup, access filters, cable loss, profiles,
 * antennas, user apps and error text, with most methods passing straight through to a native call.
 * The methods that do more copy managed objects into unmanaged memory allocated with AllocHGlobal:
 * nested structs are written first, and their pointers are stored in the outer struct before that
 * struct is marshaled. Connect, AcceptConnection and SetCableLossCompensation free their blocks
 * once the native call returns. ConvertAccessFilterToPtr frees nothing and hands back its blocks
 * through its ref parameters. Results come back as RFIDResults codes, and out values are copied
 * only where the code checks for success.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using RFID.RShell;

namespace rfid.api
{
	internal partial class CAPIAccess
	{
		/// <summary>
		/// Builds the native ACCESS_FILTER graph: pattern and mask bytes, then the TAG_PATTERN
		/// structs, then the optional RSSI_RANGE_FILTER, then the ACCESS_FILTER that points at them
		/// all. It frees none of these blocks; the ref structs and lpAccessFilter are the only
		/// handles to them afterwards. When accessFilter is null, no ref argument is touched and
		/// lpAccessFilter keeps its incoming value.
		/// </summary>
		private static void ConvertAccessFilterToPtr(AccessFilter accessFilter, ref IntPtr lpAccessFilter, ref ACCESS_FILTER accessFilterStruct, ref TAG_PATTERN tagPatternA, ref TAG_PATTERN tagPatternB)
		{
			if (accessFilter != null)
			{
				// Pattern A's header fields are always copied, even when it has no pattern bytes,
				// because pattern A is always marshaled below.
				tagPatternA.memoryBank = accessFilter.TagPatternA.MemoryBank;
				tagPatternA.bitOffset = (ushort)accessFilter.TagPatternA.BitOffset;
				tagPatternA.tagPatternBitCount = (ushort)accessFilter.TagPatternA.TagPatternBitCount;
				tagPatternA.tagMaskBitCount = (ushort)accessFilter.TagPatternA.TagMaskBitCount;
				// Bytes are copied only when both the bit count is nonzero and the array exists. A
				// mask is considered only inside this branch, so a mask without pattern bytes is
				// ignored.
				if (accessFilter.TagPatternA.TagPatternBitCount != 0 && accessFilter.TagPatternA.TagPattern != null)
				{
					var list = new byte[accessFilter.TagPatternA.TagPattern.Length];
					accessFilter.TagPatternA.TagPattern.CopyTo(list, 0);
					tagPatternA.pTagPattern = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * (int)accessFilter.TagPatternA.TagPatternBitCount);
					// Only whole bytes covering the bit count are copied, as (bits + 7) / 8. For
					// example, 12 bits gives 19 / 8 = 2 bytes, so the source array must hold at
					// least that many.
					Marshal.Copy(list, 0, tagPatternA.pTagPattern, (tagPatternA.tagPatternBitCount + 7) / 8);
					if (accessFilter.TagPatternA.TagMaskBitCount != 0 && accessFilter.TagPatternA.TagMask != null)
					{
						var list2 = new byte[accessFilter.TagPatternA.TagMask.Length];
						accessFilter.TagPatternA.TagMask.CopyTo(list2, 0);
						tagPatternA.pTagMask = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * (int)accessFilter.TagPatternA.TagMaskBitCount);
						Marshal.Copy(list2, 0, tagPatternA.pTagMask, (tagPatternA.tagMaskBitCount + 7) / 8);
					}
				}
				else
				{
					accessFilterStruct.lpTagPatternA = IntPtr.Zero;
				}
				// Pattern B is used only for match modes other than A. Its enum value is cast
				// straight across to FILTER_MATCH_PATTERN, so the two enums must stay in the same
				// order.
				if (accessFilter.MatchPattern != MATCH_PATTERN.A)
				{
					accessFilterStruct.matchPattern = (FILTER_MATCH_PATTERN)accessFilter.MatchPattern;
					tagPatternB.memoryBank = accessFilter.TagPatternB.MemoryBank;
					tagPatternB.bitOffset = (ushort)accessFilter.TagPatternB.BitOffset;
					tagPatternB.tagPatternBitCount = (ushort)accessFilter.TagPatternB.TagPatternBitCount;
					if (accessFilter.TagPatternB.TagPatternBitCount != 0 && accessFilter.TagPatternB.TagPattern != null)
					{
						var list3 = new byte[accessFilter.TagPatternB.TagPattern.Length];
						accessFilter.TagPatternB.TagPattern.CopyTo(list3, 0);
						tagPatternB.pTagPattern = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * (int)accessFilter.TagPatternB.TagPatternBitCount);
						Marshal.Copy(list3, 0, tagPatternB.pTagPattern, (tagPatternB.tagPatternBitCount + 7) / 8);
						// Pattern B's mask bit count is set only when B has pattern bytes;
						// otherwise it keeps the caller's value.
						tagPatternB.tagMaskBitCount = (ushort)accessFilter.TagPatternB.TagMaskBitCount;
						if (accessFilter.TagPatternB.TagMaskBitCount != 0 && accessFilter.TagPatternB.TagMask != null)
						{
							var list4 = new byte[accessFilter.TagPatternB.TagMask.Length];
							accessFilter.TagPatternB.TagMask.CopyTo(list4, 0);
							tagPatternB.pTagMask = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * (int)(accessFilter.TagPatternB.TagMaskBitCount + 7U) / 8);
							Marshal.Copy(list4, 0, tagPatternB.pTagMask, (tagPatternB.tagMaskBitCount + 7) / 8);
						}
					}
					else
					{
						accessFilterStruct.lpTagPatternB = IntPtr.Zero;
					}
				}
				else
				{
					// A filter that matches on A alone is sent as A_AND_NOTB, and no pattern B
					// struct is allocated for it.
					accessFilterStruct.matchPattern = FILTER_MATCH_PATTERN.A_AND_NOTB;
				}
				// The TAG_PATTERN structs are marshaled only now, after their pTagPattern and
				// pTagMask pointers are set, so the native copies carry those pointers.
				accessFilterStruct.lpTagPatternA = Marshal.AllocHGlobal(Marshal.SizeOf<TAG_PATTERN>(tagPatternA));
				Marshal.StructureToPtr(tagPatternA, accessFilterStruct.lpTagPatternA, false);
				if (accessFilter.MatchPattern != MATCH_PATTERN.A)
				{
					accessFilterStruct.lpTagPatternB = Marshal.AllocHGlobal(Marshal.SizeOf<TAG_PATTERN>(tagPatternB));
					Marshal.StructureToPtr(tagPatternB, accessFilterStruct.lpTagPatternB, false);
				}
				// The RSSI range is attached only when UseRSSIRangeFilter is set; otherwise
				// lpRSSIRangeFilter keeps the caller's value.
				if (accessFilter.UseRSSIRangeFilter)
				{
					RSSI_RANGE_FILTER structure = default(RSSI_RANGE_FILTER);
					structure.matchRange = accessFilter.RssiRangeFilter.MatchRange;
					structure.peakRSSILowerLimit = accessFilter.RssiRangeFilter.PeakRSSILowerLimit;
					structure.peakRSSIUpperLimit = accessFilter.RssiRangeFilter.PeakRSSIUpperLimit;
					accessFilterStruct.lpRSSIRangeFilter = Marshal.AllocHGlobal(Marshal.SizeOf<RSSI_RANGE_FILTER>(structure));
					Marshal.StructureToPtr(structure, accessFilterStruct.lpRSSIRangeFilter, false);
				}
				// ACCESS_FILTER is marshaled last because it holds the lpTagPatternA,
				// lpTagPatternB and lpRSSIRangeFilter pointers set above.
				lpAccessFilter = Marshal.AllocHGlobal(Marshal.SizeOf<ACCESS_FILTER>(accessFilterStruct));
				Marshal.StructureToPtr(accessFilterStruct, lpAccessFilter, false);
			}
		}

		internal static RFIDResults ClearReaderStats([In] IntPtr readerHandle)
		{
			return RFID_ClearReaderStats(readerHandle);
		}

		/// <summary>
		/// Copies the raw UTF-16 char bytes, two bytes per character, so all of the character
		/// data is kept. For example, "AB" yields 4 bytes. A null str throws.
		/// </summary>
		internal static byte[] GetByteArray(string str)
		{
			var array = new byte[str.Length * sizeof(char)];
			Buffer.BlockCopy(str.ToCharArray(), 0, array, 0, array.Length);
			return array;
		}

		/// <summary>
		/// Marshals a CONNECTION_INFO carrying the version and an optional SEC_CONNECTION_INFO,
		/// calls RFID_Connect, then frees every block it allocated. The native handle comes back
		/// through pReaderHandle, and rsvd is not used.
		/// </summary>
		internal static RFIDResults Connect([In][Out] ref IntPtr pReaderHandle, [In] string pHostName, [In] uint port, [In] uint timeOut, [In] IntPtr rsvd, [In] ref SecureConnectionInfo SecConnInfoObj)
		{
			var intPtr = default(IntPtr);
			intPtr = IntPtr.Zero;
			var structure = default(CONNECTION_INFO);
			var structure2 = default(SEC_CONNECTION_INFO);
			structure.version = RFID_VERSION.RFID_API3_5_5;
			// Secure data is built only when an object is given and SecureMode is true. In that
			// case all four string buffers must be non-null, or reading Length throws.
			if (SecConnInfoObj != null && SecConnInfoObj.SecureMode)
			{
				structure2.secureMode = SecConnInfoObj.SecureMode ? (byte)1 : (byte)0;
				structure2.validatePeerCert = SecConnInfoObj.ValidatePeerCert ? (byte)1 : (byte)0;
				// Each string becomes an ASCII buffer whose size equals the string length, since
				// ASCII gives one byte per char. For example, a 1200-char certificate gets a
				// 1200-byte block and sizeCertBuff = 1200.
				structure2.sizeCertBuff = (uint)SecConnInfoObj.ClientCertBuff.Length;
				structure2.clientCertBuff = Marshal.AllocHGlobal(SecConnInfoObj.ClientCertBuff.Length);
				Marshal.Copy(Encoding.ASCII.GetBytes(SecConnInfoObj.ClientCertBuff), 0, structure2.clientCertBuff, Marshal.SizeOf(typeof(byte)) * SecConnInfoObj.ClientCertBuff.Length);
				structure2.sizeKeyBuff = (uint)SecConnInfoObj.ClientKeyBuff.Length;
				structure2.clientKeyBuff = Marshal.AllocHGlobal(SecConnInfoObj.ClientKeyBuff.Length);
				Marshal.Copy(Encoding.ASCII.GetBytes(SecConnInfoObj.ClientKeyBuff), 0, structure2.clientKeyBuff, Marshal.SizeOf(typeof(byte)) * SecConnInfoObj.ClientKeyBuff.Length);
				structure2.sizePhraseBuff = (uint)SecConnInfoObj.PhraseBuff.Length;
				structure2.phraseBuff = Marshal.AllocHGlobal(SecConnInfoObj.PhraseBuff.Length);
				Marshal.Copy(Encoding.ASCII.GetBytes(SecConnInfoObj.PhraseBuff), 0, structure2.phraseBuff, Marshal.SizeOf(typeof(byte)) * SecConnInfoObj.PhraseBuff.Length);
				structure2.sizeRootCertBuff = (uint)SecConnInfoObj.RootCertBuff.Length;
				structure2.rootCertBuff = Marshal.AllocHGlobal(SecConnInfoObj.RootCertBuff.Length);
				Marshal.Copy(Encoding.ASCII.GetBytes(SecConnInfoObj.RootCertBuff), 0, structure2.rootCertBuff, Marshal.SizeOf(typeof(byte)) * SecConnInfoObj.RootCertBuff.Length);
				structure2.connStatus = SecConnInfoObj.ConnStatus;
				structure.secureConnectionInfo = Marshal.AllocHGlobal(Marshal.SizeOf<SEC_CONNECTION_INFO>(structure2));
				Marshal.StructureToPtr(structure2, structure.secureConnectionInfo, false);
			}
			intPtr = Marshal.AllocHGlobal(Marshal.SizeOf<CONNECTION_INFO>(structure));
			Marshal.StructureToPtr(structure, intPtr, false);
			var result = RFID_Connect(ref pReaderHandle, pHostName, port, timeOut, intPtr);
			// The secure buffers are freed only after RFID_Connect returns, so the native side can
			// use them only during the call. The same SecureMode test as above decides whether
			// they exist.
			if (SecConnInfoObj != null && SecConnInfoObj.SecureMode)
			{
				Marshal.FreeHGlobal(structure2.clientCertBuff);
				Marshal.FreeHGlobal(structure2.clientKeyBuff);
				Marshal.FreeHGlobal(structure2.phraseBuff);
				Marshal.FreeHGlobal(structure2.rootCertBuff);
				Marshal.FreeHGlobal(structure.secureConnectionInfo);
			}
			Marshal.FreeHGlobal(intPtr);
			return result;
		}

		internal static RFIDResults Reconnect([In] IntPtr readerHandle)
		{
			return RFID_Reconnect(readerHandle);
		}

		/// <summary>
		/// Works like Connect, but for a socket accepted on this side. It wraps the timeout and the
		/// optional secure data in SERVER_INFO and passes the socket's OS handle to
		/// RFID_AcceptConnection. rsvd is not used; IntPtr.Zero is sent in its place.
		/// </summary>
		internal static RFIDResults AcceptConnection([In][Out] ref IntPtr pReaderHandle, [In] Socket readerSocket, [In] uint timeout, [In] IntPtr rsvd, [In] ref SecureConnectionInfo SecConnInfoObj)
		{
			var intPtr = default(IntPtr);
			intPtr = IntPtr.Zero;
			var structure = default(SEC_CONNECTION_INFO);
			var structure2 = default(SERVER_INFO);
			if (SecConnInfoObj != null && SecConnInfoObj.SecureMode)
			{
				structure.secureMode = SecConnInfoObj.SecureMode ? (byte)1 : (byte)0;
				structure.validatePeerCert = SecConnInfoObj.ValidatePeerCert ? (byte)1 : (byte)0;
				structure.sizeCertBuff = (uint)SecConnInfoObj.ClientCertBuff.Length;
				structure.clientCertBuff = Marshal.AllocHGlobal(SecConnInfoObj.ClientCertBuff.Length);
				Marshal.Copy(Encoding.ASCII.GetBytes(SecConnInfoObj.ClientCertBuff), 0, structure.clientCertBuff, Marshal.SizeOf(typeof(byte)) * SecConnInfoObj.ClientCertBuff.Length);
				structure.sizeKeyBuff = (uint)SecConnInfoObj.ClientKeyBuff.Length;
				structure.clientKeyBuff = Marshal.AllocHGlobal(SecConnInfoObj.ClientKeyBuff.Length);
				Marshal.Copy(Encoding.ASCII.GetBytes(SecConnInfoObj.ClientKeyBuff), 0, structure.clientKeyBuff, Marshal.SizeOf(typeof(byte)) * SecConnInfoObj.ClientKeyBuff.Length);
				structure.sizePhraseBuff = (uint)SecConnInfoObj.PhraseBuff.Length;
				structure.phraseBuff = Marshal.AllocHGlobal(SecConnInfoObj.PhraseBuff.Length);
				Marshal.Copy(Encoding.ASCII.GetBytes(SecConnInfoObj.PhraseBuff), 0, structure.phraseBuff, Marshal.SizeOf(typeof(byte)) * SecConnInfoObj.PhraseBuff.Length);
				structure.sizeRootCertBuff = (uint)SecConnInfoObj.RootCertBuff.Length;
				structure.rootCertBuff = Marshal.AllocHGlobal(SecConnInfoObj.RootCertBuff.Length);
				Marshal.Copy(Encoding.ASCII.GetBytes(SecConnInfoObj.RootCertBuff), 0, structure.rootCertBuff, Marshal.SizeOf(typeof(byte)) * SecConnInfoObj.RootCertBuff.Length);
				structure.connStatus = SecConnInfoObj.ConnStatus;
				structure2.secConnInfo = Marshal.AllocHGlobal(Marshal.SizeOf<SEC_CONNECTION_INFO>(structure));
				Marshal.StructureToPtr(structure, structure2.secConnInfo, false);
			}
			// Version and timeout are set outside the secure branch, so they are sent in both
			// plain and secure mode.
			structure2.version = RFID_VERSION.RFID_API3_5_5;
			structure2.timeout = timeout;
			intPtr = Marshal.AllocHGlobal(Marshal.SizeOf<SERVER_INFO>(structure2));
			Marshal.StructureToPtr(structure2, intPtr, false);
			// The socket's OS handle is widened through long to the ulong the native call takes.
			var result = RFID_AcceptConnection(ref pReaderHandle, (ulong)(long)readerSocket.Handle, intPtr, IntPtr.Zero);
			if (SecConnInfoObj != null && SecConnInfoObj.SecureMode)
			{
				Marshal.FreeHGlobal(structure.clientCertBuff);
				Marshal.FreeHGlobal(structure.clientKeyBuff);
				Marshal.FreeHGlobal(structure.phraseBuff);
				Marshal.FreeHGlobal(structure.rootCertBuff);
				Marshal.FreeHGlobal(structure2.secConnInfo);
			}
			Marshal.FreeHGlobal(intPtr);
			return result;
		}

		internal static RFIDResults DeallocateTag([In] IntPtr readerHandle, [In] IntPtr lpRFSurveyData)
		{
			return RFID_DeallocateTag(readerHandle, lpRFSurveyData);
		}

		internal static RFIDResults DeallocateRFSurvey([In] IntPtr readerHandle, [In] IntPtr lpRFSurveyData)
		{
			return RFID_DeallocateRFSurvey(readerHandle, lpRFSurveyData);
		}

		internal static RFIDResults DeinitializeAccessSequence([In] IntPtr readerHandle)
		{
			return RFID_DeinitializeAccessSequence(readerHandle);
		}

		/// <summary>
		/// The native call takes an array of pointers, each to its own CABLE_LOSS_COMPENSATION
		/// struct. The managed entries are first converted to structs, then each struct gets its
		/// own block, and the pointer table refers to those blocks.
		/// </summary>
		internal static RFIDResults SetCableLossCompensation([In] IntPtr readerHandleManagementHandle, [In] CableLossCompensation[] cableLossInfo)
		{
			RFIDResults result;
			var array = new CABLE_LOSS_COMPENSATION[cableLossInfo.Length];
			for (var i = 0; i < cableLossInfo.Length; i++)
			{
				array[i] = default(CABLE_LOSS_COMPENSATION);
				array[i].antennaID = cableLossInfo[i].AntennaID;
				array[i].cableLengthInFt = cableLossInfo[i].CableLenghInFeet;
				array[i].cableLossPer100Ft = cableLossInfo[i].CableLossPer100Feet;
			}
			var list = new List<IntPtr>();
			var num = Marshal.SizeOf(typeof(IntPtr));
			// The pointer table holds one pointer-size slot per antenna. For example, with 2
			// entries on a 64-bit process it is 16 bytes, and the struct pointers sit at offsets 0
			// and 8.
			var intPtr = Marshal.AllocHGlobal(num * array.Length);
			for (var j = 0; j < array.Length; j++)
			{
				var intPtr2 = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(CABLE_LOSS_COMPENSATION)));
				// Each block is recorded in the list so it can be freed after the call, once the
				// table itself is released.
				list.Add(intPtr2);
				var ptr = new IntPtr((long)intPtr + j * num);
				Marshal.StructureToPtr(array[j], intPtr2, false);
				Marshal.WriteIntPtr(ptr, intPtr2);
			}
			// The count is narrowed to ushort, so the array length must fit in 16 bits.
			result = RFID_SetCableLossCompensation(readerHandleManagementHandle, (ushort)cableLossInfo.Length, intPtr);
			Marshal.FreeHGlobal(intPtr);
			foreach (var intPtr3 in list)
			{
				Marshal.FreeHGlobal(intPtr3);
			}
			return result;
		}

		/// <summary>
		/// Only AntennaID is sent in. The caller's object is overwritten only when the call returns
		/// RFID_API_SUCCESS and is left as it was on failure.
		/// </summary>
		internal static RFIDResults GetCableLossCompensation([In] IntPtr readerHandleManagementHandle, [In][Out] ref CableLossCompensation cableLossCompensationInfo)
		{
			var x = default(CABLE_LOSS_COMPENSATION);
			x.antennaID = cableLossCompensationInfo.AntennaID;
			var result = RFID_GetCableLossCompensation(readerHandleManagementHandle, ref x);
			if (result == RFIDResults.RFID_API_SUCCESS)
			{
				cableLossCompensationInfo.AntennaID = x.antennaID;
				cableLossCompensationInfo.CableLenghInFeet = x.cableLengthInFt;
				cableLossCompensationInfo.CableLossPer100Feet = x.cableLossPer100Ft;
			}
			return result;
		}

		internal static RFIDResults DeleteOperationFromAccessSequence([In] IntPtr readerHandle, [In] uint opCodeIndex)
		{
			return RFID_DeleteOperationFromAccessSequence(readerHandle, opCodeIndex);
		}

		internal static RFIDResults DeletePreFilter([In] IntPtr readerHandle, PreFilters.PreFilter preFilter)
		{
			// A null preFilter is sent as antenna 0 and filter index 0.
			if (preFilter == null)
			{
				return RFID_DeletePreFilter(readerHandle, 0, 0U);
			}
			return RFID_DeletePreFilter(readerHandle, preFilter.AntennaID, preFilter.FilterIndex);
		}

		internal static RFIDResults DeregisterEventNotification([In] IntPtr readerHandle, Events.EventInfo eventInfo)
		{
			return RFID_DeregisterEventNotification(readerHandle, eventInfo.m_eEventType);
		}

		internal static RFIDResults Disconnect([In] IntPtr readerHandle)
		{
			return RFID_Disconnect(readerHandle);
		}

		internal static RFIDResults ImportProfileFromReader([In] IntPtr readerHandleManagementHandle, [In] string pProfileName, [In] string pProfilePath)
		{
			return RFID_ImportProfileFromReader(readerHandleManagementHandle, pProfileName, pProfilePath);
		}

		/// <summary>
		/// The native list arrives as one colon-separated string, for example "default:fast"
		/// becomes ["default", "fast"]. profileList is replaced only on success with at least one
		/// profile, while activeProfileIndex is set on any success.
		/// </summary>
		internal static RFIDResults GetProfileList([In] IntPtr readerHandleManagementHandle, ref string[] profileList, ref int activeProfileIndex)
		{
			RFIDResults result;
			var structure = default(PROFILE_LIST_PRIVATE);
			result = rfid_GetProfileList(readerHandleManagementHandle, ref structure);
			if (result == RFIDResults.RFID_API_SUCCESS)
			{
				if (structure.numProfiles > 0)
				{
					profileList = structure.ProfileNamesList.Split(new char[]
					{
						':'
					});
				}
				activeProfileIndex = structure.activeProfileIndex;
			}
			return result;
		}

		internal static RFIDResults SetActiveProfile([In] IntPtr readerHandleManagementHandle, [In] string profileName)
		{
			return RFID_SetActiveProfile(readerHandleManagementHandle, profileName);
		}

		internal static RFIDResults DeleteProfile([In] IntPtr readerHandleManagementHandle, [In] string profileName)
		{
			return RFID_DeleteProfile(readerHandleManagementHandle, profileName);
		}

		internal static RFIDResults EnableGPIPort([In] IntPtr readerHandle, [In] uint portNumber, [In] byte gpiEnable)
		{
			return RFID_EnableGPIPort(readerHandle, portNumber, gpiEnable);
		}

		internal static RFIDResults EnableReadPoint([In] IntPtr readerHandleManagementHandle, [In] ushort antennaID, READPOINT_STATUS readpointStatus)
		{
			bool enableReadPoint;
			// Any status other than ENABLE is sent as false.
			if (READPOINT_STATUS.ENABLE == readpointStatus)
			{
				enableReadPoint = true;
			}
			else
			{
				enableReadPoint = false;
			}
			return RFID_EnableReadPoint(readerHandleManagementHandle, antennaID, enableReadPoint);
		}

		internal static RFIDResults GetAntennaConfig([In] IntPtr readerHandle, [In] ushort antennaID, [In] ref Antennas.Config antennaConfig)
		{
			ushort num = 0;
			ushort num2 = 0;
			ushort num3 = 0;
			// The native call returns receive sensitivity, then transmit power, then transmit
			// frequency. The values are copied into antennaConfig whether or not the call
			// succeeded.
			var result = RFID_GetAntennaConfig(readerHandle, antennaID, ref num, ref num2, ref num3);
			antennaConfig.ReceiveSensitivityIndex = num;
			antennaConfig.TransmitFrequencyIndex = num3;
			antennaConfig.TransmitPowerIndex = num2;
			return result;
		}

		internal static RFIDResults GetAntennaMode([In] IntPtr readerHandleManagementHandle, [In][Out] ref ANTENNA_MODE pAntennaMode)
		{
			return RFID_GetAntennaMode(readerHandleManagementHandle, ref pAntennaMode);
		}

		internal static RFIDResults TurnOffRadioWhenIdle([In] IntPtr readerHandleManagementHandle, [In] int Timeout)
		{
			return RFID_TurnOffRadioWhenIdle(readerHandleManagementHandle, Timeout);
		}

		internal static RFIDResults GetRadioIdleTimeout([In] IntPtr readerHandleManagementHandle, [In][Out] ref int Timeout)
		{
			return RFID_GetRadioIdleTimeout(readerHandleManagementHandle, ref Timeout);
		}

		internal static RFIDResults InstallUserApp([In] IntPtr readerManagementHandle, [In] string pathToPackage)
		{
			return RFID_InstallUserApp(readerManagementHandle, pathToPackage);
		}

		internal static RFIDResults UninstallUserApp([In] IntPtr readerManagementHandle, [In] string appName)
		{
			return RFID_UninstallUserApp(readerManagementHandle, appName);
		}

		internal static RFIDResults StartUserApp([In] IntPtr readerManagementHandle, [In] string appName)
		{
			return RFID_StartUserApp(readerManagementHandle, appName);
		}

		internal static RFIDResults StopUserApp([In] IntPtr readerManagementHandle, [In] string appName)
		{
			return RFID_StopUserApp(readerManagementHandle, appName);
		}

		internal static RFIDResults SetAutoStartUserApp([In] IntPtr readerManagementHandle, [In] string appName, [In] bool autoStart)
		{
			return RFID_SetUserAppAutoStart(readerManagementHandle, appName, autoStart);
		}

		internal static RFIDResults GetUserAppRunStatus([In] IntPtr readerManagementHandle, [In] string appName, [In][Out] ref bool runStatus)
		{
			return RFID_GetUserAppRunStatus(readerManagementHandle, appName, ref runStatus);
		}

		/// <summary>
		/// Reads the native USER_APP_LIST array into AppInfoList, which must already hold at least
		/// numMaxApps non-null entries. The native result is returned as is, and entries are read
		/// whenever the data pointer is non-null, even after a failure code.
		/// </summary>
		internal static RFIDResults ListUserApps([In] IntPtr readerManagementHandle, [In][Out] UserAppInfo[] AppInfoList)
		{
			var rfidresults = RFIDResults.RFID_API_SUCCESS;
			var structure = default(USER_APP_LIST);
			rfidresults = RFID_ListUserApps(readerManagementHandle, ref structure);
			var numMaxApps = structure.numMaxApps;
			if (structure.UserAppListData != IntPtr.Zero)
			{
				var num = Marshal.SizeOf(typeof(USER_APP_LIST_DATA));
				var num2 = 0;
				if (numMaxApps > 0U)
				{
					// Each entry is read by stepping the byte offset by the marshaled struct size.
					// For example, with a 32-byte struct the entries start at offsets 0, 32 and
					// 64.
					for (var i = 0; i < numMaxApps; i++)
					{
						var userAppInfo = (USER_APP_LIST_DATA)Marshal.PtrToStructure(new IntPtr(((IntPtr)structure.UserAppListData).ToInt64() + num2), typeof(USER_APP_LIST_DATA));
						num2 += num;
						// Names and metadata are read as UTF-16 strings, and the run and autostart
						// flags count as true for any nonzero value.
						AppInfoList[i].setAppName(Marshal.PtrToStringUni(userAppInfo.appName));
						AppInfoList[i].SetMetaData(Marshal.PtrToStringUni(userAppInfo.metaData));
						AppInfoList[i].setRunStatus(Convert.ToBoolean(userAppInfo.runStatus));
						AppInfoList[i].setAutoStart(Convert.ToBoolean(userAppInfo.autoStart));
					}
				}
			}
			return rfidresults;
		}

		internal static RFIDResults GetNumInstalledApps([In] IntPtr readerManagementHandle, [In][Out] ref uint pNumApps)
		{
			return rfid_GetNumInstalledApps(readerManagementHandle, ref pNumApps);
		}

		internal static RFIDResults GetDllVersionInfo([In][Out] ref VERSION_INFO versionInfo)
		{
			return RFID_GetDllVersionInfo(ref versionInfo);
		}

		/// <summary>
		/// This overload returns the description as a string. The one below fills an ERROR_DESC
		/// struct and returns a result code.
		/// </summary>
		internal static string GetErrorDescription([In] RFIDResults errorCode)
		{
			return RFID_GetErrorDescription(errorCode);
		}

		internal static RFIDResults GetErrorDescription([In] RFIDResults errorCode, [In][Out] ref ERROR_DESC lpErrorDesc)
		{
			return rfid_GetErrorDescription(errorCode, ref lpErrorDesc);
		}
	}
}

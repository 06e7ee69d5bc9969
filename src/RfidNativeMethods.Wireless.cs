/*
 * Converts reader configuration between managed objects and the native structs used by the reader
 * library, and holds the parameter container for tag access operations. Each read method fills a
 * default struct through a native getter and, only on RFID_API_SUCCESS, replaces the ref argument
 * with a new managed object copied field by field. Write methods copy in the other direction and
 * pass the struct to a native setter. Native lists arrive as a count plus an unmanaged pointer and
 * are walked by byte offset. Native result codes are returned unchanged, and on failure the ref
 * argument keeps the caller's value.
 */
using rfid.api;
using static rfid.api.Fujitsu;
using static rfid.api.Impinj;
using static rfid.api.NXP;
using static rfid.api.TagAccess;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

internal partial class RfidNativeMethods
{
	/// <summary>
	/// Gathers one parameter object per kind of tag access operation, next to an operation code and
	/// a flag for whether an access sequence is running.
	/// </summary>
	public class AccessOperationParams
	{
		public bool isPerformingAccessSequence;

		public ACCESS_OPERATION_CODE m_AccessOperationCode;

		public ReadAccessParams m_ReadAccessParams;

		public WriteAccessParams m_WriteAccessParams;

		public WriteSpecificFieldAccessParams m_writeSpecificFieldAccessParams;

		public KillAccessParams m_KillAccessParams;

		public LockAccessParams m_LockAccessParams;

		public BlockEraseAccessParams m_BlockEraseAccessParams;

		public RecommisionAccessParams m_RecommisionAccessParams;

		public BlockPermalockAccessParams m_BlockPermalockAccessParams;

		public SetEASParams m_SetEASParams;

		public ReadProtectParams m_ReadProtectParams;

		public ResetReadProtectParams m_ResetReadProtectParams;

		public ChangeConfigParams m_NXPChangeConfigParams;

		public ChangeWordLockAccessParams m_ChangeWordLockParams;

		public ChangeBlockLockAccessParams m_ChangeBlockLockParams;

		public ReadBlockLockAccessParams m_ReadBlockLockParams;

		public ChangeBlockOrAreaGroupPasswordAccessParams m_ChangeBlockOrAreaGroupPasswordParams;

		public BurstWriteAccessParams m_BurstWriteParams;

		public BurstEraseAccessParams m_BurstEraseParams;

		public AreaReadLockAccessParams m_AreaReadLockParams;

		public AreaWriteLockAccessParams m_AreaWriteLockParams;

		public AreaWriteLockWOPasswordAccessParams m_AreaWriteLockWOPasswordParams;

		public QTWriteAccessParams m_ImpinjQTWriteParams;

		public QTReadAccessParams m_ImpinjQTReadParams;

		/// <summary>
		/// These assignments only restate the language defaults of false and null, and they cover a
		/// subset of the fields, so the other slots also start at their default values.
		/// </summary>
		public AccessOperationParams()
		{
			isPerformingAccessSequence = false;
			m_ReadAccessParams = null;
			m_WriteAccessParams = null;
			m_KillAccessParams = null;
			m_LockAccessParams = null;
			m_BlockEraseAccessParams = null;
			m_BlockPermalockAccessParams = null;
			m_RecommisionAccessParams = null;
			m_SetEASParams = null;
			m_ReadProtectParams = null;
			m_ResetReadProtectParams = null;
			m_NXPChangeConfigParams = null;
			m_ImpinjQTWriteParams = null;
			m_ImpinjQTReadParams = null;
		}
	}

	/// <summary>
	/// Fetches the FX connect settings and the reader's power value table in one native call, then
	/// unpacks both into managed form.
	/// </summary>
	internal static RFIDResults ReadFxConnectConfig([In] nint readerHandle, [In][Out] ref FxConnect fxConnect, ref int[] powerValues)
	{
		ReaderOutputConfig p = default(ReaderOutputConfig);
		PowerValueTable powerTable = default(PowerValueTable);
		// A zero here marks the shared struct as a get; WriteFxConnectConfig sets 1 for a set.
		p.isOperationSet = 0;
		RFIDResults result = GetFxConnectConfig(readerHandle, ref p, ref powerTable);
		if (result == RFIDResults.RFID_API_SUCCESS)
		{
			uint numValues = powerTable.numValues;
			// With an empty table, powerValues is not reassigned and keeps whatever array the
			// caller passed in.
			if (numValues > 0)
			{
				powerValues = new int[numValues];
				nint pPowerValueList = powerTable.pPowerValueList;
				for (int j = 0; j < numValues; j++)
				{
					// Entries are 16-bit values packed back to back, so entry j sits at byte
					// offset 2*j; with numValues 3 the reads are at offsets 0, 2 and 4.
					powerValues[j] = Marshal.ReadInt16(pPowerValueList, 2 * j);
				}
			}
			fxConnect = new FxConnect();
			fxConnect.AuthenticationType = p.authenticationType;
			fxConnect.DataPrefix = p.dataPrefix;
			fxConnect.DataSuffix = p.dataSuffix;
			fxConnect.Delimiter = p.delimiter;
			fxConnect.Format = p.format;
			fxConnect.HeartBeatPeriod = p.heartBeatPeriod;
			fxConnect.HttpAuthenticationType = p.httpAuthenticationType;
			fxConnect.HttpUserName = p.httpUserName;
			fxConnect.HttpPassword = p.httpPassword;
			fxConnect.HttpPostInterval = p.httpPostInterval;
			fxConnect.HttpServerURL = p.httpServerURL;
			fxConnect.InventoryControl = p.inventoryControl;
			// Convert.ToBoolean treats any nonzero byte as true, so native flag values of 1 and 2
			// both become true.
			fxConnect.IsAutostart = System.Convert.ToBoolean(p.isAutostart);
			fxConnect.IsProxyTunnel = System.Convert.ToBoolean(p.isProxyTunnel);
			fxConnect.IsVerifyHost = System.Convert.ToBoolean(p.isVerifyHost);
			fxConnect.IsVerifyPeer = System.Convert.ToBoolean(p.isVerifyPeer);
			fxConnect.LineEnding = p.lineEnding;
			fxConnect.Mode = p.mode;
			fxConnect.Password = p.password;
			fxConnect.Port = p.port;
			fxConnect.PreFilterMode = p.preFilterMode;
			fxConnect.PreFilters = p.PreFilters;
			fxConnect.ProxyPort = p.proxyPort;
			fxConnect.ProxyServer = p.proxyServer;
			fxConnect.ReaderName = p.readerName;
			fxConnect.TagMetaData = p.tagMetaData;
			fxConnect.TimestampFormat = p.timestampFormat;
			fxConnect.UserName = p.userName;
			uint numValues2 = p.antennaPowerConfig.numValues;
			if (numValues2 > 0)
			{
				fxConnect.TransmitPowerIndexValues = new ushort[numValues2];
				nint pTransmitPowerIndexList = p.antennaPowerConfig.pTransmitPowerIndexList;
				for (int k = 0; k < numValues2; k++)
				{
					// Each index is read as a signed short and then checked into ushort, so a
					// stored 0xFFFF reads as -1 and makes Convert.ToUInt16 throw
					// OverflowException.
					fxConnect.TransmitPowerIndexValues[k] = System.Convert.ToUInt16(Marshal.ReadInt16(pTransmitPowerIndexList, 2 * k));
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Copies every FxConnect setting into a native struct, passes the transmit power indexes
	/// through an unmanaged buffer, and applies them with RFID_SetFXConnectConfig.
	/// </summary>
	internal static RFIDResults WriteFxConnectConfig([In] nint readerHandle, [In][Out] ref FxConnect fxConnect)
	{
		ReaderOutputConfig p = default(ReaderOutputConfig);
		p.isOperationSet = 1;
		p.authenticationType = fxConnect.AuthenticationType;
		p.dataPrefix = fxConnect.DataPrefix;
		p.dataSuffix = fxConnect.DataSuffix;
		p.delimiter = fxConnect.Delimiter;
		p.format = fxConnect.Format;
		p.httpAuthenticationType = fxConnect.HttpAuthenticationType;
		p.heartBeatPeriod = fxConnect.HeartBeatPeriod;
		p.httpUserName = fxConnect.HttpUserName;
		p.httpPassword = fxConnect.HttpPassword;
		p.httpPostInterval = fxConnect.HttpPostInterval;
		p.httpServerURL = fxConnect.HttpServerURL;
		p.inventoryControl = fxConnect.InventoryControl;
		p.isAutostart = System.Convert.ToByte(fxConnect.IsAutostart);
		p.isProxyTunnel = System.Convert.ToByte(fxConnect.IsProxyTunnel);
		p.isVerifyHost = System.Convert.ToByte(fxConnect.IsVerifyHost);
		p.isVerifyPeer = System.Convert.ToByte(fxConnect.IsVerifyPeer);
		p.lineEnding = fxConnect.LineEnding;
		p.mode = fxConnect.Mode;
		p.password = fxConnect.Password;
		p.port = fxConnect.Port;
		p.preFilterMode = fxConnect.PreFilterMode;
		p.PreFilters = fxConnect.PreFilters;
		p.proxyPort = fxConnect.ProxyPort;
		p.proxyServer = fxConnect.ProxyServer;
		p.readerName = fxConnect.ReaderName;
		p.tagMetaData = fxConnect.TagMetaData;
		p.timestampFormat = fxConnect.TimestampFormat;
		p.userName = fxConnect.UserName;
		// TransmitPowerIndexValues is dereferenced here with no null check, so the caller must
		// always supply an array, even an empty one.
		int num = fxConnect.TransmitPowerIndexValues.Length;
		short[] array = new short[num];
		// The count is stored as a 16-bit field, and the same field sizes the buffer allocated
		// below.
		p.antennaPowerConfig.numValues = (ushort)num;
		for (int i = 0; i < num; i++)
		{
			array[i] = (short)fxConnect.TransmitPowerIndexValues[i];
		}
		// The buffer holds two bytes per index, so 4 indexes need 8 bytes; Marshal.Copy then fills
		// it from the short array.
		p.antennaPowerConfig.pTransmitPowerIndexList = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(ushort)) * p.antennaPowerConfig.numValues);
		Marshal.Copy(array, 0, p.antennaPowerConfig.pTransmitPowerIndexList, num);
		RFIDResults result = RFID_SetFXConnectConfig(readerHandle, ref p);
		// The buffer is released right after the native call returns, so it is valid only for the
		// length of that call.
		Marshal.FreeHGlobal(p.antennaPowerConfig.pTransmitPowerIndexList);
		return result;
	}

	/// <summary>
	/// Copies the name, signal strength and metadata from the single scan result the native call
	/// returns.
	/// </summary>
	internal static RFIDResults ReadWirelessDevice([In] nint readerHandle, [In][Out] ref WireLessDevice device)
	{
		WifiScanResult scanResult = default(WifiScanResult);
		RFIDResults result = GetWirelessList(readerHandle, ref scanResult);
		if (result == RFIDResults.RFID_API_SUCCESS)
		{
			device = new WireLessDevice();
			device.Essid = scanResult.essid;
			device.SignalStrength = scanResult.signalstrength;
			device.MetaData = scanResult.metadata;
		}
		return result;
	}

	/// <summary>
	/// Unpacks the current Wi-Fi connection status (network name, signal strength, connection state
	/// and IP address) into a new managed object.
	/// </summary>
	internal static RFIDResults ReadWirelessProperties([In] nint readerHandle, [In][Out] ref WireLessProperties properties)
	{
		WifiConnectionStatus connectionStatus = default(WifiConnectionStatus);
		RFIDResults result = GetWirelessProperties(readerHandle, ref connectionStatus);
		if (result == RFIDResults.RFID_API_SUCCESS)
		{
			properties = new WireLessProperties();
			properties.Essid = connectionStatus.essid;
			properties.SignalStrength = connectionStatus.signalstrength;
			properties.Connectionstatus = connectionStatus.connectionstatus;
			properties.IPAddress = connectionStatus.ipaddress;
		}
		return result;
	}

	internal static RFIDResults ReadWirelessConfig([In] nint readerHandle, [In][Out] ref WirelessConfiguredParams configParams)
	{
		WirelessConfigInfo wirelessConfig = default(WirelessConfigInfo);
		RFIDResults result = GetWirelessConfigParameters(readerHandle, ref wirelessConfig);
		if (result == RFIDResults.RFID_API_SUCCESS)
		{
			configParams = new WirelessConfiguredParams();
			configParams.Essid = wirelessConfig.essid;
			configParams.PassKey = wirelessConfig.passKey;
			// Only a value of exactly 1 counts as true here, unlike the Convert.ToBoolean mapping
			// used for the FX connect flags, so a stored 2 reads as false.
			configParams.Autoconnect = wirelessConfig.autoconnect == 1;
		}
		return result;
	}

	internal static RFIDResults WriteWirelessConfig([In] nint readerHandle, [In][Out] ref WirelessConfiguredParams configParams)
	{
		WirelessConfigInfo wirelessConfig = default(WirelessConfigInfo);
		// Convert.ToByte maps true to 1 and false to 0, which round-trips through the == 1 test in
		// ReadWirelessConfig.
		wirelessConfig.autoconnect = System.Convert.ToByte(configParams.Autoconnect);
		wirelessConfig.essid = configParams.Essid;
		wirelessConfig.passKey = configParams.PassKey;
		return RFID_SetWirelessNetwork(readerHandle, ref wirelessConfig);
	}

	/// <summary>
	/// Passes the handle straight to the native disconnect and returns its result code.
	/// </summary>
	internal static RFIDResults DisconnectWireless([In] nint readerHandle)
	{
		return RFID_DisconnectWireless(readerHandle);
	}

	/// <summary>
	/// Reads the native list of configuration changes that are not yet committed as managed
	/// strings, and replaces changes only when at least one entry exists.
	/// </summary>
	internal static RFIDResults ReadUncommittedChanges([In] nint readerHandle, ref List<string> changes)
	{
		PendingChangesInfo pendingChanges = default(PendingChangesInfo);
		RFIDResults result = GetUncommittedConfigChangesDescription(readerHandle, ref pendingChanges);
		if (result == RFIDResults.RFID_API_SUCCESS)
		{
			int numChanges = pendingChanges.numChanges;
			string[] changeList = new string[numChanges];
			if (numChanges > 0)
			{
				IntPtr pCHangesList = pendingChanges.pCHangesList;
				for (int i = 0; i < numChanges; i++)
				{
					// The list is an array of pointers, so entry i is found IntPtr.Size * i bytes
					// from the start; on a 64-bit process the third pointer is at byte 16.
					nint ptr = Marshal.ReadIntPtr(new IntPtr(pCHangesList.ToInt64() + IntPtr.Size * i));
					// Each pointer is decoded as a null-terminated UTF-16 string.
					changeList[i] = Marshal.PtrToStringUni(ptr);
				}
				if (changeList != null && changeList.Length != 0)
				{
					changes = new List<string>();
					changes = changeList.ToList();
				}
			}
		}
		return result;
	}
}

/*
 * Declares managed mirrors of native RFID reader structures so the interop marshaller can copy
 * them to and from unmanaged memory field by field. Plain structs use C#'s default sequential
 * layout, and the unions use explicit offsets, so field order and width must match the native side
 * exactly. Embedded structs are laid out inline, while nint fields carry only addresses of
 * separately held buffers, usually beside a count or length field. Many structs end in reserved
 * slots, and every SizeConst is part of the layout, so changing one shifts sizes and offsets.
 */
using System.Runtime.InteropServices;
using rfid.api;

/// <summary>
/// The two ushorts take 4 bytes. On 64-bit, 4 bytes of padding follow so the first nint is
/// 8-aligned, then 15 pointer-sized slots come after; that is 128 bytes on 64-bit and 64 bytes on
/// 32-bit.
/// </summary>
internal struct BlockLockInfo 
{
	public ushort				blockLockStatus;	
	public ushort				rsvd1;				
	/// <summary>
	/// The reserved nint slots are pointer-sized, so their total width changes with process
	/// bitness, and removing or reordering any of them moves every later offset.
	/// </summary>
	public nint					reserved2;			
	public nint					reserved3;			
	public nint					reserved4;			
	public nint					reserved5;			
	public nint					reserved6;			
	public nint					reserved7;			
	public nint					reserved8;			
	public nint					reserved9;			
	public nint					reserved10;			
	public nint					reserved11;			
	public nint					reserved12;			
	public nint					reserved13;			
	public nint					reserved14;			
	public nint					reserved15;			
	public nint					reserved16;			
}

/// <summary>
/// Same outer shape as BlockLockInfo, but the first four bytes are split into byte, byte and
/// ushort. The leading count is a byte, so it can report at most 255.
/// </summary>
internal struct FujitsuBurstWriteResultNative 
{
	public byte					numberOfBytesNotWritten;	
	public byte					rsvd1;						
	public ushort				rsvd2;						
	public nint					reserved2;					
	public nint					reserved3;					
	public nint					reserved4;					
	public nint					reserved5;					
	public nint					reserved6;					
	public nint					reserved7;					
	public nint					reserved8;					
	public nint					reserved9;					
	public nint					reserved10;					
	public nint					reserved11;					
	public nint					reserved12;					
	public nint					reserved13;					
	public nint					reserved14;					
	public nint					reserved15;					
	public nint					reserved16;					
}

/// <summary>
/// Matches the burst-write result field for field, so both have the same size on a given platform.
/// </summary>
internal struct FujitsuBurstEraseResultNative 
{
	public byte					numberOfBytesNotErased;		
	public byte					rsvd1;						
	public ushort				rsvd2;						
	public nint					reserved2;					
	public nint					reserved3;					
	public nint					reserved4;					
	public nint					reserved5;					
	public nint					reserved6;					
	public nint					reserved7;					
	public nint					reserved8;					
	public nint					reserved9;					
	public nint					reserved10;					
	public nint					reserved11;					
	public nint					reserved12;					
	public nint					reserved13;					
	public nint					reserved14;					
	public nint					reserved15;					
	public nint					reserved16;					
}

/// <summary>
/// Only four reserved slots follow the two ushorts, so this embeds as 40 bytes on 64-bit (4 + 4
/// padding + 32) and 20 bytes on 32-bit. QtWriteAccess embeds it inline.
/// </summary>
internal struct QtControlBlock 
{
	public ushort				qtControlData;			
	public ushort				reserved1;					
	public nint					reserved2;					
	public nint					reserved3;					
	public nint					reserved4;					
	public nint					reserved5;					
}

/// <summary>
/// Shares the 4-byte head and 15 pointer-sized slots of BlockLockInfo, so both have the same size
/// on any one platform.
/// </summary>
internal struct ChangeConfigInfo 
{
	public ushort				ChangeConfigWord;		
	public ushort				rsvd1;						
	public nint					reserved2;					

	public nint					reserved3;					
	public nint					reserved4;					
	public nint					reserved5;					
	public nint					reserved6;					
	public nint					reserved7;					
	public nint					reserved8;					
	public nint					reserved9;					
	public nint					reserved10;					
	public nint					reserved11;					
	public nint					reserved12;					
	public nint					reserved13;					
	public nint					reserved14;					
	public nint					reserved15;					
	public nint					reserved16;					
}

internal struct AccessOperationResultNative 
{
	[MarshalAs(UnmanagedType.Struct)]
	public ContainedValue value;
	
	/// <summary>
	/// ByValArray inlines the elements in place of an array pointer, so this field adds two pointer
	/// widths to the struct.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
	public nint[]				reserved;
}

/// <summary>
/// On 64-bit, pAntennaList sits at 0, length at 8, then 4 bytes of padding put pAntennaOpList at
/// 16. Both pointers are copied as bare addresses, so the memory behind them must stay valid while
/// native code reads it.
/// </summary>
internal struct AntennaList 
{
	public nint					pAntennaList;				
	public uint					length;						
	public nint					pAntennaOpList;				

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
	public nint[]				reserved;
}

internal struct ServerInfoNative 
{
	public uint					timeout;					
	public RFID_VERSION			version;					
	public nint					secConnInfo;				

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				reserved;
}

/// <summary>
/// perform is declared as byte rather than bool, so it takes one byte instead of the four-byte BOOL
/// the marshaller uses for bool by default.
/// </summary>
internal struct StateAwareSingulationAction
{
	public byte				    perform;
	public INVENTORY_STATE	    inventoryState;
	public SL_FLAG				slFlag;
}

/// <summary>
/// The action struct is embedded inline after the two ushorts, so its alignment decides any padding
/// before it.
/// </summary>
internal struct SingulationControlNative 
{
	public SESSION				session;					
	public ushort				tagPopulation;				
	public ushort				tagTransitTimeMilliseconds;	
	
    [MarshalAs(UnmanagedType.Struct)]
    public StateAwareSingulationAction					stateAwareSingulationAction;

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				reserved;
}

/// <summary>
/// epcHAGTCConformance is a single byte and the reserved array that follows is pointer-aligned, so
/// the padding between them depends on bitness.
/// </summary>
internal struct RfModeTableEntry 
{
	public uint					modeIdentifer;              
	public DIVIDE_RATIO			divideRatio;				
	public uint					bdrValue;					
	public MODULATION			modulation;					
	public FORWARD_LINK_MODULATION forwardLinkModulationType; 
	public uint					pieValue;					
	public uint					minTariValue;				
	public uint					maxTariValue;				
	public uint					stepTariValue;				
	public SPECTRAL_MASK_INDICATOR spectralMaskIndicator;	
	public byte					epcHAGTCConformance;		

	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				reserved;
}

/// <summary>
/// The struct records only an address and an entry count, so whoever reads pTablesEntries must know
/// the entry layout.
/// </summary>
internal struct ProtocolTable 
{
	public ushort				protocolID;					
	public ushort				numEntries;					
	public nint					pTablesEntries;				
}

/// <summary>
/// A ushort followed directly by a pointer: on 64-bit, 6 bytes of padding put pUHFTables at offset
/// 8, and on 32-bit it sits at offset 4.
/// </summary>
internal struct RfModeTables 
{
	public ushort				numTables;					
	public nint					pUHFTables;
}

/// <summary>
/// Same ushort-plus-pointer shape and padding as RfModeTables.
/// </summary>
internal struct FixedFrequencyInfo 
{
	public ushort				numFreq;					
	public nint					pFreqList;					
}

/// <summary>
/// Has no named fields, only 32 pointer-sized slots: 256 bytes on 64-bit and 128 on 32-bit, held as
/// room inside ReaderCapsNative.
/// </summary>
internal struct PerAntennaSensitivityRange
{
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
	public nint[]				reserved;
}

internal struct VersionList 
{
	public ushort				numVersions;				
	public nint					pVersionList;				

	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				lpReserved;
}

/// <summary>
/// CharSet.Auto governs the two ByValTStr fields. On Windows they marshal as UTF-16, so each
/// 260-character field takes 520 bytes; elsewhere Auto uses one byte per character. Capability
/// flags are byte, so each stays one byte wide.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
internal struct ReaderCapsNative 
{
	
	[MarshalAs(UnmanagedType.Struct)]
	public StructInfoNative					structInfo;

	
	[MarshalAs(UnmanagedType.Struct)]
	public ReaderIdentifier					readerID;

	
	/// <summary>
	/// SizeConst counts characters including the terminator, so at most 259 characters survive and
	/// a longer string is truncated when marshalled to native.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
	public string				firmWareVersion;

	
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
	public string				modelName;

	public ushort				numAntennas;				
	public ushort				numGPIs;					
	public ushort				numGPOs;					

	public byte					utcClockSupported;			
	
	[MarshalAs(UnmanagedType.Struct)]
	public ReceiveSensitivityTable					receiveSensitivtyTable;		
	
	[MarshalAs(UnmanagedType.Struct)]
	public PerAntennaSensitivityRange					perAntennaReceiveSensitivtyRange;	
	public byte					blockEraseSupported;		
	public byte					blockWriteSupported;		
	public byte					stateAwareSingulationSupported;	
	public byte					recommissionSupported;		
	public byte					blockPermalockSupported;	
	public byte					writeUMISupported;			
	public byte					radioPowerControlSupported;	

	public ushort				maxNumOperationsInAccessSequence;	
	public ushort				maxNumPreFilters;				

	
	[MarshalAs(UnmanagedType.Struct)]
	public RfModeTables					rfModes;
	public ushort				countryCode;				
	public COMMUNICATION_STANDARD communicationStandard;	

	
	[MarshalAs(UnmanagedType.Struct)]
	public PowerValueTable					transmitPowerLevelTable;	
	public byte					hoppingEnabled;				

	
	[MarshalAs(UnmanagedType.Struct)]
	public FrequencyTableList					freqHopInfo;				
												
	
	[MarshalAs(UnmanagedType.Struct)]
	public FixedFrequencyInfo					fixedFreqInfo;				
	public byte					tagEventReportingSupported;	
	public byte					rssiFilterSupported;		
	public byte					NXPCommandsSupported;		
	public byte					tagLocationingSupported;	

	/// <summary>
	/// lpDutyCycleTable and lpVersions are bare addresses. The marshaller does not follow them, so
	/// their targets must be read separately, for example with Marshal.PtrToStructure.
	/// </summary>
	public nint					lpDutyCycleTable;			
	public byte					FujitsuCommandsSupported;	
	public byte					ImpinjCommandsSupported;	
	public nint					lpVersions;					

	public byte					PeriodicTagReportsSupported;		
	public byte					TagPhaseReportingSupported;			
	public byte					ZoneSuppported;				

	public byte					AntennaRFConfigSupported;			
	public byte					TagMovingStationarySupported;		

	/// <summary>
	/// The reserved tail mixes widths: 2 bytes, then three uints that may be preceded by alignment
	/// padding, then 24 pointer slots.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
	public byte[]				reserved1;

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
	public uint[]				reserved32;

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
	public nint[]				lpReserved;
}

/// <summary>
/// Two SystemTime values placed back to back form the UTC view inside SeenTimeUnion.
/// </summary>
internal struct TimeStampPair 
{
	public SystemTime					firstSeenTimeStamp;
	public SystemTime					lastSeenTimeStamp;
}

internal struct FirstSeenTime
{
	public SystemTime					firstSeenTimeStamp;
}

/// <summary>
/// Explicit layout puts both members at offset 0. The union is as large as its larger member, and
/// writing one view overwrites the other.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
internal struct SeenTimeUnion
{
	[FieldOffset(0)]
	public TagSeenTimestamps					upTime;
	[FieldOffset(0)]
	public TimeStampPair					utcTime;
}
/// <summary>
/// Single-timestamp counterpart of SeenTimeUnion, embedded by FrequencyReport.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
internal struct SeenTimeUnionFirst
{
	[FieldOffset(0)]
	public TagFirstSeen					upTime;
	[FieldOffset(0)]
	public FirstSeenTime					utcTime;
}

/// <summary>
/// pTagID and pMemoryBankData are addresses only. None of the bytes behind them are copied by the
/// marshaller, so they must be read using the matching length field.
/// </summary>
internal struct TagReport 
{
	
	[MarshalAs(UnmanagedType.Struct)]
	public StructInfoNative					structInfo;			
	public nint					pTagID;				
	public uint					tagIDLength;		
	public uint					tagIDAllocated;		
	public ushort				PC;					
	public uint					XPC;				
	public ushort				CRC;				
	public ushort				antennaID;			
	
	/// <summary>
	/// Whether seenTime is read as upTime or utcTime depends on the reader clock mode, for example
	/// as shown by utcClockSupported in ReaderCapsNative.
	/// </summary>
	[MarshalAs(UnmanagedType.Struct)]
	public SeenTimeUnion					seenTime;			
	/// <summary>
	/// peakRSSI is an sbyte, so it holds values from -128 to 127.
	/// </summary>
	public sbyte				peakRSSI;			
	public ushort				channelIndex;		
	public ushort				tagSeenCount;		
	public ACCESS_OPERATION_CODE opCode;			
	public ACCESS_OPERATION_STATUS opStatus;		
	public MEMORY_BANK			memoryBank;			
	public nint					pMemoryBankData;	
	public uint					memoryBankDataByteOffset;	
	public uint					memoryBankDataLength;		
	public uint					memoryBankDataAllocated;	
	public TAG_EVENT			tagEvent;			
	public SystemTime					tagEventTimeStamp;	
	public nint					lpLocation;			
	public nint					lpAccessOperationResult;	
	public ushort				transmitPort;		
	public ushort				receivePort;		
	public nint					lpZoneInformation;	
	public short				phaseInfo;			
	public byte					brandValid;			
	/// <summary>
	/// This single ushort is separate from the lpReserved array below.
	/// </summary>
	public ushort				reserved;			
	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public nint[]				lpReserved;
}

/// <summary>
/// Embeds SeenTimeUnionFirst, so only one timestamp is carried. Both RSSI fields are sbyte and
/// limited to -128..127.
/// </summary>
internal struct FrequencyReport
{
	[MarshalAs(UnmanagedType.Struct)]
	public StructInfoNative					structInfo;			
	[MarshalAs(UnmanagedType.Struct)]
	public SeenTimeUnionFirst					seenTime;			/* timestamp */
	public uint					frequency;			/* frequency index */			
	public uint					bandWidth;			/* frequency bandwidth in KHz*/			
	public sbyte				averagePeakRSSI;	/* in dBm */
	public sbyte				peakRSSI;			/* in dBm */	
	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				lpReserved;
}

/// <summary>
/// The three uints fill offsets 0 to 11. tagFields takes 12-13, the three flags take 14-16 and the
/// reserved bytes take 17-19, so lpReserved sits at 20 on 32-bit. On 64-bit, 4 bytes of padding
/// move it to 24.
/// </summary>
internal struct TagStorageSettingsNative 
{
	public uint					maxTagCount;			
	public uint					maxMemoryBankByteCount;	
	public uint					maxTagIDByteCount;		
	public ushort				tagFields;		
		
	public byte					enableAccessReports;		
	public byte					discardTagsOnInventoryStop;	
	public byte					enablePreFilters;			

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
	
	public byte[]				reserved;
	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
	public nint[]				lpReserved;
}

internal struct DisconnectionEvent 
{
	public DISCONNECTION_EVENT_TYPE eventInfo;

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				lpReserved;
}

/// <summary>
/// exceptionInfo is an inline 260-character buffer, and its byte width follows the platform
/// encoding chosen by CharSet.Auto.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
internal struct ReaderExceptionEvent 
{
	public READER_EXCEPTION_EVENT_TYPE exceptionType;

	
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
	public string				exceptionInfo;

	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				reserved;
}

internal struct AntennaEvent 
{
	public ushort				antennaID;	
	public ANTENNA_EVENT_TYPE	antennaEvent;

	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				reserved;
}

/// <summary>
/// port sits at 0 and eventInfo at 2. On 64-bit, padding then puts the reserved pointer array at
/// offset 8.
/// </summary>
internal struct GpiEvent 
{
	public ushort				port;		
	public byte					eventInfo;	
	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				reserved;
}

internal struct HandheldTriggerEvent 
{
	public HANDHELD_TRIGGER_EVENT_TYPE eventInfo;	

	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				reserved;
}

/// <summary>
/// alarmcode is 64 bits wide, so antennaID starts at offset 8.
/// </summary>
internal struct AlarmEvent 
{
	public ulong				alarmcode;	
	public ushort				antennaID;	
	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				reserved;
}

internal struct TemperatureAlarm 
{
	/// <summary>
	/// currentTemperature is a ushort, so values below zero cannot be carried in this field.
	/// </summary>
	public TEMPERATURE_SOURCE	sourceName;			
	public ushort				currentTemperature;	
	public ALARM_LEVEL			alarmLevel;			
	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				reserved;
}

/// <summary>
/// Two 4-byte floats with no padding make 8 bytes on every platform.
/// </summary>
internal struct TemperatureReading 
{
	public float				paTemp;			/* in degree Celsius */
	public float				ambientTemp;		/* in degree Celsius */
}

internal struct StateAwareParams 
{
	public TARGET				target;
	public STATE_AWARE_ACTION	stateAwareAction;
}

/// <summary>
/// Both members start at offset 0, so setting stateUnawareAction overwrites the start of
/// stateAwareParams, and the other way round. Only one member holds a meaningful value at a time.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
internal struct FilterActionParams
{
	[FieldOffset(0)]
	public StateAwareParams					stateAwareParams;
	[FieldOffset(0)]
	public STATE_UNAWARE_ACTION	stateUnawareAction;
}

/// <summary>
/// pTagPattern carries only an address, and its extent is given by tagPatternBitCount. A 12-bit
/// pattern, for example, needs 2 bytes behind the pointer.
/// </summary>
internal struct TagFilter 
{
	public MEMORY_BANK			memoryBank;				
	public nint					pTagPattern;			
	public ushort				tagPatternBitCount;		
	public ushort				bitOffset;				
	public FILTER_ACTION		filterAction;			
	
	[MarshalAs(UnmanagedType.Struct)]
	public FilterActionParams					filterActionParams;
	public TRUNCATE_ACTION		truncateAction;			
	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
	public nint[]				reserved;
}

/// <summary>
/// Pattern and mask each come as an address plus a separate bit count, so the two counts are
/// independent fields.
/// </summary>
internal struct TagPatternNative 
{
	public MEMORY_BANK			memoryBank;				
	public ushort				bitOffset;				
	public nint					pTagPattern;			
	public ushort				tagPatternBitCount;		
	public nint					pTagMask;				
	public ushort				tagMaskBitCount;		
	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				reserved;
}

/// <summary>
/// Both limits are sbyte, so each bound lies within -128..127.
/// </summary>
internal struct PeakRssiRange 
{
	public sbyte				peakRSSILowerLimit;		 
	public sbyte				peakRSSIUpperLimit;		
	public MATCH_RANGE			matchRange;				
	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				reserved;
}
  

/// <summary>
/// lpTagPatternA, lpTagPatternB and lpRSSIRangeFilter hold addresses only. The structures they
/// refer to must already be in unmanaged memory before this struct is passed, and 15 reserved slots
/// follow them.
/// </summary>
internal struct PostFilterNative 
{
	public StructInfoNative					structInfo;				
	public nint					lpTagPatternA;			
	public nint					lpTagPatternB;			
	public FILTER_MATCH_PATTERN matchPattern;			
	public nint					lpRSSIRangeFilter;		

	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
	public nint[]				reserved;				
}

/// <summary>
/// Both strings are inline 260-character buffers, so messages longer than 259 characters are cut
/// when marshalled.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
internal struct ErrorInfo  
{
	
	[MarshalAs(UnmanagedType.Struct)]
	public SystemTime					errorTimeStamp;			
	public RFIDResults			rfidStatusCode;			

	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
	public string				statusDesc;				

	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
	public string				vendorMessage;			
}

/// <summary>
/// offset and length are ushorts, so each is limited to 0..65535.
/// </summary>
internal struct ReadAccess 
{
	public MEMORY_BANK			memoryBank;			
	public ushort				offset;				
	public ushort				length;				
	public uint					accessPassword;		

	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				reserved;
}

/// <summary>
/// Unlike ReadAccess, a pointer sits between offset and length, so on 64-bit padding follows offset
/// to align pWriteData to 8 bytes.
/// </summary>
internal struct WriteAccess 
{
	public MEMORY_BANK			memoryBank;			
	public ushort				offset;				
	public nint					pWriteData;			
	public ushort				length;				
	public uint					accessPassword;		
	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				reserved;
}

/// <summary>
/// Same as WriteAccess without the memory bank and offset, so pWriteData is the first field.
/// </summary>
internal struct WriteDataAccess 
{
	public nint					pWriteData;			
	public ushort				length;				
	public uint					accessPassword;		
	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				reserved;
}

internal struct KillAccess 
{
	public uint					kilPassword;		
	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				reserved;
}

/// <summary>
/// The privilege array is inlined as five enum values in a row, each as wide as the enum's
/// underlying type, ahead of accessPassword.
/// </summary>
internal struct LockAccess 
{
	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
	public LOCK_PRIVILEGE[]		privilege;				
	public uint					accessPassword;			

	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				reserved;
}

internal struct BlockEraseAccess 
{
	public MEMORY_BANK			memoryBank;				
	public ushort				offset;					
	public ushort				length;					
	public uint					accessPassword;			

	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				reserved;
}

/// <summary>
/// opParams is untyped, so nothing in this struct ties the memory it addresses to the layout that
/// opCode implies.
/// </summary>
internal struct OpCodeParams  
{
	public ACCESS_OPERATION_CODE opCode;				
	public nint					opParams;				

	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				reserved;
}

internal struct RecommissionOperation  
{
	public uint					killPassword;			

	public RECOMMISSION_OPERATION_CODE opCode;			

	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				reserved;
}

/// <summary>
/// byteOffset and byteCount are ushorts, and pMask is a bare address whose extent is kept in
/// maskLength.
/// </summary>
internal struct BlockPermalockAccess  
{
	public MEMORY_BANK			memoryBank;				
	public byte					readLock;				
	public ushort				byteOffset;				
	public ushort				byteCount;				
	public uint					accessPassword;			
	public nint					pMask;					
	public ushort				maskLength;				

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				reserved;
}

internal struct EasStateAccess 
{
	public uint					accessPassword;			
	public byte					EASState;				

	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				reserved;
}

internal struct NxpReadProtectAccess 
{
	public uint					accessPassword;			
	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				reserved;
}

internal struct NxpResetReadProtectAccess 
{
	public uint					accessPassword;			
	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				reserved;
}

/// <summary>
/// Unlike ChangeConfigInfo, the password comes before the config word here, so the two layouts are
/// not interchangeable.
/// </summary>
internal struct ChangeConfigAccess 
{
	public uint					accessPassword;			
	public ushort				ChangeConfigWord;		

	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				reserved;
}

/// <summary>
/// The reserved slots here are pointer-sized, unlike the uint reserved slots in
/// FujitsuChangeBlockLockAccess.
/// </summary>
internal struct FujitsuChangeWordLockAccess 
{
	public MEMORY_BANK			memoryBankName;			
	public ushort				byteOffset;				
	public byte					payloadAction;			
	public byte					payloadMask;			
	public uint					blockGroupPassword;		

	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
	public nint[]				reserved;
}

/// <summary>
/// In this struct payloadAction and payloadMask are 16 bits wide, while in FujitsuChangeWordLockAccess they
/// are 8 bits, so the two structs are not interchangeable.
/// </summary>
internal struct FujitsuChangeBlockLockAccess 
{
	public byte					blockGroupOffset;		
	public ushort				payloadAction;			
	public ushort				payloadMask;			
	public uint					blockGroupPassword;		

	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
	public uint[]				reserved;
}

/// <summary>
/// reserved is two uints, 8 bytes on every platform, unlike the nint reserved arrays used
/// elsewhere.
/// </summary>
internal struct FujitsuReadBlockLockAccess 
{
	public byte					blockGroupOffset;		

	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
	public uint[]				reserved;
}

/// <summary>
/// pBurstWriteData follows the ushort byteOffset, so on 64-bit padding aligns it to 8 bytes, and
/// its ushort length comes after it.
/// </summary>
internal struct BurstWriteAccess
{
	public MEMORY_BANK			memoryBank;				
	public ushort				byteOffset;				
	public nint					pBurstWriteData;		
	public ushort				burstWriteDataLength;	
	public uint					accessPassword;			
		
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
	public nint[]				reserved;
}

internal struct BurstEraseAccess 
{
	public MEMORY_BANK			memoryBank;				
	public ushort				byteOffset;				
	public ushort				burstEraseLength;		
	public uint					accessPassword;			

	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
	public nint[]				reserved;
}

/// <summary>
/// The single offset byte is followed by 3 bytes of padding, so newPassword sits 4-aligned at
/// offset 4.
/// </summary>
internal struct ChangePasswordAccess 
{
	public byte					blockOrAreaGroupOffset;	
	public uint					newPassword;			
	public uint					currentPassword;		

	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
	public nint[]				reserved;
}

/// <summary>
/// Field for field the same layout as FujitsuAreaWriteLockAccess, so values copy directly between
/// the two.
/// </summary>
internal struct FujitsuAreaReadLockAccess 
{
	public byte					areaGroupOffset;		
	public ushort				payloadAction;			
	public ushort				payloadMask;			
	public uint					areaGroupPassword;		
	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
	public nint[]				reserved;
}

internal struct FujitsuAreaWriteLockAccess 
{
	public byte					areaGroupOffset;		
	public ushort				payloadAction;			
	public ushort				payloadMask;			
	public uint					areaGroupPassword;		
	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
	public nint[]				reserved;
}

/// <summary>
/// Same as the area write lock without the password: only the offset byte and payloadAction come
/// before reserved.
/// </summary>
internal struct FujitsuAreaWriteLockWoPasswordAccess 
{
	public byte					areaGroupOffset;		
	public ushort				payloadAction;			
	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
	public nint[]				reserved;
}

/// <summary>
/// accessPassword is internal rather than public; that does not change marshalling, which still follows
/// field order.
/// </summary>
internal struct QtReadAccess
{
	internal uint				accessPassword;
	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				reserved;
}

/// <summary>
/// qtPersist is one byte, and the embedded QtControlBlock contains pointers, so it is
/// pointer-aligned and padding follows qtPersist.
/// </summary>
internal struct QtWriteAccess 
{
	public uint					accessPassword;			
	public byte					qtPersist;				
	public QtControlBlock					qtData;					

	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				reserved;
}

/// <summary>
/// antennaStopTrigger is embedded inline after the port pair, and 32 reserved pointer slots follow
/// it.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
internal struct AntennaRfConfigNative 
{
	public ushort				transmitPowerIndex;		
	public ushort				receiveSensitivityIndex;	
	public ushort				transmitFrequencyIndex;	
	public uint					rfModeTableIndex;		
	public uint					tari;					
	public ushort				transmitPort;			
	public ushort				receivePort;			
	public AntennaStopTriggerInfo					antennaStopTrigger;		

	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
	public nint[]				reserved;
}

/// <summary>
/// zoneName is inline. lpAntennaConfigurarations and lpzoneGlobalAntennaConfig are bare addresses,
/// with antennaCount kept beside them as a plain uint.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
internal struct ZoneConfigNative 
{
	
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
	public string				zoneName;				

	public uint					antennaCount;			
	public nint					lpAntennaConfigurarations;	
	public nint					lpzoneGlobalAntennaConfig;	
	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				reserved;
}

/// <summary>
/// zoneID comes before an inline 260-character name, so under UTF-16 the name starts at offset 2
/// and spans 520 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
internal struct TagZoneInfoNative 
{
	public ushort				zoneID;					

	
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
	public string				zoneName;				

	
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public nint[]				reserved;
}

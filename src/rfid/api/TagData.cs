/*
 * Describes one tag read and its related results as plain data holders: each value sits in an
 * internal field, so code in the same assembly can fill it directly, and is exposed through a
 * public property. Many helper classes expose only getters or have internal constructors, so
 * outside code can read them but only this assembly can create or fill them. The TagData
 * constructor builds a SeenTime and a LocationInfo up front, while AccessOperationResult,
 * TagZoneInfo and AntennaPortInfo stay null until assigned. SeenTime pairs an UpTime with UInt64
 * counters and a UTCTime with DateTime values, and the two XPC words share one packed UInt32.
 */
using System;
using System.Net.Sockets;

namespace rfid.api
{
   /// <summary>
   /// Provides information about a detected tag.
   /// </summary>
   public class TagData
   {
      internal String tagId;

      internal UInt32 tagIdAllocated;

      internal UInt16 pc;

      /// <summary>
      /// Both XPC words live in this one value, word 1 in the low 16 bits and word 2 in the high 16
      /// bits; XPC_W1 and XPC_W2 read and write the halves.
      /// </summary>
      internal UInt32 xpcWord;

      internal UInt16 crc;

      internal UInt16 antennaId;

      /// <summary>
      /// Signed byte, so the reported peak RSSI is limited to -128 through 127.
      /// </summary>
      internal SByte peakRssi;

      internal UInt16 channelIndex;

      internal UInt16 tagSeenCount;

      internal ACCESS_OPERATION_CODE opCode;

      internal ACCESS_OPERATION_STATUS opStatus;

      internal MEMORY_BANK memoryBank;

      internal String memoryBankData;

      internal UInt32 memoryBankDataOffset;

      internal UInt32 memoryBankDataAllocated;

      internal TAG_EVENT tagEvent;

      internal DateTime tagEventTimeStamp;

      internal Boolean containsLocationInfo;

      internal TagZoneInfo tagZoneInfo;

      internal AntennaPortInfo antennaPortInfo;

      internal Int16 phaseInfo;
      
      internal Byte brandValid;

      /// <summary>
      /// The constructor leaves this null, and AccessOperationResult has an internal constructor,
      /// so only this assembly can supply one; readers must null-check it.
      /// </summary>
      public AccessOperationResult AccessOperationResult;

      public LocationInfo LocationInfo;

      /// <summary>
      /// Created in the constructor, but it is a public field, so callers can replace it or set it
      /// to null.
      /// </summary>
      public SeenTime SeenTime;

      public Int32 AccessOptErrorCode;

      /// <summary>
      /// Only SeenTime and LocationInfo are built here; TagZoneInfo, AntennaPortInfo and
      /// AccessOperationResult are still null, and the reference-type fields tagId and
      /// memoryBankData are null until set.
      /// </summary>
      public TagData()
      {
         SeenTime = new SeenTime();
         LocationInfo = new LocationInfo();
      }

      public Boolean ContainsLocationInfo
      {
         get { return containsLocationInfo; }
         set { containsLocationInfo = value; }
      }

      public String TagID
      {
         get { return tagId; }
         set { tagId = value; }
      }

      public UInt32 TagIDAllocated
      {
         get { return tagIdAllocated; }
         set { tagIdAllocated = value; }
      }

      public UInt16 PC
      {
         get { return pc; }
         set { pc = value; }
      }
      
      public Byte BrandValid
      {
         get { return brandValid; }
         set { brandValid = value; }
      }
      
      /// <summary>
      /// The low 16 bits of xpcWord are word 1; e.g. xpcWord 0x12345678 gives XPC_W1 0x5678. The
      /// setter replaces only the low half of xpcWord and keeps the upper half
      /// that XPC_W2 reads.
      /// </summary>
      public UInt16 XPC_W1
      {
         get { return (UInt16)(xpcWord & 0x0000FFFF); }
         // The AND clears the old low half before the OR. Without it old and new bits would merge:
         // an old low half of 0x00FF with a new value of 0xFF00 would give 0xFFFF.
         set { xpcWord = (xpcWord & 0xFFFF0000) | value; }
      }

      /// <summary>
      /// The high 16 bits of xpcWord are word 2; e.g. xpcWord 0x12345678 gives XPC_W2 0x1234. The
      /// setter writes value into the high half and keeps the low half that XPC_W1
      /// reads.
      /// </summary>
      public UInt16 XPC_W2
      {
         get { return (UInt16)((xpcWord >> 16) & 0x0000FFFF); }
         // The value is widened to UInt32 before the shift, so its bits move into positions 16 to
         // 31. For example, 0x1234 becomes 0x12340000 and is then ORed with the preserved low
         // half.
         set { xpcWord = (xpcWord & 0x0000FFFF) | ((UInt32)value << 16); }
      }

      public UInt16 CRC
      {
         get { return crc; }
         set { crc = value; }
      }

      public UInt16 AntennaID
      {
         get { return antennaId; }
         set { antennaId = value; }
      }

      public SByte PeakRSSI
      {
         get { return peakRssi; }
         set { peakRssi = value; }
      }

      public UInt16 ChannelIndex
      {
         get { return channelIndex; }
         set { channelIndex = value; }
      }

      public UInt16 TagSeenCount
      {
         get { return tagSeenCount; }
         set { tagSeenCount = value; }
      }

      public ACCESS_OPERATION_CODE OpCode
      {
         get { return opCode; }
         set { opCode = value; }
      }

      public ACCESS_OPERATION_STATUS OpStatus
      {
         get { return opStatus; }
         set { opStatus = value; }
      }

      public MEMORY_BANK MemoryBank
      {
         get { return memoryBank; }
         set { memoryBank = value; }
      }

      public String MemoryBankData
      {
         get { return memoryBankData; }
         set { memoryBankData = value; }
      }

      public UInt32 MemoryBankDataOffset
      {
         get { return memoryBankDataOffset; }
         set { memoryBankDataOffset = value; }
      }

      public UInt32 MemoryBankDataAllocated
      {
         get { return memoryBankDataAllocated; }
         set { memoryBankDataAllocated = value; }
      }

      public TAG_EVENT TagEvent
      {
         get { return tagEvent; }
         set { tagEvent = value; }
      }

      public DateTime TagEventTimeStamp
      {
         get { return tagEventTimeStamp; }
         set { tagEventTimeStamp = value; }
      }

      public TagZoneInfo TagZoneInfo
      {
         get { return tagZoneInfo; }
         set { tagZoneInfo = value; }
      }

      public AntennaPortInfo AntennaPortInfo
      {
         get { return antennaPortInfo; }
         set { antennaPortInfo = value; }
      }

      public Int16 PhaseInfo
      {
         get { return phaseInfo; }
         set { phaseInfo = value; }
      }
   }
   
   /// <summary>
   /// The constructor is internal and the getter has no setter, so only this assembly can create it
   /// or change relativeDistance; it starts at 0.
   /// </summary>
   public class LocationInfo
   {
      internal Int16 relativeDistance;
      
      internal LocationInfo()
      {
         relativeDistance = 0;
      }

      public Int16 RelativeDistance
      {
         get { return relativeDistance; }
      }
   }
   
   /// <summary>
   /// Only SeenTime is a public field. The survey readings are get-only and filled through the
   /// internal fields, so they read as 0 until set.
   /// </summary>
   public class RFSurveyData
   {
      public SeenTime SeenTime;
      
      internal Int16 averagePeakRssi;

      internal Int16 peakRssi;

      internal UInt32 frequency;

      internal UInt32 bandWidth;

      public RFSurveyData()
      {
         SeenTime = new SeenTime();
      }
      
      public Int16 AveragePeakRSSI
      {
         get { return averagePeakRssi; }
      }
      
      public Int16 PeakRSSI
      {
         get { return peakRssi; }
      }

      public UInt32 Frequency
      {
         get { return frequency; }
      }
      public UInt32 BandWidth
      {
         get { return bandWidth; }
      }
   }
   
   /// <summary>
   /// The public constructor sets zone 0 and an empty name, so ZoneName is never null on a freshly
   /// built instance. Both values can be changed only from inside this assembly.
   /// </summary>
   public class TagZoneInfo
   {
      internal UInt16 zoneId;
      
      internal String zoneName;

      public TagZoneInfo()
      {
         zoneId = 0;
         
         zoneName = "";
      }
      public UInt16 ZoneID
      {
         get { return zoneId; }
      }
      public String ZoneName
      {
         get { return zoneName; }
      }
   }
   
   /// <summary>
   /// Unlike most holders here, both ports have public setters, so callers can change them; both
   /// start at 0.
   /// </summary>
   public class AntennaPortInfo
   {
      internal UInt16 transmitPort;
      
      internal UInt16 receivePort;

      public AntennaPortInfo()
      {
         transmitPort = 0;
         
         receivePort = 0;
      }
      public UInt16 TransmitPort
      {
         set { transmitPort = value; }
         get { return transmitPort; }
      }
      public UInt16 ReceivePort
      {
         set { receivePort = value; }
         get { return receivePort; }
      }
   }

   /// <summary>
   /// All five result slots start null. A reader has to test each slot for null before using it.
   /// </summary>
   public class AccessOperationResult 
   {
      public FujitsuReadBlockLockResult FujitsuReadBlockLockResult;

      public FujitsuBurstWriteResult FujitsuBurstWriteResult;

      public FujitsuBurstEraseResult FujitsuBurstEraseResult;

      public Impinj.QTData ImpinjQTData;

      public NXP.ChangeConfigResult NXPChangeConfigResult;

      internal AccessOperationResult()
      {
         FujitsuReadBlockLockResult = null;
         FujitsuBurstWriteResult = null;
         FujitsuBurstEraseResult = null;
         ImpinjQTData = null;
         NXPChangeConfigResult = null;
      }
   }

   /// <summary>
   /// Holds the block lock status as a raw UInt16, 0 until this assembly sets the internal field.
   /// </summary>
   public class FujitsuReadBlockLockResult 
   {
      internal UInt16 blockLockStatus;
      internal FujitsuReadBlockLockResult()
      {
          blockLockStatus = 0;
      }

      public UInt16 BlockLockStatus
      {
         get { return blockLockStatus; }
      }
   }

   /// <summary>
   /// Holds the count of bytes a burst write did not write; it reads 0 unless this assembly sets
   /// the field.
   /// </summary>
   public class FujitsuBurstWriteResult
   {
      internal Byte numberOfBytesNotWritten;

      internal FujitsuBurstWriteResult()
      {
          numberOfBytesNotWritten = 0;
      }

      public Byte NumberOfBytesNotWritten
      {
         get { return numberOfBytesNotWritten; }
      }
   }

   /// <summary>
   /// Holds the count of bytes a burst erase did not erase; it reads 0 unless this assembly sets
   /// the field.
   /// </summary>
   public class FujitsuBurstEraseResult 
   {
       internal Byte numberOfBytesNotErased;

       internal FujitsuBurstEraseResult()
       {
           numberOfBytesNotErased = 0;
       }

      public Byte NumberOfBytesNotErased
      {
         get { return numberOfBytesNotErased; }
      }
   }

   /// <summary>
   /// Both clock objects are created once in the constructor and exposed through get-only
   /// properties. The objects themselves can't be swapped, but their timestamps can be changed
   /// through the UpTime and UTCTime setters.
   /// </summary>
   public class SeenTime
   {
      private UpTime up_time;
      private UTCTime utc_time;

      internal SeenTime()
      {
          up_time = new UpTime();
          utc_time = new UTCTime();
      }

      public UpTime UpTime
      {
         get { return up_time; }
      }

      public UTCTime UTCTime
      {
         get { return utc_time; }
      }
   }

   /// <summary>
   /// The constructor sets nothing, so both counters start at 0 until assigned.
   /// </summary>
   public class UpTime
   {
       internal UInt64 firstSeenTimeStamp;
       internal UInt64 lastSeenTimeStamp;

      internal UpTime()
      {
      }

       public UInt64 FirstSeenTimeStamp
      {
         get { return firstSeenTimeStamp; }
         set { firstSeenTimeStamp = value; }
      }

       public UInt64 LastSeenTimeStamp
      {
         get { return lastSeenTimeStamp; }
         set { lastSeenTimeStamp = value; }
      }
   }

   public class UTCTime
   {
      internal DateTime firstSeenTimeStamp;
      internal DateTime lastSeenTimeStamp;
      
      internal UTCTime()
      {
         // new DateTime() equals default(DateTime), which is DateTime.MinValue, so unset
         // timestamps read as that value rather than any real time.
         firstSeenTimeStamp = new DateTime();
         lastSeenTimeStamp = new DateTime();
      }

      public DateTime FirstSeenTimeStamp
      {
         get { return firstSeenTimeStamp; }
         set { firstSeenTimeStamp = value; }
      }

      public DateTime LastSeenTimeStamp
      {
         get { return lastSeenTimeStamp; }
         set { lastSeenTimeStamp = value; }
      }
   }
}

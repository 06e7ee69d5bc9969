/*
 * Holds the data reported for one tag read as a mutable object: tag ID, PC and XPC words, CRC,
 * RSSI, phase, channel, seen count, timestamps, and the result of an access operation with its
 * memory bank data. Most properties simply pass through to internal fields, and code in the same
 * assembly can also set those fields directly. Both XPC words are stored in one 32-bit field,
 * split into its low and high halves. Setting TagID is the only change that raises
 * PropertyChanged.
 */
using System;
using System.ComponentModel;

namespace Zebra.NGE.API
{
    /// <summary>
    /// Wrapper for Tag Data structure. Extra class used instead of struct directly to
    ///  future-proof for possible future modifications. 
    /// </summary>
    public class TagData
    {
        /// <summary>
        /// Backing field for TagID; a write straight to this field skips the PropertyChanged
        /// notification that the TagID setter raises.
        /// </summary>
        internal string TagIdentifier;
        /// <summary>
        /// Exposed only through the read-only TagIDAllocated property, so only code inside the
        /// assembly can set it.
        /// </summary>
        internal UInt32 AllocatedTagId;
        internal UInt16 PcValue;
        /// <summary>
        /// Packs both XPC words into one value: the low 16 bits are XPCW1 and the high 16 bits are
        /// XPCW2. For example, 0x12345678 reads as XPCW1 = 0x5678 and XPCW2 = 0x1234.
        /// </summary>
        internal UInt32   XpcWord;
        internal UInt16   CrcValue;
        internal UInt16 OlioIdValue;
        /// <summary>
        /// DateTime fields default to DateTime.MinValue until something assigns them.
        /// </summary>
        internal DateTime EventTimeStampValue;
        internal Int16    PhaseInfoValue;
        internal byte     BrandValidValue;
        /// <summary>
        /// Signed byte, so the stored RSSI is limited to the range -128 to 127.
        /// </summary>
        internal SByte    PeakRssiValue;
        internal UInt16 ChannelIndexValue;
        internal UInt16 SeenCountValue;
        internal DateTime UiSeenTimeValue;
        internal ACCESS_OPERATION_CODE OpCodeValue;
        internal ACCESS_OPERATION_STATUS AccessOperationStatusValue;
        internal MEMORY_BANK MemoryBankValue;
        internal string MemoryBankDataValue;
        public Int32 AccessOptErrorCode;
        /// <summary>
        /// Public field that also backs MemoryBankDataOffset, so writing through either route
        /// changes the same value.
        /// </summary>
        public UInt32 m_nMemoryBankDataOffset;
        internal UInt16 AuxiliaryWordValue;
        /// <summary>
        /// A separate public field; nothing in this class links it to UISeenTime or
        /// TagEventTimeStamp.
        /// </summary>
        public DateTime SeenTime;

        /// <summary>
        /// Leaves every field at its default: strings are null, numbers and enums are zero, and
        /// timestamps are DateTime.MinValue.
        /// </summary>
        public TagData()
        {
        }

        /// <summary>
        /// Read/write property.
        /// </summary>
        /// <returns>
        /// The tag ID.
        /// </returns>
        public string TagID
        {
            get
            {
                return TagIdentifier;
            }
            set
            {
                TagIdentifier = value;
                // The event fires after the value is stored, so handlers that read TagID see the
                // new value. It fires even when the new value equals the old one.
                RaisePropertyChanged("TagID");
            }
        }

        /// <summary>
        /// Read only property.
        /// </summary>
        public UInt32 TagIDAllocated
        {
            get
            {
                return AllocatedTagId;
            }
        }

        /// <summary>
        /// Raised only from the TagID setter; every other property changes without notice.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string strPropertyName)
        {
            // With no subscribers the event is null, and the setter then just stores the value.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(strPropertyName));
            }
        }

        /// <summary>
        /// Read/write property
        /// </summary>
        /// <returns>
        /// the PC word
        /// </returns>
        public UInt16 PC
        {
            get
            {
                return PcValue;
            }
            set
            {
                PcValue = value;
            }
        }

        public UInt16 XPCW1
        {
            get
            {
                // Masks off the high half and keeps only the low 16 bits.
                return (UInt16)(this.XpcWord & 0xFFFF);
            }
            // The setter replaces only the low half and keeps the upper half that XPCW2 reads.
            set
            {
                // Example: if XpcWord is 0x12345678 and the value is 0x00AB, the result is
                // 0x123400AB.
                this.XpcWord = (this.XpcWord & 0xFFFF0000) | value;
            }
        }

        public UInt16 XPCW2
        {
            get
            {
                // Shifts the high half down; XPCW2 has no setter, so it changes only through
                // XpcWord inside the assembly.
                return (UInt16)((this.XpcWord >> 16) & 0xFFFF);
            }
        }

        /// <summary>
        /// Read/write property
        /// </summary>
        /// <returns>
        /// the CRC of the tag
        /// </returns>
        public UInt16 CRC
        {
            get
            {
                return CrcValue;
            }
           set
            {
                CrcValue = value;
            }
        }

        public UInt16 OlioID
        {
            get
            {
                return OlioIdValue;
            }
            set
            {
                OlioIdValue = value;
            }
        }

        /// <summary>
        /// Read/write property
        /// </summary>
        /// <returns>
        /// The UI-seen time
        /// </returns>
        public DateTime UISeenTime
        {
            get
            {
                return UiSeenTimeValue ;
            }
            set
            {
                UiSeenTimeValue = value;
            }
        }

       
        /// <summary>
        /// Read/write property
        /// </summary>
        /// <returns>
        /// The RSSI of the tag
        /// </returns>
        public SByte PeakRSSI
        {
            get
            {
                return PeakRssiValue;
            }
            set
            {
                PeakRssiValue = value;
            }
        }

        /// <summary>
        /// Read/write property
        /// </summary>
        /// <returns>
        /// The channel index at the time the tag was seen
        /// </returns>
        public UInt16 ChannelIndex
        {
            get
            {
                return ChannelIndexValue;
            }
            set
            {
                ChannelIndexValue = value;
            }
        }

        /// <summary>
        /// Read/write property
        /// </summary>
        public UInt16 TagSeenCount
        {
            get
            {
                return SeenCountValue;
            }
            set
            {
                SeenCountValue = value;
            }
        }

        /// <summary>
        /// Internal accessor for AuxiliaryWordValue; applications have no access to this value.
        /// </summary>
        internal UInt16  AuxiliaryWord
        {
            get
            {
                return AuxiliaryWordValue;
            }
            set
            {
                AuxiliaryWordValue = value;
            }
        }

        public DateTime TagEventTimeStamp
        {
            get
            {
                return EventTimeStampValue;
            }
            set
            {
                EventTimeStampValue = value;
            }
        }

        /// <summary>
        /// Read/write property
        /// </summary>
        /// <returns>
        /// The Phase information of the RF waveform.
        /// </returns>
        public Int16 PhaseInfo
        {
            get
            {
                return PhaseInfoValue;
            }
            set
            {
                PhaseInfoValue = value;
            }
        }

        public byte BrandValid
        {
            get
            {
                return BrandValidValue;
            }
            set
            {
                BrandValidValue = value;
            }
        }

        public MEMORY_BANK MemoryBank
        {
            get
            {
                return MemoryBankValue;
            }
            set
            {
                MemoryBankValue = value;
            }
        }

        public ACCESS_OPERATION_CODE OpCode
        {
            get
            {
                return OpCodeValue;
            }
            set
            {
                OpCodeValue = value;
            }
        }

        public ACCESS_OPERATION_STATUS ACCESS_OPERATION_STATUS
        {
            get
            {
                return AccessOperationStatusValue;
            }
            set
            {
                AccessOperationStatusValue = value;
            }
        }

        public string MemoryBankData
        {
            get
            {
                return MemoryBankDataValue;
            }
            set
            {
                MemoryBankDataValue = value;
            }
        }

        /// <summary>
        /// Reads and writes the public m_nMemoryBankDataOffset field directly.
        /// </summary>
        public UInt32 MemoryBankDataOffset
        {
            get
            {
                return m_nMemoryBankDataOffset;
            }

            set
            {
                m_nMemoryBankDataOffset = value;
            }
        }
    }
}

using System;

namespace Zebra.NGE.API
{
    /// <summary>
    /// Sizing and content settings for the tag store.
    /// </summary>
    public class TagStorageSettings
    {
        /// <summary>
        /// Defaults used by the parameterless constructor: 4096 tags, 64 memory-bank bytes and 12
        /// tag-ID bytes.
        /// </summary>
        private const UInt32 DefaultMaxTagCount = 4096;
        private const UInt32 DefaultMaxMemoryBankByteCount = 64;
        private const UInt32 DefaultMaxTagIDByteCount = 12;
        
        private UInt32 uMaxTagCount;
        private UInt32 uMaxSizeMemoryBank;
        private UInt32 uMaxTagIDLength;
        private TAG_FIELD tfTagFields;
        
        /// <summary>
        /// if set to TRUE, sends ACCESS OPERATIONS report along with every tag report
        /// </summary>
        private Boolean bEnableAccessReports;
        /// <summary>
        /// Never set by any constructor, so it is false until DiscardTagsOnInventoryStop is
        /// assigned.
        /// </summary>
        private Boolean discardBufferedTagsOnInventoryStop;

        public TagStorageSettings()
        {
            uMaxTagCount = DefaultMaxTagCount;
            uMaxSizeMemoryBank = DefaultMaxMemoryBankByteCount;
            uMaxTagIDLength = DefaultMaxTagIDByteCount;
            tfTagFields = TAG_FIELD.ALL_TAG_FIELDS;
            bEnableAccessReports = false;
        }

        /// <summary>
        /// Leaves access reports at false and includes all tag fields; use the five-argument form
        /// to change those.
        /// </summary>
        public TagStorageSettings( UInt32 maxTagCount,
                                        UInt32 maxSizeMemoryBank,
                                        UInt32 maxTagIDByteCount )
        {
            // No range checks are made; zero and any other UInt32 value are stored as given.
            uMaxTagCount = maxTagCount;
            uMaxSizeMemoryBank = maxSizeMemoryBank;
            uMaxTagIDLength = maxTagIDByteCount;
            tfTagFields = TAG_FIELD.ALL_TAG_FIELDS;
        }

        /// <summary>
        /// Sets every option except discarding tags on inventory stop, which stays false.
        /// </summary>
        public TagStorageSettings( UInt32 maxTagCount,
                                        UInt32 maxMemoryBankByteCount,
                                        UInt32 maxTagIDByteCount,
                                        TAG_FIELD tagFields,
                                        Boolean enableAccessReports )
        {
            uMaxTagCount = maxTagCount;
            uMaxSizeMemoryBank = maxMemoryBankByteCount;
            uMaxTagIDLength = maxTagIDByteCount;
            tfTagFields = tagFields;
            bEnableAccessReports = enableAccessReports;
        }

        /// <summary>
        /// Read - write property
        /// </summary>
        /// <returns>
        /// the maximum number of tags to store in the tag memory
        /// </returns>
        public UInt32 MaxTagCount
        {
            get
            {
                return uMaxTagCount;
            }
            set
            {
                uMaxTagCount = value;
            }
        }

        /// <summary>
        /// Read/write property
        /// </summary>
        /// <returns>
        /// the maximum size of all the memory banks of the Tag. 
        /// </returns>
        public UInt32 MaxSizeMemoryBank
        {
            get
            {
                return uMaxSizeMemoryBank;
            }
            // Stored as given with no limit check; the default is 64 bytes.
            set
            {
                uMaxSizeMemoryBank = value;
            }
        }

        /// <summary>
        /// Read/write property
        /// </summary>
        /// <returns>
        /// The tag ID length in bytes to capture in memory. 
        /// </returns>
        public UInt32 MaxTagIDLength
        {
            get
            {
                return uMaxTagIDLength;
            }
            // Length in bytes, not characters; the default is 12.
            set
            {
                uMaxTagIDLength = value;
            }
        }

        /// <summary>
        /// Read/write property
        /// </summary>
        /// <returns>
        /// The value of the TAG_FIELD
        /// </returns>
        public TAG_FIELD TagFields
        {
            get
            {
                return tfTagFields;
            }
            set
            {
                tfTagFields = value;
            }
        }

        /// <summary>
        /// Read/write property
        /// </summary>
        /// <returns>
        /// Whether access reports are enabled or not for this tag memory
        /// </returns>
        public Boolean EnableAccessReports
        {
            get
            {
                return bEnableAccessReports;
            }
            set
            {
                bEnableAccessReports = value;
            }
        }

        /// <summary>
        /// DiscardBufferedTagsOnInventoryStop is true if the in
        /// flight and buffered tags should be discarded when an inventory
        /// operation is stopped.
        /// </summary>
        public bool DiscardTagsOnInventoryStop
        {
            get
            {
                return discardBufferedTagsOnInventoryStop;
            }
            set
            {
                discardBufferedTagsOnInventoryStop = value;
            }
        }
    }

}

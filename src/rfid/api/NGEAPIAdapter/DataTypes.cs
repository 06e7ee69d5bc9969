using System.Collections.Generic;
using System.Collections;

namespace rfid.api.NGEAPIAdapter
{
    /// <summary>
    /// Constants: C# Constants 
    /// </summary>
    class Constants
    {
        /// <summary>
        /// Regulatory domain indices; the values must match the native driver's numbering and
        /// cannot be renumbered.
        /// </summary>
        public const int DOMAIN_ETSI_302_208_STD_INDEX_NEWETSI_GENERIC = 2;
        public const int DOMAIN_FCC_Part_15_STD_INDEX_KOREA_FHSS = 4;
        public const int DOMAIN_ETSI_302_208_STD_INDEX_HONG_KONG_1 = 6;

        /** Support for JAPAN with LBT is specified by using DOMAIN_STD_INDEX_Japan_LBT. */
        public const int DOMAIN_STD_INDEX_Japan_Generic = 12;
        public const int DOMAIN_STD_INDEX_Japan_LBT = 18; //support for japan LBT
        public const int DOMAIN_STD_INDEX_Israel = 22; //support for Israel
        public const int DOMAIN_STD_INDEX_Vietnam_ETSI = 24; //support for Vietnam ETSI
        public const int DOMAIN_STD_INDEX_India = 25; //support for India
        public const int DOMAIN_STD_INDEX_LAOS_ETSI = 28; //support for Laos ETSI
        public const int DOMAIN_STD_INDEX_CAMBODIA_ETSI = 31; //support for Cambodia ETSI
    }

    #region freq hop info

    /// <summary>
    /// Structure class for dc Percentage
    /// </summary>
    class dcPercentageT
    {
        private byte dcPercentage;
    }

    /// <summary>
    /// Structure class for frequency hop info
    /// </summary>
    class FreqHopInfoT
    {
        public ushort numTables;
        /// <summary>
        /// numTables is set separately and does not follow pFreqTables.Count automatically.
        /// </summary>
        public List<FREQ_HOP_TABLE> pFreqTables = new List<FREQ_HOP_TABLE>();
    }

    /// <summary>
    /// Structure class for frequency hop table
    /// </summary>
    class FREQ_HOP_TABLE
    {
        public ushort hopTableID;
        public ushort numFreq;
        /// <summary>
        /// FreqList has no initializer, so it stays null until it is assigned.
        /// </summary>
        public List<uint> FreqList;
    }

    /// <summary>
    /// Structure class for fixed frequency info
    /// </summary>
    class fixedFreqInfoT
    {
        public ushort numFreq;
        public List<uint> pFreqList;
    }

    #endregion freq hop info

    /// <summary>
    /// Holds frequency hop tables in an untyped list; the indexer casts each entry to
    /// FrequencyHopTable.
    /// </summary>
    class FrequencyHopInfo
    {
        #region memberVariables

        internal ArrayList m_FrepuencyHopTables;

        #endregion memberVariables

        #region constructors

        internal FrequencyHopInfo()
        {
            this.m_FrepuencyHopTables = new ArrayList();
        }       

        #endregion constructors

        #region Properties

        internal int Length
        {
            get { return this.m_FrepuencyHopTables.Count; }
        }

        internal FrequencyHopTable this[int index]
        {
            // An entry of another type throws InvalidCastException, and an index out of range
            // throws ArgumentOutOfRangeException.
            get { return (FrequencyHopTable)this.m_FrepuencyHopTables[index]; }
        }

        #endregion Properties
    }
    
}

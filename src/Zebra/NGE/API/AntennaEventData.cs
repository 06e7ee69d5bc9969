/*
 * Carries one antenna event as a read-only pair of values. Code inside the assembly creates an
 * empty instance and then fills both values through SetAntennaEventData; outside callers can only
 * read them.
 */
using System;

namespace Zebra.NGE.API
{
    /// <summary>
    /// An antenna connect or disconnect reported by the radio.
    /// </summary>
    public class AntennaEventData
    {
        private ushort _uAntennaID;
        private ANTENNA_EVENT_TYPE _eAntennaEvent;

        internal AntennaEventData() { }

        /// <summary>
        /// Sets both values together. A later call overwrites the earlier ones.
        /// </summary>
        internal void SetAntennaEventData(ushort antennaID, ANTENNA_EVENT_TYPE antennaEvent)
        {
            this._uAntennaID = antennaID;
            this._eAntennaEvent = antennaEvent;
        }

        public ushort AntennaID
        {
            get { return this._uAntennaID; }
        }

        public ANTENNA_EVENT_TYPE AntennaEvent
        {
            get { return this._eAntennaEvent; }
        }
    }
}

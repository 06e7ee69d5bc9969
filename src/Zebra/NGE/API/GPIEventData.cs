using System;

namespace Zebra.NGE.API
{
    /// <summary>
    /// A change on a general-purpose input: the pin and whether it went high.
    /// </summary>
    public class GPIEventData
    {
        private ushort _uPortNumber;
        private bool _bGPIEvent;

        internal GPIEventData() { }

        internal void SetGPIEventData(ushort portNumber, bool gpiEvent)
        {
            this._uPortNumber = portNumber;
            this._bGPIEvent = gpiEvent;
        }

        public ushort PortNumber
        {
            get { return this._uPortNumber; }
        }

        public bool GPIEvent
        {
            get { return this._bGPIEvent; }
        }
    }
}

/*
 * Event payload carrying one STATUS_EVENT_TYPE. The constructor assigns through the public
 * property, whose setter also lets a handler change the value later.
 */
using System;


namespace Zebra.NGE.API
{
    public class StatusEventArgs : EventArgs
    {
        STATUS_EVENT_TYPE statusEventType;

        public StatusEventArgs(STATUS_EVENT_TYPE StatusEventType)
        {
            this.StatusEventType = StatusEventType;
        }

        public STATUS_EVENT_TYPE StatusEventType
        {
            get
            {
                return this.statusEventType;
            }
            set
            {
                this.statusEventType = value;
            }
        }
    }
}

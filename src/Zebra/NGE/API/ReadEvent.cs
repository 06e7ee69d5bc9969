/*
 * Event payload for a tag read. ReadEventArgs wraps a ReadEventData, which in turn wraps the
 * TagData. Both store the reference they are given, with no copy or null check.
 */
using System;

namespace Zebra.NGE.API
{
    public class ReadEventArgs : EventArgs
    {
        private ReadEventData readEventData;

        public ReadEventArgs(ReadEventData readEventData)
        {
            this.readEventData = readEventData;
        }

        public ReadEventData ReadEventData
        {
            get { return readEventData; }
        }
    }

    public class ReadEventData
    {
        public TagData TagData;

        public ReadEventData(TagData tagData)
        {
            this.TagData = tagData;
        }
    }
}

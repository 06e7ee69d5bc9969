/*
 * Carries tag reads to event subscribers, either as a list or as a single tag, depending on which
 * constructor was used.
 */
using System;
using System.Collections.Generic;

namespace Zebra.NGE.API
{
    /// <summary>
    /// This class houses the event from the dll wrapper.
    /// The application subscribes to this event. 
    /// </summary>
    public class TagDataEventArgs : EventArgs
    {
        private List<TagData> tagsVariable;

        private TagData tagVariable;
        #region properties
        public List<TagData> Tags
        {
            get { return tagsVariable; }
            set { tagsVariable = value; }
        }
        
        public TagData Tag
        {
            get { return tagVariable; }
            set { tagVariable = value; }
        }
        #endregion //properties

        #region constructors
        /// <summary>
        /// Sets only Tags and leaves Tag null; the single-tag constructor does the reverse, so
        /// handlers must check which one is filled.
        /// </summary>
        public TagDataEventArgs(List<TagData> tags)
        {
            Tags = tags;
        }

        public TagDataEventArgs(TagData tag)
        {
            Tag = tag;
        }
        #endregion //constructors
    }
}

using System;

namespace Zebra.NGE.API
{
    /// <summary>
    /// This class houses the event from the dll wrapper.
    /// The application subscribes to this event. 
    /// </summary>
    public class TextEventArgs : EventArgs
    {
        #region properties
        private String textVariable;
        public string text
        {
            get { return textVariable; }
            set { textVariable = value; }
        }
        #endregion //properties

        #region constructors
        /// <summary>
        /// Leaves text null until it is set.
        /// </summary>
        public TextEventArgs()
        {
        }
       
        /// <summary>
        /// Stores the string as given; null is allowed.
        /// </summary>
        public TextEventArgs( string txt)
        {
            text = txt;
        }
        #endregion //constructors

    }
}

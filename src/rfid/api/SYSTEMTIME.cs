using System;
using System.Runtime.InteropServices;

namespace rfid.api
{
    /// <summary>
    /// Describes a date and time in the unmanaged SYSTEMTIME layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct SYSTEMTIME
    {
        /// <summary>
        /// represents year 
        /// </summary>
        [MarshalAs(UnmanagedType.U2)]
        public short Year;
        /// <summary>
        /// represents month
        /// </summary>
        [MarshalAs(UnmanagedType.U2)]
        public short Month;
        /// <summary>
        /// represents day of week
        /// </summary>
        [MarshalAs(UnmanagedType.U2)]
        public short DayOfWeek;
        /// <summary>
        /// represents day
        /// </summary>
        [MarshalAs(UnmanagedType.U2)]
        public short Day;
        /// <summary>
        /// represents hour
        /// </summary>
        [MarshalAs(UnmanagedType.U2)]
        public short Hour;
        /// <summary>
        /// represents minute
        /// </summary>
        [MarshalAs(UnmanagedType.U2)]
        public short Minute;
        /// <summary>
        /// represents second
        /// </summary>
        [MarshalAs(UnmanagedType.U2)]
        public short Second;
        /// <summary>
        /// represents milliseconds
        /// </summary>
        [MarshalAs(UnmanagedType.U2)]
        public short Milliseconds;

        /// Initializes a new instance of the SYSTEMTIME class
        /// Return Type: void
        ///dt: DateTime
        public SYSTEMTIME(DateTime dt)
        {
            // The fields follow the SYSTEMTIME layout order, so they must not be reordered; each
            // is marshalled as an unsigned 16-bit value.
            this.Year = (short)dt.Year;
            this.Month = (short)dt.Month;
            // DayOfWeek casts from the .NET enum, where Sunday is 0, and this matches the
            // SYSTEMTIME convention.
            this.DayOfWeek = (short)dt.DayOfWeek;
            this.Day = (short)dt.Day;
            this.Hour = (short)dt.Hour;
            this.Minute = (short)dt.Minute;
            this.Second = (short)dt.Second;
            // Millisecond is 0 to 999 and Year is at most 9999, so no cast here can overflow a
            // short.
            this.Milliseconds = (short)dt.Millisecond;
        }
    }
}

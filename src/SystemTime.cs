/*
 * Copies a DateTime into eight 16-bit fields in the order of the Windows SYSTEMTIME structure,
 * each marshalled as an unsigned 16-bit value.
 */
using System;
using System.Runtime.InteropServices;

internal struct SystemTime
{
    [MarshalAs(UnmanagedType.U2)]
    public short Year;
    [MarshalAs(UnmanagedType.U2)]
    public short Month;
    [MarshalAs(UnmanagedType.U2)]
    public short DayOfWeek;
    [MarshalAs(UnmanagedType.U2)]
    public short Day;
    [MarshalAs(UnmanagedType.U2)]
    public short Hour;
    [MarshalAs(UnmanagedType.U2)]
    public short Minute;
    [MarshalAs(UnmanagedType.U2)]
    public short Second;
    [MarshalAs(UnmanagedType.U2)]
    public short Milliseconds;

    /// <summary>
    /// Every part fits in a short because Year is at most 9999; DayOfWeek casts the enum, giving 0
    /// for Sunday through 6 for Saturday, so a Wednesday becomes 3. The DateTime's Kind is ignored.
    /// </summary>
    public SystemTime(DateTime dt)
    {
        this.Year = (short) dt.Year;
        this.Month = (short) dt.Month;
        this.DayOfWeek = (short) dt.DayOfWeek;
        this.Day = (short) dt.Day;
        this.Hour = (short) dt.Hour;
        this.Minute = (short) dt.Minute;
        this.Second = (short) dt.Second;
        this.Milliseconds = (short) dt.Millisecond;
    }
}

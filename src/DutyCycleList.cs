using System.Collections.Generic;

/// <summary>
/// The reader's duty cycle values and their count; the list starts empty, never null.
/// </summary>
internal class DutyCycleList
{
    internal ushort numValues;
    internal List<ushort> dutyCycleValues = new List<ushort>();
}

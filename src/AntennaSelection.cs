using System.Collections.Generic;

/// <summary>
/// Pairs one zone ID with the antennas chosen in it; the list starts empty, never null.
/// </summary>
internal class AntennaSelection
{
    internal ushort zoneId;
    internal List<ushort> antennaIds = new List<ushort>();
}

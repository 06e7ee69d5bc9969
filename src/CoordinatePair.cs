/*
 * Mutable pair of float coordinates held in internal fields with no validation.
 */
using Zebra.NGE.API;
using rfid.api;
using rfid.api.NGEAPIAdapter;
using System.Collections.Concurrent;
using Microsoft.Win32.SafeHandles;
using Microsoft.Win32;

internal class CoordinatePair
{
    internal float X;

    internal float Y;
}

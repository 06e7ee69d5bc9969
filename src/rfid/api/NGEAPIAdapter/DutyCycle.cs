/*
 * Holds a duty-cycle value count and a list of ushort values, and the list starts empty.
 */
using System.Collections.Generic;

namespace rfid.api.NGEAPIAdapter
{
    #region DUTY_CYCLE
    /// <summary>
    /// Structure class for DutyCycle
    /// </summary>
    class DUTYCycle
    {
        internal ushort numValues;
        internal List<ushort> DutyCycleValueList = new List<ushort>();
    }
    #endregion DUTY_CYCLE
}

using System;

namespace Zebra.NGE.API
{
    /// <summary>
    /// Wrapper for Temperature Alarm Data structure. Extra class used instead of struct directly to
    /// future-proof for possible future modifications. 
    /// </summary>
    public class TemperatureAlarmData
    {
        /// <summary>
        /// Each field keeps its default value (zero, or the enum's zero value) until the matching
        /// setter is called.
        /// </summary>
        private TEMPERATURE_SOURCE _eSourceName;
        private ushort _uCurrentTemperature;
        private ALARM_LEVEL _eAlarmLevel;

        /// <summary>
        /// Marked internal to force instantiation from within this library
        ///  (otherwise this may conflict with a wrapper class too)
        /// </summary>
        internal TemperatureAlarmData() { }

        /// <summary>
        /// These setters are internal, so applications see a read-only alarm while the library
        /// fills it in after construction.
        /// </summary>
        internal void SetSourceName(TEMPERATURE_SOURCE _eSourceName)
        {
            this._eSourceName = _eSourceName;
        }

        internal void SetCurrentTemperature(ushort _uCurrentTemperature)
        {
            this._uCurrentTemperature = _uCurrentTemperature;
        }

        internal void SetAlarmLevel(ALARM_LEVEL _eAlarmLevel)
        {
            this._eAlarmLevel = _eAlarmLevel;
        }


        public TEMPERATURE_SOURCE SourceName
        {
            get { return this._eSourceName; }
        }

        /// <summary>
        /// Returned exactly as stored, with no unit conversion applied.
        /// </summary>
        public UInt16 CurrentTemperature
        {
            get { return this._uCurrentTemperature; }
        }

        public ALARM_LEVEL AlarmLevel
        {
            get { return this._eAlarmLevel; }
        }
    }
}

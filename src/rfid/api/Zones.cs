/*
 * Registers zone configurations with the native reader and mirrors them in a dictionary keyed by
 * zone id. Add calls RfidNativeMethods.AddZone with readerHandle and stores the config locally
 * afterwards; Delete asks the native side to remove the zone and then drops the local entry. The
 * dictionary is static, so all Zones instances share it, and each new Zones() replaces it with an
 * empty one. readerHandle starts as IntPtr.Zero and must be set before Add or Delete.
 */
namespace rfid.api
{
    using System;
    using System.Collections.Generic;

    public class Zones
    {
        internal static Dictionary<ushort, ZoneConfig> zoneConfigs;
        
    internal IntPtr readerHandle;
    private RfidApi4Abstract RapiRef;

        public Zones()
        {
            zoneConfigs = new Dictionary<ushort, ZoneConfig>();
            this.RapiRef = new RfidReaderApi();
        }

        /// <summary>
        /// Same as the four-argument overload, with a null zone-wide antenna config.
        /// </summary>
        public void Add(ushort zoneId, string zoneName, AntennaConfig[] antennaConfig)
        {
            this.Add(zoneId, zoneName, antennaConfig, null);
        }

        public void Add(ushort zoneId, string zoneName, AntennaConfig[] antennaConfig, AntennaConfig globalAntennaConfig)
        {
            ZoneConfig zoneConfig = new ZoneConfig(zoneId, zoneName, antennaConfig, globalAntennaConfig);
            this.Add(zoneConfig);
        }

        /// <summary>
        /// The native call comes first; Dictionary.Add then throws ArgumentException when zoneId is
        /// already a key, after AddZone has already been called for that id.
        /// </summary>
        public void Add(ZoneConfig zoneConfig)
        {
            RFIDResults ret = RfidNativeMethods.AddZone(this.readerHandle, zoneConfig.zoneId, zoneConfig);
            if (ret != RFIDResults.RFID_API_SUCCESS)
            {
                ResultChecker.ThrowFailure(this.readerHandle, "Add Zone Config", ret, true, new RfidReaderApi());
            }
            zoneConfigs.Add(zoneConfig.zoneId, zoneConfig);
        }

        public void Delete(ushort zoneID)
        {
            // The returned result is discarded, so the local entry is removed either way; Remove
            // on an absent id does nothing.
            RfidNativeMethods.DeleteZone(this.readerHandle, zoneID);
            zoneConfigs.Remove(zoneID);
        }

        public ushort[] GetZoneIDList()
        {
            // Copies the keys into a new array that callers may change freely; the order is the
            // dictionary's enumeration order, not sorted by id.
            Dictionary<ushort, ZoneConfig>.KeyCollection keys = zoneConfigs.Keys;
            ushort[] array = new ushort[keys.Count];
            keys.CopyTo(array, 0);
            return array;
        }

        public ZoneConfig GetZoneConfig(ushort zoneId)
        {
            // TryGetValue sets the out variable to null when the id is missing, so the new
            // ZoneConfig is discarded and an unknown id returns null; a known id returns the
            // stored object itself.
            ZoneConfig config = new ZoneConfig();
            zoneConfigs.TryGetValue(zoneId, out config);
            return config;
        }

        public int Length
        {
            get
            {
                return zoneConfigs.Count;
            }
        }

        public class ZoneConfig
        {
            internal ushort zoneId;
            internal string zoneName;
            internal AntennaConfig[] antennaConfigs;
            internal AntennaConfig globalAntennaConfig;

            public ZoneConfig()
            {
                this.zoneId = 0;
                this.zoneName = "";
                this.antennaConfigs = null;
                this.globalAntennaConfig = null;
            }

            /// <summary>
            /// The antenna configs are kept by reference, so a caller's later edits change the zone
            /// already stored.
            /// </summary>
            public ZoneConfig(ushort zoneId, string zoneName, AntennaConfig[] antennaConfig, AntennaConfig globalAntennaConfig)
            {
                this.zoneId = zoneId;
                this.zoneName = zoneName;
                this.antennaConfigs = antennaConfig;
                this.globalAntennaConfig = globalAntennaConfig;
            }

            public ZoneConfig(ushort zoneId, string zoneName, AntennaConfig[] antennaConfig)
            {
                this.zoneId = zoneId;
                this.zoneName = zoneName;
                this.antennaConfigs = antennaConfig;
                this.globalAntennaConfig = null;
            }

            /// <summary>
            /// Changing the id of a config that was already added leaves its dictionary key as it
            /// was, so GetZoneConfig and Delete still find it under the old id.
            /// </summary>
            public ushort ZoneId
            {
                get
                {
                    return this.zoneId;
                }
                set
                {
                    this.zoneId = value;
                }
            }

            public string ZoneName
            {
                get
                {
                    return this.zoneName;
                }
                set
                {
                    this.zoneName = value;
                }
            }

            public AntennaConfig[] AntennaConfig
            {
                get
                {
                    return this.antennaConfigs;
                }
                set
                {
                    this.antennaConfigs = value;
                }
            }

            public AntennaConfig ZoneAntennaConfig
            {
                get
                {
                    return this.globalAntennaConfig;
                }
                set
                {
                    this.globalAntennaConfig = value;
                }
            }
        }
    }
}

/*
 * Holds support types for the adapter: a shared logger, an event envelope that carries either
 * status or read arguments and raises matching handlers, a queue extension that sheds tag-read
 * events when the backlog grows, and plain holders for port state, event registration, reader
 * identity, module versions, RF mode tables and temperatures. Each AdapterEvents constructor fills
 * only the argument field that matches it, so EventType is the field to branch on. NGELinkProfiles
 * exposes fixed link-profile tables as static arrays.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Zebra.NGE.API;

namespace rfid.api.NGEAPIAdapter
{
    partial class NGEAdapter
    {
        /// <summary>
        /// Static and readonly, so every adapter instance logs through one logger that is created
        /// once, when the type initializes.
        /// </summary>
        static readonly ILogger logger = LogManager.GetLogger(typeof(NGEAdapter));
    }


    class AdapterEvents
    {
        public NGE_EVENT_TYPE EventType;
        public StatusEventArgs StatusEventArgs;
        public ReadEventArgs ReadEventArgs;
        public event EventHandler<StatusEventArgs> StatusNotify;
        public event EventHandler<ReadEventArgs> ReadNotify;
        /// <summary>
        /// The null-conditional invoke reads the delegate once, so with no subscribers the call
        /// does nothing, and an unsubscribe racing on another thread cannot cause a null
        /// dereference.
        /// </summary>
        public void OnStatusNotify(StatusEventArgs e)
        {
            StatusNotify?.Invoke(this, e);
        }
        public void OnReadNotify(ReadEventArgs e)
        {
            ReadNotify?.Invoke(this, e);
        }
        public AdapterEvents() { }
        /// <summary>
        /// Sets only StatusEventArgs, so ReadEventArgs stays null for events built this way; the
        /// overload below does the reverse.
        /// </summary>
        public AdapterEvents(NGE_EVENT_TYPE eVENT_TYPE, StatusEventArgs statusEventArgs)
        {
            EventType = eVENT_TYPE;
            StatusEventArgs = statusEventArgs;
        }

        public AdapterEvents(NGE_EVENT_TYPE eVENT_TYPE, ReadEventArgs readEventArgs)
        {
            EventType = eVENT_TYPE;
            ReadEventArgs = readEventArgs;
        }
    }

    class GPO
    {

        internal GPO(int m_nIndex, bool m_bIsEnabled, PORT_STATE m_ePortState)
        {
            PortState = m_ePortState;
            Index = m_nIndex;
            IsEnabled = m_bIsEnabled;
        }

        internal int Index { get; set; }

        internal bool IsEnabled { get; set; }

        internal PORT_STATE PortState { get; set; }
    }

    class EventRegistration
    {
        internal NGE_EVENT_TYPE EVENT_TYPE { get; set; }

        internal bool IsRegistred { get; set; }
    }

    static class ConcurrentQueueExtensions
    {
        /// <summary>
        /// Once the queue holds more than 500 items, tag-read events and null entries are dropped
        /// while every other event type is still added. For example, at Count 500 the else branch
        /// adds anything, making 501, and at 501 a TAG_READ_EVENT is discarded. Count is a
        /// snapshot, so concurrent producers can each pass the check and push slightly past the
        /// threshold.
        /// </summary>
        public static void EnqueueEvent(this ConcurrentQueue<AdapterEvents> queue, AdapterEvents data)
        {
            if (queue != null && queue.Count > 500)
            {
                if (data != null && data.EventType != NGE_EVENT_TYPE.TAG_READ_EVENT)
                {
                    queue.Enqueue(data);
                }
            }
            else
            {
                // At or below the threshold, data is enqueued without checks on its type or on
                // null.
                queue.Enqueue(data);
            }
        }
    }

    class TemperatureADPStatus
    {
        internal float paTemp;
        internal float ambientTemp;
    }
    class NGELinkProfiles
    {
        public NGELinkProfiles()
        {
        }
        /// <summary>
        /// The first two tables are built from identical entries, the 9600 table differs from them
        /// only in the DR value, and the 7500 table holds a single entry.
        /// </summary>
        public static LINK_PROFILE_DATA[] ngeLinkProfileData_FCC_Part_15 =
        {
            new LINK_PROFILE_DATA(EC1G2ForwardLinkModulation.C1G2ForwardLinkModulation_PR_ASK, EC1G2SpectralMaskIndicator.C1G2SpectralMaskIndicator_DI, 60000u, EC1G2MValue.C1G2MValue_MV_4, EC1G2DRValue.C1G2DRValue_DRV_64_3, 2000u, 25000u, 25000u, 0u, 202),
            new LINK_PROFILE_DATA(EC1G2ForwardLinkModulation.C1G2ForwardLinkModulation_PR_ASK, EC1G2SpectralMaskIndicator.C1G2SpectralMaskIndicator_DI, 160000u, EC1G2MValue.C1G2MValue_MV_2, EC1G2DRValue.C1G2DRValue_DRV_64_3, 2000u, 18800u, 18800u, 0u, 808),
            new LINK_PROFILE_DATA(EC1G2ForwardLinkModulation.C1G2ForwardLinkModulation_PR_ASK, EC1G2SpectralMaskIndicator.C1G2SpectralMaskIndicator_DI, 80000u, EC1G2MValue.C1G2MValue_MV_4, EC1G2DRValue.C1G2DRValue_DRV_64_3, 2000u, 18800u, 18800u, 0u, 908),

        };

        public static LINK_PROFILE_DATA[] ngeLinkProfileData_ETSI_302_208 =
        {

            new LINK_PROFILE_DATA(EC1G2ForwardLinkModulation.C1G2ForwardLinkModulation_PR_ASK, EC1G2SpectralMaskIndicator.C1G2SpectralMaskIndicator_DI, 60000u, EC1G2MValue.C1G2MValue_MV_4, EC1G2DRValue.C1G2DRValue_DRV_64_3, 2000u, 25000u, 25000u, 0u, 202),
            new LINK_PROFILE_DATA(EC1G2ForwardLinkModulation.C1G2ForwardLinkModulation_PR_ASK, EC1G2SpectralMaskIndicator.C1G2SpectralMaskIndicator_DI, 160000u, EC1G2MValue.C1G2MValue_MV_2, EC1G2DRValue.C1G2DRValue_DRV_64_3, 2000u, 18800u, 18800u, 0u, 808),
            new LINK_PROFILE_DATA(EC1G2ForwardLinkModulation.C1G2ForwardLinkModulation_PR_ASK, EC1G2SpectralMaskIndicator.C1G2SpectralMaskIndicator_DI, 80000u, EC1G2MValue.C1G2MValue_MV_4, EC1G2DRValue.C1G2DRValue_DRV_64_3, 2000u, 18800u, 18800u, 0u, 908),
        };

        public static LINK_PROFILE_DATA[] ngeLinkProfileData_Japan_9600 =
        {
            new LINK_PROFILE_DATA(EC1G2ForwardLinkModulation.C1G2ForwardLinkModulation_PR_ASK, EC1G2SpectralMaskIndicator.C1G2SpectralMaskIndicator_DI, 60000u, EC1G2MValue.C1G2MValue_MV_4, EC1G2DRValue.C1G2DRValue_DRV_8, 2000u, 25000u, 25000u, 0u, 202),
            new LINK_PROFILE_DATA(EC1G2ForwardLinkModulation.C1G2ForwardLinkModulation_PR_ASK, EC1G2SpectralMaskIndicator.C1G2SpectralMaskIndicator_DI, 160000u, EC1G2MValue.C1G2MValue_MV_2, EC1G2DRValue.C1G2DRValue_DRV_8, 2000u, 18800u, 18800u, 0u, 808),
            new LINK_PROFILE_DATA(EC1G2ForwardLinkModulation.C1G2ForwardLinkModulation_PR_ASK, EC1G2SpectralMaskIndicator.C1G2SpectralMaskIndicator_DI, 80000u, EC1G2MValue.C1G2MValue_MV_4, EC1G2DRValue.C1G2DRValue_DRV_8, 2000u, 18800u, 18800u, 0u, 908),
        };

        public static LINK_PROFILE_DATA[] ngeLinkProfileData_Japan_7500 =
        {
            new LINK_PROFILE_DATA(EC1G2ForwardLinkModulation.C1G2ForwardLinkModulation_PR_ASK, EC1G2SpectralMaskIndicator.C1G2SpectralMaskIndicator_DI, 60000u, EC1G2MValue.C1G2MValue_MV_4, EC1G2DRValue.C1G2DRValue_DRV_64_3, 1500u, 25000u, 25000u, 0u, 201),
        };
    }

    class PerAntennaReceiveSensitivityRange
    {
        internal PerAntennaReceiveSensitivityRange() { }
    }
    class ReaderID
    {
        internal EIdentificationTypeT eIdType;
        internal string readerID;

    }
    class ReaderIdentification
    {
        internal string m_sID;
        internal READER_ID_TYPE m_eType;

        /// <summary>
        /// ID starts as an empty string rather than null, and m_eType keeps its default enum value
        /// of zero until the internal field is assigned.
        /// </summary>
        internal ReaderIdentification()
        {
            m_sID = string.Empty;
        }

        public string ID
        {
            get
            {
                return this.m_sID;
            }
        }

        public READER_ID_TYPE Type
        {
            get
            {
                return this.m_eType;
            }
        }
    }
    class ReaderModuleVersion
    {
        internal string m_sModuleName;
        internal string m_sModuleVersion;

        internal string ModuleName
        {
            get
            {
                return this.m_sModuleName;
            }
        }

        internal string ModuleVersion
        {
            get
            {
                return this.m_sModuleVersion;
            }
        }

    }
    class RFModes
    {
        /// <summary>
        /// This is an untyped ArrayList, and the indexer below casts each element to RFModeTable.
        /// Reading an element of any other type throws InvalidCastException, and an index outside 0
        /// to Length − 1 throws ArgumentOutOfRangeException.
        /// </summary>
        internal System.Collections.ArrayList m_RFModeTables;

        internal RFModes()
        {
            m_RFModeTables = new System.Collections.ArrayList();
        }

        internal int Length
        {
            get { return m_RFModeTables.Count; }
        }

        internal RFModeTable this[int index]
        {
            get
            {
                return (RFModeTable)m_RFModeTables[index];
            }
        }
    }
    class TransmitPowerLevelTable
    {
        ushort numValues;     //number of transmit power level values
        List<ushort> pPowerValueList = new List<ushort>();
    }
    class UhfC1G2RfModeEntryT
    {
        internal UInt32 modeId;
        internal Byte drValue;
        internal Byte epcHagConf;
        internal Byte mod;
        internal Byte flm;
        internal Byte m;
        internal UInt32 bdr;
        internal UInt32 pie;
        internal UInt32 minTari;
        internal UInt32 maxTari;
        internal UInt32 stepTari;
    }
}

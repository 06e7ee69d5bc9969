/*
 * Defines the abstract event surface of an RFID reader: two public events, one for tag reads and
 * one for status notifications, together with their argument and payload classes and the notify
 * switches that a concrete subclass implements. A status notification carries one StatusEventData,
 * which holds a slot for every kind of status payload; all slots are allocated up front, and
 * StatusEventType says which slot applies. Code inside the assembly fills the payloads through
 * internal setters, and the public read-only properties expose them. EventHandle ties a native
 * event handle, obtained from rfidUtils_CreateEvent, to per-event flags and releases it through
 * rfidUtils_CloseHandle when finalized.
 */
using System;

using log4net;
using log4net.Config;
using log4net.Appender;
using log4net.Layout;

namespace rfid.api
{
    /// <summary>
    /// Subclasses provide the reader handle, the native API wrapper, clock support, host name and
    /// connection state through the abstract members below, and implement the events and notify
    /// switches.
    /// </summary>
    public abstract class Events
    {
        /// <summary>
        /// Native-sized integer that holds the reader's handle, so it can be passed to native calls
        /// as it stands.
        /// </summary>
        internal abstract nint m_hReaderHandle { get; set; }
        internal abstract RfidApi4Abstract m_rfidApi4Abstract { get; set; }
        internal abstract bool m_IsUTCClockSupported { get; set; }
        internal abstract string m_sHostName { get; set; }
        /// <summary>
        /// Connection state, readable and writable by subclasses inside the assembly.
        /// </summary>
        internal abstract RfidConnectionState RfidConnectionState { get; set; }

        /// <summary>
        /// Added as a part of Reader Discovery
        /// To be used for all events notified.
        /// </summary>
        public abstract string HostName { get; }


        /// <summary>
        /// Public Events
        /// </summary>
        public abstract event ReadNotifyHandler ReadNotify;
        /// <summary>
        /// Status notifications of every kind share this one event, so handlers must branch on
        /// StatusEventData.StatusEventType.
        /// </summary>
        public abstract event StatusNotifyHandler StatusNotify;

        public delegate void ReadNotifyHandler(object sender, ReadEventArgs e);
        public delegate void StatusNotifyHandler(object sender, StatusEventArgs e);

        /// <summary>
        /// Each member has an explicit number, so adding a member does not shift the others; keep
        /// existing numbers unchanged when extending the list.
        /// </summary>
        public enum STATUS_EVENT_TYPE
        {
            GPI_EVENT = 0,
            BUFFER_FULL_WARNING_EVENT = 1,
            ANTENNA_EVENT = 2,
            INVENTORY_START_EVENT = 3,
            INVENTORY_STOP_EVENT = 4,
            ACCESS_START_EVENT = 5,
            ACCESS_STOP_EVENT = 6,
            DISCONNECTION_EVENT = 7,
            BUFFER_FULL_EVENT = 8,
            NXP_EAS_ALARM_EVENT = 9,
            READER_EXCEPTION_EVENT = 10,
            HANDHELD_TRIGGER_EVENT = 11,
            DEBUG_INFO_EVENT = 12,
            TEMPERATURE_ALARM_EVENT = 13,
            RFSURVEY_START_EVENT = 14,
            RFSURVEY_STOP_EVENT = 15
        }

        /// <summary>
        /// The constructor is internal, so only this assembly can create these arguments; consumers
        /// receive the wrapped ReadEventData read-only.
        /// </summary>
        public class ReadEventArgs : EventArgs
        {
            private ReadEventData readEventData;

            internal ReadEventArgs(ReadEventData readEventData)
            {
                this.readEventData = readEventData;
            }

            public ReadEventData ReadEventData { get { return (this.readEventData); } }
        }
        /// <summary>
        /// TagData is a public field, not a property, so a handler can reassign it on the shared
        /// instance.
        /// </summary>
        public class ReadEventData
        {
            public TagData TagData;

            internal ReadEventData(TagData tagData)
            {
                TagData = tagData;
            }
        }

        /// <summary>
        /// Same wrapper pattern as ReadEventArgs, but carrying RF survey data.
        /// </summary>
        public class RFSurveyEventArgs : EventArgs
        {
            private RFSurveyEventData rfSurveyEventData;

            internal RFSurveyEventArgs(RFSurveyEventData rFSurveyEventData)
            {
                this.rfSurveyEventData = rFSurveyEventData;
            }

            public RFSurveyEventData RFSurveyEventData { get { return (rfSurveyEventData); } }
        }

        public class RFSurveyEventData
        {
            public RFSurveyData rFSurveyData;

            internal RFSurveyEventData(RFSurveyData rFSurveyData)
            {
                this.rFSurveyData = rFSurveyData;
            }
        }

        /// <summary>
        /// Argument passed to StatusNotify; the payload it wraps is set once, in the internal
        /// constructor.
        /// </summary>
        public class StatusEventArgs : EventArgs
        {
            private StatusEventData statusEventData;

            internal StatusEventArgs(StatusEventData statusEventData)
            {
                this.statusEventData = statusEventData;
            }

            public StatusEventData StatusEventData { get { return statusEventData; } }
        }

        /// <summary>
        /// Holds one payload object per status kind; a consumer reads StatusEventType first, then
        /// the field that matches it, because the other fields keep whatever values they last held.
        /// </summary>
        public class StatusEventData
        {
            /// <summary>
            /// Backing field for StatusEventType; it starts as GPI_EVENT (0) until it is set.
            /// </summary>
            private STATUS_EVENT_TYPE statusEventType;
            public HandheldTriggerEventData HandheldTriggerEventData;
            public GPIEventData GPIEventData;
            public BufferFullWarningEventData BufferFullWarningEventData;
            public AntennaEventData AntennaEventData;
            public InventoryStartEventData InventoryStartEventData;
            public InventoryStopEventData InventoryStopEventData;
            public RFSurvayStartEventData RFSurvayStartEventData;
            public RFSurveyStopEventData RFSurvayStopEventData;
            public AccessStartEventData AccessStartEventData;
            public AccessStopEventData AccessStopEventData;
            public DisconnectionEventData DisconnectionEventData;
            public ReaderExceptionEventData ReaderExceptionEventData;
            public NXPEASAlarmEventData NXPEASAlarmEventData;
            public DebugInfoEventData DebugInfoEventData;
            public TemperatureAlarmData TemperatureAlarmEventData;

            /// <summary>
            /// Allocates every payload, so none of the fields is null right after construction, and
            /// setters can write into them without checking.
            /// </summary>
            internal StatusEventData()
            {
                HandheldTriggerEventData = new HandheldTriggerEventData();
                GPIEventData = new GPIEventData();
                BufferFullWarningEventData = new BufferFullWarningEventData();
                AntennaEventData = new AntennaEventData();
                InventoryStartEventData = new InventoryStartEventData();
                InventoryStopEventData = new InventoryStopEventData();
                RFSurvayStartEventData = new RFSurvayStartEventData();
                RFSurvayStopEventData = new RFSurveyStopEventData();
                AccessStartEventData = new AccessStartEventData();
                AccessStopEventData = new AccessStopEventData();
                DisconnectionEventData = new DisconnectionEventData();
                NXPEASAlarmEventData = new NXPEASAlarmEventData();
                ReaderExceptionEventData = new ReaderExceptionEventData();
                DebugInfoEventData = new DebugInfoEventData();
                TemperatureAlarmEventData = new TemperatureAlarmData();
            }

            public STATUS_EVENT_TYPE StatusEventType
            {
                get
                {
                    return statusEventType;
                }
                set
                {
                    statusEventType = value;
                }
            }
        }

        /// <summary>
        /// Payload for a GPI event: the port number and its reported Boolean state.
        /// </summary>
        public class GPIEventData
        {
            private ushort portNumber;
            private Boolean gpiEvent;

            internal GPIEventData()
            { }

            /// <summary>
            /// The first argument is the port and the second the state; both are overwritten
            /// together on each call.
            /// </summary>
            internal void SetData(ushort d, Boolean e)
            {
                portNumber = d;
                gpiEvent = e;
            }

            public ushort PortNumber { get { return portNumber; } }
            public Boolean GPIEvent { get { return gpiEvent; } }
        }

        /// <summary>
        /// Payload for a handheld trigger event; it holds the type's default value until
        /// SetHandheldTriggerEvent is called.
        /// </summary>
        public class HandheldTriggerEventData
        {
            private HANDHELD_TRIGGER_EVENT_TYPE handheldTriggerEvent;

            internal HandheldTriggerEventData()
            { }

            internal void SetHandheldTriggerEvent(HANDHELD_TRIGGER_EVENT_TYPE d)
            {
                handheldTriggerEvent = d;
            }

            public HANDHELD_TRIGGER_EVENT_TYPE HandheldTriggerEvent { get { return handheldTriggerEvent; } }

        }


        /// <summary>
        /// Carries no data; the event type alone is the information, and the same holds for the
        /// empty start and stop payload classes below.
        /// </summary>
        public class BufferFullWarningEventData
        {
            internal BufferFullWarningEventData()
            { }
        }

        /// <summary>
        /// Payload for an antenna event: which antenna and what kind of event.
        /// </summary>
        public class AntennaEventData
        {
            private ushort antennaID;
            private ANTENNA_EVENT_TYPE antennaEvent;

            internal AntennaEventData()
            { }

            /// <summary>
            /// The antenna ID comes first here, unlike NXPEASAlarmEventData.SetData, which takes
            /// the alarm code first.
            /// </summary>
            internal void SetData(ushort d, ANTENNA_EVENT_TYPE e)
            {
                antennaID = d;
                antennaEvent = e;
            }

            public ushort AntennaID { get { return antennaID; } }
            public ANTENNA_EVENT_TYPE AntennaEvent { get { return antennaEvent; } }
        }

        public class InventoryStartEventData
        {
            internal InventoryStartEventData()
            { }
        }

        public class InventoryStopEventData
        {
            internal InventoryStopEventData()
            { }
        }

        public class RFSurvayStartEventData
        {
            internal RFSurvayStartEventData()
            { }
        }

        public class RFSurveyStopEventData
        {
            internal RFSurveyStopEventData()
            { }
        }

        public class AccessStartEventData
        {
            internal AccessStartEventData()
            { }
        }

        public class AccessStopEventData
        {
            internal AccessStopEventData()
            { }
        }

        /// <summary>
        /// Keeps its data in a ReaderExceptionEvent value; the two getters read its exceptionInfo
        /// and exceptionType members.
        /// </summary>
        public class ReaderExceptionEventData
        {
            private ReaderExceptionEvent eventInfo;

            internal ReaderExceptionEventData()
            {
            }

            public String ReaderExceptionEventInfo
            {
                get { return eventInfo.exceptionInfo; }
            }

            public READER_EXCEPTION_EVENT_TYPE ReaderExceptionEventType
            {
                get { return this.eventInfo.exceptionType; }
            }

            /// <summary>
            /// Copies the type and info members one by one into the held eventInfo, rather than
            /// storing the caller's object.
            /// </summary>
            internal void SetExceptionData(ReaderExceptionEvent exceptionEvent)
            {
                this.eventInfo.exceptionType = exceptionEvent.exceptionType;
                this.eventInfo.exceptionInfo = exceptionEvent.exceptionInfo;
            }
        }

        /// <summary>
        /// Keeps the disconnection type inside a DisconnectionEvent value, under that value's
        /// eventInfo member.
        /// </summary>
        public class DisconnectionEventData
        {
            private DisconnectionEvent eventInfo;

            internal DisconnectionEventData()
            { }

            public DISCONNECTION_EVENT_TYPE DisconnectEventInfo
            {
                get { return eventInfo.eventInfo; }
            }

            /// <summary>
            /// Writes the given type into the held value; DisconnectEventInfo returns it.
            /// </summary>
            internal void SetEventInfo(DISCONNECTION_EVENT_TYPE disconnectType)
            {
                this.eventInfo.eventInfo = disconnectType;
            }
        }
        /// <summary>
        /// Payload for an NXP EAS alarm: a 64-bit alarm code and the antenna that reported it.
        /// </summary>
        public class NXPEASAlarmEventData
        {
            private UInt64 alarmCode;
            private ushort antennaID;

            internal NXPEASAlarmEventData()
            { }

            /// <summary>
            /// The argument order is alarm code, then antenna ID.
            /// </summary>
            internal void SetData(UInt64 d, ushort e)
            {
                alarmCode = d;
                antennaID = e;
            }

            public UInt64 AlarmCode { get { return alarmCode; } }
            public ushort AntennaID { get { return antennaID; } }
        }

        /// <summary>
        /// DebugInfo returns null until SetDebugInfo has been called.
        /// </summary>
        public class DebugInfoEventData
        {
            private string debugInfo;

            internal DebugInfoEventData()
            { }

            internal void SetDebugInfo(string d)
            {
                debugInfo = d;
            }

            public string DebugInfo { get { return debugInfo; } }
        }

        /// <summary>
        /// Payload for a temperature alarm; the source, current temperature and alarm level are set
        /// by three separate calls, so a reader sees partial data if not all three are called.
        /// </summary>
        public class TemperatureAlarmData
        {
            private TEMPERATURE_SOURCE source;
            private ushort currentTemperature;
            private ALARM_LEVEL alarmLevel;

            internal TemperatureAlarmData()
            { }

            internal void SetSourceName(TEMPERATURE_SOURCE d)
            {
                this.source = d;
            }

            internal void SetCurrentTemperature(ushort d)
            {
                this.currentTemperature = d;
            }

            internal void SetAlarmLevel(ALARM_LEVEL d)
            {
                this.alarmLevel = d;
            }

            public TEMPERATURE_SOURCE SourceName { get { return source; } }
            public ushort CurrentTemperature { get { return currentTemperature; } }
            public ALARM_LEVEL AlarmLevel { get { return alarmLevel; } }
        }

        /// <summary>
        /// Pairs a native event handle with per-event flags; the handle is acquired in the
        /// constructor and released in the finalizer.
        /// </summary>
        internal class EventHandle
        {
            RfidApi4Abstract rfidApi4Abstract;
            /// <summary>
            /// Closes the handle only when it is non-zero, then zeroes it to mark it released, and
            /// clears all three flags.
            /// </summary>
            ~EventHandle()
            {
                if (handle != IntPtr.Zero)
                {
                    this.rfidApi4Abstract.rfidUtils_CloseHandle(handle);
                    handle = IntPtr.Zero;
                }
                isRegistered = false;
                notifyApplication = false;
                isEnabled = false;
            }

            // Internal use only
            internal EventHandle(RfidApi4Abstract rfidApi4Abstract)
            {
                this.rfidApi4Abstract = rfidApi4Abstract;
                // Gets a new native event handle through the wrapper; if the call returns
                // IntPtr.Zero, the finalizer skips the close.
                handle = this.rfidApi4Abstract.rfidUtils_CreateEvent(IntPtr.Zero, 1, 0, null);
                isRegistered = false;
                notifyApplication = false;
                isEnabled = false;
            }

            /// <summary>
            /// IntPtr.Zero means no native handle is held.
            /// </summary>
            internal nint handle;
            /// <summary>
            /// Not set by the constructor, so it holds the enum's default until assigned.
            /// </summary>
            internal RFID_EVENT_TYPE eventType;
            /// <summary>
            /// These three flags start false in the constructor and are cleared again in the
            /// finalizer.
            /// </summary>
            internal bool isRegistered;
            internal bool notifyApplication;
            internal bool isEnabled;
        }

        /// <summary>
        /// Setup and teardown of the event machinery are left to subclasses.
        /// </summary>
        internal abstract void Init();
        internal abstract void Dispose();

        /// <summary>
        /// Per-kind switches implemented by subclasses; most match a STATUS_EVENT_TYPE member, and
        /// the getters and setters are fully up to the subclass.
        /// </summary>
        public abstract bool NotifyHandheldTriggerEvent { get; set;}
        public abstract bool NotifyGPIEvent {get; set;}
        public abstract bool NotifyBufferFullWarningEvent {get; set;}
        public abstract bool NotifyBufferFullEvent { get; set; }
        public abstract bool NotifyAntennaEvent { get; set; }
        public abstract bool NotifyInventoryStartEvent { get; set; }
        public abstract bool NotifyInventoryStopEvent { get; set; }
        public abstract bool NotifyRFSurveyStartEvent { get; set; }
        public abstract bool NotifyRFSurveyStopEvent { get; set; }
        public abstract bool NotifyAccessStartEvent { get; set; }
        public abstract bool NotifyEASAlarmEvent { get; set; }
        public abstract bool NotifyDebugInfoEvent { get; set; }

        public abstract bool NotifyAccessStopEvent { get; set; }
        public abstract bool NotifyReaderExceptionEvent { get; set; }
        public abstract bool NotifyReaderDisconnectEvent { get; set; }
        /// <summary>
        /// Both attach switches are declared only here; their effect on read notifications belongs
        /// to the subclass.
        /// </summary>
        public abstract bool AttachTagDataWithReadEvent { get; set; }
        public abstract bool AttachRFSurveyDataWithReadEvent { get; set; }
        public abstract bool NotifyTemperatureAlarmEvent { get; set; }
        /// <summary>
        /// The pointer is passed by ref, so an implementation can replace the caller's value with
        /// the storage it sets up.
        /// </summary>
        internal abstract void InitTagStorage(ref nint pTagDataStruct);
        /// <summary>
        /// Same ref contract as InitTagStorage, for the RF survey data structure.
        /// </summary>
        internal abstract void InitRFSurveyStorage(ref nint pRFSurveyDataStruct);
    }
}

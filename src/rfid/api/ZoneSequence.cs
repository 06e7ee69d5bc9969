/*
 * Keeps an ordered, untyped list of ZoneInfo entries, each pairing a zone id with an antenna id
 * list and an operation qualifier. Entries are appended in call order and duplicates are kept.
 * ZoneInfoList hands out the live list, so edits made through it, or a replacement list, change
 * what Length reports.
 */
using System.Collections;
using System.Collections.Generic;

namespace rfid.api
{
    public class ZoneSequence
    {
        private ArrayList zoneInfos;

        public ZoneSequence()
        {
            this.zoneInfos = new ArrayList();
        }

        public void Add(ZoneInfo zoneInfo)
        {
            this.zoneInfos.Add(zoneInfo);
        }

        /// <summary>
        /// Appends one ZoneInfo per id in array order, each with a null antenna list and
        /// C1G2_OPERATION; for example {1, 1} adds two entries with id 1. An empty array adds
        /// nothing, and a null array throws NullReferenceException.
        /// </summary>
        public void Add(ushort[] ZoneIds)
        {
            for (int i = 0; i < ZoneIds.Length; i++)
            {
                ZoneInfo info = new ZoneInfo(ZoneIds[i], null);
                this.zoneInfos.Add(info);
            }
        }

        /// <summary>
        /// ArrayList.Remove drops only the first entry that Equals the argument; ZoneInfo does not
        /// override Equals, so this matches the same object reference, and an absent entry is
        /// ignored.
        /// </summary>
        public void Delete(ZoneInfo zoneInfo)
        {
            this.zoneInfos.Remove(zoneInfo);
        }

        public ArrayList ZoneInfoList
        {
            get
            {
                return this.zoneInfos;
            }
            // Replacing the list discards every earlier entry; a null value makes later Add calls
            // and Length throw NullReferenceException.
            set
            {
                this.zoneInfos = value;
            }
        }

        public int Length
        {
            get
            {
                return this.zoneInfos.Count;
            }
        }

        public class ZoneInfo
        {
            private ushort zoneId;
            private ushort[] antennaIds;
            private OPERATION_QUALIFER operationQualifier;

            /// <summary>
            /// Leaves operationQualifier at its default value 0, unlike the two-argument
            /// constructor, which sets C1G2_OPERATION.
            /// </summary>
            public ZoneInfo()
            {
                this.zoneId = 0;
                this.antennaIds = null;
            }

            /// <summary>
            /// The antenna array is stored by reference, not copied, so a caller's later edits to
            /// it show through here.
            /// </summary>
            public ZoneInfo(ushort zoneId, ushort[] antennaIds)
            {
                this.zoneId = zoneId;
                this.antennaIds = antennaIds;
                this.operationQualifier = OPERATION_QUALIFER.C1G2_OPERATION;
            }

            public ZoneInfo(ushort zoneId, ushort[] antennaIds, OPERATION_QUALIFER zoneOperation)
            {
                this.zoneId = zoneId;
                this.antennaIds = antennaIds;
                this.operationQualifier = zoneOperation;
            }

            public ushort ZoneID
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

            public ushort[] AntennaIdList
            {
                get
                {
                    return this.antennaIds;
                }
                set
                {
                    this.antennaIds = value;
                }
            }

            public OPERATION_QUALIFER AntennaOperationQualifier
            {
                get
                {
                    return this.operationQualifier;
                }
                set
                {
                    this.operationQualifier = value;
                }
            }
        }
    }
}

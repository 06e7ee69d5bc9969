/*
 * Plain record for one license entry: index, name, version, expiry date, count and host ID. Each
 * value can be written through an internal Set method or its public property, and both read and
 * write the same field. Licensing.AvailableLicenses creates empty instances of this class and
 * hands them to GetLicenseList.
 */
using System;

namespace rfid.api
{
    public class LicenseInfo
    {
        uint iIndex;
        string sLicenseName;
        string sLicenseVersion;
        /// <summary>
        /// The expiry date is kept as a string and is never parsed into a date type here.
        /// </summary>
        string sExpireDate;
        uint ulLicenseCount;
        string sHostID;
        internal void SetIndex(uint iIndex)
        { this.iIndex = iIndex; }
        public uint Index { get { return iIndex; } set { iIndex = value; } }
        internal void SetName(string sLicenseName)
        { this.sLicenseName = sLicenseName; }
        public string Name { get { return sLicenseName; } set { sLicenseName = value; } }
        internal void SetVersion(string sLicenseVersion)
        { this.sLicenseVersion = sLicenseVersion; }
        public string Version { get { return sLicenseVersion; } set { sLicenseVersion = value; } }
        internal void SetExpiryDate(string sExpireDate)
        { this.sExpireDate = sExpireDate; }
        public string ExpiryDate { get { return sExpireDate; } set { sExpireDate = value; } }
        internal void SetCount(uint ulLicenseCount)
        { this.ulLicenseCount = ulLicenseCount; }
        public uint Count { get { return ulLicenseCount; } set { ulLicenseCount = value; } }
        internal void SetHostId(string sHostID)
        { this.sHostID = sHostID; }
        public string HostID { get { return sHostID; } set { sHostID = value; } }
        public LicenseInfo() { }
    }
}

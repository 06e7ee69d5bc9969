using rfid.api;

namespace Zebra.NGE.API
{
    /// <summary>
    /// One country row of the region tables: which region and country it is, the communication
    /// standard it uses, a short code and a display name, the regulatory code whose settings
    /// apply, and the product variant it belongs to.
    /// </summary>
    public class REGION_CONFIG_DATA
    {
        public REGION_CODE regionCode;
        public COUNTRY_CODE countryCode;
        public COMMUNICATION_STANDARDS commStnds;
        public string shortName;
        public string countryName;
        public NGE_REGUALTORY_CODE ngeRegulatoryCode;
        public RFID_SKU sku;

        public REGION_CONFIG_DATA(REGION_CODE regionCode, COUNTRY_CODE countryCode, COMMUNICATION_STANDARDS commStnds,
            string shortName, string countryName, NGE_REGUALTORY_CODE ngeRegulatoryCode, RFID_SKU sku)
        {
            this.regionCode = regionCode;
            this.countryCode = countryCode;
            this.commStnds = commStnds;
            this.shortName = shortName;
            this.countryName = countryName;
            this.ngeRegulatoryCode = ngeRegulatoryCode;
            this.sku = sku;
        }
    }
}

using System.Collections.Generic;
using rfid.api;

namespace Zebra.NGE.API
{
    /// <summary>
    /// A region a user can pick, with the communication standards offered for it.
    /// </summary>
    public class NGERegion
    {
        public REGION_CODE RegionCode { get; set; }
        public string RegionName { get; set; }
        public List<CommunicationStandard> StandardLists { get; set; } = new List<CommunicationStandard>();
    }
}

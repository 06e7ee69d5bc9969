using rfid.api;

namespace Zebra.NGE.API
{
    /// <summary>
    /// A communication standard as offered for a region: its code and display name.
    /// </summary>
    public class CommunicationStandard
    {
        public COMMUNICATION_STANDARDS Code { get; set; }
        public string Name { get; set; }
    }
}

/*
 * Holds one antenna's ID, cable length in feet and loss per 100 feet.
 */
namespace rfid.api
{
    public struct CABLE_LOSS_COMPENSATION
    {
        public ushort antennaID;
        public float cableLengthInFt;
        public float cableLossPer100Ft;
    };
}

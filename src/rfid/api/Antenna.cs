/*
 * Holds an antenna's integer ID, which any caller can read or set, and a power value reachable
 * only from inside the class through a private property.
 */
namespace rfid.api
{
   public class Antenna
    {
        private int iAntennaID;
        public int AntennaID
        {
            get
            { return this.iAntennaID; }
            set
            {
                this.iAntennaID = value;
            }
        }
        private double dPower;
        private double Power
        {
            get
            { return this.dPower; }
            set
            {
                this.dPower = value;
            }
        }
    }
}

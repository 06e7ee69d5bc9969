namespace rfid.api
{
    /// <summary>
    /// Holds a listen-before-talk type and threshold pair; both fields are private and nothing in
    /// this class reads them back.
    /// </summary>
    public class regLBT
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public regLBT()
        {
        }

        /// <summary>
        /// Parameterized contructor for regLBT with LBT type and threshold values supplied
        /// </summary>
        /// <param name="typeLBT">New Value of EnableLBT</param>
        /// <param name="thrshldLBT">New Value of Thrshld</param>
        public regLBT(int typeLBT, int thrshldLBT)
        {
            thrshld = thrshldLBT;
            EnableLBT = typeLBT;
        }
        int EnableLBT;
        int thrshld;
    } 
}

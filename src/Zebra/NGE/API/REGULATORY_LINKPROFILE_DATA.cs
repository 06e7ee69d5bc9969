namespace Zebra.NGE.API
{
    /// <summary>
    /// Link profiles of a regulatory code: the default profile index and the mask of allowed
    /// profiles (bit n is profile n; the default's bit is set in every table row).
    /// </summary>
    public class REGULATORY_LINKPROFILE_DATA
    {
        public ushort defaultLinkProfile;
        public ulong linkProfileMask;

        public REGULATORY_LINKPROFILE_DATA(ushort defaultLinkProfile, ulong linkProfileMask)
        {
            this.defaultLinkProfile = defaultLinkProfile;
            this.linkProfileMask = linkProfileMask;
        }
    }
}

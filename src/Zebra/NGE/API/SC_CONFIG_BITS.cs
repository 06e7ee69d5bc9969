namespace Zebra.NGE.API
{
    /// <summary>
    /// Flags of the configuration byte of a software component record.
    /// </summary>
    enum SC_CONFIG_BITS : byte
    {
        DUAL_BANK = 0x01,
        IS_FW_IMAGE = 0x02,
        RESIDENT = 0x04,
    }
}

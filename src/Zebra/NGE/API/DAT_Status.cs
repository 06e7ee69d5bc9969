namespace Zebra.NGE.API
{
    /// <summary>
    /// Status of a firmware-update step. 1 to 0x0F are warnings that skip the current software
    /// component, higher values stop the update; 19 (image already applied) is the value the
    /// controller's update handler tests for. Only DAT_FILE_NOT_FOUND is set on the host, for a
    /// transfer that failed.
    /// </summary>
    enum DAT_Status : byte
    {
        DAT_STATUS_OK = 0x00,
        DAT_SC_RESIDENT = 0x01,
        DAT_SC_UNKNOWN = 0x02,
        RESERVED = 0x03,
        DAT_FILE_ALREADY_APPLIED = 0x13,
        DAT_FILE_NOT_FOUND = 0x14,
    }
}

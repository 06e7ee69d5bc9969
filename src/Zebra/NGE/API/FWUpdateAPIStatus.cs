namespace Zebra.NGE.API
{
    /// <summary>
    /// Update status the command layer reports itself, beside the DAT_Status values the update
    /// steps return; it differs from all of them.
    /// </summary>
    enum FWUpdateAPIStatus : byte
    {
        Update_Begin_Failure = 0x16,
    }
}

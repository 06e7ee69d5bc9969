/// <summary>
/// Wraps a single private byte of flags and has no other members.
/// </summary>
internal class ReaderFlags
{
    private byte flags;
}

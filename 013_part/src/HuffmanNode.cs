/// <summary>
/// Decode tree node: leaves carry Symbol; Left follows bit 0, Right bit 1.
/// </summary>
internal sealed class HuffmanNode
{
    internal bool IsLeaf;
    internal ushort Symbol;
    internal HuffmanNode Left;
    internal HuffmanNode Right;

    public HuffmanNode()
    {
    }
}

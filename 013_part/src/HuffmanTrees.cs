/// <summary>
/// Holds the literal/length and distance decode trees that BuildTrees produces.
/// </summary>
internal sealed class HuffmanTrees
{
    internal HuffmanNode LiteralTree;
    internal HuffmanNode DistanceTree;

    public HuffmanTrees()
    {
    }
}

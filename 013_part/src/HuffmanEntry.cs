/// <summary>
/// One symbol's canonical Huffman code: the code's bits and their number, as DeflateTables fills them.
/// </summary>
internal struct HuffmanEntry
{
    internal int Code;
    internal int Length;
}

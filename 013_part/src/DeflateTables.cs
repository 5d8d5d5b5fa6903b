/*
 * Holds the fixed Deflate Huffman tables and the helpers that turn symbol frequencies and lengths
 * into codes and decode trees. The static constructor fills the length and distance base and
 * extra-bit tables, assigns the fixed literal (288) and distance (32) codes, and builds FixedTrees
 * from them, so later calls can read these shared statics. Variable codes pass from frequencies
 * through LengthLimiter (package-merge with a length cap) to BuildEntriesFromLengths (canonical
 * codes) and then BuildTrees (bit-by-bit decode trees). EncodeCodeLengths run-length packs a
 * length list into the code-length alphabet.
 */
using System;

internal sealed class DeflateTables
{
    /// <summary>
    /// Indexed by literal/length symbol 0..287 and filled by the static constructor with the fixed
    /// code; FixedDistanceEntries does the same for distance symbols 0..31.
    /// </summary>
    internal static HuffmanEntry[] FixedLiteralEntries;
    internal static HuffmanEntry[] FixedDistanceEntries;
    internal static HuffmanTrees FixedTrees;
    /// <summary>
    /// Order in which the lengths of the code-length alphabet's 19 symbols are listed, with 16, 17
    /// and 18 first.
    /// </summary>
    internal static readonly int[] CodeLengthOrder;
    /// <summary>
    /// Smallest match length for each length symbol 257..285, indexed by symbol minus 257; it must
    /// stay ascending for SplitLengthSymbol's binary search.
    /// </summary>
    internal static readonly int[] LengthBase;
    internal static readonly int[] LengthExtraBits;
    /// <summary>
    /// Smallest distance for each distance symbol 0..29, ascending for the binary search in
    /// SplitDistanceSymbol.
    /// </summary>
    internal static readonly int[] DistanceBase;
    internal static readonly int[] DistanceExtraBits;

    static DeflateTables()
    {
        FixedLiteralEntries = new HuffmanEntry[0x120];
        FixedDistanceEntries = new HuffmanEntry[0x20];
        CodeLengthOrder = new int[] { 
            0x10, 0x11, 0x12, 0, 8, 7, 9, 6, 10, 5, 11, 4, 12, 3, 13, 2, 
            14, 1, 15
         };
        LengthBase = new int[0x1d];
        LengthBase[0] = 3;
        LengthBase[1] = 4;
        LengthBase[2] = 5;
        LengthBase[3] = 6;
        LengthBase[4] = 7;
        LengthBase[5] = 8;
        LengthBase[6] = 9;
        LengthBase[7] = 10;
        LengthBase[8] = 11;
        LengthBase[9] = 13;
        LengthBase[10] = 15;
        LengthBase[11] = 17;
        LengthBase[12] = 0x13;
        LengthBase[13] = 0x17;
        LengthBase[14] = 0x1b;
        LengthBase[15] = 0x1f;
        LengthBase[0x10] = 0x23;
        LengthBase[0x11] = 0x2b;
        LengthBase[0x12] = 0x33;
        LengthBase[0x13] = 0x3b;
        LengthBase[20] = 0x43;
        LengthBase[0x15] = 0x53;
        LengthBase[0x16] = 0x63;
        LengthBase[0x17] = 0x73;
        LengthBase[0x18] = 131;
        LengthBase[0x19] = 0xa3;
        LengthBase[0x1a] = 0xc3;
        LengthBase[0x1b] = 0xe3;
        LengthBase[0x1c] = 0x102;
        LengthExtraBits = new int[0x1d];
        // Indexes 0..7 keep 0 extra bits; from 8 the count rises every four entries (8→1, 12→2,
        // 24→5), and index 28 (length 258) stays 0 because the loop stops before it.
        int index = 8;
        int num2 = 0;
        while (index < 0x1c)
        {
            if ((index % 4) == 0)
            {
                num2++;
            }
            LengthExtraBits[index] = num2;
            index++;
        }
        DistanceBase = new int[0x1e];
        DistanceBase[0] = 1;
        DistanceBase[1] = 2;
        DistanceBase[2] = 3;
        DistanceBase[3] = 4;
        DistanceBase[4] = 5;
        DistanceBase[5] = 7;
        DistanceBase[6] = 9;
        DistanceBase[7] = 13;
        DistanceBase[8] = 0x11;
        DistanceBase[9] = 25;
        DistanceBase[10] = 0x21;
        DistanceBase[11] = 0x31;
        DistanceBase[12] = 0x41;
        DistanceBase[13] = 0x61;
        DistanceBase[14] = 0x81;
        DistanceBase[15] = 0xc1;
        DistanceBase[0x10] = 0x101;
        DistanceBase[0x11] = 0x181;
        DistanceBase[0x12] = 0x201;
        DistanceBase[0x13] = 0x301;
        DistanceBase[20] = 0x401;
        DistanceBase[0x15] = 0x601;
        DistanceBase[0x16] = 0x801;
        DistanceBase[0x17] = 0xc01;
        DistanceBase[0x18] = 0x1001;
        DistanceBase[0x19] = 0x1801;
        DistanceBase[0x1a] = 0x2001;
        DistanceBase[0x1b] = 0x3001;
        DistanceBase[0x1c] = 0x4001;
        DistanceBase[0x1d] = 0x6001;
        DistanceExtraBits = new int[0x1e];
        // Distance symbols 0..3 keep 0 extra bits; from 4 the count rises every two entries, so 4
        // and 5 take 1 and 28 and 29 take 13.
        int distIndex = 4;
        int distBits = 0;
        while (distIndex < 0x1e)
        {
            if ((distIndex % 2) == 0)
            {
                distBits++;
            }
            DistanceExtraBits[distIndex] = distBits;
            distIndex++;
        }
        {
            // Fixed literal code: 0..143 get 8-bit codes from 48, 144..255 get 9-bit codes from
            // 400, 256..279 get 7-bit codes from 0, and 280..287 get 8-bit codes from 192; each
            // Code keeps its bits most significant first in its low Length bits.
            int j = 0;
            while ((j <= 0x8f))
            {
                HuffmanEntry[] locCodes = FixedLiteralEntries;
                int locIdx = j;
                locCodes[locIdx].Code = 0x30 + j;
                locCodes[locIdx].Length = 8;
                j++;
            }
            int k = 0x90;
            while ((k <= 0xff))
            {
                HuffmanEntry[] codeArray = FixedLiteralEntries;
                int idx = k;
                codeArray[idx].Code = 400 + k - 0x90;
                codeArray[idx].Length = 9;
                k++;
            }
            for (int i = 0x100; i <= 0x117; i++)
            {
                HuffmanEntry[] codesX = FixedLiteralEntries;
                int idxX = i;
                codesX[idxX].Code = i - 0x100;
                codesX[idxX].Length = 7;
            }
            int num5 = 280;
            while ((num5 <= 0x11f))
            {
                HuffmanEntry[] codesY = FixedLiteralEntries;
                int idxY = num5;
                codesY[idxY].Code = 0xc0 + num5 - 280;
                codesY[idxY].Length = 8;
                num5++;
            }
            // Every distance symbol gets a 5-bit code equal to the symbol itself.
            for (int h = 0; h <= 0x1f; h++)
            {
                HuffmanEntry[] codesZ = FixedDistanceEntries;
                int idxZ = h;
                codesZ[idxZ].Code = h;
                codesZ[idxZ].Length = 5;
            }
        }
        // Has to come after the loops above, since the trees are built from the finished entries.
        FixedTrees = BuildTrees(FixedLiteralEntries, FixedDistanceEntries);
    }

    public DeflateTables()
    {
    }

    /// <summary>
    /// Sums values[i] * weights[i]; weights must be at least as long as values.
    /// </summary>
    internal static int DotProduct(int[] values, int[] weights)
    {
        int sum = 0;
        for (int i = 0; i < values.Length; i++)
        {
            sum += values[i] * weights[i];
        }
        return sum;
    }

    /// <summary>
    /// Bit cost of the given symbol counts under the fixed code, e.g. ten literal 65s (8 bits each)
    /// plus one symbol 256 (7 bits) cost 87 bits; extra bits after length and distance symbols are
    /// not included.
    /// </summary>
    internal static int CalculateEncodedBits(int[] literalCounts, int[] distanceCounts)
    {
        int bits = 0;
        for (int i = 0; i < literalCounts.Length; i++)
        {
            bits += literalCounts[i] * FixedLiteralEntries[i].Length;
        }
        for (int j = 0; j < distanceCounts.Length; j++)
        {
            bits += distanceCounts[j] * FixedDistanceEntries[j].Length;
        }
        return bits;
    }

    /// <summary>
    /// Copies the lengths into fresh entries and gives them canonical codes; a length of 0 leaves
    /// that symbol without a code.
    /// </summary>
    internal static HuffmanEntry[] BuildEntriesFromLengths(int[] lengths)
    {
        HuffmanEntry[] codeArray = new HuffmanEntry[lengths.Length];
        {
            int j = 0;
            while ((j < lengths.Length))
            {
                codeArray[j].Length = lengths[j];
                j++;
            }
        }
        AssignCanonicalCodes(codeArray);
        return codeArray;
    }

    /// <summary>
    /// Assigns canonical codes in place: shorter lengths get smaller values, and within one length
    /// codes rise with symbol index; entries must not be empty because entries[0] seeds the
    /// maximum.
    /// </summary>
    internal static void AssignCanonicalCodes(HuffmanEntry[] entries)
    {
        int maxLength = entries[0].Length;
        for (int i = 1; i < entries.Length; i++)
        {
            if (maxLength < entries[i].Length)
            {
                maxLength = entries[i].Length;
            }
        }
        int[] lengthCounts = new int[maxLength + 1];
        for (int i = 0; i < entries.Length; i++)
        {
            lengthCounts[entries[i].Length]++;
        }
        int[] nextCode = new int[maxLength + 1];
        int code = 0;
        // Zero-length entries were counted in slot 0; clearing it stops them from using up code
        // space in the first step below.
        lengthCounts[0] = 0;
        for (int bits = 1; bits <= maxLength; bits++)
        {
            // Each length's first code is the previous length's first code plus its count,
            // doubled; e.g. lengths {2,1,3,3} give first codes 0, 2 and 6, so the symbols get 10,
            // 0, 110 and 111.
            code = (code + lengthCounts[bits - 1]) << 1;
            nextCode[bits] = code;
        }
        for (int i = 0; i < entries.Length; i++)
        {
            int length = entries[i].Length;
            if (length != 0)
            {
                entries[i].Code = nextCode[length];
                nextCode[length]++;
            }
        }
    }

    internal static HuffmanTrees BuildTrees(HuffmanEntry[] codes, HuffmanEntry[] dist)
    {
        HuffmanTrees tables = new HuffmanTrees();
        tables.LiteralTree = BuildTree(codes);
        tables.DistanceTree = BuildTree(dist);
        return tables;
    }

    /// <summary>
    /// Makes a leaf for every entry with a nonzero length, carrying its symbol index, then builds
    /// the tree from the root at depth 0.
    /// </summary>
    internal static HuffmanNode BuildTree(HuffmanEntry[] codes)
    {
        SymbolLeaf[] cellArray = new SymbolLeaf[codes.Length];
        int cnt = 0;
        int index = 0;
        while (index < codes.Length)
        {
            if ((codes[index].Length > 0))
            {
                SymbolLeaf cell = default(SymbolLeaf);
                cell.Code = codes[index];
                cell.Symbol = (ushort)index;
                cellArray[cnt++] = cell;
            }
            index++;
        }
        // Checked after the loop, which does nothing on an empty array; if every length is zero
        // the root comes back as a non-leaf with no children.
        if (codes.Length < 1)
        {
            throw new InvalidOperationException();
        }
        return BuildTree(cellArray, cnt, 0, 0);
    }

    /// <summary>
    /// Builds the subtree for the path code formed by the first bit bits: a cell whose code ends
    /// here makes this node a leaf, and the others are split by their next bit into Left (0) and
    /// Right (1).
    /// </summary>
    private static HuffmanNode BuildTree(SymbolLeaf[] cells, int cnt, int code, int bit)
    {
        SymbolLeaf[] zeroCells = new SymbolLeaf[cnt];
        SymbolLeaf[] oneCells = new SymbolLeaf[cnt];
        HuffmanNode hTree = new HuffmanNode();
        hTree.IsLeaf = false;
        int numOne = 0;
        int numZero = 0;
        int index = 0;
        while (index < cnt)
        {
            SymbolLeaf cell = cells[index];
            if ((cell.Code.Length == bit) && (cell.Code.Code == code))
            {
                hTree.IsLeaf = true;
                hTree.Symbol = cell.Symbol;
            }
            else
            {
                // Reads bit number bit counted from the code's most significant end; e.g. 110 of
                // length 3 goes 1, 1, 0 at depths 0, 1, 2 and becomes a leaf at depth 3 under path
                // code 6.
                if (((cell.Code.Code >> (cell.Code.Length - bit - 1)) & 1) != 0)
                {
                    oneCells[numOne++] = cell;
                }
                else
                {
                    zeroCells[numZero++] = cell;
                }
            }
            index++;
        }
        if (hTree.IsLeaf)
        {
            // A code ending here while others continue below is a prefix of them, so the lengths
            // did not form a prefix code.
            if (numOne > 0 || numZero > 0)
            {
                throw new InvalidOperationException();
            }
        }
        else
        {
            if (numZero > 0)
            {
                hTree.Left = BuildTree(zeroCells, numZero, code << 1, bit + 1);
            }
            if (numOne > 0)
            {
                hTree.Right = BuildTree(oneCells, numOne, (code << 1) | 1, bit + 1);
            }
        }
        return hTree;
    }

    /// <summary>
    /// Maps a length symbol 257..285 to its base length and extra-bit count, e.g. 265 gives base 11
    /// and 1 extra bit.
    /// </summary>
    internal static void GetLengthCode(int decoded, out int dcode, out int distextra)
    {
        dcode = LengthBase[decoded - 0x101];
        distextra = LengthExtraBits[decoded - 0x101];
    }

    /// <summary>
    /// Splits a match length of 3..258 into its length symbol, the value to send in the extra bits
    /// and how many there are.
    /// </summary>
    internal static void SplitLengthSymbol(int len, out int lcode, out int lext, out int lenextra)
    {
        int num = Array.BinarySearch<int>(LengthBase, len);
        if (num < 0)
        {
            // A miss returns the complement of the first larger base's index, so one less is the
            // largest base below len; e.g. 12 lies between 11 and 13, giving symbol 265, extra
            // value 1 in 1 bit, while 258 matches exactly as 285 with none.
            num = ~num - 1;
        }
        lcode = num + 0x101;
        lext = len - LengthBase[num];
        lenextra = LengthExtraBits[num];
    }

    /// <summary>
    /// Same split for a distance: e.g. 6 lies between bases 5 and 7, giving symbol 4 and extra
    /// value 1 in 1 bit.
    /// </summary>
    internal static void SplitDistanceSymbol(int len, out int lcode, out int byteLen, out int lenextra)
    {
        int num = Array.BinarySearch<int>(DistanceBase, len);
        if (num < 0)
        {
            num = ~num - 1;
        }
        lcode = num;
        byteLen = len - DistanceBase[num];
        lenextra = DistanceExtraBits[num];
    }

    /// <summary>
    /// Code lengths from symbol frequencies, with hlit passed on as the maximum length.
    /// </summary>
    internal static int[] CreateLimitedLengths(int[] lengths, int hlit)
    {
        return LengthLimiter.ComputeLimitedLengths(lengths, hlit);
    }

    internal static int[] CreateCodeLengths(int[] lengths)
    {
        return LengthLimiter.ComputeLimitedLengths(lengths, 15);
    }

    /// <summary>
    /// Extra-bit counts for the code-length repeat symbols: 16 takes 2, 17 takes 3, 18 takes 7, all
    /// others 0.
    /// </summary>
    internal static int GetCodeLengthExtraBits(int i)
    {
        int index = i;
        switch (index)
        {
            case 0x10:
                return 2;

            case 0x11:
                return 3;

            case 0x12:
                return 7;
        }
        return 0;
    }

    /// <summary>
    /// Run-length packs lengths[off..off+clen) into code-length symbols; each 16, 17 or 18 is
    /// followed in the same array by its extra-bit value, so readers must tell the two apart with
    /// GetCodeLengthExtraBits.
    /// </summary>
    internal static int[] EncodeCodeLengths(int[] lengths, int off, int clen)
    {
        System.Collections.ArrayList list = new System.Collections.ArrayList();
        int index = 0;
        while (index < clen)
        {
            int num2;
            if (lengths[off + index] == 0)
            {
                num2 = 0;
                // Counts the zero run starting here, at least 1 and at most 138.
                do
                {
                    num2++;
                }
                while (((index + num2) < clen) && ((num2 < 0x8a) && (lengths[(off + index) + num2] == 0)));
                // One or two zeros are written as plain 0s, 3..10 become 17 with count-3 and
                // 11..138 become 18 with count-11, e.g. 12 zeros give 18, 1.
                if ((num2) < 3)
                {
                    if (num2 >= 1)
                    {
                        list.Add(0);
                    }
                    if (num2 >= 2)
                    {
                        list.Add(0);
                    }
                }
                else if (num2 < 11)
                {
                    list.Add(0x11);
                    list.Add(num2 - 3);
                }
                else
                {
                    list.Add(0x12);
                    list.Add(num2 - 11);
                }
                index += num2;
            }
            else
            {
                // A nonzero length is written once, then up to 6 following copies may be covered
                // by a single 16.
                int item = lengths[off + index++];
                list.Add(item);
                int num3 = 0;
                while (((index + num3) < clen) && ((num3 < 6) && (lengths[(off + index) + num3] == item)))
                {
                    num3++;
                }
                // Fewer than 3 repeats are left for the next passes to write; e.g. 5,5,5,5,5
                // becomes 5, 16, 1.
                if (num3 >= 3)
                {
                    list.Add(0x10);
                    list.Add(num3 - 3);
                    index += num3;
                }
            }
        }
        return (int[]) list.ToArray(typeof(int));
    }

    private sealed class LengthLimiter
    {
        public LengthLimiter()
        {
        }

        /// <summary>
        /// Sorts frequencies ascending while carrying their original indices, skips the zeros at
        /// the front, computes lengths for the rest and writes them back by symbol; zero-frequency
        /// symbols get 0 and a lone used symbol gets 1.
        /// </summary>
        internal static int[] ComputeLimitedLengths(int[] codes, int maxLength)
        {
            int[] indices = new int[codes.Length];
            int[] nodes = new int[codes.Length];
            {
                int j = 0;
                while ((j < indices.Length))
                {
                    indices[j] = j;
                    j++;
                }
            }
            Array.Copy(codes, 0, nodes, 0, codes.Length);
            Array.Sort(nodes, indices);
            int index = 0;
            while ((index < nodes.Length) && (nodes[index] == 0))
            {
                index++;
            }
            int[] destinationArray = new int[nodes.Length - index];
            Array.Copy(nodes, index, destinationArray, 0, destinationArray.Length);
            int[] numArray3 = null;
            if (destinationArray.Length == 0)
            {
                numArray3 = new int[0];
            }
            else
            {
                if (destinationArray.Length == 1)
                {
                    numArray3 = new int[] { 1 };
                }
                else
                {
                    numArray3 = computeTreeLengths(destinationArray, maxLength);
                }
            }
            int[] rootArrayLengths = new int[codes.Length];
            {
                int i = 0;
                while ((i < numArray3.Length))
                {
                    // Adding index skips the zero-frequency slots so numArray3 lines up with the
                    // sorted nonzero frequencies.
                    rootArrayLengths[indices[i + index]] = numArray3[i];
                    i++;
                }
                return rootArrayLengths;
            }
        }

        /// <summary>
        /// Package-merge on ascending freqs: each level merges the original items with pairs summed
        /// from the level below, and each time a symbol is picked at a level its length grows by
        /// one.
        /// </summary>
        private static int[] computeTreeLengths(int[] freqs, int maxBitLength)
        {
            int length = freqs.Length;
            int[][] path = new int[maxBitLength][];
            path[0] = freqs;
            int[] packages = new int[freqs.Length / 2];
            int index;
            for (index = 0; index < packages.Length; index++)
            {
                packages[index] = freqs[index * 2] + freqs[(index * 2) + 1];
            }
            for (index = 1; index < maxBitLength; index++)
            {
                int[] extendedLengths = extendLengths(packages, freqs);
                path[index] = extendedLengths;
                packages = new int[extendedLengths.Length / 2];
                for (int index2 = 0; index2 < packages.Length; index2++)
                {
                    packages[index2] = extendedLengths[index2 * 2] + extendedLengths[(index2 * 2) + 1];
                }
            }
            // Walking down from the top level, the smallest 2(n-1) items are taken; an original
            // item adds one to its symbol's length and each package taken asks for two items from
            // the next level down, e.g. freqs {1,2,3} with limit 2 give {2,2,1}.
            int[] numArray3 = new int[length];
            int num4 = length - 1;
            index = maxBitLength - 1;
            while (index >= 0)
            {
                int[] numArray4 = path[index];
                int num5 = 0;
                int num6 = 0;
                for (int index2 = 0; index2 < (num4 * 2); index2++)
                {
                    // Originals are matched in order by value, which holds because merging puts
                    // them before equal packages.
                    if ((num6 < freqs.Length) && (freqs[num6] == numArray4[index2]))
                    {
                        numArray3[num6]++;
                        num6++;
                    }
                    else
                    {
                        num5++;
                    }
                }
                num4 = num5;
                index--;
            }
            return numArray3;
        }

        /// <summary>
        /// Merges two ascending arrays; on equal values the item from newItems goes first.
        /// </summary>
        private static int[] extendLengths(int[] original, int[] newItems)
        {
            int[] destinationArray = new int[original.Length + newItems.Length];
            int index = 0;
            int num2 = 0;
            int num3 = 0;
            while (index < original.Length)
            {
                if ((num2 >= newItems.Length) || (original[index] < newItems[num2]))
                {
                    destinationArray[num3++] = original[index++];
                }
                else
                {
                    destinationArray[num3++] = newItems[num2++];
                }
            }
            while (num2 < newItems.Length)
            {
                destinationArray[num3++] = newItems[num2++];
            }
            return destinationArray;
        }
    }

    /// <summary>
    /// Keeps a code entry paired with its symbol while the tree builder partitions cells.
    /// </summary>
    private struct SymbolLeaf
    {
        internal HuffmanEntry Code;
        internal ushort Symbol;
    }
}

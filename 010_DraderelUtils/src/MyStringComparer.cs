using System;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Utils
{
    /// <summary>
    /// Says how alike two texts are, from 0 (nothing in common) to 1 (the same, ignoring case): the share of
    /// letter pairs the two have in common.
    /// </summary>
    public class MyStringComparer
    {
        public float IsEqual(string first, string second)
        {
            var a = Normalize(first);
            var b = Normalize(second);
            if (a.Length == 0 && b.Length == 0)
                return 1f;
            if (a == b)
                return 1f;
            if (a.Length < 2 || b.Length < 2)
                return 0f;

            var pairsA = Pairs(a);
            var pairsB = Pairs(b);
            var total = pairsA.Count + pairsB.Count;
            var common = 0;
            foreach (var pair in pairsA)
            {
                var index = pairsB.IndexOf(pair);
                if (index >= 0)
                {
                    common++;
                    pairsB.RemoveAt(index);
                }
            }
            return 2f * common / total;
        }

        private static string Normalize(string text)
        {
            return (text ?? string.Empty).Trim().ToLowerInvariant();
        }

        private static List<string> Pairs(string text)
        {
            return Enumerable.Range(0, text.Length - 1).Select(i => text.Substring(i, 2)).ToList();
        }
    }
}

/*
 * Computes an edit distance between two strings with a full dynamic-programming matrix. It counts
 * insertions, deletions, substitutions and swaps of adjacent characters, each costing one.
 */
using System;

namespace Draderel.Utils
{
    public class StringDistance
    {
        public static int GetDamerauLevenshteinDistance(string s, string t)
        {
            try
            {
                // Row 0 and column 0 hold the cost of building a prefix from nothing; the matrix
                // needs (|s|+1)×(|t|+1) ints.
                var bounds = new { Height = s.Length + 1, Width = t.Length + 1 };
                var matrix = new int[bounds.Height, bounds.Width];

                for (int height = 0; height < bounds.Height; height++)
                    matrix[height, 0] = height;
                for (int width = 0; width < bounds.Width; width++)
                    matrix[0, width] = width;

                for (int height = 1; height < bounds.Height; height++)
                {
                    for (int width = 1; width < bounds.Width; width++)
                    {
                        int cost = (s[height - 1] == t[width - 1]) ? 0 : 1;
                        int insertion = matrix[height, width - 1] + 1;
                        int deletion = matrix[height - 1, width] + 1;
                        int substitution = matrix[height - 1, width - 1] + cost;

                        int distance = Math.Min(insertion, Math.Min(deletion, substitution));

                        // Adjacent transposition: for "ab" vs "ba", at [2,2] both characters
                        // cross-match, and matrix[0,0]+1 gives 1 instead of 2 substitutions.
                        if (height > 1 && width > 1 && s[height - 1] == t[width - 2] && s[height - 2] == t[width - 1])
                            distance = Math.Min(distance, matrix[height - 2, width - 2] + cost);

                        matrix[height, width] = distance;
                    }
                }

                return matrix[bounds.Height - 1, bounds.Width - 1];
            }
            catch (Exception)
            {
                var ds = new MyStringComparer();
                return (int) (ds.IsEqual(s, t) * 100);
            }
        }
    }
}

// Stand-in for komBAS.Common.Text.TextSpinner of the komBAS text library, which is not here.
// SpinText resolves spin syntax ("{a|b|c}", nested groups too) by picking one alternative of each group.
// AutoReplaceText puts each word of at least minWordLength letters that has synonyms into such a group;
// the synonyms come from a thesaurus in OpenThesaurus text form (one group of synonyms a line, separated
// by ';') in the file komBAS.Thesaurus.txt beside the library, when it is there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace komBAS.Common.Text
{
    public static class TextSpinner
    {
        private static readonly Random Random = new Random();
        private static readonly object RandomLock = new object();
        private static Dictionary<string, List<string>> thesaurus;

        /// <summary>
        /// The thesaurus file read by AutoReplaceText.
        /// </summary>
        public static string ThesaurusPath { get; set; } =
            Path.Combine(Path.GetDirectoryName(typeof(TextSpinner).Assembly.Location) ?? ".", "komBAS.Thesaurus.txt");

        /// <summary>
        /// Resolves every spin group of the text to one of its alternatives; null for null.
        /// </summary>
        public static string SpinText(string text)
        {
            if (text == null)
            {
                return null;
            }

            var position = 0;
            return Spin(text, ref position, false);
        }

        private static string Spin(string text, ref int position, bool inGroup)
        {
            var alternatives = new List<string>();
            var current = new StringBuilder();

            while (position < text.Length)
            {
                var c = text[position++];
                if (c == '{')
                {
                    current.Append(Spin(text, ref position, true));
                }
                else if (c == '|' && inGroup)
                {
                    alternatives.Add(current.ToString());
                    current.Clear();
                }
                else if (c == '}' && inGroup)
                {
                    alternatives.Add(current.ToString());
                    return Pick(alternatives);
                }
                else
                {
                    current.Append(c);
                }
            }

            if (!inGroup)
            {
                return current.ToString();
            }

            // An unclosed group is kept as written.
            alternatives.Add(current.ToString());
            return "{" + string.Join("|", alternatives);
        }

        private static string Pick(List<string> alternatives)
        {
            lock (RandomLock)
            {
                return alternatives[Random.Next(alternatives.Count)];
            }
        }

        /// <summary>
        /// Puts each word of at least minWordLength letters that has synonyms into a spin group
        /// "{word|synonym|...}"; null for null.
        /// </summary>
        public static string AutoReplaceText(string text, int minWordLength)
        {
            if (text == null)
            {
                return null;
            }

            var synonyms = LoadThesaurus();
            if (synonyms.Count == 0)
            {
                return text;
            }

            return Regex.Replace(text, @"\b\p{L}+\b", match =>
            {
                var word = match.Value;
                if (word.Length < minWordLength || !synonyms.TryGetValue(word.ToLowerInvariant(), out var group))
                {
                    return word;
                }

                var others = group.Where(s => !s.Equals(word, StringComparison.OrdinalIgnoreCase)).ToList();
                if (others.Count == 0)
                {
                    return word;
                }

                return "{" + word + "|" + string.Join("|", others) + "}";
            });
        }

        private static Dictionary<string, List<string>> LoadThesaurus()
        {
            if (thesaurus != null)
            {
                return thesaurus;
            }

            var result = new Dictionary<string, List<string>>();
            if (File.Exists(ThesaurusPath))
            {
                foreach (var line in File.ReadAllLines(ThesaurusPath, Encoding.UTF8))
                {
                    if (line.StartsWith("#"))
                    {
                        continue;
                    }

                    // Only single words take part: spin groups replace one word each.
                    var words = line.Split(';').Select(w => w.Trim()).Where(w => w.Length > 0 && !w.Contains(" ")).ToList();
                    if (words.Count < 2)
                    {
                        continue;
                    }

                    foreach (var word in words)
                    {
                        var key = word.ToLowerInvariant();
                        if (!result.TryGetValue(key, out var group))
                        {
                            group = new List<string>();
                            result[key] = group;
                        }

                        foreach (var synonym in words.Where(s => !group.Contains(s)))
                        {
                            group.Add(synonym);
                        }
                    }
                }
            }

            thesaurus = result;
            return thesaurus;
        }
    }
}

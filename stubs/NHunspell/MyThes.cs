// Stand-in for the NHunspell library, which no registry serves here: only the thesaurus look-up that
// 013's TextSpinner2 calls (MyThes.Load, MyThes.Lookup, ThesResult.Meanings[..].Synonyms).
// It reads a thesaurus in the MyThes text format: a first line naming the encoding, then for each entry
// a line "word|number of meanings" followed by that many lines "(part of speech)|synonym|synonym|…".
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace NHunspell
{
    /// <summary> A thesaurus loaded from a MyThes .dat file. </summary>
    public class MyThes
    {
        private readonly Dictionary<string, List<ThesMeaning>> entries = new Dictionary<string, List<ThesMeaning>>(StringComparer.OrdinalIgnoreCase);

        /// <summary> Reads the thesaurus file; entries already loaded stay. </summary>
        public void Load(string datFile)
        {
            var lines = File.ReadAllLines(datFile, Encoding.UTF8);
            var encoding = lines.Length > 0 ? lines[0].Trim() : "UTF-8";
            if (!encoding.Equals("UTF-8", StringComparison.OrdinalIgnoreCase))
            {
                try { lines = File.ReadAllLines(datFile, Encoding.GetEncoding(encoding)); }
                catch (ArgumentException) { }
            }

            for (int i = 1; i < lines.Length; i++)
            {
                var head = lines[i].Split('|');
                if (head.Length < 2 || !int.TryParse(head[1], out var count))
                    continue;

                var meanings = new List<ThesMeaning>();
                for (int m = 0; m < count && i + 1 < lines.Length; m++)
                {
                    var parts = lines[++i].Split('|');
                    var meaning = new ThesMeaning { Description = parts[0] };
                    for (int p = 1; p < parts.Length; p++)
                        if (parts[p].Length > 0)
                            meaning.Synonyms.Add(parts[p]);
                    meanings.Add(meaning);
                }
                entries[head[0]] = meanings;
            }
        }

        /// <summary> The meanings of the word with their synonyms; null where the thesaurus lacks the word. </summary>
        public ThesResult Lookup(string word)
        {
            return word != null && entries.TryGetValue(word, out var meanings) ? new ThesResult { Meanings = meanings } : null;
        }
    }

    /// <summary> The answer of a look-up: the word's meanings. </summary>
    public class ThesResult
    {
        public List<ThesMeaning> Meanings { get; set; } = new List<ThesMeaning>();
    }

    /// <summary> One meaning of a word: its description (part of speech) and its synonyms. </summary>
    public class ThesMeaning
    {
        public string Description { get; set; }
        public List<string> Synonyms { get; } = new List<string>();
    }
}

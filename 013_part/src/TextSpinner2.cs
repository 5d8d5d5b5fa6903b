/*
 * Rewrites text by replacing words with markup that lists random thesaurus synonyms. LoadThesaurus
 * fills the static thesaurus shared by all instances and must run before Spin. Spin splits the
 * text into words and line breaks and looks up each word that is long enough. PickSynonyms draws
 * from the collected synonyms at random without repeats, using MatchCase to copy the word's
 * initial capital. Spin then rejoins the pieces with single spaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHunspell;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.IO.Compression;



class TextSpinner2
{
    private Random random;
    private ThesResult thesResult;
    /// <summary>
    /// Static, so one loaded thesaurus serves every instance; it stays null until LoadThesaurus
    /// assigns it.
    /// </summary>
    private static MyThes thesaurus;
    private string[] punctuation;
    private string noSpaceBefore;

    public TextSpinner2()
    {
        punctuation = new string[] {
            "?",
            "!",
            ";",
            ":",
            ".",
            ","
        };
        // Tested with string Contains, so a following token that is empty or a substring of this,
        // such as a hyphen or line break, gets no space before it.
        noSpaceBefore = "-\r\n";
    }
    public string Spin(string text, int max)
    {
        var synonym = "";
        List<string> synonyms = new List<string>() { };
        // The capture group keeps each line break as its own element; the empty elements the split
        // leaves are skipped by the loop.
        string[] input = Regex.Split(text, @"[ \t]+|(\r\n|\n)");

        // Seeded from the clock's ticks, reduced below Int32.MaxValue so the value fits an int.
        random = new Random(Convert.ToInt32(DateTime.Now.Ticks % Int32.MaxValue));

        string spun = "";
        string trailingPunctuation = "";
        for (int i = 0; i <= input.Count() - 1; i++)
        {
            if (input[i] != "")
            {
                trailingPunctuation = "";
                string lastchar = input[i].Substring(input[i].Length - 1, 1);

                // Only one trailing mark is set aside, so "Ja?!" keeps "?" on the word and
                // restores "!" afterwards.
                if (punctuation.Contains(lastchar))
                {
                    trailingPunctuation = lastchar;
                    input[i] = input[i].Substring(0, input[i].Length - 1);
                }

                // max serves both as the minimum word length and as the number of synonyms
                // PickSynonyms draws.
                if (input[i].Length >= max)
                {
                    this.thesResult = thesaurus.Lookup(input[i].Trim().ToLower());
                    if ((this.thesResult != null))
                    {
                        synonyms.Clear();
                        for (int j = 0; j <= this.thesResult.Meanings.Count - 1; j++)
                        {
                            for (int z = 0; z <= this.thesResult.Meanings[j].Synonyms.Count - 1; z++)
                            {
                                // Every character outside letters (accented ones too), digits and
                                // spaces is dropped, so multi-word synonyms keep their spaces.
                                synonym = Regex.Replace(this.thesResult.Meanings[j].Synonyms[z].ToString(), @"[^0-9\p{L} ]", "", RegexOptions.IgnoreCase);
                                if (synonym != "" && synonym.Length > 1 && !ContainsIgnoreCase(synonyms, synonym))
                                {
                                    synonyms.Add(synonym);
                                }
                            }
                        }
                        // With synonyms A and B and max 2, the token becomes
                        // <id=word><|smnzr(A><|smnzr(B><|smnzr)|>, with A and B in random order.
                        input[i] = "<id=" + input[i].Trim() + "><|smnzr(" + PickSynonyms(synonyms, max, input[i].Trim()) + ")|>";
                    }
                }

                if (trailingPunctuation != "")
                {
                    input[i] = input[i] + lastchar;
                }
            }
        }
        for (int i = 0; i <= input.Count() - 1; i++)
        {
            if (i <= input.Count() - 2)
            {
                // A space follows a token unless the token ends in a newline or noSpaceBefore
                // matches the next token; the last token never gets a space.
                if (!this.noSpaceBefore.Contains(input[i + 1]) && !input[i].EndsWith("\n"))
                {
                    spun = spun + input[i] + " ";
                }
                else
                    spun += input[i];
            }
            else
                spun += input[i];
        }

        text = spun;

        return text;
    }

    /// <summary>
    /// A failure while creating or loading the thesaurus is shown in an error message box and not
    /// rethrown.
    /// </summary>
    public static void LoadThesaurus()
    {
        try
        {
            thesaurus = new MyThes();
            thesaurus.Load(ProgramFolder.Path + @"\pk3_9\datafiles\th_nl_NT.dat");
        }
        catch (Exception ex)
        {
            MessageBox.Show("Fout bij initialiseren van Synoniemen database:" + ex.Message.ToString(), "Synoniemen", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }



    }

    /// <summary>
    /// Compares lowercased strings one by one, so synonyms that differ only in casing are kept
    /// once.
    /// </summary>
    private bool ContainsIgnoreCase(List<string> dgvItems, string text)
    {
        for (int i = 0; i <= dgvItems.Count - 1; i++)
        {
            bool existsAlready = text.ToLower() == dgvItems[i].ToLower();
            if (existsAlready)
                return true;
        }
        return false;
    }

    private string PickSynonyms(List<string> synonyms, int count, string word)
    {
        int index = 0;
        string result = "";
        // Each pick removes its entry, so no synonym repeats, and once the list is empty the
        // remaining iterations add nothing.
        for (int n = 0; n <= count - 1; n++)
        {
            if (synonyms.Count > 0)
            {
                index = random.Next(synonyms.Count);
                result = result + MatchCase(synonyms[index].Trim(), char.IsUpper(word[0])) + "><|smnzr(";
                synonyms.RemoveAt(index);
            }
        }
        // Drops the trailing "(" so that the ")|>" Spin appends closes the markup.
        return result.Substring(0, result.Length - 1);
    }

    /// <summary>
    /// Only the first character changes case; the rest is kept as given.
    /// </summary>
    private string MatchCase(string word, bool upper)
    {
        if (upper)
            return word.Substring(0, 1).ToUpper() + word.Substring(1, word.Length - 1);
        return word.Substring(0, 1).ToLower() + word.Substring(1, word.Length - 1);
    }
}

using System.Collections.Generic;

namespace Draderel.Utils
{
    /// <summary>
    /// Words too common to serve as search tags, per language (named by its German name, as Sprache.Name gives it).
    /// A language without a list gets an empty one, so no word is taken out.
    /// </summary>
    public static class Stopwords
    {
        private static readonly Dictionary<string, string[]> Lists = new Dictionary<string, string[]>
        {
            { "Deutsch", new[] { "der", "die", "das", "den", "dem", "des", "ein", "eine", "einer", "eines", "einem", "einen", "und", "oder", "mit", "ohne", "für", "von", "vom", "zu", "zum", "zur", "im", "in", "an", "am", "auf", "aus", "bei", "ist", "-", "&", "+", "/" } },
            { "Englisch", new[] { "the", "a", "an", "and", "or", "of", "for", "with", "without", "to", "in", "on", "at", "by", "from", "is", "-", "&", "+", "/" } },
            { "Französisch", new[] { "le", "la", "les", "un", "une", "des", "du", "de", "et", "ou", "avec", "sans", "pour", "en", "à", "au", "aux", "-", "&", "+", "/" } },
            { "Italienisch", new[] { "il", "lo", "la", "i", "gli", "le", "un", "una", "di", "e", "o", "con", "senza", "per", "in", "a", "da", "-", "&", "+", "/" } },
            { "Spanisch", new[] { "el", "la", "los", "las", "un", "una", "de", "del", "y", "o", "con", "sin", "para", "en", "a", "-", "&", "+", "/" } }
        };

        /// <summary>A new list each call, so the caller may change it.</summary>
        public static List<string> GetStopwordList(string sprache)
        {
            return sprache != null && Lists.TryGetValue(sprache, out var words) ? new List<string>(words) : new List<string>();
        }
    }
}

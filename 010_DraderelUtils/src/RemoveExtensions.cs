using System.Collections.Generic;
using System.Linq;

namespace Draderel.Utils
{
    /// <summary>
    /// Leaving parts out: the last item of a sequence, or every occurrence of some strings.
    /// </summary>
    public static class RemoveExtensions
    {
        /// <summary>
        /// All items but the last; an empty sequence stays empty.
        /// </summary>
        public static IEnumerable<T> RemoveLast<T>(this IEnumerable<T> items)
        {
            var list = items.ToList();
            return list.Take(list.Count - 1);
        }

        /// <summary>
        /// The text with every occurrence of each part removed, in the order given, e.g.
        /// "Column \"cFoo\" not found" without "Column", "not found", "\"" and " " is "cFoo".
        /// </summary>
        public static string RemoveStrings(this string text, params string[] parts)
        {
            return Remove(text, parts);
        }

        /// <summary>
        /// The same as RemoveStrings, e.g. an IBAN "DE12 3456-7890" without " " and "-" is
        /// "DE1234567890".
        /// </summary>
        public static string Remove(this string text, string[] parts)
        {
            if (text == null) return null;
            foreach (var part in parts)
            {
                if (!string.IsNullOrEmpty(part)) text = text.Replace(part, string.Empty);
            }
            return text;
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Draderel.Utils;

namespace System
{
    /// <summary>
    /// Extension methods on strings (and collections) that every part calls, in namespace System so that they
    /// are at hand wherever System is used. The rules themselves are those of <see cref="TextUtils"/>.
    /// </summary>
    public static partial class StringExtensions
    {
        public const string Unknown = "unknown";

        /// <summary> True when the text holds anything but white space (with trim) or anything at all (without). </summary>
        public static bool HasContent(this string text, bool trim = true)
        {
            return TextUtils.HasContent(text, trim);
        }

        /// <summary> True when the text is null, empty, or (with trim) only white space. </summary>
        public static bool IsNullOrEmpty(this string text, bool trim = true)
        {
            return !TextUtils.HasContent(text, trim);
        }

        /// <summary> True when the collection is null or has no element. </summary>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> items)
        {
            return items == null || !items.Any();
        }

        /// <summary> The text where it has content, else the fallback. </summary>
        public static string WithFallback(this string text, string fallback, bool trim = true)
        {
            return TextUtils.HasContent(text, trim) ? text : fallback;
        }

        /// <summary> The text where it has content, else an empty string. </summary>
        public static string WithFallbackStringEmpty(this string text, bool trim = true)
        {
            return text.WithFallback(string.Empty, trim);
        }

        /// <summary> The text where it has content, else <see cref="Unknown"/>. </summary>
        public static string WithFallbackStringUnknown(this string text, bool trim = true)
        {
            return text.WithFallback(Unknown, trim);
        }

        /// <summary> Shortens the text to at most length characters, see <see cref="TextUtils.Cut(string,int,Points,bool)"/>. </summary>
        public static string Cut(this string text, int length, Points points = Points.None, bool trim = false)
        {
            return TextUtils.Cut(text, length, points, trim);
        }

        /// <summary> The first length characters of the text (all of it where it is shorter). </summary>
        public static string Left(this string text, int length)
        {
            return TextUtils.Cut(text, length);
        }

        /// <summary> True when the text contains one of the words, compared as comparison says. </summary>
        public static bool ContainsAny(this string text, IEnumerable<string> words, StringComparison comparison = StringComparison.Ordinal)
        {
            return text != null && words != null && words.Any(w => w != null && text.IndexOf(w, comparison) >= 0);
        }

        /// <summary> True when the text contains one of the words (ordinal). </summary>
        public static bool ContainsAny(this string text, params string[] words)
        {
            return text.ContainsAny((IEnumerable<string>) words);
        }

        /// <summary> True when the text equals one of the values, compared as comparison says. </summary>
        public static bool EqualsAny(this string text, IEnumerable<string> values, StringComparison comparison = StringComparison.Ordinal)
        {
            return text != null && values != null && values.Any(v => string.Equals(text, v, comparison));
        }

        /// <summary> True when the text equals one of the values (ordinal). </summary>
        public static bool EqualsAny(this string text, params string[] values)
        {
            return text.EqualsAny((IEnumerable<string>) values);
        }

        /// <summary> The text without its HTML tags, with the HTML entities decoded. </summary>
        public static string StripHtml(this string text)
        {
            if (text == null)
                return null;
            return Web.HttpUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", string.Empty));
        }
    }
}

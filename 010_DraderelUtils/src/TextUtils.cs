using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Draderel.Utils
{
    /// <summary>
    /// Text helpers shared by every part: content checks, cutting to a length, parsing with fallbacks and
    /// the encodings the marketplaces and the ERP expect.
    /// </summary>
    public static partial class TextUtils
    {
        /// <summary> The digits, then the letters of the alphabet: the symbols of a number written in a base up to 36. </summary>
        public const string Base = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        private const string ThreePoints = "...";

        /// <summary> True when the text holds anything but white space (with trim) or anything at all (without). </summary>
        public static bool HasContent(string text, bool trim = true)
        {
            return !string.IsNullOrEmpty(trim ? text?.Trim() : text);
        }

        /// <summary> True when the value is not null and its text has content. </summary>
        public static bool HasContent(object value)
        {
            return value != null && HasContent(value.ToString());
        }

        /// <summary> The text of a value; an empty string for null. </summary>
        public static string ToString(object value)
        {
            return value == null || value is DBNull ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary> Shortens the text to at most length characters, marking the cut as points says. </summary>
        public static string Cut(string text, int length, Points points = Points.None, bool trim = false)
        {
            if (text == null)
                return null;
            if (trim)
                text = text.Trim();
            if (length < 0)
                length = 0;
            if (text.Length <= length)
                return text;

            switch (points)
            {
                case Points.None:
                case Points.Left:
                    return text.Substring(0, length);
                case Points.Continuous:
                    return length < 1 ? string.Empty : text.Substring(0, length - 1) + "…";
                case Points.Middle:
                    if (length <= ThreePoints.Length)
                        return text.Substring(0, length);
                    var head = (length - ThreePoints.Length + 1) / 2;
                    var tail = length - ThreePoints.Length - head;
                    return text.Substring(0, head) + ThreePoints + text.Substring(text.Length - tail);
                case Points.WholeWordWithPoints:
                    if (length <= ThreePoints.Length)
                        return text.Substring(0, length);
                    var cut = text.Substring(0, length - ThreePoints.Length);
                    var lastSpace = cut.LastIndexOf(' ');
                    return (lastSpace > 0 ? cut.Substring(0, lastSpace) : cut).TrimEnd() + ThreePoints;
                default:
                    if (length <= ThreePoints.Length)
                        return text.Substring(0, length);
                    return text.Substring(0, length - ThreePoints.Length) + ThreePoints;
            }
        }

        /// <summary>
        /// Splits a text into pieces of at most length characters, breaking between words where it can; the pieces
        /// other than the last are marked as points says.
        /// </summary>
        public static List<string> Split(string text, int length, Points points = Points.None)
        {
            var result = new List<string>();
            if (!HasContent(text) || length <= 0)
                return result;

            var rest = text.Trim();
            while (rest.Length > length)
            {
                var mark = points == Points.None || points == Points.Left || points == Points.Chardichlisch ? string.Empty : ThreePoints;
                var room = Math.Max(1, length - mark.Length);
                var space = rest.LastIndexOf(' ', Math.Min(room, rest.Length - 1));
                var take = space > 0 ? space : room;
                result.Add(rest.Substring(0, take).TrimEnd() + mark);
                rest = rest.Substring(take).TrimStart();
            }
            if (rest.Length > 0)
                result.Add(rest);
            return result;
        }

        /// <summary> Parses the text with the parser; the fallback where the text is empty or does not parse. </summary>
        public static T CatchParseErrors<T>(string text, Func<string, T> parse, T fallback = default(T))
        {
            if (!HasContent(text))
                return fallback;
            try
            {
                return parse(text.Trim());
            }
            catch (Exception)
            {
                return fallback;
            }
        }

        /// <summary> Parses the text of a value with the parser; the fallback where it is null or does not parse. </summary>
        public static T CatchParseErrors<T>(object value, Func<string, T> parse, T fallback = default(T))
        {
            return CatchParseErrors(ToString(value), parse, fallback);
        }

        /// <summary> Reads a stored flag: 1, true, y, yes, j, ja, x and on are true; everything else is false. </summary>
        public static bool DecodeBool(string text)
        {
            if (!HasContent(text))
                return false;
            switch (text.Trim().ToLowerInvariant())
            {
                case "1":
                case "-1":
                case "true":
                case "y":
                case "yes":
                case "j":
                case "ja":
                case "x":
                case "on":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary> The enum value named (or numbered) by the text, ignoring case; the fallback where none is. </summary>
        public static T DecodeEnum<T>(string text, T fallback) where T : struct
        {
            if (HasContent(text) && Enum.TryParse(text.Trim(), true, out T value) && Enum.IsDefined(typeof(T), value))
                return value;
            return fallback;
        }

        /// <summary> Repairs text that was read as Latin-1 although it was written as UTF-8 ("Ã¤" back to "ä"). </summary>
        public static string FixEncoding(string text)
        {
            if (!HasContent(text, false) || !text.Any(c => c == 'Ã' || c == 'Â'))
                return text;
            try
            {
                var bytes = Encoding.GetEncoding("ISO-8859-1").GetBytes(text);
                var repaired = new UTF8Encoding(false, true).GetString(bytes);
                return repaired;
            }
            catch (Exception)
            {
                return text;
            }
        }

        /// <summary> Only the letters and digits of the text. </summary>
        public static string OnlyAlphaNumeric(string text)
        {
            return text == null ? string.Empty : new string(text.Where(char.IsLetterOrDigit).ToArray());
        }

        /// <summary> Only the digits of the text. </summary>
        public static string ExtractDigitsToString(string text)
        {
            return text == null ? string.Empty : new string(text.Where(char.IsDigit).ToArray());
        }

        /// <summary> The digits of the text read as a number; 0 where there are none or too many. </summary>
        public static int ExtractDigitsToInt(string text)
        {
            return int.TryParse(ExtractDigitsToString(text), out var number) ? number : 0;
        }

        /// <summary> The digits of the text, as a string. </summary>
        public static string ExtractNumbers(string text)
        {
            return ExtractDigitsToString(text);
        }

        /// <summary> True when the text contains one of the words (ignoring case unless caseSensitive). </summary>
        public static bool ContainsAny(string text, bool caseSensitive, params string[] words)
        {
            if (text == null || words == null)
                return false;
            var comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            return words.Any(w => w != null && text.IndexOf(w, comparison) >= 0);
        }

        /// <summary> The text with the addition behind the separator; the addition alone where the text is empty. </summary>
        public static string Append(string text, string addition, string separator)
        {
            if (!HasContent(addition))
                return text;
            return HasContent(text) ? text + separator + addition : addition;
        }

        /// <summary> The values joined by the separator, leaving out empty ones. </summary>
        public static string Implode(IEnumerable<string> values, string separator)
        {
            return values == null ? string.Empty : string.Join(separator, values.Where(v => HasContent(v)));
        }

        /// <summary> Writes the German umlauts and ß out (ä → ae, ß → ss). </summary>
        public static string ConvertUmlaute(string text)
        {
            if (text == null)
                return null;
            return text.Replace("ä", "ae").Replace("ö", "oe").Replace("ü", "ue")
                .Replace("Ä", "Ae").Replace("Ö", "Oe").Replace("Ü", "Ue").Replace("ß", "ss");
        }

        /// <summary> The bytes as hexadecimal digits, two a byte, in upper case. </summary>
        public static string ToHexString(byte[] bytes)
        {
            if (bytes == null)
                return string.Empty;
            var builder = new StringBuilder(bytes.Length * 2);
            foreach (var b in bytes)
                builder.Append(b.ToString("X2"));
            return builder.ToString();
        }

        /// <summary> Splits a full name at its last space: all before is the first name, the last word the last name. </summary>
        public static FirstLastName SplitName(string fullName)
        {
            var name = (fullName ?? string.Empty).Trim();
            var space = name.LastIndexOf(' ');
            return space < 0
                ? new FirstLastName { First = string.Empty, Last = name }
                : new FirstLastName { First = name.Substring(0, space).Trim(), Last = name.Substring(space + 1).Trim() };
        }
    }

    /// <summary> A name split into first and last name. </summary>
    public class FirstLastName
    {
        public string First { get; set; }
        public string Last { get; set; }
    }
}

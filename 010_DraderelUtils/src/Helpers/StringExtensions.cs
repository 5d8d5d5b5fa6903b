using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

namespace Draderel.Utils
{
    /// <summary>
    /// Where Cut marks that text was cut off.
    /// </summary>
    public enum Points
    {
        /// <summary>Cut without a mark.</summary>
        None,
        /// <summary>"..." at the end, the start is kept.</summary>
        Right,
        /// <summary>"..." at the start, the end is kept.</summary>
        Left,
        /// <summary>One ellipsis character at the end.</summary>
        Continuous,
        /// <summary>One ellipsis character at the end.</summary>
        Chardichlisch,
        /// <summary>Three dots at the end.</summary>
        Drei,
        /// <summary>Three dots at the end.</summary>
        DreiPunkte,
        /// <summary>Three dots at the end.</summary>
        THREE,
        /// <summary>Three dots at the end.</summary>
        Three,
        /// <summary>Three dots at the end.</summary>
        KURZ,
        /// <summary>Three dots at the end.</summary>
        To,
        /// <summary>Three dots at the end.</summary>
        All,
        /// <summary>Start and end are kept, with three dots between them.</summary>
        Middle,
        /// <summary>Cut after the last whole word that fits, then three dots.</summary>
        WholeWordWithPoints
    }
}

namespace System
{
    using Draderel.Utils;

    /// <summary>
    /// Extension helpers for strings (content checks, fallbacks, cutting, comparisons, parsing).
    /// </summary>
    public static partial class StringExtensions
    {
        /// <summary>
        /// True when the text is not null and, with trim, not only whitespace.
        /// </summary>
        public static bool HasContent(this string value, bool trim = true)
        {
            if (value == null)
            {
                return false;
            }
            return trim ? value.Trim().Length > 0 : value.Length > 0;
        }

        /// <summary>
        /// True when a value is set: text with content, a number other than 0, a Guid other than
        /// Guid.Empty, an enum other than its zero value, or any other object that is not null.
        /// </summary>
        public static bool HasContent(this object value)
        {
            switch (value)
            {
                case null:
                    return false;
                case string s:
                    return s.HasContent();
                case Guid g:
                    return g != Guid.Empty;
                case Enum e:
                    return Convert.ToInt64(e) != 0;
                case DateTime d:
                    return d != DateTime.MinValue;
                case byte _:
                case sbyte _:
                case short _:
                case ushort _:
                case int _:
                case uint _:
                case long _:
                case ulong _:
                case float _:
                case double _:
                case decimal _:
                    return Convert.ToDecimal(value) != 0m;
                default:
                    return value.ToString().HasContent();
            }
        }

        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// With trim, whitespace-only text counts as empty too.
        /// </summary>
        public static bool IsNullOrEmpty(this string value, bool trim)
        {
            return !value.HasContent(trim);
        }

        public static bool Contains(this string value, string part, StringComparison comparison)
        {
            return value != null && part != null && value.IndexOf(part, comparison) >= 0;
        }

        /// <summary>
        /// Text of a value for storing (invariant culture).
        /// </summary>
        public static string ToString<T>(this T value)
        {
            return TextUtils.ToString(value);
        }

        /// <summary>
        /// Text of a value for storing; null gives an empty text with nullAsEmpty, else null.
        /// </summary>
        public static string ToString<T>(this T value, bool nullAsEmpty)
        {
            return TextUtils.ToString(value, nullAsEmpty);
        }

        /// <summary>
        /// The value when it has content, otherwise the fallback.
        /// </summary>
        public static string WithFallback(this string value, string fallback, bool trim = true)
        {
            return value.HasContent(trim) ? value : fallback;
        }

        /// <summary>
        /// The value when it has content, otherwise an empty string.
        /// </summary>
        public static string WithFallbackStringEmpty(this string value)
        {
            return value.WithFallback(string.Empty);
        }

        /// <summary>
        /// An exception message, or a note that there was none.
        /// </summary>
        public static string WithFallbackNoExcMsg(this string value)
        {
            return value.WithFallback("No exception message");
        }

        /// <summary>
        /// Appends value with the separator between, leaving out empty parts.
        /// </summary>
        public static string Append(this string text, string value, string separator)
        {
            if (!value.HasContent())
            {
                return text;
            }
            return text.HasContent() ? text + separator + value : value;
        }

        /// <summary>
        /// Cuts the text to at most maxLength characters; points marks where text was cut off.
        /// With trim, surrounding whitespace is removed first.
        /// </summary>
        public static string Cut(this string value, int maxLength, Points points = Points.None, bool trim = false)
        {
            if (value == null)
            {
                return null;
            }
            if (trim)
            {
                value = value.Trim();
            }
            if (maxLength < 0)
            {
                maxLength = 0;
            }
            if (value.Length <= maxLength)
            {
                return value;
            }

            if (points == Points.Middle && maxLength > 3)
            {
                var head = (maxLength - 2) / 2;
                return value.Substring(0, head) + "..." + value.Substring(value.Length - (maxLength - 3 - head));
            }
            if (points == Points.WholeWordWithPoints && maxLength > 3)
            {
                var cut = value.Substring(0, maxLength - 3);
                var lastSpace = cut.LastIndexOf(' ');
                return (lastSpace > 0 ? cut.Substring(0, lastSpace) : cut).TrimEnd() + "...";
            }

            string mark;
            switch (points)
            {
                case Points.Right:
                case Points.Left:
                case Points.Drei:
                case Points.DreiPunkte:
                case Points.THREE:
                case Points.Three:
                case Points.KURZ:
                case Points.To:
                case Points.All:
                case Points.Middle:
                case Points.WholeWordWithPoints:
                    mark = "...";
                    break;
                case Points.Continuous:
                case Points.Chardichlisch:
                    mark = "\u2026";
                    break;
                default:
                    mark = string.Empty;
                    break;
            }
            if (mark.Length >= maxLength)
            {
                return points == Points.Left ? value.Substring(value.Length - maxLength) : value.Substring(0, maxLength);
            }
            var keep = maxLength - mark.Length;
            return points == Points.Left ? mark + value.Substring(value.Length - keep) : value.Substring(0, keep) + mark;
        }

        /// <summary>
        /// Splits the text by the first of the separators that occurs in it.
        /// </summary>
        public static string[] SplitByFirst(this string value, StringSplitOptions options, params string[] separators)
        {
            if (value == null)
            {
                return new string[0];
            }
            var separator = separators.FirstOrDefault(s => s.HasContent(false) && value.Contains(s));
            return separator == null ? (options == StringSplitOptions.RemoveEmptyEntries && value.Length == 0 ? new string[0] : new[] { value }) : value.Split(new[] { separator }, options);
        }

        public static bool ContainsAny(this string value, IEnumerable<string> parts, StringComparison comparison = StringComparison.Ordinal)
        {
            return value != null && parts != null && parts.Any(p => p != null && value.IndexOf(p, comparison) >= 0);
        }

        public static bool ContainsAny(this string value, bool ignoreCase, params string[] parts)
        {
            return value.ContainsAny(parts, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
        }

        public static bool ContainsNone(this string value, IEnumerable<string> parts, StringComparison comparison = StringComparison.Ordinal)
        {
            return !value.ContainsAny(parts, comparison);
        }

        public static bool EqualsAny(this string value, IEnumerable<string> others, StringComparison comparison = StringComparison.Ordinal)
        {
            return others != null && others.Any(o => string.Equals(value, o, comparison));
        }

        public static bool EqualsAny(this string value, params string[] others)
        {
            return value.EqualsAny((IEnumerable<string>)others);
        }

        /// <summary>
        /// Parses the text and hands the result on; text that does not parse is ignored. Returns
        /// whether it parsed.
        /// </summary>
        public static bool TryParse<T>(this string value, Func<string, T> parser, Action<T> onSuccess)
        {
            T result;
            try
            {
                result = parser(value);
            }
            catch (Exception)
            {
                return false;
            }
            onSuccess?.Invoke(result);
            return true;
        }

        /// <summary>
        /// The parsed value, or the default when the text does not parse.
        /// </summary>
        public static T CatchParseErrors<T>(this string value, Func<string, T> parser, T defaultValue)
        {
            return TextUtils.CatchParseErrors(value, parser, defaultValue);
        }

        public static bool DecodeBool(this string value, bool defaultValue = false)
        {
            return TextUtils.DecodeBool(value, defaultValue);
        }

        /// <summary>
        /// The digits of the text as a number (0 when there are none).
        /// </summary>
        public static long ExtractDigitsToInt(this string value)
        {
            var digits = TextUtils.ExtractDigitsToString(value);
            return digits.Length == 0 ? 0 : long.Parse(digits.Length > 18 ? digits.Substring(0, 18) : digits);
        }

        public static T DeserializeAllSimple<T>(this string value)
        {
            return Serializer.DeserializeAllSimple<T>(value);
        }

        public static T DeserializeObject<T>(this string value)
        {
            return Serializer.DeserializeObject<T>(value);
        }

        public static string SerializeAllSimple<T>(this T value)
        {
            return Serializer.SerializeAllSimple(value);
        }

        /// <summary>
        /// The MD5 hash of the text as lower-case hex.
        /// </summary>
        public static string CalculateMd5Hash(this string value)
        {
            return HashUtils.CalculateMd5Hash(value);
        }

        /// <summary>
        /// Checks whether the address answers. With head only the headers are requested.
        /// </summary>
        public static bool checkURL(this string url, bool head = false)
        {
            if (!HtmlUtils.validateURL(url))
            {
                return false;
            }
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = head ? "HEAD" : "GET";
                request.Timeout = 15000;
                request.Proxy = ProxyUtils.DefaultProxy;
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    return (int)response.StatusCode < 400;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}

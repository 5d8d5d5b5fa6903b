using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Draderel.Utils
{
    /// <summary>
    /// Helpers to parse, encode and decode the texts stored in the databases and settings.
    /// </summary>
    public static partial class TextUtils
    {
        private static readonly string[] TrueWords = { "1", "true", "y", "yes", "j", "ja", "x", "on", "wahr" };

        public static bool HasContent(string value, bool trim = true)
        {
            return value.HasContent(trim);
        }

        public static bool HasContent(object value)
        {
            return value.HasContent();
        }

        /// <summary>
        /// The parsed value, or the default when the text is missing or does not parse.
        /// </summary>
        public static T CatchParseErrors<T>(string value, Func<string, T> parser, T defaultValue)
        {
            if (value == null)
            {
                return defaultValue;
            }
            try
            {
                return parser(value);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Reads a stored flag: "1", "true", "Y", "J", "ja", "yes", "x" (any case) are true, other
        /// text is false, and missing text gives the default.
        /// </summary>
        public static bool DecodeBool(string value, bool defaultValue = false)
        {
            if (!value.HasContent())
            {
                return defaultValue;
            }
            return TrueWords.Contains(value.Trim().ToLowerInvariant());
        }

        public static int EncodeIntBool(bool value)
        {
            return value ? 1 : 0;
        }

        public static string EncodeStringBool(bool value)
        {
            return value ? "Y" : "N";
        }

        /// <summary>
        /// Reads an enum from its name or number; anything else gives the default.
        /// </summary>
        public static T DecodeEnum<T>(object value, T defaultValue) where T : struct
        {
            if (value == null || value == DBNull.Value)
            {
                return defaultValue;
            }
            if (value is T direct)
            {
                return direct;
            }
            var text = value.ToString().Trim();
            if (text.Length == 0)
            {
                return defaultValue;
            }
            if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number))
            {
                var enumValue = (T)Enum.ToObject(typeof(T), number);
                return Enum.IsDefined(typeof(T), enumValue) ? enumValue : defaultValue;
            }
            return Enum.TryParse(text, true, out T result) ? result : defaultValue;
        }

        /// <summary>
        /// Text of a value for storing: invariant culture, null as null.
        /// </summary>
        public static string ToString<T>(T value)
        {
            if (value == null)
            {
                return null;
            }
            return value is IFormattable formattable ? formattable.ToString(null, CultureInfo.InvariantCulture) : value.ToString();
        }

        /// <summary>
        /// Text of a value for storing; null gives an empty text with nullAsEmpty, else null.
        /// </summary>
        public static string ToString<T>(T value, bool nullAsEmpty)
        {
            return ToString(value) ?? (nullAsEmpty ? string.Empty : null);
        }

        public static string Cut(string value, int maxLength, Points points = Points.None, bool trim = false)
        {
            return value.Cut(maxLength, points, trim);
        }

        /// <summary>
        /// Only the digits of the text (empty for null).
        /// </summary>
        public static string ExtractDigitsToString(string value)
        {
            return value == null ? string.Empty : new string(value.Where(char.IsDigit).ToArray());
        }

        public static string ExtractNumbers(string value)
        {
            return ExtractDigitsToString(value);
        }

        /// <summary>
        /// The text's UTF-8 bytes in Base64 (empty for null).
        /// </summary>
        public static string Base64Encode(string value)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(value ?? string.Empty));
        }

        /// <summary>
        /// The items joined by the separator (see <see cref="CollectionExtensions.Implode{T}"/>).
        /// </summary>
        public static string Implode<T>(System.Collections.Generic.IEnumerable<T> items, string separator = ",")
        {
            return CollectionExtensions.Implode(items, separator);
        }
    }
}

using System.Linq;
using System.Text.RegularExpressions;
using System.Web;

namespace Draderel.Utils
{
    /// <summary> Helpers for text that goes into URLs and HTML. </summary>
    public static partial class HtmlUtils
    {
        /// <summary> The text without control characters (line breaks and tabs included). </summary>
        public static string StripControlCharacters(string text)
        {
            return text == null ? string.Empty : new string(text.Where(c => !char.IsControl(c)).ToArray());
        }

        /// <summary> A URL-encoded text with upper-case escapes and %20 for spaces, as the gateways expect. </summary>
        public static string FixEncode(string encoded)
        {
            if (encoded == null)
                return null;
            return Regex.Replace(encoded.Replace("+", "%20"), "%[0-9a-f]{2}", m => m.Value.ToUpperInvariant());
        }

        /// <summary> The text with its HTML entities (&amp;auml; …) turned into the characters they stand for. </summary>
        public static string ConvertSonderzeichen(string text)
        {
            return text == null ? null : HttpUtility.HtmlDecode(text);
        }
    }
}

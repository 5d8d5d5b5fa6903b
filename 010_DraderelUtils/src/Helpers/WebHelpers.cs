using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Draderel.Utils
{
    public static partial class HtmlUtils
    {
        private static readonly Regex BrTag = new Regex(@"<br\s*/?>", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex TrailingBr = new Regex(@"(\s*<br\s*/?>\s*)+$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Replaces line-break tags: those at the end of the text by atEnd, all others by between.
        /// </summary>
        public static string ReplaceBr(string text, string atEnd, string between)
        {
            if (text == null)
            {
                return null;
            }
            text = TrailingBr.Replace(text, atEnd ?? string.Empty);
            return BrTag.Replace(text, between ?? string.Empty);
        }

        /// <summary>
        /// Removes control characters except tab, carriage return and line feed.
        /// </summary>
        public static string StripControlCharacters(string text)
        {
            return text == null ? null : new string(text.Where(c => !char.IsControl(c) || c == '\t' || c == '\r' || c == '\n').ToArray());
        }

        /// <summary>
        /// Writes spaces of an url-encoded text as %20 instead of +.
        /// </summary>
        public static string FixEncode(string encoded)
        {
            return encoded?.Replace("+", "%20");
        }

        /// <summary>
        /// Whether the text is an absolute http or https address.
        /// </summary>
        public static bool validateURL(string url)
        {
            return url.HasContent() && Uri.TryCreate(url.Trim(), UriKind.Absolute, out var uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }
    }

    public static partial class HttpUtils
    {
        /// <summary>
        /// The body of a GET request.
        /// </summary>
        public static string Get(string url)
        {
            return Get(url, Encoding.UTF8);
        }

        /// <summary>
        /// Posts the values as a form (key=value&amp;...), each value written by serialize; an api
        /// key with content is sent in the X-Api-Key header. Returns the body of the answer.
        /// </summary>
        public static string Post(string url, IDictionary<string, object> values, Func<object, string> serialize, string apiKey = null)
        {
            var body = string.Join("&", values.Select(v => Uri.EscapeDataString(v.Key) + "=" + (serialize(v.Value) ?? string.Empty)));
            using (var client = new WebClient { Proxy = ProxyUtils.DefaultProxy, Encoding = Encoding.UTF8 })
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                if (apiKey.HasContent())
                {
                    client.Headers["X-Api-Key"] = apiKey;
                }
                return client.UploadString(url, "POST", body);
            }
        }
    }

    /// <summary>
    /// Similarity of two texts from 0 (nothing in common) to 1 (equal, ignoring case), by the
    /// pairs of letters both share (Dice coefficient).
    /// </summary>
    public class MyStringComparer
    {
        public float IsEqual(string a, string b)
        {
            if (a == null || b == null)
            {
                return 0f;
            }
            a = a.ToLowerInvariant();
            b = b.ToLowerInvariant();
            if (a == b)
            {
                return 1f;
            }
            if (a.Length < 2 || b.Length < 2)
            {
                return 0f;
            }
            var pairsA = Enumerable.Range(0, a.Length - 1).Select(i => a.Substring(i, 2)).ToList();
            var pairsB = Enumerable.Range(0, b.Length - 1).Select(i => b.Substring(i, 2)).ToList();
            var common = 0;
            foreach (var pair in pairsA)
            {
                var index = pairsB.IndexOf(pair);
                if (index >= 0)
                {
                    common++;
                    pairsB.RemoveAt(index);
                }
            }
            return 2f * common / (pairsA.Count + (b.Length - 1));
        }
    }
}

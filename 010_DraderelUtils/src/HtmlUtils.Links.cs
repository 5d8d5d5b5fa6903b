using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;

namespace Draderel.Utils
{
    /// <summary> Links and plain text out of HTML descriptions. </summary>
    public static partial class HtmlUtils
    {
        internal static readonly Regex AnchorRegex = new Regex(
            "<a\\s[^>]*?href\\s*=\\s*(?:\"(?<url>[^\"]*)\"|'(?<url>[^']*)'|(?<url>[^\\s>]+))[^>]*>(?<name>.*?)</a\\s*>",
            RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled);

        /// <summary> The text without its HTML tags, with the HTML entities decoded; null stays null. </summary>
        public static string StripHtml(string text)
        {
            return text.StripHtml();
        }

        /// <summary>
        /// The links (a href) of the HTML in their order, each with its link text as plain text;
        /// null or empty HTML gives no links.
        /// </summary>
        public static List<HtmlLink> ExtractHtmlLinks(string html)
        {
            var links = new List<HtmlLink>();
            if (string.IsNullOrEmpty(html))
                return links;

            foreach (Match match in AnchorRegex.Matches(html))
            {
                links.Add(new HtmlLink
                {
                    Url = HttpUtility.HtmlDecode(match.Groups["url"].Value).Trim(),
                    Name = match.Groups["name"].Value.StripHtml()?.Trim()
                });
            }

            return links;
        }

        private static readonly Regex BodyRegex = new Regex("<body[^>]*>(?<body>.*?)(?:</body\\s*>|$)",
            RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled);

        /// <summary>
        /// The part of the HTML between its body tags (to the end when the closing tag is missing);
        /// text without a body tag is given back whole, null stays null.
        /// </summary>
        public static string ExtractBody(string html)
        {
            if (string.IsNullOrEmpty(html))
                return html;

            var match = BodyRegex.Match(html);
            return match.Success ? match.Groups["body"].Value : html;
        }
    }
}

namespace System
{
    public static partial class StringExtensions
    {
        /// <summary> The HTML with each link (a href) replaced by its link text; null stays null. </summary>
        public static string RemoveLinks(this string html)
        {
            return string.IsNullOrEmpty(html) ? html : Draderel.Utils.HtmlUtils.AnchorRegex.Replace(html, "${name}");
        }
    }
}

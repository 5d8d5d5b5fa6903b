using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Draderel.Utils
{
    public static partial class HtmlUtils
    {
        private static readonly string[] VoidTags = { "br", "hr", "img", "input", "meta", "link", "area", "base", "col", "wbr", "source" };
        private static readonly Regex TagPattern = new Regex(@"<(/?)([a-zA-Z][a-zA-Z0-9]*)\b[^>]*?(/?)>", RegexOptions.Compiled);

        /// <summary>
        /// Tidies an HTML fragment: drops closing tags that close nothing, closes the tags left open
        /// (innermost first) and writes void tags self-closed.
        /// </summary>
        public static string TidyHtml(string html)
        {
            if (string.IsNullOrEmpty(html))
                return html;
            var open = new Stack<string>();
            var result = TagPattern.Replace(html, m =>
            {
                var name = m.Groups[2].Value.ToLowerInvariant();
                if (VoidTags.Contains(name))
                    return m.Value.EndsWith("/>") ? m.Value : m.Value.Substring(0, m.Value.Length - 1).TrimEnd() + " />";
                if (m.Groups[1].Value == "/")
                {
                    if (!open.Contains(name))
                        return string.Empty;
                    var closing = string.Empty;
                    while (open.Peek() != name)
                        closing += "</" + open.Pop() + ">";
                    open.Pop();
                    return closing + m.Value;
                }
                if (m.Groups[3].Value != "/")
                    open.Push(name);
                return m.Value;
            });
            while (open.Count > 0)
                result += "</" + open.Pop() + ">";
            return result;
        }

        /// <summary>
        /// Removes the tags in disallowedTags, and when onlyAllowedTags is not empty every tag not
        /// in it; the text between the tags stays.
        /// </summary>
        public static string StripTagsExtension(string html, List<string> disallowedTags, List<string> onlyAllowedTags)
        {
            if (string.IsNullOrEmpty(html))
                return html;
            bool Has(List<string> tags, string name) => tags != null && tags.Any(t => string.Equals(t.Trim('<', '>', '/', ' '), name, StringComparison.OrdinalIgnoreCase));
            return TagPattern.Replace(html, m =>
            {
                var name = m.Groups[2].Value;
                if (Has(disallowedTags, name) || (onlyAllowedTags != null && onlyAllowedTags.Count > 0 && !Has(onlyAllowedTags, name)))
                    return string.Empty;
                return m.Value;
            });
        }

        /// <summary>Plain text of an HTML fragment: breaks and block ends become line breaks, entities are decoded.</summary>
        public static string ToPlainText(string html)
        {
            if (string.IsNullOrEmpty(html))
                return html;
            var text = Regex.Replace(html, @"<(script|style)\b.*?</\1\s*>", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            text = Regex.Replace(text, @"<br\s*/?>|</(p|div|li|h[1-6]|tr)\s*>", "\r\n", RegexOptions.IgnoreCase);
            return text.StripHtml().Trim();
        }
    }
}

namespace System
{
    public static partial class StringExtensions
    {
        /// <summary>string.Format with this text as the format.</summary>
        public static string FormatString(this string format, params object[] args)
        {
            return string.Format(format, args);
        }
    }
}

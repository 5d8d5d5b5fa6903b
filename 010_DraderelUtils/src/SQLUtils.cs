using System.Text.RegularExpressions;

namespace Draderel.Utils
{
    /// <summary> Helpers for text that is handed on to servers that store it in SQL. </summary>
    public static class SQLUtils
    {
        private static readonly Regex BadFunctions = new Regex(
            @"--|/\*|\*/|\bxp_\w*|\bsp_executesql\b|\bexec(ute)?\s*\(|\b(drop|truncate|alter)\s+(table|database)\b|\bdelete\s+from\b|\binsert\s+into\b|\bunion\s+(all\s+)?select\b|\bshutdown\b",
            RegexOptions.IgnoreCase);

        /// <summary> The text without comment marks and statements that change or drop data (null stays null). </summary>
        public static string DeleteBadFunctions(string text)
        {
            return text == null ? null : BadFunctions.Replace(text, string.Empty);
        }
    }
}

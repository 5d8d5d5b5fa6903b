namespace System
{
    public static partial class StringExtensions
    {
        /// <summary>
        /// The number of lines (\r\n, \n or \r end one); a last line without an ending counts, a trailing ending
        /// opens none. Null or empty text has no lines.
        /// </summary>
        public static int CountLines(this string text)
        {
            if (string.IsNullOrEmpty(text)) return 0;
            var lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            return lines[lines.Length - 1].Length == 0 ? lines.Length - 1 : lines.Length;
        }
    }
}

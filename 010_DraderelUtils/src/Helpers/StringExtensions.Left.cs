namespace System
{
    public static partial class StringExtensions
    {
        /// <summary>
        /// The first length characters, or the whole text when it is shorter; null stays null.
        /// </summary>
        public static string Left(this string text, int length)
        {
            if (text == null || text.Length <= length) return text;
            return text.Substring(0, Math.Max(0, length));
        }
    }
}

namespace System
{
    public static partial class StringExtensions
    {
        /// <summary>
        /// The format string filled with the arguments (string.Format).
        /// </summary>
        public static string F(this string format, params object[] args)
        {
            return string.Format(format, args);
        }
    }
}

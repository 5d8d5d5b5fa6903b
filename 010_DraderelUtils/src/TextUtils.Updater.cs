namespace Draderel.Utils
{
    public static partial class TextUtils
    {
        /// <summary>
        /// True when value contains one of the parts (the static form of StringExtensions.ContainsAny).
        /// </summary>
        public static bool ContainsAny(string value, bool ignoreCase, params string[] parts)
        {
            return System.StringExtensions.ContainsAny(value, ignoreCase, parts);
        }
    }
}

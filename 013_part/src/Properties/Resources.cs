using System.Globalization;
using System.Resources;

namespace dalmeTia.Common.Text.Properties
{
    /// <summary> The strings of the text tools, read from Resources.resx. </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        /// <summary>
        /// Created on first use and then reused; the base name has to match the embedded resource's
        /// full name or every lookup fails.
        /// </summary>
        internal static ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new ResourceManager("dalmeTia.Common.Text.Properties.Resources", typeof(Resources).Assembly));

        /// <summary>
        /// Left null, lookups follow the current UI culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// Each access looks the string up again; a key missing from the resources gives null.
        /// </summary>
        internal static string ErrorHasOccured => ResourceManager.GetString("ErrorHasOccured", Culture);
        internal static string ErrorMessageTitle1 => ResourceManager.GetString("ErrorMessageTitle1", Culture);
        internal static string ErrorHasOccured2 => ResourceManager.GetString("ErrorHasOccured2", Culture);
        internal static string ErrorMessageTitle2 => ResourceManager.GetString("ErrorMessageTitle2", Culture);
        internal static string OptionNotRecognized => ResourceManager.GetString("OptionNotRecognized", Culture);
        internal static string ValidationMessageTitle => ResourceManager.GetString("ValidationMessageTitle", Culture);
        internal static string MinimalValueBigger => ResourceManager.GetString("MinimalValueBigger", Culture);
        internal static string SortMessage => ResourceManager.GetString("SortMessage", Culture);
        internal static string SortMessageTitle => ResourceManager.GetString("SortMessageTitle", Culture);
    }
}

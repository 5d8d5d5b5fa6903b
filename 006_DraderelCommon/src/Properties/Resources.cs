using System.Drawing;

namespace Draderel.Common.Properties
{
    /// <summary>
    /// The resources of the library. The carrier logos are not part of the sources: each is a
    /// blank placeholder of logo size. The SQL scripts of procedures, triggers and views that
    /// UpdateQueries installs are not part of the sources either: each is empty, so nothing is
    /// installed from them.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Placeholder()
        {
            return new Bitmap(120, 40);
        }
        internal static Bitmap deutschePost => Placeholder();
        internal static Bitmap liefery => Placeholder();
        internal static Bitmap parcelOne => Placeholder();
        internal static Bitmap transOFlex => Placeholder();
        internal static Bitmap cargointernational => Placeholder();
        internal static Bitmap dhlExpress => Placeholder();
        internal static Bitmap fedEx => Placeholder();
        internal static Bitmap iloxx => Placeholder();
        internal static Bitmap packeta => Placeholder();
        internal static Bitmap tnt => Placeholder();
        internal static Bitmap gls => Placeholder();
        internal static Bitmap hermes => Placeholder();
        internal static Bitmap dhl => Placeholder();
        internal static Bitmap dpd => Placeholder();
        internal static Bitmap ups => Placeholder();
        internal static Bitmap oesterreichischePost => Placeholder();
        internal static Bitmap schweizerPost => Placeholder();

        internal static string unicornProcedure => string.Empty;
        internal static string draderelTrigger => string.Empty;
        internal static string draderelView => string.Empty;
        internal static string wawiFunction => string.Empty;
        internal static string wawiProcedure => string.Empty;
        internal static string wawiTrigger => string.Empty;
        internal static string wawiView => string.Empty;
    }
}

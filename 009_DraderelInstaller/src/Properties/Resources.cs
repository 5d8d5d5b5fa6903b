using System.Drawing;

namespace Draderel.Installer.Properties
{
    /// <summary>
    /// The installer's resources. The pictures were not shipped with the sources: each is a
    /// blank, transparent placeholder of the size it is shown in. The two SQL scripts set up the
    /// unicorn and licence databases (see Schema).
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap Install => new Bitmap(253, 371);

        internal static Bitmap checkSmall => new Bitmap(16, 16);

        internal static Bitmap checkNoSmall => new Bitmap(16, 16);

        internal static Bitmap wait => new Bitmap(16, 16);

        internal static string draderel => Schema.Draderel;

        internal static string licence => Schema.Licence;
    }
}

using System.Drawing;

namespace Draderel.Logistican.Properties
{
    /// <summary>
    /// The images the forms show. The pictures themselves were not shipped with the sources:
    /// each is a blank, transparent placeholder of the size it is shown in.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap checkSmall => new Bitmap(16, 16);

        internal static Bitmap checkNoSmall => new Bitmap(16, 16);

        internal static Bitmap wait => new Bitmap(16, 16);

        internal static Bitmap nachnahme => new Bitmap(32, 32);

        internal static Bitmap virtuelleTastatur => new Bitmap(32, 32);
    }
}

using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Draderel.Logistican
{
    /// <summary>
    /// The paper size of a label PDF, read from the first /MediaBox of the file (in points,
    /// 1/72 inch), either way round and with a few points' tolerance. Sizes other than A4, A5 and
    /// A6 give Other.
    /// </summary>
    public static class PdfSize
    {
        public const PageSize Other = (PageSize)(-1);

        private const double Tolerance = 6;

        private static readonly Regex MediaBox = new Regex(@"/MediaBox\s*\[\s*([-\d.]+)\s+([-\d.]+)\s+([-\d.]+)\s+([-\d.]+)\s*\]");

        public static PageSize Get(string pdfPath)
        {
            var text = Encoding.GetEncoding("ISO-8859-1").GetString(File.ReadAllBytes(pdfPath));
            var match = MediaBox.Match(text);
            if (!match.Success)
            {
                return Other;
            }
            double[] box = new double[4];
            for (int i = 0; i < 4; i++)
            {
                box[i] = double.Parse(match.Groups[i + 1].Value, CultureInfo.InvariantCulture);
            }
            return Get(Math.Abs(box[2] - box[0]), Math.Abs(box[3] - box[1]));
        }

        public static PageSize Get(double width, double height)
        {
            double shortSide = Math.Min(width, height), longSide = Math.Max(width, height);
            if (Near(shortSide, 595) && Near(longSide, 842)) return PageSize.A4;
            if (Near(shortSide, 420) && Near(longSide, 595)) return PageSize.A5;
            if (Near(shortSide, 298) && Near(longSide, 420)) return PageSize.A6;
            return Other;
        }

        private static bool Near(double value, double size) => Math.Abs(value - size) <= Tolerance;
    }
}

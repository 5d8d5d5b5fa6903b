namespace Draderel.Common
{
    /// <summary> Colours as the ERP's colour table stores them. </summary>
    public static class ColorUtils
    {
        /// <summary>
        /// An RGB colour (0xRRGGBB, as the settings hold it) as the ERP stores colours: red in the low byte, then
        /// green, then blue (0x00BBGGRR).
        /// </summary>
        public static long ToLong(int rgb)
        {
            long red = (rgb >> 16) & 0xFF;
            long green = (rgb >> 8) & 0xFF;
            long blue = rgb & 0xFF;
            return red | (green << 8) | (blue << 16);
        }
    }
}

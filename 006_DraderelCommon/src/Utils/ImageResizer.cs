using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Draderel.Utils;

namespace Draderel.Common.Utils
{
    /// <summary>
    /// Makes an article picture small enough for a marketplace's limit on the size of the data.
    /// </summary>
    public class ImageResizer
    {
        private readonly ArtikelBild _artikelBild;
        private readonly long _maxBytes;

        public ImageResizer(ArtikelBild artikelBild, long maxBytes)
        {
            _artikelBild = artikelBild;
            _maxBytes = maxBytes;
        }

        /// <summary>
        /// A copy of the picture scaled down, in its own format (JPEG for pictures made in memory),
        /// until its data holds at most the limit's bytes; the picture itself when it is already
        /// small enough. Data that is no image throws InvalidOperationException.
        /// </summary>
        public ArtikelBild ResizeByDataSize()
        {
            var data = _artikelBild.Image;
            if (data == null || data.LongLength <= _maxBytes)
                return _artikelBild;

            using (var image = data.TryToImage(false))
            {
                var format = image.RawFormat.Guid == ImageFormat.MemoryBmp.Guid ? ImageFormat.Jpeg : image.RawFormat;
                // The data grows about with the area, so the sides start at the square root of the
                // ratio and shrink by a tenth for each try that is still too large.
                var scale = Math.Sqrt((double)_maxBytes / data.LongLength);
                while (true)
                {
                    var width = Math.Max(1, (int)(image.Width * scale));
                    var height = Math.Max(1, (int)(image.Height * scale));
                    using (var smaller = new Bitmap(image, width, height))
                    using (var stream = new MemoryStream())
                    {
                        smaller.Save(stream, format);
                        if (stream.Length <= _maxBytes || (width == 1 && height == 1))
                        {
                            var resized = _artikelBild.Clone();
                            resized.Image = stream.ToArray();
                            resized.Size = resized.Image.LongLength;
                            resized.Breite = width;
                            resized.Hoehe = height;
                            return resized;
                        }
                    }
                    scale *= 0.9;
                }
            }
        }
    }
}

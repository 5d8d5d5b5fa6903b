using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Draderel.Utils
{
    /// <summary> Image bytes to images and back, and images made opaque JPEGs for marketplaces. </summary>
    public static class ImageUtils
    {
        /// <summary>
        /// The image in the bytes. With detach the image is a copy that does not need the bytes'
        /// stream any more. Bytes that are no image throw InvalidOperationException.
        /// </summary>
        public static Image TryToImage(this byte[] data, bool detach = true)
        {
            if (data == null || data.Length == 0)
                throw new InvalidOperationException("No image data.");

            try
            {
                var stream = new MemoryStream(data);
                var image = Image.FromStream(stream);
                if (!detach)
                    return image;

                var copy = new Bitmap(image);
                image.Dispose();
                stream.Dispose();
                return copy;
            }
            catch (ArgumentException e)
            {
                throw new InvalidOperationException("The data is no image.", e);
            }
        }

        /// <summary>
        /// The image drawn on white and stored as JPEG, so transparent parts become white. With
        /// disposeSource the given image is disposed.
        /// </summary>
        public static Image RemoveTransparencyAndChangeToJpeg(this Image image, bool disposeSource = false)
        {
            using (var opaque = new Bitmap(image.Width, image.Height, PixelFormat.Format24bppRgb))
            {
                using (var graphics = Graphics.FromImage(opaque))
                {
                    graphics.Clear(Color.White);
                    graphics.DrawImage(image, 0, 0, image.Width, image.Height);
                }

                if (disposeSource)
                    image.Dispose();

                using (var stream = new MemoryStream())
                {
                    opaque.Save(stream, ImageFormat.Jpeg);
                    // Not detached, so the image keeps JPEG as its format.
                    return stream.ToArray().TryToImage(false);
                }
            }
        }

        /// <summary> The image's bytes in its own format (PNG for images made in memory). </summary>
        public static byte[] ImageToByteArray(Image image)
        {
            var format = image.RawFormat.Guid == ImageFormat.MemoryBmp.Guid ? ImageFormat.Png : image.RawFormat;
            using (var stream = new MemoryStream())
            {
                image.Save(stream, format);
                return stream.ToArray();
            }
        }
    }
}

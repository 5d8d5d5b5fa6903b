using System;
using Draderel.Common.Interface;

namespace Draderel.Common.Upload
{
    /// <summary>
    /// Uploads the picture data of an article picture to the media storage and writes the
    /// resulting address into the picture's Url.
    /// </summary>
    public class ArtikelBildUploadTask : MediaUploadTask
    {
        private readonly ArtikelBild _artikelBild;

        public ArtikelBildUploadTask(ArtikelBild artikelBild, string licence, PictureFileSize pictureFileSize = null)
            : base(new MediaFile(TypeOf(artikelBild), artikelBild.Image, artikelBild.Hash, artikelBild.WawiId, artikelBild.Size), licence, pictureFileSize)
        {
            _artikelBild = artikelBild;
        }

        protected override void OnSuccess(string url)
        {
            _artikelBild.Url = url;
            base.OnSuccess(url);
        }

        /// <summary>
        /// The picture format from the first bytes of the data (JPG when unknown).
        /// </summary>
        internal static MediaFileType TypeOf(ArtikelBild artikelBild)
        {
            var data = artikelBild?.Image;
            if (data == null || data.Length < 4)
            {
                return MediaFileType.JPG;
            }
            if (data[0] == 0x89 && data[1] == 0x50 && data[2] == 0x4E && data[3] == 0x47)
            {
                return MediaFileType.PNG;
            }
            if (data[0] == 0x47 && data[1] == 0x49 && data[2] == 0x46)
            {
                return MediaFileType.GIF;
            }
            if (data[0] == 0x42 && data[1] == 0x4D)
            {
                return MediaFileType.BMP;
            }
            if ((data[0] == 0x49 && data[1] == 0x49) || (data[0] == 0x4D && data[1] == 0x4D))
            {
                return MediaFileType.TIFF;
            }
            return MediaFileType.JPG;
        }
    }
}

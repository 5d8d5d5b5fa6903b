using System;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Newtonsoft.Json;

namespace Draderel.Common
{
    [Serializable]
    public class ArtikelBild : MappingObject
    {
        /// <summary>
        /// Timestamp, raw bytes, hash and check times stay out of JSON, so they are lost in a round
        /// trip.
        /// </summary>
        [JsonIgnore]
        public DateTime TimeStamp { get; set; }

        public string Url { get; set; }

        [JsonIgnore]
        public byte[] Image { get; set; }

        public bool DefaultImage { get; set; }

        public bool AutoVisible { get; set; }

        public string Beschreibung { get; set; }

        public bool FromEigenschaftWertPicT { get; set; }

        [JsonIgnore]
        public string Hash { get; set; }

        [JsonIgnore]
        public DateTime? LastCheck { get; set; }

        [JsonIgnore]
        public DateTime? LastChange { get; set; }

        public long Size { get; set; }

        public ArtikelBildSource Source { get; set; }

        public int Sort { get; set; }
        
        public long ArtikelWawiId { get; set; }

        public bool AlreadyUploaded { get; set; }

        /// <summary>
        /// True for pictures taken from an attribute of the article.
        /// </summary>
        public bool AddedByAttribute { get; set; }

        public int Breite { get; set; }

        public int Hoehe { get; set; }

        /// <summary>
        /// Placeholder image with negative WawiId -99, marked default and visible, for items
        /// without pictures.
        /// </summary>
        public static ArtikelBild CreateDummyImage()
        {
            return new ArtikelBild() { WawiId = -99, Beschreibung = Constants.DummyImage, Url = "http://support.vendor.example/gfx/no_picture.png", DefaultImage = true, AutoVisible = true, Size = 190 };
        }

        /// <summary>
        /// The picture's data as a media file, its type read from the first bytes; null when the
        /// picture holds no data.
        /// </summary>
        public Upload.MediaFile ToFile()
        {
            return Image == null ? null : new Upload.MediaFile(Upload.ArtikelBildUploadTask.TypeOf(this), Image, Hash, WawiId, Size);
        }
    }
}

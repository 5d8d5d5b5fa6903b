/*
 * Plain data holders for one product answer from the Icecat service. IcecatProduct carries the
 * identifiers, name, title, descriptions and several picture URLs with their sizes and dimensions,
 * all as strings. It also holds lists of Feature key/value pairs and Gallery picture sets. The
 * connector reads ProdId, EAN, Name, Title, LongDesc and ShortDesc from it. For pictures, the
 * connector parses each size string itself and skips a picture whose size is missing, not numeric,
 * zero or too large.
 */
using System.Collections.Generic;
using System.IO.Compression;
using System.Xml.Serialization;

namespace Draderel.Addon.Katalogdaten.icecat
{
    public class IcecatProduct
    {
        public int Code { get; set; }
        public string ID { get; set; }
        public string Name { get; set; }
        public string ProdId { get; set; }
        public string Quality { get; set; }
        public string ReleaseDate { get; set; }
        public string Title { get; set; }
        public string EAN { get; set; }
        public string HighPic { get; set; }
        public string HighPicHeight { get; set; }
        /// <summary>
        /// Read as a byte count by the connector, paired with HighPic; it is tried before
        /// Pic500x500, LowPic and ThumbPic.
        /// </summary>
        public string HighPicSize { get; set; }
        public string HighPicWidth { get; set; }
        public string LowPic { get; set; }
        public string LowPicHeight { get; set; }
        public string LowPicSize { get; set; }
        public string LowPicWidth { get; set; }
        public string Pic500x500 { get; set; }
        public string Pic500x500Height { get; set; }
        public string Pic500x500Size { get; set; }
        public string Pic500x500Width { get; set; }
        public string ThumbPic { get; set; }
        public string ThumbPicSize { get; set; }
        public string LongDesc { get; set; }
        public string ShortDesc { get; set; }
        /// <summary>
        /// Each entry becomes one article attribute, with Key as title and Value as value.
        /// </summary>
        public List<Feature> ProductFeature { get; set; }
        /// <summary>
        /// Each entry can add at most one picture, after the product's own picture set.
        /// </summary>
        public List<Gallery> ProductGallery { get; set; }
    }

    public class Gallery
    {
        public string LowPic { get; set; }
        public string LowPicHeight { get; set; }
        public string LowPicWidth { get; set; }
        /// <summary>
        /// Size for LowPic; the connector pairs it with LowPic under this name, not LowPicSize.
        /// </summary>
        public string LowSize { get; set; }
        public string Pic { get; set; }
        public string Pic500x500 { get; set; }
        public string Pic500x500Height { get; set; }
        public string Pic500x500Size { get; set; }
        public string Pic500x500Width { get; set; }
        public string PicHeight { get; set; }
        public string PicWidth { get; set; }
        public string Size { get; set; }
        public string ThumbPic { get; set; }
        public string ThumbSize { get; set; }
    }
    public class Feature
    {
        /// <summary>
        /// Becomes the attribute title, which is cut to 44 characters when written to the Wawi
        /// database.
        /// </summary>
        public string Key { get; set; }

        public string Value { get; set; }
    }
}

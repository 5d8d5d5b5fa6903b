/*
 * Parses the XML body of a product data response into a SuccessValue and an IcecatProduct. The
 * Code attribute is first read from the raw text, and when it gives NoData the XML is not parsed
 * and Result stays null. Otherwise GetElement turns every element into nested dictionaries, the
 * first Product element becomes Root, and features, gallery pictures, descriptions and the plain
 * attributes are picked out of it. Each lookup runs in its own try, so a missing part is just left
 * out, while ToGallery and GetValue give null for absent attributes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Draderel.Addon.Katalogdaten.icecat
{
    public class IcecatResponse
    {
        public SuccessValue Success { get; private set; }

        public IcecatProduct Result { get; private set; }

        public IcecatResponse(string response)
        {
            // Starts as NoData, so a missing or non-numeric Code marks the response as having no
            // data.
            Success = SuccessValue.NoData;

            try
            {
                // Takes nine characters from the first Code= and strips the prefix and quotes.
                // Example: Code="1" followed by a space gives "1 ", which Convert.ToInt16 parses
                // as 1, while a two-digit code fills all nine characters exactly. Without Code=
                // the index is -1, Substring throws, and the exception is caught.
                var point = response.Substring(response.IndexOf("Code=",System.StringComparison.Ordinal), 9);
                point = point.Replace("Code=", string.Empty);
                point = point.Replace("\"", string.Empty);
                Success = (SuccessValue)System.Convert.ToInt16(point);
            }
            catch
            {
                // ignore
			}

            if (Success == SuccessValue.NoData)
                return;

            Result = new IcecatProduct();

            var xdoc = XDocument.Parse(response);

            // This is a document-wide suffix counter. The first element of each name keeps its
            // plain key, and each later one is stored under name_N, with N taken from this single
            // counter. The counter ends one above the number of repeats, and it later bounds the
            // suffix loops.
            var it = 1;
            var elementsByName = new Dictionary<string, Dictionary<string, object>>();
            foreach (var element in xdoc.Descendants())
            {
                if (!elementsByName.ContainsKey(element.Name.ToString()))
                {
                    elementsByName.Add(element.Name.ToString(), GetElement(element));
                }
                else
                {
                    elementsByName.Add(element.Name?.ToString() + "_" + it++, GetElement(element));
                }
            }

            // Root is the attribute and child map of the first Product element in document order.
            // GetElement wraps each row in a one-entry map keyed by the element name, which is why
            // the lookups here and below are doubled.
            var Root = (Dictionary<string, object>)elementsByName["Product"]["Product"];

            if (Root == null)
            {
                Success = SuccessValue.NoData;
                return;
            }

            var features = new List<Feature>();
            try
            {
                // Reads the first ProductFeature child: its Value attribute becomes the value, and
                // the Value attribute of its Feature/Name child becomes the key. If any step is
                // missing, the lookup throws and no main feature is added.
                var mainFeature = new Feature
                {
                    Key = ((Dictionary<string, object>)((Dictionary<string, object>)((Dictionary<string, object>)((Dictionary<string, object>)((Dictionary<string, object>)((Dictionary<string, object>)Root["ProductFeature"])["ProductFeature"])["Feature"])["Feature"])["Name"])["Name"])["Value"].ToString(),
                    Value = ((Dictionary<string, object>)((Dictionary<string, object>)Root["ProductFeature"])["ProductFeature"])["Value"].ToString()
                };
                features.Add(mainFeature);
            }
            catch
            {
                // ignore
            }

            // Repeated ProductFeature children sit in Root under ProductFeature_N, with N taken
            // from GetElement's counter for Product, which also numbers other repeated child
            // names. The loop tries every N up to the document-wide counter, which is never below
            // the highest such N, and skips keys that are missing or belong to another name.
            for (var i = 1; i <= it; i++)
            {
                try
                {
                    var feature = new Feature
                    {
                        Key = ((Dictionary<string, object>)((Dictionary<string, object>)((Dictionary<string, object>)((Dictionary<string, object>)((Dictionary<string, object>)((Dictionary<string, object>)Root["ProductFeature_" + i])["ProductFeature"])["Feature"])["Feature"])["Name"])["Name"])["Value"].ToString(),
                        Value = ((Dictionary<string, object>)((Dictionary<string, object>)Root["ProductFeature_" + i])["ProductFeature"])["Value"].ToString()
                    };
                    features.Add(feature);
                }
                catch
                {
                    // ignore
                }
            }

            var gallery = new List<Gallery>();
            try
            {
                // Takes every picture field from the first ProductPicture. A missing attribute leaves
                // only its field null; without a ProductPicture no picture is added.
                var mainFeature = ToGallery((Dictionary<string, object>)((Dictionary<string, object>)((Dictionary<string, object>)((Dictionary<string, object>)Root["ProductGallery"])["ProductGallery"])["ProductPicture"])["ProductPicture"]);
                gallery.Add(mainFeature);
            }
            catch
            {
                // ignore
            }

            // Gallery pictures use the same numbering, but within the row of the first
            // ProductGallery child instead of Root.
            for (var i = 1; i <= it; i++)
            {
                try
                {
                    var g = ToGallery((Dictionary<string, object>)((Dictionary<string, object>)((Dictionary<string, object>)((Dictionary<string, object>)Root["ProductGallery"])["ProductGallery"])["ProductPicture_" + i])["ProductPicture"]);
                    gallery.Add(g);
                }
                catch
                {
                    // ignore
                }
            }

            // Both descriptions default to empty, and literal backslash-n sequences in their text
            // become <br> tags.
            var longDesc = string.Empty;
            var shortDesc = string.Empty;

            try
            {
                longDesc = ((Dictionary<string, object>)((Dictionary<string, object>)Root["ProductDescription"])["ProductDescription"])["LongDesc"].ToString();
                longDesc = longDesc.Replace("\\n", "<br>");
            }
            catch
            {
                // ignore
            }

            try
            {
                shortDesc = ((Dictionary<string, object>)((Dictionary<string, object>)Root["ProductDescription"])["ProductDescription"])["ShortDesc"].ToString();
                shortDesc = shortDesc.Replace("\\n", "<br>");
            }
            catch
            {
                // ignore
            }
            try
            {
                // A missing attribute or EAN code leaves only its field null. An empty product was
                // already set above, so a Code that is no number leaves Result empty with Success
                // unchanged. The failure is only written to the console.
                Result = new IcecatProduct
                {
                    Code = System.Convert.ToInt16(Root["Code"].ToString()),
                    ID = GetValue(Root, "ID"),
                    Name = GetValue(Root, "Name"),
                    ProdId = GetValue(Root, "Prod_id"),
                    Quality = GetValue(Root, "Quality"),
                    ReleaseDate = GetValue(Root, "ReleaseDate"),
                    Title = GetValue(Root, "Title"),
                    EAN = Root.ContainsKey("EANCode") ? GetValue((Dictionary<string, object>)((Dictionary<string, object>)Root["EANCode"])["EANCode"], "EAN") : null,
                    HighPic = GetValue(Root, "HighPic"),
                    HighPicHeight = GetValue(Root, "HighPicHeight"),
                    HighPicSize = GetValue(Root, "HighPicSize"),
                    HighPicWidth = GetValue(Root, "HighPicWidth"),
                    LowPic = GetValue(Root, "LowPic"),
                    LowPicHeight = GetValue(Root, "LowPicHeight"),
                    LowPicSize = GetValue(Root, "LowPicSize"),
                    LowPicWidth = GetValue(Root, "LowPicWidth"),
                    Pic500x500 = GetValue(Root, "Pic500x500"),
                    Pic500x500Height = GetValue(Root, "Pic500x500Height"),
                    Pic500x500Size = GetValue(Root, "Pic500x500Size"),
                    Pic500x500Width = GetValue(Root, "Pic500x500Width"),
                    ThumbPic = GetValue(Root, "ThumbPic"),
                    ThumbPicSize = GetValue(Root, "ThumbPicSize"),
                    LongDesc = longDesc,
                    ShortDesc = shortDesc,
                    ProductFeature = features,
                    ProductGallery = gallery
                };
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine("ERROR: " + ex.Message);
            }
        }

        /// <summary>
        /// Turns an element into a one-entry map from its name to a row. In that row, attributes
        /// are string values and child elements are their own maps from recursive calls. Within a
        /// row, a repeated name gets name_N, with N counting up from 1 across all repeats in that
        /// element; for example, three Feature children give the keys Feature, Feature_1 and
        /// Feature_2.
        /// </summary>
        public Dictionary<string, object> GetElement(XElement el)
        {
            var it = 1;

            var row = new Dictionary<string, object>();
            var node = new Dictionary<string, object>();

            var name = el.Name.ToString();
            if (el.HasAttributes)
            {
                foreach (var child in el.Attributes())
                {
                    var attrName = child.Name.ToString();
                    var attValue = child.Value;

                    if (!row.ContainsKey(attrName))
                    {
                        row.Add(attrName, attValue);
                    }
                    else
                    {
                        row.Add(attrName + "_" + it++, attValue);
                    }
                }
            }

            if (el.HasElements)
            {
                foreach (var child in el.Elements())
                {
                    var elName = child.Name.ToString();
                    var childValue = GetElement(child);

                    if (!row.ContainsKey(elName))
                    {
                        row.Add(elName, childValue);
                    }
                    else
                    {
                        row.Add(elName + "_" + it++, childValue);
                    }
                }
            }

            if (!node.ContainsKey(name))
            {
                node.Add(name, row);
            }
            else
            {
                node.Add(name + "_" + it++, row);
            }

            return node;
        }

        /// <summary>
        /// The fields of one ProductPicture row; a missing attribute leaves only its field null.
        /// </summary>
        private static Gallery ToGallery(Dictionary<string, object> picture)
        {
            return new Gallery
            {
                LowPic = GetValue(picture, "LowPic"),
                LowPicHeight = GetValue(picture, "LowPicHeight"),
                LowPicWidth = GetValue(picture, "LowPicWidth"),
                LowSize = GetValue(picture, "LowSize"),
                Pic = GetValue(picture, "Pic"),
                Pic500x500 = GetValue(picture, "Pic500x500"),
                Pic500x500Height = GetValue(picture, "Pic500x500Height"),
                Pic500x500Size = GetValue(picture, "Pic500x500Size"),
                Pic500x500Width = GetValue(picture, "Pic500x500Width"),
                PicHeight = GetValue(picture, "PicHeight"),
                PicWidth = GetValue(picture, "PicWidth"),
                Size = GetValue(picture, "Size"),
                ThumbPic = GetValue(picture, "ThumbPic"),
                ThumbSize = GetValue(picture, "ThumbSize")
            };
        }

        /// <summary>
        /// The text of one attribute of a row built by GetElement, or null when the element lacks it.
        /// </summary>
        private static string GetValue(Dictionary<string, object> row, string name)
        {
            object value;
            // Attribute values are stored as strings, so their text comes back unchanged; a key
            // that holds a child element would give the map's type name instead.
            return row.TryGetValue(name, out value) ? value.ToString() : null;
        }
    }
}

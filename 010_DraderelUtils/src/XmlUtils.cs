using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Draderel.Utils
{
    /// <summary> Objects written as XML documents. </summary>
    public static class XmlUtils
    {
        /// <summary>
        /// The object as an indented UTF-8 XML document, through XmlSerializer and the object's own
        /// Xml attributes; null gives null.
        /// </summary>
        public static string Serialize(object value)
        {
            if (value == null)
                return null;

            var serializer = new XmlSerializer(value.GetType());
            var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true };
            using (var stream = new MemoryStream())
            {
                using (var writer = XmlWriter.Create(stream, settings))
                    serializer.Serialize(writer, value);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
    }
}

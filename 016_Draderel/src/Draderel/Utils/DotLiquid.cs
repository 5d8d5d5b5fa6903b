extern alias DotLiquidLib;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Liquid = DotLiquidLib::DotLiquid;

namespace Draderel.Utils
{
    /// <summary>
    /// One feed line template ({{Property}} placeholders, Liquid syntax) with its header line. Render fills the template
    /// from an object's public properties and fields. With EscapeStrings each string value becomes a quoted CSV field
    /// ("a""b"); ConvertNewLineToHtml turns line breaks in strings into &lt;br /&gt;. Properties added as not escapeable
    /// are inserted as they are (they already hold finished columns). HeaderHash tells whether the header sent last
    /// time is still the same.
    /// </summary>
    public class DotLiquid
    {
        private readonly Liquid.Template _template;
        private readonly HashSet<string> _notEscapeable = new HashSet<string>(StringComparer.Ordinal);

        public DotLiquid(string template, string header, IEnumerable<string> notEscapeableProperties = null)
        {
            Pattern = template ?? string.Empty;
            Header = header ?? string.Empty;
            _template = Liquid.Template.Parse(Pattern);
            if (notEscapeableProperties != null)
                foreach (var property in notEscapeableProperties)
                    AddNotEscapeableProperty(property);
        }

        public string Pattern { get; }

        public string Header { get; }

        public bool EscapeStrings { get; set; }

        public bool ConvertNewLineToHtml { get; set; }

        public string HeaderHash
        {
            get
            {
                using (var md5 = MD5.Create())
                {
                    var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(Header));
                    return string.Concat(hash.Select(b => b.ToString("x2")));
                }
            }
        }

        public void AddNotEscapeableProperty(string propertyName)
        {
            if (!string.IsNullOrEmpty(propertyName))
                _notEscapeable.Add(propertyName);
        }

        public string Render(object item)
        {
            var hash = new Liquid.Hash();
            if (item != null)
            {
                var type = item.GetType();
                foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
                    hash[property.Name] = Prepare(property.Name, property.GetValue(item, null));
                foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                    hash[field.Name] = Prepare(field.Name, field.GetValue(item));
            }

            return _template.Render(hash, System.Globalization.CultureInfo.InvariantCulture);
        }

        private object Prepare(string name, object value)
        {
            if (!(value is string text) || _notEscapeable.Contains(name))
                return value;

            if (ConvertNewLineToHtml)
                text = text.Replace("\r\n", "<br />").Replace("\n", "<br />").Replace("\r", "<br />");
            if (EscapeStrings)
                text = "\"" + text.Replace("\"", "\"\"") + "\"";
            return text;
        }
    }
}

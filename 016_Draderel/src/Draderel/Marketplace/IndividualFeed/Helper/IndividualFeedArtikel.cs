/*
 * Turns one article into the custom-attribute cells of a semicolon-separated feed row, held as one
 * string in CustomAttributes. The main constructor walks the shop's configured attribute names in
 * order and cleans each into a column name with GetHeaderName. For each name it looks for a value
 * first as a public article property found by reflection, then among the article's attributes and
 * Merkmal values, and otherwise writes an empty cell. InserData and the AddValueToCustomAttributes
 * helpers append each value quoted, with embedded quotes doubled and a trailing ';'. The connector
 * builds its CSV header with the same GetHeaderName, so both sides derive column names the same
 * way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Utils;

namespace Draderel.Marketplace.IndividualFeed.Helper
{
    public class IndividualFeedArtikel
    {
        /// <summary>
        /// Separates cells in a row and column names in the header; the connector splits and trims
        /// its header on this character.
        /// </summary>
        public const char LiquidSeparator = ';';
        public const char LiquidSeparatorListEntry = '|';

        public const string LiquidHeader = "";

        /// <summary>
        /// Row template: it renders nothing but the CustomAttributes string.
        /// </summary>
        public const string LiquidPattern = "{{CustomAttributes}}";


        /// <summary>
        /// Used only for doubles. With no group separator, '.' as decimal mark and two decimals,
        /// 1234.5 becomes 1234.50 whatever the server culture is.
        /// </summary>
        private readonly System.Globalization.NumberFormatInfo feedNumberFormat = new System.Globalization.NumberFormatInfo()
        {
            // define the desired decimal seperator
            NumberDecimalSeparator = ".",
            NumberGroupSeparator = "",
            // define the desired amount of decimal digits
            NumberDecimalDigits = 2
        };

        public IndividualFeedArtikel() { }

        /// <summary>
        /// Spaces become underscores, quotes, ';', braces and backslashes are dropped, and the
        /// result is lower-cased. For example 'Farbe {Rot}; "A"' becomes 'farbe_rot_a'. Null or
        /// empty input returns null.
        /// </summary>
        public static string GetHeaderName(string customAttribute)
        {
            if (customAttribute.IsNullOrEmpty())
            {
                return null;
            }
            
            var shopColumnTitle = customAttribute.Replace(" ", "_")
                .Replace("\"", "")
                .Replace(";", "")
                .Replace("{", "")
                .Replace("}", "")
                .Replace("\\", "")
                .ToLower();

            // Input made only of removed characters, such as ';;', ends up empty here and yields
            // null, so callers skip it.
            if (shopColumnTitle == null || shopColumnTitle.IsNullOrEmpty())
            {
                return null;
            }
            return shopColumnTitle;
        }

        /// <summary>
        /// Dispatches on the runtime type: integer types go through Int32, floating types through
        /// Double and the feed number format, bools become lower-case true/false, and strings and
        /// chars are written as escaped text.
        /// </summary>
        public void InserData(object value, bool innerList = false)
        {
            if (value is int || value is short || value is long)
            {
                var valueInt = Convert.ToInt32(value);
                AddValueToCustomAttributesInt(valueInt);
            }
            else if (value is double || value is float || value is decimal)
            {
                // Decimal is converted to double as well, so it gets the same two-decimal output.
                var valueDouble = Convert.ToDouble(value);
                AddValueToCustomAttributesDouble(valueDouble);
            }
            else if (value is bool)
            {
                var valueBool = Convert.ToBoolean(value);
                AddValueToCustomAttributesBool(valueBool);
            }
            else if (value is string || value is char)
            {
                AddValueToCustomAttributesString(value.ToString(), true);
            }
            else
            {
                // Any other object is written as JSON with quote-doubling. Embedded quotes
                // in it are CSV-escaped.
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(value);
                AddValueToCustomAttributesString(json, true);
            }
        }

        /// <summary>
        /// Each configured attribute with a usable column name produces one cell, in settings
        /// order. Variant parents get no cells, and CustomAttributes then stays null.
        /// </summary>
        public IndividualFeedArtikel(Artikel artikel, DatabaseConnector unicorn, UShop uShop, ShopSettings shopSettings, MarketplaceSettings marketplaceSettings, IndividualFeedShopSettings individualFeedShopSettings, List<string> customAttributes)
        {

            if (artikel.IsVakoParent)
                return;

            try
            {
                foreach (var customAttribute in individualFeedShopSettings.CustomAttributes)
                {
                    try
                    {
                        var property = GetHeaderName(customAttribute);

                        // Names that GetHeaderName rejects produce no cell, and the connector
                        // leaves them out of the header too.
                        if (property.HasContent())
                        {
                            // The lookup uses the cleaned name and ignores case, so 'Gewicht'
                            // finds a property named Gewicht. A non-null property value wins over
                            // any attribute.
                            var fieldValue = GetPropValue(artikel, property);
                            if (fieldValue != null)
                            {
                                InserData(fieldValue);
                            }
                            else if (customAttributes.Contains(property))
                            {
                                if (CustomAttributes == null)
                                    CustomAttributes = string.Empty;

                                // Attribute titles are compared with the raw configured name, both
                                // lower-cased and stripped of spaces, so 'Max Leistung' matches a
                                // title 'max leistung'.
                                var attribute = artikel.ArtikelAttribute.FirstOrDefault(atr => atr.Titel.ToLower().Replace(" ", "") == customAttribute.ToLower().Replace(" ", ""));
                                if (attribute != null)
                                {
                                    AddValueToCustomAttributesString(attribute.Wert);
                                }
                                else
                                {
                                    // Without a matching attribute, the Merkmal value, or the
                                    // combined values, for the raw name is used.
                                    var merkmalValue = ArtikelAttribut.GetMerkmalValueOrCombinedMultipleValues(artikel, customAttribute);
                                    if (merkmalValue.HasContent())
                                    {
                                        AddValueToCustomAttributesString(merkmalValue);
                                    }
                                    else
                                    {
                                        AddValueToCustomAttributesString(string.Empty);
                                    }
                                }
                            }
                            else
                            {
                                // Names that the connector did not register get an empty cell
                                // instead of an attribute lookup.
                                AddValueToCustomAttributesString(string.Empty);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // A failure still writes an empty cell, so the row keeps one cell for this
                        // attribute, and is then logged.
                        AddValueToCustomAttributesString(string.Empty);
                        Log.Warning(e, uShop);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning(e, uShop);
            }


        }

        /// <summary>
        /// Returns null when src is null or has no public instance property of that name (case
        /// ignored). Otherwise it returns the property's value, which may itself be null and then
        /// leads to the attribute lookup.
        /// </summary>
        public static object GetPropValue(object src, string propName)
        {
            return src?.GetType().GetProperty(propName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)?.GetValue(src, null);
        }

        public static PropertyInfo[] GetProperties(object src)
        {
            return src?.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
        }

        /// <summary>
        /// Every cell is wrapped in double quotes, with inner quotes doubled and a ';' after it,
        /// the last cell included. So a"b is appended as "a""b"; and null becomes an empty quoted
        /// cell.
        /// </summary>
        private void AddValueToCustomAttributesString(string value, bool escape = true)
        {
            string valueEscaped = string.Empty;

            if (escape)
            {
                valueEscaped = value?.Replace("\"", "\"\"") ?? string.Empty;
            }
            else
            {
                valueEscaped = value ?? string.Empty;
            }

            CustomAttributes += "\"" + valueEscaped + "\"" + ";";
        }

        private void AddValueToCustomAttributesInt(int value)
        {
            CustomAttributes += "\"" + value.ToString().Replace("\"", "\"\"") + "\"" + ";";
        }

        private void AddValueToCustomAttributesDouble(double value)
        {
            // {0:N} with the feed format: -3.456 gives -3.46 and 1000 gives 1000.00.
            string valueEscaped = string.Format(feedNumberFormat, "{0:N}", value);

            CustomAttributes += "\"" + valueEscaped.Replace("\"", "\"\"") + "\"" + ";";
        }

        private void AddValueToCustomAttributesBool(bool value)
        {
            CustomAttributes += "\"" + (value ? "true" : "false").Replace("\"", "\"\"") + "\"" + ";";
        }

        /// <summary>
        /// Serialized as custom_attributes. The connector renders this string unescaped because
        /// each cell is already quoted here.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "custom_attributes")]
        public string CustomAttributes { get; set; }


    }
}

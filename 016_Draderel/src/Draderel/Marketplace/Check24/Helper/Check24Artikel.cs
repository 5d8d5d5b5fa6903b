/*
 * Turns a shop article into a flat record of preformatted strings for a Check24 product feed, and
 * partly back again. The mapping constructor reads the article, its categories, images,
 * shipping-cost breakdown, article settings and the shop's custom attribute list, and stores each
 * value as text already formatted for output. LiquidHeader and LiquidPattern give the column order
 * of a semicolon-separated row, with placeholders named after the properties, while the JSON names
 * repeat the header columns. GetHeaderName normalizes attribute titles into column names, and
 * ToArtikel restores only identity, name, price, description, stock and weight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;

namespace Draderel.Marketplace.Check24.Helper
{
    // Artikelstammdaten
    public class Check24Artikel
    {
        /// <summary>
        /// Each column lines up with the placeholder at the same position in LiquidPattern; after
        /// the last fixed column the pattern puts {{CustomAttributes}}, whose text carries its own
        /// semicolons.
        /// </summary>
        public const string LiquidHeader = "id;manufacturer;name;description;ean;category_path;image_url_1;image_url_2;image_url_3;image_url_4;image_url_5;image_url_6;image_url_7;image_url_8;image_url_9;image_url_10;price;price_perunit;deeplink;delivery_time;price_shipping;stock;weight;mpn;versandklasse;delivery_mode;two_men_handling;packaging_disposal;old_appliance_disposal;";

        /// <summary>
        /// Each placeholder carries the name of a property of this class, in the same order as the
        /// LiquidHeader columns.
        /// </summary>
        public const string LiquidPattern = "{{Id}};{{Manufacturer}};{{Name}};{{Description}};{{Ean}};{{CategoryPath}};{{ImageUrl1}};{{ImageUrl2}};{{ImageUrl3}};{{ImageUrl4}};{{ImageUrl5}};{{ImageUrl6}};{{ImageUrl7}};{{ImageUrl8}};{{ImageUrl9}};{{ImageUrl10}};{{Price}};{{PricePerUnit}};{{Deeplink}};{{DeliveryTime}};{{PriceShipping}};{{Stock}};{{Weight}};{{Mpn}};{{Versandklasse}};{{DeliveryMode}};{{TwoMenHandling}};{{PackagingDisposal}};{{OldApplianceDisposal}};{{CustomAttributes}}";

        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "ean")]
        public string Ean { get; set; }

        [JsonProperty(PropertyName = "mpn")]
        public string Mpn { get; set; }

        [JsonProperty(PropertyName = "manufacturer")]
        public string Manufacturer { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        // VK
        [JsonProperty(PropertyName = "price")]
        public string Price { get; set; }

        [JsonProperty(PropertyName = "delivery_time")]
        public string DeliveryTime { get; set; }

        [JsonProperty(PropertyName = "category_path")]
        public string CategoryPath { get; set; }

        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "deeplink")]
        public string Deeplink { get; set; }

        [JsonProperty(PropertyName = "image_url_1")]
        public string ImageUrl1 { get; set; }

        [JsonProperty(PropertyName = "image_url_2")]
        public string ImageUrl2 { get; set; }

        [JsonProperty(PropertyName = "image_url_3")]
        public string ImageUrl3 { get; set; }

        [JsonProperty(PropertyName = "image_url_4")]
        public string ImageUrl4 { get; set; }

        [JsonProperty(PropertyName = "image_url_5")]
        public string ImageUrl5 { get; set; }

        [JsonProperty(PropertyName = "image_url_6")]
        public string ImageUrl6 { get; set; }

        [JsonProperty(PropertyName = "image_url_7")]
        public string ImageUrl7 { get; set; }

        [JsonProperty(PropertyName = "image_url_8")]
        public string ImageUrl8 { get; set; }

        [JsonProperty(PropertyName = "image_url_9")]
        public string ImageUrl9 { get; set; }

        [JsonProperty(PropertyName = "image_url_10")]
        public string ImageUrl10 { get; set; }

        [JsonProperty(PropertyName = "price_shipping")]
        public string PriceShipping { get; set; }

        [JsonProperty(PropertyName = "price_perunit")]
        public string PricePerUnit { get; set; }

        [JsonProperty(PropertyName = "weight")]
        public string Weight { get; set; }

        // Lagerbestand
        [JsonProperty(PropertyName = "stock")]
        public string Stock { get; set; }

        [JsonProperty(PropertyName = "versandklasse")]
        public string Versandklasse { get; set; }

        [JsonProperty(PropertyName = "delivery_mode")]
        public string DeliveryMode { get; set; }

        [JsonProperty(PropertyName = "two_men_handling")]
        public string TwoMenHandling { get; set; }

        [JsonProperty(PropertyName = "packaging_disposal")]
        public string PackagingDisposal { get; set; }

        [JsonProperty(PropertyName = "old_appliance_disposal")]
        public string OldApplianceDisposal { get; set; }

        /// <summary>
        /// Holds the quoted values of all selected custom attributes, joined as "value"; pairs, or
        /// null when no attribute was selected.
        /// </summary>
        [JsonProperty(PropertyName = "custom_attributes")]
        public string CustomAttributes { get; set; }

        public Check24Artikel()
        {
        }

        /// <summary>
        /// Turns an attribute title into a column name: spaces become underscores, quotes,
        /// semicolons, braces and backslashes are dropped and the result is lowercased, so "Farbe
        /// Rot" gives "farbe_rot". Returns null for empty input or when nothing is left, as for
        /// ";{}".
        /// </summary>
        public static string GetHeaderName(string customAttribute)
        {
            if (StringExtensions.IsNullOrEmpty(customAttribute, false))
                return null;

            string headerName = customAttribute.Replace(" ", "_").Replace("\"", "").Replace(";", "").Replace("{", "").Replace("}", "").Replace("\\", "").ToLower();
            if (StringExtensions.IsNullOrEmpty(headerName, false))
                return null;

            return headerName;
        }

        /// <summary>
        /// The customAttributes list must hold names in GetHeaderName form, because each configured
        /// title is normalized before it is looked up there.
        /// </summary>
        public Check24Artikel(Artikel artikel, DatabaseConnector unicorn, UShop uShop, ShopSettings shopSettings, MarketplaceSettings marketplaceSettings, Check24ShopSettings check24ShopSettings, List<string> customAttributes)
        {
            // Variant parents get no row data: every property stays null.
            if (artikel.IsVakoParent)
                return;

            Id = artikel.ArtikelNummer;
            Ean = artikel.Ean;
            Mpn = artikel.Mpn;
            // A missing manufacturer falls back to the literal "unknown", as the category does
            // below.
            Manufacturer = artikel.Hersteller?.Name ?? "unknown";
            Name = artikel.Name;
            // Prices and costs get two decimals, so 12.5 becomes "12.50", with the decimal
            // separator of the current culture.
            Price = artikel.FinalPreis.ToString("0.00");
            DeliveryTime = GetShippingTimeString(artikel, check24ShopSettings);

            string category = string.Empty;
            try
            {
                // Prefers the deepest active category, then any active one, then the first
                // category at all, then "unknown".
                category = artikel.KategorienSortedbyDepthDesc.FirstOrDefault(kat => kat.Aktiv)?.Pfad;
                if (StringExtensions.IsNullOrEmpty(category, false))
                    category = artikel.Kategorien.FirstOrDefault(kat => kat.Aktiv)?.Pfad;
                if (StringExtensions.IsNullOrEmpty(category, false))
                    category = artikel.Kategorien.FirstOrDefault()?.Pfad ?? "unknown";
            }
            catch (Exception e)
            {
                // If the lookup threw, only the plain first category is tried, and a second
                // failure is swallowed so the article still gets a path; the first exception is
                // logged as a warning.
                try
                {
                    category = artikel.Kategorien.FirstOrDefault()?.Pfad ?? "unknown";
                }
                catch
                {
                }
                if (StringExtensions.IsNullOrEmpty(category, false))
                    category = "unknown";
                Log.Warning(e, uShop);
            }
            CategoryPath = category;
            Description = artikel.Beschreibung;
            Deeplink = artikel.ArtikelUrls?.FirstOrDefault();

            // Keeps at most ten images that have a positive WawiId and a URL that isn't blank
            // after trimming; their order decides image_url_1 to image_url_10.
            List<ArtikelBild> bilder = artikel.ArtikelBilder
                .Where(b => b != null && b.WawiId > 0L && StringExtensions.HasContent(b.Url, false) && StringExtensions.HasContent(b.Url.Trim(), false))
                .Take(10)
                .ToList();
            if (bilder.Any())
            {
                if (bilder.Count >= 1)
                    ImageUrl1 = bilder[0].Url.Trim();
                if (bilder.Count >= 2)
                    ImageUrl2 = bilder[1].Url.Trim();
                if (bilder.Count >= 3)
                    ImageUrl3 = bilder[2].Url.Trim();
                if (bilder.Count >= 4)
                    ImageUrl4 = bilder[3].Url.Trim();
                if (bilder.Count >= 5)
                    ImageUrl5 = bilder[4].Url.Trim();
                if (bilder.Count >= 6)
                    ImageUrl6 = bilder[5].Url.Trim();
                if (bilder.Count >= 7)
                    ImageUrl7 = bilder[6].Url.Trim();
                if (bilder.Count >= 8)
                    ImageUrl8 = bilder[7].Url.Trim();
                if (bilder.Count >= 9)
                    ImageUrl9 = bilder[8].Url.Trim();
                if (bilder.Count >= 10)
                    ImageUrl10 = bilder[9].Url.Trim();
            }

            // The breakdown comes as key/value pairs; only these four keys are read, other keys
            // are ignored, and a missing key leaves its field null.
            foreach (var versandkosten in artikel.GetVersandkosten(unicorn, uShop, shopSettings, marketplaceSettings))
            {
                if (versandkosten.Key.Equals("ShippingCosts"))
                    PriceShipping = versandkosten.Value.ToString("0.00");
                if (versandkosten.Key.Equals("two_men_handling"))
                    TwoMenHandling = versandkosten.Value.ToString("0.00");
                if (versandkosten.Key.Equals("packaging_disposal"))
                    PackagingDisposal = versandkosten.Value.ToString("0.00");
                if (versandkosten.Key.Equals("old_appliance_disposal"))
                    OldApplianceDisposal = versandkosten.Value.ToString("0.00");
            }

            // DeliveryMode stays null when no article settings for shipping are found.
            ArtikelSettings artikelSettings = artikel.GetArtikelSettingsForVersandkosten(unicorn, uShop, shopSettings, marketplaceSettings);
            if (artikelSettings != null)
                DeliveryMode = artikelSettings.DeliveryMode;

            // The base price string is derived from the final price, in euro.
            if (artikel.Grundpreis != null)
                PricePerUnit = artikel.Grundpreis.GetCompleteString(artikel.FinalPreis, Waehrung.EURO, true, false);

            // Stock is written only under a stock policy, and then only without a release date or
            // with one less than a day ahead; otherwise the field stays null. The value is
            // floored, so 4.7 gives "4".
            if (artikel.StockPolicy)
            {
                if (!artikel.ErscheinungsDatum.HasValue || artikel.ErscheinungsDatum < DateTime.Now.AddDays(1))
                    Stock = Math.Floor(artikel.Lagerbestand).ToString("F0");
            }

            // Weights below 0.01 stay empty; others get one decimal, so 2.34 gives "2.3".
            if (artikel.ArtikelGewicht >= 0.01)
                Weight = artikel.ArtikelGewicht.ToString("0.0");

            try
            {
                // Walks the shop's configured attributes, so their order sets the output order. A
                // failing attribute is logged and skipped; the outer catch covers a failing
                // settings list.
                foreach (string customAttribute in check24ShopSettings.CustomAttributes)
                {
                    try
                    {
                        string headerName = GetHeaderName(customAttribute);
                        if (StringExtensions.HasContent(headerName, false) && customAttributes.Contains(headerName))
                        {
                            // Once any attribute is selected the field is non-null, so an
                            // attribute the article lacks still yields an empty quoted value and
                            // keeps its column.
                            if (CustomAttributes == null)
                                CustomAttributes = string.Empty;

                            // Titles match ignoring case and spaces, so "Farbe Rot" finds an
                            // attribute titled "farberot".
                            ArtikelAttribut attribut = artikel.ArtikelAttribute.FirstOrDefault(atr => atr.Titel.ToLower().Replace(" ", "") == customAttribute.ToLower().Replace(" ", ""));
                            // Quotes inside the value are doubled in CSV style and each value ends
                            // in a semicolon: the value Rot gives "Rot"; and a missing attribute
                            // gives "";.
                            CustomAttributes = CustomAttributes + "\"" + (attribut?.Wert?.Replace("\"", "\"\"") ?? string.Empty) + "\";";
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e, uShop);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning(e, uShop);
            }

            Versandklasse = artikel.VersandKlasseString;
        }

        /// <summary>
        /// Builds a minimal article; text that does not parse, such as a null stock or weight,
        /// leaves the Artikel default in place.
        /// </summary>
        public Artikel ToArtikel()
        {
            var artikel = new Artikel();
            artikel.ArtikelNummer = Id;
            artikel.Ean = Ean;
            artikel.Mpn = Mpn;
            artikel.Hersteller = new Hersteller(Manufacturer);
            artikel.Name = Name;
            if (decimal.TryParse(Price, out decimal price))
                artikel.FinalPreis = price;
            artikel.Beschreibung = Description;
            if (decimal.TryParse(Stock, out decimal lagerbestand))
                artikel.Lagerbestand = lagerbestand;
            if (float.TryParse(Weight, out float gewicht))
                artikel.ArtikelGewicht = gewicht;

            return artikel;
        }

        /// <summary>
        /// Builds a "from-to Tage" range whose lower end is at least one day. Lieferzeit 0 with no
        /// release date and no addition gives "1-2 Tage"; Lieferzeit 3 with an addition of 2 gives
        /// "3-5 Tage".
        /// </summary>
        private string GetShippingTimeString(Artikel artikel, ShopSettings shopSettings)
        {
            int lieferzeit = artikel.Lieferzeit;
            if (lieferzeit <= 1)
                lieferzeit = 1;

            // A release date more than a day ahead adds the whole days until release to both ends,
            // so 5.5 days ahead adds 5.
            if (artikel.ErscheinungsDatum.HasValue && artikel.ErscheinungsDatum > DateTime.Now.AddDays(1))
            {
                TimeSpan bisErscheinung = artikel.ErscheinungsDatum.Value - DateTime.Now;
                lieferzeit += bisErscheinung.Days;
            }

            string shippingTime = lieferzeit.ToString();
            try
            {
                // A failing addition lookup is logged and treated like no addition.
                long bisAddition = artikel.GetLieferzeitBisAddition(shopSettings);
                if (bisAddition > 0L)
                    shippingTime += string.Format("-{0} Tage", lieferzeit + bisAddition);
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            // Without a positive addition the upper end is one day above the lower end.
            if (!shippingTime.Contains("-"))
                shippingTime += string.Format("-{0} Tage", lieferzeit + 1);

            return shippingTime;
        }
    }
}

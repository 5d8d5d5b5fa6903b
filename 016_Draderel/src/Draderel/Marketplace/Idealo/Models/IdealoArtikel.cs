/*
 * Turns a shop article into one flat Idealo offer row and partly back again. The public
 * constructor copies identity, price and text fields, then works out several derived columns:
 * shipping costs and methods, a delivery-time range, a repricing floor, attribute-based columns
 * such as colour and size, and quoted custom-attribute cells. Every value is stored as a string
 * property. LiquidHeader and LiquidPattern give the semicolon-separated column order these
 * properties fill. The JsonProperty names give the keys when the object is serialized. ToArtikel
 * rebuilds only a few of these fields into a new Artikel.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Utils;

namespace Draderel.Marketplace.Idealo.Models
{
    public class IdealoArtikel
    {
        /// <summary>
        /// Formats numbers for the feed with a dot as decimal separator, no thousands grouping and
        /// two decimals. With "{0:N}", 1234.5 becomes "1234.50", never "1,234.50" or "1.234,50".
        /// </summary>
        private readonly NumberFormatInfo idealoNumberFromatInfo = new NumberFormatInfo
        {
            NumberDecimalSeparator = ".",
            NumberGroupSeparator = "",
            NumberDecimalDigits = 2,
            CurrencyDecimalDigits = 2,
            CurrencyDecimalSeparator = ".",
            CurrencySymbol = "€"
        };

        /// <summary>
        /// Column order for the semicolon-separated feed, matching LiquidPattern slot by slot. The
        /// trailing semicolon after condition leaves an open slot, so any custom-attribute cells
        /// follow the condition column.
        /// </summary>
        public const string LiquidHeader = "sku;ean;han;hersteller;produktname;preis;spezialpreis;lieferzeit;produktgruppe;produktbeschreibung;produkt_url;bild_url;farbe;groesse;versandkosten;vorkasse;nachnahme;kreditkarte;paypal;rechnung;sofortueberweisung;amazon_pay;google_pay;skrill;giropay;bankeinzug;versandkommentar;grundpreis;gutschein;energieeffizienzklasse;gebindestueckzahl;pfandwert;direktkauf_freigabe;direktkauf_versandart;direktkauf_freigegebene_stueckzahl;direktkauf_lieferkosten_bis_zum_aufstellort;direktkauf_kosten_altgeraetemitnahme;direktkauf_repricing;pzn;dioptrien_sphaere;basiskurve;durchmesser;zylinder;achse;addition;kraftstoffeffizienz_kek;nasshaftung_nhk;externes_rollgeraeusch_rg;rollgeraeuschklasse_rgk;condition;";
        /// <summary>
        /// Placeholders are spelled like the C# property names, umlauts included, not like the JSON
        /// names. {{CustomAttributes}} has no separator after it because each custom cell the
        /// constructor builds already ends with its own semicolon.
        /// </summary>
        public const string LiquidPattern = "{{Sku}};{{Ean}};{{Han}};{{Hersteller}};{{Produktname}};{{Preis}};{{Spezialpreis}};{{Lieferzeit}};{{Produktgruppe}};{{Produktbeschreibung}};{{ProduktUrl}};{{BildUrl}};{{Farbe}};{{Größe}};{{Versandkosten}};{{Vorkasse}};{{Nachnahme}};{{Kreditkarte}};{{PayPal}};{{Rechnung}};{{Sofortüberweisung}};{{AmazonPay}};{{GooglePay}};{{Skrill}};{{Giropay}};{{Bankeinzug}};{{Versandkommentar}};{{Grundpreis}};{{Gutschein}};{{Energieeffizienzklasse}};{{Gebindestückzahl}};{{Pfandwert}};{{DirektkaufFreigabe}};{{DirektkaufVersandart}};{{DirektkaufFreigegebeneStückzahl}};{{DirektkaufLieferkostenBisZumAufstellort}};{{DirektkaufKostenAltgerätemitnahme}};{{DirektkaufRepricing}};{{Pzn}};{{DioptrienSphäre}};{{Basiskurve}};{{Durchmesser}};{{Zylinder}};{{Achse}};{{Addition}};{{KraftstoffeffizienzKEK}};{{NasshaftungNHK}};{{ExternesRollgeräuschRG}};{{RollgeräuschklasseRGK}};{{Condition}};{{CustomAttributes}}";
        /// <summary>
        /// Used only for DirektkaufRepricing, together with the invariant culture, giving output
        /// such as "5.00".
        /// </summary>
        private const string IdealoNumberFormatOld = "0.00";

        private IdealoArtikel() { }

        /// <summary>
        /// Turns a configured attribute name into a lowercase column key. Spaces become
        /// underscores, and quotes, semicolons, braces and backslashes are removed so the key
        /// cannot break the CSV or the Liquid template. For example "Material Typ" becomes
        /// "material_typ". Null or empty input returns null.
        /// </summary>
        public static string GetHeaderName(string customAttribute)
        {
            if (customAttribute.IsNullOrEmpty())
            {
                return null;
            }
            var name = customAttribute.Replace(" ", "_")
                .Replace("\"", "")
                .Replace(";", "")
                .Replace("{", "")
                .Replace("}", "")
                .Replace("\\", "")
                .ToLower();
            // A name made only of stripped characters, such as "{}", ends up empty and is reported
            // as null like empty input. A lone space becomes "_" and is kept.
            if (name.IsNullOrEmpty())
            {
                return null;
            }
            return name;
        }

        /// <summary>
        /// customAttributes is the set of already normalised column keys that should be emitted.
        /// Only settings entries whose GetHeaderName result appears in it produce a cell.
        /// </summary>
        public IdealoArtikel(Artikel artikel, DatabaseConnector unicorn, UShop uShop, ShopSettings shopSettings, MarketplaceSettings marketplaceSettings,
            IdealoShopSettings idealoShopSettings, List<string> customAttributes)
        {
            // A variation parent returns before any property is set, so every column of such an
            // instance stays null.
            if (artikel.IsVakoParent)
            {
                return;
            }
            Sku = artikel.ArtikelNummer;
            Ean = artikel.Ean;
            Han = artikel.Mpn;
            Hersteller = artikel.Hersteller?.Name ?? "unknown";
            Produktname = artikel.Name;
            // Example: FinalPreis 19.9 gives "19.90".
            Preis = string.Format(idealoNumberFromatInfo,"{0:N}", artikel.FinalPreis);
            // The Idealo settings object is passed where GetShippingTimeString expects
            // ShopSettings.
            Lieferzeit = GetShippingTimeString(artikel, idealoShopSettings);
            // Only the first category's path is used. With no category the column reads "unknown".
            Produktgruppe = artikel.Kategorien.FirstOrDefault()?.Pfad ?? "unknown";
            Produktbeschreibung = artikel.Beschreibung;
            ProduktUrl = artikel.ArtikelUrls?.FirstOrDefault();
            // Keeps images that are non-null, have a positive WawiId and a non-empty URL. At most
            // the first 50 of them are kept, joined by commas with surrounding whitespace trimmed.
            var bildUrls = artikel.ArtikelBilder.Where(b => b != null && b.WawiId > 0 && b.Url.HasContent()).Take(50);
            BildUrl = string.Join(",", bildUrls.Select(b => b.Url.Trim()));
            // The returned map is read by key. "ShippingCosts" holds the cost, and the mere
            // presence of "paketdienst", "download" or "spedition" marks a shipping method.
            // versandKostenDouble is reused for each lookup.
            var versandKosten = artikel.GetVersandkosten(unicorn, uShop, shopSettings, marketplaceSettings);
            var versandart = new StringBuilder();
            double versandKostenDouble;
            if (versandKosten.TryGetValue("ShippingCosts", out versandKostenDouble))
            {
                Versandkosten = string.Format(idealoNumberFromatInfo, "{0:N}", versandKostenDouble);
            }
            if (versandKosten.ContainsKey("paketdienst"))
            {
                versandart.Append("Paketdienst,");
            }
            if (versandKosten.ContainsKey("download"))
            {
                versandart.Append("Download,");
            }
            if (versandKosten.ContainsKey("spedition"))
            {
                versandart.Append("Spedition,");
                // Delivery-to-site and old-appliance removal costs are read only when freight
                // delivery ("spedition") is present. Otherwise those columns stay null even if the
                // keys exist.
                if (versandKosten.TryGetValue("lieferkostenAufstellort", out versandKostenDouble))
                {
                    DirektkaufLieferkostenBisZumAufstellort = string.Format(idealoNumberFromatInfo, "{0:N}",
                        versandKostenDouble);
                }
                if (versandKosten.TryGetValue("kostenAltegeraete", out versandKostenDouble))
                {
                    DirektkaufKostenAltgerätemitnahme = string.Format(idealoNumberFromatInfo, "{0:N}",
                        versandKostenDouble);
                }
            }
            // Each method name is appended with a trailing comma. "Paketdienst,Spedition," is
            // therefore trimmed to "Paketdienst,Spedition". With no method key the column stays
            // null.
            if (versandart.Length > 0)
            {
                DirektkaufVersandart = versandart.ToString().Trim().TrimEnd(',').Trim();
            }
            string temp;
            if (artikel.FunktionsAttribute.TryGetValue("shippingcomment", out temp))
            {
                Versandkommentar = temp;
            }
            if (artikel.Grundpreis != null)
            {
                // The base price text is built from the same FinalPreis as the Preis column, in
                // euro.
                Grundpreis = artikel.Grundpreis.GetCompleteString(artikel.FinalPreis, Waehrung.EURO);
            }
            // Direct purchase is always marked "ja". The released quantity below is filled only
            // when StockPolicy is set.
            DirektkaufFreigabe = "ja";
            if (artikel.StockPolicy)
            {
                // Stock is rounded down to whole units, so 7.8 gives "7". Without StockPolicy this
                // column stays null.
                DirektkaufFreigegebeneStückzahl = Math.Floor(artikel.Lagerbestand).ToString("F0");
            }
            // The repricing floor starts at the full price, and a value equal to the price counts
            // as "no floor". The absolute option is accepted only when strictly between 0.02 and
            // FinalPreis. For example, 15 on a 49.99 article sets the floor to 15.
            var minimumPrice = artikel.FinalPreis;
            artikel.FunktionsAttribute.GetOption("repricerminimumpriceabsolute").ParseDecimal().Apply(
                minPreisAbsolute =>
                {
                    // adding a lower limit to 0,02 and an upper limit to the actual price
                    if (minPreisAbsolute > new decimal(0.02) && minPreisAbsolute < artikel.FinalPreis)
                    {
                        minimumPrice = minPreisAbsolute;
                    }
                });
            // repricerminimumpricepercent is only evaluated if repricerminimumpriceabsolute has not set a min_price
            if (minimumPrice.IsApproximatelyEqual(artikel.FinalPreis, 0.0001m))
                artikel.FunktionsAttribute.GetOption("repricerminimumpricepercent").ParseDecimal().Apply(
                    factor =>
                    {
                        // mapping percentage from integer to decimal (0,10)
                        if (decimal.One < factor && factor < 100)
                        {
                            factor = factor / 100;
                        }
                        if (decimal.Zero < factor && factor < decimal.One)
                        {
                            minimumPrice = Math.Round(artikel.FinalPreis * factor, 2, MidpointRounding.AwayFromZero);
                        }
                    });
            // Re-checks the result, because the percentage path has no lower limit. For example,
            // 0.10 at 10 percent gives 0.01, which fails the 0.02 floor, so no repricing value is
            // written.
            if (!minimumPrice.IsApproximatelyEqual(artikel.FinalPreis, 0.0001m) &&
                minimumPrice < artikel.FinalPreis && minimumPrice > 0.02m)
            {
                DirektkaufRepricing = minimumPrice.ToString(IdealoNumberFormatOld, CultureInfo.InvariantCulture);
            }
            // Each attribute column tries a list of alias spellings. A column is set only when the
            // lookup returns content, so missing attributes leave null rather than an empty
            // string.
            if ((temp = artikel.FindAttributeFirstOrDefault(new[] { "Energieeffizienzklasse", "Energieeffizienz-klasse", "EEK" })).HasContent())
            {
                Energieeffizienzklasse = temp;
            }
            if ((temp = artikel.FindAttributeFirstOrDefault(new[] { "Pfand", "Pfandwert" })).HasContent())
            {
                Pfandwert = temp;
            }
            if ((temp = artikel.FindAttribute("PZN")).HasContent())
            {
                Pzn = temp;
            }
            if ((temp = artikel.FindAttributeFirstOrDefault(new[] { "Dioptrien", "Sphäre", "Sphaere", "Dioptrien / Sphäre", "Dioptrien / Sphaere", "Dioptrien/Sphäre", "Dioptrien/Sphaere" })).HasContent())
            {
                DioptrienSphäre = temp;
            }
            if ((temp = artikel.FindAttribute("Basiskurve")).HasContent())
            {
                Basiskurve = temp;
            }
            if ((temp = artikel.FindAttribute("Durchmesser")).HasContent())
            {
                Durchmesser = temp;
            }
            if ((temp = artikel.FindAttribute("Zylinder")).HasContent())
            {
                Zylinder = temp;
            }
            if ((temp = artikel.FindAttribute("Achse")).HasContent())
            {
                Achse = temp;
            }
            if ((temp = artikel.FindAttribute("Addition")).HasContent())
            {
                Addition = temp;
            }
            if ((temp = artikel.FindAttributeFirstOrDefault(new[] { "Kraftstoffeffizienz", "KEK", "Kraftstoffeffizienz (KEK)", "Kraftstoffeffizienz(KEK)" })).HasContent())
            {
                KraftstoffeffizienzKEK = temp;
            }
            if ((temp = artikel.FindAttributeFirstOrDefault(new[] { "Nasshaftung", "NHK", "Nasshaftung (NHK)", "Nasshaftung(NHK)" })).HasContent())
            {
                NasshaftungNHK = temp;
            }
            if ((temp = artikel.FindAttributeFirstOrDefault(new[] { "externes Rollgeräusch", "Rollgeräusch", "RG", "externes Rollgeräusch (RG)", "externes Rollgeräusch(RG)" }))
                .HasContent())
            {
                ExternesRollgeräuschRG = temp;
            }
            if ((temp = artikel.FindAttributeFirstOrDefault(new[] { "Rollgeräuschklasse", "RGK", "Rollgeräuschklasse (RGK)", "Rollgeräuschklasse(RGK)" })).HasContent())
            {
                RollgeräuschklasseRGK = temp;
            }
            // Colour first comes from the article's own attributes. Only if that finds nothing and
            // the article has a parent does it fall back to the variation properties, matched
            // case-insensitively. If the article is not a VakoArtikel, the cast yields null and
            // Farbe stays unset.
            if ((temp = artikel.FindAttributeFirstOrDefault(new[] { "Farbe", "Color", "Colour" })).HasContent())
            {
                Farbe = temp;
            }
            else if(artikel.Parent != null)
            {
                temp = (artikel as VakoArtikel)?.Eigenschaften?.FirstOrDefault(x =>
                    x.Name != null && (x.Name.Equals("Farbe", StringComparison.OrdinalIgnoreCase) ||
                                       x.Name.Equals("Color", StringComparison.OrdinalIgnoreCase) ||
                                       x.Name.Equals("Colour", StringComparison.OrdinalIgnoreCase)))?.Wert?.Wert;
                if (temp.HasContent())
                {
                    Farbe = temp;
                }
            }
            // Size follows the same two-step lookup as colour, with the German spelling variants
            // and "Size" as aliases.
            if ((temp = artikel.FindAttributeFirstOrDefault(new[] { "Größe", "Groeße", "Grösse", "Groesse", "Size" })).HasContent())
            {
                Größe = temp;
            }
            else if (artikel.Parent != null)
            {
                var parent = (artikel as VakoArtikel)?.Eigenschaften?.FirstOrDefault(x =>
                    x.Name != null && (x.Name.Equals("Größe", StringComparison.OrdinalIgnoreCase) ||
                                       x.Name.Equals("Groeße", StringComparison.OrdinalIgnoreCase) ||
                                       x.Name.Equals("Grösse", StringComparison.OrdinalIgnoreCase) ||
                                       x.Name.Equals("Groesse", StringComparison.OrdinalIgnoreCase) ||
                                       x.Name.Equals("Size", StringComparison.OrdinalIgnoreCase)));
                if (parent != null)
                {
                    temp = parent.Wert?.Wert;
                    if (temp.HasContent())
                    {
                        Größe = temp;
                    }
                }
            }
            // Stored as the enum's text. ToArtikel converts it back through
            // Artikel.GetConditionFromString.
            Condition = artikel.Condition.ToString();
            // Only PayPal and Sofortüberweisung get a value, "0.00". The other payment-method
            // columns are left null.
            PayPal = string.Format(idealoNumberFromatInfo, "{0:N}", 0f);
            Sofortüberweisung = string.Format(idealoNumberFromatInfo, "{0:N}", 0f);

            // Cells are appended in the order of the shop settings' list, not the order of
            // customAttributes. The inner catch logs and skips a single failing attribute. The
            // outer catch covers failures of the loop itself, such as a null settings list, so the
            // rest of the row is kept.
            try
            {
                foreach (var customAttribute in idealoShopSettings.CustomAttributes)
                {
                    try
                    {
                        var headerName = GetHeaderName(customAttribute);
                        if (headerName.IsNullOrEmpty())
                        {
                            continue;
                        }

                        if (customAttributes.Contains(headerName))
                        {
                            // The column stays null when no configured attribute matches. It
                            // becomes an empty string just before the first cell is appended.
                            if (CustomAttributes == null)
                            {
                                CustomAttributes = string.Empty;
                            }

                            // Titles are compared lowercased with all spaces removed, so "Material
                            // Typ" in settings matches an attribute titled "materialtyp".
                            var attribut = artikel.ArtikelAttribute.FirstOrDefault(atr =>
                                atr.Titel.ToLower().Replace(" ", "") ==
                                customAttribute.ToLower().Replace(" ", ""));

                            // Each cell is wrapped in quotes, with inner quotes doubled, and ends
                            // with a semicolon. For example, a "b" becomes "a ""b""";. A missing
                            // attribute still writes an empty quoted cell so later columns stay
                            // aligned.
                            CustomAttributes += $"\"{(attribut?.Wert?.Replace("\"", "\"\"") ?? string.Empty)}\";";
                        }
                    }
                    catch (Exception ex)
                    {
                        Common.Logging.Log.Warning(ex, uShop);
                    }
                }
            }
            catch (Exception e)
            {
                Common.Logging.Log.Warning(e, uShop);
            }

        }

        /// <summary>
        /// Rebuilds only SKU, EAN, MPN, manufacturer, name, price, description, stock and
        /// condition. Every other column is dropped, and a fresh Artikel gets defaults for them.
        /// </summary>
        public Artikel ToArtikel()
        {
            var artikel = new Artikel();
            artikel.ArtikelNummer = Sku;
            artikel.Ean = Ean;
            artikel.Mpn = Han;
            artikel.Hersteller = new Hersteller(Hersteller);
            artikel.Name = Produktname;
            // Parsed with the invariant culture and number style, matching the dot-decimal format
            // the constructor writes. Unparseable or null prices leave FinalPreis unchanged.
            if (decimal.TryParse(Preis, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal temp))
            {
                artikel.FinalPreis = temp;
            }

            artikel.Beschreibung = Produktbeschreibung;
            // This parse passes no culture, so it uses the current culture. A null quantity (no
            // StockPolicy) fails to parse and leaves Lagerbestand at its default.
            if (decimal.TryParse(DirektkaufFreigegebeneStückzahl, out temp))
            {
                artikel.Lagerbestand = temp;
            }
            artikel.ManualCondition = Artikel.GetConditionFromString(Condition);
            return artikel;
        }

        /// <summary>
        /// Builds a range of days. Lieferzeit is raised to at least 1, and a positive addition
        /// gives for example 3 plus 2, "3-5 Tage". A zero addition, or an exception while reading
        /// it, falls back to the next day: 0 gives "1-2 Tage".
        /// </summary>
        private string GetShippingTimeString(Artikel artikel, ShopSettings shopSettings)
        {
            var startInterval = artikel.Lieferzeit;
            if (startInterval < 1)
            {
                startInterval = 1;
            }
            var shippingTime = startInterval.ToString();
            try
            {
                var lieferzeitBisAddition = artikel.GetLieferzeitBisAddition(shopSettings);
                if (lieferzeitBisAddition > 0)
                {
                    shippingTime += $"-{startInterval + lieferzeitBisAddition} Tage";
                }
            }
            catch (Exception e)
            {
                Common.Logging.Log.Warning(e);
            }
            // The start is at least 1 and so has no minus sign. A hyphen therefore appears only if
            // the range was already appended above.
            if (!shippingTime.Contains("-"))
            {
                shippingTime += $"-{startInterval + 1} Tage";
            }
            return shippingTime;
        }

        /// <summary>
        /// JSON keys mostly repeat LiquidHeader's column names, while the Liquid placeholders use
        /// the property names instead.
        /// </summary>
        [JsonProperty(PropertyName = "sku")]
        public string Sku { get; set; }

        [JsonProperty(PropertyName = "ean")]
        public string Ean { get; set; }

        [JsonProperty(PropertyName = "han")]
        public string Han { get; set; }

        [JsonProperty(PropertyName = "hersteller")]
        public string Hersteller { get; set; }

        [JsonProperty(PropertyName = "produktname")]
        public string Produktname { get; set; }

        [JsonProperty(PropertyName = "preis")]
        public string Preis { get; set; }

        [JsonProperty(PropertyName = "spezialpreis")]
        public string Spezialpreis { get; set; }

        [JsonProperty(PropertyName = "lieferzeit")]
        public string Lieferzeit { get; set; }

        [JsonProperty(PropertyName = "produktgruppe")]
        public string Produktgruppe { get; set; }

        [JsonProperty(PropertyName = "produktbeschreibung")]
        public string Produktbeschreibung { get; set; }

        [JsonProperty(PropertyName = "produkt_url")]
        public string ProduktUrl { get; set; }

        [JsonProperty(PropertyName = "bild_url")]
        public string BildUrl { get; set; }

        [JsonProperty(PropertyName = "farbe")]
        public string Farbe { get; set; }

        [JsonProperty(PropertyName = "groesse")]
        public string Größe { get; set; }

        [JsonProperty(PropertyName = "versandkosten")]
        public string Versandkosten { get; set; }

        [JsonProperty(PropertyName = "vorkasse")]
        public string Vorkasse { get; set; }

        [JsonProperty(PropertyName = "nachnahme")]
        public string Nachnahme { get; set; }

        [JsonProperty(PropertyName = "kreditkarte")]
        public string Kreditkarte { get; set; }

        [JsonProperty(PropertyName = "paypal")]
        public string PayPal { get; set; }

        [JsonProperty(PropertyName = "rechnung")]
        public string Rechnung { get; set; }

        [JsonProperty(PropertyName = "sofortueberweisung")]
        public string Sofortüberweisung { get; set; }

        [JsonProperty(PropertyName = "amazon_pay")]
        public string AmazonPay { get; set; }

        [JsonProperty(PropertyName = "google_pay")]
        public string GooglePay { get; set; }

        [JsonProperty(PropertyName = "skrill")]
        public string Skrill { get; set; }

        [JsonProperty(PropertyName = "giropay")]
        public string Giropay { get; set; }

        [JsonProperty(PropertyName = "bankeinzug")]
        public string Bankeinzug { get; set; }

        [JsonProperty(PropertyName = "versand_kommentar")]
        public string Versandkommentar { get; set; }

        [JsonProperty(PropertyName = "grundpreis")]
        public string Grundpreis { get; set; }

        [JsonProperty(PropertyName = "gutschein")]
        public string Gutschein { get; set; }

        [JsonProperty(PropertyName = "energieeffizienzklasse")]
        public string Energieeffizienzklasse { get; set; }

        [JsonProperty(PropertyName = "gebindestueckzahl")]
        public string Gebindestückzahl { get; set; }

        [JsonProperty(PropertyName = "pfandwert")]
        public string Pfandwert { get; set; }

        [JsonProperty(PropertyName = "direktkauf_freigabe")]
        public string DirektkaufFreigabe { get; set; }

        [JsonProperty(PropertyName = "direktkauf_versandart")]
        public string DirektkaufVersandart { get; set; }

        [JsonProperty(PropertyName = "direktkauf_freigegebene_stueckzahl")]
        public string DirektkaufFreigegebeneStückzahl { get; set; }

        [JsonProperty(PropertyName = "direktkauf_lieferkosten_bis_zum_aufstellort")]
        public string DirektkaufLieferkostenBisZumAufstellort { get; set; }

        [JsonProperty(PropertyName = "direktkauf_kosten_altgerätemitnahme")]
        public string DirektkaufKostenAltgerätemitnahme { get; set; }

        [JsonProperty(PropertyName = "direktkauf_repricing")]
        public string DirektkaufRepricing { get; set; }

        [JsonProperty(PropertyName = "pzn")]
        public string Pzn { get; set; }

        [JsonProperty(PropertyName = "dioptrien__sphaere")]
        public string DioptrienSphäre { get; set; }

        [JsonProperty(PropertyName = "basiskurve")]
        public string Basiskurve { get; set; }

        [JsonProperty(PropertyName = "durchmesser")]
        public string Durchmesser { get; set; }

        [JsonProperty(PropertyName = "zylinder")]
        public string Zylinder { get; set; }

        [JsonProperty(PropertyName = "achse")]
        public string Achse { get; set; }

        [JsonProperty(PropertyName = "addition")]
        public string Addition { get; set; }

        [JsonProperty(PropertyName = "kraftstoffeffizienz_kek")]
        public string KraftstoffeffizienzKEK { get; set; }

        [JsonProperty(PropertyName = "nasshaftung_nhk")]
        public string NasshaftungNHK { get; set; }

        [JsonProperty(PropertyName = "externes_rollgeraeusch_rg")]
        public string ExternesRollgeräuschRG { get; set; }

        [JsonProperty(PropertyName = "rollgeraeuschklasse_rgk")]
        public string RollgeräuschklasseRGK { get; set; }

        /// <summary>
        /// Holds the ready-made, semicolon-terminated custom cells rather than a list, so it drops
        /// straight into the final template slot.
        /// </summary>
        [JsonProperty(PropertyName = "custom_attributes")]
        public string CustomAttributes { get; set; }

        /// <summary>
        /// Filled from the article's condition enum text. ToArtikel reads it back into
        /// ManualCondition.
        /// </summary>
        [JsonProperty(PropertyName = "condition")]
        public string Condition { get; set; }
    }
}

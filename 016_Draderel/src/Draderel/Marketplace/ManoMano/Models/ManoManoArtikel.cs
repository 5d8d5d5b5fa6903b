/*
 * Turns a catalogue article into one flat, semicolon-column product row for a marketplace feed,
 * and can turn such a row back into a partial article. The public constructor does all the mapping
 * at once and keeps no state beyond the resulting properties. It resolves text per shop language
 * with fallbacks, then prices, shipping and carriers, category, images, unit pricing and energy
 * labels. Attributes the article lacks are filled with defaults or left empty. The two constants
 * give the column header and a matching placeholder line, in the same column order as the JSON
 * names on the properties. ToArtikel reads a subset of the properties back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Utils;
using Newtonsoft.Json;
using Draderel.Common.Enums;

namespace Draderel.Marketplace.ManoMano.Models
{
    /// <summary>
    /// Feed row for one article, holding string-valued fields. All prices, rates and weights are
    /// stored already formatted, so consumers emit them verbatim.
    /// </summary>
    public class ManoManoArtikel
    {
        /// <summary>
        /// Column header of the feed, semicolon separated. Each column has a property whose
        /// JsonProperty name equals it, and LiquidPattern lists the same columns in the same order,
        /// so header and rows stay aligned.
        /// </summary>
        public const string LiquidHeader = "sku;sku_manufacturer;manufacturer;ean;title;description;product_price_vat_inc;shipping_price_vat_inc;quantity;brand;merchant_category;product_url;image_1;image_2;image_3;image_4;image_5;retail_price_vat_inc;product_vat_rate;shipping_vat_rate;manufacturer_pdf;ParentSKU;parent_title;Cross_Sell_SKU;ManufacturerWarrantyTime;carrier;shipping_time;use_grid;carrier_grid_1;shipping_time_carrier_grid_1;DisplayWeight;carrier_grid_2;shipping_time_carrier_grid_2;carrier_grid_3;shipping_time_carrier_grid_3;carrier_grid_4;shipping_time_carrier_grid_4;free_return;min_quantity;increment;sales;eco_participation;Price_per_m2_vat_inc;shipping_price_supplement_vat_inc;feature_1;Color;special_price_type;Sample_SKU;Style;Unit_count;Unit_count_type;eu_energy_efficiency_class;eu_energy_efficiency_class_min;eu_energy_efficiency_class_max;eu_energy_efficiency_image_url";
        /// <summary>
        /// Row template with one {{PropertyName}} placeholder per header column, in header order.
        /// Adding a column means editing the header, this pattern and a property together, or rows
        /// shift against the header.
        /// </summary>
        public const string LiquidPattern = "{{Sku}};{{SkuManufacturer}};{{Manufacturer}};{{Ean}};{{Title}};{{Description}};{{ProductPriceVatInc}};{{ShippingPriceVatInc}};{{Quantity}};{{Brand}};{{MerchantCategory}};{{ProductUrl}};{{Image1}};{{Image2}};{{Image3}};{{Image4}};{{Image5}};{{RetailPriceVatInc}};{{ProductVatRate}};{{ShippingVatRate}};{{ManufacturerPdf}};{{ParentSku}};{{ParentTitle}};{{CrossSellSku}};{{ManufacturerWarrantyTime}};{{Carrier}};{{ShippingTime}};{{UseGrid}};{{CarrierGrid1}};{{ShippingTimeCarrierGrid1}};{{DisplayWeight}};{{CarrierGrid2}};{{ShippingTimeCarrierGrid2}};{{CarrierGrid3}};{{ShippingTimeCarrierGrid3}};{{CarrierGrid4}};{{ShippingTimeCarrierGrid4}};{{FreeReturn}};{{MinQuantity}};{{Increment}};{{Sales}};{{EcoParticipation}};{{PricePerM2VatInc}};{{ShippingPriceSupplementVatInc}};{{Feature1}};{{Color}};{{SpecialPriceType}};{{SampleSku}};{{Style}};{{UnitCount}};{{UnitCountType}};{{EuEnergyEfficiencyClass}};{{EuEnergyEfficiencyClassMin}};{{EuEnergyEfficiencyClassMax}};{{EuEnergyEfficiencyImageUrl}}";

        /// <summary>
        /// Maps the carrier keys that appear in the shipping-cost dictionary to the carrier names
        /// written into the feed. A key missing here makes the constructor's indexer lookup throw;
        /// the constructor catches this and falls back to a language-specific generic carrier word.
        /// </summary>
        public static readonly Dictionary<string, string> AllowedCarrier = new Dictionary<string, string>
        {
            {"other", "Transportunternehmen"},
            {"dhl", "DHL"},
            {"dpd", "DPD"},
            {"gls", "GLS"},
            {"ups", "UPS"},
            {"hermes", "Hermes"},
            {"parcelone", "Parcel One"},
            {"dp", "Deutsche Post"},
            {"oep", "Österreichische Post"},
            {"sp", "Schweizer Post"},
            {"fedex", "FedEx"},
            {"iloxx", "Iloxx"},
            {"liefery", "Liefery"},
            {"tnt", "TNT"},
            {"trans", "Trans o Flex"}
        };

        /// <summary>
        /// Energy classes accepted after upper-casing, from A+++ down to G. Any other value is
        /// logged and written as an empty string. The check is exact membership, so "A +" or "A++ "
        /// are rejected.
        /// </summary>
        private static readonly List<string> ValidEfficiencyClasses = new List<string> {
            "A+++",
            "A++",
            "A+",
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G"
        };

        /// <summary>
        /// Each JsonProperty name repeats the header column of the same field, so JSON output and
        /// the semicolon feed use identical keys.
        /// </summary>
        [JsonProperty(PropertyName = "sku")]
        public string Sku { get; set; }
        [JsonProperty(PropertyName = "sku_manufacturer")]
        public string SkuManufacturer { get; set; }
        [JsonProperty(PropertyName = "manufacturer")]
        public string Manufacturer { get; set; }
        [JsonProperty(PropertyName = "ean")]
        public string Ean { get; set; }
        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }
        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }
        /// <summary>
        /// Prices are kept as strings formatted with "0.00" in the current culture rather than as
        /// decimals. The decimal separator therefore follows the thread culture at construction
        /// time.
        /// </summary>
        [JsonProperty(PropertyName = "product_price_vat_inc")]
        public string ProductPriceVatInc { get; set; }
        [JsonProperty(PropertyName = "shipping_price_vat_inc")]
        public string ShippingPriceVatInc { get; set; }
        /// <summary>
        /// Only integer-typed field; the constructor casts the stock level to int, which truncates
        /// fractions.
        /// </summary>
        [JsonProperty(PropertyName = "quantity")]
        public int Quantity { get; set; }
        [JsonProperty(PropertyName = "brand")]
        public string Brand { get; set; }
        [JsonProperty(PropertyName = "merchant_category")]
        public string MerchantCategory { get; set; }
        [JsonProperty(PropertyName = "product_url")]
        public string ProductUrl { get; set; }
        [JsonProperty(PropertyName = "image_1")]
        public string Image1 { get; set; }
        [JsonProperty(PropertyName = "image_2")]
        public string Image2 { get; set; }
        [JsonProperty(PropertyName = "image_3")]
        public string Image3 { get; set; }
        [JsonProperty(PropertyName = "image_4")]
        public string Image4 { get; set; }
        [JsonProperty(PropertyName = "image_5")]
        public string Image5 { get; set; }
        [JsonProperty(PropertyName = "retail_price_vat_inc")]
        public string RetailPriceVatInc { get; set; }
        [JsonProperty(PropertyName = "product_vat_rate")]
        public string ProductVatRate { get; set; }
        [JsonProperty(PropertyName = "shipping_vat_rate")]
        public string ShippingVatRate { get; set; }
        [JsonProperty(PropertyName = "manufacturer_pdf")]
        public string ManufacturerPdf { get; set; }
        [JsonProperty(PropertyName = "ParentSKU")]
        public string ParentSku { get; set; }
        [JsonProperty(PropertyName = "parent_title")]
        public string ParentTitle { get; set; }
        /// <summary>
        /// Not assigned by the public constructor, so it is only filled when an instance comes from
        /// JSON deserialization; the same holds for Feature1, Color, SpecialPriceType and
        /// SampleSku.
        /// </summary>
        [JsonProperty(PropertyName = "Cross_Sell_SKU")]
        public string CrossSellSku { get; set; }
        [JsonProperty(PropertyName = "ManufacturerWarrantyTime")]
        public string ManufacturerWarrantyTime { get; set; }
        [JsonProperty(PropertyName = "carrier")]
        public string Carrier { get; set; }
        [JsonProperty(PropertyName = "shipping_time")]
        public string ShippingTime { get; set; }
        /// <summary>
        /// "1" means the four carrier_grid columns are used and carrier/shipping_time are null; "0"
        /// means the reverse. The constructor always ends with one of these two values.
        /// </summary>
        [JsonProperty(PropertyName = "use_grid")]
        public string UseGrid { get; set; }
        [JsonProperty(PropertyName = "carrier_grid_1")]
        public string CarrierGrid1 { get; set; }
        [JsonProperty(PropertyName = "shipping_time_carrier_grid_1")]
        public string ShippingTimeCarrierGrid1 { get; set; }
        [JsonProperty(PropertyName = "DisplayWeight")]
        public string DisplayWeight { get; set; }
        [JsonProperty(PropertyName = "carrier_grid_2")]
        public string CarrierGrid2 { get; set; }
        [JsonProperty(PropertyName = "shipping_time_carrier_grid_2")]
        public string ShippingTimeCarrierGrid2 { get; set; }
        [JsonProperty(PropertyName = "carrier_grid_3")]
        public string CarrierGrid3 { get; set; }
        [JsonProperty(PropertyName = "shipping_time_carrier_grid_3")]
        public string ShippingTimeCarrierGrid3 { get; set; }
        [JsonProperty(PropertyName = "carrier_grid_4")]
        public string CarrierGrid4 { get; set; }
        [JsonProperty(PropertyName = "shipping_time_carrier_grid_4")]
        public string ShippingTimeCarrierGrid4 { get; set; }
        /// <summary>
        /// "1" when the shipping dictionary's FreeReturn value exceeds 0.01, otherwise "0". It
        /// stays null when that key is absent.
        /// </summary>
        [JsonProperty(PropertyName = "free_return")]
        public string FreeReturn { get; set; }
        [JsonProperty(PropertyName = "min_quantity")]
        public string MinQuantity { get; set; }
        [JsonProperty(PropertyName = "increment")]
        public string Increment { get; set; }
        [JsonProperty(PropertyName = "sales")]
        public string Sales { get; set; }
        [JsonProperty(PropertyName = "eco_participation")]
        public string EcoParticipation { get; set; }
        /// <summary>
        /// Set only for area-based base prices (square metre units), as the final price per whole
        /// square metre.
        /// </summary>
        [JsonProperty(PropertyName = "Price_per_m2_vat_inc")]
        public string PricePerM2VatInc { get; set; }
        [JsonProperty(PropertyName = "shipping_price_supplement_vat_inc")]
        public string ShippingPriceSupplementVatInc { get; set; }
        [JsonProperty(PropertyName = "feature_1")]
        public string Feature1 { get; set; }
        [JsonProperty(PropertyName = "Color")]
        public string Color { get; set; }
        [JsonProperty(PropertyName = "special_price_type")]
        public string SpecialPriceType { get; set; }
        [JsonProperty(PropertyName = "Sample_SKU")]
        public string SampleSku { get; set; }
        [JsonProperty(PropertyName = "Style")]
        public string Style { get; set; }
        [JsonProperty(PropertyName = "Unit_count")]
        public string UnitCount { get; set; }
        [JsonProperty(PropertyName = "Unit_count_type")]
        public string UnitCountType { get; set; }

        [JsonProperty(PropertyName = "eu_energy_efficiency_class")]
        public string EuEnergyEfficiencyClass { get; set; }
        [JsonProperty(PropertyName = "eu_energy_efficiency_class_min")]
        public string EuEnergyEfficiencyClassMin { get; set; }
        [JsonProperty(PropertyName = "eu_energy_efficiency_class_max")]
        public string EuEnergyEfficiencyClassMax { get; set; }
        [JsonProperty(PropertyName = "eu_energy_efficiency_image_url")]
        public string EuEnergyEfficiencyImageUrl { get; set; }

        /// <summary>
        /// Parameterless constructor for Newtonsoft.Json, which can call private constructors and
        /// then sets the properties through their setters.
        /// </summary>
        private ManoManoArtikel()
        {
            // Fuer Serializer
        }

        /// <summary>
        /// Fills every feed field from the article in one pass. Shipping costs come from unicorn
        /// and the settings, and the shop language picks the texts. Later steps overwrite earlier
        /// ones in places, such as the product price. Warnings go to the shop log instead of
        /// aborting, so a bad attribute leaves a field empty but still yields a row.
        /// </summary>
        public ManoManoArtikel(Artikel artikel, ManoManoShopSettings manoManoShopSettings, UShop shop,
            DatabaseConnector unicorn, ShopSettings shopSettings, MarketplaceSettings marketplaceSettings,
            List<Sprache> supportedLanguages)
        {
            // Parent articles of this kind return at once with every property at its default (null
            // strings, Quantity 0), so the instance holds no row data.
            if (artikel.IsVakoParent)
                return;

            Sku = artikel.ArtikelNummer;
            SkuManufacturer = artikel.Mpn;
            Manufacturer = artikel.Hersteller.Name;

            if (artikel.Ean.HasContent())
            {
                // Pads shorter codes with leading zeros to 13 characters, e.g. "12345678" becomes
                // "0000012345678". Longer values are left unchanged.
                Ean = artikel.Ean.PadLeft(13, '0');
            }

            var language = manoManoShopSettings.ShopLanguage;
            var defaultLanguage = Sprache.Deutsch;

            // True only when a shop language is set and differs (by Iso) from the first supported
            // language. Example: supported [de, fr] with shop language fr gives true, so the
            // language-specific texts are used. With shop language de, or an empty list, the
            // article's main Name/Beschreibung is used.
            var useNotMainLanguage = language != null &&
                                     supportedLanguages != null &&
                                     supportedLanguages.Count > 0 &&
                                     supportedLanguages[0].Iso != language.Iso;

            // Title resolves in three steps: shop-language text (or main name), then the German
            // text, then the main name. Each step applies only if the previous result is empty or
            // a default text.
            Title = useNotMainLanguage ? artikel.Bezeichnungen.Get(language) : artikel.Name;
            if (Title.IsNullOrEmpty() || Constants.IsDefaultText(Title))
                //Fallback deutsch
                Title = artikel.Bezeichnungen.Get(defaultLanguage);

            if (Title.IsNullOrEmpty() || Constants.IsDefaultText(Title))
                //Fallback ArtikelName
                Title = artikel.Name;

            // Description follows the same chain as Title. Its last fallback is the article's own
            // main description, not its name.
            Description = useNotMainLanguage ? artikel.Beschreibungen.Get(language) : artikel.Beschreibung;
            if (Description.IsNullOrEmpty() || Constants.IsDefaultText(Description))
                //Fallback deutsch
                Description = artikel.Beschreibungen.Get(defaultLanguage);

            if (Description.IsNullOrEmpty() || Constants.IsDefaultText(Description))
                //Fallback ArtikelName
                Description = artikel.Beschreibung;

            // Provisional value only; the price block further down reassigns ProductPriceVatInc
            // from Preis or PreisReduziert.
            ProductPriceVatInc = artikel.FinalPreis.ToString("0.00");

            // Keyed by fixed names (ShippingCosts, FreeReturn, AddCostPerArticle) and by carrier
            // keys. Every other key is treated as a carrier.
            var alleVersandkosten = artikel.GetVersandkosten(unicorn, shop, shopSettings, marketplaceSettings);

            var carrierCount = 0;
            // Computed once and reused for every carrier slot and for the grid and fallback cases
            // below. All carriers therefore share one delivery window.
            var shippingTime = GetShippingTimeString(artikel, shopSettings);

            foreach (var versandkosten in alleVersandkosten)
            {
                // The key checks are exact, case-sensitive string comparisons. A key spelled
                // differently falls through to the carrier branch.
                if (versandkosten.Key.Equals("ShippingCosts"))
                {
                    ShippingPriceVatInc = versandkosten.Value.ToString("0.00");
                }
                else if (versandkosten.Key.Equals("FreeReturn"))
                {
                    FreeReturn = versandkosten.Value > 0.01 ? "1" : "0";
                }
                else if (versandkosten.Key.Equals("AddCostPerArticle"))
                {
                    // A per-article surcharge is exported only when it is lower than the base
                    // ShippingCosts entry. This reads that entry directly by indexer, regardless
                    // of whether the loop has reached it yet.
                    if (versandkosten.Value < alleVersandkosten["ShippingCosts"])
                    {
                        ShippingPriceSupplementVatInc = versandkosten.Value.ToString("0.00");
                    }
                }
                else if (carrierCount < 4 && !manoManoShopSettings.UseGrid)
                {
                    // Reached only for carrier keys, only for the first four of them, and only
                    // when the shop does not use the grid. In grid mode, carrierCount stays 0
                    // through the loop.
                    var carrier = string.Empty;

                    try
                    {
                        // An unknown key throws from the Dictionary indexer; the catch logs it and
                        // leaves carrier empty, which triggers the language fallback below.
                        carrier = AllowedCarrier[versandkosten.Key];
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e, shop);
                        Log.Warning("versandkosten.Key = " + versandkosten.Key, shop);
                    }

                    // The generic "other" entry is replaced by the generic carrier word in the
                    // shop language. For a language outside the five handled, it keeps the
                    // dictionary's German word.
                    if (carrier == AllowedCarrier["other"] && manoManoShopSettings.ShopLanguage != null)
                    {
                        if (manoManoShopSettings.ShopLanguage == Sprache.Deutsch)
                        {
                            carrier = "Transportunternehmen";
                        }
                        if (manoManoShopSettings.ShopLanguage == Sprache.Franzoesisch)
                        {
                            carrier = "transporteur";
                        }
                        if (manoManoShopSettings.ShopLanguage == Sprache.Englisch)
                        {
                            carrier = "carrier";
                        }
                        if (manoManoShopSettings.ShopLanguage == Sprache.Italienisch)
                        {
                            carrier = "trasportatore";
                        }
                        if (manoManoShopSettings.ShopLanguage == Sprache.Spanisch)
                        {
                            carrier = "transportista";
                        }
                    }
                    // Lookup failed, so a generic carrier word in the shop language is used. If
                    // the language is none of the five handled, carrier stays empty and the next
                    // block applies.
                    if (!carrier.HasContent() && manoManoShopSettings.ShopLanguage != null)
                    {
                        if (manoManoShopSettings.ShopLanguage == Sprache.Deutsch)
                        {
                            Log.Warning("Kein Carrier gefunden, nutze Standard Carrier für Sprache Deutsch", shop);
                            carrier = "Transportunternehmen";
                        }
                        if (manoManoShopSettings.ShopLanguage == Sprache.Franzoesisch)
                        {
                            Log.Warning("Kein Carrier gefunden, nutze Standard Carrier für Sprache Französisch", shop);
                            carrier = "transporteur";
                        }
                        if (manoManoShopSettings.ShopLanguage == Sprache.Englisch)
                        {
                            Log.Warning("Kein Carrier gefunden, nutze Standard Carrier für Sprache Englisch", shop);
                            carrier = "carrier";
                        }
                        if (manoManoShopSettings.ShopLanguage == Sprache.Italienisch)
                        {
                            Log.Warning("Kein Carrier gefunden, nutze Standard Carrier für Sprache Italienisch", shop);
                            carrier = "trasportatore";
                        }
                        if (manoManoShopSettings.ShopLanguage == Sprache.Spanisch)
                        {
                            Log.Warning("Kein Carrier gefunden, nutze Standard Carrier für Sprache Spanisch", shop);
                            carrier = "transportista";
                        }
                    }
                    // Last resort when there is no language or an unhandled one, so every counted
                    // carrier has a non-empty name.
                    if (!carrier.HasContent())
                    {
                        Log.Warning("Kein Carrier gefunden, kein Sprache gefunden, nutze Standard Carrier Deutsch als Fallback", shop);
                        carrier = "Transportunternehmen";
                    }
                    carrierCount++;
                    // Slots are filled in iteration order of the shipping dictionary, 1 to 4; a
                    // fifth carrier key is skipped by the carrierCount < 4 guard.
                    SetCarrierInformation(carrierCount, carrier, shippingTime);
                }
            }

            // Without grid mode this branch always runs. The first collected carrier moves to
            // carrier/shipping_time and all grid slots are cleared. Example: keys dhl and ups give
            // Carrier "DHL", and the UPS slot is dropped. carrierCount stays 2, so the "Unknown"
            // fallback does not fire.
            if (carrierCount == 1 || !manoManoShopSettings.UseGrid)
            {
                Carrier = CarrierGrid1;
                ShippingTime = ShippingTimeCarrierGrid1;
                CarrierGrid1 = null;
                ShippingTimeCarrierGrid1 = null;
                CarrierGrid2 = null;
                ShippingTimeCarrierGrid2 = null;
                CarrierGrid3 = null;
                ShippingTimeCarrierGrid3 = null;
                CarrierGrid4 = null;
                ShippingTimeCarrierGrid4 = null;
                UseGrid = "0";
            }
            else
            {
                // Grid mode ignores the carriers from the shipping dictionary and takes up to four
                // names from the shop settings. Each configured name gets the same shipping time.
                Carrier = null;
                ShippingTime = null;
                CarrierGrid1 = manoManoShopSettings.GridCarrier1.HasContent()
                    ? manoManoShopSettings.GridCarrier1
                    : null;
                ShippingTimeCarrierGrid1 = manoManoShopSettings.GridCarrier1.HasContent() ? shippingTime : null;
                CarrierGrid2 = manoManoShopSettings.GridCarrier2.HasContent()
                    ? manoManoShopSettings.GridCarrier2
                    : null;
                ShippingTimeCarrierGrid2 = manoManoShopSettings.GridCarrier2.HasContent() ? shippingTime : null;
                CarrierGrid3 = manoManoShopSettings.GridCarrier3.HasContent()
                    ? manoManoShopSettings.GridCarrier3
                    : null;
                ShippingTimeCarrierGrid3 = manoManoShopSettings.GridCarrier3.HasContent() ? shippingTime : null;
                CarrierGrid4 = manoManoShopSettings.GridCarrier4.HasContent()
                    ? manoManoShopSettings.GridCarrier4
                    : null;
                ShippingTimeCarrierGrid4 = manoManoShopSettings.GridCarrier4.HasContent() ? shippingTime : null;
                UseGrid = "1";

                // Counts configured grid carriers so that a grid with none of them set falls
                // through to the Unknown fallback below.
                if (manoManoShopSettings.GridCarrier1.HasContent())
                    carrierCount++;
                if (manoManoShopSettings.GridCarrier2.HasContent())
                    carrierCount++;
                if (manoManoShopSettings.GridCarrier3.HasContent())
                    carrierCount++;
                if (manoManoShopSettings.GridCarrier4.HasContent())
                    carrierCount++;
            }

            // Reached when non-grid mode found no carrier keys (Carrier was just set to null from
            // an empty slot) or grid mode has no configured carriers. A single "Unknown" carrier
            // is written with the computed shipping time.
            if (carrierCount == 0)
            {
                Carrier = "Unknown";
                ShippingTime = shippingTime;
                UseGrid = "0";
            }

            // Guarantees a shipping price even when the dictionary had no ShippingCosts entry.
            if (!ShippingPriceVatInc.HasContent())
                ShippingPriceVatInc = "0.00";

            // Cast truncates toward zero, e.g. a stock of 7.9 becomes 7.
            Quantity = (int) artikel.Lagerbestand;

            // Brand comes from the "Marke" attribute, then "Brand", and falls back to the
            // manufacturer name when neither has content.
            var brand = artikel.FindAttribute("Marke") ?? artikel.FindAttribute("Brand");
            Brand = brand.HasContent() ? brand : Manufacturer;

            // MAPPING Category
            var category = string.Empty;
            // Picks the path of the deepest active category, then the first active one, then the
            // first of any kind, then "unknown". The try protects against failures inside the
            // category collections.
            try
            {
                category = artikel.KategorienSortedbyDepthDesc.FirstOrDefault(kat => kat.Aktiv)?.Pfad;
                if (category.IsNullOrEmpty())
                    category = artikel.Kategorien.FirstOrDefault(kat => kat.Aktiv)?.Pfad;
                if (category.IsNullOrEmpty())
                    category = artikel.Kategorien.FirstOrDefault()
                        ?.Pfad;
                if (category.IsNullOrEmpty())
                    category = "unknown";
            }
            catch (Exception e)
            {
                // After an exception, only the first category's path is tried. A second failure is
                // swallowed, and the result still ends as "unknown" if empty.
                try
                {
                    category = artikel.Kategorien.FirstOrDefault()
                        ?.Pfad;
                }
                catch
                {
                }

                if (category.IsNullOrEmpty())
                    category = "unknown";
                Log.Warning(e, shop);
            }

            MerchantCategory = category;
            // First known article URL. If there is none, the "ProductUrl" attribute is used, and a
            // missing attribute yields an empty string rather than null.
            ProductUrl = artikel.ArtikelUrls.FirstOrDefault();

            if (!ProductUrl.HasContent())
            {
                ProductUrl = artikel.FindAttribute("ProductUrl").WithFallbackStringEmpty();
            }

            // Only images with a positive WawiId and a URL are used, at most five, in their stored
            // order. Skipped entries do not leave gaps, because the counter below advances only
            // for kept images.
            var bilder = artikel.ArtikelBilder.Where(b =>
                    b != null &&
                    b.WawiId > 0 &&
                    b.Url.HasContent()
                )
                .Take(5);

            // Maps the n-th kept image to Image n. Setting the counter to -1 after the fifth sends
            // any further image to the empty default case, which Take(5) already prevents.
            var bildCounter = 1;
            foreach (var bild in bilder)
            {
                switch (bildCounter)
                {
                    case 1:
                        Image1 = bild.Url;
                        bildCounter = 2;
                        break;
                    case 2:
                        Image2 = bild.Url;
                        bildCounter = 3;
                        break;
                    case 3:
                        Image3 = bild.Url;
                        bildCounter = 4;
                        break;
                    case 4:
                        Image4 = bild.Url;
                        bildCounter = 5;
                        break;
                    case 5:
                        Image5 = bild.Url;
                        bildCounter = -1;
                        break;
                    default:
                        break;
                }
            }

            // Default: final price, with the recommended price as retail only when positive. The
            // block below overrides both from Preis, PreisReduziert and PreisUvp.
            ProductPriceVatInc = artikel.FinalPreis.ToString("0.00");
            RetailPriceVatInc = artikel.PreisUvp > 0 ? artikel.PreisUvp.ToString("0.00") : "";
            try
            {
                if (artikel.PreisReduziert > 0)
                {
                    // A reduction counts only if it is more than one cent below the regular price.
                    // Example: Preis 20.00, PreisReduziert 15.00 gives price "15.00" and retail
                    // "20.00". PreisReduziert 19.995 is not below 20.00 by more than a cent, so
                    // the regular price is used.
                    if (artikel.PreisReduziert + 0.01m < artikel.Preis)
                    {
                        ProductPriceVatInc = artikel.PreisReduziert.ToString("0.00");
                        RetailPriceVatInc = artikel.Preis.ToString("0.00");
                    }
                    else
                    {
                        // Regular price is used. Retail is overwritten only by a recommended price
                        // more than one cent above it. Otherwise the value from the default step
                        // stays, so UVP 20.00 with Preis 20.00 still exports retail "20.00".
                        ProductPriceVatInc = artikel.Preis.ToString("0.00");
                        if (artikel.PreisUvp > 0 && artikel.PreisUvp > artikel.Preis + 0.01m)
                        {
                            RetailPriceVatInc = artikel.PreisUvp.ToString("0.00");
                        }
                    }

                }
                else
                {
                    ProductPriceVatInc = artikel.Preis.ToString("0.00");
                    if (artikel.PreisUvp > 0 && artikel.PreisUvp > artikel.Preis + 0.01m)
                    {
                        RetailPriceVatInc = artikel.PreisUvp.ToString("0.00");
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning(e, shop);
            }

            // Product and shipping VAT both take the article's tax rate, formatted to two
            // decimals.
            ProductVatRate = artikel.MwSt.Satz.ToString("0.00");
            ShippingVatRate = artikel.MwSt.Satz.ToString("0.00");

            // Missing manual and missing warranty attributes become empty strings rather than
            // null.
            var manufacturerPdf = artikel.FindAttribute("Gebrauchsanweisung");
            ManufacturerPdf = manufacturerPdf.HasContent() ? manufacturerPdf : "";

            if (artikel.Parent != null)
            {
                // ParentSKU is the parent's numeric WawiId, not its article number; ToArtikel
                // parses it back with int.TryParse.
                ParentSku = artikel.Parent.WawiId.ToString();
                // Parent title uses the same three-step language fallback as Title.
                ParentTitle = useNotMainLanguage
                    ? artikel.Parent.Bezeichnungen.Get(language)
                    : artikel.Parent.Name;
                if (ParentTitle.IsNullOrEmpty() || Constants.IsDefaultText(ParentTitle))
                    //Fallback deutsch
                    ParentTitle = artikel.Parent.Bezeichnungen.Get(defaultLanguage);
                if (ParentTitle.IsNullOrEmpty() || Constants.IsDefaultText(ParentTitle))
                    //Fallback ArtikelName
                    ParentTitle = artikel.Parent.Name;
            }

            try
            {
                // Any field still holding a default text after the fallbacks is replaced by the
                // "name/description follows" text in the shop language (or German). Exceptions
                // here are only logged, so the fields may keep the default text.
                if (Constants.IsDefaultText(Title))
                    Title = Constants.NameFolgt(useNotMainLanguage ? language : defaultLanguage);

                if (Constants.IsDefaultText(Description))
                    Description = Constants.BeschreibungFolgt(useNotMainLanguage ? language : defaultLanguage);

                if (Constants.IsDefaultText(ParentTitle))
                    ParentTitle = Constants.NameFolgt(useNotMainLanguage ? language : defaultLanguage);
            }
            catch (Exception e)
            {
                Log.Warning(e, shop);
            }

            var manufacturerWarrantyTime = artikel.FindAttribute("Herstellergarantie");
            ManufacturerWarrantyTime = manufacturerWarrantyTime.HasContent() ? manufacturerWarrantyTime : "";

            if (artikel.MindestBestellMenge > 1)
            {
                // Written only for a minimum order above 1, floored: 2.7 becomes "2". Values up to
                // 1 leave the field null.
                MinQuantity = ((int)Math.Floor(artikel.MindestBestellMenge)).ToString("D");
            }
            if (artikel.Staffelung >= 1)
            {
                // Step size is written only when at least 1, floored to an integer; 2.5 becomes
                // "2".
                Increment = ((int) Math.Floor(artikel.Staffelung)).ToString("D");
            }
            // Sale flag: "1" when the reduced price is above 0.01 and below the regular price,
            // otherwise "0".
            if (artikel.PreisReduziert > 0.01m && artikel.PreisReduziert < artikel.Preis)
            {
                Sales = "1";
            }
            else
            {
                Sales = "0";
            }

            var ecoParticipation = artikel.FindAttribute("EcoParticipation");
            // Empty or missing eco participation stays null, unlike the empty strings used for
            // manual and warranty.
            EcoParticipation = ecoParticipation.HasContent() ? ecoParticipation : null;

            // Converts the base-price quantity into one of a few feed units: Kg, Kubikmeter,
            // Liter, Meter, Quadratmeter or Stück. Values are formatted with "F", so the decimal
            // count and separator follow the current culture. Units not listed leave UnitCount and
            // UnitCountType null.
            if (artikel.Grundpreis != null)
            {
                // Tonnes are scaled by 1000 and written as kilograms.
                if (artikel.Grundpreis.Unit == Unit.Tonne)
                {
                    UnitCountType = "Kg";
                    UnitCount = (artikel.Grundpreis.Volume*1000).ToString("F");
                }
                if (artikel.Grundpreis.Unit == Unit.KiloGramm)
                {
                    UnitCountType = "Kg";
                    UnitCount = (artikel.Grundpreis.Volume).ToString("F");
                }
                if (artikel.Grundpreis.Unit == Unit.Gramm)
                {
                    UnitCountType = "Kg";
                    // Grams are divided by 1000, e.g. 500 g becomes UnitCount "0.50" with type Kg.
                    UnitCount = (artikel.Grundpreis.Volume/1000).ToString("F");
                }
                if (artikel.Grundpreis.Unit == Unit.MilliGramm)
                {
                    UnitCountType = "Kg";
                    UnitCount = (artikel.Grundpreis.Volume / 1000000).ToString("F");
                }
                if (artikel.Grundpreis.Unit == Unit.KubikMeter)
                {
                    UnitCountType = "Kubikmeter";
                    UnitCount = (artikel.Grundpreis.Volume).ToString("F");
                }
                if (artikel.Grundpreis.Unit == Unit.KubikDeziMeter)
                {
                    UnitCountType = "Kubikmeter";
                    UnitCount = (artikel.Grundpreis.Volume/1000).ToString("F");
                }
                if (artikel.Grundpreis.Unit == Unit.KubikZentiMeter)
                {
                    UnitCountType = "Kubikmeter";
                    UnitCount = (artikel.Grundpreis.Volume/1000000).ToString("F");
                }
                if (artikel.Grundpreis.Unit == Unit.KubikMilliMeter)
                {
                    UnitCountType = "Kubikmeter";
                    // Cubic millimetres are divided by 10^9 to reach cubic metres. Small volumes
                    // therefore round to "0.00" under the "F" format.
                    UnitCount = (artikel.Grundpreis.Volume/1000000000).ToString("F");
                }
                if (artikel.Grundpreis.Unit == Unit.Liter)
                {
                    UnitCountType = "Liter";
                    UnitCount = (artikel.Grundpreis.Volume).ToString("F");
                }
                if (artikel.Grundpreis.Unit == Unit.DeziLiter)
                {
                    UnitCountType = "Liter";
                    // Decilitres to litres: 5 dl becomes "0.50".
                    UnitCount = (artikel.Grundpreis.Volume/10).ToString("F");
                }
                if (artikel.Grundpreis.Unit == Unit.Milliliter)
                {
                    UnitCountType = "Liter";
                    UnitCount = (artikel.Grundpreis.Volume/1000).ToString("F");
                }
                if (artikel.Grundpreis.Unit == Unit.KiloMeter)
                {
                    UnitCountType = "Meter";
                    // Kilometres are multiplied by 1000 into metres: 1.5 km becomes "1500.00".
                    UnitCount = (artikel.Grundpreis.Volume*1000).ToString("F");
                }
                if (artikel.Grundpreis.Unit == Unit.Meter)
                {
                    UnitCountType = "Meter";
                    UnitCount = (artikel.Grundpreis.Volume).ToString("F");
                }
                if (artikel.Grundpreis.Unit == Unit.Dezimeter)
                {
                    UnitCountType = "Meter";
                    UnitCount = (artikel.Grundpreis.Volume/10).ToString("F");
                }
                if (artikel.Grundpreis.Unit == Unit.ZentiMeter)
                {
                    UnitCountType = "Meter";
                    UnitCount = (artikel.Grundpreis.Volume/100).ToString("F");
                }
                if (artikel.Grundpreis.Unit == Unit.MilliMeter)
                {
                    UnitCountType = "Meter";
                    UnitCount = (artikel.Grundpreis.Volume/1000).ToString("F");
                }
                if (artikel.Grundpreis.Unit == Unit.QuadratMeter)
                {
                    // The price per square metre is final price divided by area in m². Example:
                    // 30.00 for 2 m² gives "15.00".
                    PricePerM2VatInc = ((double)artikel.FinalPreis / artikel.Grundpreis.Volume).ToString("F");
                    UnitCountType = "Quadratmeter";
                    UnitCount = (artikel.Grundpreis.Volume).ToString("F");
                }
                if (artikel.Grundpreis.Unit == Unit.QuadratDeziMeter)
                {
                    // Area is given in dm², so the per-dm² price is scaled by 100. Example: 30.00
                    // for 150 dm² gives 100 * 30 / 150 = "20.00" per m², with UnitCount "1.50".
                    PricePerM2VatInc = (100 * ((double)artikel.FinalPreis / artikel.Grundpreis.Volume)).ToString("F");
                    UnitCountType = "Quadratmeter";
                    UnitCount = (artikel.Grundpreis.Volume/100).ToString("F");
                }
                if (artikel.Grundpreis.Unit == Unit.QuadratZentiMeter)
                {
                    PricePerM2VatInc = (10000 * ((double)artikel.FinalPreis / artikel.Grundpreis.Volume)).ToString("F");
                    UnitCountType = "Quadratmeter";
                    UnitCount = (artikel.Grundpreis.Volume / 10000).ToString("F");
                }
                if (artikel.Grundpreis.Unit == Unit.QuadratMilliMeter)
                {
                    PricePerM2VatInc = (1000000 * ((double)artikel.FinalPreis / artikel.Grundpreis.Volume)).ToString("F");
                    UnitCountType = "Quadratmeter";
                    UnitCount = (artikel.Grundpreis.Volume / 1000000).ToString("F");
                }
                if (artikel.Grundpreis.Unit == Unit.Stück)
                {
                    // Piece counts are floored and written only when at least 1. A volume of 0.5
                    // pieces leaves both unit fields unset.
                    var count = (int)Math.Floor(artikel.Grundpreis.Volume);
                    if (count >= 1)
                    {
                        UnitCountType = "Stück";
                        UnitCount = count.ToString("D");
                    }
                }
            }

            var style = artikel.FindAttribute("Style");
            Style = style.HasContent() ? style : null;

            if (artikel.VersandGewicht > 0 || artikel.ArtikelGewicht > 0)
            {
                // Shipping weight is preferred; the article weight is used only when there is no
                // positive shipping weight.
                DisplayWeight = ((artikel.VersandGewicht > 0 ? artikel.VersandGewicht : artikel.ArtikelGewicht)).ToString("0.00");
            }

            // Tries several attribute spellings in order. ?? moves on only on null, so the first
            // non-null result, even an empty one, ends the search.
            var euEnergieEfficiencyClass = artikel.FindAttribute("eu_energy_efficiency_class")
                                           ?? artikel.FindAttribute("energy_efficiency_class")
                                           ?? artikel.FindAttribute("euenergyefficiencyclass")
                                           ?? artikel.FindAttribute("energyefficiencyclass")
                                           ?? artikel.FindAttribute("Energielabel");

            if (euEnergieEfficiencyClass.HasContent())
            {
                // Upper-casing lets "a+" match "A+". The value is then checked against
                // ValidEfficiencyClasses and cleared with a warning if absent.
                euEnergieEfficiencyClass = euEnergieEfficiencyClass.ToUpper();
                if (!ValidEfficiencyClasses.Contains(euEnergieEfficiencyClass))
                {
                    Log.Warning("ManoManoArtikel.ctor():\r\n" +
                                $"EnergyEfficiencyClass, given value ({euEnergieEfficiencyClass}) was not valid! " +
                                "Therefore remove EnergyEfficiencyClass", shop);

                    euEnergieEfficiencyClass = string.Empty;
                }
            }

            // Missing or rejected classes are exported as an empty string, never null.
            EuEnergyEfficiencyClass = euEnergieEfficiencyClass ?? string.Empty;

            // Lower bound of the class range. It also accepts "from"-style attribute names and is
            // validated the same way as the main class.
            var euEnergyEfficiencyClassMin =
                (artikel.FindAttribute("eu_energy_efficiency_class_min")
                 ?? artikel.FindAttribute("energy_efficiency_class_min")
                 ?? artikel.FindAttribute("euenergyefficiencyclassmin")
                 ?? artikel.FindAttribute("energyefficiencyclassmin")
                 ?? artikel.FindAttribute("eu_energy_efficiency_class_from")
                 ?? artikel.FindAttribute("energy_efficiency_class_from")
                 ?? artikel.FindAttribute("euenergyefficiencyclassfrom")
                 ?? artikel.FindAttribute("energyefficiencyclassfrom")
                 ?? artikel.FindAttribute("Energielabel Von"));

            if (euEnergyEfficiencyClassMin.HasContent())
            {
                euEnergyEfficiencyClassMin = euEnergyEfficiencyClassMin.ToUpper();
                if (!ValidEfficiencyClasses.Contains(euEnergyEfficiencyClassMin))
                {
                    Log.Warning("ManoManoArtikel.ctor():\r\n" +
                                $"EnergyEfficiencyClassMin, given value ({euEnergyEfficiencyClassMin}) was not valid! " +
                                "Therefore remove EnergyEfficiencyClassMin", shop);

                    euEnergyEfficiencyClassMin = string.Empty;
                }
            }

            EuEnergyEfficiencyClassMin = euEnergyEfficiencyClassMin ?? string.Empty;

            // Upper bound of the class range. It also accepts "to"-style attribute names and is
            // validated the same way.
            var euEnergyEfficiencyClassMax =
                (artikel.FindAttribute("eu_energy_efficiency_class_max")
                 ?? artikel.FindAttribute("energy_efficiency_class_max")
                 ?? artikel.FindAttribute("euenergyefficiencyclassmax")
                 ?? artikel.FindAttribute("energyefficiencyclassmax")
                 ?? artikel.FindAttribute("eu_energy_efficiency_class_to")
                 ?? artikel.FindAttribute("energy_efficiency_class_to")
                 ?? artikel.FindAttribute("euenergyefficiencyclassto")
                 ?? artikel.FindAttribute("energyefficiencyclassto")
                 ?? artikel.FindAttribute("Energielabel Bis"));

            if (euEnergyEfficiencyClassMax.HasContent())
            {
                euEnergyEfficiencyClassMax = euEnergyEfficiencyClassMax.ToUpper();

                if (!ValidEfficiencyClasses.Contains(euEnergyEfficiencyClassMax))
                {
                    Log.Warning("ManoManoArtikel.ctor():\r\n" +
                                $"EnergyEfficiencyClassMax, given value ({euEnergyEfficiencyClassMax}) was not valid! " +
                                "Therefore remove EnergyEfficiencyClassMax", shop);

                    euEnergyEfficiencyClassMax = string.Empty;
                }
            }

            EuEnergyEfficiencyClassMax = euEnergyEfficiencyClassMax ?? string.Empty;

            // Label image URL from the first non-null of many attribute spellings. Unlike the
            // classes, it is written as found, with no validation, and empty when absent.
            var euEnergyEfficiencyImageUrl = artikel.FindAttribute("eu_energy_efficiency_image_url")
                                             ?? artikel.FindAttribute("energy_efficiency_image_url")
                                             ?? artikel.FindAttribute("eu_energy_efficiency_image")
                                             ?? artikel.FindAttribute("energy_efficiency_image")
                                             ?? artikel.FindAttribute("euenergyefficiencyimageurl")
                                             ?? artikel.FindAttribute("energyefficiencyimageurl")
                                             ?? artikel.FindAttribute("euenergyefficiencyimage")
                                             ?? artikel.FindAttribute("energyefficiencyimage")
                                             ?? artikel.FindAttribute("eu_energy_efficiency_label_url")
                                             ?? artikel.FindAttribute("energy_efficiency_label_url")
                                             ?? artikel.FindAttribute("eu_energy_efficiency_label")
                                             ?? artikel.FindAttribute("energy_efficiency_label")
                                             ?? artikel.FindAttribute("euenergyefficiencylabelurl")
                                             ?? artikel.FindAttribute("energyefficiencylabelurl")
                                             ?? artikel.FindAttribute("euenergyefficiencylabel")
                                             ?? artikel.FindAttribute("energyefficiencylabel")
                                             ?? artikel.FindAttribute("Energielabel Bild");

            EuEnergyEfficiencyImageUrl = euEnergyEfficiencyImageUrl ?? string.Empty;
        }

        /// <summary>
        /// Writes carrier name and shipping time into grid slot 1 to 4. Any other number changes
        /// nothing.
        /// </summary>
        private void SetCarrierInformation(int carrierNumber, string carrierName, string shippingTime)
        {
            if (carrierNumber == 1)
            {
                CarrierGrid1 = carrierName;
                ShippingTimeCarrierGrid1 = shippingTime;
            }
            if (carrierNumber == 2)
            {
                CarrierGrid2 = carrierName;
                ShippingTimeCarrierGrid2 = shippingTime;
            }
            if (carrierNumber == 3)
            {
                CarrierGrid3 = carrierName;
                ShippingTimeCarrierGrid3 = shippingTime;
            }
            if (carrierNumber == 4)
            {
                CarrierGrid4 = carrierName;
                ShippingTimeCarrierGrid4 = shippingTime;
            }
        }

        /// <summary>
        /// Builds the delivery window as "min#max" in the article's delivery-time units. The
        /// minimum is raised to at least 1, and the maximum is min plus the shop's extra range, or
        /// min + 1 when there is none. Example: Lieferzeit 3 with addition 2 gives "3#5";
        /// Lieferzeit 0 with no addition gives "1#2".
        /// </summary>
        private string GetShippingTimeString(Artikel artikel, ShopSettings shopSettings)
        {
            var simpleTime = artikel.Lieferzeit;
            if (simpleTime <= 1)
                simpleTime = 1;
            var time = simpleTime.ToString();
            try
            {
                // A failing addition lookup is only logged, and the default min + 1 below then
                // applies.
                var addition = artikel.GetLieferzeitBisAddition(shopSettings);
                if (addition > 0)
                    time += $"#{simpleTime+addition}";
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            // Ensures there is always a maximum part, also for a zero or negative addition.
            if (!time.Contains("#"))
            {
                time += $"#{simpleTime+1}";
            }

            return time;
        }

        /// <summary>
        /// Rebuilds a partial article from the row. Only SKU, MPN, manufacturer, EAN, title,
        /// description, price, stock and parent data are carried over; every other field is
        /// dropped.
        /// </summary>
        public Artikel ToArtikel()
        {
            var artikel = new Artikel();

            artikel.ArtikelNummer = Sku;

            artikel.Mpn = SkuManufacturer;
            artikel.Hersteller = new Hersteller(Manufacturer);
            artikel.Ean = Ean;
            artikel.Name = Title;
            artikel.Beschreibung = Description;

            // A price that does not parse (empty, or formatted in another culture) leaves
            // FinalPreis at its default.
            if (decimal.TryParse(ProductPriceVatInc, out var price))
            {
                artikel.FinalPreis = price;
            }

            artikel.Lagerbestand = Quantity;

            // A parent is created when either ParentSku or ParentTitle has content. A non-numeric
            // ParentSku still creates the parent, but leaves its WawiId at the default.
            if (ParentSku.HasContent())
            {
                if (artikel.Parent == null)
                    artikel.Parent = new Artikel();

                if (int.TryParse(ParentSku, out var value))
                {
                    artikel.Parent.WawiId = value;
                }
            }

            if (ParentTitle.HasContent())
            {
                if (artikel.Parent == null)
                    artikel.Parent = new Artikel();

                artikel.Parent.Name = ParentTitle;
            }

            return artikel;
        }
    }
}

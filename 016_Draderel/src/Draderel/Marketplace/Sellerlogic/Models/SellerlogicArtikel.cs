/*
 * Describes one product row of a semicolon-separated Sellerlogic feed. LiquidHeader holds the 51
 * column names, LiquidPattern holds the 51 matching placeholders in the same order, and there is
 * one property per column. The connector builds a single DotLiquid renderer from both strings. It
 * turns each Artikel or variation into an instance through the public constructor and renders it
 * into one feed line. The JsonProperty names repeat the header column names exactly, so a JSON
 * form of an instance uses the same keys as the CSV columns.
 */
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Utils;
using Newtonsoft.Json;

// ReSharper disable InconsistentNaming
namespace Draderel.Marketplace.Sellerlogic.Models
{
    /// <summary>
    /// Flat row model. Every column except Quantity is a string, so prices, VAT rates, flags and
    /// times must already be formatted as the feed expects when they are assigned; nothing here
    /// converts or validates them.
    /// </summary>
    internal class SellerlogicArtikel
    {
        /// <summary>
        /// Column names that SetHeader uploads once as the feed header. Column i here pairs with
        /// placeholder i in LiquidPattern, so adding, removing or moving a column means editing
        /// both strings and the property list together. For example, DisplayWeight is column 31,
        /// between shipping_time_carrier_grid_1 and carrier_grid_2, in both strings. The connector
        /// compares the renderer's HeaderHash with the stored one in OnCreate, and a mismatch
        /// purges the feed and resends the header.
        /// </summary>
        public const string LiquidHeader = "sku;sku_manufacturer;manufacturer;ean;title;description;product_price_vat_inc;shipping_price_vat_inc;quantity;brand;merchant_category;product_url;image_1;image_2;image_3;image_4;image_5;retail_price_vat_inc;product_vat_rate;shipping_vat_rate;manufacturer_pdf;ParentSKU;parent_title;Cross_Sell_SKU;ManufacturerWarrantyTime;carrier;shipping_time;use_grid;carrier_grid_1;shipping_time_carrier_grid_1;DisplayWeight;carrier_grid_2;shipping_time_carrier_grid_2;carrier_grid_3;shipping_time_carrier_grid_3;carrier_grid_4;shipping_time_carrier_grid_4;free_return;min_quantity;increment;sales;eco_participation;Price_per_m2_vat_inc;shipping_price_supplement_vat_inc;feature_1;Color;special_price_type;Sample_SKU;Style;Unit_count;Unit_count_type";

        /// <summary>
        /// Row template rendered once per item. Each placeholder uses the C# property name rather
        /// than the column name, and its 50 semicolons must line up with the header's 50 so that
        /// every value lands under its column. The connector sets EscapeStrings and
        /// ConvertNewLineToHtml on the shared renderer for values such as descriptions.
        /// </summary>
        public const string LiquidPattern =
            "{{Sku}};{{SkuManufacturer}};{{Manufacturer}};{{Ean}};{{Title}};{{Description}};{{ProductPriceVatInc}};{{ShippingPriceVatInc}};{{Quantity}};{{Brand}};{{MerchantCategory}};{{ProductUrl}};{{Image1}};{{Image2}};{{Image3}};{{Image4}};{{Image5}};{{RetailPriceVatInc}};{{ProductVatRate}};{{ShippingVatRate}};{{ManufacturerPdf}};{{ParentSku}};{{ParentTitle}};{{CrossSellSku}};{{ManufacturerWarrantyTime}};{{Carrier}};{{ShippingTime}};{{UseGrid}};{{CarrierGrid1}};{{ShippingTimeCarrierGrid1}};{{DisplayWeight}};{{CarrierGrid2}};{{ShippingTimeCarrierGrid2}};{{CarrierGrid3}};{{ShippingTimeCarrierGrid3}};{{CarrierGrid4}};{{ShippingTimeCarrierGrid4}};{{FreeReturn}};{{MinQuantity}};{{Increment}};{{Sales}};{{EcoParticipation}};{{PricePerM2VatInc}};{{ShippingPriceSupplementVatInc}};{{Feature1}};{{Color}};{{SpecialPriceType}};{{SampleSku}};{{Style}};{{UnitCount}};{{UnitCountType}}";

        /// <summary>
        /// Private parameterless constructor: code outside this class can only create a row from an
        /// Artikel.
        /// </summary>
        private SellerlogicArtikel()
        {
        }

        /// <summary>
        /// The connector's only way to build a row. It passes either an Artikel or a VakoArtikel,
        /// and any exception thrown here is logged and reported as one item error instead of an
        /// upload.
        /// </summary>
        public SellerlogicArtikel(Artikel artikel)
        {
        }

        /// <summary>
        /// Each JsonProperty name equals the header column at the same position, for example Sku is
        /// column 1, "sku".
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

        [JsonProperty(PropertyName = "product_price_vat_inc")]
        public string ProductPriceVatInc { get; set; }

        [JsonProperty(PropertyName = "shipping_price_vat_inc")]
        public string ShippingPriceVatInc { get; set; }

        /// <summary>
        /// The only non-string column. Because an int cannot be null, a row whose quantity is never
        /// assigned carries 0.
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

        /// <summary>
        /// Unlike most keys, this one is mixed case (ParentSKU) in both the header and the JSON
        /// name, as are Cross_Sell_SKU, Sample_SKU and the Unit_count pair.
        /// </summary>
        [JsonProperty(PropertyName = "ParentSKU")]
        public string ParentSku { get; set; }

        [JsonProperty(PropertyName = "parent_title")]
        public string ParentTitle { get; set; }

        [JsonProperty(PropertyName = "Cross_Sell_SKU")]
        public string CrossSellSku { get; set; }

        [JsonProperty(PropertyName = "ManufacturerWarrantyTime")]
        public string ManufacturerWarrantyTime { get; set; }

        [JsonProperty(PropertyName = "carrier")]
        public string Carrier { get; set; }

        [JsonProperty(PropertyName = "shipping_time")]
        public string ShippingTime { get; set; }

        [JsonProperty(PropertyName = "use_grid")]
        public string UseGrid { get; set; }

        [JsonProperty(PropertyName = "carrier_grid_1")]
        public string CarrierGrid1 { get; set; }

        [JsonProperty(PropertyName = "shipping_time_carrier_grid_1")]
        public string ShippingTimeCarrierGrid1 { get; set; }

        /// <summary>
        /// Declared between the grid 1 and grid 2 pairs so that the declaration order, which
        /// Newtonsoft follows when serializing, matches the header order.
        /// </summary>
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

        /// <summary>
        /// Last column, 51. The template and header also end here with no trailing separator.
        /// </summary>
        [JsonProperty(PropertyName = "Unit_count_type")]
        public string UnitCountType { get; set; }
    }
}

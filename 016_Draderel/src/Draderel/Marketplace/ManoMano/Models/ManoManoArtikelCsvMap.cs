/*
 * Tells CsvHelper how each ManoManoArtikel property lines up with a named CSV column, so rows can
 * be read into or written from that model by header name instead of by position. All the mapping
 * happens in the constructor, which CsvHelper runs when the map is registered with a reader or
 * writer context.
 */
using CsvHelper.Configuration;

namespace Draderel.Marketplace.ManoMano.Models
{
    /// <summary>
    /// Sealed, so this constructor is the only place the column names are defined; a property with
    /// no Map call here gets no column from this map.
    /// </summary>
    public sealed class ManoManoArtikelCsvMap : ClassMap<ManoManoArtikel>
    {
        public ManoManoArtikelCsvMap()
        {
            // useExistingMap: true makes Map return the member map already made for this property,
            // if there is one, instead of adding a second entry; Name then sets the header text.
            // Each Map call also takes the next column index, so the order of these calls sets the
            // column order when writing.
            Map(m => m.Sku, useExistingMap: true).Name("sku");
            Map(m => m.SkuManufacturer, useExistingMap: true).Name("sku_manufacturer");
            Map(m => m.Manufacturer, useExistingMap: true).Name("manufacturer");
            Map(m => m.Ean, useExistingMap: true).Name("ean");
            Map(m => m.Title, useExistingMap: true).Name("title");
            Map(m => m.Description, useExistingMap: true).Name("description");
            Map(m => m.ProductPriceVatInc, useExistingMap: true).Name("product_price_vat_inc");
            Map(m => m.ShippingPriceVatInc, useExistingMap: true).Name("shipping_price_vat_inc");
            Map(m => m.Quantity, useExistingMap: true).Name("quantity");
            Map(m => m.Brand, useExistingMap: true).Name("brand");
            Map(m => m.MerchantCategory, useExistingMap: true).Name("merchant_category");
            Map(m => m.ProductUrl, useExistingMap: true).Name("product_url");
            // Five image columns are fixed; a sixth image would need its own property and Map call
            // here.
            Map(m => m.Image1, useExistingMap: true).Name("image_1");
            Map(m => m.Image2, useExistingMap: true).Name("image_2");
            Map(m => m.Image3, useExistingMap: true).Name("image_3");
            Map(m => m.Image4, useExistingMap: true).Name("image_4");
            Map(m => m.Image5, useExistingMap: true).Name("image_5");
            Map(m => m.RetailPriceVatInc, useExistingMap: true).Name("retail_price_vat_inc");
            Map(m => m.ProductVatRate, useExistingMap: true).Name("product_vat_rate");
            Map(m => m.ShippingVatRate, useExistingMap: true).Name("shipping_vat_rate");
            Map(m => m.ManufacturerPdf, useExistingMap: true).Name("manufacturer_pdf");
            // Header names are used exactly as written, and this block breaks from the snake_case
            // used above. "ParentSKU", "Cross_Sell_SKU" and "ManufacturerWarrantyTime" are spelled
            // and cased differently, so changing one alters the header that is matched or emitted.
            Map(m => m.ParentSku, useExistingMap: true).Name("ParentSKU");
            Map(m => m.ParentTitle, useExistingMap: true).Name("parent_title");
            Map(m => m.CrossSellSku, useExistingMap: true).Name("Cross_Sell_SKU");
            Map(m => m.ManufacturerWarrantyTime, useExistingMap: true).Name("ManufacturerWarrantyTime");
            Map(m => m.Carrier, useExistingMap: true).Name("carrier");
            Map(m => m.ShippingTime, useExistingMap: true).Name("shipping_time");
            // Each carrier_grid_N column is followed by its shipping_time_carrier_grid_N partner,
            // for N from 1 to 4, except that DisplayWeight sits between grid 1 and grid 2; moving
            // it shifts the written column order.
            Map(m => m.UseGrid, useExistingMap: true).Name("use_grid");
            Map(m => m.CarrierGrid1, useExistingMap: true).Name("carrier_grid_1");
            Map(m => m.ShippingTimeCarrierGrid1, useExistingMap: true).Name("shipping_time_carrier_grid_1");
            Map(m => m.DisplayWeight, useExistingMap: true).Name("DisplayWeight");
            Map(m => m.CarrierGrid2, useExistingMap: true).Name("carrier_grid_2");
            Map(m => m.ShippingTimeCarrierGrid2, useExistingMap: true).Name("shipping_time_carrier_grid_2");
            Map(m => m.CarrierGrid3, useExistingMap: true).Name("carrier_grid_3");
            Map(m => m.ShippingTimeCarrierGrid3, useExistingMap: true).Name("shipping_time_carrier_grid_3");
            Map(m => m.CarrierGrid4, useExistingMap: true).Name("carrier_grid_4");
            Map(m => m.ShippingTimeCarrierGrid4, useExistingMap: true).Name("shipping_time_carrier_grid_4");
            Map(m => m.FreeReturn, useExistingMap: true).Name("free_return");
            Map(m => m.MinQuantity, useExistingMap: true).Name("min_quantity");
            Map(m => m.Increment, useExistingMap: true).Name("increment");
            Map(m => m.Sales, useExistingMap: true).Name("sales");
            Map(m => m.EcoParticipation, useExistingMap: true).Name("eco_participation");
            // Another header with its own capitalisation ("Price_per_m2_vat_inc"), next to
            // snake_case neighbours; keep it as written.
            Map(m => m.PricePerM2VatInc, useExistingMap: true).Name("Price_per_m2_vat_inc");
            Map(m => m.ShippingPriceSupplementVatInc, useExistingMap: true).Name("shipping_price_supplement_vat_inc");
            // Only one feature column, feature_1, is mapped.
            Map(m => m.Feature1, useExistingMap: true).Name("feature_1");
            Map(m => m.Color, useExistingMap: true).Name("Color");
            Map(m => m.SpecialPriceType, useExistingMap: true).Name("special_price_type");
            Map(m => m.SampleSku, useExistingMap: true).Name("Sample_SKU");
            Map(m => m.Style, useExistingMap: true).Name("Style");
            Map(m => m.UnitCount, useExistingMap: true).Name("Unit_count");
            Map(m => m.UnitCountType, useExistingMap: true).Name("Unit_count_type");
            // The four energy-efficiency columns map the class, its min and max, and an image URL,
            // each to its own property.
            Map(m => m.EuEnergyEfficiencyClass, useExistingMap: true).Name("eu_energy_efficiency_class");
            Map(m => m.EuEnergyEfficiencyClassMin, useExistingMap: true).Name("eu_energy_efficiency_class_min");
            Map(m => m.EuEnergyEfficiencyClassMax, useExistingMap: true).Name("eu_energy_efficiency_class_max");
            Map(m => m.EuEnergyEfficiencyImageUrl, useExistingMap: true).Name("eu_energy_efficiency_image_url");
        }
    }
}

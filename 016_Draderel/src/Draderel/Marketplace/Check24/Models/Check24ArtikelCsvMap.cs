/*
 * Tells CsvHelper which column name each Check24Artikel property uses, in the LiquidHeader order
 * from id to versandklasse. delivery_mode, two_men_handling, packaging_disposal,
 * old_appliance_disposal and the custom attributes have no mapping here.
 */
using CsvHelper.Configuration;
using Draderel.Marketplace.Check24.Helper;

namespace Draderel.Marketplace.Check24.Models
{
    public sealed class Check24ArtikelCsvMap : ClassMap<Check24Artikel>
    {
        public Check24ArtikelCsvMap()
        {
            // With no explicit indexes, the order of these Map calls sets the written column
            // order, so id comes first and versandklasse last.
            Map(m => m.Id).Name("id");
            Map(m => m.Manufacturer).Name("manufacturer");
            Map(m => m.Name).Name("name");
            Map(m => m.Description).Name("description");
            Map(m => m.Ean).Name("ean");
            Map(m => m.CategoryPath).Name("category_path");
            Map(m => m.ImageUrl1).Name("image_url_1");
            Map(m => m.ImageUrl2).Name("image_url_2");
            Map(m => m.ImageUrl3).Name("image_url_3");
            Map(m => m.ImageUrl4).Name("image_url_4");
            Map(m => m.ImageUrl5).Name("image_url_5");
            Map(m => m.ImageUrl6).Name("image_url_6");
            Map(m => m.ImageUrl7).Name("image_url_7");
            Map(m => m.ImageUrl8).Name("image_url_8");
            Map(m => m.ImageUrl9).Name("image_url_9");
            Map(m => m.ImageUrl10).Name("image_url_10");
            Map(m => m.Price).Name("price");
            Map(m => m.PricePerUnit).Name("price_perunit");
            Map(m => m.Deeplink).Name("deeplink");
            Map(m => m.DeliveryTime).Name("delivery_time");
            Map(m => m.PriceShipping).Name("price_shipping");
            Map(m => m.Stock).Name("stock");
            Map(m => m.Weight).Name("weight");
            Map(m => m.Mpn).Name("mpn");
            Map(m => m.Versandklasse).Name("versandklasse");
        }
    }
}

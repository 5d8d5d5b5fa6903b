/*
 * Sends product and variant requests to the marketplace API: it creates, updates and disables
 * listings, looks up their shop ids, pushes per-warehouse shipping costs and country lists, and
 * reads warehouses and promotion state. Each request is built with CreateRequest and chained query
 * parameters, then posted or fetched. Results pass through HandleApiResponse with an error
 * callback and a success callback. Those callbacks either write back onto the given article
 * (ShopId) or set a local value that the method returns. Shipping updates combine article
 * settings, fallback free-shipping limits and a warehouse-specific key prefix to split the allowed
 * countries into enabled and disabled sets.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Marketplace.Wish.Exchange;
using Draderel.Common.Settings;
using Draderel.Utils;
using Draderel.Common.Settings.Shops;
using System.Text;
using Draderel.Marketplace;

namespace Draderel.Marketplace.Wish
{
    public partial class WishConnector
    {
        /// <summary>
        /// Disables one variant by its ShopSubSku. On success, onSuccess receives the response's
        /// product id, or the parent's ShopId when the response has none. On the first attempt, any
        /// API error with code 400 renews the token and repeats the call once with retry false, so
        /// at most two requests are sent. Exceptions raised while sending are only logged and do
        /// not reach onError.
        /// </summary>
        private void SendDisableVakoRequest(VakoArtikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError, bool retry = true)
        {
            try
            {
                HandleApiResponse(
                    CreateRequest("variant/disable").WithQueryParameter("sku", artikel.ShopSubSku)
                        .Post<WishProdukterstellung>(debugResult => { }),
                    errors =>
                    {
                        // The recursive call passes retry false, so a second 400 goes on to the
                        // normal error path below instead of looping.
                        if (retry && errors.Count > 0)
                        {
                            if (errors.Any(error => error.Code == 400))
                            {
                                RenewToken(true);
                                SendDisableVakoRequest(artikel, onSuccess, onError, false);
                                return;
                            }
                        }

                        // The general product-update message is logged with the article's WawiId,
                        // followed by each API error message on its own line.
                        ItemError e = ItemError.Artikel.Allgemeines.ProductUpdateError;
                        Log.Warning(e.Message + $" for article with wawiId: {artikel.WawiId}", Shop);
                        try
                        {
                            if (errors != null)
                            {
                                foreach (ItemError err in errors)
                                {
                                    Log.Warning(err.Message, Shop);
                                }
                            }
                        }
                        catch
                        {
                        }

                        // onError gets one newly built ItemError carrying the general message, not
                        // the API's own error list.
                        onError.Invoke(new ItemError(e.Message, true).ToList());
                    },
                    product =>
                    {
                        WishProdukterstellungDaten produkt = product.Data;
                        // When the response has no product id, the fallback is the parent's
                        // ShopId, and either of them may be null.
                        var newMapping = produkt.Product?.Id;
                        if (string.IsNullOrEmpty(newMapping))
                            newMapping = artikel.Parent?.ShopId;
                        onSuccess(newMapping);
                    });
            }
            catch (Exception e)
            {
                Log.Warning(e, Shop);
            }
        }

        /// <summary>
        /// Creates a product whose parent_sku and sku are both the article number. Inventory starts
        /// at 0. Price is sent both as price and localized_price in USD, and shipping both as
        /// shipping and localized_shipping.
        /// </summary>
        private ApiRequest.ApiResponse<WishProdukterstellung> SendCreateRequest(Artikel artikel)
        {
            string name = GetArtikelNameByLanguage(artikel);
            string description = GetArtikelDescriptionByLanguage(artikel);
            string herkunftsland = GetIso2Origin(artikel.Herkunftsland, Shop);
            // The main image is the first image flagged DefaultImage, else the first image, else a
            // dummy image. For example, with three images and none flagged, the first one is used.
            var request = CreateRequest("product/add")
                .WithQueryParameter("name", name)
                .WithQueryParameter("description", HtmlUtils.StripHtml(description))
                .WithQueryParameter("pieces", 1)
                .WithQueryParameter("tags", GetArtikelTags(artikel))
                .WithQueryParameter("parent_sku", artikel.ArtikelNummer)
                .WithQueryParameter("sku", artikel.ArtikelNummer)
                .WithQueryParameter("inventory", 0) // Bestand wird später erst gesetzt
                .WithQueryParameter("price", GetPriceInDollars(artikel))
                .WithQueryParameter("shipping", GetVersandkosten(artikel))
                .WithQueryParameter("shipping_time", CalculateShippingTime(artikel.Lieferzeit))
                .WithQueryParameter("main_image",
                    (artikel.ArtikelBilder.FirstOrDefault(a => a.DefaultImage) ?? (artikel.ArtikelBilder.Count > 0
                        ? artikel.ArtikelBilder[0]
                        : null) ?? ArtikelBild.CreateDummyImage()).Url)
                .WithQueryParameter("brand", artikel.Hersteller?.Name)
                .WithQueryParameter("extra_images", GetBilderUrls(artikel.ArtikelBilder))
                .WithQueryParameter("weight", artikel.ArtikelGewicht * 1000) // kg wird in g umgewandelt
                .WithQueryParameter("origin_country", herkunftsland)
                .WithQueryParameter("localized_price", GetPriceInDollars(artikel))
                .WithQueryParameter("localized_shipping", GetVersandkosten(artikel))
                .WithQueryParameter("localized_currency_code", "USD");

            // msrp is only sent for a positive PreisUvp, so a list price of zero or below leaves
            // the parameter out entirely.
            if (artikel.PreisUvp > 0)
                request.WithQueryParameter("msrp", ConvertEuroPriceToDollarString(artikel.PreisUvp));

            return request.Post<WishProdukterstellung>(debugResult => { });
        }

        /// <summary>
        /// Adds a variant with inventory 0 and USD prices. Unlike product creation, it sends no
        /// shipping cost, brand or extra images.
        /// </summary>
        private ApiRequest.ApiResponse<WishVakoProdukterstellung> SendCreateVakoRequest(VakoArtikel vako, Artikel parent)
        {
            var request = CreateRequest("variant/add")
                .WithQueryParameter("sku", vako.ArtikelNummer)
                .WithQueryParameter("pieces", 1)
                .WithQueryParameter("color", GetColor(vako))
                .WithQueryParameter("size", GetSize(vako))
                .WithQueryParameter("inventory", 0)
                .WithQueryParameter("price", GetPriceInDollars(vako))
                .WithQueryParameter("shipping_time", CalculateShippingTime(vako.Lieferzeit))
                .WithQueryParameter("main_image",
                    (vako.ArtikelBilder.FirstOrDefault(a => a.DefaultImage) ?? (vako.ArtikelBilder.Count > 0
                        ? vako.ArtikelBilder[0]
                        : null) ?? ArtikelBild.CreateDummyImage()).Url)
                .WithQueryParameter("weight", vako.ArtikelGewicht * 1000) // kg wird in g umgewandelt
                .WithQueryParameter("localized_price", GetPriceInDollars(vako))
                .WithQueryParameter("localized_currency_code", "USD");

            // Here the parent's article number takes precedence over the variant's own ShopSku.
            // SendVakoUpdateRequest checks them in the opposite order. If neither is set, no
            // parent_sku is sent.
            if (parent != null && !string.IsNullOrEmpty(parent.ArtikelNummer))
            {
                request.WithQueryParameter("parent_sku", parent.ArtikelNummer);
            }
            else if (!string.IsNullOrEmpty(vako.ShopSku))
            {
                request.WithQueryParameter("parent_sku", vako.ShopSku);
            }

            if (vako.PreisUvp > 0)
            {
                request.WithQueryParameter("msrp", ConvertEuroPriceToDollarString(vako.PreisUvp));
            }

            return request.Post<WishVakoProdukterstellung>(debugResult => { });
        }
        /// <summary>
        /// Stock offered to one warehouse. An inactive warehouse, or article stock below
        /// MinWawiBestand, yields 0; stock equal to the minimum passes.
        /// </summary>
        private int GetNewStock(Artikel artikel, WishWarehouse warehouse)
        {
            if (!warehouse.IsActive)
                return 0;

            if (warehouse.MinWawiBestand > artikel.Lagerbestand)
                return 0;

            // Example: Lagerbestand 37 at Percent 50 gives 18.5, which truncates to 18.
            return CalculateStock(artikel.Lagerbestand, warehouse.Percent);
        }
        /// <summary>
        /// Truncates toward zero, so 7 at 33 percent gives 2.31 and then 2, and -5 at 50 percent
        /// gives -2. A result outside the int range makes the cast throw an OverflowException.
        /// </summary>
        private int CalculateStock(decimal stock, decimal percentage)
        {
            return (int)decimal.Truncate((stock / 100m) * percentage);
        }

        /// <summary>
        /// Updates only the descriptive fields and images. Price, stock, weight and shipping are
        /// not touched here. The product is addressed by ShopSku, falling back to the article
        /// number when ShopSku is empty.
        /// </summary>
        private ApiRequest.ApiResponse<WishProdukterstellung> SendUpdateRequest(Artikel artikel)
        {
            string name = GetArtikelNameByLanguage(artikel);
            string description = GetArtikelDescriptionByLanguage(artikel);
            var request = CreateRequest("product/update")
                .WithQueryParameter("parent_sku",
                    string.IsNullOrEmpty(artikel.ShopSku) ? artikel.ArtikelNummer : artikel.ShopSku)
                .WithQueryParameter("name", name)
                .WithQueryParameter("description", HtmlUtils.StripHtml(description))
                .WithQueryParameter("tags", GetArtikelTags(artikel))
                .WithQueryParameter("brand", artikel.Hersteller?.Name)
                .WithQueryParameter("main_image",
                    (artikel.ArtikelBilder.FirstOrDefault(a => a.DefaultImage) ?? (artikel.ArtikelBilder.Count > 0
                                                                 ? artikel.ArtikelBilder[0]
                                                                 : null) ?? ArtikelBild.CreateDummyImage()).Url)
                .WithQueryParameter("extra_images", GetBilderUrls(artikel.ArtikelBilder));
            return request.Post<WishProdukterstellung>(debugResult => { });
        }

        /// <summary>
        /// Looks up a product by the same parent_sku choice as SendUpdateRequest. When the response
        /// and its nested Data and Product are all present, it stores the product id in
        /// artikel.ShopId. API errors are ignored, and a missing level is logged; in both cases
        /// ShopId stays unchanged.
        /// </summary>
        private void GetProductId(Artikel artikel)
        {
            HandleApiResponse(
                    CreateRequest("product")
                        .WithQueryParameter("parent_sku",
                            string.IsNullOrEmpty(artikel.ShopSku) ? artikel.ArtikelNummer : artikel.ShopSku)
                        .Get<WishProdukterstellung>(),
                    errors => { },
                    product =>
                    {
                        if (product == null)
                        {
                            Log.Warning($"Wish: product == null on GetProductId for artikel: {artikel}", Shop);
                            return;
                        }

                        if (product.Data == null)
                        {
                            Log.Warning($"Wish: product.Data == null on GetProductId for artikel: {artikel}", Shop);
                            return;
                        }

                        if (product.Data.Product == null)
                        {
                            Log.Warning($"Wish: product.Data.Product == null on GetProductId for artikel: {artikel}",
                                Shop);
                            return;
                        }


                        artikel.ShopId = product.Data.Product.Id;
                    }
            );
        }
        /// <summary>
        /// Variant lookup uses the article number only, not ShopSubSku, and on success stores the
        /// variant id in vako.ShopId.
        /// </summary>
        private void GetProductId(VakoArtikel vako)
        {
            HandleApiResponse(
                    CreateRequest("variant")
                        .WithQueryParameter("sku",
                            vako.ArtikelNummer)
                        .Get<WishVakoProdukterstellung>(),
                    errors => { },
                    product =>
                    {
                        if (product == null)
                        {
                            Log.Warning($"Wish: product == null on GetProductId for vako: {vako}", Shop);
                            return;
                        }

                        if (product.Data == null)
                        {
                            Log.Warning($"Wish: product.Data == null on GetProductId for vako: {vako}", Shop);
                            return;
                        }

                        if (product.Data.Variant == null)
                        {
                            Log.Warning($"Wish: product.Data.Variant == null on GetProductId for vako: {vako}", Shop);
                            return;
                        }


                        vako.ShopId = product.Data.Variant.Id;
                    }
            );
        }

        /// <summary>
        /// The variant is addressed by ShopSubSku, else the article number, else null. Inventory
        /// and msrp are not sent on update.
        /// </summary>
        private ApiRequest.ApiResponse<WishVakoProdukterstellung> SendVakoUpdateRequest(VakoArtikel vako)
        {
            var request = CreateRequest("variant/update")
                .WithQueryParameter("sku",
                    vako.ShopSubSku.HasContent() ? vako.ShopSubSku : (vako.ArtikelNummer.HasContent() ? vako.ArtikelNummer : null))
                .WithQueryParameter("pieces", 1)
                .WithQueryParameter("color", GetColor(vako))
                .WithQueryParameter("size", GetSize(vako))
                .WithQueryParameter("shipping_time", CalculateShippingTime(vako.Lieferzeit))
                .WithQueryParameter("main_image",
                    (vako.ArtikelBilder.FirstOrDefault(a => a.DefaultImage) ?? (vako.ArtikelBilder.Count > 0
                        ? vako.ArtikelBilder[0]
                        : null) ?? ArtikelBild.CreateDummyImage()).Url)
                .WithQueryParameter("weight", vako.ArtikelGewicht * 1000) // kg wird in g umgewandelt
                .WithQueryParameter("price", GetPriceInDollars(vako))
                .WithQueryParameter("localized_price", GetPriceInDollars(vako))
                .WithQueryParameter("localized_currency_code", "USD");

            // The variant's ShopSku wins over the parent's article number, which is the reverse of
            // SendCreateVakoRequest.
            if (!string.IsNullOrEmpty(vako.ShopSku))
            {
                request.WithQueryParameter("parent_sku", vako.ShopSku);
            }
            else if (vako.Parent != null && !string.IsNullOrEmpty(vako.Parent.ArtikelNummer))
            {
                request.WithQueryParameter("parent_sku", vako.Parent.ArtikelNummer);
            }

            return request.Post<WishVakoProdukterstellung>(debugResult => { });
        }

        /// <summary>
        /// Sets shipping per country for one warehouse of an already created product, addressed by
        /// artikel.ShopId. Shipping-cost keys are the warehouse prefix plus a country's Iso2 code.
        /// Countries without a key for this prefix are disabled, and an inactive warehouse disables
        /// every allowed country.
        /// </summary>
        private ApiRequest.ApiResponse<WishProdukterstellung> SendUpdateShippingCostsRequest(
            Artikel artikel, WishWarehouse warehouse)
        {
            // The comparison is case-sensitive, so only exactly "STANDARD" maps to "STA_". A
            // warehouse named EU gets the prefix "EU_".
            string warehousePrefix = warehouse.WarehouseName.Equals("STANDARD")
                ? "STA_"
                : warehouse.WarehouseName + "_";
            Common.Settings.ArtikelSettings settings = SettingsConnector.LoadSettings(Unicorn, Shop, artikel);
            Dictionary<string, double> versandkostenFreiGrenzen = GetVersandkostenFreiGrenzen(settings, artikel);
            Dictionary<string, decimal> shippingCosts = GetShippingCosts(artikel, settings, versandkostenFreiGrenzen);

            string disabledCountries = GetDisabledCountries(shippingCosts, warehouse, warehousePrefix);
            string enabledCountries = GetEnabledCountries(shippingCosts, warehouse, warehousePrefix);
            
            var request = CreateRequest("product/update-multi-shipping")
                .WithQueryParameter("id", artikel.ShopId)
                .WithQueryParameter("disabled_countries", disabledCountries)
                .WithQueryParameter("warehouse_name", warehouse.WarehouseName);

            // Express warehouses also receive the same two country lists as express remove and add
            // lists.
            if (warehouse.IsExpress)
            {
                request.WithQueryParameter("wish_express_remove_countries", disabledCountries);
                request.WithQueryParameter("wish_express_add_countries", enabledCountries);
            }

            // Nur wenn das Warehouse aktiv ist, werden Versandkosten gesetzt
            if (warehouse.IsActive)
            {
                // Only entries with this warehouse's prefix are sent. The parameter name is the
                // key without the prefix, so key STA_US becomes parameter US.
                foreach (KeyValuePair<string, decimal> entry in shippingCosts.Where(s => s.Key.StartsWith(warehousePrefix)))
                {
                    try
                    {
                        decimal value = entry.Value;
                        // The free-shipping limits must use the same prefixed keys as the shipping
                        // costs to match. A limit of 50 with FinalPreis 59.90 sends 0. Limits
                        // below 0.01 never make shipping free.
                        if (versandkostenFreiGrenzen.ContainsKey(entry.Key))
                        {
                            value = ((artikel.FinalPreis >= (decimal)versandkostenFreiGrenzen[entry.Key]) &&
                                     ((decimal)versandkostenFreiGrenzen[entry.Key] >= 0.01m))
                                ? 0
                                : entry.Value;
                        }

                        request.WithQueryParameter(entry.Key.Substring(warehousePrefix.Length),
                            value.ToString(CultureInfo.InvariantCulture).Replace(',', '.'));
                    }
                    catch (Exception e)
                    {
                        // A failing entry is logged and skipped, so the remaining countries are
                        // still added to the request.
                        Log.Warning(e, Shop);
                    }
                }
            }
            request.WithLogger(log => Log.Update(log));
            return request.Post<WishProdukterstellung>(debugResult => { });
        }

        private Dictionary<string, double> GetVersandkostenFreiGrenzen(Common.Settings.ArtikelSettings artikelSettings,
            Artikel artikel)
        {
            Dictionary<string, double> versandkostenFreiGrenzen = artikelSettings.ShippingCostFreeLimit;

            if (versandkostenFreiGrenzen == null || versandkostenFreiGrenzen.Count == 0)
            {
                // The group comes from the first source that yields a value: function attribute
                // versandgruppe, then versandkostengruppe, then the shop's two VersandKlasse
                // mappings, then the marketplace's two mappings, with "6" as the last default.
                string versandkostengruppe = artikel.FunktionsAttribute.Get("versandgruppe",
                    artikel.FunktionsAttribute.Get("versandkostengruppe",
                        ShopSettings.VersandKlassenVersandkostenMapping.Get(artikel.VersandKlasse,
                            ShopSettings.VersandKlassenMapping.Get(artikel.VersandKlasse,
                                MarketplaceSettings.VersandKlassenVersandkostenMapping.Get(artikel.VersandKlasse,
                                    MarketplaceSettings.VersandKlassenMapping.Get(artikel.VersandKlasse, "6"))))));

                int intVersandkostengruppe;
                int fallbackVersandkostengruppe = -1;
                // A numeric group is negated to form the WawiId, so group 6 loads the settings of
                // WawiId -6. A non-numeric group falls back to -1.
                if (int.TryParse(versandkostengruppe, out intVersandkostengruppe))
                {
                    fallbackVersandkostengruppe = -intVersandkostengruppe;
                }

                versandkostenFreiGrenzen = SettingsConnector
                    .LoadSettings(Unicorn, Shop,
                        new Artikel
                        {
                            WawiId = fallbackVersandkostengruppe
                        })
                    .ShippingCostFreeLimit;
            }

            // The loaded limits are returned without any further check for null or empty.
            return versandkostenFreiGrenzen;
        }

        /// <summary>
        /// Joins the Iso2 codes of the allowed countries that have a prefixed shipping-cost key, in
        /// _allowedCountries order. For example, with keys STA_DE and STA_US and prefix STA_, the
        /// result is DE,US.
        /// </summary>
        private string GetEnabledCountries(Dictionary<string, decimal> shippingCosts, WishWarehouse warehouse,
            string warehousePrefix)
        {
            List<Land> enabledCountries = warehouse.IsActive
                ? _allowedCountries.Where(c => shippingCosts.ContainsKey($"{warehousePrefix}{c.Iso2}")).ToList()
                : new List<Land>();

            // When there is no match, or the warehouse is inactive, the result stays null rather
            // than an empty string.
            string enabled = null;
            if (enabledCountries.Count > 0)
            {
                StringBuilder strBuilder = new StringBuilder();
                foreach (Land country in enabledCountries)
                {
                    strBuilder.Append($"{country.Iso2},");
                }

                enabled = strBuilder.ToString().TrimEnd(',');
            }

            return enabled;
        }

        /// <summary>
        /// Complement of GetEnabledCountries. For an active warehouse the two lists together split
        /// _allowedCountries. For an inactive one every allowed country is disabled.
        /// </summary>
        private string GetDisabledCountries(Dictionary<string, decimal> shippingCosts, WishWarehouse warehouse,
            string warehousePrefix)
        {
            List<Land> disabledCountries = warehouse.IsActive
                ? _allowedCountries.Where(c => !shippingCosts.ContainsKey($"{warehousePrefix}{c.Iso2}")).ToList()
                : _allowedCountries.ToList();

            string disabled = null;
            if (disabledCountries.Count > 0)
            {
                StringBuilder strBuilder = new StringBuilder();
                foreach (Land country in disabledCountries)
                {
                    strBuilder.Append($"{country.Iso2},");
                }

                // TrimEnd removes only the trailing separator left by the loop. The result is null
                // when the list is empty.
                disabled = strBuilder.ToString().TrimEnd(',');
            }

            return disabled;
        }

        /// <summary>
        /// Fetches all warehouses and converts them with WishWarehouseHelper. The return value is
        /// whatever the success callback assigned, or the empty list it starts as; errors are only
        /// logged.
        /// </summary>
        public List<WishWarehouse> GetAllWarehouses()
        {
            List<WishWarehouse> wareouseList = new List<WishWarehouse>();

            HandleApiResponse(
                    CreateRequest("warehouse/get-all")
                        .Post<WishWarehouses>(debugResult => { }),
                    errors =>
                    {
                        try
                        {
                            if (errors != null)
                            {
                                foreach (ItemError err in errors)
                                {
                                    Log.Warning(err.Message, Shop);
                                }
                            }
                        }
                        catch
                        {
                        }
                    },
                    success => wareouseList = WishWarehouseHelper.ConvertWarehouses(success)
            );

            return wareouseList;
        }

        /// <summary>
        /// Reports whether a product is promoted, optionally for a named warehouse. warehouse_name
        /// is only added when a name is given.
        /// </summary>
        private bool IsPromoted(string shopArtId, string warehouseName = null)
        {
            // The result starts as true, so an error response is reported as promoted.
            var result = true;
            var request = CreateRequest("product")
                .WithQueryParameter("id", shopArtId);

            if (!string.IsNullOrEmpty(warehouseName))
            {
                request.WithQueryParameter("warehouse_name", warehouseName);
            }

            HandleApiResponse(
                request.Post<WishProdukterstellung>(debugResult => { }),
                errors =>
                {
                    try
                    {
                        if (errors != null)
                        {
                            foreach (ItemError err in errors)
                            {
                                Log.Warning(err.Message, Shop);
                            }
                        }
                    }
                    catch
                    {
                    }
                },
                success => result = success.Data.Product.IsPromoted
            );

            return result;
        }
    }
}

/*
 * Pushes updates for a product or variant to the Wish marketplace: the product data first, then
 * stock and price for each warehouse, then shipping costs for each warehouse, and reports the
 * outcome to the caller's ResultTask. A 400 that names an already-added SKU (or, for articles, an
 * invalid id) leads to enabling the product and sending the update again. A 400 seen by a response
 * handler leads to renewing the token and one recursive retry with retry set to false. Stock and
 * price requests also record the stock each warehouse accepted as a Unicorn option.
 * GetLagerbestand sets the stock sent for an article per warehouse, using delivery time and
 * promotion rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Marketplace.Wish.Exchange;
using Draderel.Common.Logging;
using Draderel.Utils;
using static Draderel.Utils.ApiRequest;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Settings.Shops;

namespace Draderel.Marketplace.Wish
{
    public partial class WishConnector : BatchMarketplaceConnector
    {
        /// <summary>
        /// Updates an article in four steps: product data, stock and price, shipping per warehouse,
        /// and a final handler that calls OnSuccess or OnError on the result task. With retry true,
        /// a 400 error may start one nested call, which then completes the task itself.
        /// </summary>
        private void UpdateProduct(ResultTask<Artikel> resultTask, bool retry = true)
        {
            if (resultTask.Item == null)
            {
                resultTask.OnError(new ItemError(ItemError.Sonstiges.CouldNotGenerateRequest.Message, true).ToList());

                return;
            }
            // Send update request for product
            ApiResponse<WishProdukterstellung> response = SendUpdateRequest(resultTask.Item);
            // A 400 whose body says the SKU was already added or is an invalid id leads to
            // enabling the product and sending the update again.
            if(response.StatusCode == 400)
            {
                Log.Warning(response.Body.GetOrDefault("Some"), Shop);
                if (response.Body.GetOrDefault("Some").ToLower().Contains("you have already added sku")
                    || response.Body.GetOrDefault("Some").ToLower().Contains("is an invalid id"))
                {
                    // EnableProduct may return null, and then the original 400 response is kept,
                    // so the steps below still see that error.
                    response = EnableProduct(resultTask.Item) ?? response;
                    // The update is sent again only after the enable call returns 200, and its
                    // response replaces the enable response. A failed enable leaves the enable
                    // response in place.
                    if(response.StatusCode == 200)
                        response = SendUpdateRequest(resultTask.Item);
                    else if (response.StatusCode == 400)
                        Log.Warning(response.Body.GetOrDefault("Some"), Shop);
                }
            }
            
            if(response.StatusCode == 200)
            {
                Log.Verbose($"Wish: {resultTask.Item} successfully updated.");
                // The response is replaced by the stock and price result when there is one. Later
                // checks and the final handler judge that result, not the product update.
                response = SendUpdateInventoryAndPriceRequest(resultTask.Item) ?? response;
            }
            // The return inside the lambda leaves only the lambda, so this flag lets the method
            // itself stop once a nested retry has taken over.
            bool retried = false;
            // This first pass over the response only logs errors or starts a retry. Its success
            // branch does nothing, and the task is completed by the final handler below.
            HandleApiResponse(response, errors =>
            {
                // if there was an error and retrying is activated, retry after renewing oauth token
                if (retry && errors.Count > 0 && errors.Any((error => error.Code == 400)))
                {
                    // A retry started here ends this call before the remaining steps run.
                    retried = true;
                    RenewToken(true);
                    // Passing false allows at most one nested attempt per call, even if the
                    // renewed token gets another 400.
                    UpdateProduct(resultTask, false);
                    return;
                }
                // When no retry is started, the errors are logged here and again in the final
                // handler, which then reports the failure.
                Log.Warning(ItemError.Artikel.Allgemeines.ProductUpdateError.Message + string.Format(" for article with wawiId: {0}", resultTask.Item.WawiId), Shop);
                try
                {
                    if (errors != null)
                    {
                        foreach (var error in errors)
                        {
                            Log.Warning(error.Message, Shop);
                        }
                    }
                }
                catch
                {
                }
            }, (product) =>
            {
                // Do nothing
            });
            
            if (retried)
                return;
            // if the update was successful, send the shipping information for each warehouse
            if(response.StatusCode == 200)
            {
                // Runs over every configured warehouse, including inactive ones. Shipping errors
                // are only logged and never change response, so they do not decide whether the
                // task succeeds.
                foreach(WishWarehouse warehouse in _wishShopSettings.Warehouses)
                {
                    HandleApiResponse(SendUpdateShippingCostsRequest(resultTask.Item, warehouse), errors =>
                    {
                        foreach (var error in errors)
                        {
                            Log.Warning("Wish: " + error.Message, Shop);
                        }
                    }, success =>
                    {
                        // Do nothing
                    });
                }
            }
            // Decides the outcome from the same response the first handler saw, which is the stock
            // and price response if one was returned.
            HandleApiResponse(response, errors =>
            {
                // if there was an error and retrying is activated, retry after renewing oauth token
                if (retry && errors.Count > 0 && errors.Any((error => error.Code == 400)))
                {
                    RenewToken(true);
                    UpdateProduct(resultTask, false);
                    return;
                }
                Log.Warning(ItemError.Artikel.Allgemeines.ProductUpdateError.Message + string.Format(" for article with wawiId: {0}", resultTask.Item.WawiId), Shop);
                try
                {
                    if (errors != null)
                    {
                        foreach (var error in errors)
                        {
                            Log.Warning(error.Message, Shop);
                        }
                    }
                }
                catch
                {
                }
                // Reports one generic update error to the task, not the individual API errors,
                // which were only logged.
                resultTask.OnError(new ItemError(ItemError.Artikel.Allgemeines.ProductUpdateError.Message, true).ToList());
            }, (product) =>
            {
                Log.Verbose($"Wish: {resultTask.Item} successfully updated shipping information.");
                // Set shop id for the article in unicorn
                resultTask.OnSuccess(resultTask.Item.ShopId);
            });
        }

        /// <summary>
        /// Sends only stock and price, without product data or shipping costs. A 400 leads to one
        /// retry after renewing the token, and any other error ends in OnError.
        /// </summary>
        private void UpdateProductQuick(ResultTask<Artikel> resultTask, bool retry = true)
        {
            var response = SendUpdateInventoryAndPriceRequest(resultTask.Item);
            HandleApiResponse(response, errors =>
            {
                // if there was an error and retrying is activated, retry after renewing oauth token
                if (retry == true && errors.Count > 0 && errors.Any((error => error.Code == 400)))
                {
                    RenewToken(true);
                    // The nested call with retry false completes the task. Return keeps this
                    // failed call from reporting an error as well.
                    UpdateProductQuick(resultTask, false);
                    return;
                }
                Log.Warning(ItemError.Artikel.Allgemeines.ProductUpdateError.Message + string.Format(" for article with wawiId: {0}", resultTask.Item.WawiId), Shop);
                try
                {
                    if (errors != null)
                    {
                        foreach (var error in errors)
                        {
                            Log.Warning(error.Message, Shop);
                        }
                    }
                }
                catch
                {
                }
                // Here the error goes to the task as the predefined ProductUpdateError list, not
                // as a newly built ItemError.
                resultTask.OnError(ItemError.Artikel.Allgemeines.ProductUpdateError.ToList());
            }, (product) =>
            {
                // Success passes the article's current ShopId to the task.
                resultTask.OnSuccess(resultTask.Item.ShopId);
            });
        }

        /// <summary>
        /// Variant counterpart of the article update. It enables the product only for the
        /// already-added-SKU message, logs nothing when enabling fails, and sends stock and price
        /// only after the first handler has let the call go on.
        /// </summary>
        private void UpdateProduct(ResultTask<VakoArtikel> resultTask, bool retry = true)
        {
            if (resultTask.Item == null)
            {
                resultTask.OnError(new ItemError(ItemError.Sonstiges.CouldNotGenerateRequest.Message, true).ToList());

                return;
            }
            // Send update request for product
            ApiResponse<WishProdukterstellung> response = SendUpdateRequest(resultTask.Item);
            if (response.StatusCode == 400)
            {
                Log.Warning(response.Body.GetOrDefault("Some"), Shop);
                if (response.Body.GetOrDefault("Some").ToLower().Contains("you have already added sku"))
                {
                    response = EnableProduct(resultTask.Item) ?? response;
                    if (response.StatusCode == 200)
                        response = SendUpdateRequest(resultTask.Item);
                }
            }
            // Copy used by the first handler's log below. Unlike response, it is never reassigned,
            // so that log always shows the body of the product update response.
            ApiResponse<WishProdukterstellung> response1 = response;
            bool retried = false;
            HandleApiResponse(response, errors =>
            {
                // if there was an error and retrying is activated, retry after renewing oauth token
                if (retry && errors.Count > 0 && errors.Any((error => error.Code == 400)))
                {
                    retried = true;
                    RenewToken(true);
                    UpdateProduct(resultTask, false);
                    return;
                }
                // Logs the raw body of the product update response before the generic error and
                // the single error messages.
                Log.Warning(response1.Body.GetOrDefault("Some"), Shop);
                Log.Warning(ItemError.Artikel.Allgemeines.ProductUpdateError.Message + string.Format(" for article with wawiId: {0}", resultTask.Item.WawiId), Shop);
                try
                {
                    if (errors != null)
                    {
                        foreach (var error in errors)
                        {
                            Log.Warning(error.Message, Shop);
                        }
                    }
                }
                catch
                {
                }
            }, (product) =>
            {
                // Do nothing
            });

            if (retried)
                return;

            // Stock and price is sent only after a 200. Its response, when there is one, then
            // replaces the product-update response for the shipping step and the final handler.
            if (response.StatusCode == 200)
            {
                Log.Verbose($"WIsh: {resultTask.Item} successfully updated.");
                // If every stock and price request throws, or no warehouse is active, the method
                // returns null and the product update response stays in place.
                response = SendUpdateInventoryAndPriceRequest(resultTask.Item) ?? response;
            }

            // if the update was successful, send the shipping information for each warehouse
            if (response.StatusCode == 200)
            {
                // Uses all configured warehouses, while the stock step above uses only active
                // ones.
                foreach (WishWarehouse warehouse in _wishShopSettings.Warehouses)
                {
                    HandleApiResponse(SendUpdateShippingCostsRequest(resultTask.Item, warehouse), errors =>
                    {
                        foreach (var error in errors)
                        {
                            Log.Warning("Wish: " + error.Message, Shop);
                        }
                    }, success =>
                    {
                        // Do nothing
                    });
                }
            }
            HandleApiResponse(response, errors =>
            {
                // if there was an error and retrying is activated, retry after renewing oauth token
                if (retry && errors.Count > 0 && errors.Any((error => error.Code == 400)))
                {
                    RenewToken(true);
                    UpdateProduct(resultTask, false);
                    return;
                }
                // The body logged here comes from whichever response is current, often the stock
                // and price response instead of the product update.
                Log.Warning(response.Body.GetOrDefault("Some"), Shop);

                Log.Warning(ItemError.Artikel.Allgemeines.ProductUpdateError.Message + string.Format(" for article with wawiId: {0}", resultTask.Item.WawiId), Shop);
                try
                {
                    if (errors != null)
                    {
                        foreach (var error in errors)
                        {
                            Log.Warning(error.Message, Shop);
                        }
                    }
                }
                catch
                {
                }
                resultTask.OnError(new ItemError(ItemError.Artikel.Allgemeines.ProductUpdateError.Message, true).ToList());
            }, (product) =>
            {
                Log.Verbose($"WIsh: {resultTask.Item} successfully updated shipping information.");
                // Set shop id for the article in unicorn
                resultTask.OnSuccess(resultTask.Item.ShopId);
            });
        }

        /// <summary>
        /// Posts variant/update once for each configured warehouse and returns the response of the
        /// last request sent. It returns null when there are no warehouses or every attempt throws
        /// before a response is set.
        /// </summary>
        private ApiResponse<WishProdukterstellung> SendUpdateInventoryAndPriceRequest(Artikel artikel)
        {
            ApiResponse<WishProdukterstellung> result = null;
            // Maps each warehouse name to the stock it accepted. Only requests that returned 200
            // are added.
            var lagerbestandBuilder = new Dictionary<string, int>();
            foreach (WishWarehouse warehouse in _wishShopSettings.Warehouses)
            {
                try
                {
                    // Stock can be 0 or be raised for promoted items. See GetLagerbestand.
                    int lagerbestand = GetLagerbestand(artikel, warehouse);
                    
                    // The SKU falls back to ArtikelNummer when ShopSku is null or empty. The same
                    // dollar price is sent as price and as localized_price, with currency code
                    // USD.
                    var request = CreateRequest("variant/update")
                       .WithQueryParameter("sku", string.IsNullOrEmpty(artikel.ShopSku) ? artikel.ArtikelNummer : artikel.ShopSku)
                       .WithQueryParameter("inventory", lagerbestand)
                       .WithQueryParameter("price", GetPriceInDollars(artikel))
                       .WithQueryParameter("warehouse_name", warehouse.WarehouseName)
                       .WithQueryParameter("localized_price", GetPriceInDollars(artikel))
                       .WithQueryParameter("localized_currency_code", "USD");

                    // add msrp if the value is set in the item
                    if (artikel.PreisUvp > 0)
                    {
                        // Sends msrp only for a recommended retail price above zero, so a zero or
                        // negative value leaves msrp out.
                        request.WithQueryParameter("msrp", ConvertEuroPriceToDollarString(artikel.PreisUvp));
                    }

                    // send request
                    result = request.Post<WishProdukterstellung>(debugResult => { });

                    // A non-200 status only logs a warning and does not stop the loop, and result
                    // still holds this failed response.
                    if (result.StatusCode == 200)
                    {
                        Log.Verbose(string.Format("Wish: Updated Stock and Price for Artikel: {0}", artikel));

                        // Dictionary.Add throws on a repeated warehouse name. The catch below logs
                        // that and the loop goes on.
                        lagerbestandBuilder.Add(warehouse.WarehouseName, lagerbestand);
                    }
                    else
                    {
                        Log.Warning(string.Format("Wish: Error while updating Stock and Price for Artikel: {0}: {1}", artikel, result.StatusMessage), Shop);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, from building the stock value or from the request, is logged
                    // and the loop moves on to the next warehouse.
                    Log.Warning(ex, Shop);
                }
            }
            // The option is written even when the dictionary is empty, so warehouses that failed
            // are not in it.
            UArtikel.SetOption(Unicorn, Shop, artikel, UArtikel.OptionNumber.LagerbestandJson, lagerbestandBuilder);
            // Only the last response is returned. For example, with two warehouses where the first
            // fails and the second returns 200, the caller sees 200.
            return result;
        }

        /// <summary>
        /// Variant version of the stock and price update. It uses only active warehouses, the
        /// variant's ShopSubSku, and no localized price or currency.
        /// </summary>
        private ApiResponse<WishProdukterstellung> SendUpdateInventoryAndPriceRequest(VakoArtikel vako)
        {
            ApiResponse<WishProdukterstellung> result = null;
            var lagerbestandBuilder = new Dictionary<string, int>();

            // Execute for each active warehouse
            foreach (var warehouse in _wishShopSettings.Warehouses.FindAll(w => w.IsActive))
            {
                try
                {
                    // Calls the GetLagerbestand overload for variants, whose rules may differ from
                    // the article overload below.
                    int lagerbestand = GetLagerbestand(vako, warehouse);

                    ApiRequest request = CreateRequest("variant/update")
                        .WithQueryParameter("sku", string.IsNullOrEmpty(vako.ShopSubSku) ? vako.ArtikelNummer : vako.ShopSubSku)
                        .WithQueryParameter("inventory", lagerbestand)
                        .WithQueryParameter("price", GetPriceInDollars(vako))
                        .WithQueryParameter("warehouse_name", warehouse.WarehouseName);

                    // add msrp if the value is set in the item
                    if (vako.PreisUvp > 0)
                        request.WithQueryParameter("msrp", ConvertEuroPriceToDollarString(vako.PreisUvp));

                    result = request.Post<WishProdukterstellung>(debugResult => { });

                    if (result.StatusCode == 200)
                    {
                        Log.Info(string.Format("Wish: Updated Stock and Price for Vako: {0}", vako));
                        lagerbestandBuilder.Add(warehouse.WarehouseName, lagerbestand);
                    }
                    else
                    {
                        // Falls back to "unknown error" when the status message text is empty, so
                        // the warning always has a reason.
                        string statusMessage = string.IsNullOrEmpty(result.StatusMessage.ToString()) ? "unknown error" : result.StatusMessage.ToString();
                        Log.Warning(string.Format("Wish: Error while updating Stock and Price for Vako: {0}: {1}", vako, statusMessage), Shop);
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, Shop);                    
                }
            }

            // Stores the per-warehouse stock on the variant with the same option number used for
            // articles.
            UVariant.SetOption(Unicorn, Shop, vako, UArtikel.OptionNumber.LagerbestandJson, lagerbestandBuilder, null);

            return result;
        }

        /// <summary>
        /// Starts from GetNewStock. A non-standard warehouse gets 0 when delivery time is over 5.
        /// For a promoted item the stock cannot go below the current value. For example, new stock
        /// 3 with current stock 8 gives 8.
        /// </summary>
        private int GetLagerbestand(Artikel artikel, WishWarehouse warehouse)
        {
            int bestand = GetNewStock(artikel, warehouse);

            // check if the Lieferzeit is too high for shipping from a non-standard warehouse
            if (warehouse.WarehouseName != "STANDARD" && artikel.Lieferzeit > 5)
            {
                // Delivery time 6 at a warehouse other than STANDARD gives 0 here, but the
                // promotion check below can still raise it again.
                bestand = 0;
            }

            // check if the artikel is a promoted item - promoted can not be *lowered* in stock
            if (IsPromoted(artikel.ShopId, warehouse.WarehouseName))
            {
                int min = GetCurrentStock(artikel, warehouse.WarehouseName);
                // Equal values also log the warning, so new stock 8 with current stock 8 still
                // warns and returns 8.
                if (bestand <= min)
                {
                    Log.Warning("Wish: Der Lagerbestand für Promoted-Artikel kann nicht nach unten verändert werden.", Shop);
                    bestand = min;
                }
            }

            return bestand;
        }
    }
}

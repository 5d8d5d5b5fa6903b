/*
 * Creates or updates one Wish variant of a parent product and completes the given ResultTask. A
 * create that reports the SKU as already added turns into enable plus update. An update that
 * reports the variation as not found turns into a create. After a 200 response, inventory, price
 * and per-warehouse shipping costs are sent, and their failures are only logged. A final
 * HandleApiResponse on the current response calls OnSuccess or OnError, retrying once after
 * RenewToken when an error has code 400.
 */
using System;
using System.Linq;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Shops;
using static Draderel.Utils.ApiRequest;
using Draderel.Marketplace.Wish.Exchange;
using Draderel.Common.Exceptions;

namespace Draderel.Marketplace.Wish
{
    public partial class WishConnector : BatchMarketplaceConnector
    {
                /// <summary>
                /// The retry flag allows one recursive attempt after a token renewal; the nested
                /// call runs with retry off.
                /// </summary>
                private void CreateNewVakoProduct(ResultTask<VakoArtikel> resultTask, Common.Artikel parent, bool retry = true)
        {
            // With no item, the task fails with CouldNotGenerateRequest and no request is sent.
            if (resultTask?.Item == null)
            {
                resultTask.OnError(new ItemError(((ItemError) ItemError.Sonstiges.CouldNotGenerateRequest).Message, true).ToList());
                return;
            }

            ApiResponse<WishVakoProdukterstellung> response = SendCreateVakoRequest(resultTask.Item, parent);

            if (response.StatusCode == 200)
            {
                #region Handle vako post response

                HandleApiResponse(
                    response,
                    errors =>
                    {
                    },
                    product =>
                    {
                        // Stores the ids Wish assigned. The SKU falls back to ArtikelNummer when
                        // the response carries none.
                        resultTask.Item.ShopSubId = product.Data?.Variant?.Id;
                        resultTask.Item.ShopSubSku = product.Data?.Variant?.Sku ?? resultTask.Item.ArtikelNummer;
                    });

                #endregion
            }
            else if (response.StatusCode ==
                     400)
            {
                Log.Warning(response.Body.GetOrDefault("Some"), Shop);
                // The "Some" body text is matched without regard to case against the duplicate-SKU
                // phrases. On a match, the existing variant is enabled instead of created.
                if (response.Body.GetOrDefault("Some").ToLower().Contains("you have already added sku") ||
                    response.Body.GetOrDefault("Some").ToLower().Contains("has already been added"))
                {
                    response = EnableVakoProduct(resultTask.Item);
                    if (response == null)
                    {
                        resultTask.OnError(new ItemError(((ItemError) ItemError.Artikel.Allgemeines.ProductCreationError).Message, true).ToList());
                        return;
                    }
                }
                // Only a successful enable reaches this line with status 200. The update response
                // then replaces it, so the steps below and the final outcome follow the update.
                if (response.StatusCode == 200)
                {
                    response = SendVakoUpdateRequest(resultTask.Item);
                }
                
            }

            // Inventory and price are sent only after a 200, and their result is not checked.
            if (response.StatusCode == 200)
            {
                SendUpdateInventoryAndPriceRequest(resultTask.Item);
            }

            if (response.StatusCode == 200)
            {
                #region Update Shipping costs

                // One shipping-cost request is sent per configured warehouse. Errors are logged
                // with a "Wish: " prefix and do not change the task outcome.
                foreach (WishWarehouse warehouse in _wishShopSettings.Warehouses)
                {
                    var result = SendUpdateShippingCostsRequest(resultTask.Item, warehouse);

                    HandleApiResponse(
                        result,
                        errors =>
                        {
                            foreach (var error in errors)
                            {
                                Log.Warning("Wish: " + error.Message, Shop);
                            }
                        },
                        success =>
                        {
                        });
                }

                #endregion
            }

            #region Handle product post response

            // Completes the task from whichever response is current: the create response, the
            // enable response or the update response.
            HandleApiResponse(
                response,
                errors =>
                {
                    if (retry && errors.Count > 0) // If an error occured, maybe the token was expired, so we renew the token and retry the request once
                    {
                        if (errors.Any(error => error.Code == 400))
                        {
                            Log.Warning(response.Body.GetOrDefault("Some"), Shop);
                            RenewToken(true);
                            // The nested call runs with retry off and completes the task itself,
                            // so this handler returns without calling OnError.
                            CreateNewVakoProduct(resultTask, parent, false);
                            return;
                        }
                    }

                    Log.Warning(((ItemError) ItemError.Artikel.Allgemeines.ProductCreationError).Message +
                                $" for article with wawiId: {resultTask.Item.WawiId}", Shop);

                    try
                    {
                        if (errors != null)
                            foreach (var error in errors)
                            {
                                Log.Warning(error.Message, Shop);
                            }
                    }
                    catch { }

                    resultTask.OnError(new ItemError(((ItemError) ItemError.Artikel.Allgemeines.ProductCreationError).Message, true).ToList());
                },
                product => { resultTask.OnSuccess(resultTask.Item.ShopId); });

            #endregion
        }

        /// <summary>
        /// Sends the update first and falls back to creating the variant when Wish does not know
        /// it. It then mirrors the create flow for shipping, inventory and completion.
        /// </summary>
        private void UpdateVakoProduct(ResultTask<VakoArtikel> resultTask, Common.Artikel parent, bool retry = true)
        {
            if (resultTask?.Item == null)
            {
                resultTask?.OnError(new ItemError(((ItemError)ItemError.Sonstiges.CouldNotGenerateRequest).Message, true).ToList());
                return;
            }

            ApiResponse<WishVakoProdukterstellung> response = SendVakoUpdateRequest(resultTask.Item);

            if (response.StatusCode == 400 &&
                response.Body.GetOrDefault("Some").ToLower().Contains("variation not found"))
            {
                Log.Warning($"Vako not found: {resultTask.Item}.\r\nCreating new vako...", Shop);
                // CreateNewVakoProduct completes the task itself, so this method stops here.
                CreateNewVakoProduct(resultTask, parent);
                return;
            }

            // Set by the first error handler when it starts a nested retry. The rest of the method
            // is then skipped so the task is not completed twice.
            bool retried = false;

            HandleApiResponse(
                response,
                errors =>
                {
                    Log.Warning(response.Body.GetOrDefault("Some"), Shop);
                    // A price-difference rejection, matched by code "1031" or by its exact
                    // message, only adds a specific warning; handling goes on as for other errors.
                    if (response.Body.GetOrDefault("Code").Equals("1031") ||
                        response.Body.GetOrDefault("Some").Equals("Cannot have variations with a large price difference"))
                    {
                        Log.Warning(((ItemError)ItemError.Artikel.Allgemeines.PriceDifferenceTooHigh).Message +
                                    $" for article with wawiID: {resultTask.Item.WawiId}", Shop);
                    }

                    if (retry && errors.Count > 0)
                    {
                        if (errors.Any(error => error.Code == 400)) // if the token has expired
                        {
                            RenewToken(true);
                            // The nested call completes the task, so this method stops after
                            // this handler.
                            retried = true;
                            UpdateVakoProduct(resultTask, parent, false);
                            return;
                        }
                    }

                    // This first handler only logs; the task is completed by the second
                    // HandleApiResponse at the end.
                    Log.Warning(((ItemError)ItemError.Artikel.Allgemeines.ProductUpdateError).Message + $" for article with wawiId: {resultTask.Item.WawiId}", Shop);
                    try
                    {
                        if (errors != null)
                            foreach (var error in errors)
                            {
                                Log.Warning(error.Message, Shop);
                            }
                    }
                    catch { }
                },
                product =>
                {
                });

            if (retried)
                return;

            // Shipping costs are sent per warehouse only after a successful update; their errors
            // are logged and otherwise ignored.
            if (response.StatusCode == 200)
                foreach (WishWarehouse warehouse in _wishShopSettings.Warehouses)
                {
                    var result = SendUpdateShippingCostsRequest(resultTask.Item, warehouse);

                    HandleApiResponse(
                        result,
                        errors =>
                        {
                            foreach (var error in errors)
                            {
                                Log.Warning("Wish: " + error.Message, Shop);
                            }
                        },
                        success =>
                        {
                        });
                }

            if (response.StatusCode == 200)
                SendUpdateInventoryAndPriceRequest(resultTask.Item);

            // Evaluates the same update response a second time, this time to complete the task.
            HandleApiResponse(
                response,
                errors =>
                {
                    if (retry && errors.Count > 0)
                    {
                        if (errors.Any(error => error.Code == 400)) // if the token has expired
                        {
                            RenewToken(true);
                            UpdateVakoProduct(resultTask, parent, false);
                            return;
                        }
                    }

                    Log.Warning(response.Body.GetOrDefault("Some"), Shop);
                    Log.Warning(((ItemError)ItemError.Artikel.Allgemeines.ProductUpdateError).Message + $" for article with wawiId: {resultTask.Item.WawiId}", Shop);
                    try
                    {
                        if (errors != null)
                            foreach (var error in errors)
                            {
                                Log.Warning(error.Message, Shop);
                            }
                    }
                    catch { }
                    // The caller receives one generic update error, while the details stay in the
                    // log.
                    resultTask.OnError(new ItemError(((ItemError)ItemError.Artikel.Allgemeines.ProductUpdateError).Message, true).ToList());
                },
                product =>
                {
                    // Success reports the variant's ShopId as the task result.
                    resultTask.OnSuccess(resultTask.Item.ShopId);
                }
                );
        }
    }
}

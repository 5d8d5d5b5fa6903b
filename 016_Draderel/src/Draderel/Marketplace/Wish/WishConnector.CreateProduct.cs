/*
 * Creates a product on the Wish marketplace for an item and reports the outcome through the item's
 * ResultTask, with one overload per item type. Each overload sends a create request and stores the
 * returned id and parent SKU on the item. It then pushes inventory and price. When the create is
 * rejected because the SKU already exists, it re-enables the product and sends an update instead.
 * Shipping costs are then sent per configured warehouse, and the last response held decides
 * between OnSuccess and OnError. An error with code 400 triggers one token renewal and a recursive
 * rerun with retry set to false, so a call chain renews at most once.
 */
using System;
using System.Linq;
using System.Net;
using RestSharp;
using Draderel.Common;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Shops;
using Draderel.Marketplace.Wish.Exchange;
using Draderel.Utils;
using static Draderel.Utils.ApiRequest;
using static Draderel.Common.Logging.Log;

namespace Draderel.Marketplace.Wish
{
    public partial class WishConnector : BatchMarketplaceConnector
    {
        /// <summary>
        /// Overload for VakoArtikel. createResponse is reassigned by each follow-up request, so the
        /// final outcome depends on whichever request in the chain ran last. The nested calls made
        /// after a token renewal pass retry as false.
        /// </summary>
        private void CreateNewProduct(ResultTask<VakoArtikel> resultTask, bool retry = true)
        {
            // A missing item cannot be turned into a request, so the task is failed at once and
            // nothing is sent.
            if(resultTask.Item == null) { resultTask.OnError(new ItemError(ItemError.Sonstiges.CouldNotGenerateRequest.Message, true).ToList()); return; }
            var createResponse = this.SendCreateRequest(resultTask.Item);


            if(createResponse.StatusCode == (int)HttpStatusCode.OK)
            {
                // The errors callback is empty here and only the success body is read. It supplies
                // the Wish id and the parent SKU, with the item's ArtikelNummer used when no
                // parent SKU comes back.
                this.HandleApiResponse<WishProdukterstellung>(createResponse,
                    errors => { },
                    product => { resultTask.Item.ShopId = product.Data.Product?.Id; resultTask.Item.ShopSku = product.Data.Product?.ParentSku ?? resultTask.Item.ArtikelNummer; });

                // A null from the inventory/price request keeps the OK create response. Otherwise
                // that response replaces it, and a 400 there is logged here and evaluated again by
                // the final handler.
                createResponse = SendUpdateInventoryAndPriceRequest(resultTask.Item) ?? createResponse;
                if(createResponse.StatusCode == (int)HttpStatusCode.BadRequest)
                {
                    this.HandleApiResponse(createResponse, errors =>
                    {
                        foreach(var e in errors) { Log.Warning(e.Message, Shop); }
                    }, success => { });
                }
            }
            else if(createResponse.StatusCode == (int)HttpStatusCode.BadRequest)
            {
                // The text under the "Some" key of the body is logged, then lowercased before
                // matching, so "You have already added SKU X" matches.
                Log.Warning(createResponse.Body.GetOrDefault("Some"), Shop);
                if((createResponse.Body.GetOrDefault("Some")).ToLower().Contains("you have already added sku"))
                {
                    // Existing-product path: re-enable it, then send a full update, then inventory
                    // and price. Each step runs only after the previous one returned OK, and a
                    // null from EnableProduct or the inventory request keeps the prior response.
                    createResponse = this.EnableProduct(resultTask.Item) ?? createResponse;
                    if(createResponse.StatusCode == (int)HttpStatusCode.OK)
                    {
                        createResponse = this.SendUpdateRequest(resultTask.Item);
                        if(createResponse.StatusCode == (int)HttpStatusCode.OK)
                        {
                            createResponse = this.SendUpdateInventoryAndPriceRequest(resultTask.Item) ?? createResponse;
                        }
                    }
                }
            }

            // Shipping costs go out for every configured warehouse whatever the create status was.
            // Their failures are only logged with a "Wish: " prefix and do not change the task
            // result.
            foreach (var warehouse in this._wishShopSettings.Warehouses)
            {
                var shippingUpdate = SendUpdateShippingCostsRequest(resultTask.Item, warehouse);
                this.HandleApiResponse(shippingUpdate, errors =>
                {
                    foreach(var e in errors)
                    {
                        Log.Warning("Wish: " + e.Message, Shop);
                    }
                },
                success => { });
            }

            // Final verdict on the last response held. On success the task receives the ShopId
            // stored on the item. With a 400 error code and retry still allowed, the token is
            // renewed and the whole flow reruns once with retry off, and that nested call answers
            // the task instead of this one.
            this.HandleApiResponse(createResponse,
                errors =>
                {
                    if(retry && errors.Count > 0)
                    {
                        if(errors.Any(error => error.Code == 400))
                        {
                            this.RenewToken(true);
                            this.CreateNewProduct(resultTask, false);
                            return;
                        }
                    }
                    // Without a retry, the creation error and each API message are logged, with
                    // any exception while logging swallowed. The task is then failed with
                    // ProductCreationError.
                    Log.Warning(ItemError.Artikel.Allgemeines.ProductCreationError.Message + $" for artikel with wawiId: {resultTask.Item.WawiId}", Shop);
                    try
                    {
                        if(errors != null)
                        {
                            foreach(var e in errors)
                            {
                                Log.Warning(e.Message, Shop);
                            }
                        }
                    }
                    catch { }
                    resultTask.OnError(new ItemError(ItemError.Artikel.Allgemeines.ProductCreationError.Message, true).ToList());
                },
                product => { resultTask.OnSuccess(resultTask.Item.ShopId); });
        }



        /// <summary>
        /// Overload for Artikel. Unlike the VakoArtikel version, it also treats "already exists" as
        /// a duplicate and looks up the product id of the existing product. It also sends shipping
        /// costs only when the last response is OK.
        /// </summary>
        private void CreateNewProduct(ResultTask<Artikel> resultTask, bool retry = true)
        {
            // Set once the task has been answered or handed to a nested retry call. The remaining
            // steps then stop early, so the task is not answered twice.
            var handled = false;
            if(resultTask.Item == null) { resultTask.OnError(new ItemError(ItemError.Sonstiges.CouldNotGenerateRequest.Message, true).ToList()); return; }
            var createResponse = this.SendCreateRequest(resultTask.Item);

            if(createResponse.StatusCode == (int)HttpStatusCode.OK)
            {
                // No errors callback is passed here; only the success body is read to fill ShopId
                // and ShopSku.
                this.HandleApiResponse<WishProdukterstellung>(createResponse,
                null,
                product => { resultTask.Item.ShopId = product.Data.Product?.Id; resultTask.Item.ShopSku = product.Data.Product?.ParentSku ?? resultTask.Item.ArtikelNummer; });

                createResponse = SendUpdateInventoryAndPriceRequest(resultTask.Item) ?? createResponse;
                if(createResponse.StatusCode == (int)HttpStatusCode.BadRequest)
                {
                    this.HandleApiResponse(createResponse, errors =>
                    {
                        foreach(var e in errors) { Log.Warning(e.Message, Shop); }
                    }, success => { });
                }
            }

            else if(createResponse.StatusCode == (int)HttpStatusCode.BadRequest)
            {
                Log.Warning(createResponse.Body.GetOrDefault("Some"), Shop);
                // Logs the create errors, skipping messages containing "already". On a 400 code
                // with retry still allowed it renews the token and restarts the whole flow, and
                // the rest of this call is then skipped.
                this.HandleApiResponse(createResponse,
                errors =>
                {
                    if(retry && errors.Count > 0)
                    {
                        if(errors.Any(error => error.Code == 400))
                        {
                            this.RenewToken(true);
                            handled = true;
                            this.CreateNewProduct(resultTask, false);
                            return;
                        }
                    }
                    Log.Warning(ItemError.Artikel.Allgemeines.ProductCreationError.Message + $" for artikel with wawiId: {resultTask.Item.WawiId}", Shop);
                    try
                    {
                        if(errors != null)
                        {
                            foreach(var e in errors)
                            {
                                if(e.Message.HasContent() && !e.Message.Contains("already"))
                                {
                                    Log.Warning(e.Message, Shop);
                                }
                            }
                        }
                    }
                    catch { }
                    return;
                },
                null);
                // The retry branch above has already rerun the whole flow, so nothing more is done
                // in this call.
                if(handled) return;

                // Both checks lowercase the same body text, so for example "Product Already
                // Exists" matches the second phrase.
                if(createResponse.Body.GetOrDefault("Some").ToLower().Contains("you have already added sku") ||
                    createResponse.Body.GetOrDefault("Some").ToLower().Contains("already exists"))
                {
                    // If EnableProduct returns null, the 400 create response is kept and the
                    // update steps below are skipped, because they require status 200.
                    createResponse = EnableProduct(resultTask.Item) ?? createResponse;
                    try
                    {
                        // A failed id lookup is only logged, so enabling and updating still go
                        // ahead; the ShopId check below decides whether the item counts as
                        // created.
                        this.GetProductId(resultTask.Item);
                    }
                    catch(Exception e)
                    {
                        Log.Warning(e, this.Shop);
                    }
                    if(createResponse.StatusCode == 200)
                    {
                        createResponse = SendUpdateRequest(resultTask.Item);
                        if(createResponse.StatusCode == 200)
                        {
                            createResponse = SendUpdateInventoryAndPriceRequest(resultTask.Item) ?? createResponse;
                        }
                    }

                    // Success is reported here only for a ShopId that does not carry the
                    // "Uni2Raw-" or "Emulated-" markers; the final HandleApiResponse below is
                    // then skipped for this item.
                    if(resultTask.Item.ShopId.HasContent() && !resultTask.Item.ShopId.Contains("Uni2Raw-") && !resultTask.Item.ShopId.Contains("Emulated-"))
                    {
                        resultTask.OnSuccess(resultTask.Item.ShopId);
                        handled = true;
                    }
                }
            }

            // Shipping costs are sent only when the last response is OK, for example a create
            // followed by an inventory request that returned null or OK. Their errors are only
            // logged.
            if(createResponse.StatusCode == 200)
            {
                foreach(var warehouse in this._wishShopSettings.Warehouses)
                {
                    var shippingUpdate = SendUpdateShippingCostsRequest(resultTask.Item, warehouse);
                    this.HandleApiResponse(shippingUpdate, errors =>
                    {
                        foreach(var e in errors)
                        {
                            Log.Warning("Wish: " + e.Message, Shop);
                        }
                    },
                    success => { });
                }
            }

            // Skips the final verdict once success has been reported for an existing product.
            if(handled) return;
            // Same verdict as in the other overload. Success reports ShopId, and a 400 error code
            // with retry allowed renews the token and reruns once. Anything else logs every
            // message unfiltered and fails the task.
            this.HandleApiResponse(createResponse,
                errors =>
                {
                    if(retry && errors.Count > 0)
                    {
                        if(errors.Any(error => error.Code == 400))
                        {
                            this.RenewToken(true);
                            this.CreateNewProduct(resultTask, false);
                            return;
                        }
                    }
                    Log.Warning(ItemError.Artikel.Allgemeines.ProductCreationError.Message + $" for artikel with wawiId: {resultTask.Item.WawiId}", Shop);
                    try
                    {
                        if(errors != null)
                        {
                            foreach(var e in errors)
                            {
                                Log.Warning(e.Message, Shop);
                            }
                        }
                    }
                    catch { }
                    resultTask.OnError(new ItemError(ItemError.Artikel.Allgemeines.ProductCreationError.Message, true).ToList());
                },
                product => { resultTask.OnSuccess(resultTask.Item.ShopId); });
        }
    }
}

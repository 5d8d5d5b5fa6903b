/*
 * Reads the Wish product catalogue page by page and turns each approved or pending product into an
 * Artikel with one VakoArtikel per variant. It also enables products and variants by SKU and
 * disables products by shop id. All calls go through CreateRequest and are judged by status code
 * or by HandleApiResponse. Failures are written to the shop log rather than thrown. The disable
 * path reports its result through callbacks and may renew the token and resend once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Marketplace.Wish.Exchange;
using static Draderel.Utils.ApiRequest;
using Draderel.Common;

namespace Draderel.Marketplace.Wish
{
    public partial class WishConnector : BatchMarketplaceConnector
    {
        /// <summary>
        /// Returns every page gathered so far when a call fails: a non-200 status returns at once,
        /// and an exception is logged before the partial list is returned.
        /// </summary>
        private List<Common.Artikel> ListAllProducts()
        {
            List<Common.Artikel> artikelList = new List<Common.Artikel>();

            try
            {
                // The loop continues while each page comes back full; start is the offset of the
                // next page.
                bool anotherCallRequired = true;
                int start = 0;

                while (anotherCallRequired)
                {
                    List<Common.Artikel> tempArtikelList = new List<Common.Artikel>();

                    // Rejected products are requested too and then dropped below by their review
                    // status.
                    ApiResponse<WishProductList> response = MultiGetProducts(start, 250, true);
                    // Holds the raw item count of the page, filtered items included, so filtering
                    // cannot end paging early. It stays 0 when the error callback runs, which ends
                    // the loop.
                    int currentArtikelCount = 0;

                    if (response.StatusCode == 200)
                    {
                        HandleApiResponse(
                            response,
                            error => { Log.Warning($"Error getting products from Wish marketplace: {response.StatusMessage}", Shop); },
                            result =>
                            {
                                currentArtikelCount = result.Data.Count;
                                foreach (var productData in result.Data)
                                {
                                    // The check ignores case, so "Approved" and "PENDING" pass and
                                    // any other status skips the product.
                                    if (productData.Product.ReviewStatus.ToLower() != "approved" &&
                                        productData.Product.ReviewStatus.ToLower() != "pending")
                                        continue;

                                    Common.Artikel artikel = new Common.Artikel
                                    {
                                        Name = productData.Product.Name,
                                        ShopId = productData.Product.Id,
                                        ShopSku = productData.Product.ParentSku
                                    };

                                    // If the product has no parent SKU, the first variant's SKU is
                                    // promoted to parent SKU on both the Artikel and the response
                                    // object. That variant then matches the check below and is
                                    // skipped as the parent itself, and later variants carry it as
                                    // ShopSku.
                                    foreach (var variantData in productData.Product.Variants)
                                    {
                                        if (productData.Product.ParentSku == null)
                                        {
                                            artikel.ShopSku = variantData.Variant.Sku;
                                            productData.Product.ParentSku = variantData.Variant.Sku;
                                        }

                                        if (productData.Product.ParentSku ==
                                            variantData.Variant.Sku) continue;

                                        // The child name joins product name, color and size with
                                        // spaces, for example "Shirt Red M".
                                        artikel.VakoArtikel.Add(new VakoArtikel
                                        {
                                            Name = productData.Product.Name + " " + variantData.Variant.Color + " " + variantData.Variant.Size,
                                            ShopId = productData.Product.Id,
                                            ShopSku = productData.Product.ParentSku,
                                            ShopSubId = variantData.Variant.Id,
                                            ShopSubSku = variantData.Variant.Sku,
                                        });
                                    }

                                    // A product with only its parent variant is still added, with
                                    // an empty VakoArtikel list.
                                    tempArtikelList.Add(artikel);
                                }
                            }
                        );
                    }
                    else
                    {
                        Log.Warning($"Error getting products from Wish marketplace: {response.StatusMessage}", Shop);
                        return artikelList;
                    }

                    // Only a page of exactly 250 raw items asks for more. For example, 600
                    // products take calls at start 0, 250 and 500, and the last call returns 100
                    // and stops the loop.
                    if (currentArtikelCount != 250)
                    {
                        anotherCallRequired = false;
                    }

                    start += 250;
                    // A page's items join the result only after the whole page has been processed.
                    artikelList.AddRange(tempArtikelList);
                }

            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            return artikelList;
        }
        private ApiResponse<WishProductList> MultiGetProducts(int start, int limit, bool showRejected)
        {
            return CreateRequest("product/multi-get")
                .WithQueryParameter("start", start)
                .WithQueryParameter("limit", limit)
                .WithQueryParameter("show_rejected", showRejected)
                .Post<WishProductList>(debugResult =>
                {
                    return;
                }
                );
        }
        /// <summary>
        /// Enables a product by its ShopSku, or by ArtikelNummer when ShopSku is empty. It returns
        /// null only if the request itself throws.
        /// </summary>
        private ApiResponse<WishProdukterstellung> EnableProduct(Common.Artikel artikel)
        {
            ApiResponse<WishProdukterstellung> response = null;
            try
            {
                response = CreateRequest("product/enable")
                    .WithQueryParameter("parent_sku", string.IsNullOrEmpty(artikel.ShopSku) ? artikel.ArtikelNummer : artikel.ShopSku)
                    .Post<WishProdukterstellung>(debugResult =>
                    {
                        return;
                    }
                    );

                if (response.StatusCode == 200)
                {
                    Log.Info($"Wish: Enabled Artikel {artikel}", new object[0]);
                    // Runs in its own try so that a GetProductId failure is logged and the
                    // successful enable response is still returned.
                    try
                    {
                        GetProductId(artikel);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, Shop);
                    }
                }
                else
                {
                    Log.Warning($"Wish: Error while enabling {artikel}: {response.StatusMessage}", Shop);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            return response;
        }
        /// <summary>
        /// Works like EnableProduct but for one variant, keyed by ShopSubSku or else ArtikelNummer.
        /// A null return signals an exception, and the variant creation path checks for it.
        /// </summary>
        private ApiResponse<WishVakoProdukterstellung> EnableVakoProduct(VakoArtikel vako)
        {
            ApiResponse<WishVakoProdukterstellung> response = null;
            try
            {
                response = CreateRequest("variant/enable")
                    .WithQueryParameter("sku", string.IsNullOrEmpty(vako.ShopSubSku) ? vako.ArtikelNummer : vako.ShopSubSku)
                    .Post<WishVakoProdukterstellung>(debugResult =>
                    {
                        return;
                    }
                    );

                if (response.StatusCode == 200)
                {
                    Log.Verbose($"Wish: Enabled Vako {vako}", new object[0]);
                    try
                    {
                        GetProductId(vako);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, Shop);
                    }
                }
                else
                {
                    Log.Warning($"Wish: Error while enabling {vako}: {response.StatusMessage}", Shop);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            return response;
        }

        /// <summary>
        /// Disables the product by ShopId. The result goes to onSuccess with an empty string, or to
        /// onError; retry allows one token renewal and resend.
        /// </summary>
        private void SendDisableRequest(Common.Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError, bool retry = true)
        {
            try
            {
                var result = CreateRequest("product/disable")
                    .WithQueryParameter("id", artikel.ShopId)
                    .Post<WishProdukterstellung>(debugResult =>
                    {
                        return;
                    }
                    );

                HandleApiResponse(
                    result,
                    errors =>
                    {
                        // When retry is set and any error has code 400, the token is renewed and
                        // the request resent once with retry off. That nested call reports the
                        // outcome, so this handler returns without calling onError.
                        if (retry && errors.Count > 0)
                        {
                            if (errors.Any(error => error.Code == 400)) // if the token has expired
                            {
                                RenewToken(true);
                                SendDisableRequest(artikel, onSuccess, onError, false);
                                return;
                            }
                        }

                        Log.Warning(((ItemError)ItemError.Artikel.Allgemeines.ProductUpdateError).Message + $" for article with wawiId: {artikel.WawiId}", Shop);
                        try
                        {
                            if (errors != null)
                                foreach (var error in errors)
                                {
                                    Log.Warning(error.Message, Shop);
                                }
                        }
                        catch { }
                        // The caller gets one generic update error; the individual messages go
                        // only to the log.
                        onError(new ItemError(((ItemError)ItemError.Artikel.Allgemeines.ProductUpdateError).Message, true).ToList());
                    },
                    product =>
                    {
                        onSuccess("");
                    }
                    );
            }
            catch (Exception ex)
            {
                // An exception is only logged, so neither callback is invoked in that case.
                Log.Warning(ex, Shop);
            }
        }
    }
}

/*
 * Pushes quick stock, price and title changes for articles to Etsy listings, and removes listings
 * or single variants from them. Both quick-update paths follow the same steps. They skip articles
 * with nothing sellable, parse the listing id from ShopId, and reuse cached product and offering
 * ids from Option2 and Option1 or read them from the live inventory. They then send a rebuilt
 * inventory, write the returned ids back, and retitle the listing with the optional base-price
 * prefix before recording success in Unicorn. Deletion maps the listing's state string through
 * GetState, while variant deletion drops one product from the inventory and resends the rest. API
 * errors go to onError as ItemError lists and end the method, while argument problems such as a
 * null article throw.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Shops;
using Draderel.Marketplace.Etsy.Models;
using Draderel.Utils;

#endregion

namespace Draderel.Marketplace.Etsy
{
    public partial class EtsyConnector : BatchMarketplaceConnector
    {
        #region Fields

        /// <summary>
        /// Shop settings read by GetGrundpreisPrefix in both quick-update methods. Nothing here
        /// assigns it, so it must be non-null before they reach their title step, or
        /// GetGrundpreisPrefix throws ArgumentNullException after the inventory was already
        /// updated.
        /// </summary>
        private EtsyShopSettings _shopSettings;

        #endregion

        /// <summary>
        /// Updates one non-variant article's listing: the single product's price and stock, then
        /// the title. Cached Etsy ids in Option2 (product) and Option1 (offering) avoid an extra
        /// inventory read, and when either is missing the inventory is fetched. Each checked
        /// failure goes through onError and returns before onSuccess, so Unicorn records success
        /// only after the inventory update succeeded.
        /// </summary>
        private void SetArtikelQuickEinzelArtikel(Common.Artikel artikel, Action<string> onSuccess,
            Action<List<ItemError>> onError)
        {
            if (artikel == null)
            {
                throw new ArgumentNullException(nameof(artikel));
            }

            Log.Transaction($"{Shop}.{nameof(SetArtikelQuickEinzelArtikel)}({artikel})");
            int Lagerbestand = (int) artikel.Lagerbestand;
            string shopId = artikel.ShopId;
            // A stock of zero makes no API call at all: the article is reported as done and
            // recorded in Unicorn with its current hash, leaving the listing's quantity and title
            // as they were.
            if (Lagerbestand == 0)
            {
                onSuccess(shopId);
                UArtikel.Success(Unicorn, Shop, artikel, HashUtils.CalculateUnicornHash(artikel), ActionValue.Mod,
                    true,
                    null);
                return;
            }


            List<ItemError> errors = new List<ItemError>();

            long etsyListingId;
            // The listing id is the article's ShopId; a non-numeric value ends the method with an
            // error before any request is made.
            if (!long.TryParse(shopId, out etsyListingId))
            {
                errors.Add(new ItemError($"{Shop}.{nameof(SetArtikelQuickEinzelArtikel)}: TryParse failed on ShopId {shopId}", true));
                onError(errors);
                return;
            }

            // get becomes true when either cached id is null or not a number; both ids are then
            // taken from the live inventory, replacing even one that did parse.
            bool get = false;
            long productId = -1;
            object storedProductId = artikel.Option2;
            if (storedProductId == null ||
                !long.TryParse(storedProductId.ToString(), out productId))
            {
                get = true;
            }

            long offeringId = -1;
            object storedOfferingId = artikel.Option1;
            if (storedOfferingId == null ||
                !long.TryParse(storedOfferingId.ToString(), out offeringId))
            {
                get = true;
            }

            if (get)
            {
                var inventoryResult = ListingInventory.GetInventory(this, etsyListingId);
                if (inventoryResult.Item1 != null)
                {
                    errors.Add(
                        new ItemError(
                            $"{Shop}.{nameof(SetArtikelQuickEinzelArtikel)} GetInventory failed {inventoryResult.Item1}", true));
                    onError(errors);
                    return;
                }

                List<ListingProduct> inventoryProducts = inventoryResult.Item2.products;
                // This path handles only listings with exactly one product; zero or several
                // products are reported as an error. The first offering of that product supplies
                // the offering id.
                if (inventoryProducts.Count != 1)
                {
                    errors.Add(
                        new ItemError(
                            $"{Shop}.{nameof(SetArtikelQuickEinzelArtikel)} failed no product found", true));
                    onError(errors);
                    return;
                }

                productId = inventoryProducts[0].product_id;
                offeringId = inventoryProducts[0].offerings[0].offering_id;
            }

            // Quantities above 999 are sent as 999, so stock 1500 becomes 999; lower values pass
            // unchanged.
            if (Lagerbestand > 999)
            {
                Lagerbestand = 999;
            }

            decimal preis = artikel.FinalPreis;
            // The request carries only this one product with one offering, its price taken from
            // FinalPreis converted to float, and an empty property value array.
            ListingProduct[] products = new[]
            {
                new ListingProduct
                {
                    product_id = productId,
                    sku = artikel.ArtikelNummer,
                    offerings = new[]
                    {
                        new ListingOffering
                        {
                            offering_id = offeringId,
                            is_deleted = false,
                            is_enabled = true,
                            price = (float) preis,
                            quantity = Lagerbestand
                        }
                    },
                    is_deleted = false,
                    property_values = new PropertyValue[0]
                }
            };
            Tuple<string, ListingInventory> updateResult
                = ListingInventory.UpdateInventory(this, etsyListingId, products.ToJson());
            string updateError = updateResult.Item1;
            if (updateError != null)
            {
                errors.Add(
                    new ItemError($"{Shop}.{nameof(SetArtikelQuickEinzelArtikel)} UpdateInventory failed {updateError}",
                        true));
                onError(errors);
                return;
            }

            // The update's response may carry different ids; writing them back into Option2 and
            // Option1 lets the next quick update skip the inventory read. Only the first returned
            // product and its first offering are read.
            long newProductId = updateResult.Item2.products[0].product_id;
            if (productId != newProductId)
            {
                artikel.Option2 = newProductId;
            }

            long newOfferingId = updateResult.Item2.products[0].offerings[0].offering_id;
            if (offeringId != newOfferingId)
            {
                artikel.Option1 = newOfferingId;
            }

            // The title is the optional base-price prefix plus the name, cut to 140 characters by
            // Left. For example, a 15-character prefix and a 130-character name give 145
            // characters, so the last 5 characters of the name are dropped.
            string grundpreis = GetGrundpreisPrefix(artikel, _shopSettings);
            string title = (grundpreis + artikel.Name).Left(140);
            Listing listing = Listing.GetListingFast(this, etsyListingId).Item2;
            // The title is written only when it differs, passing back the listing's current state
            // mapped through GetState. A state string GetState does not map throws here, after the
            // inventory was already updated.
            if (listing.title != title)
            {
                state state = GetState(listing.state);
                Listing.UpdateListing(this, etsyListingId, title: title, state: state);
            }

            onSuccess(shopId);
            UArtikel.Success(Unicorn, Shop, artikel, HashUtils.CalculateUnicornHash(artikel), ActionValue.Mod, true,
                null);
        }

        /// <summary>
        /// Updates a variant article by sending one inventory that holds a product per variant,
        /// reusing existing Etsy products where they can be matched. Dummy products are appended
        /// when both lookup properties were filled. The returned ids are then mapped back onto the
        /// variants and the listing is retitled.
        /// </summary>
        private void SetArtikelQuickVaKo(Common.Artikel artikel, Action<string> onSuccess,
            Action<List<ItemError>> onError)
        {
            if (artikel == null)
            {
                throw new ArgumentNullException(nameof(artikel));
            }

            Log.Transaction($"{Shop}.{nameof(SetArtikelQuickVaKo)}({artikel})");

            List<VakoArtikel> vakoArtikels = GetVakoArtikels(artikel);

            string shopId = artikel.ShopId;

            // If no variant has both positive stock and a positive price, nothing is sent and the
            // article is still recorded as successful, as in the single-article zero-stock case.
            if (!vakoArtikels.Any(a => (int) a.Lagerbestand > 0 && a.FinalPreis > 0))
            {
                onSuccess(shopId);
                UArtikel.Success(Unicorn, Shop, artikel, HashUtils.CalculateUnicornHash(artikel), ActionValue.Mod,
                    true,
                    null);
                return;
            }

            // PortalId holds the taxonomy id. TryParse leaves 0 for an unparseable value, so
            // non-numeric and zero ids both end with PortalCategoryNotFound.
            long.TryParse(artikel.PortalId, out long categoryId);
            if (categoryId == 0)
            {
                onError(ItemError.Artikel.Allgemeines.PortalCategoryNotFound.ToList());
                return;
            }


            List<TaxonomyNodeProperty> properties
                = TaxonomyNodeProperty.GetTaxonomyNodeProperties(this, categoryId, Shop);
            Dictionary<string, TaxonomyNodeProperty> etsyVakoEigenschaften
                = GetEtsyVakoEigenschaften(artikel, properties);

            List<ItemError> errors = new List<ItemError>();
            // Each variant property mapped to the taxonomy must allow variations. Every failing
            // property adds two errors, and all of them are reported together before any listing
            // request is made.
            foreach (KeyValuePair<string, TaxonomyNodeProperty> e in etsyVakoEigenschaften)
            {
                if (!e.Value.supports_variations)
                {
                    errors.Add(
                        new ItemError($"{Shop}.{nameof(SetArtikelQuickVaKo)}: {e.Key}.supports_variations == false",
                            true));
                    errors.Add(ItemError.Artikel.Varianten.PropertyNotAllowedOnArticleWithVariants);
                }
            }

            if (errors.Count > 0)
            {
                onError(errors);
                return;
            }


            long listingId;
            if (!long.TryParse(shopId, out listingId))
            {
                onError(
                    new ItemError($"{Shop}.{nameof(SetArtikelQuickVaKo)}: TryParse failed on ShopId {shopId}", true)
                        .ToList());
                return;
            }

            // The current inventory is read so existing products can be reused and its property
            // flags sent back as they were.
            Tuple<string, ListingInventory> inventoryResult = ListingInventory.GetInventory(this, listingId);
            string error = inventoryResult.Item1;
            if (error != null)
            {
                onError(new ItemError($"{Shop}.{nameof(SetArtikelQuickVaKo)} ApiError {error}", true)
                    .ToList());
                return;
            }

            ListingInventory inventory = inventoryResult.Item2;
            List<ListingProduct> etsyProducts = inventory.products;
            // These two lookups are filled per product by PopulateFirstSecond or
            // VaKoToListingProduct, and afterwards decide whether dummy products are appended.
            var valueLookups = new PropIdValues();
            var idLookups = new PropIdValues();

            //build inventory
            List<ListingProduct> listingProducts = new List<ListingProduct>();
            foreach (VakoArtikel vakoArtikel in vakoArtikels)
            {
                var etsyListingProduct = FindProduct(etsyProducts, vakoArtikel);
                // -1 marks "no product id yet". long.TryParse sets its out value to 0 when parsing
                // fails, so a non-null but non-numeric Option2 leaves 0. That skips the Unicorn
                // lookup below and still counts as no id at the > 0 check, falling back to SKU
                // matching.
                var vakoProductId = -1L;
                //Lookup
                object storedProductId = vakoArtikel.Option2;
                if (storedProductId != null)
                {
                    long.TryParse(storedProductId.ToString(), out vakoProductId);
                }

                // Without a cached id, the variant record in Unicorn is read or created; a numeric
                // product id found there is copied onto the variant together with its offering id.
                if (vakoProductId == -1)
                {
                    var variant = UVariant.GetOrCreate(Unicorn, Shop, vakoArtikel);
                    string variantProductId = variant.Option2;
                    if (!string.IsNullOrEmpty(variantProductId))
                    {
                        if (long.TryParse(variantProductId, out vakoProductId))
                        {
                            vakoArtikel.Option1 = variant.Option1;
                            vakoArtikel.Option2 = variantProductId;
                        }
                    }
                }

                int stock = (int) vakoArtikel.Lagerbestand;
                if (stock > 999)
                {
                    stock = 999;
                }

                // A matched Etsy product is reused as it is, keeping its own ids and property
                // values, with only the first offering's price and quantity and the SKU replaced.
                // When nothing matches, a new product is built from the variant's properties.
                ListingProduct dummyListingProduct;
                // Wenn von Unicorn verwaltete Option-Pärchen gefunden werden, dann vergleiche direkt deren IDs
                if (vakoProductId > 0)
                {
                    dummyListingProduct = etsyProducts.FirstOrDefault(p => p.product_id == vakoProductId);
                }
                else
                {
                    // Fallback über SKUs
                    dummyListingProduct = etsyProducts.FirstOrDefault(p => p.sku == vakoArtikel.ArtikelNummer) ??
                                          etsyProducts.FirstOrDefault(p => p.sku == vakoArtikel.WawiId.ToString());
                }

                if (dummyListingProduct != null)
                {
                    string etsyListingProductSku = etsyListingProduct.sku;
                    dummyListingProduct.offerings[0].price = (float) vakoArtikel.FinalPreis;
                    dummyListingProduct.offerings[0].quantity = stock;
                    dummyListingProduct.sku = vakoArtikel.ArtikelNummer;

                    listingProducts.Add(dummyListingProduct);
                    PopulateFirstSecond(dummyListingProduct, valueLookups, idLookups);
                }
                else
                {
                    dummyListingProduct = VaKoToListingProduct(vakoArtikel, etsyVakoEigenschaften, valueLookups,
                        idLookups);
                    listingProducts.Add(dummyListingProduct);
                }
            }

            // Dummies are appended only when both lookups received a property id greater than 0;
            // MakeDummyListingProducts derives them from the products already collected.
            if (valueLookups.PropertyId > 0 && idLookups.PropertyId > 0)
            {
                //dummy Artikel befüllen Am Ende hängen
                List<ListingProduct> dummies = MakeDummyListingProducts(listingProducts, valueLookups, idLookups);
                listingProducts.AddRange(dummies);
            }

            // Only listingProducts is sent, so Etsy products that no variant matched are not in
            // the request. The price_on_property, quantity_on_property and sku_on_property values
            // read earlier are passed back unchanged.
            inventoryResult = ListingInventory.UpdateInventory(this, listingId, listingProducts.ToJson(),
                inventory.price_on_property, inventory.quantity_on_property, inventory.sku_on_property);
            error = inventoryResult.Item1;
            if (error != null)
            {
                onError(new ItemError($"{Shop}.{nameof(SetArtikelQuickVaKo)} ApiError {error}", true)
                    .ToList());
                return;
            }

            // The response replaces the inventory so that the ids it carries, including those for
            // newly built products, can be mapped back.
            inventory = inventoryResult.Item2;
            etsyProducts = inventory.products;

            // Each returned product is matched to its variant by FindVako and handed to
            // MapAndSafe; products without a matching variant are skipped.
            foreach (ListingProduct etsyProduct in etsyProducts)
            {
                VakoArtikel vakoArtikel = FindVako(vakoArtikels, etsyProduct);
                if (vakoArtikel != null)
                {
                    MapAndSafe(etsyProduct, vakoArtikel);
                }
            }

            // Same title rule as the single-article path: prefix plus name, cut to 140 characters,
            // written only when it differs.
            string grundpreis = GetGrundpreisPrefix(artikel, _shopSettings);
            string title = (grundpreis + artikel.Name).Left(140);

            Listing listing = Listing.GetListingFast(this, listingId).Item2;
            if (listing.title != title)
            {
                state state = GetState(listing.state);
                Listing.UpdateListing(this, listingId, title: title, state: state);
            }

            onSuccess(shopId);
            UArtikel.Success(Unicorn, Shop, artikel, HashUtils.CalculateUnicornHash(artikel), ActionValue.Mod, true,
                null);
        }

        /// <summary>
        /// Takes a listing off sale according to its current state: active listings are set
        /// inactive, drafts are deleted, and the other states GetState returns are left untouched
        /// but still reported as success. ShopId is parsed with long.Parse, so a non-numeric id
        /// throws instead of calling onError.
        /// </summary>
        public override void DeleteArtikel(Common.Artikel artikel, Action<string> onSuccess,
            Action<List<ItemError>> onError)
        {
            Log.Transaction($"{Shop}.{nameof(DeleteArtikel)}({artikel})");
            long listingId = long.Parse(artikel.ShopId);
            Tuple<string, Listing> listingResult = Listing.GetListing(this, listingId);
            string error = listingResult.Item1;
            if (error != null)
            {
                onError(new ItemError($"{Shop}.{nameof(DeleteArtikel)} ApiError {error}", true).ToList());
                return;
            }

            Listing listing = listingResult.Item2;
            state state = GetState(listing.state);
            // The nested switches reduce to three outcomes. Active is updated to inactive and
            // draft goes to DeleteListing. Removed, inactive, sold_out, private, unavailable and
            // expired send no request, while alchemy and create are listed but GetState never
            // returns them.
            switch (state)
            {
                case state.active:
                case state.removed:
                case state.sold_out:
                case state.expired:
                case state.alchemy:
                case state.inactive:
                case state.draft:
                case state.create:
                case state.@private:
                case state.unavailable:
                    switch (state)
                    {
                        case state.removed:
                            break;
                        case state.inactive:
                            break;
                        default:
                            switch (state)
                            {
                                case state.sold_out:
                                    break;
                                case state.@private:
                                    break;
                                default:
                                    if (state == state.unavailable)
                                    {
                                        break;
                                    }

                                    if (state == state.active)
                                    {
                                        listingResult = Listing.UpdateListing(this, listingId, state: state.inactive);
                                        error = listingResult.Item1;
                                        if (error != null)
                                        {
                                            onError(new ItemError($"{Shop}.{nameof(DeleteArtikel)} ApiError {error}",
                                                    true)
                                                .ToList());
                                            return;
                                        }
                                    }
                                    else if (state == state.draft)
                                    {
                                        error = Listing.DeleteListing(this, listingId);
                                        if (error != null)
                                        {
                                            onError(new ItemError($"{Shop}.{nameof(DeleteArtikel)} ApiError {error}",
                                                    true)
                                                .ToList());
                                            return;
                                        }
                                    }

                                    break;
                            }

                            break;
                    }

                    // onSuccess receives the listing id for every handled state, including those
                    // where no request was sent.
                    onSuccess(artikel.ShopId);
                    break;
                default:
                    // Reached only for a state value not listed above, which GetState never
                    // returns.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Removes one variant from a listing by reading the full inventory, dropping the matching
        /// product and sending the rest back. Both the listing id and the variant's ShopId are
        /// parsed with long.Parse, so non-numeric values throw.
        /// </summary>
        public override void DeleteVako(Common.Artikel artikel, VakoArtikel vakoArtikel, Action<string> onSuccess,
            Action<List<ItemError>> onError)
        {
            Log.Transaction("Deleting Vako {1} from Artikel {0}", artikel, vakoArtikel);
            long listingId = long.Parse(artikel.ShopId);

            Tuple<string, ListingInventory> inventoryResult = ListingInventory.GetInventory(this, listingId, false);
            if (inventoryResult.Item1 != null)
            {
                onError(new ItemError("Etsy DeleteVako failed " + inventoryResult.Item1, true).ToList());
                return;
            }

            long productId = long.Parse(vakoArtikel.ShopId);
            ListingInventory realInventory = inventoryResult.Item2;
            List<ListingProduct> listingProducts = realInventory.products;
            // Matching tries these in order: a product id equal to the variant's ShopId, then the
            // product and offering ids cached in Option2 and Option1, then the SKU as article
            // number, then as WawiId text.
            ListingProduct etsyListingProduct = listingProducts.FirstOrDefault(p => p.product_id == productId);
            if (etsyListingProduct == null)
            {
                etsyListingProduct = listingProducts.FirstOrDefault(p =>
                    p.product_id == long.Parse(vakoArtikel.Option2.ToString()) &&
                    p.offerings[0].offering_id == long.Parse(vakoArtikel.Option1.ToString()));
            }

            if (etsyListingProduct == null)
            {
                etsyListingProduct = listingProducts.FirstOrDefault(p => p.sku == vakoArtikel.ArtikelNummer) ??
                                     listingProducts.FirstOrDefault(p => p.sku == vakoArtikel.WawiId.ToString());
            }

            // If no product matches, the inventory is still sent back unchanged and the call
            // reports success.
            if (etsyListingProduct != null)
            {
                listingProducts.Remove(etsyListingProduct);
            }

            // The property flags read with the inventory are passed back as they were, alongside
            // the reduced product list.
            inventoryResult = ListingInventory.UpdateInventory(this, listingId, listingProducts.ToJson(),
                realInventory.price_on_property, realInventory.quantity_on_property,
                realInventory.sku_on_property);
            if (inventoryResult.Item1 != null)
            {
                onError(new ItemError("Etsy DeleteVako failed " + inventoryResult.Item1, true).ToList());
                return;
            }

            onSuccess(artikel.ShopId);
        }

        #region Private helper methods

        /// <summary>
        /// Maps a listing state string to the state enum, treating "edit" like "inactive".
        /// "alchemy", "create", null and any unknown string throw InvalidEnumArgumentException,
        /// which none of the callers here catch.
        /// </summary>
        private static state GetState(string listingState)
        {
            switch (listingState)
            {
                case "active":
                    return state.active;
                case "removed":
                    return state.removed;
                case "sold_out":
                    return state.sold_out;
                case "expired":
                    return state.expired;
                case "inactive":
                    return state.inactive;
                case "edit":
                    return state.inactive;
                case "draft":
                    return state.draft;
                case "private":
                    return state.@private;
                case "unavailable":
                    return state.unavailable;
                case "alchemy":
                case "create":
                default:
                    throw new InvalidEnumArgumentException(listingState);
            }
        }

        /// <summary>
        /// Returns the base-price text for the title, ending in one space that separates it from
        /// the name. It returns an empty string when NoGrundpreisImTitel is set or the article has
        /// no Grundpreis. The text comes from Grundpreis.GetCompleteString with the article's
        /// FinalPreis.
        /// </summary>
        private static string GetGrundpreisPrefix(Common.Artikel artikel, EtsyShopSettings etsyShopSettings)
        {
            if (artikel == null)
            {
                throw new ArgumentNullException(nameof(artikel));
            }

            if (etsyShopSettings == null)
            {
                throw new ArgumentNullException(nameof(etsyShopSettings));
            }

            if (etsyShopSettings.NoGrundpreisImTitel)
            {
                return string.Empty;
            }

            if (artikel.Grundpreis == null)
            {
                return string.Empty;
            }

            decimal finalPreis = artikel.FinalPreis;
            return $"{artikel.Grundpreis.GetCompleteString(finalPreis)} ";
        }

        #endregion
    }
}

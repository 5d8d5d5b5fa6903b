/*
 * Handles Etsy listing images, order import, refunds, payment and shipping status, shop sections,
 * shipping profiles and credential checks for the connector. Each call goes through the
 * ListingImage, Receipt, Payment, PaymentAdjustment, ShopSection or ShippingTemplate helpers,
 * which mostly return a tuple or string whose first part is Etsy's error text. Outcomes go to the
 * caller through the onSuccess and onError callbacks, not return values, and a method usually
 * returns right after reporting an error. SetArtikelBild falls back to AddArtikelBild when the
 * image is not on the listing, and on a failed replacement it reuses DeleteArtikelBild. Listing
 * ids come from Artikel.ShopId and image ids from ArtikelBild.ShopId.
 */
using Draderel.Common.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using RestSharp;
using Newtonsoft.Json;
using Draderel.Common;
using Draderel.Wawi;
using Draderel.Common.Exceptions;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Upload;
using Draderel.Marketplace.Etsy.Models;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Common.Logging;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Common.Enums;

namespace Draderel.Marketplace.Etsy
{
    public partial class EtsyConnector : BatchMarketplaceConnector
    {
        #region ArtikelBild

        /// <summary>
        /// Reuses an image already on the listing when ArtikelBild.ShopId parses as an image id and
        /// Etsy returns that image, re-ranking it only if its position differs. Otherwise it loads
        /// the image bytes if needed, uploads a new image and stores the returned id in
        /// ArtikelBild.ShopId. A failed lookup is only logged and leads to a fresh upload.
        /// </summary>
        public override void AddArtikelBild(Artikel artikel, Draderel.Common.ArtikelBild artikelBild, 
            Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Transaction("Adding ArtikelBild for Artikel {0}", artikel);

            // Wrapped so that an exception while checking already uploaded images is caught and
            // does not stop the upload.
            ExceptionUtils.DoCatched(() =>
            {
                UArtikel.CheckAlreadyUploadedImages(Unicorn, Shop, artikel);
            });

            // Without a numeric listing id there is nothing to attach the image to, so the error
            // is reported and nothing is uploaded.
            if (!long.TryParse(artikel.ShopId, out long listing_id))
            {
                onError(ItemError.Artikel.Allgemeines.ArticleNotFound.ToList());
                return;
            }

            // Check Sortierung
            int rank = artikelBild.Sort == 0 ? 1 : artikelBild.Sort;

            // Dateiendung prüfen
            var FileType = artikelBild.ToFile().Function(f => f.Type, MediaFileType.Undefiniert);

            // Prüfen, ob Bild mit der Etsy-Image-Id bereits vorhanden
            if (long.TryParse(artikelBild.ShopId, out long listing_image_id))
            {
                // rank is the image's Sort value, except that Sort 0 becomes rank 1; for example
                // Sort 3 gives rank 3.
                Tuple<string, ListingImage> result = ListingImage.GetListingImage(this, listing_id, listing_image_id);
                // A non-null Item1 is the error text; the lookup failure is only logged, and the
                // code continues to a fresh upload below.
                if (result.Item1 != null)
                {
                    Log.Warning("Etsy Connector GetImage_Listing failed " + result.Item1, this.Shop);
                }
                else
                {
                    var image = result.Item2;
                    if (image != null)
                    {
                        // vorhanden, aber Sequenzwarnung "The listing_image with listing_image_id: 52085132 is currently sequenced after a different image. To correct this, call the endpoint again with the rank you wish to use. "
                        if (image.rank != rank)
                        {
                            // A mismatch, for example stored rank 2 while Sort is 3, is corrected
                            // by calling the upload with null image data and the existing image
                            // id, so the image is moved rather than sent again.
                            Log.Warning("Etsy Connector AddArtikelBild Bilderreihenfolge!");
                            // then update image with correct rank
                            result = ListingImage.UploadListingImage(this, listing_id, null, FileType, image.listing_image_id, rank);
                            // If the re-rank fails, a warning is logged and the code still reports
                            // the existing image id as success further down.
                            if (result.Item1 != null)
                            {
                                Log.Warning("Etsy Connector GetImage_Listing failed " + result.Item1, this.Shop);
                            }
                            else
                            {
                                onSuccess(result.Item2.listing_image_id.ToString());
                                return;
                            }
                        }
                        onSuccess(image.listing_image_id.ToString());
                        return;
                    }
                        
                }
                
            }

            // Image bytes are loaded from the Wawi only when they are missing; the second check
            // follows because loading can leave Image null.
            if (artikelBild.Image == null)
            {
                TArtikelBildContent.LoadImageData(Wawi, Shop, artikelBild, artikelBild.ArtikelWawiId);
            }

            if (artikelBild.Image == null)
            {
                onError(new ItemError("Keine Bilddateien vorhanden", true).ToList());
                // After the error is reported, the image record is flagged for deletion, with the
                // calling method's name passed as the source.
                UArtikel.SetToDelete(Unicorn, Shop, artikel, artikelBild, "EtsyConnector.AddArtikelBild()");
                return;
            }

            // Passes -1 where the re-rank call passes an existing image id, and sends the loaded
            // bytes at the computed rank.
            var res = ListingImage.UploadListingImage(this, listing_id, artikelBild.Image, FileType, -1, rank);

            if (res.Item1 != null)
            {
                // Etsy's ten-image limit is recognised by substring and mapped to a dedicated
                // error; any other text is wrapped in a generic error.
                if (res.Item1.Contains("Listings are only allowed 10 images."))
                {
                    onError(ItemError.Artikel.Bilder.Max10PicturesAllowed.ToList());
                    return;
                }
                else
                {
                    onError(new ItemError("Etsy AddArtikelBild failed " + res.Item1, true).ToList());
                }
                return;
            }

            // Storing the new id on the ArtikelBild lets later Set and Delete calls address this
            // image; only this callback call is null-checked.
            artikelBild.ShopId = res.Item2.listing_image_id.ToString();
            onSuccess?.Invoke(res.Item2.listing_image_id.ToString());
        }

        #endregion

        /// <summary>
        /// Replaces an existing listing image in place when its id is known and Etsy still has it.
        /// Otherwise, or when the replacement fails and the follow-up delete succeeds, it falls
        /// back to AddArtikelBild. The NoPictureChanges setting skips all work and reports a marker
        /// string instead of an id.
        /// </summary>
        public override void SetArtikelBild(Artikel artikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            if (_shopSettings.NoPictureChanges)
            {
                onSuccess("no_changes_allowed_by_shopsetting");
                Log.Info($"Skip SetArtikelBild, because no changes allowed by etsy shopSetting 'NoPictureChanges' ({artikel})");
                return;
            }

            ExceptionUtils.DoCatched(() =>
            {
                UArtikel.CheckAlreadyUploadedImages(Unicorn, Shop, artikel);
            });

            // Unlike AddArtikelBild, image data is loaded before any lookup, so missing data ends
            // the call even when the listing image exists.
            if (artikelBild.Image == null)
            {
                TArtikelBildContent.LoadImageData(Wawi, Shop, artikelBild, artikelBild.ArtikelWawiId);

                if (artikelBild.Image == null)
                {
                    onError(new ItemError("Keine Bilddateien vorhanden", true).ToList());
                    UArtikel.SetToDelete(Unicorn, Shop, artikel, artikelBild, "EtsyConnector.SetArtikelBild()");
                    return;
                }
            }

            // exists decides at the end whether AddArtikelBild still has to run; it is set when
            // the lookup finds the image and cleared when the fallback delete succeeds.
            bool exists = false;
            // erst GetListingImage
            if (artikelBild.ShopId.HasContent() && !artikelBild.ShopId.Contains(nameof(ArtikelBild)))
            {
                // Only ShopId values that are non-empty and do not contain the text ArtikelBild
                // are looked up; both ids go through long.Parse, which throws on non-numeric
                // input.
                Tuple<string, ListingImage> result = ListingImage.GetListingImage(this, long.Parse(artikel.ShopId), long.Parse(artikelBild.ShopId));
                if (result.Item1 != null)
                {
                    // Here a lookup error ends the call, whereas AddArtikelBild logs it and
                    // uploads anew.
                    onError(new ItemError("Etsy SetArtikelBild failed " + result.Item1, true).ToList());
                    return;
                }
                else
                {
                    if (result.Item2 != null)
                    {
                        exists = true;

                        // Check Sortierung
                        int rank = artikelBild.Sort == 0 ? 1 : artikelBild.Sort;
                        // Dateiendung prüfen
                        var FileType = artikelBild.ToFile().Function(f => f.Type, MediaFileType.Undefiniert);

                        // replace: true with the existing image id sends the new bytes for that
                        // image at the computed rank.
                        result = ListingImage.UploadListingImage(this, long.Parse(artikel.ShopId), artikelBild.Image, FileType, long.Parse(artikelBild.ShopId), rank, replace: true);
                        if (result.Item1 != null)
                        {
                            // This branch compares the full limit message exactly, while
                            // AddArtikelBild checks only for a substring.
                            if (result.Item1 == "Listings are only allowed 10 images. Please delete one before trying to upload a new image.")
                            {
                                onError(ItemError.Artikel.Bilder.Max10PicturesAllowed.ToList());
                            }
                            else
                            {
                                onError(new ItemError("Etsy SetArtikelBild failed " + result.Item1, true).ToList());
                            }
                            // Wenn die Bildhöhe geändert wird verliert es seinen Slot! 
                            // Man kann dann nur noch über ein Delete and Add für Ersatz sorgen
                            DeleteArtikelBild(artikel, artikelBild, 
                                s => { exists = false;
                                    // also artikelBild liegt ein neuer #ShopId für #Add vor
                                }, onError);
                        }
                        // Only a successful replacement reports success with the returned id.
                        // After a failed replacement, exists stays true if the delete also failed,
                        // so no add runs. If the delete succeeds, exists becomes false and the add
                        // below uploads the image again.
                        if(exists && result.Item1 == null)
                        {
                            artikelBild.ShopId = result.Item2.listing_image_id.ToString();
                            onSuccess(artikelBild.ShopId);
                        }
                    }
                }
            }
            // sonst UploadListingImage
            if (!exists)
            {
                // Reached when there is no usable id, when Etsy no longer has the image, or when
                // the replaced image was deleted; in that last case the replacement error has
                // already been reported before the add runs.
                AddArtikelBild(artikel, artikelBild, onSuccess, onError);
            }
        }

        /// <summary>
        /// Removes one image from the listing. Both ids must parse as long, and success is reported
        /// with null because no new id exists.
        /// </summary>
        public override void DeleteArtikelBild(Artikel artikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            if (_shopSettings.NoPictureChanges)
            {
                onSuccess("no_changes_allowed_by_shopsetting");
                Log.Info($"Skip DeleteArtikelBild, because no changes allowed by etsy shopSetting 'NoPictureChanges' ({artikel})");
                return;
            }

            Log.Transaction("Deleting ArtikelBild for Artikel {0}", artikel);

            if (!long.TryParse(artikel.ShopId, out long listing_id))
            {
                onError(ItemError.Artikel.Allgemeines.ArticleNotFound.ToList());
                return;
            }

            if (!long.TryParse(artikelBild.ShopId, out long listing_image_id))
            {
                onError(ItemError.Artikel.Bilder.PictureNotFound.ToList());
                return;
            }

            // DeleteListingImage returns only an error string, where null means success.
            var error = ListingImage.DeleteListingImage(this, listing_id, listing_image_id);

            if (error != null)
            {
                onError(new ItemError("Etsy DeleteArtikelBild failed " + error, true).ToList());
                return;
            }

            onSuccess(null);
        }

        #region Bestellungen

        public override List<Bestellung> Bestellungen
        {
            // Every read of this property queries Etsy again; nothing is cached.
            get { return GetBestellungen(); }
        }

        private List<Bestellung> GetBestellungen()
        {
            var bestellungen = new List<Bestellung>();

            // Looks back at most 30 days. A BestellungZeitraum of 45 gives 30 and 7 gives 7,
            // counted from midnight today and converted to a Unix timestamp.
            var days = Math.Min((int)ShopSettings.BestellungZeitraum, 30);
            var start = TimeUtils.DateTimeToUnix(DateTime.Today.AddDays(-days));

            var allShopReceipts = Receipt.FindAllShopReceipts(this, _shopSettings.EtsyShopId, start, -1, start);

            // On error only a warning is logged, and the Item2 receipts are still iterated below.
            if (allShopReceipts.Item1 != null)
            {
                Log.Warning("Etsy Connector FindAllShopReceipts failed " + allShopReceipts.Item1, this.Shop);
            }

            foreach (var receipt in allShopReceipts.Item2)
            {
                try
                {
                    // Each receipt is converted on its own, so a failing conversion is logged and
                    // skipped without losing the other orders.
                    bestellungen.Add(receipt.ToBestellung(this, Unicorn, Shop, _shopSettings));
                }
                catch (Exception ex)
                {
                    Log.Warning("Could not convert order");
                    Log.Warning(ex, this.Shop);
                }
            }

            return bestellungen;
        }

        #endregion

        public override List<Storno> GetStorno(int days)
        {
            return GetStorno(days, true);
        }

        /// <summary>
        /// Flags an unfinished local order as refunded when all of its Etsy payments have
        /// adjusted_gross 0 and an adjustment of one of those payments has status REFUNDED. At most
        /// one Storno is added per order.
        /// </summary>
        private List<Storno> GetStorno(int days, bool retry)
        {
            var storno = new List<Storno>();
            var list = UBestellung.GetUnfinished(Unicorn, Shop, days);

            foreach (var uBestellung in list)
            {
                // Orders whose marketplace id is not numeric are skipped and never produce a
                // Storno.
                if (long.TryParse(uBestellung.MarketplaceOrderId, out long receipt_id))
                {
                    var payments = Payment.FindShopPaymentByReceipt(this, _shopSettings.EtsyShopId, receipt_id, Shop);

                    var isRefundMethod = false;
                    // All is also true for an empty payment list, so an order without payments
                    // enters the loop, which then has nothing to check.
                    if (payments.All(p => p.adjusted_gross == 0))
                    {
                        foreach (var payment in payments)
                        {
                            // Once a refund is found, no further payments are checked, so the same
                            // order is not added twice.
                            if (isRefundMethod) break;

                            var res = PaymentAdjustment.FindPaymentAdjustments(this, payment.payment_id);
                            // If the adjustment lookup fails, that payment is not counted and the
                            // next payment is checked.
                            if (res.Item1 == null)
                            {
                                foreach (var paymentAdjustment in res.Item2)
                                {
                                    if (paymentAdjustment.status == "REFUNDED")
                                    {
                                        storno.Add(new Storno(uBestellung.ToBestellung(Unicorn, false),
                                            StornoReason.Refund));
                                        isRefundMethod = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return storno;
        }

        #region SetBezahlt
        /// <summary>
        /// Sends the local paid flag to the Etsy receipt; Bestellung.ShopId must be numeric, or
        /// long.Parse throws before any request is made.
        /// </summary>
        public override void SetBezahlt(BestellungsInfo info, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            var bezahlt = false;            // Unbezahlt
            if (info.Bestellung.Bezahlt) bezahlt = true;       // Bezahlt

            var result = Receipt.UpdateReceipt(this, long.Parse(info.Bestellung.ShopId), bezahlt);
            if (result.Item1 != null)
            {
                onError(new ItemError("Etsy SetBezahlt failed " + result.Item1, true).ToList());
                return;
            }

            onSuccess(null);
        }
        #endregion SetBezahlt

        #region SetVersendet
        /// <summary>
        /// Submits tracking for each shipment that has both a tracking number and a carrier. For
        /// shipments missing either, it calls UpdateReceipt instead. Errors from all shipments are
        /// collected and reported together, so one failure does not stop the others.
        /// </summary>
        public override void SetVersendet(BestellVersandInfo info, Action<VersandInfo> onSuccess, Action<List<ItemError>> onError)
        {
            var errors = new List<ItemError>();

            // Flattens the shipping infos of all delivery notes, so several parcels lead to
            // several calls for the same receipt.
            var sevs = info
                .LieferscheinVersandInfos
                .SelectMany(x => x.VersandInfos);

            // The order's ShopId is used as the receipt id for both kinds of call.
            var versandId = long.Parse(info.Bestellung.ShopId);
            var shopId = _shopSettings.EtsyShopId;

            foreach (var sev in sevs)
            {
                // Etsy SubmitTracking Auto-Notify verursacht "Too Late" Warning
                if (sev.TrackingNummer.HasContent() && sev.Versanddienstleister.HasContent())
                {
                    var error = Receipt.SubmitTracking(this, shopId, versandId, sev.TrackingNummer, sev.Versanddienstleister);
                    // An error saying the shipping email was already sent is ignored, compared
                    // case-insensitively, so a repeated submission counts as success.
                    if (error != null && !error.Contains("Shipping notification email has already been sent for this receipt.", StringComparison.OrdinalIgnoreCase))
                    {
                        // Both missing-field messages map to the same TrackingIsMissing error.
                        if(error == "tracking_code not provided in request")
                        {
                            errors.Add(ItemError.Bestellungen.TrackingIsMissing);
                        }
                        else if (error == "carrier_name not provided in request")
                        {
                            errors.Add(ItemError.Bestellungen.TrackingIsMissing);
                        }
                        else
                        {
                            errors.Add(new ItemError("SubmitTracking failed " + error, true));
                        }
                    }
                }
                else
                {
                    // Passes null where SetBezahlt passes the paid flag, and true as the following
                    // argument.
                    var result = Receipt.UpdateReceipt(this, versandId, null, true);
                    if (result.Item1 != null)
                    {
                        errors.Add(new ItemError("UpdateReceipt failed " + result.Item1, true));
                    }
                }
            }

            // If any shipment failed, no success is reported, even though the other submissions
            // may already have been applied.
            if (errors.Count > 0)
            {
                onError(errors);
                return;
            }

            onSuccess(null);
        }
        #endregion SetVersendet

        #region Kategorien

        /// <summary>
        /// Maps section ids to titles on every read. On error it returns an empty dictionary, so
        /// callers cannot tell a failure from a shop with no sections.
        /// </summary>
        public Dictionary<long, string> GetKategorien
        {
            get
            {
                // Link: https://developer.etsy.com/documentation/reference#operation/findAllShopSections
                // Holt alle gültigen Sections (Kategorien) zu einem Shop
                var kategories = ShopSection.FindAllShopSections(this, _shopSettings.EtsyShopId);

                if (kategories.Item1 != null)
                {
                    Log.Warning("Etsy Connector GetKategorien failed " + kategories.Item1, this.Shop);
                    return new Dictionary<long, string>();
                }

                // ToDictionary throws if the same section id appears twice in the result.
                var dict = kategories.Item2.ToDictionary(k => k.shop_section_id, v => v.title);

                return dict;
            }
        }

        /// <summary>
        /// Returns the id of an existing section with exactly the same name, or creates a new one.
        /// If several sections share that title, the first match is used.
        /// </summary>
        public override void AddKategorie(Draderel.Common.Interface.Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // Vorhandene holen
            var categories = GetKategorien;

            if (categories.ContainsValue(kategorie.Name))
            {
                onSuccess(categories.First(c => c.Value == kategorie.Name).Key.ToString());
                return;
            }

            // A null result from CreateShopSection is the only failure signal, so the reported
            // error carries no Etsy text.
            var kat = ShopSection.CreateShopSection(this, _shopSettings.EtsyShopId, kategorie.Name);
            if(kat != null)
            {
                kategorie.ShopId = kat.shop_section_id.ToString();
                onSuccess(kategorie.ShopId);
                return;
            }
            onError(new ItemError("Etsy AddKategorie failed", true).ToList());
        }

        #endregion Kategorien

        #region VersandKlassen

        public override List<string> VersandKlassen
        {
            // Reading the list also stores the id-to-title pairs in EtsyVersandKlassen and saves
            // the shop settings, so this getter has side effects.
            get
            {
                // Link: https://developer.etsy.com/documentation/reference/#operation/getShopShippingProfile
                // Holt die ShippingProfile zum UserPermalink
                var shippingProfiles = ShippingTemplate.FindAllUserShippingProfiles(this, _shopSettings.EtsyUserid, Shop);

                List<string> value = new List<string>();
                Dictionary<long, string> dict = new Dictionary<long, string>();
                foreach (var profile in shippingProfiles)
                {
                    value.Add(profile.title);
                    // The indexer lets a repeated template id overwrite the earlier entry instead
                    // of throwing, while the title list keeps both titles.
                    dict[profile.shipping_template_id] = profile.title;
                }
                // An empty result keeps the previously stored shipping classes, but the settings
                // are saved either way.
                if (dict.Count > 0)
                {
                    _shopSettings.EtsyVersandKlassen = dict;
                }
                SettingsConnector.SaveSettings(this.Unicorn, nameof(EtsyConnector), this.Shop, _shopSettings);

                return value;
            }
        }
        #endregion VersandKlassen

        #region AUTHENTICATION
        /// <summary>
        /// Requires an EtsyAccess with both a permanent token and a permanent secret, then calls
        /// oauth/scopes. The credentials count as valid only for a 200 answer with a JSON body
        /// whose count is above 0.
        /// </summary>
        public override bool ValidateCredentials(ShopSettings shopSettingsToValidate)
        {
            try
            {
                EtsyAccess access = shopSettingsToValidate?.Access.To<EtsyAccess>();

                if (access == null)
                {
                    return false;
                }

                if (access.PermanentToken.IsNullOrEmpty() || access.PermanentSecret.IsNullOrEmpty())
                {
                    return false;
                }

                // The credentials under test are stored in _access before the request and are not
                // restored afterwards, whatever the outcome.
                _access = access;
                var valid = false;

                // valid is set inside the callback, so the result depends on RequestAuth invoking
                // it before it returns.
                RequestAuth("oauth/scopes", Method.GET, null, restResponse =>
                {
                    if (restResponse == null || restResponse.StatusCode != HttpStatusCode.OK)
                    {
                        return;
                    }

                    if (restResponse.Content.IsNullOrEmpty())
                    {
                        return;
                    }

                    dynamic json = JsonConvert.DeserializeObject(restResponse.Content);

                    // json is dynamic, so a body without a count member throws at runtime; that
                    // exception is caught below and the method returns false.
                    valid = json != null && json.count > 0;
                });

                return valid;
            }
            catch (Exception ex)
            {
                // Any exception is logged and treated as invalid credentials.
                Log.Warning(ex.ToString(), this.Shop);
            }
            return false;
        }

        #endregion AUTHENTICATION

        #region Validation

        public override List<ArtikelBaseFields> AssertBase()
        {
            // Only the short and long text are declared as required base fields; the article and
            // category lists below declare none.
            return new List<ArtikelBaseFields>
            {
                ArtikelBaseFields.Kurztext,                 // -> 140 Zeichen
                ArtikelBaseFields.Langtext                  // -> bis 5.000 Text
            };
        }

        public override List<ArtikelFields> AssertArtikel()
        {
            return new List<ArtikelFields>
            {
            };
        }

        public override List<KategorieFields> AssertKategorien()
        {
            return new List<KategorieFields>
            {
            };
        }
        #endregion
    }
}

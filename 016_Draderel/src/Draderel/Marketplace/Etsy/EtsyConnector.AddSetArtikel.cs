/*
 * Pushes articles to an Etsy shop as listings through three entry points that share one guard and
 * one flow. AddArtikel validates the article, creates a draft listing and stores its id in ShopId.
 * SetArtikel loads the existing listing by that ShopId and compares it field by field. It then
 * sends one update holding only the differing fields plus a target state, and afterwards writes
 * taxonomy attributes and translations. Both end in SetArtikelQuick, which pushes price and stock
 * through either a variation path or a single-article path. The shared field
 * _suppressedByApiDailyLimitUntil is set when SetArtikel sees a quota error, and it makes every
 * entry point refuse work until that time passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using System.Web;
using Draderel.Common.Settings.Shops;
using Draderel.Utils;
using Draderel.Common.Logging;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Newtonsoft.Json;
using RestSharp;
using System.Diagnostics;
using System.Windows.Forms;
using Draderel.Marketplace.Etsy.Models;
using EtsyProps = Draderel.Marketplace.Etsy.Models.EtsyProps;
using Draderel.Common.Exceptions;
using System.Security.Cryptography;
using ListingImageModel = Draderel.Marketplace.Etsy.Models.ListingImage;

namespace Draderel.Marketplace.Etsy
{
    public partial class EtsyConnector : BatchMarketplaceConnector
    {
        private void GetMethodTable()
        {
            var parameter = new Dictionary<string, object>() {
                { "language", "de"}
            };
            Request("/", Method.GET, parameter, (response) =>
            {
                var ok = response.StatusCode;
            });
            Request("/types/enum/occasion", Method.GET, parameter, (response) =>
            {
                var ok = response.StatusCode;
            });
            Request("/types/enum/recipient", Method.GET, parameter, (response) =>
            {
                var ok = response.StatusCode;
            });
            Request("/types/enum/when_made", Method.GET, parameter, (response) =>
            {
                var ok = response.StatusCode;
            });
            Request("/types/enum/who_made", Method.GET, parameter, (response) =>
            {
                var ok = response.StatusCode;
            });
        }

        /// <summary>
        /// Creates the listing (as a draft) with the fields SetArtikel writes; the new listing id becomes
        /// the ShopId. Translations, exact price, stock and variations follow as after SetArtikel.
        /// </summary>
        public override void AddArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // A null article throws instead of being reported through onError.
            if (artikel is null)
            {
                throw new ArgumentNullException(nameof(artikel));
            }

            Log.Transaction($"{Shop}.{nameof(AddArtikel)}({artikel})");

            // While the quota pause set by SetArtikel is running, the article is marked as
            // suppressed and the call ends without contacting the API.
            if (DateTime.Now < _suppressedByApiDailyLimitUntil)
            {
                UArtikel.SetSuppressedByApiDailyLimit(Unicorn, Shop, 2);
                onError(ItemError.Sonstiges.Kommunikation.DailyApiLimitReached.ToList());
                return;
            }

            // Pricing, shipping, category and who_made problems are collected into one list. The
            // caller gets all of them in a single onError call, and no listing is created if any
            // are present.
            var itemErrorArtikel = CheckArtikelPricing(artikel, ShopSettings);
            var shippingTemplateId = GetShippingTemplateId(artikel, _shopSettings, ShopSettings, MarketplaceSettings);
            // A shipping template id of -1 means no template matched the article.
            if (shippingTemplateId == -1)
            {
                itemErrorArtikel.Add(ItemError.Versandklassen.ShippingClassNotFound);
            }
            // PortalId must hold the numeric Etsy taxonomy id. Anything unparsable, including null
            // or empty, is reported as a missing portal category.
            if (!long.TryParse(artikel.PortalId, out var categoryId))
            {
                itemErrorArtikel.Add(ItemError.Artikel.Allgemeines.PortalCategoryNotFound);
            }
            // who_made is required for a new listing (SetArtikel only leaves it out).
            EtsyProps.WhoMade whoMade = GetWhoMade(artikel, _shopSettings);
            if (whoMade == null)
            {
                itemErrorArtikel.Add(ItemError.Artikel.Attribute.AttributeValueMissing);
            }
            if (itemErrorArtikel.Count > 0)
            {
                onError(itemErrorArtikel);
                return;
            }

            EtsyProps.WhenMade whenMade = GetWhenMade(artikel, _shopSettings);
            // Zero delivery days is raised to 1, so processing_min is at least one day. For
            // example, Lieferzeit 0 gives min 1 and Lieferzeit 5 gives min 5; max adds the result
            // of GetLieferZeitBisAddition on top.
            int dayLimitProcessing = artikel.Lieferzeit == 0 ? 1 : artikel.Lieferzeit;
            // The same prefix is passed to AddTranslations below, so the title and its
            // translations are built alike.
            var grundpreisPrefix = GetGrundpreisPrefix(artikel, _shopSettings);
            // Stock is capped at 999, so 1500 becomes 999. The title is the prefix plus the name
            // cut by Left(140), and non_taxable is true only for Steuer.NoMwSt. The listing is
            // always created as a draft; the state logic in SetArtikel decides on a later run
            // whether it goes active.
            var createListingResult = Listing.CreateListing(this,
                Math.Min((int) artikel.Lagerbestand, 999),
                (grundpreisPrefix + artikel.Name).Left(140),
                artikel.Beschreibung,
                (float) artikel.FinalPreis,
                whoMade,
                GetIsSupply(artikel, whoMade, whenMade),
                whenMade,
                shippingTemplateId,
                language: language.de,
                materials: GetMaterials(artikel),
                shop_section_id: GetShopSectionId(artikel),
                is_customizable: GetIsCustomizable(artikel, _shopSettings),
                non_taxable: artikel.MwSt == Steuer.NoMwSt,
                state: state.draft,
                processing_min: dayLimitProcessing,
                processing_max: dayLimitProcessing + GetLieferZeitBisAddition(artikel, _shopSettings, 3),
                taxonomy_id: categoryId,
                tags: GetTags(artikel),
                recipient: GetRecipient(artikel),
                occasion: GetOccasion(artikel),
                style: GetStyle(artikel));

            // Item1 carries the API error text and Item2 the listing. A non-null error means no id
            // is available, so ShopId is left untouched.
            if (createListingResult.Item1 != null)
            {
                onError(new ItemError($"{Shop}.{nameof(AddArtikel)} ApiError {createListingResult.Item1}", true).ToList());
                return;
            }

            var listingId = createListingResult.Item2.listing_id;
            // ShopId is written before translations and the success callback, so the caller and
            // later SetArtikel runs see the new listing id.
            artikel.ShopId = listingId.ToString();
            // Translations are added with the new listing id and the same Grundpreis prefix as the
            // title.
            AddTranslations(listingId, artikel, grundpreisPrefix);
            // Success is reported as soon as the listing exists, and the inventory pass that
            // follows can no longer turn it into a failure.
            onSuccess(artikel.ShopId);

            // Price, stock and variations go into the inventory; their outcome is only logged, the
            // add has been reported.
            SetArtikelQuick(artikel, s => { }, errors => Log.Warning(string.Join("; ", errors), Shop));
        }

        /// <summary>
        /// Brings an existing listing in line with the article. It validates like AddArtikel and
        /// loads the listing by the numeric ShopId. It uploads pictures only if the listing has
        /// none, builds a change set and sends one update if anything differs. It then syncs
        /// taxonomy attributes and translations, reports success, and finally runs SetArtikelQuick
        /// for price and stock.
        /// </summary>
        public override void SetArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            if (artikel is null)
            {
                throw new ArgumentNullException(nameof(artikel));
            }

            Log.Transaction($"{Shop}.{nameof(SetArtikel)}({artikel})");

            if (DateTime.Now < _suppressedByApiDailyLimitUntil)
            {
                UArtikel.SetSuppressedByApiDailyLimit(Unicorn, Shop, 2);
                onError(ItemError.Sonstiges.Kommunikation.DailyApiLimitReached.ToList());
                return;
            }

            Log.Verbose("Updating Artikel {0}", artikel);

            var itemErrorArtikel = CheckArtikelPricing(artikel, ShopSettings);

            var shippingTemplateId = GetShippingTemplateId(artikel, _shopSettings, ShopSettings, MarketplaceSettings);
            if (shippingTemplateId == -1)
            {
                itemErrorArtikel.Add(ItemError.Versandklassen.ShippingClassNotFound);
            }

            var categoryId = -1L;
            if (!long.TryParse(artikel.PortalId, out categoryId))
            {
                itemErrorArtikel.Add(ItemError.Artikel.Allgemeines.PortalCategoryNotFound);
            }

            if (itemErrorArtikel.Count > 0)
            {
                onError(itemErrorArtikel);
                return;
            }

            // ShopId is checked only after validation has passed. A value that is not a number is
            // reported as ArticleNotFound on its own.
            if (!long.TryParse(artikel.ShopId, out var listingId))
            {
                onError(ItemError.Artikel.Allgemeines.ArticleNotFound.ToList());
                return;
            }

            // As with CreateListing, Item1 holds the error text and Item2 the listing.
            var getListingResult = Listing.GetListing(this, listingId);
            var error = getListingResult.Item1;
            if (error != null)
            {
                // The quota message starts a two-hour pause through
                // _suppressedByApiDailyLimitUntil, which all three entry points check, in addition
                // to marking the article.
                if (error.Contains("You have exceeded your quota of"))
                {
                    UArtikel.SetSuppressedByApiDailyLimit(Unicorn, Shop, 2);
                    _suppressedByApiDailyLimitUntil = DateTime.Now.AddHours(2);
                    onError(ItemError.Sonstiges.Kommunikation.DailyApiLimitReached.ToList());
                    return;
                }
                else if (error.Contains("<title>502 Server Error</title>") && error.Contains("<p>Please try again in 30 seconds."))
                {
                    // A 502 page asking for a retry in 30 seconds delays only this article, for
                    // one minute, through its SuppressUntil. It is reported with the same
                    // daily-limit error.
                    var ua = UArtikel.GetOrCreate(Unicorn, Shop, artikel);
                    ua.SuppressUntil = DateTime.Now.AddMinutes(1);
                    onError(ItemError.Sonstiges.Kommunikation.DailyApiLimitReached.ToList());
                    return;
                }

                onError(new ItemError($"{Shop}.{nameof(SetArtikel)} ApiError {error}", true).ToList());
                return;
            }

            var oldListing = getListingResult.Item2;

            Log.Transaction($"oldListing.listing_id is {oldListing.listing_id}");

            var oldState = GetState(oldListing.state);
            // A user_id of 0 in the returned listing is treated as no listing, and so is a removed
            // state.
            if (oldListing.user_id == 0)
            {
                onError(ItemError.Artikel.Allgemeines.ArticleNotFound.ToList());
                return;
            }
            if (oldState == state.removed)
            {
                onError(ItemError.Artikel.Allgemeines.ArticleNotFound.ToList());
                return;
            }

            // Pictures are uploaded only to a listing that has none, one per distinct Hash and at
            // most MaxPicturesOnMarketplace. Upload failures are logged as warnings and do not
            // stop the update.
            if (oldListing.Images.Count == 0)
            {
                foreach (var b in artikel.ArtikelBilder.DistinctBy(x => x.Hash).Take(MaxPicturesOnMarketplace))
                {
                    AddArtikelBild(artikel, b, s => { }, errors => Log.Warning(string.Join("; ", errors), Shop));
                }
            }

            // Renewal is requested only for an expired listing, and only when the shop allows
            // automatic renewal.
            var renew = _shopSettings.RenewAutomatic && oldState == state.expired;
            long shopSectionId = GetShopSectionId(artikel);
            EtsyProps.WhenMade whenMade = GetWhenMade(artikel, _shopSettings);
            EtsyProps.WhoMade whoMade = GetWhoMade(artikel, _shopSettings);
            EtsyProps.Recipient recipient = GetRecipient(artikel);
            EtsyProps.Occasion occasion = GetOccasion(artikel);
            string[] tags = GetTags(artikel);
            string[] materials = GetMaterials(artikel);
            string[] styles = GetStyle(artikel);
            bool customizable = GetIsCustomizable(artikel, _shopSettings);
            bool supply = GetIsSupply(artikel, whoMade, whenMade);

            // ändert diese Routine was im Listing? 
            string thischanged = string.Empty;
            // Each this* value starts at -1 or null, which marks a field as unchanged. A field
            // takes the new value only when it differs from oldListing, and its name is then
            // appended to thischanged, which decides whether an update is sent at all.
            int processingMin = -1;
            int processingMax = -1;
            long thistaxonomy = -1L;
            long thisShippingTemplateId = -1L;
            EtsyProps.WhenMade thisWhenMade = null;
            long thisShopSectionId = -1L;
            EtsyProps.Recipient thisRecipient = null;
            EtsyProps.Occasion thisOccasion = null;
            bool? thisCustomizable = null;
            bool? thisSupply = null;
            EtsyProps.WhoMade thisWhoMade = null;
            string thisTitle = null;
            string thisDescription = null;
            bool? thisIsVat = null;

            // This uses the same one-day minimum as AddArtikel, so both methods compute identical
            // processing bounds.
            int dayLimitProcessing = artikel.Lieferzeit;
            if (dayLimitProcessing == 0)
            {
                dayLimitProcessing = 1;
            }

            int lieferZeitAddOn = GetLieferZeitBisAddition(artikel, _shopSettings, 3);

            // start thischanged

            if (oldListing.taxonomy_id != categoryId)
            {
                thistaxonomy = categoryId;
                thischanged += "taxonomy_id ";
            }

            if (oldListing.shipping_template_id != shippingTemplateId)
            {
                thisShippingTemplateId = shippingTemplateId;
                thischanged += "shipping_template_id ";
            }

            if (oldListing.WhenMade != whenMade)
            {
                thisWhenMade = whenMade;
                thischanged += "when_made ";
            }

            // A section id of 0 or less never moves the listing out of its current section.
            if (shopSectionId > 0 && oldListing.shop_section_id != shopSectionId)
            {
                thisShopSectionId = shopSectionId;
                thischanged += "shop_section_id ";
            }

            // The recipient is changed only on listings that already have one set. A listing whose
            // recipient is NotSpecified keeps it.
            if (oldListing.Recipient != recipient && oldListing.Recipient != EtsyProps.Recipient.NotSpecified)
            {
                thisRecipient = recipient;
                thischanged += "recipient ";
            }

            if (oldListing.Occasion != occasion)
            {
                thisOccasion = occasion;
                thischanged += "occasion ";
            }

            if (oldListing.is_customizable != customizable)
            {
                thisCustomizable = customizable;
                thischanged += "is_customizable ";
            }

            // With DontUpdateWhoMadeIsSupply set, is_supply and who_made stay as they are on Etsy.
            // who_made is also never sent when the article yields none.
            if (!_shopSettings.DontUpdateWhoMadeIsSupply && oldListing.is_supply != supply)
            {
                thisSupply = supply;
                thischanged += "is_supply ";
            }

            if (!_shopSettings.DontUpdateWhoMadeIsSupply && whoMade != null && oldListing.WhoMade != whoMade)
            {
                thisWhoMade = whoMade;
                thischanged += "who_made ";
            }

            // If either bound differs, both are resent. For example, Lieferzeit 2 with an addition
            // of 3 must match min 2 and max 5.
            if (oldListing.processing_min != dayLimitProcessing || oldListing.processing_max != dayLimitProcessing + lieferZeitAddOn)
            {
                processingMin = dayLimitProcessing;
                processingMax = dayLimitProcessing + lieferZeitAddOn;
                thischanged += "processing_min processing_max";
            }

            {
                // The title uses the same prefix and Left(140) cut as AddArtikel, so an unchanged
                // article produces an identical title and triggers no title update.
                var name = (GetGrundpreisPrefix(artikel, _shopSettings) + artikel.Name).Left(140);
                if (oldListing.title != name)
                {
                    thisTitle = name;
                    thischanged += "title ";
                }

                if (oldListing.description != artikel.Beschreibung)
                {
                    thisDescription = artikel.Beschreibung;
                    thischanged += "description ";
                }

                // thisIsVat carries the non_taxable flag, which is true only for Steuer.NoMwSt.
                if (oldListing.non_taxable != (artikel.MwSt == Steuer.NoMwSt))
                {
                    thisIsVat = artikel.MwSt == Steuer.NoMwSt;
                    thischanged += "non_taxable ";
                }

                var tagChanged = false;
                // Tags are resent only when IsArrayEqualish reports a difference and at least one
                // current tag is missing from the new list by exact match. A list that only gains
                // entries therefore does not set tagChanged.
                if (!IsArrayEqualish(oldListing.tags, tags, StringComparer.OrdinalIgnoreCase))
                {
                    foreach (var t in oldListing.tags)
                    {
                        if (Array.IndexOf(tags, t) < 0)
                        {
                            tagChanged = true;
                        }
                    }
                    if (tagChanged)
                    {
                        thischanged += "tags ";
                    }
                }

                var materialChanged = false;
                if (!IsArrayEqualish(oldListing.materials, materials, StringComparer.OrdinalIgnoreCase))
                {
                    // Materials follow the same rule as tags, and an empty new materials list
                    // never replaces the current one.
                    if (materials.Length > 0)
                    {
                        foreach (var t in oldListing.materials)
                        {
                            if (Array.IndexOf(materials, t) < 0)
                            {
                                materialChanged = true;
                            }
                        }
                    }

                    if (materialChanged)
                    {
                        thischanged += "materials ";
                    }
                }

                var styleChanged = false;
                // Styles follow the same rule as tags.
                if (!IsArrayEqualish(oldListing.style, styles, StringComparer.OrdinalIgnoreCase))
                {
                    foreach (var t in oldListing.style)
                    {
                        if (Array.IndexOf(styles, t) < 0)
                        {
                            styleChanged = true;
                        }
                    }
                    if (styleChanged)
                    {
                        thischanged += "style ";
                    }
                }

                var vakoArtikel = GetVakoArtikels(artikel);
                bool available;

                // A variation parent counts as available when at least one variation with WawiId
                // above 0 has stock and a price above 0. A single article needs stock and a price
                // above 0 itself.
                if (artikel.IsVako)
                {
                    available = vakoArtikel.Any(a => a.WawiId > 0 && a.Lagerbestand > 0 && a.FinalPreis > 0);
                }
                else
                {
                    available = artikel.Lagerbestand > 0 && artikel.FinalPreis > 0;
                }

                // shouldState maps the current state and availability to a target. A draft goes
                // active when available, unless AlwasyDraft keeps it a draft, and an active
                // listing goes inactive when nothing is available. An inactive listing comes back
                // as active, or as a draft under AlwasyDraft, and an expired one is revived the
                // same way only with RenewAutomatic. Only transitions that alter the state add to
                // thischanged.
                state shouldState = state.@private;
                if (oldState == state.draft)
                {
                    if (available)
                    {
                        if (_shopSettings.AlwasyDraft)
                        {
                            shouldState = state.draft;
                        }
                        else
                        {
                            shouldState = state.active;
                            thischanged += "state.active ";
                        }
                    }
                    else
                    {
                        shouldState = state.draft;
                    }
                }
                else if (oldState == state.active)
                {
                    if (available)
                    {
                        shouldState = state.active;
                    }
                    else
                    {
                        shouldState = state.inactive;
                        thischanged += "state.inactive ";
                    }
                }
                else if (oldState == state.inactive)
                {
                    if (available)
                    {
                        shouldState = _shopSettings.AlwasyDraft ? state.draft : state.active;
                        thischanged += "state.active ";
                    }
                    else
                    {
                        shouldState = state.inactive;
                    }
                }
                else if (oldState == state.expired)
                {
                    if (available && _shopSettings.RenewAutomatic)
                    {
                        shouldState = _shopSettings.AlwasyDraft ? state.draft : state.active;
                        thischanged += "state.active ";
                    }
                }
                else
                {
                    // Any other state is set back to draft and forces an update. With a debugger
                    // attached, a message box also shows the state.
                    shouldState = state.draft;
                    thischanged += "state.active ";
                    if (Debugger.IsAttached)
                    {
                        MessageBox.Show($"CheckMe: oldListing.state ist {oldState}");
                    }
                }

                // ende thischanged

                if (thischanged.HasContent())
                {
                    Log.Transaction("thischanged is " + thischanged);
                    // The change set and the target state go out in one UpdateListing call. Tags,
                    // materials and styles are passed only when their flag is set, processing
                    // bounds only when above 0, and the language is German.
                    var setListingResult = Listing.UpdateListing(this,
                         listingId,
                         title: thisTitle,
                         description: thisDescription,
                         tags: tagChanged ? tags : null,
                         materials: materialChanged ? materials : null,
                         renew: renew,
                         shipping_template_id: thisShippingTemplateId,
                         shop_section_id: thisShopSectionId,
                         state: shouldState,
                         is_customizable: thisCustomizable,
                         non_taxable: thisIsVat,
                         taxonomy_id: thistaxonomy,
                         is_supply: thisSupply,
                         processing_min: processingMin > 0 ? processingMin : -1,
                         processing_max: processingMax > 0 ? processingMax : -1,
                         who_made: thisWhoMade,
                         when_made: thisWhenMade,
                         recipient: thisRecipient,
                         occasion: thisOccasion,
                         style: styleChanged ? styles : null,
                         language: language.de
                        );

                    error = setListingResult.Item1;
                    if (error != null)
                    {
                        onError(new ItemError($"{Shop}.{nameof(SetArtikel)} ApiError {error}", true).ToList());
                        return;
                    }

                    // The response listing supplies the id and, when present, the taxonomy id used
                    // for the attribute pass. Attributes therefore follow what Etsy now holds.
                    var listing = setListingResult.Item2;
                    listingId = listing.listing_id;

                    if (listing.taxonomy_id != null)
                    {
                        categoryId = listing.taxonomy_id.Value;
                    }
                }
            }

            var taxonomyNodeProperties = new List<TaxonomyNodeProperty>();
            // Without a positive taxonomy id, no node properties are loaded and the attribute loop
            // does nothing.
            if (categoryId > 0)
            {
                taxonomyNodeProperties = TaxonomyNodeProperty.GetTaxonomyNodeProperties(this, categoryId, Shop);
            }

            var actualValues = new List<PropertyValue>();
            // If reading the current attributes fails, actualValues stays empty, so every value
            // found below is written.
            var getAttributesResult = PropertyValue.GetAttributes(this, listingId);
            if (getAttributesResult.Item1 == null)
            {
                actualValues.AddRange(getAttributesResult.Item2);
            }

            // Only properties marked supports_attributes are considered.
            foreach (var taxNodeProp in taxonomyNodeProperties.Where(t => t.supports_attributes))
            {
                long propId = taxNodeProp.property_id;
                string displayName = taxNodeProp.display_name;

                // For a property named Länge on an article with a Grundpreis, the value is written
                // by UpdateAttributLaenge instead of being taken from the article's attributes.
                if (artikel.Grundpreis != null && displayName.Equals("Länge", StringComparison.CurrentCultureIgnoreCase))
                {
                    var actual = actualValues.Find(p => p.property_id == propId);
                    UpdateAttributLaenge(listingId, artikel.Grundpreis, taxNodeProp, actual);
                }
                else
                {
                    // Value sources are tried in order: the functional attribute by lowercase
                    // display name, then the attribute, then the own field. Because && binds
                    // before ||, UpdateAttribute runs only when the current values lack the value.
                    // A source ends the search if the value is already present or the write
                    // returns true; otherwise the next source is tried.
                    var attributValue = artikel.FunktionsAttribute.Get(displayName.ToLower());
                    if (attributValue.HasContent())
                    {
                        var actual = actualValues.Find(p => p.property_id == propId);
                        if (actual != null && actual.values.Contains(attributValue) || UpdateAttribute(listingId, taxNodeProp, attributValue))
                        {
                            continue;
                        }
                    }

                    var attrib = artikel.FindAttributeFast(displayName);
                    if (attrib != null)
                    {
                        var attribWert = attrib.Wert.Trim();
                        var actual = actualValues.Find(p => p.property_id == propId);
                        if (actual != null && actual.values.Contains(attribWert) || UpdateAttribute(listingId, taxNodeProp, attribWert))
                        {
                            continue;
                        }
                    }

                    var eigenesFeld = artikel.FindEigeneFelderFast(displayName);
                    if (eigenesFeld != null)
                    {
                        var feldWert = eigenesFeld.Wert.Trim();
                        var actual = actualValues.Find(p => p.property_id == propId);
                        // The own field is the last source, so the result of the write is not
                        // checked.
                        if (actual == null || !actual.values.Contains(feldWert))
                        {
                            UpdateAttribute(listingId, taxNodeProp, feldWert);
                        }
                    }
                }
            }

            var attrib_name = new Dictionary<Sprache, Tuple<string, string>>();
            foreach (var b in artikel.Bezeichnungen.Where(x => AllowedLanguages.Contains(x.Key) && x.Value.HasContent()))
            {
                attrib_name[b.Key] = new Tuple<string, string>(b.Value, "");
            }

            foreach (var b in artikel.Beschreibungen.Where(x => AllowedLanguages.Contains(x.Key) && x.Value.HasContent()))
            {
                var name = attrib_name.Get(b.Key);
                if (name != null)
                {
                    attrib_name[b.Key] = new Tuple<string, string>(name.Item1, b.Value);
                }
            }

            // Translations are pushed after the listing update, using the final listingId.
            UpdateTranslations(listingId, artikel);

            // Success is reported before the price and stock pass, and SetArtikelQuick then
            // receives the same callbacks.
            onSuccess(artikel.ShopId);

            SetArtikelQuick(artikel, onSuccess, onError);
        }

        /// <summary>
        /// so schnell wie möglich den Bestand und den Preis übertragen, nichts ändern was kostenpflichtig ist (keine EtsyFees).
        /// </summary>
        public override void SetArtikelQuick(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            if (artikel is null)
            {
                throw new ArgumentNullException(nameof(artikel));
            }

            // This is the same quota gate as the other entry points, except that it passes 1 to
            // SetSuppressedByApiDailyLimit where they pass 2.
            if (DateTime.Now < _suppressedByApiDailyLimitUntil)
            {
                UArtikel.SetSuppressedByApiDailyLimit(Unicorn, Shop, 1);
                onError(ItemError.Sonstiges.Kommunikation.DailyApiLimitReached.ToList());
                return;
            }

            // Variation parents go through the variation path and single articles through the
            // single-article path, each receiving the caller's callbacks.
            if (artikel.IsVako)
            {
                SetArtikelQuickVaKo(artikel, onSuccess, onError);
            }
            else
            {
                SetArtikelQuickEinzelArtikel(artikel, onSuccess, onError);
            }
        }
    }
}

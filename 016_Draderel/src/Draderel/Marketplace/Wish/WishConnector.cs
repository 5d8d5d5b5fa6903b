/*
 * Connects the generic batch marketplace interface to Wish. The constructors declare which
 * features, languages, currencies and payment methods the connector supports, and they load the
 * access data. OnCreate refreshes exchange rates and loads the shop settings and token timing. The
 * article and variant batch methods all follow one pattern: switch the thread culture to a dot
 * decimal separator, reject items whose title still carries the "Uni2Raw-" marker, refresh images,
 * call a create, update, enable or disable helper per item, then restore the culture. Most of
 * these methods read _wishShopSettings, so OnCreate must have run before any batch call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Web;
using System.Web.Script.Serialization;
using Newtonsoft.Json;
using RestSharp;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings.Shops;
using Feature = Draderel.Common.Enums.Features;

namespace Draderel.Marketplace.Wish
{
    public partial class WishConnector : BatchMarketplaceConnector
    {

        #region private Felder

        /// <summary>
        /// Assigned only in OnCreate. AddArtikel, AddVako, SetArtikel and SetVako read ShopLanguage
        /// from it, so calling them before OnCreate dereferences null.
        /// </summary>
        private WishShopSettings _wishShopSettings;
        private WishAccess _access;
        /// <summary>
        /// Point six hours before the access token's expiration date. For example, a token expiring
        /// at 18:00 gives a renewal time of 12:00 the same day.
        /// </summary>
        private DateTime _tokenRenewalTime;

        /// <summary>
        /// Fixed country list built once per connector instance and held as a readonly field.
        /// </summary>
        private readonly List<Common.Interface.Land> _allowedCountries = new List<Common.Interface.Land>(){ Common.Interface.Land.AE,
            Common.Interface.Land.AL,
            Common.Interface.Land.AR,
            Common.Interface.Land.AT,
            Common.Interface.Land.AU,
            Common.Interface.Land.BA,
            Common.Interface.Land.BB,
            Common.Interface.Land.BE,
            Common.Interface.Land.BG,
            Common.Interface.Land.BM,
            Common.Interface.Land.BR,
            Common.Interface.Land.CA,
            Common.Interface.Land.CH,
            Common.Interface.Land.CL,
            Common.Interface.Land.CO,
            Common.Interface.Land.CR,
            Common.Interface.Land.CZ,
            Common.Interface.Land.DE,
            Common.Interface.Land.DK,
            Common.Interface.Land.DO,
            Common.Interface.Land.EC,
            Common.Interface.Land.EE,
            Common.Interface.Land.EG,
            Common.Interface.Land.ES,
            Common.Interface.Land.FI,
            Common.Interface.Land.FR,
            Common.Interface.Land.GB,
            Common.Interface.Land.GR,
            Common.Interface.Land.HK,
            Common.Interface.Land.HR,
            Common.Interface.Land.HU,
            Common.Interface.Land.ID,
            Common.Interface.Land.IE,
            Common.Interface.Land.IL,
            Common.Interface.Land.IN,
            Common.Interface.Land.IT,
            Common.Interface.Land.JM,
            Common.Interface.Land.JO,
            Common.Interface.Land.JP,
            Common.Interface.Land.KR,
            Common.Interface.Land.KW,
            Common.Interface.Land.LI,
            Common.Interface.Land.LT,
            Common.Interface.Land.LU,
            Common.Interface.Land.LV,
            Common.Interface.Land.MA,
            Common.Interface.Land.MC,
            Common.Interface.Land.MD,
            Common.Interface.Land.MK,
            Common.Interface.Land.MX,
            Common.Interface.Land.MY,
            Common.Interface.Land.NL,
            Common.Interface.Land.NO,
            Common.Interface.Land.NZ,
            Common.Interface.Land.PE,
            Common.Interface.Land.PH,
            Common.Interface.Land.PK,
            Common.Interface.Land.PL,
            Common.Interface.Land.PR,
            Common.Interface.Land.PT,
            Common.Interface.Land.RO,
            Common.Interface.Land.RS,
            Common.Interface.Land.RU,
            Common.Interface.Land.SA,
            Common.Interface.Land.SE,
            Common.Interface.Land.SG,
            Common.Interface.Land.SI,
            Common.Interface.Land.SK,
            Common.Interface.Land.TH,
            Common.Interface.Land.TR,
            Common.Interface.Land.TW,
            Common.Interface.Land.UA,
            Common.Interface.Land.US,
            Common.Interface.Land.VE,
            Common.Interface.Land.VG,
            Common.Interface.Land.VI,
            Common.Interface.Land.VN,
            Common.Interface.Land.ZA,
            Common.Interface.Land.HN,
            Common.Interface.Land.CY};

        private readonly string APIVERSION = "2";
        #endregion

        #region Constructor

        /// <summary>
        /// Passes the shop, the marketplace name "Wish" and the feature flags to the base class.
        /// Those flags declare which operations and limitations this connector takes part in,
        /// matching the overrides below.
        /// </summary>
        public WishConnector(UShop shop) : base(shop, "Wish",
            Feature.RateLimitations, 
            Feature.OnSetArtikelQuick,
            Feature.OnAddVako,
            Feature.OnSetArtikel,
            Feature.OnSetVako,
            Feature.OnDeleteVako,
            Feature.OnDeleteArtikel,
            Feature.OnCreateOrder,
            Feature.OnGetArtikel)
        {
            // The lists are cleared first so that whatever the base constructor put there is
            // replaced by exactly the languages added here.
            SupportedLanguages.Clear();
            SupportedLanguages.Add(Sprache.Deutsch);
            SupportedLanguages.Add(Sprache.Englisch);
            SupportedLanguages.Add(Sprache.Daenisch);
            SupportedLanguages.Add(Sprache.Finnisch);
            SupportedLanguages.Add(Sprache.Franzoesisch);
            SupportedLanguages.Add(Sprache.Georgisch);
            SupportedLanguages.Add(Sprache.Griechisch);
            SupportedLanguages.Add(Sprache.Irisch);
            SupportedLanguages.Add(Sprache.Islaendisch);
            SupportedLanguages.Add(Sprache.Italienisch);
            SupportedLanguages.Add(Sprache.Kroatisch);
            SupportedLanguages.Add(Sprache.Niederlaendisch);
            SupportedLanguages.Add(Sprache.Norwegisch);
            SupportedLanguages.Add(Sprache.Polnisch);
            SupportedLanguages.Add(Sprache.Portugiesisch);
            SupportedLanguages.Add(Sprache.Rumaenisch);
            SupportedLanguages.Add(Sprache.Russisch);
            SupportedLanguages.Add(Sprache.Schwedisch);
            SupportedLanguages.Add(Sprache.Slowakisch);
            SupportedLanguages.Add(Sprache.Spanisch);
            SupportedLanguages.Add(Sprache.Tschechisch);
            SupportedLanguages.Add(Sprache.Tuerkisch);
            SupportedLanguages.Add(Sprache.Ukrainisch);
            SupportedLanguages.Add(Sprache.Ungarisch);
            SupportedLanguages.Add(Sprache.Weissrussisch);

            // Only euro and US dollar remain as supported currencies after this reset.
            SupportedWaehrungen.Clear();
            SupportedWaehrungen.Add(Waehrung.EURO);
            SupportedWaehrungen.Add(Waehrung.USDOLLAR);

            // PayPal is left as the single supported payment method.
            SupportedZahlungsarten.Clear();
            SupportedZahlungsarten.Add(Zahlungsart.PayPal);
        }

        /// <summary>
        /// Chains to the single-argument constructor so the support lists are set up first. It then
        /// reads access data from the given settings, falling back to the connector's own
        /// ShopSettings when settings is null or its conversion yields null.
        /// </summary>
        public WishConnector(UShop shop, ShopSettings settings): this(shop)
        {
            try
            {
                // Any exception here is logged as a warning and swallowed. In that case _access
                // can stay null and _tokenRenewalTime keeps its default value.
                _access = settings?.Access.To<WishAccess>() ?? ShopSettings.Access.To<WishAccess>();
                // The renewal time is only derived when access data was found, so a null _access
                // is never dereferenced here.
                if (_access != null)
                    _tokenRenewalTime = _access.TokenExpirationDate.AddHours(-6);
            }
            catch (Exception e)
            {
                Log.Warning(e, shop);
            }
        }

        /// <summary>
        /// The base OnCreate runs first, then exchange rates, then settings. _access and
        /// _tokenRenewalTime are re-read from ShopSettings here, replacing whatever the constructor
        /// derived. Unlike the constructor, this path has neither a null check nor a catch.
        /// </summary>
        public override void OnCreate()
        {
            base.OnCreate();
            UpdateKurse();
            _wishShopSettings = ShopSettings.To<WishShopSettings>();
            _access = ShopSettings.Access.To<WishAccess>();
            _tokenRenewalTime = _access.TokenExpirationDate.AddHours(-6);
        }
        #endregion

        #region Artikel

        public override void AddArtikel(List<global::Draderel.Common.Interface.ResultTask<Common.Artikel>> artikelList)
        {
            // Keeps the caller's culture so it can be put back once the loop finishes.
            var CultureInformation = Thread.CurrentThread.CurrentCulture;
            // The current culture is cloned before editing because the thread's culture object may
            // be read-only. Setting "." as the decimal separator makes numbers formatted through
            // the current culture come out as 12.5 rather than 12,5 under a German culture.
            CultureInfo MyNumberFormat = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            MyNumberFormat.NumberFormat.NumberDecimalSeparator = ".";
            Thread.CurrentThread.CurrentCulture = MyNumberFormat;

            foreach (var item in artikelList)
            {
                // The title in the shop language is checked when it exists; otherwise the generic
                // Name is checked. An item whose checked text contains "Uni2Raw-" gets
                // ArticleHasNoName through its OnError callback and is skipped, and the loop
                // carries on with the next item.
                if (item.Item.Bezeichnungen.ContainsKey(_wishShopSettings.ShopLanguage))
                {
                    if (item.Item.Bezeichnungen[_wishShopSettings.ShopLanguage].Contains("Uni2Raw-"))
                    {
                        item.OnError(Common.Exceptions.ItemError.Artikel.Allgemeines.ArticleHasNoName.ToList());
                        continue;
                    }
                }
                else
                {
                    if (item.Item.Name.Contains("Uni2Raw-"))
                    {
                        item.OnError(Common.Exceptions.ItemError.Artikel.Allgemeines.ArticleHasNoName.ToList());
                        continue;
                    }
                }

                // Images are processed for each item before the product call that follows.
                UpdateBilder(item.Item.ArtikelBilder);
                // The whole ResultTask is handed over, so CreateNewProduct reports success or
                // failure through the item's own callbacks.
                CreateNewProduct(item, true);
            }
            // Restores the saved culture after the loop; it is only reached if no call inside the
            // loop throws.
            Thread.CurrentThread.CurrentCulture = CultureInformation;
        }

        /// <summary>
        /// Same culture switch and name check as AddArtikel, but each item may be created either as
        /// a plain product or as a variant under parent.
        /// </summary>
        public override void AddVako(Common.Artikel parent, List<global::Draderel.Common.Interface.ResultTask<VakoArtikel>> vakoArtikelList)
        {
            var oldCultureInformation = Thread.CurrentThread.CurrentCulture;
            CultureInfo myNumberFormat = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            myNumberFormat.NumberFormat.NumberDecimalSeparator = ".";
            Thread.CurrentThread.CurrentCulture = myNumberFormat;
            foreach (var item in vakoArtikelList)
            {
                if (item.Item.Bezeichnungen.ContainsKey(_wishShopSettings.ShopLanguage))
                {
                    if (item.Item.Bezeichnungen[_wishShopSettings.ShopLanguage].Contains("Uni2Raw-"))
                    {
                        item.OnError(Common.Exceptions.ItemError.Artikel.Allgemeines.ArticleHasNoName.ToList());
                        continue;
                    }
                }
                else if (item.Item.Name.Contains("Uni2Raw-"))
                {
                    item.OnError(Common.Exceptions.ItemError.Artikel.Allgemeines.ArticleHasNoName.ToList());
                    continue;
                }

                UpdateBilder(item.Item.ArtikelBilder);
                // Goes the variant route only when the item is a variant and IsWishVako accepts
                // it. If either check fails, the item is created as a standalone product instead.
                if (!item.Item.IsVako || !IsWishVako(item.Item))
                    CreateNewProduct(item, true);
                else
                {
                    CreateNewVakoProduct(item, parent, true);
                }
            }

            Thread.CurrentThread.CurrentCulture = oldCultureInformation;
        }

        /// <summary>
        /// Full update of existing products, with the same name check and image refresh as
        /// AddArtikel.
        /// </summary>
        public override void SetArtikel(List<global::Draderel.Common.Interface.ResultTask<Common.Artikel>> artikelList)
        {
            var oldCultureInformation = Thread.CurrentThread.CurrentCulture;
            CultureInfo myNumberFormat = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            myNumberFormat.NumberFormat.NumberDecimalSeparator = ".";
            Thread.CurrentThread.CurrentCulture = myNumberFormat;

            foreach (var item in artikelList)
            {
                if (item.Item.Bezeichnungen.ContainsKey(_wishShopSettings.ShopLanguage))
                {
                    if (item.Item.Bezeichnungen[_wishShopSettings.ShopLanguage].Contains("Uni2Raw-"))
                    {
                        item.OnError(Common.Exceptions.ItemError.Artikel.Allgemeines.ArticleHasNoName.ToList());
                        continue;
                    }
                }
                else
                {
                    if (item.Item.Name.Contains("Uni2Raw-"))
                    {
                        item.OnError(Common.Exceptions.ItemError.Artikel.Allgemeines.ArticleHasNoName.ToList());
                        continue;
                    }
                }

                UpdateBilder(item.Item.ArtikelBilder);
                UpdateProduct(item, true);
                // Each updated product is also enabled, so an article earlier disabled through
                // DeleteArtikel becomes active again after a full update.
                EnableProduct(item.Item);
            }
            Thread.CurrentThread.CurrentCulture = oldCultureInformation;
        }

        /// <summary>
        /// Lighter path that skips both the name check and the image update. It calls only
        /// UpdateProductQuick and then enables each product.
        /// </summary>
        public override void SetArtikelQuick(List<global::Draderel.Common.Interface.ResultTask<Common.Artikel>> artikelList)
        {
            var cultureInformation = Thread.CurrentThread.CurrentCulture;
            CultureInfo myNumberFormat = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            myNumberFormat.NumberFormat.NumberDecimalSeparator = ".";
            Thread.CurrentThread.CurrentCulture = myNumberFormat;

            foreach (var item in artikelList)
            {
                UpdateProductQuick(item, true);
                EnableProduct(item.Item);
            }
            Thread.CurrentThread.CurrentCulture = cultureInformation;
        }

        /// <summary>
        /// Variant counterpart of SetArtikel, using the same branching rule as AddVako.
        /// </summary>
        public override void SetVako(Common.Artikel parent, List<global::Draderel.Common.Interface.ResultTask<VakoArtikel>> vakoArtikelList)
        {
            var cultureInformation = Thread.CurrentThread.CurrentCulture;
            CultureInfo myNumberFormat = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            myNumberFormat.NumberFormat.NumberDecimalSeparator = ".";
            Thread.CurrentThread.CurrentCulture = myNumberFormat;
            foreach (var item in vakoArtikelList)
            {
                if (item.Item.Bezeichnungen.ContainsKey(_wishShopSettings.ShopLanguage))
                {
                    if (item.Item.Bezeichnungen[_wishShopSettings.ShopLanguage].Contains("Uni2Raw-"))
                    {
                        item.OnError(Common.Exceptions.ItemError.Artikel.Allgemeines.ArticleHasNoName.ToList());
                        continue;
                    }
                }
                else if (item.Item.Name.Contains("Uni2Raw-"))
                {
                    item.OnError(Common.Exceptions.ItemError.Artikel.Allgemeines.ArticleHasNoName.ToList());
                    continue;
                }

                UpdateBilder(item.Item.ArtikelBilder);

                // Non-variants and items IsWishVako rejects are updated as standalone products,
                // the rest as variants of parent.
                if (!item.Item.IsVako || !IsWishVako(item.Item))
                    UpdateProduct(item, true);
                else
                    UpdateVakoProduct(item, parent, true);

                // Runs for every item that passed the name check, whichever update branch was
                // taken.
                EnableVakoProduct(item.Item);
            }
            Thread.CurrentThread.CurrentCulture = cultureInformation;
        }

        /// <summary>
        /// Deletion is done by sending a disable request per article. The item's OnSuccess and
        /// OnError callbacks are passed along so the result is reported per item.
        /// </summary>
        public override void DeleteArtikel(List<global::Draderel.Common.Interface.ResultTask<Common.Artikel>> artikelList)
        {
            var cultureInformation = Thread.CurrentThread.CurrentCulture;
            CultureInfo myNumberFormat = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            myNumberFormat.NumberFormat.NumberDecimalSeparator = ".";
            Thread.CurrentThread.CurrentCulture = myNumberFormat;

            // Runs under the dot-separator culture set just above, like the other article methods.
            foreach (var item in artikelList) SendDisableRequest(item.Item, item.OnSuccess, item.OnError, true);

            Thread.CurrentThread.CurrentCulture = cultureInformation;
        }

        /// <summary>
        /// Unlike DeleteArtikel, this loop does not switch the thread culture. Each variant's
        /// disable request therefore runs under the caller's culture.
        /// </summary>
        public override void DeleteVako(Common.Artikel parent, List<global::Draderel.Common.Interface.ResultTask<VakoArtikel>> vakoArtikelList)
        {
            foreach (var item in vakoArtikelList)
            {
                SendDisableVakoRequest(item.Item, item.OnSuccess, item.OnError, true);
            }
        }

        /// <summary>
        /// Loads the complete product list with one ListAllProducts call, then hands each entry to
        /// onArtikel in the order that list returns.
        /// </summary>
        public override void GetArtikel(Action<Common.Artikel> onArtikel, bool reverse)
        {
            var productList = ListAllProducts();

            foreach (var wishProduct in productList)
                onArtikel(wishProduct);
        }

        #endregion
    }
}

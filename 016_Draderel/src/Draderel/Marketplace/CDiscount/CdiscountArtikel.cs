/*
 * Builds the Cdiscount view of a shop article: the constructor collects shipping costs into a
 * dictionary and copies them into the lazily created Delivery, and the properties turn free-form
 * article attributes into the strings and values an offer needs. Shipping costs come from up to
 * three sources in priority order: the article's own settings, then a shipping group's defaults,
 * then the global default. Most properties read the first ArtikelAttribut with a matching Titel,
 * cache the result in a backing field, and fall back to a fixed default when the attribute is
 * missing or cannot be parsed. Several fields use -1 or an empty string to mean "not computed
 * yet", so a getter that yields one of those values computes it again on the next call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Marketplace.Cdiscount;
using Draderel.Marketplace.CDiscountAPI;
using Draderel.Utils;

namespace Draderel.Marketplace.CDiscount
{
    public class CdiscountArtikel : Artikel
    {
        /// <summary>
        /// The sentinel values here (-1 for numbers, null or empty for strings and objects) mark
        /// each lazily computed property as not yet read.
        /// </summary>
        private string _packaging;
        private int _preparationTime = -1;
        private string _autoSetToBestOffer;
        private decimal _lowestAllowedPrice = -1;
        private string _discountStartDate;
        private string _discountEndDate;
        private decimal _discount = -1;
        private string _promotionType;
        private Steuer _deaTax;
        private Steuer _ecoTax;
        private string _productCondition;
        private Delivery _delivery;
        private string _cDiscount;
        private string _cDiscountPro;

        /// <summary>
        /// Shop context used both to load ArtikelSettings and as the target of warnings. The
        /// parameterless constructor leaves it null.
        /// </summary>
        private readonly UShop _uShop;

        #region Constructors

        public CdiscountArtikel() { }

        /// <summary>
        /// Merges shipping costs by key and then maps them onto Delivery. Entries added first win,
        /// so the article's own values override group defaults, and group defaults override the
        /// global default. Example: the article yields only StandardMain, so the count is 1 and
        /// group 2 is loaded. If group 2 adds StandardMain and TrackedMain, the article's
        /// StandardMain is kept, the count becomes 2, and the global default is skipped.
        /// </summary>
        public CdiscountArtikel(DatabaseConnector unicorn, UShop shop, Artikel artikel, ShopSettings shopSettings, MarketplaceSettings marketplaceSettings)
        {
            _uShop = shop;

            ArtikelSettings artikelSettings = ArtikelSettings.Load(unicorn, _uShop, artikel);
            var shipmethodDic = new Dictionary<string, double>();
            // Dictionary.Add throws on a duplicate key; the catch keeps the value that is already
            // stored and only logs the skipped one.
            foreach (var kvp in artikelSettings.VersandkostenGroup)
            {
                try
                {
                    shipmethodDic.Add(kvp.Key, kvp.Value);
                }
                catch
                {
                    Log.Verbose("Funktionsattribut mit diesen Versandkosten war schon vorhanden und hat höhere Priorität: {0}", kvp.Key);
                }
            }
            // find missing key/value pairs from the Default (Articlenr = -X)
            if (shipmethodDic.Count < 3)
            {
                int _from_1_to_5;
                // The nested Get calls check "versandgruppe" first, then "versandkostengruppe",
                // then the shop mapping and the marketplace mapping of VersandKlasse, with "6"
                // last. Only groups 1 to 5 pass the range check, so the "6" fallback or any
                // non-number skips this step entirely.
                if (int.TryParse(artikel.FunktionsAttribute.Get("versandgruppe", artikel.FunktionsAttribute.Get("versandkostengruppe", shopSettings.VersandKlassenMapping.Get(artikel.VersandKlasse, marketplaceSettings.VersandKlassenMapping.Get(artikel.VersandKlasse, "6")))), out _from_1_to_5) && _from_1_to_5 > 0 && _from_1_to_5 < 6)
                {
                    try
                    {
                        // Shipping group n is stored under the negative article number -n. This
                        // placeholder Artikel exists only to load that group's settings.
                        var switchArtikel = new Artikel {WawiId = -1 * _from_1_to_5};
                        ArtikelSettings firstSettings = ArtikelSettings.Load(unicorn, _uShop, switchArtikel);
                        foreach (var kvp in firstSettings.VersandkostenGroup)
                        {
                            try
                            {
                                shipmethodDic.Add(kvp.Key, kvp.Value);
                            }
                            catch
                            {
                                Log.Verbose("Funktionsattribut mit diesen Versandkosten war schon vorhanden und hat höhere Priorität: {0}", kvp.Key);
                            }
                        }
                    }
                    catch (Exception x)
                    {
                        // A failure while loading a group's defaults is only logged verbosely; the
                        // method then carries on to the global-default step.
                        Log.Verbose(x);
                    }
                }
            }
            // find missing key/value pairs from the Default (Articlenr = -1)
            if (shipmethodDic.Count < 2)
            {
                var defaultArtikel = new Artikel { WawiId = -1 };
                ArtikelSettings defaultSettings = ArtikelSettings.Load(unicorn, _uShop, defaultArtikel);
                foreach (var kvp in defaultSettings.VersandkostenGroup)
                {
                    try
                    {
                        shipmethodDic.Add(kvp.Key, kvp.Value);
                    }
                    catch
                    {
                        Log.Verbose("Funktionsattribut mit diesen Versandkosten war schon vorhanden und hat höhere Priorität: {0}", kvp.Key);
                    }
                }
            }
            // With no costs from any source, the method returns before Delivery is touched, so
            // every DeliveryInfo keeps its -1 defaults once created.
            if (shipmethodDic.Count == 0)
            {
                Log.Warning("No Shipping group was found!", _uShop);
                return;
            }
            MapShippingCostsToCdiscountArtikel(shipmethodDic);
        }

        #endregion

        #region private Methods

        /// <summary>
        /// Routes each "&lt;Mode&gt;Main"/"&lt;Mode&gt;Additional" key to the matching
        /// DeliveryInfo. Keys without a case are silently ignored. The first access to Delivery
        /// creates it from ArtikelAttribute.
        /// </summary>
        private void MapShippingCostsToCdiscountArtikel(Dictionary<string, double> shipmethodDic)
        {
            foreach (var kvp in shipmethodDic)
            {
                switch (kvp.Key)
                {
                    case "StandardMain":
                        Delivery.Standard.Main = kvp.Value;
                        break;
                    case "StandardAdditional":
                        Delivery.Standard.Additional = kvp.Value;
                        break;
                    case "RegisteredMain":
                        Delivery.Registered.Main = kvp.Value;
                        break;
                    case "RegisteredAdditional":
                        Delivery.Registered.Additional = kvp.Value;
                        break;
                    case "TrackedMain":
                        Delivery.Tracked.Main = kvp.Value;
                        break;
                    case "TrackedAdditional":
                        Delivery.Tracked.Additional = kvp.Value;
                        break;
                    case "ExpressMain":
                        Delivery.Express.Main = kvp.Value;
                        break;
                    case "ExpressAdditional":
                        Delivery.Express.Additional = kvp.Value;
                        break;
                    case "EcoMain":
                        Delivery.Eco.Main = kvp.Value;
                        break;
                    case "EcoAdditional":
                        Delivery.Eco.Additional = kvp.Value;
                        break;
                    case "UsualMain":
                        Delivery.Usual.Main = kvp.Value;
                        break;
                    case "UsualAdditional":
                        Delivery.Usual.Additional = kvp.Value;
                        break;
                    case "ComfortMain":
                        Delivery.Comfort.Main = kvp.Value;
                        break;
                    case "ComfortAdditional":
                        Delivery.Comfort.Additional = kvp.Value;
                        break;
                    case "MondialRelayMain":
                        Delivery.MondialRelay.Main = kvp.Value;
                        break;
                    case "MondialRelayAdditional":
                        // Cdiscount has no "MondialRelayAdditional", so the value is used as the main cost
                        Delivery.MondialRelay.Main = kvp.Value;
                        break;
                    case "RelaisColisMain":
                        Delivery.RelaisColis.Main = kvp.Value;
                        break;
                    case "RelaisColisAdditional":
                        Delivery.RelaisColis.Additional = kvp.Value;
                        break;
                    case "SoColissimoMain":
                        Delivery.SoColissimo.Main = kvp.Value;
                        break;
                    case "SoColissimoAdditional":
                        Delivery.SoColissimo.Additional = kvp.Value;
                        break;
                }
            }
        }

        #endregion

        #region public properties

        public CdiscountOption LastOfferState { get; set; }

        public CdiscountOption LastProductState { get; set; }

        public OfferStateEnum OfferState { get; set; }

        public string Packaging
        {
            get
            {
                if (!string.IsNullOrEmpty(_packaging))
                {
                    return _packaging;
                }

                try
                {
                    // Takes the first "PackagingUnit" attribute in lower case. Unknown units map
                    // to "", which is not cached because the early return tests IsNullOrEmpty, so
                    // the lookup runs again on every read.
                    _packaging = ArtikelAttribute.First(x => x.Titel.Equals("PackagingUnit")).Wert.ToLower() switch
                    {
                        "liter" => "Liter",
                        "kilo" => "Kilo",
                        "m2" or "m²" => "m²",
                        "m3" or "m³" => "m³",
                        _ => ""
                    };
                }
                catch (Exception)
                {
                    // First throws when no attribute has that title, and a null Wert throws in
                    // ToLower; both cases end here and cache "kg".
                    Log.ReleaseVerbose("Cdiscount: No PackagingUnit set. Setting to default value: kg");
                    _packaging = "kg";
                }
                return _packaging;
            }
        }

        public Delivery Delivery
        {
            get
            {
                // Created on first read. The constructor's shipping mapping goes through this
                // getter, and a setter call replaces the whole object, including any mapped costs.
                return _delivery ?? (_delivery = new Delivery(ArtikelAttribute));
            }
            set
            {
                _delivery = value;
            }
        }

        public string CDiscount
        {
            get
            {
                bool tmp = false;
                if (string.IsNullOrEmpty(_cDiscount))
                {
                    try
                    {
                        // bool.TryParse accepts only "true" or "false", ignoring case. Any other
                        // text gives false, so the result is "No". A missing attribute gives "Yes"
                        // in the catch below.
                        if (!bool.TryParse(ArtikelAttribute.First(attribut => attribut.Titel.Equals("CDiscount")).Wert, out tmp))
                        {
                            _cDiscount = "No";
                        }
                        _cDiscount = tmp ? "Yes" : "No";
                    }
                    catch (Exception)
                    {
                        Log.ReleaseVerbose("Cdiscount: No attribut: CDiscount set. Setting to default value: Yes");
                        _cDiscount = "Yes";
                    }
                }
                return _cDiscount;
            }
        }

        public string CDiscountPro
        {
            get
            {
                if (string.IsNullOrEmpty(_cDiscountPro))
                {
                    try
                    {
                        // Only the integer 1 gives "Yes". Other numbers, non-numeric text and a
                        // missing attribute all give "No".
                        if (!int.TryParse(ArtikelAttribute.First(attribut => attribut.Titel.Equals("CDiscountPro")).Wert, out int tmp))
                        {
                            _cDiscountPro = "No";
                        }
                        _cDiscountPro = tmp == 1 ? "Yes" : "No";
                    }
                    catch (Exception)
                    {
                        Log.ReleaseVerbose("Cdiscount: No attribut: CDiscountPro set. Setting to default value: No");
                        _cDiscountPro = "No";
                    }
                }
                return _cDiscountPro;
            }
        }

        /// <summary>
        /// IsVako comes from the base Artikel; a true value marks the article as a variant product.
        /// </summary>
        public string ProductNature => IsVako ? "Variant" : "Standard";

        public int CategoryCode => GetCDiscountCategoryCode(Kategorien);

        /// <summary>
        /// Resolves to a value from 1 to 10. Lieferzeit is used first when positive, then the
        /// "PreparationTime" attribute, then 1. Example: Lieferzeit 14 gives 10. Lieferzeit 0 with
        /// an attribute of "0" ends at 1.
        /// </summary>
        public int PreparationTime
        {
            get
            {
                if (_preparationTime <= 0 && Lieferzeit > 0)
                {
                    _preparationTime = Lieferzeit > 10 ? 10 : Lieferzeit;
                }

                // if still not known check Articlesattributes
                if (_preparationTime <= 0)
                {
                    try
                    {
                        // A failed parse sets the out field to 0, so the default-to-1 step below
                        // still applies.
                        int.TryParse(ArtikelAttribute.First(attribut => attribut.Titel.Equals("PreparationTime")).Wert, out _preparationTime);
                    }
                    catch (Exception)
                    {
                        Log.ReleaseVerbose("Cdiscount: No PreparationTime set. Setting to default value: 1");
                        _preparationTime = 1;
                    }
                }

                // if still not known, use default-Value: 1
                if (_preparationTime <= 0)
                {
                    _preparationTime = 1;
                }
                else if (_preparationTime > 10)
                {
                    _preparationTime = 10;
                }

                return _preparationTime;
            }
        }

        /// <summary>
        /// Same pattern as CDiscount, but the defaults are "No" for both a missing attribute and an
        /// unparsable one.
        /// </summary>
        public string AutoSetToBestOffer
        {
            get
            {
                if (string.IsNullOrEmpty(_autoSetToBestOffer))
                {
                    try
                    {
                        if (bool.TryParse(ArtikelAttribute.First(attribut => attribut.Titel.Equals("AutoSetToBestOffer")).Wert, out bool tmpBool))
                        {
                            _autoSetToBestOffer = tmpBool ? "Yes" : "No";
                        }
                        else
                        {
                            _autoSetToBestOffer = "No";
                        }
                    }
                    catch (Exception)
                    {
                        Log.ReleaseVerbose("Cdiscount: No AutoSetToBestOffer set. Setting to default value: No");
                        _autoSetToBestOffer = "No";
                    }
                }
                return _autoSetToBestOffer;
            }
        }

        /// <summary>
        /// Non-negative values are cached and returned directly. When the attribute is missing or
        /// cannot be parsed, -1 is returned and the field stays -1, so the attribute list is
        /// searched again on the next read. The shown code never returns null.
        /// </summary>
        public decimal? LowestAllowedPrice
        {
            get
            {
                const int defaultValue = -1;

                if (!(_lowestAllowedPrice < 0))
                {
                    return _lowestAllowedPrice;
                }
                try
                {
                    if (!ArtikelAttribute.Any(atr => atr.Titel.Equals("LowestAllowedPrice")))
                    {
                        return defaultValue;
                    }

                    if (decimal.TryParse(ArtikelAttribute.First(attribut => attribut.Titel.Equals("LowestAllowedPrice")).Wert, out decimal lowestAllowedPrice))
                    {
                        // If the ArtikelAttribute for the lowest price is provided and valid, set _lowestAllowedPrice to the following value
                        _lowestAllowedPrice = lowestAllowedPrice;
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e, _uShop);
                    _lowestAllowedPrice = -1;
                }
                return _lowestAllowedPrice;
            }
        }

        public string DiscountStartDate
        {
            get
            {
                // Formats SonderpreisStart as "yyyy-MM-ddTHH:mm" with no seconds or offset. A
                // missing start date is cached as an empty string, which is non-null, so it is not
                // recomputed.
                return _discountStartDate ?? (_discountStartDate = SonderpreisStart.HasValue
                           ? $"{SonderpreisStart:yyyy}-{SonderpreisStart:MM}-{SonderpreisStart:dd}T{SonderpreisStart:HH}:{SonderpreisStart:mm}"
                           : string.Empty);
            }
        }

        public string DiscountEndDate
        {
            get
            {
                // Uses the same minute-precision format and empty-string caching as
                // DiscountStartDate, applied to SonderpreisEnde.
                return _discountEndDate ?? (_discountEndDate = SonderpreisEnde.HasValue
                           ? $"{SonderpreisEnde:yyyy}-{SonderpreisEnde:MM}-{SonderpreisEnde:dd}T{SonderpreisEnde:HH}:{SonderpreisEnde:mm}"
                           : string.Empty);
            }
        }

        /// <summary>
        ///     Calculates the actual discount percentage. If there is no reduced price it returns -1.
        /// </summary>
        public decimal Discount
        {
            get
            {
                // Only non-negative results are cached. The -1 returned when there is no reduced
                // price triggers a recalculation on every read.
                if (_discount >= 0m)
                {
                    return _discount;
                }
                   
                _discount = GetDiscountPercentage();
                return _discount;
            }
        }

        /// <summary>
        /// Normalizes "flash"/"flash sale" to "Flash sale" and "sale"/"sales" to "Sales", ignoring
        /// case. Other values pass through unchanged. A missing attribute returns null without
        /// caching, and an exception is logged as a warning and also yields null.
        /// </summary>
        public string PromotionType
        {
            get
            {
                if (!string.IsNullOrEmpty(_promotionType))
                {
                    return _promotionType;
                }

                try
                {
                    if (!ArtikelAttribute.Any(atr => atr.Titel.Equals("PromotionType")))
                    {
                        return null;
                    }

                    _promotionType = ArtikelAttribute.First(attribut => attribut.Titel.Equals("PromotionType")).Wert;

                    if (_promotionType.ToLower() == "flash sale" || _promotionType.ToLower() == "flash")
                    {
                        _promotionType = "Flash sale";
                    }
                    else if (_promotionType.ToLower() == "sales" || _promotionType.ToLower() == "sale")
                    {
                        _promotionType = "Sales";
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e, _uShop);
                    _promotionType = null;
                }

                return _promotionType;
            }
        }

        public Steuer EcoTax
        {
            get
            {
                if (_ecoTax == null)
                {
                    try
                    {
                        // An unparsable Wert leaves tax at 0, which still goes through
                        // Steuer.GetSteuer. Only a missing attribute reaches the catch, which
                        // builds new Steuer(0) directly.
                        decimal.TryParse(ArtikelAttribute.First(attribut => attribut.Titel.Equals("EcoTax")).Wert, out decimal tax);
                        _ecoTax = Steuer.GetSteuer(tax);
                    }
                    catch (Exception)
                    {
                        Log.ReleaseVerbose("Cdiscount: No eco tax set. Setting to default value: 0 %");
                        _ecoTax = new Steuer(0);
                    }
                }
                return _ecoTax;
            }
        }

        public Steuer DeaTax
        {
            get
            {
                if (_deaTax == null)
                {
                    try
                    {
                        // Parses "DeaTax" in the same way as EcoTax: text that cannot be parsed
                        // becomes 0 for GetSteuer, and a missing attribute uses new Steuer(0).
                        decimal.TryParse(ArtikelAttribute.First(attribut => attribut.Titel.Equals("DeaTax")).Wert, out decimal tax);
                        _deaTax = Steuer.GetSteuer(tax);
                    }
                    catch (Exception)
                    {
                        Log.ReleaseVerbose("Cdiscount: No DEA tax set. Setting to default value: 0 %");
                        _deaTax = new Steuer(0);
                    }
                }
                return _deaTax;
            }
        }

        public string ProductCondition {
            get
            {
                if (string.IsNullOrEmpty(_productCondition))
                {
                    // The mapping always returns a non-empty string, so the value is computed once
                    // and then cached.
                    _productCondition = GetProductConditionFromCondition(Condition);
                }
                return _productCondition;
            }
        }

        #endregion

        #region private methods

        private decimal GetDiscountPercentage()
        {
            // A reduced price of zero or below means there is no discount, and -1 is returned as
            // the "none" marker.
            if (PreisReduziert > 0m)
            {
                return MathUtils.GetPercentageDifference(Preis, PreisReduziert);
            }
            return -1;
        }

        /// <summary>
        /// Maps the base Condition enum to Cdiscount condition labels. Values not listed fall back
        /// to "New - New", the same label as Condition.neu.
        /// </summary>
        private string GetProductConditionFromCondition(Condition condition)
        {
            return condition switch
            {
                Condition.neu => "New - New",
                Condition.wieNeu or Condition.verpackungschaden => "Used - As new",
                Condition.demoWare or Condition.überholt or Condition.sehrGut => "Used - Really good state",
                Condition.antik or Condition.bWare or Condition.gemäßBeschreibung or Condition.gut => "Used - Good state",
                Condition.akzeptabel or Condition.defekt => "Used - Acceptable state",
                _ => "New - New",
            };
        }

        private int GetCDiscountCategoryCode(List<Kategorie> kategorien)
        {
            return -1;
        }
        #endregion
    }
}

/*
 * Builds the values that the marketplace connector sends for an article: its stock as read back
 * from the marketplace API, its name and description in the shop language, the cheapest shipping
 * cost, an origin country code, a shipping-time range and a net price. Shipping costs come from
 * the article's own settings. When those give nothing, they come from a fallback settings group,
 * which is picked through function attributes and shipping-class mappings. Free-shipping
 * thresholds set a group's cost to zero once the article's total price reaches them. Two price
 * methods get an exchange rate the same way: first the add-on rate, then the Wawi currency table
 * chosen by schema version, then a fixed factor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Upload;
using Draderel.Marketplace.Wish.Exchange;
using Draderel.Utils;
using Draderel.Addon.Currency;
using Draderel.Wawi.JTL;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;
using TableWaehrung = Draderel.Wawi.JTL.Table.TWaehrung;
using NewTableWaehrung = Draderel.Wawi.JTL.NewTable.TWaehrung;

namespace Draderel.Marketplace.Wish
{
    public partial class WishConnector : BatchMarketplaceConnector
    {
        #region Task 1 - Update

        private int GetCurrentStock(Artikel artikel, string warehouseName)
        {
            // Stays 0 unless the success callback below finds a matching variant, so an API error
            // also yields 0.
            int warehouseStock = 0;

            ApiRequest requestUpdate = CreateRequest("product").WithQueryParameter("id", artikel.ShopId);
            if (!string.IsNullOrEmpty(warehouseName))
            {
                // The warehouse filter is added only when a name is given; otherwise the request
                // carries just the product id.
                requestUpdate.WithQueryParameter("warehouse_name", warehouseName);
            }

            // HandleApiResponse routes the posted response to exactly one of the two callbacks.
            // They write into the captured local warehouseStock rather than returning a value.
            HandleApiResponse<WishProdukterstellung>(requestUpdate.Post<WishProdukterstellung>(debugResult => { }),
                    errors =>
                    {
                        // Errors from logging individual messages are swallowed so that a bad
                        // error entry cannot abort the stock read.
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
                        // ReSharper disable once EmptyGeneralCatchClause
                        catch
                        {
                        }
                    },
                    success =>
                    {
                        // Picks the variant whose id equals the article's shop id; if no variant
                        // matches, the null-conditional chain falls back to 0.
                        warehouseStock = success.Data.Product.Variants.FirstOrDefault(v => v.Variant.Id.Equals(artikel.ShopId))?.Variant.Inventory ?? 0;
                    });

            return warehouseStock;
        }

        private string GetArtikelNameByLanguage(Artikel artikel)
        {
            var language = _wishShopSettings.ShopLanguage;

            // The shop-language name wins only when the entry exists and is non-empty; otherwise
            // the generic name is used.
            if (artikel.Bezeichnungen.ContainsKey(language) && !String.IsNullOrEmpty(artikel.Bezeichnungen[language]))
            {
                return artikel.Bezeichnungen[language];
            }

            if (String.IsNullOrEmpty(artikel.Name))
            {
                // Only logs: the empty generic name is still returned below, so callers may
                // receive null or an empty string.
                Log.Warning($"{artikel}: {ItemError.Artikel.Allgemeines.ArticleHasNoSupportedLanguageName.Message}", Shop);
            }

            return artikel.Name;
        }

        private string GetArtikelDescriptionByLanguage(Artikel artikel)
        {
            var language = _wishShopSettings.ShopLanguage;

            // Same fallback as for the name, but without a warning when the generic description is
            // empty.
            if (artikel.Beschreibungen.ContainsKey(language) && !String.IsNullOrEmpty(artikel.Beschreibungen[language]))
            {
                return artikel.Beschreibungen[language];
            }

            return artikel.Beschreibung;
        }

        private decimal GetVersandkosten(Artikel artikel)
        {
            ArtikelSettings artikelSettings = SettingsConnector.LoadSettings(Unicorn, Shop, artikel);

            // Thresholds are passed on so GetShippingCosts can turn a group's cost into 0 when the
            // article's total price reaches the threshold.
            var versandkostenArtikelFreiGrenzen = GetVersandkostenFreiGrenzen(artikelSettings, artikel);
            var shippingCosts = GetShippingCosts(artikel, artikelSettings, versandkostenArtikelFreiGrenzen);

            decimal rowShippingCost = 0;
            if (shippingCosts.Count > 0)
            {
                // The cheapest group wins. For example, groups costing 4.90 and 0 (free by
                // threshold) yield 0.
                rowShippingCost = shippingCosts.Min(d => d.Value);
            }
            else
            {
                // No group was found at all, so 0 is returned and the case is only visible in the
                // log.
                Log.Warning($"Es wurden keine Versandkosten für den Artikel {artikel} festgelegt!", Shop);
            }

            return rowShippingCost;
        }

        private void UpdateBilder(List<ArtikelBild> artikelBilder)
        {
            foreach (ArtikelBild artikelBild in artikelBilder)
            {
                // Only images that have binary data but no URL yet are uploaded; images with a URL
                // are left as they are.
                if (!artikelBild.Url.HasContent() && artikelBild.Image != null)
                {
                    new ArtikelBildUploadTask(artikelBild, LicenceKey).OnCreate();
                }
            }
        }

        #endregion

        #region Create Variation

        /// <summary>
        /// True when one or two of the article's properties in the shop language have one of the
        /// listed colour or size names, compared in lower case. For example, "Farbe" and "Size"
        /// count 2, which gives true; a third matching property such as "Colour" makes 3, which
        /// gives false. A missing language entry counts 0, which also gives false.
        /// </summary>
        public bool IsWishVako(VakoArtikel vako)
        {
            int numberOfIsWishVakoNames = 0;

            //Schließen die erlaubten Vako Namen
            if (vako.EigenschaftenMultiLanguage != null && vako.EigenschaftenMultiLanguage.ContainsKey(_wishShopSettings.ShopLanguage))
            {
                // Color / Farbe
                // Size / Größe / Grösse / Größen / Schuh-Größe / Schuh-Größen
                numberOfIsWishVakoNames =
                    vako.EigenschaftenMultiLanguage[_wishShopSettings.ShopLanguage].Count(e =>
                    e.Name.ToLower() == "color" ||
                    e.Name.ToLower() == "colour" ||
                    e.Name.ToLower() == "size" ||
                    e.Name.ToLower() == "farbe" ||
                    e.Name.ToLower() == "größe" ||
                    e.Name.ToLower() == "grösse" ||
                    e.Name.ToLower() == "groeße" ||
                    e.Name.ToLower() == "groesse" ||
                    e.Name.ToLower() == "schuh-größe" ||
                    e.Name.ToLower() == "schuh-grösse" ||
                    e.Name.ToLower() == "schuh-groesse" ||
                    e.Name.ToLower() == "shoe-size" ||
                    e.Name.ToLower() == "schuhgröße" ||
                    e.Name.ToLower() == "schuhgrösse" ||
                    e.Name.ToLower() == "schuhgroesse" ||
                    e.Name.ToLower() == "shoesize"
                );
            }

            return numberOfIsWishVakoNames == 2 || numberOfIsWishVakoNames == 1;
        }

        private static string GetIso2Origin(string herkunftsland, UShop shop)
        {
            try
            {
                // An unknown country name (null result) and any exception both end in the "DE"
                // default.
                Land landFromHerkunftsland = Land.GetLand(herkunftsland);
                return landFromHerkunftsland == null ? "DE" : landFromHerkunftsland.Iso2;
            }
            catch (Exception ex)
            {
                Log.Warning(ex, shop);
            }

            return "DE";
        }

        /// <summary>
        /// https://www.wish.com/merchant#shipping
        /// </summary>
        private string CalculateShippingTime(int lieferzeit)
        {
            // Used when the delivery time is 2 days or less, including 0 and negative values.
            string result = "2-7";

            if (lieferzeit > 2)
            {
                // The range is the delivery time plus five days; for example 4 becomes "4-9".
                result = $"{lieferzeit}-{lieferzeit + 5}";
            }

            return result;
        }

        private Dictionary<string, decimal> GetShippingCosts(Artikel artikel, ArtikelSettings artikelSettings, Dictionary<string, double> versandkostenArtikelFreiGrenzen)
        {
            var result = new Dictionary<string, decimal>();

            if (artikelSettings != null)
            {
                Log.Update("#1");

                // Each configured group is checked against its free-shipping threshold, if one
                // exists.
                foreach (var shippingCost in artikelSettings.VersandkostenGroup)
                {
                    try
                    {
                        if (versandkostenArtikelFreiGrenzen.ContainsKey(shippingCost.Key))
                        {
                            double freeAboveValue = versandkostenArtikelFreiGrenzen[shippingCost.Key];
                            // A threshold below 0.01 counts as "no free shipping". For example, a
                            // threshold of 50 with a total price of 59.90 makes the group free; a
                            // threshold of 0 keeps the normal cost.
                            bool shouldShipForFree = freeAboveValue >= 0.01 && freeAboveValue <= (double)artikel.GesamtPreis;

                            if (shouldShipForFree)
                            {
                                result.Add(shippingCost.Key, 0);
                            }
                            else
                            {
                                result.Add(shippingCost.Key, (decimal)shippingCost.Value);
                            }
                        }
                        else
                        {
                            result.Add(shippingCost.Key, (decimal)shippingCost.Value);
                        }
                    }
                    catch
                    {
                        // Dictionary.Add throws on a key already present; the catch keeps the
                        // first entry and moves on.
                        Log.Verbose("Funktionsattribut mit diesen Versandkosten war schon vorhanden und hat höhere Priorität: {0}", shippingCost.Key);
                    }
                }
            }

            // The fallback group is consulted only when the article's settings gave no costs,
            // either because the settings are null or because the group list is empty.
            if (result.Count == 0)
            {
                Log.Update("#2");
                // Nested Get calls form a priority chain. The attribute "versandgruppe" wins, then
                // "versandkostengruppe", then the shop's shipping-class mappings, then the
                // marketplace's mappings, and finally the literal "6".
                var strGroup = artikel.FunktionsAttribute.Get("versandgruppe", artikel.FunktionsAttribute.Get("versandkostengruppe", ShopSettings.VersandKlassenVersandkostenMapping.Get(artikel.VersandKlasse, ShopSettings.VersandKlassenMapping.Get(artikel.VersandKlasse, MarketplaceSettings.VersandKlassenVersandkostenMapping.Get(artikel.VersandKlasse, MarketplaceSettings.VersandKlassenMapping.Get(artikel.VersandKlasse, "6"))))));

                int tempId;
                int group = -1;
                if (int.TryParse(strGroup, out tempId))
                {
                    // Group settings are stored under negated ids, so "3" becomes WawiId -3. A
                    // non-numeric value leaves group at -1.
                    group = -tempId;
                }

                Log.Update("group = " + group);

                // ReSharper disable once ArrangeRedundantParentheses
                var shippingCosts = SettingsConnector.LoadSettings(Unicorn, Shop, new Artikel() { WawiId = group }).VersandkostenGroup;

                // Same threshold rule as the first pass, applied to the fallback group's costs.
                foreach (var shippingCost in shippingCosts)
                {
                    try
                    {
                        if (versandkostenArtikelFreiGrenzen.ContainsKey(shippingCost.Key))
                        {
                            double freeAboveValue = versandkostenArtikelFreiGrenzen[shippingCost.Key];
                            bool shouldShipForFree = freeAboveValue >= 0.01 && freeAboveValue <= (double)artikel.GesamtPreis;

                            if (shouldShipForFree)
                            {
                                result.Add(shippingCost.Key, 0);
                            }
                            else
                            {
                                result.Add(shippingCost.Key, (decimal)shippingCost.Value);
                            }
                        }
                        else
                        {
                            result.Add(shippingCost.Key, (decimal)shippingCost.Value);
                        }
                    }
                    catch
                    {
                        Log.Verbose("Funktionsattribut mit diesen Versandkosten war schon vorhanden und hat höhere Priorität: {0}", shippingCost.Key);
                    }
                }
            }

            return result;
        }

        #endregion

        #region Task 2 - Order

        private string ConvertEuroPriceToDollarString(decimal price)
        {
            // Zero and negative prices skip the rate lookup and are only formatted; for example -3
            // becomes "-3.00".
            if (price > 0)
            {
                // Kurs holen
                decimal kurs = UKurs.GetKurs(Unicorn, Waehrung.EURO);

                // Wenn man das Kursmapping EUR auf word steht, die erstbeste Währung zurückgeliefert wird
                if (kurs == 1 || kurs <= 0)
                {
                    // The Wawi schema version decides which currency table the rate is read from.
                    if (TVersion.GetVersion(Wawi, Shop) < JtlConnector.MinVersion)
                    {
                        kurs = Convert.ToDecimal(TableWaehrung.GetKurs(Wawi, Waehrung.EURO));
                    }
                    else
                    {
                        kurs = Convert.ToDecimal(NewTableWaehrung.GetKurs(Wawi, Waehrung.EURO));
                    }
                }

                // Wird er immernoch nicht gefunden, auf 1,1 setzen
                if (kurs <= 0)
                {
                    // Last resort: a fixed factor keeps the price from being multiplied by zero or
                    // by a negative rate.
                    kurs = 1.1m;
                }

                price *= kurs;
            }

            // Two decimals with midpoint away from zero and a dot separator whatever the culture.
            // For example, 10 at a rate of 1.0805 gives 10.805, which becomes "10.81".
            return Math.Round(price, 2, MidpointRounding.AwayFromZero).ToString("0.00", CultureInfo.InvariantCulture);
        }

        public decimal GetNettoPriceInDollars(Artikel artikel)
        {
            // All prices are turned into net amounts with the article's VAT rate before any
            // currency decision is made.
            decimal netPrice = Steuer.CalcNetto(artikel.Preis, artikel.MwSt.Satz);
            decimal nettoPreisReduziert = netPrice;
            decimal nettoPreisReduziertRaw = Steuer.CalcNetto(artikel.PreisReduziert, artikel.MwSt.Satz);
            decimal mwstSatz = artikel.MwSt.Satz;

            // pro waehrung rechnen
            var nettoPreise = new Dictionary<Waehrung, decimal>();
            var nettoPreiseReduziert = new Dictionary<Waehrung, decimal>();
            foreach (var preisReduziert in artikel.PreiseReduziert)
            {
                // Per-currency net prices, keyed by currency, so the branches below can prefer a
                // euro entry.
                nettoPreiseReduziert.Add(preisReduziert.Key, Steuer.CalcNetto(preisReduziert.Value, mwstSatz));
            }
            foreach (var preis in artikel.Preise)
            {
                nettoPreise.Add(preis.Key, Steuer.CalcNetto(preis.Value, mwstSatz));
            }

            // Sonderpreis aktiv?
            if (nettoPreisReduziertRaw >= 0.01m && nettoPreisReduziertRaw < netPrice - 0.01m)
            {
                // Sonderpreis aktiv, du EUR?
                nettoPreisReduziert = nettoPreisReduziertRaw;
                if (nettoPreiseReduziert.ContainsKey(Waehrung.EURO))
                {
                    nettoPreisReduziert = nettoPreiseReduziert[Waehrung.EURO];
                }

                // EUR nicht da, irgendeine Währung isAktiv?
                else if (nettoPreiseReduziert.ContainsKey(Waehrung.Unknown))
                {
                    // Same rate chain as in ConvertEuroPriceToDollarString: add-on rate, then the
                    // versioned Wawi table, then the fixed factor.
                    var eur = UKurs.GetKurs(Unicorn, Waehrung.EURO);
                    if (eur == 1 || eur <= 0)
                    {
                        if (TVersion.GetVersion(Wawi, Shop) < JtlConnector.MinVersion)
                        {
                            eur = Convert.ToDecimal(TableWaehrung.GetKurs(Wawi, Waehrung.EURO));
                        }
                        else
                        {
                            eur = Convert.ToDecimal(NewTableWaehrung.GetKurs(Wawi, Waehrung.EURO));
                        }
                    }

                    if (eur <= 0)
                    {
                        eur = 1.1m;
                    }

                    nettoPreisReduziert = nettoPreiseReduziert[Waehrung.Unknown];
                    // The special price stored under Unknown is multiplied by that rate.
                    nettoPreisReduziert *= Convert.ToDecimal(eur);
                }

                // weder EUR noch ihrgendeine andere, kriegen wir raus was Standartwährung des Wawi ist?
                else
                {
                    Waehrung defaultWaehrung = Waehrung.Unknown;
                    try
                    {
                        // Reads the Wawi default currency over its own connection; any failure is
                        // logged and leaves defaultWaehrung at Unknown.
                        DatabaseConnector.DoWith(wawi =>
                        {
                            if (TVersion.GetVersion(wawi, Shop) < JtlConnector.MinVersion)
                            {
                                var waehrung = TableWaehrung.GetDefault(wawi);
                                if (waehrung != null)
                                {
                                    defaultWaehrung = WaehrungsUtil.MapFromIso(waehrung.EAMapping);
                                }
                            }
                            else
                            {
                                var waehrung = NewTableWaehrung.GetDefault(wawi);
                                if (waehrung != null)
                                {
                                    defaultWaehrung = WaehrungsUtil.MapFromIso(waehrung.EAMapping);
                                }
                            }
                        },
                                ShopSettings.JtlAccess);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, Shop);
                    }

                    // With a euro default the raw special net price is kept. With an Unknown
                    // default the euro-conversion step is skipped and only Converter.Convert runs.
                    if (defaultWaehrung != Waehrung.EURO)
                    {
                        if (defaultWaehrung != Waehrung.Unknown)
                        {
                            // A known non-EUR default currency first brings nettoPreisReduziert to
                            // euros before it is converted below.
                            DatabaseConnector.DoWith(wawi => { nettoPreisReduziert = Converter.ConvertToEuro(Unicorn, nettoPreisReduziert, defaultWaehrung, wawi, Shop); }, ShopSettings.JtlAccess);
                        }
                        // Runs Converter.Convert with Waehrung.EURO on the value, whether or not
                        // it was converted to euros just above.
                        nettoPreisReduziert = Converter.Convert(Unicorn, nettoPreisReduziert, Waehrung.EURO, Wawi, Shop);
                    }
                }
            }

            // Sonderpreis nicht aktiv
            else
            {
                // Regulär EUR?
                if (nettoPreise.ContainsKey(Waehrung.EURO))
                {
                    // Without an active special price, the regular net prices are used and the
                    // result is stored in the same variable.
                    nettoPreisReduziert = nettoPreise[Waehrung.EURO];
                }

                // regulär was anderes?
                else if (nettoPreise.ContainsKey(Waehrung.Unknown))
                {
                    var eur = UKurs.GetKurs(Unicorn, Waehrung.EURO);
                    if (eur == 1 || eur <= 0)
                    {
                        if (TVersion.GetVersion(Wawi, Shop) < JtlConnector.MinVersion)
                        {
                            eur = Convert.ToDecimal(TableWaehrung.GetKurs(Wawi, Waehrung.EURO));
                        }
                        else
                        {
                            eur = Convert.ToDecimal(NewTableWaehrung.GetKurs(Wawi, Waehrung.EURO));
                        }
                    }

                    if (eur <= 0)
                    {
                        eur = 1.1m;
                    }

                    nettoPreisReduziert = nettoPreise[Waehrung.Unknown];
                    // Same as the special-price branch: the Unknown entry is multiplied by the
                    // rate found through the same chain.
                    nettoPreisReduziert *= Convert.ToDecimal(eur);
                }

                // oder standart
                else
                {
                    Waehrung defaultWaehrung = Waehrung.Unknown;
                    try
                    {
                        DatabaseConnector.DoWith(wawi =>
                        {
                            if (TVersion.GetVersion(wawi, Shop) < JtlConnector.MinVersion)
                            {
                                var waehrung = TableWaehrung.GetDefault(wawi);
                                if (waehrung != null)
                                {
                                    defaultWaehrung = WaehrungsUtil.MapFromIso(waehrung.EAMapping);
                                }
                            }
                            else
                            {
                                var waehrung = NewTableWaehrung.GetDefault(wawi);
                                if (waehrung != null)
                                {
                                    defaultWaehrung = WaehrungsUtil.MapFromIso(waehrung.EAMapping);
                                }
                            }
                        },
                                ShopSettings.JtlAccess);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, Shop);
                    }

                    if (defaultWaehrung != Waehrung.EURO)
                    {
                        if (defaultWaehrung != Waehrung.Unknown)
                        {
                            // netPrice itself is overwritten here. The lambda captures the local
                            // variable, so the converted value is what the next line passes on.
                            DatabaseConnector.DoWith(wawi => { netPrice = Converter.ConvertToEuro(Unicorn, netPrice, defaultWaehrung, wawi, Shop); }, ShopSettings.JtlAccess);
                        }
                        nettoPreisReduziert = Converter.Convert(Unicorn, netPrice, Waehrung.EURO, Wawi, Shop);
                    }
                }
            }

            // Returns the net price chosen by the branches above; a euro default currency leaves
            // the regular or special net price unchanged.
            return nettoPreisReduziert;
        }

        #endregion
    }
}

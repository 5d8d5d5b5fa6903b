/*
 * Builds the shop-facing Artikel for one shop from this wawi article row and its related wawi
 * tables, along with application and shop settings read through the unicorn connection.
 * CreateMinimumArtikel fills the fields in a fixed order: languages, tax and base data,
 * descriptions and code cleanup, stock, special price, currency, categories and price, variant and
 * picture slots, dropshipping and warehouses, condition codes, attributes, filters and settings,
 * then stock and activity overrides. The helpers run at its end: HandleErrorInactiveReason only
 * when called from the GUI, and InheritCategories always. The static CreateArtikel is a separate
 * entry point that forwards to the instance overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Wawi.JTL.Table;
using Draderel.Wawi.CYLATRO.NewTable;

namespace Draderel.Wawi.JTL.NewTable
{
    public partial class TArtikel : WawiTable
    {
        /// <summary>
        /// Steps that read stock, price, special price, currency, dropshipping, warehouses and
        /// condition are wrapped in try blocks and only log on failure, so the article is still
        /// returned with those fields left as they were. Settings, descriptions, categories and
        /// attribute calls are not wrapped, and their exceptions reach the caller.
        /// </summary>
        public Artikel CreateMinimumArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, List<Sprache> supportedLanguages, HashSet<Features> supportedFeatures, int maxPictures, Land steuerRelevantesLand, bool calledFromGui = false)
        {

            // Both settings objects are loaded once and used throughout, so a settings change made
            // during the call is not seen.
            ApplicationSettings globalSettings = SettingsConnector.LoadSettings(unicorn);
            ShopSettings generalSettings = ShopSettings.Load(unicorn, shop);
            // A null list is replaced before Except, which would otherwise throw on a null source.
            if (supportedLanguages == null)
            {
                supportedLanguages = new List<Sprache>();
            }
            // Except drops the languages the shop disallows and also removes duplicates, using the
            // equality that Sprache defines.
            supportedLanguages = supportedLanguages.Except(generalSettings.DisallowedLanguages).ToList();
            if (supportedLanguages.Count == 0)
            {
                // If every language was disallowed or none was passed, the wawi standard language
                // is used on its own, so descriptions always have at least one language.
                supportedLanguages.Add(TSpracheUsed.GetStandard(wawi));
            }
            if (supportedLanguages.All(x => !x.Standard))
            {
                // When no entry is marked standard, the first one is marked. This changes the
                // Sprache object itself, so any other list holding the same instance sees the flag
                // too.
                supportedLanguages.First().Standard = true;
            }
            // The same tax value is used below for the regular gross price and for the reduced
            // price.
            var uSteuer = GetSteuerWithFallbackDe(shop, generalSettings, steuerRelevantesLand, Steuerklasse);

            var filterList = UFilterArtikel.Get(unicorn, shop);
            string liefeStatus = string.Empty;

            // The delivery status name is looked up only when a Lieferstatus filter is configured
            // for the shop. Otherwise Lieferstatus stays an empty string.
            if (filterList.Any(filter => filter.Type == FilterArtikel.Lieferstatus))
            {
                liefeStatus = TLieferStatus.GetName(wawi, LieferStatus);
            }

            Artikel unicornArtikel = new Artikel {
                WawiId = Id,
                ArtikelNummer = ArtNr,
                Hersteller = THersteller.GetHersteller(wawi, Hersteller),
                Taric = Taric,
                Herkunftsland = Herkunftsland,
                ArtikelGewicht = (float)ArtGewicht,
                VersandGewicht = (float)Gewicht,
                VersandKlasse = Math.Max(Versandklasse, 1),
                Ean = generalSettings.UseUpcInsteadEan ? UPC : Barcode,
                Isbn = ISBN,
                Mpn = HAN,
                Lieferstatus = liefeStatus,
                MwSt = uSteuer,
                Bearbeitungszeit =Bearbeitungszeit,
                Beschaffungszeit =LiefertageWennAusverkauft,
                MaxArtikelBilderCount = maxPictures,
            };
            // StockPolicyWawi is true when the shop ignores stock policy, or when oversell is not
            // allowed. Example: ConsiderStockPolicy on and overselling allowed gives false.
            // ConsiderStockPolicy off gives true without querying the oversell table.
            unicornArtikel.StockPolicyWawi = !generalSettings.ConsiderStockPolicy || !TShopUeberverkaeufeMoeglich.IsUeberverkaufErlaubt(wawi, (int)(Int64)unicornArtikel.WawiId, (int)(Int64)generalSettings.ArticleDetailsFromShop);
            // Read after the object initializer so it uses the clamped class, not the raw
            // Versandklasse.
            unicornArtikel.VersandKlasseString = TVersandklasse.GetNameFromId(wawi, unicornArtikel.VersandKlasse);
            // Descriptions are loaded only for the normalized language list from above.
            TArtikelBeschreibung.UpdateBeschreibung(wawi, unicornArtikel, supportedLanguages, Convert.ToInt32(generalSettings.ArticleDetailsFromShop));
            if (generalSettings.SwitchKurzBeschreibungToBeschreibung)
            {
                SwitchKurzBeschreibungToBeschreibung(unicornArtikel);
            }
            // Both EAN conversions run before the NoEan check, so an enabled NoEan setting still
            // empties the converted value.
            if (supportedFeatures.Contains(Features.AutoConvertEan13))
            {
                AutoConvertEan13(unicornArtikel);
            }
            if (supportedFeatures.Contains(Features.AutoConvertEan14))
            {
                AutoConvertEan14(unicornArtikel);
            }
            if (generalSettings.NoIsbn)
            {
                unicornArtikel.Isbn = string.Empty;
            }
            if (generalSettings.NoEan)
            {
                unicornArtikel.Ean = string.Empty;
            }
            if (generalSettings.NoHan)
            {
                unicornArtikel.Mpn = string.Empty;
            }
            unicornArtikel.GlobalPuffer = globalSettings.GlobalPuffer;
            // The unicorn side is consulted after the wawi base fields are set. The stock date
            // below is only computed when LagerbestandLetzteAenderung is still empty after this
            // call.
            UArtikel.UpdateFromWawiId(unicorn, shop, unicornArtikel);


            decimal stockbestand = VLagerbestandEx.GetLagerbestand(wawi, unicornArtikel);
            // Negative wawi stock is stored as 0, e.g. -3 becomes 0, and 2.5 stays 2.5.
            unicornArtikel.LagerbestandWawi = stockbestand > 0 ? stockbestand : 0;
            try
            {
                if (!unicornArtikel.LagerbestandLetzteAenderung.HasValue)
                {
                    // The last stock change is the later of the newest incoming and the newest
                    // outgoing warehouse movement. An incoming movement on day 3 and an outgoing
                    // one on day 7 give day 7. A missing outgoing date keeps the incoming one.
                    unicornArtikel.LagerbestandLetzteAenderung = TWarenLagerEingang.GetLastChangedDateByArtikel(wawi, unicornArtikel.WawiId);
                    var lastAusgang = TWarenLagerAusgang.GetLastChangedDateByArtikel(wawi, unicornArtikel.WawiId);
                    if (lastAusgang.HasValue && lastAusgang > unicornArtikel.LagerbestandLetzteAenderung)
                    {
                        unicornArtikel.LagerbestandLetzteAenderung = lastAusgang;
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            // The gross price from VKNetto is a first value only. It is replaced further down by
            // the discounted gross price once categories are attached.
            unicornArtikel.Preis = Steuer.CalcBrutto(VKNetto, unicornArtikel.MwSt);

            //Sonderpreis
            try
            {
                // The special price applies to the customer group from settings, or to the
                // standard group. Without a group id the whole special-price step is skipped.
                var customerGroup = TKundenGruppe.GetOrStandard(wawi, generalSettings.PreisAusKundengruppe);
                long? customerGroupId = customerGroup?.Id;
                if (customerGroupId.HasValue)
                {
                    // Stock is clamped to zero before the lookup, so a negative stock selects
                    // special prices the same way as zero stock.
                    decimal lagerbestand = Math.Max(0, VLagerbestandEx.GetLagerbestand(wawi, unicornArtikel)); //nur POSITIVE lagerbestände
                    TArtikelSonderpreis artikelSonderpreis = TArtikelSonderpreis.GetValidByArtikelIdLagerbestand(wawi, unicornArtikel.WawiId, lagerbestand, (int)generalSettings.ArticleDetailsFromShop, customerGroupId.Value);
                    if (artikelSonderpreis != null)
                    {
                        decimal? sonderpreis = TSonderpreise.GetNetttoPreis(wawi, artikelSonderpreis.Id, (int)generalSettings.ArticleDetailsFromShop, customerGroupId.Value);
                        if (sonderpreis.HasValue)
                        {
                            // The end date is reset first, so a special price without a date range
                            // carries no end date.
                            unicornArtikel.SonderpreisDatum = null;
                            // Net special prices below 0.01 give a reduced price of 0, e.g. 0.004
                            // gives 0. Otherwise the net value is turned into gross with the
                            // article tax.
                            unicornArtikel.PreisReduziert = sonderpreis.Value >= 0.01m ? CalcBrutto(sonderpreis.Value, uSteuer) : 0;
                            try
                            {
                                //dates are exclusive 11.10-13.10
                                if (artikelSonderpreis.IstDatum)
                                {
                                    // An end at midnight becomes 23:59:59 of that same day, so the
                                    // whole last day counts. A missing end leaves SonderpreisDatum
                                    // null.
                                    unicornArtikel.SonderpreisDatum = artikelSonderpreis.Ende?.AddDays(1).AddSeconds(-1);
                                    // A missing start defaults to now. A missing end defaults to
                                    // one second before 24 hours from now.
                                    unicornArtikel.SonderpreisStart = artikelSonderpreis.Start ?? DateTime.Now;
                                    unicornArtikel.SonderpreisEnde = artikelSonderpreis.Ende ?? DateTime.Now.AddDays(1).AddSeconds(-1);
                                }
                            }
                            catch (Exception e)
                            {
                                Log.Warning(e);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning("Problem on adding reduced");
                Log.Warning(e);
            }
            try
            {
                var standardWaehrung = TWaehrung.GetDefault(wawi);
                if (standardWaehrung != null)
                {
                    // The default wawi currency's mapping code is translated into the article's
                    // currency. With no default currency, OriginalWaehrung is left unchanged.
                    unicornArtikel.OriginalWaehrung = WaehrungsUtil.MapFromIso(standardWaehrung.EAMapping);
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            TKategorie.AddKategorien(wawi, unicorn, unicornArtikel, shop, generalSettings);
            // This runs after AddKategorien, since the discounted price is computed from the
            // article with its categories attached.
            unicornArtikel.Preis = TPreise.GetBruttoPreisNachRabatt(wawi, generalSettings, unicornArtikel);

            unicornArtikel.Shops = TArtikelShop.GetShopsByArtikel(wawi, unicornArtikel);


            // One VakoArtikel is added per active property. Each is built only from this parent
            // and the InheritAttributeToParent flag, so the count sets how many variant entries
            // exist.
            long vakoCount = TEigenschaft.CountAktiveByArtikelId(wawi, unicornArtikel.WawiId);
            if (vakoCount > 0)
            {
                for (int i = 0; i < vakoCount; i++)
                {
                    unicornArtikel.VakoArtikel.Add(new VakoArtikel(unicornArtikel, generalSettings.InheritAttributeToParent));
                }
            }

            // Empty picture entries are added up to maxPictures. Seven platform images with a
            // limit of 5 give 5 entries, and a limit of 0 gives none.
            var artikelbild_count = TArtikelbildPlattform.GetImageCount(wawi, shop, unicornArtikel, Convert.ToInt32(generalSettings.ArticleDetailsFromShop));
            if (artikelbild_count > 0)
            {
                for (int i = 0; i < artikelbild_count; i++)
                {
                    if (i >= maxPictures)
                    {
                        break;
                    }
                    unicornArtikel.ArtikelBilder.Add(new ArtikelBild());
                }
            }
            try
            {
                if (filterList != null)
                {
                    // The dropshipping supplier is checked only when a Dropshipping filter exists,
                    // and otherwise is false. The check receives StockPolicy, the final value, not
                    // StockPolicyWawi.
                    if (filterList.Any(filter => filter.Type == FilterArtikel.Dropshipping))
                    {
                        unicornArtikel.HatDropshippingLieferant = TLiefartikel.ExistsDropshippingLieferant(wawi, unicornArtikel.WawiId, unicornArtikel.StockPolicy);
                    }
                    else
                    {
                        unicornArtikel.HatDropshippingLieferant = false;
                    }
                }
                else
                {
                    unicornArtikel.HatDropshippingLieferant = false;
                }
            }
            catch (Exception e)
            {
                Log.Warning("Problem on adding dropshipping");
                Log.Warning(e);
            }
            try
            {
                // For a variant with a parent, a false flag is taken over from the parent, so a
                // parent with a dropshipping supplier marks its variants too.
                if (unicornArtikel.HatDropshippingLieferant == false && unicornArtikel is VakoArtikel && unicornArtikel.Parent != null)
                {
                    unicornArtikel.HatDropshippingLieferant = unicornArtikel.Parent.HatDropshippingLieferant;
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }


            // Lager is made non-null here, because the warehouse step and later consumers call
            // Contains and Add on it.
            if (unicornArtikel.Lager == null)
            {
                unicornArtikel.Lager = new List<int>();
            }
            try
            {
                if (filterList != null)
                {
                    if (filterList.Any(filter => filter.Type == FilterArtikel.Lager))
                    {
                        // Warehouses are collected only with a Lager filter. A warehouse is listed
                        // when its own stock for this article is above zero, and each id is listed
                        // once.
                        var warenlagerPlatzArtikelIds = TWarenLagerPlatzArtikel.GetIdsByArtikelId(wawi, unicornArtikel.WawiId).ToList();

                        if (warenlagerPlatzArtikelIds != null && warenlagerPlatzArtikelIds.Count > 0)
                        {
                            foreach (int warenlagerPlatzId in TWarenLagerPlatz.GetWarenLagerIdsByIds(wawi, warenlagerPlatzArtikelIds))
                            {
                                try
                                {
                                    if (unicornArtikel.Lager.Contains(warenlagerPlatzId))
                                    {
                                        continue;
                                    }
                                    if (VLagerbestandProLager.GetLagerbestand(wawi, unicornArtikel, warenlagerPlatzId) > 0)
                                    {
                                        unicornArtikel.Lager.Add(warenlagerPlatzId);
                                    }
                                }
                                catch (Exception e)
                                {
                                    // A failure for one warehouse is logged verbosely and skipped,
                                    // so the remaining warehouses are still checked.
                                    Log.ReleaseVerbose(e);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning("Problem on adding warenlagerplatzartikel");
                Log.Warning(e);
            }

            //Einkaufspreise
            unicornArtikel.EkNetto = EKNetto;

            //Zustand
            if (Zustand > 0)
            {
                TZustand zustand = null;
                try
                {
                    zustand = TZustand.GetFromId(wawi, Zustand);
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }
                if (zustand != null)
                {
                    long zustandsId = zustand.Id;
                    try
                    {
                        // The suffix is copied only when non-empty, so an empty suffix does not
                        // overwrite an existing one.
                        if (zustand.Suffix.HasContent())
                        {
                            unicornArtikel.ZustandSuffix = zustand.Suffix;
                        }
                        // The three code switches share one try block, so an exception in the
                        // Google mapping leaves the eBay and Amazon values unset. In each switch,
                        // code 0 leaves the field untouched and unknown codes become k_A.
                        switch (zustand.Code)
                        {
                            case 1:
                                unicornArtikel.ZustandGoogle = Condition.neu;
                                break;
                            case 3:
                                unicornArtikel.ZustandGoogle = Condition.Used;
                                break;
                            case 4:
                                unicornArtikel.ZustandGoogle = Condition.überholt;
                                break;
                            case 0:
                                break;
                            default:
                                unicornArtikel.ZustandGoogle = Condition.k_A;
                                break;
                        }
                        // eBay codes 2000 and 2500 both map to Used, and 3000 and 5000 both map to
                        // akzeptabel. 1500 falls through to k_A together with any unknown code.
                        switch (zustand.EbayCode)
                        {
                            case 1750:
                                unicornArtikel.ZustandEbay = Condition.NewWithDefects;
                                break;
                            case 2000:
                            case 2500:
                                unicornArtikel.ZustandEbay = Condition.Used;
                                break;
                            case 2750:
                                unicornArtikel.ZustandEbay = Condition.überholt;
                                break;
                            case 3000:
                                unicornArtikel.ZustandEbay = Condition.akzeptabel;
                                break;
                            case 4000:
                                unicornArtikel.ZustandEbay = Condition.sehrGut;
                                break;
                            case 5000:
                                unicornArtikel.ZustandEbay = Condition.akzeptabel;
                                break;
                            case 6000:
                                unicornArtikel.ZustandEbay = Condition.gut;
                                break;
                            case 7000:
                                unicornArtikel.ZustandEbay = Condition.neu;
                                break;
                            case 0:
                                break;
                            case 1500:
                            default:
                                unicornArtikel.ZustandEbay = Condition.k_A;
                                break;
                        }
                        // Amazon codes come in pairs with the same meaning, 1/5, 2/6, 3/7 and 4/8.
                        // 11 and unknown codes give k_A.
                        switch (zustand.AmazonCode)
                        {
                            case 1:
                            case 5:
                                unicornArtikel.ZustandAmazon = Condition.überholt;
                                break;
                            case 2:
                            case 6:
                                unicornArtikel.ZustandAmazon = Condition.sehrGut;
                                break;
                            case 3:
                            case 7:
                                unicornArtikel.ZustandAmazon = Condition.akzeptabel;
                                break;
                            case 4:
                            case 8:
                                unicornArtikel.ZustandAmazon = Condition.gut;
                                break;
                            case 10:
                                unicornArtikel.ZustandAmazon = Condition.NewWithDefects;
                                break;
                            case 0:
                                break;
                            case 11:
                            default:
                                unicornArtikel.ZustandAmazon = Condition.k_A;
                                break;
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }
                    try
                    {
                        // Language key 1 fills the De name and key 2 the En name. Each has its own
                        // try, so a failed lookup for one does not block the other.
                        var zustandSprache = TZustandSprache.Get(wawi, zustandsId, 1);
                        if (zustandSprache != null && zustandSprache.Name.HasContent())
                        {
                            unicornArtikel.ZustandStringDe = zustandSprache.Name;
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }
                    try
                    {
                        var zustandSprache = TZustandSprache.Get(wawi, zustandsId, 2);
                        if (zustandSprache != null && zustandSprache.Name.HasContent())
                        {
                            unicornArtikel.ZustandStringEn = zustandSprache.Name;
                        }

                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }
                }
            }

            //FunktionsAttribute
            TArtikelAttribut.AddAttribute(wawi, unicorn, unicornArtikel, supportedLanguages, generalSettings);
            // This dictionary is read again below for the fakebestand and kundenkategorie
            // overrides, so it must be loaded before those steps.
            unicornArtikel.FunktionsAttribute = TArtikelAttribut.GetAttributes(wawi, shop.Marketplace, unicornArtikel.WawiId);
            unicornArtikel.FunktionsAttributeMultiLanguage = TArtikelAttribut.GetAttributesByLanguage(wawi, shop.Marketplace, unicornArtikel.WawiId);

            // Filters run once every field is filled, so they see the finished data. The
            // per-article settings are applied after the filters, so where both touch a field the
            // article setting is the one left.
            foreach (FilterArtikel filter in filterList)
            {
                filter.Apply(unicornArtikel);
            }
            ArtikelSettings.Load(unicorn, shop, unicornArtikel).Apply(unicornArtikel);

            if (calledFromGui)
            {
                // Error and inactive reasons are gathered only for GUI calls. The export path
                // skips these unicorn queries.
                HandleErrorInactiveReason(unicorn, shop, unicornArtikel);
            }
            unicornArtikel.MultiAktiv.ValueWawi = Aktiv;

            // Without stock policy, a stock that truncates to 0 uses the configured default stock.
            // Example: 0.7 counts as 0 here.
            if (!unicornArtikel.StockPolicy && (long)unicornArtikel.Lagerbestand == 0)
            {
                unicornArtikel.LagerbestandWawi = generalSettings.NoStockPolicyDefaultStock;
            }
            if (unicornArtikel.FunktionsAttribute != null)
            {
                if (unicornArtikel.FunktionsAttribute.ContainsKey("fakebestand"))
                {
                    try
                    {
                        // A numeric fakebestand attribute replaces the stock and forces the wawi
                        // stock policy on. A value that cannot be converted is ignored silently
                        // and the stock stays as computed.
                        unicornArtikel.LagerbestandWawi = Convert.ToDecimal(unicornArtikel.FunktionsAttribute["fakebestand"]);
                        unicornArtikel.StockPolicyWawi = true;
                    }
                    catch
                    {
                    }
                }
                if (unicornArtikel.FunktionsAttribute.ContainsKey("kundenkategorie"))
                {
                    try
                    {
                        var kategorieString = unicornArtikel.FunktionsAttribute["kundenkategorie"];
                        if (kategorieString.HasContent())
                        {
                            // The value is lower-cased and trimmed, so " B2B " gives B2b. Every
                            // other text, including all, alle and 0, gives None. An empty value
                            // leaves KundenKategorie unchanged.
                            switch (kategorieString.ToLower().Trim())
                            {
                                case "b2b":
                                    unicornArtikel.KundenKategorie = KundenKategorie.B2b;
                                    break;
                                case "c2c":
                                    unicornArtikel.KundenKategorie = KundenKategorie.C2c;
                                    break;
                                case "b2c":
                                    unicornArtikel.KundenKategorie = KundenKategorie.B2c;
                                    break;
                                case "d2c":
                                    unicornArtikel.KundenKategorie = KundenKategorie.D2c;
                                    break;
                                case "alle":
                                case "all":
                                case "0":
                                case "b2b,b2c,c2c":
                                default:
                                    unicornArtikel.KundenKategorie = KundenKategorie.None;
                                    break;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }

            // An article that tracks stock and has nothing in stock is switched off in the final
            // activity, unless the shop supports exporting it anyway.
            if (unicornArtikel.StockPolicy && unicornArtikel.Lagerbestand <= 0 && !supportedFeatures.Contains(Features.ExportArtikelAuchBeiWenigemLagerbestand))
            {
                unicornArtikel.MultiAktiv.ValueFinal = false;
            }

            // This runs last because it needs both the attached categories and the variant entries
            // added above.
            InheritCategories(wawi, shop, unicornArtikel);
            return unicornArtikel;
        }

        /// <summary>
        /// Collects error and assert messages from the unicorn article and variant records into one
        /// newline-separated block, in this order: article errors, article asserts, variant errors,
        /// variant asserts. Inactive reasons are collected into a second block. Both blocks are
        /// appended to what the article already holds and do not replace it.
        /// </summary>
        public static void HandleErrorInactiveReason(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            List<UArtikel> errorList = UArtikel.GetAllErrorFromWawiId(unicorn, shop, artikel);
            List<UArtikel> assertList = UArtikel.GetAllAssertsFromWawiId(unicorn, shop, artikel);
            List<UArtikel> inactiveList = UArtikel.GetAllInactiveFromWawiId(unicorn, shop, artikel);
            List<UVariant> errorVariantList = UVariant.GetAllErrorFromWawiId(unicorn, shop, artikel);
            List<UVariant> assertVariantList = UVariant.GetAllAssertsFromWawiId(unicorn, shop, artikel);
            List<UVariant> inactiveVariantList = UVariant.GetAllInactiveFromWawiId(unicorn, shop, artikel);

            string allMessages = string.Empty;
            string allInactiveReasons = string.Empty;
            // A message containing any of these words is skipped, case-insensitively and anywhere
            // in the text, so "Picture upload failed" is dropped.
            string[] ignoreConditions = new string[] { "WasSuppressed", "NotFound", "zugewiesen", "already", "bilder", "picture" };
            string tempString;

            foreach (UArtikel uArtikel in errorList)
            {
                tempString = uArtikel.Message;
                // The duplicate check is a case-insensitive substring test on everything collected
                // so far. A message that is part of an earlier, longer message is dropped as well.
                if (!string.IsNullOrWhiteSpace(tempString) && !tempString.ContainsAny(ignoreConditions, StringComparison.OrdinalIgnoreCase) && !allMessages.Contains(tempString, StringComparison.OrdinalIgnoreCase))
                {
                    allMessages += allMessages.Length > 0 ? Environment.NewLine + tempString : tempString;
                }
            }
            foreach (UArtikel uArtikel in assertList)
            {
                tempString = uArtikel.Message;
                if (!string.IsNullOrWhiteSpace(tempString) && !tempString.ContainsAny(ignoreConditions, StringComparison.OrdinalIgnoreCase) && !allMessages.Contains(tempString, StringComparison.OrdinalIgnoreCase))
                {
                    allMessages += allMessages.Length > 0 ? Environment.NewLine + tempString : tempString;
                }
            }
            foreach (UArtikel uArtikel in inactiveList)
            {
                tempString = uArtikel.InactiveReason;
                if (!string.IsNullOrWhiteSpace(tempString))
                {
                    // Stored reasons are pipe-separated. "A | B||a" yields A then B: empty parts
                    // are removed, parts are trimmed, and a repeat that differs only in case is
                    // skipped.
                    foreach (string reason in tempString.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        tempString = reason.Trim();
                        if (!string.IsNullOrWhiteSpace(tempString) && !allInactiveReasons.Contains(tempString, StringComparison.OrdinalIgnoreCase))
                        {
                            allInactiveReasons += allInactiveReasons.Length > 0 ? Environment.NewLine + tempString : tempString;
                        }
                    }
                }
            }
            foreach (UVariant uVariant in errorVariantList)
            {
                tempString = uVariant.Message;
                if (!string.IsNullOrWhiteSpace(tempString) && !tempString.ContainsAny(ignoreConditions, StringComparison.OrdinalIgnoreCase) && !allMessages.Contains(tempString, StringComparison.OrdinalIgnoreCase))
                {
                    allMessages += allMessages.Length > 0 ? Environment.NewLine + tempString : tempString;
                }
            }
            foreach (UVariant uVariant in assertVariantList)
            {
                tempString = uVariant.Message;
                if (!string.IsNullOrWhiteSpace(tempString) && !tempString.ContainsAny(ignoreConditions, StringComparison.OrdinalIgnoreCase) && !allMessages.Contains(tempString, StringComparison.OrdinalIgnoreCase))
                {
                    allMessages += allMessages.Length > 0 ? Environment.NewLine + tempString : tempString;
                }
            }
            foreach (UVariant uVariant in inactiveVariantList)
            {
                tempString = uVariant.InactiveReason;
                if (!string.IsNullOrWhiteSpace(tempString))
                {
                    foreach (string reason in tempString.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        tempString = reason.Trim();
                        if (!string.IsNullOrWhiteSpace(tempString) && !allInactiveReasons.Contains(tempString, StringComparison.OrdinalIgnoreCase))
                        {
                            allInactiveReasons += allInactiveReasons.Length > 0 ? Environment.NewLine + tempString : tempString;
                        }
                    }
                }
            }

            if (allMessages.HasContent())
            {
                // Added on a new line after any existing ErrorMessages, so messages set earlier in
                // the build are kept.
                artikel.ErrorMessages += artikel.ErrorMessages.HasContent() ? Environment.NewLine + allMessages : allMessages;
            }
            if (allInactiveReasons.HasContent())
            {
                artikel.InactiveReason += artikel.InactiveReason.HasContent() ? Environment.NewLine + allInactiveReasons : allInactiveReasons;
            }
        }
        /// <summary>
        /// Gives each variant every parent category it lacks, compared by WawiId. A parent with
        /// {1,2} and a variant with {2} leaves the variant with {2,1}. Wawi versions below
        /// JtlConnector.MinVersion are handed to TArtikel2 instead.
        /// </summary>
        public static void InheritCategories(DatabaseConnector wawi, UShop shop, Artikel artikel)
        {
            if (TVersion.GetVersion(wawi, shop) < JtlConnector.MinVersion)
            {
                TArtikel2.InheritCategories(artikel);
                return;
            }
            // Without variants or parent categories there is nothing to copy. A variant with a
            // null category list gets an empty one before copying.
            if (artikel.VakoArtikel == null ||
                artikel.Kategorien == null || artikel.Kategorien.Count <= 0)
            {
                return;
            }

            foreach (VakoArtikel vakoArtikel in artikel.VakoArtikel)
            {
                if (vakoArtikel.Kategorien == null)
                {
                    vakoArtikel.Kategorien = new List<Kategorie>();
                }

                foreach (Kategorie kategorie in artikel.Kategorien)
                {
                    if (vakoArtikel.Kategorien.All(k => k.WawiId != kategorie.WawiId))
                    {
                        vakoArtikel.Kategorien.Add(kategorie);
                    }
                }
            }
        }


        /// <summary>
        /// Static entry point that forwards to the instance CreateArtikel. A new empty
        /// Dictionary&lt;long, Artikel&gt; is passed on every call, so nothing from an earlier call
        /// is put in it.
        /// </summary>
        public static Artikel CreateArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, TArtikel artikel, List<Sprache> supportedLanguages, HashSet<Features> supportedFeatures, int maxPictures, Land steuerRelevantesLand)
        {
            return artikel.CreateArtikel(wawi, unicorn, shop, supportedLanguages, new Dictionary<long, Artikel>(), supportedFeatures, maxPictures, steuerRelevantesLand);
        }
    }
}

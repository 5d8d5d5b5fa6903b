/*
 * Resolves a marketplace Artikel to an article id in the Wawi database and fills in its name, EAN
 * and hint state by changing the passed Artikel in place, not by returning a result.
 * LoadMappingWithoutFallback first checks the database version and hands older databases to
 * TArtikel2.LoadMapping. A positive id is kept and only its name is refreshed, and a negative id
 * with a parent takes the parent's id. Otherwise a chain of lookups runs by barcode, article
 * number, ShopId, MPN and description name, stopping at the first that settles on one article.
 * Barcode ties go to the single shop-active row, then a matching article number, then the first
 * row, while other lookups accept only one row or one shop-active row. Exceptions are caught and
 * logged as warnings instead of reaching the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Draderel.Common.Exceptions;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Wawi.JTL.Table;
using Exception = System.Exception;
using TextUtils = Draderel.Utils.TextUtils;

namespace Draderel.Wawi.JTL.NewTable
{
    public partial class TArtikel : WawiTable
    {
        #region Methods

        #region public static void LoadMappingWithoutFallback(DatabaseConnector wawi, UShop shop, Artikel artikel, ShopSettings shopSettings, bool checkHinweis = true)

        /// <summary>
        /// Maps the article in place: on success artikel.WawiId holds the Wawi article id, and Name
        /// and Ean may be overwritten. When no lookup matches, WawiId keeps its incoming value. Any
        /// exception is caught by the outer handler and logged, so the caller gets no error signal.
        /// Steps that ran before the exception, such as a set WawiId or a padded Ean, stay on the
        /// artikel.
        /// </summary>
        public static void LoadMappingWithoutFallback(DatabaseConnector wawi, UShop shop, Artikel artikel, ShopSettings shopSettings, bool checkHinweis = true)
        {
            try
            {
                Log.ReleaseVerbose("map article");
                // Databases older than JtlConnector.MinVersion are handled entirely by the older
                // TArtikel2 mapping, and none of the logic below runs for them.
                if (TVersion.GetVersion(wawi, shop) < JtlConnector.MinVersion)
                {
                    Wawi.JTL.Table.TArtikel2.LoadMapping(wawi, artikel);
                    return;
                }

                // Zero or a negative WawiId means the article still needs resolving. A positive id
                // skips to the else branch, which only refreshes the name.
                if (artikel.WawiId <= 0)
                {
                    // A negative id together with a parent is treated as a variant that shares its
                    // parent's Wawi article. A negative id without a parent goes through the
                    // normal lookup chain below.
                    if (artikel.WawiId < 0 && artikel.Parent != null)
                    {
                        string name;
                        if (artikel.Parent.WawiId < 0)
                        {
                            // The parent is resolved first so that its id can be copied to this
                            // variant. If the parent gets a positive id and CheckHinweis returns
                            // true, the method ends here without copying the parent id.
                            LoadMapping(wawi, shop, artikel.Parent, shopSettings, checkHinweis);
                            if (artikel.Parent.WawiId > 0 && checkHinweis && CheckHinweis(wawi, shop, artikel, shopSettings))
                            {
                                var wawiName = GetName(artikel.WawiId, wawi, shopSettings);
                                // Wawi names are accepted only when they have content, differ from
                                // "unknown" and do not contain "Uni2Raw-". Every branch below
                                // applies the same filter before overwriting artikel.Name.
                                if (wawiName.HasContent() && !wawiName.Equals("unknown") && !wawiName.Contains("Uni2Raw-"))
                                    artikel.Name = wawiName;
                                return;
                            }
                        }

                        Log.ReleaseVerbose("article is variant, not variantcombination");
                        // From here on the variant carries the parent's id, even when the parent
                        // could not be resolved and its id is still zero or negative.
                        artikel.WawiId = artikel.Parent.WawiId;
                        // The name is taken at this point only if the marketplace name is empty or
                        // contains "Uni2Raw-". The assignment at the end of this branch then
                        // applies the normal filter again, so a usable Wawi name ends up winning
                        // in both cases.
                        if (!artikel.Name.HasContent() || artikel.Name.Contains("Uni2Raw-"))
                        {
                            name = GetName(artikel.WawiId, wawi, shopSettings);
                            if (!name.Contains("Uni2Raw-"))
                            {
                                artikel.Name = name;
                            }
                        }

                        if (!TextUtils.HasContent(artikel.Ean, true))
                        {
                            // A missing EAN is copied from the Barcode of the article row with the
                            // parent's id. DoCatched swallows a failure and logs it at verbose
                            // level.
                            var art = wawi.Select<TArtikel>().Where(Columns.ID, artikel.WawiId).ExecuteFirst();
                            if (art != null)
                                ExceptionUtils.DoCatched(() => artikel.Ean = art.Barcode, false, Log.LogLevel.Verbose);
                        }

                        if (checkHinweis)
                            CheckHinweis(wawi, shop, artikel, shopSettings);
                        name = GetName(artikel.WawiId, wawi, shopSettings);
                        if (name.HasContent() && !name.Equals("unknown") && !name.Contains("Uni2Raw-"))
                            artikel.Name = name;
                        return;
                    }

                    // The lookup chain below runs in a fixed order: barcode, article number,
                    // ShopId used as article number, MPN against the HAN column, then description
                    // name. Each stage is tried only when the ones before it found nothing
                    // conclusive.
                    List<TArtikel> orEmpty;
                    if (TextUtils.HasContent(artikel.Ean, true))
                    {
                        // The reset to null matters because the catch below swallows query errors.
                        // A failed query then looks the same as an empty result and the next stage
                        // is tried.
                        orEmpty = null;
                        try
                        {
                            orEmpty = wawi.Select<TArtikel>().Where(Columns.Barcode, artikel.Ean).Execute();
                        }
                        catch
                        {
                            // ignore
                        }

                        if (orEmpty != null && orEmpty.Count > 0)
                        {
                            // Several articles share this barcode, so two tie-breakers run in
                            // turn: first an article active in the configured shop, then a
                            // matching article number.
                            if (orEmpty.Count > 1)
                            {
                                try
                                {
                                    var active = new List<TArtikel>();
                                    foreach (var temp in orEmpty)
                                    {
                                        // IsShopActive returns a nullable result, and a null
                                        // answer counts as not active. A WawiShop is built from
                                        // ShopInsteadOfTrigger and a stub Artikel carrying only
                                        // the candidate id.
                                        var s = TArtikelShop.IsShopActive(wawi, new WawiShop(shopSettings.ShopInsteadOfTrigger), new Artikel { WawiId = temp.Id });
                                        if (s != null && s == true)
                                            active.Add(temp);
                                    }

                                    // The candidate is accepted only when exactly one is active.
                                    // With zero or two or more active candidates, the
                                    // article-number comparison below decides.
                                    if (active.Count == 1)
                                    {
                                        artikel.WawiId = active[0].Id;
                                        if (checkHinweis)
                                            CheckHinweis(wawi, shop, artikel, shopSettings);
                                        var name = GetName(active[0].Id, wawi, shopSettings);
                                        if (name.HasContent() && !name.Equals("unknown") && !name.Contains("Uni2Raw-"))
                                            artikel.Name = name;
                                        return;
                                    }
                                }
                                catch (Exception e)
                                {
                                    // A failure during the activity check is logged and does not
                                    // stop the search. Control falls through to the article-number
                                    // tie-breaker.
                                    Log.Warning(e);
                                }

                                foreach (var temp in orEmpty)
                                {
                                    // The second tie-breaker compares the article number
                                    // case-insensitively after trimming. A null ArtNr on either
                                    // side skips the candidate.
                                    if (temp.ArtNr == null || artikel.ArtikelNummer == null || !temp.ArtNr.ToLower().Trim().Equals(artikel.ArtikelNummer.ToLower().Trim())) continue;
                                    Log.ReleaseVerbose("found article by ean and artnr");
                                    artikel.WawiId = temp.Id;
                                    if (checkHinweis)
                                        CheckHinweis(wawi, shop, artikel, shopSettings);
                                    var name = GetName(temp.Id, wawi, shopSettings);
                                    if (name.HasContent() && !name.Equals("unknown") && !name.Contains("Uni2Raw-"))
                                        artikel.Name = name;
                                    return;
                                }
                            }

                            // Reached with a single barcode hit, or when neither tie-breaker chose
                            // a row. In that case the first row returned by the query wins, so the
                            // result depends on the database's row order.
                            Log.ReleaseVerbose("found article by ean");
                            artikel.WawiId = orEmpty[0].Id;
                            if (checkHinweis)
                                CheckHinweis(wawi, shop, artikel, shopSettings);
                            var wawiName = GetName(orEmpty[0].Id, wawi, shopSettings);
                            if (wawiName.HasContent() && !wawiName.Equals("unknown") && !wawiName.Contains("Uni2Raw-"))
                                artikel.Name = wawiName;
                            return;
                        }

                        // A 12-digit EAN gets one leading zero to reach 13 digits, for example
                        // "123456789012" becomes "0123456789012". The padded value stays on
                        // artikel.Ean even if this search also fails.
                        if (artikel.Ean.Length == 12)
                        {
                            Log.ReleaseVerbose("ean.length = 12, search again in database with 0 as prefix for ean");
                            artikel.Ean = "0" + artikel.Ean;
                        }

                        orEmpty = null;
                        try
                        {
                            orEmpty = wawi.Select<TArtikel>().Where(Columns.Barcode, artikel.Ean).Execute();
                        }
                        catch
                        {
                            // ignore
                        }

                        // Same handling of one or several hits as for the unpadded barcode above.
                        if (orEmpty != null && orEmpty.Count > 0)
                        {
                            if (orEmpty.Count > 1)
                            {
                                try
                                {
                                    var active = new List<TArtikel>();
                                    foreach (var temp in orEmpty)
                                    {
                                        var s = TArtikelShop.IsShopActive(wawi, new WawiShop(shopSettings.ShopInsteadOfTrigger), new Artikel { WawiId = temp.Id });
                                        if (s != null && s == true)
                                            active.Add(temp);
                                    }

                                    if (active.Count == 1)
                                    {
                                        artikel.WawiId = active[0].Id;
                                        if (checkHinweis)
                                            CheckHinweis(wawi, shop, artikel, shopSettings);
                                        var name = GetName(active[0].Id, wawi, shopSettings);
                                        if (name.HasContent() && !name.Equals("unknown") && !name.Contains("Uni2Raw-"))
                                            artikel.Name = name;
                                        return;
                                    }
                                }
                                catch (Exception e)
                                {
                                    Log.Warning(e);
                                }

                                foreach (var temp in orEmpty)
                                {
                                    if (temp.ArtNr == null || artikel.ArtikelNummer == null || !temp.ArtNr.ToLower().Trim().Equals(artikel.ArtikelNummer.ToLower().Trim())) continue;
                                    Log.ReleaseVerbose("found article by ean and artnr");
                                    artikel.WawiId = temp.Id;
                                    if (checkHinweis)
                                        CheckHinweis(wawi, shop, artikel, shopSettings);
                                    var name = GetName(temp.Id, wawi, shopSettings);
                                    if (name.HasContent() && !name.Equals("unknown") && !name.Contains("Uni2Raw-"))
                                        artikel.Name = name;
                                    return;
                                }
                            }

                            Log.ReleaseVerbose("found article by ean");
                            artikel.WawiId = orEmpty[0].Id;
                            if (checkHinweis)
                                CheckHinweis(wawi, shop, artikel, shopSettings);
                            var wawiName = GetName(orEmpty[0].Id, wawi, shopSettings);
                            if (wawiName.HasContent() && !wawiName.Equals("unknown") && !wawiName.Contains("Uni2Raw-"))
                                artikel.Name = wawiName;
                            return;
                        }

                        // Each padding step fires only for its exact length, so at most one of the
                        // three applies. For a 12-digit EAN the Ean is already 13 long here, and
                        // the queries at this step and the last one repeat the padded search
                        // unchanged.
                        if (artikel.Ean.Length == 11)
                        {
                            Log.ReleaseVerbose("ean.length = 11, search again in database with 00 as prefix for ean");
                            artikel.Ean = "00" + artikel.Ean;
                        }

                        orEmpty = null;
                        try
                        {
                            orEmpty = wawi.Select<TArtikel>().Where(Columns.Barcode, artikel.Ean).Execute();
                        }
                        catch
                        {
                            // ignore
                        }

                        // Same handling of one or several hits as in the barcode searches above.
                        if (orEmpty != null && orEmpty.Count > 0)
                        {
                            if (orEmpty.Count > 1)
                            {
                                try
                                {
                                    var active = new List<TArtikel>();
                                    foreach (var temp in orEmpty)
                                    {
                                        var s = TArtikelShop.IsShopActive(wawi, new WawiShop(shopSettings.ShopInsteadOfTrigger), new Artikel { WawiId = temp.Id });
                                        if (s != null && s == true)
                                            active.Add(temp);
                                    }

                                    if (active.Count == 1)
                                    {
                                        artikel.WawiId = active[0].Id;
                                        if (checkHinweis)
                                            CheckHinweis(wawi, shop, artikel, shopSettings);
                                        var name = GetName(active[0].Id, wawi, shopSettings);
                                        if (name.HasContent() && !name.Equals("unknown") && !name.Contains("Uni2Raw-"))
                                            artikel.Name = name;
                                        return;
                                    }
                                }
                                catch (Exception e)
                                {
                                    Log.Warning(e);
                                }

                                foreach (var temp in orEmpty)
                                {
                                    if (temp.ArtNr == null || artikel.ArtikelNummer == null || !temp.ArtNr.ToLower().Trim().Equals(artikel.ArtikelNummer.ToLower().Trim())) continue;
                                    Log.ReleaseVerbose("found article by ean and artnr");
                                    artikel.WawiId = temp.Id;
                                    if (checkHinweis)
                                        CheckHinweis(wawi, shop, artikel, shopSettings);
                                    var name = GetName(temp.Id, wawi, shopSettings);
                                    if (name.HasContent() && !name.Equals("unknown") && !name.Contains("Uni2Raw-"))
                                        artikel.Name = name;
                                    return;
                                }
                            }

                            Log.ReleaseVerbose("found article by ean");
                            artikel.WawiId = orEmpty[0].Id;
                            if (checkHinweis)
                                CheckHinweis(wawi, shop, artikel, shopSettings);
                            var wawiName = GetName(orEmpty[0].Id, wawi, shopSettings);
                            if (wawiName.HasContent() && !wawiName.Equals("unknown") && !wawiName.Contains("Uni2Raw-"))
                                artikel.Name = wawiName;
                            return;
                        }

                        // A 10-digit EAN gets three leading zeros, for example "1234567890"
                        // becomes "0001234567890". For 11 or 12 digits, the padding above already
                        // made it 13 characters.
                        if (artikel.Ean.Length == 10)
                        {
                            Log.ReleaseVerbose("ean.length = 10, search again in database with 000 as prefix for ean");
                            artikel.Ean = "000" + artikel.Ean;
                        }

                        orEmpty = null;
                        try
                        {
                            orEmpty = wawi.Select<TArtikel>().Where(Columns.Barcode, artikel.Ean).Execute();
                        }
                        catch
                        {
                            // ignore
                        }

                        // Last barcode attempt, resolved the same way as the earlier ones.
                        if (orEmpty != null && orEmpty.Count > 0)
                        {
                            if (orEmpty.Count > 1)
                            {
                                try
                                {
                                    var active = new List<TArtikel>();
                                    foreach (var temp in orEmpty)
                                    {
                                        var s = TArtikelShop.IsShopActive(wawi, new WawiShop(shopSettings.ShopInsteadOfTrigger), new Artikel { WawiId = temp.Id });
                                        if (s != null && s == true)
                                            active.Add(temp);
                                    }

                                    if (active.Count == 1)
                                    {
                                        artikel.WawiId = active[0].Id;
                                        if (checkHinweis)
                                            CheckHinweis(wawi, shop, artikel, shopSettings);
                                        var name = GetName(active[0].Id, wawi, shopSettings);
                                        if (name.HasContent() && !name.Equals("unknown") && !name.Contains("Uni2Raw-"))
                                            artikel.Name = name;
                                        return;
                                    }
                                }
                                catch (Exception e)
                                {
                                    Log.Warning(e);
                                }

                                foreach (var temp in orEmpty)
                                {
                                    if (temp.ArtNr == null || artikel.ArtikelNummer == null || !temp.ArtNr.ToLower().Trim().Equals(artikel.ArtikelNummer.ToLower().Trim())) continue;
                                    Log.ReleaseVerbose("found article by ean and artnr");
                                    artikel.WawiId = temp.Id;
                                    if (checkHinweis)
                                        CheckHinweis(wawi, shop, artikel, shopSettings);
                                    var name = GetName(temp.Id, wawi, shopSettings);
                                    if (name.HasContent() && !name.Equals("unknown") && !name.Contains("Uni2Raw-"))
                                        artikel.Name = name;
                                    return;
                                }
                            }

                            Log.ReleaseVerbose("found article by ean");
                            artikel.WawiId = orEmpty[0].Id;
                            if (checkHinweis)
                                CheckHinweis(wawi, shop, artikel, shopSettings);
                            var wawiName = GetName(orEmpty[0].Id, wawi, shopSettings);
                            if (wawiName.HasContent() && !wawiName.Equals("unknown") && !wawiName.Contains("Uni2Raw-"))
                                artikel.Name = wawiName;
                            return;
                        }
                    }

                    // Reached when the EAN is empty, or when every barcode query, padded or not,
                    // returned nothing. The next search matches artikel.ArtikelNummer against the
                    // ArtNr column.
                    orEmpty = null;
                    try
                    {
                        orEmpty = wawi.Select<TArtikel>().Where(Columns.ArtNr, artikel.ArtikelNummer).Execute();
                    }
                    catch
                    {
                        // ignore
                    }

                    // A unique article-number hit sets the id and fills a missing EAN and name. It
                    // does not return and does not call CheckHinweis here, so the hint check runs
                    // only at the end and only if Hinweis has content.
                    if (orEmpty != null && orEmpty.Count == 1)
                    {
                        Log.ReleaseVerbose("found article by artnr");
                        artikel.WawiId = orEmpty[0].Id;
                        if (!TextUtils.HasContent(artikel.Ean, true))
                        {
                            ExceptionUtils.DoCatched(() => artikel.Ean = orEmpty[0].Barcode, false, Log.LogLevel.Verbose);
                        }

                        var wawiName = GetName(orEmpty[0].Id, wawi, shopSettings);
                        if (wawiName.HasContent() && !wawiName.Equals("unknown") && !wawiName.Contains("Uni2Raw-"))
                            artikel.Name = wawiName;
                    }
                    else
                    {
                        try
                        {
                            // Several article-number hits are accepted only if exactly one is
                            // shop-active. If the query failed and left orEmpty null, reading
                            // Count throws, the catch logs it, and the ShopId search follows.
                            if (orEmpty.Count > 1)
                            {
                                var active = new List<TArtikel>();
                                foreach (var temp in orEmpty)
                                {
                                    var s = TArtikelShop.IsShopActive(wawi, new WawiShop(shopSettings.ShopInsteadOfTrigger), new Artikel { WawiId = temp.Id });
                                    if (s != null && s == true)
                                        active.Add(temp);
                                }

                                if (active.Count == 1)
                                {
                                    artikel.WawiId = active[0].Id;
                                    if (checkHinweis)
                                        CheckHinweis(wawi, shop, artikel, shopSettings);
                                    var name = GetName(active[0].Id, wawi, shopSettings);
                                    if (name.HasContent() && !name.Equals("unknown") && !name.Contains("Uni2Raw-"))
                                        artikel.Name = name;
                                    return;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e);
                        }

                        orEmpty = null;
                        try
                        {
                            // The marketplace ShopId is tried as a Wawi article number. This
                            // mirrors the article-number stage, including its single-hit and
                            // single-active rules.
                            orEmpty = wawi.Select<TArtikel>().Where(Columns.ArtNr, artikel.ShopId).Execute();
                        }
                        catch
                        {
                            // ignore
                        }

                        // As with the first article-number stage, this path falls through to the
                        // final hint check instead of returning.
                        if (orEmpty != null && orEmpty.Count == 1)
                        {
                            Log.ReleaseVerbose("found article by artnr from shopId");
                            artikel.WawiId = orEmpty[0].Id;
                            if (!TextUtils.HasContent(artikel.Ean, true))
                            {
                                ExceptionUtils.DoCatched(() => artikel.Ean = orEmpty[0].Barcode, false, Log.LogLevel.Verbose);
                            }

                            var wawiName = GetName(orEmpty[0].Id, wawi, shopSettings);
                            if (wawiName.HasContent() && !wawiName.Equals("unknown") && !wawiName.Contains("Uni2Raw-"))
                                artikel.Name = wawiName;
                        }
                        else
                        {
                            try
                            {
                                // Same rule as before: several ShopId matches are accepted only if
                                // exactly one is active in the shop.
                                if (orEmpty.Count > 1)
                                {
                                    var active = new List<TArtikel>();
                                    foreach (var temp in orEmpty)
                                    {
                                        var s = TArtikelShop.IsShopActive(wawi, new WawiShop(shopSettings.ShopInsteadOfTrigger), new Artikel { WawiId = temp.Id });
                                        if (s != null && s == true)
                                            active.Add(temp);
                                    }

                                    if (active.Count == 1)
                                    {
                                        artikel.WawiId = active[0].Id;
                                        if (checkHinweis)
                                            CheckHinweis(wawi, shop, artikel, shopSettings);
                                        var name = GetName(active[0].Id, wawi, shopSettings);
                                        if (name.HasContent() && !name.Equals("unknown") && !name.Contains("Uni2Raw-"))
                                            artikel.Name = name;
                                        return;
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                Log.Warning(e);
                            }

                            // The manufacturer part number is compared with the HAN column, and
                            // only when an MPN is present.
                            if (artikel.Mpn.HasContent())
                            {
                                List<TArtikel> orEmptyHan = null;
                                try
                                {
                                    orEmptyHan = wawi.Select<TArtikel>().Where(Columns.HAN, artikel.Mpn).Execute();
                                }
                                catch
                                {
                                    // ignore
                                }

                                // A unique MPN hit returns right away, so unlike the
                                // article-number hits it gets no hint check at all.
                                if (orEmptyHan != null && orEmptyHan.Count == 1)
                                {
                                    Log.ReleaseVerbose("found article by mpn");
                                    artikel.WawiId = orEmptyHan[0].Id;
                                    if (!TextUtils.HasContent(artikel.Ean, true))
                                    {
                                        ExceptionUtils.DoCatched(() => artikel.Ean = orEmptyHan[0].Barcode, false, Log.LogLevel.Verbose);
                                    }

                                    var wawiName = GetName(orEmptyHan[0].Id, wawi, shopSettings);
                                    if (wawiName.HasContent() && !wawiName.Equals("unknown") && !wawiName.Contains("Uni2Raw-"))
                                        artikel.Name = wawiName;
                                    return;
                                }

                                try
                                {
                                    // With several MPN hits, only a single shop-active one is
                                    // accepted. If orEmptyHan stayed null after a failed query,
                                    // the Count access throws, is logged here, and the name search
                                    // follows.
                                    if (orEmptyHan.Count > 1)
                                    {
                                        var active = new List<TArtikel>();
                                        foreach (var temp in orEmptyHan)
                                        {
                                            var s = TArtikelShop.IsShopActive(wawi, new WawiShop(shopSettings.ShopInsteadOfTrigger), new Artikel { WawiId = temp.Id });
                                            if (s != null && s == true)
                                                active.Add(temp);
                                        }

                                        if (active.Count == 1)
                                        {
                                            artikel.WawiId = active[0].Id;
                                            if (checkHinweis)
                                                CheckHinweis(wawi, shop, artikel, shopSettings);
                                            var name = GetName(active[0].Id, wawi, shopSettings);
                                            if (name.HasContent() && !name.Equals("unknown") && !name.Contains("Uni2Raw-"))
                                                artikel.Name = name;
                                            return;
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    Log.Warning(e);
                                }
                            }

                            // Name search through the article descriptions. A null artikel.Name,
                            // or an exception inside GetArtikelIdsByName, reaches the outer catch
                            // and leaves WawiId unchanged. The idsByName null checks cannot fail,
                            // because ToList never returns null.
                            var idsByName = TArtikelBeschreibung.GetArtikelIdsByName(wawi, artikel.Name).ToList();
                            // A unique name match sets the id and fills an empty EAN through
                            // GetBarcodeById. The name is not refreshed from Wawi here, and the
                            // method continues to the final hint check.
                            if (idsByName != null && idsByName.Count == 1)
                            {
                                Log.ReleaseVerbose("found article by name");
                                var id = idsByName[0];
                                artikel.WawiId = id;
                                if (artikel.Ean.IsNullOrEmpty(true))
                                {
                                    var t = GetBarcodeById(wawi, id);
                                    if (t.HasContent())
                                        artikel.Ean = t;
                                }
                            }
                            else
                            {
                                if (idsByName != null && idsByName.Count > 1)
                                {
                                    var active = new List<int>();
                                    foreach (var temp in idsByName)
                                    {
                                        // Ids returned by the name search are first checked with
                                        // Exists, so the activity check only looks at ids that
                                        // have an article row.
                                        if (Exists(wawi, temp, false))
                                        {
                                            var s = TArtikelShop.IsShopActive(wawi, new WawiShop(shopSettings.ShopInsteadOfTrigger), new Artikel { WawiId = temp });
                                            if (s != null && s == true)
                                                active.Add(temp);
                                        }
                                    }

                                    if (active.Count == 1)
                                    {
                                        var id = active[0];
                                        artikel.WawiId = id;
                                        if (checkHinweis)
                                            CheckHinweis(wawi, shop, artikel, shopSettings);
                                        var name = GetName(id, wawi, shopSettings);
                                        if (name.HasContent() && name != "unknown" && !name.Contains("Uni2Raw-"))
                                            artikel.Name = name;
                                        return;
                                    }
                                }

                                // A name ending in "..." is treated as shortened, and a second
                                // search runs without the dots. The true argument to
                                // GetArtikelIdsByName changes how the search matches. For example,
                                // "Blue Shirt Lo..." is searched as "Blue Shirt Lo". Replace
                                // removes every "..." in the name, not only the trailing one.
                                if (artikel.Name.EndsWith("..."))
                                {
                                    var name = artikel.Name.Replace("...", string.Empty);
                                    idsByName = TArtikelBeschreibung.GetArtikelIdsByName(wawi, name, true).ToList();
                                    // Only a single hit is accepted here. Several or no matches
                                    // leave WawiId unchanged, and no activity tie-breaker runs for
                                    // this search.
                                    if (idsByName != null && idsByName.Count == 1)
                                    {
                                        Log.ReleaseVerbose("found article by name with ...");
                                        var id = idsByName[0];
                                        artikel.WawiId = id;
                                        if (artikel.Ean.IsNullOrEmpty(true))
                                        {
                                            var t = GetBarcodeById(wawi, id);
                                            if (t.HasContent())
                                                artikel.Ean = t;
                                        }

                                        var n = GetName(id, wawi, shopSettings);
                                        if (n.HasContent() && n != "unknown" && !n.Contains("Uni2Raw-"))
                                            artikel.Name = n;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // The article already has a Wawi id, so no lookup runs. Only the name is
                    // refreshed, and a non-empty ManualName always overrides both the marketplace
                    // name and the Wawi name.
                    Log.ReleaseVerbose("found artikel from kArtikel : {0}", artikel.WawiId);
                    var name = GetName(artikel.WawiId, wawi, shopSettings);
                    Log.ReleaseVerbose("artikelname from marketplace : {0}", artikel.Name);
                    Log.ReleaseVerbose("found artikelname from wawidb: {0}", name);
                    if (name.HasContent() && !name.Equals("unknown") && !name.Contains("Uni2Raw-"))
                        artikel.Name = name;
                    if (artikel.ManualName.HasContent())
                        artikel.Name = artikel.ManualName;

                    // Clearing the flag makes the final hint check below skip articles that were
                    // already mapped.
                    checkHinweis = false;
                }

                // Final hint check for paths that set an id without returning, such as the
                // article-number, ShopId and name matches. It also runs when nothing matched at
                // all, provided the article has a Hinweis.
                if (checkHinweis && artikel.Hinweis.HasContent())
                    CheckHinweis(wawi, shop, artikel, shopSettings);
            }
            catch (Exception e)
            {
                // Every exception from the lookups, including those thrown by GetName,
                // CheckHinweis or a null Name, ends here and is only logged as a warning.
                Log.Warning(e);
            }
        }
        #endregion
        #endregion
    }
}

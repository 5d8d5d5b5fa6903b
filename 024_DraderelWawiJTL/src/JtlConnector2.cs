/*
 * Connects one shop to the wawi database in both directions. It reads articles, variants and
 * categories from wawi table rows, and turns stored marketplace orders into wawi customers,
 * addresses, orders, positions and payments. Articles and variants to refresh come from the
 * unicorn store; each is matched to its wawi row and handed to caller callbacks. Categories are
 * built through a shared id-to-object dictionary, so each one is created once and linked to its
 * parent. Order import creates rows in a fixed order and records each new id in a dictionary,
 * which `RollUp` uses to delete them again when a step fails. Shipping data walks the chain of
 * split orders and their delivery notes.
 */
namespace Draderel.Wawi.JTL;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using Common;
using Common.Database;
using Common.Database.Sex;
using Common.Database.Unicorn;
using Common.Enums;
using Common.Exceptions;
using Common.Exchange;
using Common.Interface;
using Common.Logging;
using Common.Settings;
using Common.Utils;

using Draderel.Utils;
using Draderel.Wawi.CYLATRO.Table;

using Table;

using TArtikelkonfiggruppe = Draderel.Wawi.JTL.NewTable.TArtikelkonfiggruppe;
using TEigenschaft = Draderel.Wawi.JTL.NewTable.TEigenschaft;
using TEigenschaftwert = Draderel.Wawi.JTL.NewTable.TEigenschaftwert;


/// <summary>
/// Implements the base connector's hooks; every instance method works for the inherited `Shop`,
/// which is passed to the table helpers and the unicorn store calls.
/// </summary>
public class JtlConnector2 : JtlConnector
{
    public JtlConnector2(UShop shop) : base(shop) { }

    /// <summary>
    /// Looks the category up by its wawi category id and returns false when the lookup throws,
    /// after logging the exception.
    /// </summary>
    public static bool CategoryExists(DatabaseConnector wawi, UKategorie kategorie)
    {
        var result = false;
        try
        {
            result = NewTable.TKategorie.Exists(wawi,
                kategorie.WawiKatId);
        }
        catch (Exception ex)
        {
            Log.ReleaseVerbose(ex);
        }
        return result;
    }


    /// <summary>
    /// Tries four sources in a fixed order and returns true at the first hit: picture rows for the
    /// article and image id, the same lookup with 0 as an extra argument, picture rows linked to
    /// the article's own property values when it is a variant, and finally picture rows linked to
    /// the property values of all its variant children.
    /// </summary>
    public static bool HasImage(DatabaseConnector wawi, UShop shop, Artikel artikel, ArtikelBild artikelBild)
    {
        //Bilder für Stückliste
        if (TArtikelBild.GetCountByArtikelId(wawi, artikel.WawiId, artikelBild.WawiId) > 0)
        {
            return true;
        }

        //Bilder für Vater-Artikel
        if (TArtikelBild.GetCountByArtikelId(wawi, artikel.WawiId, 0, artikelBild.WawiId) > 0)
        {
            return true;
        }

        // Only a `VakoArtikel` has its own property values; properties with no `Wert` are skipped,
        // so they never match a picture row.
        if (artikel is VakoArtikel vako)
        {
            var vakoIds = vako.Eigenschaften
                .Where(x => x.Wert != null)
                .Select(x => x.Wert.WawiId);

            if (wawi.AggregateFunction<TEigenschaftWertPict>(0)
                .Count()
                .WhereIn(TEigenschaftWertPict.Columns.EigenschaftWert, vakoIds)
                .Where(TEigenschaftWertPict.Columns.ID, artikelBild.WawiId)
                .Execute() > 0)
            {
                return true;
            }
        }

        //Bilder für Vako-Artikel in Vater-Artikel
        var allVakoWawiIds = artikel.VakoArtikel.SelectMany(v => v.Eigenschaften
                .Where(x => x.Wert != null)
                .Select(x => x.Wert.WawiId));

        if (wawi.AggregateFunction<TEigenschaftWertPict>(0)
            .Count()
            .WhereIn(TEigenschaftWertPict.Columns.EigenschaftWert, allVakoWawiIds)
            .Where(TEigenschaftWertPict.Columns.ID, artikelBild.WawiId)
            .Execute() > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Counts only rows whose `VaterArtikel` is 0, so child and variant rows are left out. No
    /// active filter is applied here, unlike `GetAllActiveArtikel`.
    /// </summary>
    public override long GetArtikelCount(DatabaseConnector wawi)
    {
        return wawi.AggregateFunction<TArtikel2>(0)
            .Count(TArtikel2.Columns.ID)
            .Where(TArtikel2.Columns.VaterArtikel, 0)
            .Execute();
    }

    /// <summary>
    /// Converts every row of table type `D` into `I`. A row whose `Convert` throws
    /// `ArgumentException` is silently left out; any other exception ends the method.
    /// </summary>
    public override List<I> Get<D, I>(DatabaseConnector wawi)
    {
        var liste = new List<I>();
        var daten = wawi.Select<D>().Execute();
        foreach (var d in daten)
        {
            try
            {
                liste.Add(d.Convert());
            }
            catch (ArgumentException)
            {
            }
        }

        return liste;
    }

    public override List<string> GetLieferzeit(DatabaseConnector unicorn)
    {
        // Opens a separate wawi connection from the shop's access settings instead of using the
        // `unicorn` connection it is given; the `using` declaration disposes it when the method
        // returns.
        var shopSettings = ShopSettings.Load(unicorn, Shop);
        using var wawi = new DatabaseConnector(shopSettings.JtlAccess);
        // Takes the configured language id when it is above 0, else the wawi standard language,
        // else 1. For example, WawiId 0 and no standard language give id 1.
        var languageId = shopSettings.Language.WawiId > 0 ? shopSettings.Language.WawiId : TSpracheUsed.GetIdStandard(wawi) ?? 1;
        return TLieferStatus.GetNamenBySprache(wawi, languageId);
    }

    /// <summary>
    /// Streams every active top-level article to `onArtikel`. An article that fails with
    /// `NotSupportedException` or `ArgumentException` is logged and passed to `onError`, and the
    /// loop goes on; any other exception ends the loop.
    /// </summary>
    public override void GetAllActiveArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, List<Sprache> supportedLanguages, HashSet<Features> supportedFeatures, Action<Artikel> onArtikel, Action<Exception> onError, int maxPictures, Land? steuerRelevantesLand)
    {
        var artikelTable = wawi.Select<TArtikel2>()
            .Where(TArtikel2.Columns.Aktiv, 'Y')
            .Where(TArtikel2.Columns.VaterArtikel, "=", 0).Execute();

        foreach (var tArtikel in artikelTable)
        {
            try
            {
                var artikel = tArtikel.CreateArtikel(wawi, unicorn, Shop, supportedLanguages, supportedFeatures);
                // `CreateArtikel` may return null; such rows are skipped without calling either
                // callback.
                if (artikel != null)
                {
                    onArtikel(artikel);
                }
            }
            catch (NotSupportedException noSuppEx)
            {
                Log.Warning($"Artikel ({tArtikel.ArtNr}) not supported: {noSuppEx.Message}");
                onError(noSuppEx);
            }
            catch (ArgumentException argEx)
            {
                Log.Warning($"Artikel ({tArtikel.ArtNr}) not valid: {argEx.Message}");
                onError(argEx);
            }
        }
    }

    /// <summary>
    /// Get artikel data(preis, aktion, and maybe stock)
    /// </summary>
    /// <param name="wawi"></param>
    /// <param name="unicorn"></param>
    /// <param name="supportedLanguages"></param>
    /// <param name="supportedFeatures"></param>
    /// <param name="filterUnreleased">Wenn 'true' werden nur Artikel abgeholt deren Erscheinungsdatum nicht in der Zukunft liegt.</param>
    /// <param name="abKatalogWawiId"></param>
    /// <param name="onArtikel"></param>
    public override void GetArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, List<Sprache> supportedLanguages, HashSet<Features> supportedFeatures, bool filterUnreleased, ModuloSplit? split, ActionValue objectAction, Artikel customArtikel, Action<Artikel> onArtikel, Action<Artikel> onInactiveArtikel, Action<Exception> onError, int maxPictures, Land? steuerRelevantesLand)
    {
        Log.Verbose("GetArtikel()");
        List<Artikel> artikelTable;
        // Without `customArtikel`, the list comes from the unicorn store filtered by split and
        // action; with it, only that article is loaded. A null list ends the method with no
        // callbacks.
        if (customArtikel == null)
        {
            artikelTable = UArtikel.GetAll(unicorn, Shop.Id, false, split, objectAction);
        }
        else
        {
            artikelTable = UArtikel.GetSpecific(unicorn, Shop.Id, false, customArtikel);
        }

        if (artikelTable == null)
        {
            return;
        }

        foreach (var artikel in artikelTable)
        {
            // In `OutputOnly` mode no wawi row is read and the stored article goes straight to the
            // callback. `ThreadInterruptedException` is rethrown so an interrupt stops the whole
            // loop, while any other callback failure is logged and reported through `onError`.
            if (objectAction == ActionValue.OutputOnly)
            {
                try
                {
                    onArtikel(artikel);
                }
                catch (ThreadInterruptedException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                    onError(ex);
                }
                continue;
            }

            var artikelSelect = wawi.Select<TArtikel2>()
                .Where(TArtikel2.Columns.ID, artikel.WawiId);
            // Outside `Rebuild`, `Reset` and `ForceAll`, only active rows match. An inactive
            // article then yields null and goes to the inactive branch without being updated. In
            // those three modes inactive rows are still loaded so their data can be refreshed
            // first.
            if (objectAction != ActionValue.Rebuild
                && objectAction != ActionValue.Reset
                && objectAction != ActionValue.ForceAll)
            {
                artikelSelect.Where(TArtikel2.Columns.Aktiv, 'Y');
            }
            var tArtikel = artikelSelect.ExecuteFirst();
            if (tArtikel != null)
            {
                try
                {
                    // Refreshes the unicorn-side `Artikel` from the wawi row. Only this call and
                    // the inactive callback can throw into the two handlers below, because
                    // `onArtikel` has its own try.
                    tArtikel.UpdateArtikel(wawi, unicorn, Shop, supportedLanguages,
                        artikel, supportedFeatures);
                    if (objectAction == ActionValue.Rebuild
                        || objectAction == ActionValue.Reset
                        || objectAction == ActionValue.ForceAll)
                    {
                        // In the rebuild modes an inactive row is reported through
                        // `onInactiveArtikel` after its data was updated, and `onArtikel` is not
                        // called for it.
                        if (!tArtikel.Aktiv)
                        {
                            onInactiveArtikel(artikel);
                            continue;
                        }
                    }
                    try
                    {
                        onArtikel(artikel);
                    }
                    catch (ThreadInterruptedException)
                    {
                        throw;
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex);
                        onError(ex);
                    }
                }
                catch (NotSupportedException noSuppEx)
                {
                    Log.Warning($"Artikel ({tArtikel.ArtNr}) not supported: {noSuppEx.Message}");
                    // The failure is stored in the unicorn store against a new `Artikel` that
                    // carries only the wawi id, with a one-element list holding -1. `onError` is
                    // not called on this path.
                    UArtikel.Error(unicorn, Shop, new Artikel()
                    {
                        WawiId = tArtikel.Id,
                    }, ErrorValue.NotSupported, noSuppEx.Message, new List<long>()
                        {
                            -1,
                        });
                }
                catch (ArgumentException argEx)
                {
                    Log.Warning($"Artikel ({tArtikel.ArtNr}) not valid: {argEx.Message}");
                    UArtikel.Error(unicorn, Shop, new Artikel()
                    {
                        WawiId = tArtikel.Id,
                    }, ErrorValue.NoValidArticle, argEx.Message, new List<long>()
                        {
                            -1,
                        });
                }
            }
            else
            {
                // Reached when no row matched: the id is unknown in wawi or, in the normal modes,
                // the row is inactive.
                try
                {
                    onInactiveArtikel(artikel);
                }
                catch (ThreadInterruptedException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                    onError(ex);
                }
            }
        }
    }

    /// <summary>
    /// Same flow as `GetArtikel`, but each variant is matched through its parent's wawi row. The
    /// parent is refreshed first and then the variant through `UpdateChild`. Shop settings are
    /// loaded once before the loop and shared by all variants.
    /// </summary>
    public override void GetVakoArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, List<Sprache> supportedLanguages, HashSet<Features> supportedFeatures, bool filterUnreleased, ModuloSplit? split, ActionValue objectAction, Artikel customArtikel, Action<VakoArtikel> onArtikel, Action<VakoArtikel> onInactiveArtikel, Action<Exception> onError, int maxPictures, Land? steuerRelevantesLand, bool checkAddActionNeedet)
    {
        Log.Verbose("GetVakoArtikel()");
        var settings = ShopSettings.Load(unicorn, Shop);
        List<VakoArtikel> vakoTable;
        if (customArtikel == null)
        {
            vakoTable = UVariant.GetAll(unicorn, Shop, split, objectAction);
        }
        else
        {
            vakoTable = UVariant.GetSpecific(unicorn, Shop, customArtikel);
        }

        if (vakoTable == null)
        {
            return;
        }

        foreach (var vakoArtikel in vakoTable)
        {
            if (objectAction == ActionValue.OutputOnly)
            {
                try
                {
                    onArtikel(vakoArtikel);
                }
                catch (ThreadInterruptedException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                    onError(ex);
                }
                continue;
            }

            // The parent's id decides the lookup, so `vakoArtikel.Parent` must be set, and the
            // parent's active flag decides whether the variant counts as inactive.
            var artikelSelect = wawi.Select<TArtikel2>()
                .Where(TArtikel2.Columns.ID, vakoArtikel.Parent.WawiId);
            if (objectAction != ActionValue.Rebuild
                && objectAction != ActionValue.Reset
                && objectAction != ActionValue.ForceAll)
            {
                artikelSelect.Where(TArtikel2.Columns.Aktiv, 'Y');
            }
            var tArtikel = artikelSelect.ExecuteFirst();
            if (tArtikel != null)
            {
                try
                {
                    tArtikel.UpdateArtikel(wawi, unicorn, Shop, supportedLanguages,
                        vakoArtikel.Parent, supportedFeatures);
                    // A fresh empty dictionary is passed for every variant, so nothing is shared
                    // between `UpdateChild` calls.
                    tArtikel.UpdateChild(wawi, unicorn, Shop, supportedLanguages,
                        new Dictionary<long, Artikel>(),
                        vakoArtikel.Parent, vakoArtikel, supportedFeatures, settings);
                    if (objectAction == ActionValue.Rebuild
                        || objectAction == ActionValue.Reset
                        || objectAction == ActionValue.ForceAll)
                    {
                        if (!tArtikel.Aktiv)
                        {
                            onInactiveArtikel(vakoArtikel);
                            continue;
                        }
                    }
                    try
                    {
                        onArtikel(vakoArtikel);
                    }
                    catch (ThreadInterruptedException)
                    {
                        throw;
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex);
                        onError(ex);
                    }
                }
                catch (NotSupportedException noSuppEx)
                {
                    Log.Warning($"Artikel ({tArtikel.ArtNr}) not supported: {noSuppEx.Message}");
                    UArtikel.Error(unicorn, Shop, new Artikel()
                    {
                        WawiId = tArtikel.Id,
                    }, ErrorValue.NotSupported, noSuppEx.Message, new List<long>()
                        {
                            -1,
                        });
                }
                catch (ArgumentException argEx)
                {
                    Log.Warning($"Artikel ({tArtikel.ArtNr}) not valid: {argEx.Message}");
                    UArtikel.Error(unicorn, Shop, new Artikel()
                    {
                        WawiId = tArtikel.Id,
                    }, ErrorValue.NoValidArticle, argEx.Message, new List<long>()
                        {
                            -1,
                        });
                }
            }
            else
            {
                try
                {
                    onInactiveArtikel(vakoArtikel);
                }
                catch (ThreadInterruptedException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                    onError(ex);
                }
            }
        }
    }

    /// <summary>
    /// Falls back to four languages when the caller gives none, then delegates to the private
    /// `GetArtikel`. It passes no release filter, no split, and `CreateMinimumArtikel` as the
    /// factory.
    /// </summary>
    public override List<Artikel> GetMinimumArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, long abArtikelWawiId, string query, Action<Artikel> onArtikel, int maxCount, Land? steuerRelevantesLand, HashSet<Features> supportedFeatures, List<Sprache> supportedLanguages, bool calledFromGui = false)
    {
        if (supportedLanguages == null || supportedLanguages.Count == 0)
        {
            supportedLanguages = new List<Sprache>
            {
                Sprache.Deutsch,
                Sprache.Englisch,
                Sprache.Franzoesisch,
                Sprache.Spanisch
            };
        }

        return GetArtikel(wawi, unicorn, supportedLanguages,
            supportedFeatures, false, null, abArtikelWawiId, query, onArtikel, maxCount,
            TArtikel2.CreateMinimumArtikel);
    }

    /// <summary>
    /// Has two modes. The error-article marker query loads the rows of articles that have stored
    /// errors. Any other query pages through active top-level articles, optionally filtered by
    /// release date, split and search text. In both modes each row is converted by the single-row
    /// overload and failures are logged and skipped.
    /// </summary>
    private List<Artikel> GetArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, List<Sprache> supportedLanguages, HashSet<Features> supportedFeatures, bool filterUnreleased, ModuloSplit? split, long abArtikelWawiId, string query, Action<Artikel> onArtikel, int maxCount, Func<DatabaseConnector, DatabaseConnector, UShop, TArtikel2, List<Sprache>, HashSet<Features>, int, Artikel> funcCreateArtikel)
    {
        if (query == "$#_DRADEREL_PLACEHOLDER_4_ERROR_ARTICLES_#$")
        {
            // Hotfix used in Ui to load new information about error articles
            var errorArtIds = new List<long>()
                .Union(UArtikel.GetAllErrorWawiArtIds(unicorn, Shop.Id))
                .Union(UVariant.GetAllErrorWawiArtIds(unicorn, Shop.Id))
                .ToList();

            if (errorArtIds.Count == 0)
            {
                return new List<Artikel>();
            }

            List<TArtikel2> artikelTable;
            try
            {
                // In this mode `maxCount`, `abArtikelWawiId`, the split and the release filter are
                // not applied; a failed load returns an empty list.
                artikelTable = TArtikel2.GetByIds(wawi, errorArtIds);
            }
            catch (Exception e)
            {
                Log.ReleaseVerbose(e);
                artikelTable = null;
            }

            if (artikelTable == null || artikelTable.Count == 0)
            {
                return new List<Artikel>();
            }

            var errorArtikelList = new List<Artikel>();
            foreach (var artikelArticle in artikelTable)
            {
                List<Artikel> errorArtikel;
                try
                {
                    errorArtikel = GetArtikel(wawi, unicorn, artikelArticle,
                        supportedLanguages, supportedFeatures, onArtikel, funcCreateArtikel);
                }
                catch (Exception e)
                {
                    Log.ReleaseVerbose(e);
                    errorArtikel = null;
                }

                if (errorArtikel != null)
                {
                    errorArtikelList.AddRange(errorArtikel);
                }
            }
            return errorArtikelList;
        }

        // Paging rule: at most `maxCount` rows with an id above `abArtikelWawiId`. For example,
        // 500 and 100 return up to 100 active top-level rows with ids from 501 upward; the caller
        // passes the last id seen to get the next page.
        var artikelSelect = wawi.Select<TArtikel2>()
            .Select(maxCount)
            .Where(TArtikel2.Columns.ID, ">", abArtikelWawiId)
            .Where(TArtikel2.Columns.Aktiv, 'Y')
            .Where(TArtikel2.Columns.VaterArtikel, "=", 0);
        // Produces "AND (Erscheinungsdatum <= now OR Erscheinungsdatum is null)", so an article
        // without a release date counts as released.
        if (filterUnreleased == true)
        {
            artikelSelect
                .Where("AND (", TArtikel2.Columns.Erscheinungsdatum,
                    "<=", DateTime.Now, false)
                .WhereRaw("OR", TArtikel2.Columns.Erscheinungsdatum,
                    "is null)");
        }

        // Keeps rows whose id modulo `split.Modulo` equals `split.Id`. For example, Modulo 4 and
        // Id 1 select ids 1, 5, 9 and so on, so several workers can share the table.
        if (split != null)
        {
            artikelSelect.Where(TArtikel2.Columns.ID, $"% {split.Modulo} =",
                split.Id);
        }

        if (query.HasContent() && query != "$#_DRADEREL_PLACEHOLDER_4_ERROR_ARTICLES_#$")
        {
            // Single quotes are doubled for the SQL literal. For example, the query O'Neil becomes
            // LIKE '%O''Neil%', matched against the name or the article number inside one
            // bracketed OR.
            var searchString = "LIKE '%" + query.Replace("'", "''") + "%'";
            artikelSelect
                .WhereRaw("AND (", TArtikel2.Columns.Name,
                    searchString)
                .WhereRaw("OR", TArtikel2.Columns.ArtNr, $"{searchString})");
        }
        var artikelList = artikelSelect.Execute();

        var liste = new List<Artikel>();
        // Any exception from the single-row conversion, including one thrown by `onArtikel`, is
        // logged and that row is left out of the result.
        foreach (var tArtikel in artikelList)
        {
            List<Artikel> tempListe;
            try
            {
                tempListe = GetArtikel(wawi, unicorn, tArtikel, supportedLanguages,
                    supportedFeatures, onArtikel, funcCreateArtikel);
            }
            catch (Exception e)
            {
                Log.ReleaseVerbose(e);
                tempListe = null;
            }

            if (tempListe != null)
            {
                liste.AddRange(tempListe);
            }
        }

        return liste;
    }

    /// <summary>
    /// Returns a list with zero or one article. `onArtikel` runs before the article is added.
    /// `NotSupportedException` and `ArgumentException` are logged and give an empty list; other
    /// exceptions go to the caller.
    /// </summary>
    private List<Artikel> GetArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, TArtikel2 tArtikel, List<Sprache> supportedLanguages, HashSet<Features> supportedFeatures, Action<Artikel> onArtikel, Func<DatabaseConnector, DatabaseConnector, UShop, TArtikel2, List<Sprache>, HashSet<Features>, int, Artikel> createArtikel)
    {
        var returnList = new List<Artikel>();
        try
        {
            // The fixed value 99 is passed as the factory's final int argument.
            var artikel = createArtikel(wawi, unicorn, Shop, tArtikel,
                supportedLanguages, supportedFeatures, 99);
            if (artikel != null)
            {
                onArtikel(artikel);

                returnList.Add(artikel);
                Log.Info("Read artikel " + artikel.Name + " from wawi");
            }
        }
        catch (NotSupportedException noSuppEx)
        {
            Log.Warning($"Artikel ({tArtikel.ArtNr}) not supported: {noSuppEx.Message}");
        }
        catch (ArgumentException argEx)
        {
            Log.Warning($"Artikel ({tArtikel.ArtNr}) not valid: {argEx.Message}");
        }

        return returnList;
    }

    public override void LoadVakos(DatabaseConnector wawi, DatabaseConnector unicorn,
        Artikel artikel, HashSet<Features> supportedFeatures, Action<VakoArtikel> onVako,
        ShopSettings shopSettings, Land? steuerRelevantesLand,
        List<Sprache> supportedLanguages)
    {
        // Delegates to the table class with the shop's settings and languages;
        // `steuerRelevantesLand` is not forwarded.
        TArtikel2.LoadVakos(wawi, unicorn, Shop, artikel, onVako, supportedFeatures, shopSettings, supportedLanguages);
    }

    public override long GetKategorieCount(DatabaseConnector wawi)
    {
        // Counts active categories at every depth, not only top-level ones.
        return wawi.AggregateFunction<TKategorie2>(0)
            .Count(TKategorie2.Columns.ID)
            .Where(TKategorie2.Columns.Aktiv, 'Y')
            .Execute();
    }

    public override long GetChildrenCount(DatabaseConnector wawi, Kategorie parentKategorie)
    {
        // Counts only direct active children, matched on the parent's wawi id.
        return wawi.AggregateFunction<TKategorie2>(0)
            .Count(TKategorie2.Columns.ID)
            .Where(TKategorie2.Columns.Aktiv, 'Y')
            .Where(TKategorie2.Columns.OberKategorie, parentKategorie.WawiId)
            .Execute();
    }

    /// <summary>
    /// Loads the direct active children of one category without recursion, so their `OberKategorie`
    /// stays unset. Each created category is passed to `onLoadet` and appended to the result. A
    /// category that throws `ArgumentException` is skipped silently and not counted.
    /// </summary>
    public override List<Kategorie> GetChildrenKategorien(DatabaseConnector wawi, DatabaseConnector unicorn, Kategorie parentKategorie, Action<long> onProcessed, ShopSettings shopSettings, Action<Kategorie> onLoadet)
    {
        var kategorieList = new List<Kategorie>();
        Log.Info("Start loading categories from wawi db for shop {0}", Shop.Name);

        var kategorieTable = wawi.Select<TKategorie2>()
            .Where(TKategorie2.Columns.Aktiv, 'Y')
            .Where(TKategorie2.Columns.OberKategorie, parentKategorie.WawiId)
            .Execute();
        Log.Info("Got {0} categories from wawi db for shop {1}, start process categories",
            kategorieTable.Count, Shop.Name);

        // Id-to-row index of the loaded rows; `LoadOberkategorie` uses it to find parents, and a
        // parent missing from it counts as inactive.
        var tKategorien = new Dictionary<long, TKategorie2>();
        foreach (var tKategorie in kategorieTable)
        {
            tKategorien[tKategorie.Id] = tKategorie;
        }

        // Memo of already built categories, shared across all `NewKategorie` calls of this load,
        // so each id is built once.
        var kategorien = new Dictionary<long, Kategorie>();

        long processed = 0;
        foreach (var tKategorie in kategorieTable)
        {
            Log.Info("Processing Category {0} for shop {1}", tKategorie.Name, Shop.Name);
            try
            {
                NewKategorie(wawi, unicorn, tKategorie, tKategorien,
                    kategorien, kategorieList, Shop, false,
                    onLoadet);
                // The counter rises only after success. For example, with three rows where the
                // second throws, the callbacks receive 1 and then 2.
                onProcessed(++processed);
            }
            catch (ArgumentException)
            {
            }
        }

        return kategorieList;
    }

    /// <summary>
    /// Loads all active categories and links every one to its parent recursively. A parent is built
    /// and added to the list before its child. The `onLoadet` callback is a no-op here.
    /// </summary>
    public override List<Kategorie> GetKategorien(DatabaseConnector wawi, DatabaseConnector unicorn, Action<long> onProcessed, ShopSettings shopSettings)
    {
        var kategorieList = new List<Kategorie>();
        Log.Info("Start loading categories from wawi db for shop {0}", Shop.Name);

        var kategorieTable = wawi.Select<TKategorie2>()
            .Where(TKategorie2.Columns.Aktiv, 'Y')
            .Execute();
        Log.Info("Got {0} categories from wawi db for shop {1}, start process categories",
            kategorieTable.Count, Shop.Name);

        var tKategorien = new Dictionary<long, TKategorie2>();
        foreach (var tKategorie in kategorieTable)
        {
            tKategorien[tKategorie.Id] = tKategorie;
        }

        var kategorien = new Dictionary<long, Kategorie>();

        long processed = 0;
        foreach (var tKategorie in kategorieTable)
        {
            Log.Info("Processing Category {0} for shop {1}", tKategorie.Name, Shop.Name);
            try
            {
                // When a parent was already built through an earlier child, `NewKategorie` returns
                // at once, yet the row is still counted in `onProcessed`.
                NewKategorie(wawi, unicorn, tKategorie, tKategorien,
                    kategorien, kategorieList, Shop, true,
                    oberkat => {});
                onProcessed(++processed);
            }
            catch (ArgumentException)
            {
            }
        }

        return kategorieList;
    }

    public override bool Exists(DatabaseConnector wawi, Artikel artikel)
    {
        // An article exists only when its row is active; an inactive row counts as missing.
        return wawi.Select<TArtikel2>()
            .Where(TArtikel2.Columns.Aktiv, 'Y')
            .Where(TArtikel2.Columns.ID, artikel.WawiId).ExecuteFirst() != null;
    }

    public override bool Exists(DatabaseConnector wawi, Kategorie kategorie)
    {
        // Like the article check, an inactive category counts as missing.
        return wawi.Select<TKategorie2>()
            .Where(TKategorie2.Columns.Aktiv, 'Y')
            .Where(TKategorie2.Columns.ID, kategorie.WawiId).ExecuteFirst() != null;
    }

    public override bool Exists(DatabaseConnector wawi, DatabaseConnector unicorn, ArtikelAttribut attribut)
    {
        // Attributes have no active filter; any row with the id counts.
        return wawi.Select<TAttribut>()
            .Where(TAttribut.Columns.ID, attribut.WawiId)
            .ExecuteFirst() != null;
    }

    /// <summary>
    /// Builds one category once, registers it in `kategorien`, then links its parent when
    /// `recursive` is set, and only then appends it to the list and calls `onLoadet`. When the
    /// parent lookup throws, the category stays registered but is never added to the list, so later
    /// calls for the same id also skip it.
    /// </summary>
    private void NewKategorie(DatabaseConnector wawi, DatabaseConnector unicorn,
            TKategorie2 tKategorie,
            Dictionary<long, TKategorie2> tKategorien,
            Dictionary<long, Kategorie> kategorien,
            List<Kategorie> kategorieList,
            UShop shop,
            bool recursive,
            Action<Kategorie> onLoadet)
    {
        if (kategorien.ContainsKey(tKategorie.Id))
        {
            return;
        }

        var kategorie = tKategorie.CreateKategorie(wawi, unicorn, shop);
        // Uses `Sort` when positive, else the row id. For example, Sort 0 and Id 17 give position
        // 17. `Convert.ToInt32` throws `OverflowException` for ids above `int.MaxValue`.
        kategorie.KategoriePosition = tKategorie.Sort > 0 ? tKategorie.Sort : Convert.ToInt32(tKategorie.Id);
        // The category is registered before its parent is loaded, so parent links that loop back
        // end. For example, with A under B and B under A, building A builds B, which finds A
        // already registered and links to it.
        kategorien[tKategorie.Id] = kategorie;
        if (recursive)
        {
            LoadOberkategorie(wawi, unicorn, tKategorie, tKategorien,
                kategorien, kategorieList, shop, kategorie);
        }

        kategorieList.Add(kategorie);
        onLoadet(kategorie);
    }

    /// <summary>
    /// Resolves the parent of `kategorie` from the active rows, builds the parent recursively when
    /// it is not built yet, and stores the link.
    /// </summary>
    private void LoadOberkategorie(DatabaseConnector wawi, DatabaseConnector unicorn, TKategorie2 tKategorie, Dictionary<long, TKategorie2> tKategorien, Dictionary<long, Kategorie> kategorien, List<Kategorie> kategorieList, UShop shop, Kategorie kategorie)
    {
        var parentKatId = tKategorie.OberKategorie;

        // An `OberKategorie` of 0 or below marks a top-level category.
        if (parentKatId <= 0)
        {
            // No oberkategorie
            return;
        }

        // The `ArgumentException` travels up through every `NewKategorie` call on the chain, so
        // every category below an inactive parent is left out of the result.
        if (!tKategorien.ContainsKey(parentKatId))
        {
            // Oberkategorie is inactive
            throw new ArgumentException("Inactive Oberkategorie");
        }

        if (!kategorien.ContainsKey(parentKatId))
        {
            // it is parentkategorie, create in dic
            NewKategorie(wawi, unicorn, tKategorien[parentKatId],
                tKategorien, kategorien, kategorieList, shop, true,
                oberkat => {});
        }

        kategorie.OberKategorie = kategorien[parentKatId];
    }
    #region ToJtl

    /// <summary>
    /// Fills an empty salutation from the gender and, when the gender is unknown, first guesses it
    /// from the first name via `Sex.GetSex`. A null address or an existing salutation is left
    /// unchanged. Unknown stays as an empty salutation, and any other enum value throws
    /// `ArgumentOutOfRangeException`.
    /// </summary>
    private static void CheckAnrede(DatabaseConnector unicorn, Anschrift anschrift)
    {
        if (anschrift == null)
        {
            return;
        }

        if (anschrift.Anrede.HasContent())
        {
            return;
        }

        if (anschrift.Geschlecht == Geschlecht.unbekannt)
        {
            anschrift.Geschlecht = Sex.GetSex(unicorn, anschrift.Vorname);
        }

        switch (anschrift.Geschlecht)
        {
            case Geschlecht.unbekannt:
                anschrift.Anrede = string.Empty;
                break;

            case Geschlecht.männlich:
                anschrift.Anrede = "Herr";
                break;

            case Geschlecht.weiblich:
                anschrift.Anrede = "Frau";
                break;

            default:
                throw new ArgumentOutOfRangeException();
        }
    }
    #endregion ToJtl

    /// <summary>
    /// Imports one marketplace order. It resolves the wawi payment method, then decides by existing
    /// records: known in the unicorn store means only flags are synced; unknown in wawi means
    /// create; present in wawi without positions means delete and recreate; otherwise the unicorn
    /// side is repaired. Every path that returns gives true.
    /// </summary>
    public override bool AddBestellung(DatabaseConnector wawi, DatabaseConnector unicorn,
        Bestellung bestellung,
        string licence, string haendlerPlz, Land haendlerLand,
        Sprache sprache,
        Action<Bestellung> checkAddress,
        Action<Bestellung> onSucces,
        Action<List<ItemError>> onError)
    {
        var shop = UShop.GetShop(unicorn, bestellung.Shop.Id);
        var settings = ShopSettings.Load(unicorn, shop);

        string zahlungsart;
        string zahlungsartOriginal;
        // The payment name is chosen by case. With marketplace payments off, the marketplace name
        // is used. A payment equal to the marketplace keeps it. Setting 0 uses the order's
        // payment, setting 1 uses "Marketplace: Payment", and any other value uses the
        // marketplace. For example, setting 1 with marketplace X and payment Y gives "X: Y", while
        // `zahlungsartOriginal` keeps "Y".
        if (!settings.UseZahlungsartFromMarketplace)
        {
            zahlungsart = shop.Marketplace.ToString();
            zahlungsartOriginal = shop.Marketplace.ToString();
        }
        else if (bestellung.Zahlungsart.Equals(shop.Marketplace))
        {
            zahlungsart = shop.Marketplace.ToString();
            zahlungsartOriginal = shop.Marketplace.ToString();
        }
        else if (settings.Zahlungsart == 0)
        {
            zahlungsart = bestellung.Zahlungsart.ToString();
            zahlungsartOriginal = bestellung.Zahlungsart.ToString();
        }
        else if (settings.Zahlungsart == 1)
        {
            zahlungsart = $"{shop.Marketplace}: {bestellung.Zahlungsart}";
            if (shop.Marketplace.Equals(bestellung.Zahlungsart))
            {
                zahlungsart = bestellung.Zahlungsart.ToString();
            }

            zahlungsartOriginal = bestellung.Zahlungsart.ToString();
        }
        else
        {
            zahlungsart = shop.Marketplace.ToString();
            zahlungsartOriginal = shop.Marketplace.ToString();
        }

        // Three fixed marketplace names are renamed. Only a whole-string match is renamed, so a
        // combined "X: Y" name stays as it is.
        if (zahlungsart.Equals("MeinPaket"))
        {
            zahlungsart = "Allyouneed";
        }
        if (zahlungsart.Equals("Tradoria"))
        {
            zahlungsart = "Rakuten";
        }
        if (zahlungsart.Equals("Hitmeister"))
        {
            zahlungsart = "Real";
        }

        SelectAction<TZahlungsart> zahlungsartSelect;
        // Direct-debit orders need a method with the `Lastschrift` flag 1. All others match flag 0
        // or NULL inside one bracketed OR, so a name can exist twice, once per flag.
        if (bestellung.ZahlungsartIstLastschrift)
        {
            zahlungsartSelect = wawi.Select<TZahlungsart>()
                .Where(TZahlungsart.Columns.Name, zahlungsart)
                .Where(TZahlungsart.Columns.Lastschrift, "1");
        }
        else
        {
            zahlungsartSelect = wawi.Select<TZahlungsart>()
                .Where(TZahlungsart.Columns.Name, zahlungsart)
                .Where("AND (", TZahlungsart.Columns.Lastschrift, "0")
                .Where("OR", TZahlungsart.Columns.Lastschrift, "IS NULL", string.Empty, ")");
        }
        var tZahlungsart = zahlungsartSelect.ExecuteFirst();
        // A missing payment method is inserted with the chosen name and the order's direct-debit
        // flag, so the import never stops for lack of a method.
        if (tZahlungsart == null)
        {
            tZahlungsart = new TZahlungsart()
            {
                Name = zahlungsart,
                Lastschrift = Convert.ToByte(bestellung.ZahlungsartIstLastschrift)
            };
            wawi.Insert(tZahlungsart);
        }

        // Every order whose final payment name is the prepayment name sets `AusliefernVorZahlung`
        // to 1 and writes it back, also for methods that already existed.
        if (zahlungsart.Equals(nameof(Common.Interface.Zahlungsart.Vorkasse)))
        {
            tZahlungsart.AusliefernVorZahlung = 1;
            wawi.Update(tZahlungsart).Execute();
        }

        // Tries the marketplace order id first and the order number second.
        var uBestellung = UBestellung.GetByShopId(unicorn, shop, bestellung);
        if (uBestellung == null)
        {
            uBestellung = UBestellung.GetByOrderNumber(unicorn, shop, bestellung);
        }

        // An order already in the unicorn store is never recreated; only statistics, payment state
        // and payment method are synced.
        if (uBestellung != null)
        {
            Log.ReleaseVerbose("Bestellung already exists, {0}", bestellung.ShopId);
            CheckFlags(wawi, unicorn, bestellung, uBestellung, tZahlungsart, licence,
                haendlerPlz, haendlerLand, shop, settings);
            return true;
        }

        // Covers orders written to wawi whose unicorn record is missing.
        var tBestellung = TBestellung.GetByShopId(wawi, unicorn, shop, bestellung);
        if (tBestellung == null)
        {
            // Salutations are filled before the address check, so `checkAddress` sees them. Any
            // exception from the check is swallowed by `DoCatched`.
            CheckAnrede(unicorn, bestellung.Kunde);
            CheckAnrede(unicorn, bestellung.Rechnungsanschrift);
            CheckAnrede(unicorn, bestellung.Lieferanschrift);
            ExceptionUtils.DoCatched(() =>
            {
                checkAddress(bestellung);
            });
            Log.ReleaseVerbose("Bestellung is new, {0}", bestellung.ShopId);
            CreateBestellung(wawi, unicorn, bestellung, tZahlungsart,
                licence, haendlerPlz, haendlerLand, zahlungsartOriginal,
                settings, onSucces, onError);
            return true;
        }
        else
        {
            bestellung.WawiId = tBestellung.Id;
            // A wawi order with no positions is treated as a broken import, deleted and created
            // again from scratch.
            if (!TBestellpos.ExistsAnyByBestellungId(wawi, tBestellung.Id))
            {
                wawi.Delete(tBestellung).Execute();
                Log.ReleaseVerbose("Bestellung is new, {0}", bestellung.ShopId);
                CreateBestellung(wawi, unicorn, bestellung, tZahlungsart,
                    licence, haendlerPlz, haendlerLand, zahlungsartOriginal,
                    settings, onSucces, onError);
                return true;
            }

            // The wawi order has positions, so only the unicorn side is repaired: the order is
            // saved, the paid flag copied, and the total converted for statistics. No wawi rows
            // are written.
            try
            {
                Log.ReleaseVerbose("Bestellung exists, but was corrupt, {0}", bestellung.ShopId);
                UBestellung.Save(unicorn, Shop, bestellung);
                if (settings.ZahlungUebernehmen && bestellung.Bezahlt)
                {
                    UBestellung.SetPaid(unicorn, Shop, bestellung, true);
                }

                // The rate comes from the unicorn store when it was checked within the last two
                // days and is not negative, else from the wawi currency table; the wawi version
                // picks which table class is read. A rate of 0 or below divides by 1. For example,
                // total 110 at rate 1.1 becomes 100.
                if (bestellung.Waehrung != Waehrung.Unknown)
                {
                    try
                    {
                        var uKurs = UKurs.GetUKurs(unicorn, bestellung.Waehrung);
                        decimal currency;
                        if (TVersion.GetVersion(wawi, shop) < MinVersion)
                        {
                            var kurs = (uKurs != null && uKurs.LastCheck != null && uKurs.LastCheck > DateTime.Now.AddDays(-2) && uKurs.Kurs >= 0)
                                ? UKurs.GetKurs(unicorn, bestellung.Waehrung)
                                : Convert.ToDecimal(TWaehrung.GetKurs(wawi, bestellung.Waehrung));
                            currency = kurs;
                        }
                        else
                        {
                            var kurs = (uKurs != null && uKurs.LastCheck != null && uKurs.LastCheck > DateTime.Now.AddDays(-2) && uKurs.Kurs >= 0)
                                ? UKurs.GetKurs(unicorn, bestellung.Waehrung)
                                : Convert.ToDecimal(NewTable.TWaehrung.GetKurs(wawi, bestellung.Waehrung));
                            currency = kurs;
                        }
                        bestellung.Gesamtkosten /= currency > 0 ? currency : 1;
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e.Message);
                    }
                }

                try
                {
                    foreach (var artikel in bestellung.Artikel)
                    {
                        // The first mapping failure stops the loop, so later articles keep their
                        // unmapped data.
                        TArtikel2.LoadMapping(wawi, artikel);
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }

                // The statistic flag is stored only when sending reports success, so a failed send
                // is tried again on a later call through `CheckFlags`.
                if (Statistic.Send(bestellung, licence, haendlerLand, haendlerPlz, unicorn,
                    shop))
                {
                    UBestellung.SetStatistic(unicorn, Shop, bestellung, true);
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        return true;
    }

    /// <summary>
    /// Syncs an already imported order. Statistics are sent once, as a cancellation or as a sale.
    /// Then a payment that is new on the marketplace side is booked in wawi, or otherwise the wawi
    /// payment method is aligned with `tZahlungsart`.
    /// </summary>
    private void CheckFlags(
        DatabaseConnector wawi,
        DatabaseConnector unicorn,
        Bestellung bestellung,
        UBestellung uBestellung,
        TZahlungsart tZahlungsart,
        string licence, string haendlerPlz, Land haendlerLand,
        UShop uShop,
        ShopSettings settings)
    {
        if (uBestellung.Statistic == false)
        {
            if (uBestellung.Canceled)
            {
                if (Statistic.SendCancelled(bestellung, licence))
                {
                    UBestellung.SetStatistic(unicorn, Shop, bestellung, true);
                }
            }
            else
            {
                if (bestellung.Waehrung != Waehrung.Unknown)
                {
                    try
                    {
                        // Same rate choice and division as in `AddBestellung`; `Gesamtkosten` is
                        // changed in place, so the payment booked below uses the converted amount.
                        var uKurs = UKurs.GetUKurs(unicorn, bestellung.Waehrung);
                        decimal currency = 1;
                        if (TVersion.GetVersion(wawi, uShop) < MinVersion)
                        {
                            var kurs = (uKurs != null &&
                                        uKurs.LastCheck != null &&
                                        uKurs.LastCheck > DateTime.Now.AddDays(-2) &&
                                        uKurs.Kurs >= 0)
                                ? UKurs.GetKurs(unicorn, bestellung.Waehrung)
                                : Convert.ToDecimal(
                                    TWaehrung.GetKurs(wawi, bestellung.Waehrung));
                            currency = kurs;
                        }
                        else
                        {
                            var kurs = (uKurs != null &&
                                        uKurs.LastCheck != null &&
                                        uKurs.LastCheck > DateTime.Now.AddDays(-2) &&
                                        uKurs.Kurs >= 0)
                                ? UKurs.GetKurs(unicorn, bestellung.Waehrung)
                                : Convert.ToDecimal(
                                    NewTable.TWaehrung.GetKurs(wawi, bestellung.Waehrung));
                            currency = kurs;
                        }

                        bestellung.Gesamtkosten /= currency > 0 ? currency : 1;
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e.Message);
                    }
                }

                try
                {
                    foreach (var artikel in bestellung.Artikel)
                    {
                        TArtikel2.LoadMapping(wawi, artikel);
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }

                if (Statistic.Send(bestellung, licence, haendlerLand, haendlerPlz, unicorn,
                    uShop))
                {
                    UBestellung.SetStatistic(unicorn, Shop, bestellung, true);
                }
            }
        }

        var uPaid = uBestellung.Paid;
        // The order counts as paid when any of three sources says so: the status, `Bezahlt` or
        // `Paid`.
        var bPaid = bestellung.BestellStatus == Status.Bezahlt || bestellung.Bezahlt ||
                    bestellung.Paid;
        if (!uPaid && bPaid)
        {
            // The unicorn paid flag is set before the wawi order is read and whether or not
            // payments are taken over, so this branch runs once per order.
            UBestellung.SetPaid(unicorn, Shop, bestellung, true);
            var tBestellung = TBestellung.GetById(wawi, uBestellung.WawiOrderId);
            if (settings.ZahlungUebernehmen && tBestellung != null)
            {
                // A null status becomes empty so the `Replace` below cannot fail.
                if (tBestellung.Status == null)
                {
                    tBestellung.Status = string.Empty;
                }

                var tStatus = tBestellung.Status;
                // Only released or failed orders lose the not-released marker and, unless
                // payment-method changes are switched off, get the current payment method.
                if (bestellung.BestellStatus == Status.Freigegeben
                    || bestellung.BestellStatus == Status.Fehler)
                {
                    tBestellung.Status = tStatus.Replace(NichtFreigegeben, string.Empty);
                    if (!settings.ZahlungsartNichtAendern)
                    {
                        tBestellung.ZahlungsArt = (int) tZahlungsart.Id;
                    }
                }
                tBestellung.Bezahlt = DateTime.Now;
                var zahlung = new TZahlung()
                {
                    Datum = DateTime.Now,
                    Betrag = bestellung.Gesamtkosten,
                    Bestellung = (int) tBestellung.Id,
                    Anzahlung = 0,
                    Hinweis = null,
                    KeinExport = 0,
                    SKRManuell = null,
                    Name = tZahlungsart.Name,
                    Zahlungsart = (int) tZahlungsart.Id,
                    Benutzer = (int) TBenutzer.GetOrCreateUnicornBenutzer(wawi, Shop).Id
                };

                // The payment name is trimmed, stripped of spaces and hyphens and compared
                // case-insensitively against one fixed name. For that method, a payment already
                // booked by the same user with the same name, amount and method ends the sync
                // early, and the changes to the order row above are not written.
                if (bestellung.Zahlungsart.ToString().Trim().Replace(" ", string.Empty).Replace("-", string.Empty).Equals("paypal", StringComparison.OrdinalIgnoreCase)
                    && wawi.Select<TZahlung>()
                        .Where(TZahlung.Columns.Bestellung, zahlung.Bestellung)
                        .Where(TZahlung.Columns.Name, zahlung.Name)
                        .Where(TZahlung.Columns.Benutzer, zahlung.Benutzer)
                        .Where(TZahlung.Columns.Betrag, zahlung.Betrag)
                        .Where(TZahlung.Columns.Zahlungsart, zahlung.Zahlungsart)
                        .ExecuteFirst()
                        != null)
                {
                    ExceptionUtils.DoCatched(() =>
                    {
                        UBestellung.SetPaid(unicorn, Shop, bestellung, true);
                    });
                    return;
                }

                // A payment is inserted only when none exists for the same order, amount and
                // method, so repeated syncs add no duplicates. The order row is written either
                // way.
                if (wawi.Select<TZahlung>()
                        .Where(TZahlung.Columns.Bestellung, zahlung.Bestellung)
                        .Where(TZahlung.Columns.Betrag, zahlung.Betrag)
                        .Where(TZahlung.Columns.Zahlungsart, zahlung.Zahlungsart)
                        .ExecuteFirst()
                        == null)
                {
                    wawi.Insert(zahlung);
                    TLog.OrderSetPaid(wawi, Shop, bestellung,
                        $"{tZahlungsart.Name.WithFallback(string.Empty)}[2]");
                }
                wawi.Update(tBestellung).Execute();
                try
                {
                    // The summary row's value and paid amount are both set to the order total,
                    // which may already be currency-converted in this call; failures are only
                    // logged.
                    var tempBestEck = TBestellungEckDaten.GetById(wawi, tBestellung.Id);
                    if (tempBestEck != null)
                    {
                        Log.Info("Update Bestellung Eckdaten");
                        tempBestEck.Wert = (float) bestellung.Gesamtkosten;
                        tempBestEck.Zahlung = (float) bestellung.Gesamtkosten;
                        TBestellungEckDaten.Update(wawi, tempBestEck);
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }
            }
        }
        else if (!settings.ZahlungsartNichtAendern)
        {
            try
            {
                var tBestellung = TBestellung.GetById(wawi, uBestellung.WawiOrderId);
                if (tBestellung != null && tBestellung.ZahlungsArt != tZahlungsart.Id)
                {
                    var newTZahlungsart = wawi.Select<TZahlungsart>()
                                                 .Where(TZahlungsart.Columns.ID,
                                                     tZahlungsart.Id).ExecuteFirst()
                                             ?? wawi.Select<TZahlungsart>()
                                                 .Where(TZahlungsart.Columns.Name,
                                                     tZahlungsart.Name).ExecuteFirst();
                    if (newTZahlungsart != null)
                    {
                        if (!newTZahlungsart.Name.Equals(nameof(Common.Interface.Zahlungsart.Keine)))
                        {
                            tBestellung.ZahlungsArt = (int) newTZahlungsart.Id;
                            wawi.Update(tBestellung).Execute();
                            TLog.OrderChanged(wawi, Shop, bestellung,
                                $"Zahlungsart gesetzt: {newTZahlungsart.Name}({newTZahlungsart.Id})");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }
    }

    /// <summary>
    /// Draws the next customer number from the running-number row named "Kunde", first for the
    /// user's company and then for company 0. The result is `Prefix + Nummer + Suffix` and the
    /// counter is raised by one. For example, prefix "K", Nummer 1005 and no suffix give "K1005",
    /// and 1006 is stored.
    /// </summary>
    private static string GetKundenummer(DatabaseConnector wawi, TBenutzer tBenutzer)
    {
        var tLaufendeNummern = wawi.Select<TLaufendeNummern>()
                                       .Where(TLaufendeNummern.Columns.Firma, tBenutzer.Firma)
                                       .Where(TLaufendeNummern.Columns.Name, "Kunde").ExecuteFirst()
                               ?? wawi.Select<TLaufendeNummern>()
                                   .Where(TLaufendeNummern.Columns.Firma, 0)
                                   .Where(TLaufendeNummern.Columns.Name, "Kunde").ExecuteFirst();
        string kundenNr;
        if (tLaufendeNummern != null)
        {
            kundenNr = tLaufendeNummern.Prefix + tLaufendeNummern.Nummer +
                       tLaufendeNummern.Suffix;
            tLaufendeNummern.Nummer = tLaufendeNummern.Nummer + 1;
            wawi.Update(tLaufendeNummern).Execute();
        }
        else
        {
            // Without a running-number row a new one is created for the user's company; this first
            // call returns number 1 and stores 2.
            tLaufendeNummern = new TLaufendeNummern()
            {
                Name = "Kunde",
                Nummer = 1,
                Firma = tBenutzer.Firma,
                Table = "tkunde",
                Column = "cKundenNr"
            };
            kundenNr = tLaufendeNummern.Prefix + tLaufendeNummern.Nummer +
                       tLaufendeNummern.Suffix;
            tLaufendeNummern.Nummer = tLaufendeNummern.Nummer + 1;
            wawi.Insert(tLaufendeNummern);
        }

        return kundenNr;
    }

    /// <summary>
    /// Deletes the rows created by a failed import. Rows that depend on the order go first, then
    /// the order, then addresses, bank data, customer attributes and the customer itself. Each
    /// delete is wrapped so one failure does not stop the rest, and only keys present in the
    /// dictionary are touched.
    /// </summary>
    private static void RollUp(DatabaseConnector wawi, Dictionary<string, long> rollupDic)
    {
        if (rollupDic == null || rollupDic.Count == 0)
        {
            return;
        }

        Log.Info("Start rollup process");

        if (rollupDic.TryGetValue("TBestellungEckDaten", out var id))
        {
            ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TBestellungEckDaten>(wawi, id));
        }

        if (rollupDic.TryGetValue("TInetzahlungsinfo", out id))
        {
            ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<NewTable.TInetzahlungsinfo>(wawi, id));
        }

        if (rollupDic.TryGetValue("TZahlung", out id))
        {
            ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<NewTable.TZahlung>(wawi, id));
        }

        if (rollupDic.TryGetValue("TBestellposVersand", out id))
        {
            ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TBestellpos>(wawi, id));
        }

        if (rollupDic.TryGetValue("TBestellposCoupon", out id))
        {
            ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TBestellpos>(wawi, id));
        }

        if (rollupDic.TryGetValue("TBestellungAttribute", out id))
        {
            ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TBestellungAttribute>(wawi, id));
        }

        if (rollupDic.TryGetValue("TBestellungAttributeOriginalReMail", out id))
        {
            ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TBestellungAttribute>(wawi, id));
        }

        if (rollupDic.TryGetValue("TBestellungAttributeOriginalLiMail", out id))
        {
            ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TBestellungAttribute>(wawi, id));
        }

        if (rollupDic.TryGetValue("TBestellungAttributeOriginalAdresse", out id))
        {
            ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TBestellungAttribute>(wawi, id));
        }

        if (rollupDic.TryGetValue("TBestellungAttributAddressChanges", out id))
        {
            ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TBestellungAttribute>(wawi, id));
        }

        if (rollupDic.TryGetValue("TBestellung", out id))
        {
            ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TBestellung>(wawi, id));
        }

        if (rollupDic.TryGetValue("TLieferadresse", out id))
        {
            ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<NewTable.TLieferadresse>(wawi, id));
        }

        if (rollupDic.TryGetValue("TAdresse", out id))
        {
            ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<NewTable.TAdresse>(wawi, id));
        }

        if (rollupDic.TryGetValue("TRechnungsadresse", out id))
        {
            ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<NewTable.TRechnungsadresse>(wawi, id));
        }

        if (rollupDic.TryGetValue("TKontodaten", out id))
        {
            ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<NewTable.TKontodaten>(wawi, id));
        }

        if (rollupDic.TryGetValue("TKundenAttributMarktplatz", out id))
        {
            ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TKundenAttribut>(wawi, id));
        }

        if (rollupDic.TryGetValue("TKundenAttribut", out id))
        {
            ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TKundenAttribut>(wawi, id));
        }

        // The customer key is recorded only when the customer was newly inserted, so a reused
        // customer is never deleted.
        if (rollupDic.TryGetValue("TKunde", out id))
        {
            ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<NewTable.TKunde>(wawi, id));
        }

        Log.Info("Finished rollup process");
    }

    /// <summary>
    /// Writes a new order into wawi step by step. Each inserted row's id goes into `rollupDic`, and
    /// any failed insert calls `RollUp`, reports an `ItemError` and returns. After all rows exist,
    /// the unicorn record is saved, the total converted, statistics sent, and `onSucces` called.
    /// </summary>
    private void CreateBestellung(
        DatabaseConnector wawi,
        DatabaseConnector unicorn,
        Bestellung bestellung,
        TZahlungsart tZahlungsart,
        string licence, string haendlerPlz, Land haendlerLand,
        string zahlungsartOriginal,
        ShopSettings settings,
        Action<Bestellung> onSucces,
            Action<List<ItemError>> onError)
    {
        var rollupDic = new Dictionary<string, long>();
        {
            Log.ReleaseVerbose("Create Bestellung {0}({1})", bestellung.ShopId,
                bestellung.Shop.Marketplace);
            // Despite its name, this is true when payments are taken over and the order is paid.
            // It decides the paid date, the payment row and the paid amount in the summary row.
            var nichtBezahlt = settings.ZahlungUebernehmen &&
                               (bestellung.BestellStatus == Status.Bezahlt ||
                                bestellung.Bezahlt || bestellung.Paid);
            // These settings are loaded again for the current shop; they drive order numbers,
            // customers and colours, while `settings` drives payment handling.
            var shopSettings = ShopSettings.Load(unicorn, Shop);
            var useMarketplaceOrderId = shopSettings.UseMarketplaceOrderId;
            var onlyMarketplaceOrderId = shopSettings.UseMarketplaceOrderIdStrategy ==
                                         ShopSettings
                                             .UseMarketplaceOrderIdStrategyEnum.Onlyorderid;

            var tBenutzer = TBenutzer.GetOrCreateUnicornBenutzer(wawi, Shop);

            //Attribut für Marktplatz
            TBestellungAttributeKey.CreateBestellattributKey(wawi, MarktplatzAttribut);

            //Attribut für geänderte Lieferadresse
            TBestellungAttributeKey.CreateBestellattributKey(wawi,
                LieferadresseOriginalAttribut);
            TBestellungAttributeKey.CreateBestellattributKey(wawi,
                LieferadresseChangesAttribut);

            //Attribut für geänderte Mail Adressen
            TBestellungAttributeKey.CreateBestellattributKey(wawi, MailReOriginalAttribut);
            TBestellungAttributeKey.CreateBestellattributKey(wawi, MailLiOriginalAttribut);

            var marktplatz = bestellung.Shop.Marketplace.ToString();
            if (marktplatz.Equals("MeinPaket"))
            {
                marktplatz = "Allyouneed";
            }
            if (marktplatz.Equals("Tradoria"))
            {
                marktplatz = "Rakuten";
            }
            if (marktplatz.Equals("Hitmeister"))
            {
                marktplatz = "Real";
            }

            // The company id comes from the shop's access settings; it selects the order running
            // number and is stored on the order.
            var firma = (int) shopSettings.JtlAccess.Company;

            //Kunde
            var kunde = bestellung.Kunde;
            var kundeAdresse = kunde.Adresse;
            // Customers are matched by e-mail alone; an existing customer is reused as it is, with
            // no field updated.
            var tKunde =
                TKunde.GetByEmail(wawi, kunde.Email);
            if (tKunde == null)
            {
                Log.ReleaseVerbose("Create Kunde: {0}",
                    (kunde.Firma ?? kunde.Nachname) ?? "anonym");
                var kundengruppe = TKundenGruppe.Get(wawi, shopSettings.NeukundenKundengruppe);
                // The language is taken from the lowercase ISO3 country code, then the wawi
                // standard, then 1.
                var spracheId = (int) (TSpracheUsed.GetIdByIso(wawi, kundeAdresse.Land.Iso3.ToLower()) ??
                              TSpracheUsed.GetIdStandard(wawi) ?? 1);
                // The marketplace customer number is used only when present and enabled; otherwise
                // a running number is drawn. Either is cut to 30 characters.
                var kundenNr = kunde.Kundennummer != null && shopSettings.UseMarketplaceCustomerId
                    ? kunde.Kundennummer
                    : GetKundenummer(wawi, tBenutzer);
                kundenNr = TextUtils.Cut(kundenNr, 30, Points.None);
                var debitorennr = 0;
                // With method 0 the next free debitor number is used, raised from 0 to 1 and
                // capped at 999999999. Otherwise a collective account is chosen: 0 uses a fixed
                // account, 1 uses one per raw payment name, and 2 derives it from the customer.
                // Any other method value throws `IndexOutOfRangeException`, which leaves
                // `CreateBestellung` before any row is written.
                if (shopSettings.DebitorActive)
                {
                    if (shopSettings.DebitorMethod == 0)
                    {
                        var id = NewTable.TKunde.GetNextFreeDebitorennr(wawi);
                        if (id == 0)
                        {
                            id = 1;
                        }

                        if (id > 999999999)
                        {
                            id = 999999999;
                        }

                        debitorennr = Convert.ToInt32(id);
                    }
                    else
                    {
                        switch (shopSettings.DebitorSammelkontenMethod)
                        {
                            case 0:
                                if (shopSettings.DebitorFestesSammelkonto.HasContent())
                                {
                                    debitorennr = shopSettings.DebitorFestesSammelkonto.CatchParseErrors(int.Parse);
                                }
                                break;

                            case 1:
                                if (zahlungsartOriginal.HasContent() &&
                                    shopSettings.DebitorSammelkontenZahlungsarten.TryGetValue(zahlungsartOriginal, out var val))
                                {
                                    debitorennr = val.CatchParseErrors(int.Parse);
                                }
                                break;

                            case 2:
                                if (kunde.Nachname.HasContent())
                                {
                                    debitorennr = kunde.GetDebitorenNummer(shopSettings);
                                }
                                break;

                            default:
                                throw new IndexOutOfRangeException("shopSettings.DebitorSammelkontenMethod");
                        }
                    }
                }
                // `Drittland` is 0 for an EU country and 1 otherwise; an unknown birthday falls
                // back to "00.00.0000".
                tKunde = new TKunde()
                {
                    KundenNr = kundenNr,
                    InetKunde = 0,
                    KundenKategorie = 0,
                    Firma = kunde.Firma,
                    Zusatz = kunde.FirmenZusatz,
                    Titel = kunde.Titel,
                    USTID = bestellung.Kunde.UStId,
                    Anrede = kunde.Anrede.WithFallbackStringEmpty(),
                    Vorname = kunde.Vorname,
                    Name = kunde.Nachname,
                    ZHaenden = kunde.Zhd,
                    Tel = kunde.Telefon,
                    Mobil = kunde.Mobil,
                    Fax = kunde.Fax,
                    EMail = kunde.Email,
                    Strasse = kundeAdresse.StrHr,
                    PLZ = kundeAdresse.PLZ,
                    Ort = kundeAdresse.Ort,
                    Bundesland = kundeAdresse.Bundesland,
                    Land = kundeAdresse.Land.Deutsch,
                    ISO = kundeAdresse.Land.Iso2,
                    AdressZusatz = kundeAdresse.Anmerkung,
                    Sperre = "N",
                    Geburtstag = kunde.Geburtstag.WithFallback("00.00.0000"),
                    Buyer = 0,
                    Kreditlimit = 0,
                    Debitorennr = debitorennr,
                    Zahlungsart = 0,
                    Newsletter = "N",
                    Rabatt = 0,
                    Erstellt = DateTime.Now,
                    Zahlungsziel = 0,
                    KundenGruppe = kundengruppe != null ? (int) kundengruppe.Id : 0,
                    Drittland = kundeAdresse.Land.Eu ? (byte) 0 : (byte) 1,
                    Sprache = spracheId,
                    Aktiv = "Y",
                    Herkunft = marktplatz
                };
                try
                {
                    wawi.Insert(tKunde);
                    ExceptionUtils.DoCatched(() =>
                    {
                        // Recording the id goes through `DoCatched`, so a failure here cannot turn
                        // a completed insert into a rollback.
                        rollupDic.Add("TKunde", tKunde.Id);
                    });
                }
                catch (Exception e)
                {
                    Log.Warning("Error occured on 1, rollup order, try again on next order sync");
                    Log.Warning(e);
                    RollUp(wawi, rollupDic);
                    onError(new ItemError("Error occured on TKunde", true).ToList());
                    return;
                }
                TLog.CustomerAdded(wawi, Shop, new Kunde()
                {
                    Kundennummer = tKunde.KundenNr,
                });
            }
            else
            {
                Log.ReleaseVerbose("Kunde {0} already exists in wawi",
                    kunde.Firma.WithFallback(kunde.Nachname));
            }

            //KdNr Attribut
            try
            {
                // Adds an attribute named "KdNr" plus the marketplace, holding the marketplace
                // customer number, unless that exact name and value pair exists. Failures other
                // than the insert itself are logged and the import goes on.
                if (kunde.Kundennummer != null)
                {
                    var name = $"KdNr {marktplatz}";
                    var tkundenAttributKdNr = wawi.Select<TKundenAttribut>()
                        .Where(TKundenAttribut.Columns.Kunde, tKunde.Id)
                        .Where(TKundenAttribut.Columns.Name, name)
                        .Where(TKundenAttribut.Columns.Value, kunde.Kundennummer).ExecuteFirst();
                    if (tkundenAttributKdNr == null)
                    {
                        tkundenAttributKdNr = new TKundenAttribut()
                        {
                            Kunde = tKunde.Id,
                            Name = name,
                            Value = kunde.Kundennummer
                        };
                        try
                        {
                            wawi.Insert(tkundenAttributKdNr);
                            ExceptionUtils.DoCatched(() =>
                            {
                                rollupDic.Add("TKundenAttribut", tkundenAttributKdNr.Id);
                            });
                        }
                        catch (Exception e)
                        {
                            Log.Warning("Error occured on 2, rollup order, try again on next order sync");
                            Log.Warning(e);
                            RollUp(wawi, rollupDic);
                            onError(new ItemError("Error occured on TKundenAttribut", true).ToList());
                            return;
                        }

                        TLog.CustomerChanged(wawi, Shop,
                            new Kunde()
                            {
                                Kundennummer = tKunde.KundenNr,
                            },
                            $"Attribut KdNr {marktplatz}: {kunde.Kundennummer} hinzugefügt");
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning("Error occured on 3");
                Log.Warning(e);
            }

            //Marktplatz-Attribut
            try
            {
                // The marketplace attribute holds a comma-separated list. For example, "A"
                // followed by an order from B becomes "A, B". `Contains` is a substring test, so a
                // name already inside the text is not added again.
                var tKundenAttributMarktplatz = wawi.Select<TKundenAttribut>()
                    .Where(TKundenAttribut.Columns.Kunde, tKunde.Id)
                    .Where(TKundenAttribut.Columns.Name, MarktplatzAttribut).ExecuteFirst();
                if (tKundenAttributMarktplatz != null)
                {
                    if (tKundenAttributMarktplatz.Value.IsNullOrEmpty() ||
                        !tKundenAttributMarktplatz.Value.Contains(marktplatz))
                    {
                        if (tKundenAttributMarktplatz.Value.IsNullOrEmpty())
                        {
                            tKundenAttributMarktplatz.Value = marktplatz;
                        }
                        else
                        {
                            tKundenAttributMarktplatz.Value += $", {marktplatz}";
                        }
                        wawi.Update(tKundenAttributMarktplatz).Execute();
                        TLog.CustomerChanged(wawi, Shop,
                            new Kunde()
                            {
                                Kundennummer = tKunde.KundenNr,
                            },
                            $"Attribut Marktplatz {marktplatz} geupdatet");
                    }
                }
                else
                {
                    tKundenAttributMarktplatz = new TKundenAttribut()
                    {
                        Kunde = tKunde.Id,
                        Name = MarktplatzAttribut,
                        Value = marktplatz
                    };
                    try
                    {
                        wawi.Insert(tKundenAttributMarktplatz);
                        ExceptionUtils.DoCatched(() =>
                        {
                            rollupDic.Add("TKundenAttributMarktplatz",
                                tKundenAttributMarktplatz.Id);
                        });
                    }
                    catch (Exception e)
                    {
                        Log.Warning("Error occured on 4, rollup order, try again on next order sync");
                        Log.Warning(e);
                        RollUp(wawi, rollupDic);
                        onError(new ItemError("Error occured on TKundenAttributMarktplatz", true).ToList());
                        return;
                    }
                    TLog.CustomerChanged(wawi, Shop,
                        new Kunde()
                        {
                            Kundennummer = tKunde.KundenNr,
                        },
                        $"Attribut Marktplatz {marktplatz} hinzugefügt");
                }
            }
            catch (Exception e)
            {
                Log.Warning("Error occured on 5");
                Log.Warning(e);
            }

            //Kontodaten
            var zahlungDaten = bestellung.ZahlungDaten;
            // Bank or card data is kept only for direct-debit or card payments. It is masked
            // first: a card number of 8 or more characters keeps its last 5, so 16 characters
            // become 11 asterisks plus 5 digits. Shorter numbers become "****" and any CVV becomes
            // "***".
            if (zahlungDaten != null)
            {
                if (bestellung.ZahlungsartIstLastschrift ||
                    bestellung.ZahlungsartIstKreditkarte)
                {
                    Log.ReleaseVerbose(
                        "Paymentoption is lastschrift or kreditkarte, hide data because of pci dss");
                    try
                    {
                        if (zahlungDaten.Kartennummer.HasContent())
                        {
                            var l = zahlungDaten.Kartennummer.Length;
                            if (l >= 8)
                            {
                                zahlungDaten.Kartennummer = new string('*', l - 5) + zahlungDaten.Kartennummer.Substring(l - 5);
                            }
                            else
                            {
                                zahlungDaten.Kartennummer = "****";
                            }
                        }

                        if (zahlungDaten.CVV.HasContent())
                        {
                            zahlungDaten.CVV = "***";
                        }
                    }
                    catch (Exception e)
                    {
                        // When masking throws, both fields are replaced by fixed masks, so
                        // unmasked values never reach the rows below.
                        zahlungDaten.Kartennummer = "****";
                        zahlungDaten.CVV = "***";
                        Log.Wtf("Error occured on 5.5");
                        Log.Warning(e);
                    }
                    Log.ReleaseVerbose(
                    "Paymentoption is lastschrift or kreditkarte");
                    // Every field, including the masked number, must match, so the same customer
                    // and data add no second row.
                    var tkontodaten = wawi.Select<TKontodaten>()
                                          .Where(TKontodaten.Columns.Kunde, tKunde.Id)
                                          .Where(TKontodaten.Columns.BankName, zahlungDaten.Bank)
                                          .Where(TKontodaten.Columns.BLZ, zahlungDaten.Blz)
                                          .Where(TKontodaten.Columns.KontoNr,
                                              zahlungDaten.KontoNummer)
                                          .Where(TKontodaten.Columns.Inhaber, zahlungDaten.Inhaber)
                                          .Where(TKontodaten.Columns.KartenNr,
                                              zahlungDaten.Kartennummer)
                                          .Where(TKontodaten.Columns.Gueltigkeit,
                                              zahlungDaten.Gueltigkeit)
                                          .Where(TKontodaten.Columns.CVV, zahlungDaten.CVV)
                                          .Where(TKontodaten.Columns.KartenTyp,
                                              zahlungDaten.KartenTyp)
                                          .Where(TKontodaten.Columns.IBAN, zahlungDaten.IBAN)
                                          .Where(TKontodaten.Columns.BIC, zahlungDaten.BIC)
                                          .ExecuteFirst();
                    if (tkontodaten == null)
                    {
                        tkontodaten = new TKontodaten()
                        {
                            Kunde = tKunde.Id,
                            BankName = zahlungDaten.Bank,
                            BLZ = zahlungDaten.Blz,
                            KontoNr = zahlungDaten.KontoNummer,
                            Inhaber = zahlungDaten.Inhaber,
                            KartenNr = zahlungDaten.Kartennummer,
                            Gueltigkeit = zahlungDaten.Gueltigkeit,
                            CVV = zahlungDaten.CVV,
                            KartenTyp = zahlungDaten.KartenTyp,
                            IBAN = zahlungDaten.IBAN,
                            BIC = zahlungDaten.BIC
                        };
                        try
                        {
                            wawi.Insert(tkontodaten);
                            ExceptionUtils.DoCatched(() =>
                            {
                                rollupDic.Add("TKontodaten", tkontodaten.Id);
                            });
                        }
                        catch (Exception e)
                        {
                            Log.Warning("Error occured on 5.9, rollup order, try again on next order sync");
                            Log.Warning(e);
                            RollUp(wawi, rollupDic);
                            onError(new ItemError("Error occured on TKontodaten", true).ToList());
                            return;
                        }
                    }
                }
            }

            //Rechnungsadresse
            var tRechnungsadresse = new TRechnungsadresse()
            {
                Kunde = tKunde.Id,
                KundenNr = tKunde.KundenNr,
                Firma = kunde.Firma,
                Zusatz = kunde.FirmenZusatz,
                Titel = kunde.Titel,
                Anrede = kunde.Anrede.WithFallbackStringEmpty(),
                Vorname = kunde.Vorname,
                Name = kunde.Nachname,
                ZHaenden = kunde.Zhd,
                Tel = kunde.Telefon,
                Mobil = kunde.Mobil,
                Fax = kunde.Fax,
                Mail = kunde.Email,
                Strasse = kundeAdresse.StrHr,
                PLZ = kundeAdresse.PLZ,
                Bundesland = kundeAdresse.Bundesland,
                Ort = kundeAdresse.Ort,
                Land = kundeAdresse.Land.Deutsch,
                ISO = kundeAdresse.Land.Iso2,
                AdressZusatz = kundeAdresse.Anmerkung
            };
            try
            {
                wawi.Insert(tRechnungsadresse);
                ExceptionUtils.DoCatched(() =>
                {
                    rollupDic.Add("TRechnungsadresse", tRechnungsadresse.Id);
                });
            }
            catch (Exception e)
            {
                Log.Warning("Error occured on 7, rollup order, try again on next order sync");
                Log.Warning(e);
                RollUp(wawi, rollupDic);
                onError(new ItemError("Error occured on TRechnungsadresse", true).ToList());
                return;
            }
            Log.Info($"Created Rechnungsadresse ({kunde})");

            //Lieferadresse für Kundedetails
            var lieferanschrift = bestellung.Lieferanschrift;
            TAdresse tAdresse;
            TLieferadresse tLieferadresse;
            // With a shipping address, a customer-level address is reused when every field
            // matches, treating null as empty, and inserted otherwise. The order's own shipping
            // address row is always new. A missing shipping country falls back to the customer's
            // country.
            if (lieferanschrift != null)
            {
                //Lieferadresse
                var lieferanschriftAdresse = lieferanschrift.Adresse;
                tAdresse = wawi.Select<TAdresse>().Where(TAdresse.Columns.Kunde, tKunde.Id)
                               .Where(TAdresse.Columns.Firma, lieferanschrift.Firma ?? string.Empty)
                               .Where(TAdresse.Columns.Zusatz, lieferanschrift.FirmenZusatz ?? string.Empty)
                               .Where(TAdresse.Columns.Anrede, lieferanschrift.Anrede ?? string.Empty)
                               .Where(TAdresse.Columns.Titel, lieferanschrift.Titel ?? string.Empty)
                               .Where(TAdresse.Columns.Vorname, lieferanschrift.Vorname ?? string.Empty)
                               .Where(TAdresse.Columns.Name, lieferanschrift.Nachname ?? string.Empty)
                               .Where(TAdresse.Columns.Strasse, lieferanschriftAdresse.StrHr ?? string.Empty)
                               .Where(TAdresse.Columns.PLZ, lieferanschriftAdresse.PLZ ?? string.Empty)
                               .Where(TAdresse.Columns.Ort, lieferanschriftAdresse.Ort ?? string.Empty)
                               .Where(TAdresse.Columns.Bundesland, lieferanschriftAdresse.Bundesland ?? string.Empty)
                               .Where(TAdresse.Columns.Land, (lieferanschriftAdresse.Land ?? kundeAdresse.Land).Deutsch)
                               .Where(TAdresse.Columns.ISO, (lieferanschriftAdresse.Land ?? kundeAdresse.Land).Iso2)
                               .Where(TAdresse.Columns.Tel, lieferanschrift.Telefon ?? string.Empty)
                               .Where(TAdresse.Columns.Mobil, lieferanschrift.Mobil ?? string.Empty)
                               .Where(TAdresse.Columns.Fax, lieferanschrift.Fax ?? string.Empty)
                               .Where(TAdresse.Columns.AdressZusatz, lieferanschriftAdresse.Anmerkung ?? string.Empty)
                               .Where(TAdresse.Columns.PostID, string.Empty)
                               .Where(TAdresse.Columns.Mail, lieferanschrift.Email ?? kunde.Email ?? string.Empty)
                               .ExecuteFirst();
                if (tAdresse == null)
                {
                    tAdresse = new TAdresse()
                    {
                        Kunde = tKunde.Id,
                        InetAdresse = 0,
                        Firma = lieferanschrift.Firma ?? string.Empty,
                        Zusatz = lieferanschrift.FirmenZusatz ?? string.Empty,
                        Titel = lieferanschrift.Titel ?? string.Empty,
                        Anrede = lieferanschrift.Anrede ?? string.Empty,
                        Vorname = lieferanschrift.Vorname ?? string.Empty,
                        Name = lieferanschrift.Nachname ?? string.Empty,
                        Tel = lieferanschrift.Telefon,
                        Mobil = lieferanschrift.Mobil,
                        Fax = lieferanschrift.Fax,
                        Strasse = lieferanschriftAdresse.StrHr,
                        PLZ = lieferanschriftAdresse.PLZ ?? string.Empty,
                        Ort = lieferanschriftAdresse.Ort ?? string.Empty,
                        Bundesland = lieferanschriftAdresse.Bundesland ?? string.Empty,
                        Land = lieferanschriftAdresse.Land?.Deutsch ?? string.Empty,
                        ISO = lieferanschriftAdresse.Land?.Iso2 ?? string.Empty,
                        AdressZusatz = lieferanschriftAdresse.Anmerkung ?? string.Empty,
                        PostID = string.Empty,
                        Mail = lieferanschrift.Email ?? kunde.Email
                    };
                    try
                    {
                        wawi.Insert(tAdresse);
                        ExceptionUtils.DoCatched(() =>
                        {
                            rollupDic.Add("TAdresse", tAdresse.Id);
                        });
                    }
                    catch (Exception e)
                    {
                        Log.Warning("Error occured on 8, rollup order, try again on next order sync");
                        Log.Warning(e);
                        RollUp(wawi, rollupDic);
                        onError(new ItemError("Error occured on TAdresse", true).ToList());
                        return;
                    }
                    Log.Info($"Created Kundendetails Lieferadresse ({lieferanschrift})");
                }

                //Lieferadresse für Bestellung
                tLieferadresse = new TLieferadresse()
                {
                    Kunde = tKunde.Id,
                    Firma = lieferanschrift.Firma,
                    Zusatz = lieferanschrift.FirmenZusatz,
                    Titel = lieferanschrift.Titel,
                    Anrede = lieferanschrift.Anrede ?? string.Empty,
                    Vorname = lieferanschrift.Vorname,
                    Name = lieferanschrift.Nachname,
                    Tel = lieferanschrift.Telefon,
                    Mobil = lieferanschrift.Mobil,
                    Fax = lieferanschrift.Fax,
                    Mail = lieferanschrift.Email ?? kunde.Email,
                    Strasse = lieferanschriftAdresse.StrHr,
                    PLZ = lieferanschriftAdresse.PLZ,
                    Ort = lieferanschriftAdresse.Ort,
                    Bundesland = lieferanschriftAdresse.Bundesland,
                    Land = (lieferanschriftAdresse.Land ?? kundeAdresse.Land).Deutsch,
                    ISO = (lieferanschriftAdresse.Land ?? kundeAdresse.Land).Iso2,
                    AdressZusatz = lieferanschriftAdresse.Anmerkung
                };
            }
            else
            {
                // Without a shipping address the order ships to the customer's own address data.
                tLieferadresse = new TLieferadresse
                {
                    Kunde = tKunde.Id,
                    Firma = kunde.Firma,
                    Zusatz = kunde.FirmenZusatz,
                    Titel = kunde.Titel,
                    Anrede = kunde.Anrede ?? string.Empty,
                    Vorname = kunde.Vorname,
                    Name = kunde.Nachname,
                    Tel = kunde.Telefon,
                    Mobil = kunde.Mobil,
                    Fax = kunde.Fax,
                    Mail = kunde.Email,
                    Strasse = kundeAdresse.StrHr,
                    PLZ = kundeAdresse.PLZ,
                    Ort = kundeAdresse.Ort,
                    Bundesland = kundeAdresse.Bundesland,
                    Land = kundeAdresse.Land.Deutsch,
                    ISO = kundeAdresse.Land.Iso2,
                    AdressZusatz = kundeAdresse.Anmerkung
                };
            }
            try
            {
                wawi.Insert(tLieferadresse);
                ExceptionUtils.DoCatched(() =>
                {
                    rollupDic.Add("TLieferadresse", tLieferadresse.Id);
                });
            }
            catch (Exception e)
            {
                Log.Warning("Error occured on 9, rollup order, try again on next order sync");
                Log.Warning(e);
                RollUp(wawi, rollupDic);
                onError(new ItemError("Error occured on TLieferadresse", true).ToList());
                return;
            }
            Log.Info($"Created Bestellung Lieferadresse ({lieferanschrift})");

            // A configured language with wawi id 0 is replaced by the wawi standard language.
            var sprache = shopSettings.Language ?? TSpracheUsed.GetSpracheStandard(wawi);
            if (sprache.WawiId == 0)
            {
                sprache = TSpracheUsed.GetSpracheStandard(wawi);
            }

            // Picks the first text row in this order: type "B" active, "B" inactive, blank active,
            // blank inactive, "A" active, "A" inactive. Without any, the order uses text id 1.
            var tText = wawi.Select<TText>().Where(TText.Columns.Type, "B")
                        .Where(TText.Columns.Aktiv, "Y").ExecuteFirst()
                    ?? wawi.Select<TText>().Where(TText.Columns.Type, "B")
                        .Where(TText.Columns.Aktiv, "N").ExecuteFirst()
                    ?? wawi.Select<TText>().Where(TText.Columns.Type, " ")
                        .Where(TText.Columns.Aktiv, "Y").ExecuteFirst()
                    ?? wawi.Select<TText>().Where(TText.Columns.Type, " ")
                        .Where(TText.Columns.Aktiv, "N").ExecuteFirst()
                    ?? wawi.Select<TText>().Where(TText.Columns.Type, "A")
                        .Where(TText.Columns.Aktiv, "Y").ExecuteFirst()
                    ?? wawi.Select<TText>().Where(TText.Columns.Type, "A")
                        .Where(TText.Columns.Aktiv, "N").ExecuteFirst();

            string innetBestellNr;
            var tempBestellNr = string.Empty;
            // With marketplace ids, both numbers come from the marketplace id and no running
            // number is drawn; the "only order id" strategy appends the marketplace to
            // `BestellNr`. Otherwise that strategy appends it to `InetBestellNr` and `BestellNr`
            // comes from the running number. For example, id 123 on marketplace M gives "123 M".
            if (useMarketplaceOrderId)
            {
                innetBestellNr = bestellung.ShopId;
                if (onlyMarketplaceOrderId)
                {
                    tempBestellNr = bestellung.ShopId + " " + marktplatz;
                }
                else
                {
                    tempBestellNr = bestellung.ShopId;
                }
            }
            else
            {
                if (onlyMarketplaceOrderId)
                {
                    innetBestellNr = bestellung.ShopId + " " + marktplatz;
                }
                else
                {
                    innetBestellNr = bestellung.ShopId;
                }

                TLaufendeNummern tLaufendeNummern;
                // The running number named "Auftrag" is read for the shop company, then company 0.
                // If that lookup throws, it is retried with the user's company. Without any row
                // `BestellNr` stays empty.
                try
                {
                    tLaufendeNummern = wawi.Select<TLaufendeNummern>()
                                           .Where(TLaufendeNummern.Columns.Name, "Auftrag")
                                           .Where(TLaufendeNummern.Columns.Firma, firma)
                                           .ExecuteFirst()
                                       ?? wawi.Select<TLaufendeNummern>()
                                           .Where(TLaufendeNummern.Columns.Name, "Auftrag")
                                           .Where(TLaufendeNummern.Columns.Firma, 0)
                                           .ExecuteFirst();
                }
                catch
                {
                    tLaufendeNummern = wawi.Select<TLaufendeNummern>()
                                           .Where(TLaufendeNummern.Columns.Name, "Auftrag")
                                           .Where(TLaufendeNummern.Columns.Firma, tBenutzer.Firma)
                                           .ExecuteFirst()
                                       ?? wawi.Select<TLaufendeNummern>()
                                           .Where(TLaufendeNummern.Columns.Name, "Auftrag")
                                           .Where(TLaufendeNummern.Columns.Firma, 0)
                                           .ExecuteFirst();
                }

                if (tLaufendeNummern != null)
                {
                    tempBestellNr = tLaufendeNummern.Prefix + tLaufendeNummern.Nummer +
                                    tLaufendeNummern.Suffix;
                    // The counter is raised and saved before the order is inserted, so a later
                    // rollback does not return the number.
                    tLaufendeNummern.Nummer = tLaufendeNummern.Nummer + 1;
                    wawi.Update(tLaufendeNummern).Execute();
                }
            }

            var versandkostenfrei = 0;
            // Weights are set on each article before the default shipping method is chosen from
            // the order.
            foreach (var artikel in bestellung.Artikel)
            {
                LoadArtikelWeights(wawi, artikel);
            }

            var standardVersand = TVersandart.GetDefaultShipping(wawi, bestellung, shopSettings);

            if (standardVersand != null && standardVersand.Logistik != null)
            {
                versandkostenfrei = (int) standardVersand.Logistik;
            }

            TBestellungColor tOrderColor;
            try
            {
                // Makes sure a colour row exists for the raw configured colour; failures are only
                // logged and the import goes on.
                tOrderColor = wawi.Select<TBestellungColor>()
                                  .Where(TBestellungColor.Columns.Color, shopSettings.OrderColor).
                                  ExecuteFirst();
                if (tOrderColor == null)
                {
                    tOrderColor = new TBestellungColor()
                    {
                        Color = shopSettings.OrderColor,
                        Name = ""
                    };
                    wawi.Insert(tOrderColor);
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            var orderColor = shopSettings.OrderColor;
            try
            {
                // The configured colour is converted through `ColorUtils.ToLong`; when parsing
                // fails the raw value is kept. A row for the resulting value is ensured next, and
                // that value is also stored on the order.
                orderColor = ColorUtils.ToLong(Convert.ToInt32(shopSettings.OrderColor));
            }
            catch
            {
                // ignored
            }

            TBestellungColor tOrderColorUnicorn;
            try
            {
                tOrderColorUnicorn = wawi.Select<TBestellungColor>()
                                         .Where(TBestellungColor.Columns.Color, orderColor)
                                         .ExecuteFirst();
                if (tOrderColorUnicorn == null)
                {
                    tOrderColorUnicorn = new TBestellungColor()
                    {
                        Color = orderColor,
                        Name = ""
                    };
                    wawi.Insert(tOrderColorUnicorn);
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            // A ready order gets the not-released marker, so it has to be released in wawi. The
            // paid date is set only when payments are taken over and the order is paid.
            var tBestellung = new TBestellung()
            {
                Status = bestellung.BestellStatus == Status.Ready
                    ? NichtFreigegeben // Nicht freigegeben - muss von Firma freigegeben werden.
                    : null,
                InetBestellNr = innetBestellNr,
                BestellNr = tempBestellNr,
                Rechnung_kRechnung = 0,
                Adresse_kAdresse = 0,
                Type = "B",
                Zahlungsziel = 0,
                VersandArt_kVersandArt = standardVersand?.ID ?? 0,
                Rabatt = 0,
                InetBestellung = 0,
                Beschreibung = "N",
                Inet = "N",
                BestellHinweis = 0,
                Shop = 0,
                Logistik = versandkostenfrei,
                Gutschein = 0,
                IGL = 0,
                UStFrei = 0,
                Skonto = 0,
                Color = Convert.ToInt32(orderColor),
                Storno = 0,
                ZahlungsTyp = 0,
                HatUpload = 0,
                ZusatzGewicht = 0,
                Waehrung = MapWaehrung(bestellung.Waehrung),
                ZahlungsArt = (int) tZahlungsart.Id,
                VersandBruttoPreis = (float) bestellung.Versandkosten,
                Erstellt = bestellung.Bestelldatum,
                RechnungsAdresse = (int) tRechnungsadresse.Id,
                LieferAdresse = (int) tLieferadresse.Id,
                Anmerkung = bestellung.Anmerkung,
                Platform = PlatformDraderel,
                Firma = firma,
                Benutzer_kBenutzer = tBenutzer.Id,
                Kunde_kKunde = tKunde.Id,
                Sprache = (int) (sprache?.WawiId ?? 0),
                Text_kText = tText?.Id ?? 1,
                Faktor = 1,
                KomplettAusgeliefert = false,
                Bezahlt = nichtBezahlt ? DateTime.Now : (DateTime?) null
            };
            // A note about address corrections is appended to the status, or becomes the status
            // when there is none.
            if (bestellung.LieferanschriftChanges.HasContent())
            {
                tBestellung.Status = tBestellung.Status == null
                    ? $"Adresse durch unicorn 2 korrigiert."
                    : $"{tBestellung.Status} Adresse durch unicorn 2 korrigiert.";
            }
            try
            {
                wawi.Insert(tBestellung);
                ExceptionUtils.DoCatched(() =>
                {
                    rollupDic.Add("TBestellung", tBestellung.Id);
                });
            }
            catch (Exception e)
            {
                Log.Warning("Error occured on 10, rollup order, try again on next order sync");
                Log.Warning(e);
                RollUp(wawi, rollupDic);
                onError(new ItemError("Error occured on TBestellung", true).ToList());
                return;
            }
            // The wawi id is set right after the insert; the attribute and position rows below
            // refer to it.
            bestellung.WawiId = tBestellung.Id;

            TLog.OrderAdded(wawi, Shop, bestellung);
            Log.Info("Created Bestellung");

            //Bestellattribut für Marktplatz
            var bestellungAttribut = new TBestellungAttribute()
            {
                Bestellung = bestellung.WawiId,
                Name = MarktplatzAttribut,
                Value = marktplatz
            };
            try
            {
                wawi.Insert(bestellungAttribut);
                ExceptionUtils.DoCatched(() =>
                {
                    rollupDic.Add("TBestellungAttribute", bestellungAttribut.Id);
                });
            }
            catch (Exception e)
            {
                Log.Warning("Error occured on 11, rollup order, try again on next order sync");
                Log.Warning(e);
                RollUp(wawi, rollupDic);
                onError(new ItemError("Error occured on TBestellungAttribute", true).ToList());
                return;
            }

            //Geänderte Mail Adressen-Attribut
            if (bestellung.MailReOriginal.HasContent())
            {
                var bestellungAttributOriginalReMail = new TBestellungAttribute()
                {
                    Bestellung = bestellung.WawiId,
                    Name = MailReOriginalAttribut,
                    Value = TextUtils.Cut(bestellung.MailReOriginal, 4000, Points.DreiPunkte)
                };
                try
                {
                    wawi.Insert(bestellungAttributOriginalReMail);
                    ExceptionUtils.DoCatched(() =>
                    {
                        rollupDic.Add("TBestellungAttributeOriginalReMail", bestellungAttributOriginalReMail.Id);
                    });
                }
                catch (Exception e)
                {
                    Log.Warning("Error occured, rollup order, try again on next order sync");
                    Log.Warning(e);
                    RollUp(wawi, rollupDic);
                    onError(new ItemError("Error occured on TBestellungAttributeOriginalReMail", true).ToList());
                    return;
                }
            }
            if (bestellung.MailLiOriginal.HasContent())
            {
                var bestellungAttributOriginalLiMail = new TBestellungAttribute()
                {
                    Bestellung = bestellung.WawiId,
                    Name = MailLiOriginalAttribut,
                    Value = TextUtils.Cut(bestellung.MailLiOriginal, 4000, Points.DreiPunkte)
                };
                try
                {
                    wawi.Insert(bestellungAttributOriginalLiMail);
                    ExceptionUtils.DoCatched(() =>
                    {
                        rollupDic.Add("TBestellungAttributeOriginalLiMail", bestellungAttributOriginalLiMail.Id);
                    });
                }
                catch (Exception e)
                {
                    Log.Warning("Error occured, rollup order, try again on next order sync");
                    Log.Warning(e);
                    RollUp(wawi, rollupDic);
                    onError(new ItemError("Error occured on TBestellungAttributeOriginalLiMail", true).ToList());
                    return;
                }
            }

            //Geänderte Adresse-Attribut
            if (bestellung.LieferanschriftOriginal != null && bestellung.LieferanschriftChanges.HasContent())
            {
                var bestellungAttributOriginalAdresse = new TBestellungAttribute()
                {
                    Bestellung = bestellung.WawiId,
                    Name = LieferadresseOriginalAttribut,
                    Value = TextUtils.Cut(bestellung.LieferanschriftOriginal.ToString(), 4000,
                        Points.DreiPunkte)
                };
                try
                {
                    wawi.Insert(bestellungAttributOriginalAdresse);
                    ExceptionUtils.DoCatched(() =>
                    {
                        rollupDic.Add("TBestellungAttributeOriginalAdresse", bestellungAttributOriginalAdresse.Id);
                    });
                }
                catch (Exception e)
                {
                    Log.Warning("Error occured, rollup order, try again on next order sync");
                    Log.Warning(e);
                    RollUp(wawi, rollupDic);
                    onError(new ItemError("Error occured on TBestellungAttributeOriginalAdresse", true).ToList());
                    return;
                }
                var bestellungAttributAddressChanges = new TBestellungAttribute()
                {
                    Bestellung = bestellung.WawiId,
                    Name = LieferadresseChangesAttribut,
                    Value = TextUtils.Cut(bestellung.LieferanschriftChanges, 4000, Points.DreiPunkte)
                };
                try
                {
                    wawi.Insert(bestellungAttributAddressChanges);
                    ExceptionUtils.DoCatched(() =>
                    {
                        rollupDic.Add("TBestellungAttributAddressChanges", bestellungAttributAddressChanges.Id);
                    });
                }
                catch (Exception e)
                {
                    Log.Warning("Error occured, rollup order, try again on next order sync");
                    Log.Warning(e);
                    RollUp(wawi, rollupDic);
                    onError(new ItemError("Error occured on TBestellungAttributAddressChanges", true).ToList());
                    return;
                }
            }

            var steuerCount = new Dictionary<Steuer, int>();
            var pos = 1;
            // The shipping country decides the tax of articles without a rate; it falls back to
            // the customer's country.
            var versandland = lieferanschrift?.Adresse?.Land ?? kundeAdresse.Land;
            foreach (var artikel in bestellung.Artikel)
            {
                // Writes the positions for one article and moves `pos` on. These positions are not
                // recorded in `rollupDic`.
                ProcessArtikel(wawi, Shop, artikel, tBestellung, versandland, ref pos);
                // For every shop in the unicorn store, the article and its parent are marked with
                // a `Reset` action; failures are ignored so the import goes on.
                var uShops = unicorn.Select<UShop>().Execute();
                foreach (var uShop in uShops)
                {
                    try
                    {
                        UArtikel.CheckAction(
                            unicorn,
                            uShop,
                            artikel,
                            false,
                            ActionValue.Reset,
                            false,
                            false,
                            new HashSet<Features>(),
                            true, null,
                            "JtlConnector2.CreateBestellung", true);
                    }
                    catch
                    {
                        // ignored
                    }
                    try
                    {
                        if (artikel.Parent != null)
                        {
                            UArtikel.CheckAction(
                                unicorn,
                                uShop,
                                artikel.Parent,
                                false,
                                ActionValue.Reset,
                                false,
                                false,
                                new HashSet<Features>(),
                                true, null,
                                "JtlConnector2.CreateBestellung", true);
                        }
                    }
                    catch
                    {
                        // ignored
                    }
                }

                // Counts how many articles use each tax rate; the most frequent rate is later used
                // for shipping.
                if (!steuerCount.ContainsKey(artikel.MwSt))
                {
                    steuerCount.Add(artikel.MwSt, 0);
                }

                steuerCount[artikel.MwSt] += 1;
            }

            // When no position was written, the whole order is rolled back and reported, so a
            // later sync tries again.
            if (!TBestellpos.ExistsAnyByBestellungId(wawi, bestellung.WawiId))
            {
                Log.Warning("Order got no active positions, rollup order, try again on next order sync");
                RollUp(wawi, rollupDic);
                onError(new ItemError("Order got no active positions", true).ToList());
                return;
            }

            // Picks the tax rate used by the most articles; a tie goes to the first in dictionary
            // order, and no articles give `UStDeVoll`. For example, two articles at rate A and one
            // at rate B give A.
            var mwst = steuerCount.Where(x => x.Value == steuerCount.Max(v => v.Value))
                .Select(x => x.Key).FirstOrDefault() ?? Steuer.UStDeVoll;
            foreach (var gutschein in bestellung.Gutscheine)
            {
                // A null code gives "Coupon", the code "Rabatt" is kept as it is, and any other
                // code gives "Coupon - Code: " plus the code.
                var artikelBemerkung = gutschein.Code switch
                {
                    null => "Coupon",
                    "Rabatt" => gutschein.Code,
                    _ => $"Coupon - Code: {gutschein.Code}"
                };

                // Coupons are booked as negative prices at the full German rate, whatever the
                // articles' rates.
                var coupon = new TBestellpos
                {
                    Artikel_kArtikel = 0,
                    Bestellung_kBestellung = tBestellung.Id,
                    VKPreis = -(float) gutschein.Rabatt,
                    MwSt = (float) Steuer.UStDeVoll.Satz,
                    Anzahl = 1,
                    String = artikelBemerkung,
                    VKNetto = (float) Steuer.CalcNetto(-gutschein.Rabatt, Steuer.UStDeVoll.Satz),
                    ArtNr = null,
                    Type = BestellposType.Gutschein,
                    Hinweis = gutschein.Bemerkung,
                    HatUpload = 0,
                    Unique = null,
                    Konfigitem = 0,
                    Dropshipping = 0,
                    EKNetto = 0,
                    OrderItemId = null,
                    ItemID = null,
                    TransactionID = null,
                    AmazonBestellungPos = 0,
                    Sort = pos++
                };
                try
                {
                    wawi.Insert(coupon);
                    ExceptionUtils.DoCatched(() =>
                    {
                        // Only the first coupon's id is stored, since a second `Add` with the same
                        // key throws inside `DoCatched`.
                        rollupDic.Add("TBestellposCoupon", coupon.Id);
                    });
                }
                catch (Exception e)
                {
                    Log.Warning("Error occured on 12, rollup order, try again on next order sync");
                    Log.Warning(e);
                    RollUp(wawi, rollupDic);
                    onError(new ItemError("Error occured on TBestellposCoupon", true).ToList());
                    return;
                }
            }

            string versandString;
            // The name comes from the default shipping method, then from the shipping provider,
            // then the plain word "Versand".
            if (standardVersand != null && standardVersand.Name.HasContent())
            {
                versandString = standardVersand.Name;
            }
            else if (bestellung.VersandDienstleister.HasContent())
            {
                versandString = $"Versand ({bestellung.VersandDienstleister})";
            }
            else
            {
                versandString = "Versand";
            }

            // Shipping is the last position; `pos` is not increased, since no later position
            // follows.
            var versand = new TBestellpos
            {
                Artikel_kArtikel = 0,
                Bestellung_kBestellung = tBestellung.Id,
                VKPreis = (float) bestellung.Versandkosten,
                MwSt = (float) mwst.Satz,
                Anzahl = 1,
                String = versandString,
                Rabatt = 0,
                VKNetto = (float) Steuer.CalcNetto(bestellung.Versandkosten, mwst.Satz),
                ArtNr = null,
                Type = BestellposType.Versand,
                Hinweis = null,
                HatUpload = 0,
                Unique = null,
                Konfigitem = 0,
                Dropshipping = 0,
                EKNetto = 0,
                OrderItemId = null,
                ItemID = null,
                TransactionID = null,
                AmazonBestellungPos = 0,
                Sort = pos
            };
            try
            {
                wawi.Insert(versand);
                ExceptionUtils.DoCatched(() =>
                {
                    rollupDic.Add("TBestellposVersand", versand.Id);
                });
            }
            catch (Exception e)
            {
                Log.Warning("Error occured on 13, rollup order, try again on next order sync");
                Log.Warning(e);
                RollUp(wawi, rollupDic);
                onError(new ItemError("Error occured on TBestellposVersand", true).ToList());
                return;
            }

            // The payment is booked only when payments are taken over and the order is paid, and
            // only when no payment with the same order, amount and method exists; its id is
            // recorded only when inserted.
            if (nichtBezahlt)
            {

                var tZahlung = new TZahlung()
                {
                    Datum = DateTime.Now,
                    Betrag = bestellung.Gesamtkosten,
                    Bestellung = Convert.ToInt32(tBestellung.Id),
                    Anzahlung = 0,
                    Hinweis = null,
                    KeinExport = 0,
                    SKRManuell = null,
                    Name = tZahlungsart.Name,
                    Zahlungsart = (int) tZahlungsart.Id,
                    Benutzer = (int) TBenutzer.GetOrCreateUnicornBenutzer(wawi, Shop).Id
                };
                try
                {
                    if (wawi.Select<TZahlung>()
                        .Where(TZahlung.Columns.Bestellung, tZahlung.Bestellung)
                        .Where(TZahlung.Columns.Betrag, tZahlung.Betrag)
                        .Where(TZahlung.Columns.Zahlungsart, tZahlung.Zahlungsart)
                        .ExecuteFirst()
                        == null)
                    {
                        wawi.Insert(tZahlung);
                        TLog.OrderSetPaid(wawi, Shop, bestellung,
                            $"{tZahlungsart.Name.WithFallbackStringEmpty()}[1]");
                        ExceptionUtils.DoCatched(() =>
                        {
                            rollupDic.Add("TZahlung", tZahlung.Id);
                        });
                    }

                }
                catch (Exception e)
                {
                    Log.Warning("Error occured on 14, rollup order, try again on next order sync");
                    Log.Warning(e);
                    RollUp(wawi, rollupDic);
                    onError(new ItemError("Error occured on TZahlung", true).ToList());
                    return;
                }
            }

            if (zahlungDaten != null)
            {
                if (bestellung.ZahlungsartIstLastschrift ||
                    bestellung.ZahlungsartIstKreditkarte)
                {
                    // Stores the masked payment data for the order; the preset id is overwritten
                    // only if the insert assigns one.
                    var tInetzahlungsinfo = new TInetzahlungsinfo()
                    {
                        Id = 99999,
                        InetBestellung = 0,
                        BankName = zahlungDaten.Bank,
                        BLZ = zahlungDaten.Blz,
                        KontoNr = zahlungDaten.KontoNummer,
                        KartenNr = zahlungDaten.Kartennummer,
                        Gueltigkeit = zahlungDaten.Gueltigkeit,
                        CVV = zahlungDaten.CVV,
                        KartenTyp = zahlungDaten.KartenTyp,
                        Inhaber = zahlungDaten.Inhaber,
                        Shop = Convert.ToInt32(bestellung.Shop.Id),
                        Bestellung = Convert.ToInt32(tBestellung.Id)
                    };
                    try
                    {
                        wawi.Insert(tInetzahlungsinfo);
                        ExceptionUtils.DoCatched(() =>
                        {
                            rollupDic.Add("TInetzahlungsinfo", tInetzahlungsinfo.Id);
                        });
                    }
                    catch (Exception e)
                    {
                        Log.Warning("Error occured on 15, rollup order, try again on next order sync");
                        Log.Warning(e);
                        RollUp(wawi, rollupDic);
                        onError(new ItemError("Error occured on TInetzahlungsinfo", true).ToList());
                        return;
                    }
                }
            }

            Log.Info("Set Bestellung Eckdaten");
            // The summary row shares the order's id. Its paid amount is the full total when the
            // order is paid, else 0. It is written with `Save` rather than `Insert`.
            var tBestellungEckDaten = new TBestellungEckDaten()
            {
                Id = Convert.ToInt32(tBestellung.Id),
                Wert = (float) bestellung.Gesamtkosten,
                Zahlung = nichtBezahlt ? (float) bestellung.Gesamtkosten : 0,
                Gutschrift = 0,
                Gutschein = 0,
                Faktor = 1,
                Waehrung = MapWaehrung(bestellung.Waehrung)
            };
            try
            {
                wawi.Save(tBestellungEckDaten);
                ExceptionUtils.DoCatched(() =>
                {
                    rollupDic.Add("TBestellungEckDaten", tBestellungEckDaten.Id);
                });
            }
            catch (Exception e)
            {
                Log.Warning("Error occured on 16, rollup order, try again on next order sync");
                Log.Warning(e);
                RollUp(wawi, rollupDic);
                onError(new ItemError("Error occured on TBestellungEckDaten", true).ToList());
                return;
            }

            try
            {
                // Clears a delivered-in-full flag the new order may carry, so it is not treated as
                // shipped.
                var tempBestellung = TBestellung.GetById(wawi, bestellung.WawiId);
                if (tempBestellung != null && tempBestellung.KomplettAusgeliefert)
                {
                    Log.Info("Fix Komplett ausgeliefert");
                    tempBestellung.KomplettAusgeliefert = false;
                    wawi.Update(tempBestellung).Execute();
                }
            }
            catch (Exception e)
            {
                Log.Warning("Error occured on 17");
                Log.Warning(e);
            }

            //Zuweisung wawiId zu bestellung muss geschehen, bevor wir das hier machen
            // Save geht auch erst hier, vorher springt es in die wawi rein ohne datensatz wird aber nicht gefunden
            UBestellung.Save(unicorn, Shop, bestellung);
            if (nichtBezahlt)
            {
                UBestellung.SetPaid(unicorn, Shop, bestellung, true);
            }

            // The conversion runs after the unicorn save and changes the total handed to
            // statistics and to `onSucces`.
            if (bestellung.Waehrung != Waehrung.Unknown)
            {
                try
                {
                    var uKurs = UKurs.GetUKurs(unicorn, bestellung.Waehrung);
                    decimal currency = 1;
                    if (TVersion.GetVersion(wawi, Shop) < MinVersion)
                    {
                        var kurs = (uKurs != null && uKurs.LastCheck != null && uKurs.LastCheck > DateTime.Now.AddDays(-2) && uKurs.Kurs >= 0)
                            ? UKurs.GetKurs(unicorn, bestellung.Waehrung)
                            : Convert.ToDecimal(TWaehrung.GetKurs(wawi, bestellung.Waehrung));
                        currency = kurs;
                    }
                    else
                    {
                        var kurs = (uKurs != null && uKurs.LastCheck != null && uKurs.LastCheck > DateTime.Now.AddDays(-2) && uKurs.Kurs >= 0)
                            ? UKurs.GetKurs(unicorn, bestellung.Waehrung)
                            : Convert.ToDecimal(NewTable.TWaehrung.GetKurs(wawi, bestellung.Waehrung));
                        currency = kurs;
                    }

                    bestellung.Gesamtkosten /= currency > 0 ? currency : 1;
                }
                catch (Exception e)
                {
                    Log.Warning("Error occured on 18");
                    Log.Warning(e.Message);
                }
            }

            try
            {
                foreach (var artikel in bestellung.Artikel)
                {
                    TArtikel2.LoadMapping(wawi, artikel);
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            if (Statistic.Send(bestellung, licence, haendlerLand, haendlerPlz, unicorn, Shop))
            {
                UBestellung.SetStatistic(unicorn, Shop, bestellung, true);
            }
            onSucces(bestellung);
        }
    }

    /// <summary>
    /// Loads the article mapping and copies weights from the first variant's row when one is found,
    /// else from the article's own row. A failed variant lookup is logged and falls back to the
    /// article row.
    /// </summary>
    private static void LoadArtikelWeights(DatabaseConnector wawi, Artikel artikel)
    {
        TArtikel2.LoadMapping(wawi, artikel);
        TArtikel2 tArtikel = null;
        if (artikel.VakoArtikel.Count > 0)
        {
            try
            {
                tArtikel = wawi.Select<TArtikel2>()
                    .Where(TArtikel2.Columns.ID, artikel.VakoArtikel[0].WawiId)
                    .ExecuteFirst();
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        tArtikel ??= wawi.Select<TArtikel2>()
            .Where(TArtikel2.Columns.ID, artikel.WawiId)
            .ExecuteFirst();

        if (tArtikel != null)
        {
            artikel.ArtikelGewicht = tArtikel.ArtGewicht;
            artikel.VersandGewicht = tArtikel.Gewicht;
        }
    }

    /// <summary>
    /// Finds the wawi row the same way as `LoadArtikelWeights` and writes the positions for one
    /// article. It also fills a missing tax rate from the shipping country and an empty EAN from
    /// the row's barcode.
    /// </summary>
    private void ProcessArtikel(DatabaseConnector wawi, UShop shop, Artikel artikel,
        TBestellung tBestellung, Land lieferland, ref int pos)
    {
        TArtikel2.LoadMapping(wawi, artikel);
        TArtikel2 tArtikel = null;
        if (artikel.VakoArtikel.Count > 0)
        {
            try
            {
                tArtikel = wawi.Select<TArtikel2>()
                    .Where(TArtikel2.Columns.ID, artikel.VakoArtikel[0].WawiId)
                    .ExecuteFirst();
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        tArtikel ??= wawi.Select<TArtikel2>()
            .Where(TArtikel2.Columns.ID, artikel.WawiId)
            .ExecuteFirst();

        if (tArtikel != null)
        {
            if (artikel.MwSt == Steuer.Undefined)
            {
                artikel.MwSt = TArtikel2.GetSteuer(wawi, shop, lieferland, artikel);
            }

            if (artikel.Ean.IsNullOrEmpty(true))
            {
                artikel.Ean = tArtikel.Barcode;
            }

            // A top-level article without configuration groups becomes one standard position, plus
            // property rows when it is a variant. With configuration groups, only a variant
            // produces positions, through `AddKonfigArtikel`; any other article produces none.
            if (tArtikel.VaterArtikel == 0) //Vater-Artikel
            {
                if (!TArtikelkonfiggruppe.ExistsAnyByArtikelId(wawi, tArtikel.Id))
                {
                    artikel.ArtikelType = BestellposType.StandardArtikel;
                    var bestellpos = CreateBestellPos(wawi, artikel, tArtikel,
                        tBestellung, ref pos);
                    if (artikel is VakoArtikel vako)
                    {
                        AddBestellEigenschaften(wawi, vako, bestellpos.Id);
                    }
                }
                else
                {
                    if (artikel is VakoArtikel vako)
                    {
                        artikel.ArtikelType = BestellposType.StandardArtikel;
                        AddKonfigArtikel(wawi, tArtikel, vako, tBestellung.Id, ref pos);
                    }
                }
            }
            else //Vako-oder-Stücklisten-Artikel
            {
                artikel.ArtikelType = BestellposType.StandardArtikel;
                CreateBestellPos(wawi, artikel, tArtikel, tBestellung, ref pos);
            }
        }
        else
        {
            if (artikel.MwSt == Steuer.Undefined)
            {
                artikel.MwSt = TArtikel2.GetSteuer(wawi, shop, lieferland, artikel);
            }

            // Without a wawi row the position gets article id 0 and the article number, and a
            // standard type becomes `Artikel_ohne_Lagerbestand`.
            tArtikel = new TArtikel2() { ArtNr = artikel.ArtikelNummer };
            tArtikel.Id = 0;
            if (artikel.ArtikelType == BestellposType.StandardArtikel)
            {
                artikel.ArtikelType = BestellposType.Artikel_ohne_Lagerbestand;
            }

            CreateBestellPos(wawi, artikel, tArtikel, tBestellung, ref pos);
        }
    }

    /// <summary>
    /// Writes one order position with the next `Sort` value and returns it. Any null argument
    /// throws `ArgumentNullException`. For a known article it also stamps the row as modified,
    /// reserves stock, and adds one component row per parts-list entry.
    /// </summary>
    private TBestellpos CreateBestellPos(DatabaseConnector wawi, Artikel artikel,
        TArtikel2 tArtikel, TBestellung tBestellung, ref int pos)
    {
        if (artikel == null)
        {
            throw new ArgumentNullException(nameof(artikel));
        }

        if (tArtikel == null)
        {
            throw new ArgumentNullException(nameof(tArtikel));
        }

        if (tBestellung == null)
        {
            throw new ArgumentNullException(nameof(tBestellung));
        }

        var bestellpos = new TBestellpos()
        {
            Artikel_kArtikel = tArtikel.Id,
            Bestellung_kBestellung = tBestellung.Id,
            VKPreis = (float) artikel.Preis,
            Anzahl = artikel.Menge,
            Rabatt = (float) artikel.Rabatt,
            String = artikel.Name,
            ArtNr = tArtikel.ArtNr,
            Type = artikel.ArtikelType,
            Hinweis = artikel.Hinweis,
            HatUpload = 0,
            Unique = null,
            Konfigitem = 0,
            Dropshipping = 0,
            EKNetto = 0,
            OrderItemId = null,
            ItemID = null,
            TransactionID = null,
            AmazonBestellungPos = 0,
            Sort = pos++
        };
        float? tempMwst = null;
        // Only a real wawi article, with id above 0, is saved and can provide a fallback tax rate.
        if (tArtikel.Id > 0)
        {
            tArtikel.Mod = DateTime.Now;
            wawi.Save(tArtikel);
            tempMwst = tArtikel.MwSt;
        }

        // An explicit rate wins; otherwise the article row's rate is used, and without one the
        // full German rate. For example, an undefined rate and a row rate of 7 give 7.
        bestellpos.MwSt = artikel.MwSt == Steuer.Undefined
            ? tempMwst ?? (float) Steuer.UStDeVoll.Satz
            : (float) artikel.MwSt.Satz;
        bestellpos.VKNetto = (float) Steuer.CalcNetto(artikel.Preis, (decimal) bestellpos.MwSt);
        wawi.Insert(bestellpos);
        ExceptionUtils.DoCatched(() =>
        {
            // A failed stock reservation is swallowed, so the position stays in place.
            TReserviert.AddReserviert(wawi, artikel, bestellpos);
        });
        
        // Each parts-list entry gets its own row linked to this position; failed inserts are only
        // logged.
        if (tArtikel.Id > 0 && tArtikel.Stueckliste > 0)
        {
            Log.Verbose("{0} is a Stückliste. Id: {1}", tArtikel.Id, tArtikel.Stueckliste);

            var stueckliste =
                TStueckliste.GetByStuecklisteId(wawi, tArtikel.Stueckliste);
            foreach (var tempStueckliste in stueckliste)
            {
                var bestellStueckliste = new TBestellStueckliste
                {
                    BestellPos = (int) bestellpos.Id,
                    Stueckliste = (int) tempStueckliste.Id,
                    Artikel = tempStueckliste.Artikel,
                    Anzahl = (float) tempStueckliste.Anzahl
                };
                Log.Verbose(
                    $"Insert BestellStückliste with BestellPos: {bestellStueckliste.BestellPos}, Stückliste: {bestellStueckliste.Stueckliste}, Artikel: {bestellStueckliste.Artikel}, Anzahl {bestellStueckliste.Anzahl}");
                try
                {
                    wawi.Insert(bestellStueckliste);
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }
            }
        }
        Log.Info("Created Bestellpos " + artikel.Name + "(" + artikel.Menge + ")");
        return bestellpos;
    }

    /// <summary>
    /// Writes one property row per variant property. Names come from the wawi rows when found, else
    /// from the variant's own data, and the surcharge becomes the net price. Each property must
    /// have a non-null `Wert`.
    /// </summary>
    private static void AddBestellEigenschaften(DatabaseConnector wawi, VakoArtikel vako,
        long bestellposId)
    {
        foreach (var eigenschaft in vako.Eigenschaften)
        {
            var tEigenschaft = wawi.Select<TEigenschaft>()
                .Where(TEigenschaft.Columns.ID, eigenschaft.WawiId).ExecuteFirst();
            var tEigenschaftWert = wawi.Select<TEigenschaftwert>()
                .Where(TEigenschaftwert.Columns.ID, eigenschaft.Wert.WawiId).ExecuteFirst();
            var bestelleigenschaft = new TBestelleigenschaft()
            {
                Eigenschaft = eigenschaft.WawiId,
                EigenschaftWert = eigenschaft.Wert.WawiId,
                Name = tEigenschaft?.Name ?? eigenschaft.Name,
                Wert = tEigenschaftWert?.Name ?? eigenschaft.Wert.Wert,
                BestellPos = bestellposId,
                Artikel = vako.WawiId,
                NettoPreis = (float) eigenschaft.Wert.Aufpreis
            };
            wawi.Insert(bestelleigenschaft);
        }
    }

    /// <summary>
    /// Books a configurable variant as a parent position plus one child per property, all sharing
    /// one random group code. The variant price minus the parent's gross price is shared out across
    /// the children, and the last child takes whatever remains.
    /// </summary>
    private void AddKonfigArtikel(DatabaseConnector wawi, TArtikel2 vaterArtikel, VakoArtikel vakoArtikel, long bestellId, ref int pos)
    {
        var unique = CreateUnique(wawi);
        var vaterPos = new TBestellpos()
        {
            Artikel_kArtikel = vaterArtikel.Id,
            Bestellung_kBestellung = bestellId,
            VKPreis = (float) vaterArtikel.VKBrutto,
            MwSt = vaterArtikel.MwSt,
            Anzahl = vakoArtikel.Menge,
            Rabatt = 0,
            String = vakoArtikel.Name,
            VKNetto = (float) vaterArtikel.VKNetto,
            ArtNr = vaterArtikel.ArtNr,
            Type = BestellposType.StandardArtikel,
            Hinweis = vakoArtikel.Hinweis,
            HatUpload = 0,
            Unique = unique,
            Konfigitem = 0,
            Dropshipping = 0,
            EKNetto = 0,
            OrderItemId = null,
            ItemID = null,
            TransactionID = null,
            AmazonBestellungPos = 0,
            Sort = pos++
        };

        wawi.Insert(vaterPos);
        // For example, a variant at 100 with a parent at 60 leaves 40. A first child at 15 leaves
        // 25, and the last child is booked at 25.
        var sum = vakoArtikel.Preis - (decimal) vaterArtikel.VKBrutto;

        // Covers every property except the last, which is booked separately with `last` set.
        for (var i = 0; i + 1 < vakoArtikel.Eigenschaften.Count; i++)
        {
            CreateKindBestellPos(wawi, vakoArtikel, bestellId, ref pos, i, unique, false, ref sum);
        }

        if (vakoArtikel.Eigenschaften.Count > 0)
        {
            CreateKindBestellPos(wawi, vakoArtikel, bestellId, ref pos, vakoArtikel.Eigenschaften.Count - 1, unique,
                true, ref sum);
        }
    }

    /// <summary>
    /// Resolves the configuration item from the property value's wawi id and then its article. When
    /// either is missing, no position is written and `sum` is unchanged; if that happens for the
    /// last property, no position carries the remainder.
    /// </summary>
    private static void CreateKindBestellPos(DatabaseConnector wawi,
        VakoArtikel vakoArtikel, long bestellId, ref int pos, int i, string unique, bool last,
        ref decimal sum)
    {
        var eigenschaft = vakoArtikel.Eigenschaften[i];
        var tKonfigitem = wawi.Select<TKonfigitem>()
            .Where(TKonfigitem.Columns.ID, eigenschaft.Wert.WawiId).ExecuteFirst();
        if (tKonfigitem == null)
        {
            return;
        }

        var tArtikel = wawi.Select<TArtikel2>()
            .Where(TArtikel2.Columns.ID, tKonfigitem.Artikel).ExecuteFirst();
        if (tArtikel == null)
        {
            return;
        }

        var childPos = new TBestellpos()
        {
            Artikel_kArtikel = tArtikel.Id,
            Bestellung_kBestellung = bestellId,
            VKPreis = (float) tArtikel.VKBrutto,
            MwSt = tArtikel.MwSt,
            Anzahl = vakoArtikel.Menge,
            Rabatt = 0,
            String = vakoArtikel.Name,
            VKNetto = (float) tArtikel.VKNetto,
            ArtNr = tArtikel.ArtNr,
            Type = BestellposType.StandardArtikel,
            Hinweis = vakoArtikel.Hinweis,
            HatUpload = 0,
            Unique = unique,
            Konfigitem = tKonfigitem.Id,
            Dropshipping = 0,
            EKNetto = tArtikel.EKNetto,
            OrderItemId = null,
            ItemID = null,
            TransactionID = null,
            AmazonBestellungPos = 0,
            Sort = pos++
        };

        if (last)
        {
            // The last child's gross price is the remainder and its net price is derived from it
            // at the child article's own rate.
            childPos.VKNetto = (float) Steuer.CalcNetto(sum, (decimal) tArtikel.MwSt);
            childPos.VKPreis = (float) sum;
        }
        else
        {
            sum -= (decimal) childPos.VKPreis;
        }

        wawi.Insert(childPos);
    }

    /// <summary>
    /// Draws 10-letter codes until no order position uses the code yet.
    /// </summary>
    private static string CreateUnique(DatabaseConnector wawi)
    {
        var unique = ShuffleUnique(10);
        while (TBestellpos.ExistsAnyByUnique(wawi, unique))
        {
            unique = ShuffleUnique(10);
        }

        return unique;
    }

    /// <summary>
    /// Builds `count` characters from 65 plus `Next(26)`, which returns 0 to 25, so each letter
    /// lies between 'A' and 'Z'.
    /// </summary>
    private static string ShuffleUnique(int count)
    {
        var r = new Random();
        var maxIndex = 25;
        var builder = new System.Text.StringBuilder();
        for (var i = 0; i < count; i++)
        {
            builder.Append((char) (65 + r.Next(maxIndex + 1)));
        }

        return builder.ToString();
    }

    /// <summary>
    /// Orders store the currency as its ISO code.
    /// </summary>
    private static string MapWaehrung(Waehrung waehrung) => waehrung.ToIso();

    /// <summary>
    /// Reports orders the wawi marks as paid. Orders older than three months are skipped, and each
    /// result carries only the marketplace order id.
    /// </summary>
    public override List<BestellungsInfo> GetBezahlt(DatabaseConnector wawi, DatabaseConnector unicorn)
    {
        var liste = new List<BestellungsInfo>();

        var dataTableBestellungen = UBestellung.GetBezahlt(unicorn, Shop);
        foreach (var bestellung in dataTableBestellungen)
        {
            if (bestellung.OrderDate != null &&
                bestellung.OrderDate < DateTime.Now.AddMonths(-3))
            {
                continue;
            }

            var bestellungsInfo = new BestellungsInfo(
                new Bestellung
                {
                    ShopId = bestellung.MarketplaceOrderId,
                });

            var tBestellung =
                TBestellung.GetById(wawi, bestellung.WawiOrderId);
            if (tBestellung?.Bezahlt != null)
            {
                liste.Add(bestellungsInfo);
            }
        }

        return liste;
    }

    public override List<BestellVersandInfo> GetLogistikerVersand(DatabaseConnector wawi, DatabaseConnector unicorn, Land? steuerRelevantesLand)
    {
        // Delegates entirely to the shipping table helper.
        return TVersand.GetNonTrackingIdBestellVersandInfos(wawi, unicorn, Shop, steuerRelevantesLand);
    }

    /// <summary>
    ///     Return Shipping data
    /// </summary>
    /// <param name="wawi"></param>
    /// <param name="unicorn"></param>
    /// <param name="getOnlyWithParcel">
    ///     If only orders should returned with parcels
    ///     True - with parcels, false - without parcels
    /// </param>
    /// <param name="needsRetourenTrackingIdsOnShipment"></param>
    /// <returns></returns>
    public override List<BestellVersandInfo> GetVersand(DatabaseConnector wawi, DatabaseConnector unicorn, bool getOnlyWithParcel, bool needsRetourenTrackingIdsOnShipment, Land? steuerRelevantesLand, bool getOnlyWaitingTracking = false)
    {
        var liste = new List<BestellVersandInfo>();
        var uBestellungsList = UBestellung.GetVersand(unicorn, Shop);
        Log.ReleaseVerbose("Got {0} not send orders for {1}", uBestellungsList.Count, Shop);
        foreach (var uBestellung in uBestellungsList)
        {
            if (uBestellung.OrderDate != null &&
                uBestellung.OrderDate < DateTime.Now.AddMonths(-3))
            {
                continue;
            }

            var bestellung = uBestellung.ToBestellung(unicorn, false);
            var versand = new BestellVersandInfo(bestellung);
            // The chain starts at the order itself and follows split orders, so notes of split-off
            // parts count too.
            var bestellungenList = GetSplitBestellungen(wawi, bestellung.WawiId);
            AddLieferscheinVersandInfos(wawi, unicorn, bestellungenList, bestellung, versand);
            var found = false;
            Log.ReleaseVerbose("{0} Got {1} delivery notes", bestellung,
                versand.LieferscheinVersandInfos.Count);
            foreach (var lieferscheinVersandInfo in versand.LieferscheinVersandInfos)
            {
                if (lieferscheinVersandInfo.VersandInfos.Count > 0)
                {
                    liste.Add(versand);
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                Log.ReleaseVerbose("{0} has no parcels", bestellung);
            }
        }

        return liste;
    }

    /// <summary>
    /// Adds one delivery-note entry per note with its articles and unsent parcels. It then sets
    /// `Complete` from the ordered quantities against the delivered ones, across all orders in the
    /// chain.
    /// </summary>
    private void AddLieferscheinVersandInfos(DatabaseConnector wawi,
        DatabaseConnector unicorn, List<TBestellung> tBestellungen, Bestellung bestellung,
        BestellVersandInfo bestellVersandInfo)
    {
        foreach (var tBestellung in tBestellungen)
        {
            var tLieferadresse = TLieferadresse.GetById(wawi, tBestellung.LieferAdresse);
            // An order without a shipping address row is skipped, together with all its delivery
            // notes.
            if (tLieferadresse == null)
            {
                continue;
            }

            var tLieferscheinList = TLieferschein.GetByBestellungId(wawi, tBestellung.Id);
            if (tLieferscheinList == null)
            {
                continue;
            }

            foreach (var tLieferschein in tLieferscheinList)
            {
                var lieferscheinVersandInfo = tLieferschein.ToLieferscheinVersandInfo();
                var tLieferscheinPosList = TLieferscheinPos.GetByLieferscheinId(wawi, tLieferschein.Id).ToList();

                Log.ReleaseVerbose("{0} {1} Got {2} delivery pos", bestellung, lieferscheinVersandInfo, tLieferscheinPosList.Count);
                foreach (var checkLieferscheinPos in tLieferscheinPosList)
                {
                    var article =
                        TBestellpos.GetById(wawi, checkLieferscheinPos.BestellPos);
                    if (article == null)
                    {
                        continue;
                    }

                    var artikel = TArtikel2.GetById(wawi, article.Artikel_kArtikel);
                    if (artikel == null)
                    {
                        continue;
                    }

                    // Each delivered item is exported as a minimum German article. The quantity is
                    // cast to long, so 2.5 becomes 2.
                    var artikelExport = artikel.CreateMinimumArtikel(wawi, unicorn, Shop,
                        new List<Sprache> {Sprache.Deutsch}, new HashSet<Features>(), 1);
                    artikelExport.Menge = (long) checkLieferscheinPos.Anzahl;
                    lieferscheinVersandInfo.Artikel.Add(artikelExport);
                }

                Log.ReleaseVerbose("{0} {1} Got {2} found artikel", bestellung,
                    lieferscheinVersandInfo, lieferscheinVersandInfo.Artikel.Count);

                var tVersandList = TVersand.GetByLieferscheinId(wawi, tLieferschein.Id).ToList();

                Log.ReleaseVerbose("{0} {1} Got {2} parcels", bestellung,
                    lieferscheinVersandInfo, tVersandList.Count);

                foreach (var tVersand in tVersandList)
                {
                    // The shipping postcode and order id go with each parcel.
                    var versandInfo = tVersand.ToVersandInfo(wawi, tLieferadresse.PLZ,
                        tBestellung.Id, Shop);
                    // Parcels already recorded in the unicorn store are left out, so each is
                    // reported once.
                    if (UVersand.Contains(unicorn, Shop, bestellung, versandInfo))
                    {
                        Log.ReleaseVerbose("{0} {1} {2} sent", bestellung,
                            lieferscheinVersandInfo,
                            versandInfo);
                        continue;
                    }

                    lieferscheinVersandInfo.VersandInfos.Add(versandInfo);
                    Log.ReleaseVerbose("{0} {1} {2} unsent", bestellung,
                        lieferscheinVersandInfo, versandInfo);
                }
                bestellVersandInfo.LieferscheinVersandInfos.Add(lieferscheinVersandInfo);
            }
        }

        // Starts as complete and turns false at the first short position. For example, 3 ordered
        // and 2 delivered make it incomplete. The `break` ends only the current order's loop, and
        // `Complete` never returns to true.
        bestellVersandInfo.Complete = true;
        foreach (var tBestellung in tBestellungen)
        {
            var currentBestellungId = tBestellung.Id;
            var tBestellposList = TBestellpos.GetByBestellungId(wawi, currentBestellungId, false, true).ToList();

            Log.ReleaseVerbose(
                $"{bestellung} tBestellposList #{tBestellposList.Count} [{tBestellposList.Map(pos => pos.Id).Implode(", ")}]");
            foreach (var tBestellpos in tBestellposList)
            {
                var bestellPosId = tBestellpos.Id;
                var artikelId = tBestellpos.Artikel_kArtikel;
                var anzahl = tBestellpos.Anzahl;

                var lieferscheinPosCount = TLieferscheinPos.GetAnzahlHack1(wawi, bestellPosId, currentBestellungId);
                var lieferscheinPosArtikelList = TLieferscheinPos.GetListBestellPosHack1(wawi, bestellPosId, currentBestellungId);
                
                Log.ReleaseVerbose($"{bestellung} Bestellpos {artikelId} Lieferscheine #{lieferscheinPosCount}");
                Log.ReleaseVerbose($"{bestellung} Bestellpos {artikelId} Lieferscheine [{string.Join(", ", lieferscheinPosArtikelList)}]");

                // The order counts as complete only if every line's quantity is covered by its
                // delivery note quantity across all split orders.
                if (anzahl <= lieferscheinPosCount)
                {
                    continue;
                }

                bestellVersandInfo.Complete = false;
                break;
            }
        }
    }

    /// <summary>
    /// Walks the chain of split orders from `parentId` until `GetById` finds nothing, and returns
    /// them in order with the parent first.
    /// </summary>
    private static List<TBestellung> GetSplitBestellungen(DatabaseConnector wawi, long parentId)
    {
        var bestellungen = new List<TBestellung>();
        var currentBestellung = TBestellung.GetById(wawi, parentId);
        while (currentBestellung != null)
        {
            bestellungen.Add(currentBestellung);
            currentBestellung = TBestellung.GetById(wawi, currentBestellung.SplitBestellung);
        }

        return bestellungen;
    }

    /// <summary>
    /// Collects wawi cancellations from the last `days` days for orders known in the unicorn store
    /// and not marked cancelled there. Each becomes a customer-requested cancellation listing the
    /// positions' articles and quantities.
    /// </summary>
    public override List<Storno> GetStorno(DatabaseConnector wawi, DatabaseConnector unicorn, int days)
    {
        var list = new List<Storno>();
        var canceledOrderList = TBestellung.GetStornoSinceDay(wawi, days);
        foreach (var tBestellung in canceledOrderList)
        {
            var order = UBestellung.GetByWawiId(unicorn, Shop, new Bestellung { WawiId = tBestellung.Id });
            // Matches only a non-null order whose `Canceled` is false.
            if (order is { Canceled: false })
            {
                var orderBestellung = new Bestellung
                {
                    ShopId = order.MarketplaceOrderId
                };
                foreach (var (wawiId, anzahl) in TBestellpos.GetArtikelIdAnzahlByBestellungId(
                    wawi, tBestellung.Id, true))
                {
                    // A position whose article row is missing yields null and is skipped.
                    var artikel = TArtikel2.GetById(wawi, wawiId)?.CreateArtikel(wawi, unicorn, Shop,
                        new List<Sprache> { Sprache.Deutsch }, new HashSet<Features>());
                    if (artikel != null)
                    {
                        // The shop's article id is set only when a unicorn mapping exists.
                        var uArtikel = UArtikel.GetFromWawiId(unicorn, Shop, artikel);
                        if (uArtikel != null)
                        {
                            artikel.ShopId = uArtikel.ShopArtId;
                        }

                        // The quantity is cast to long, so a fractional quantity is truncated.
                        artikel.Menge = (long)anzahl;
                        orderBestellung.Artikel.Add(artikel);
                    }
                }

                list.Add(new Storno(orderBestellung, StornoReason.KundenWunsch));
            }
        }

        return list;
    }

    public override void SetStorno(DatabaseConnector wawi, DatabaseConnector unicorn, Storno storno, string licence, string licenceMail)
    {
        // Tries the marketplace order id first and the order number second; an unknown order is
        // ignored.
        var order = UBestellung.GetByShopId(unicorn, Shop, storno.Bestellung) ??
                    UBestellung.GetByOrderNumber(unicorn, Shop, storno.Bestellung);
        if (order == null)
        {
            return;
        }

        var uCanceled = order.Canceled;
        var bCanceled = storno.Bestellung.BestellStatus == Status.Storniert;
        // Acts only when the marketplace reports a cancellation that the unicorn store has not
        // recorded yet.
        if (uCanceled || !bCanceled)
        {
            return;
        }

        try
        {
            var tBestellung = TBestellung.GetById(wawi, order.WawiOrderId);
            if (tBestellung != null)
            {
                // Marks the wawi order as cancelled when it exists; the unicorn record is marked
                // cancelled either way.
                tBestellung.Storno = 1;
                wawi.Save(tBestellung);
            }

            var bestellung = order.ToBestellung(unicorn, false);
            UBestellung.SetCanceled(unicorn, Shop, bestellung, true);
            // The statistic flag is stored only after a successful cancellation report; any
            // exception in this block is logged and ends the method.
            if (Statistic.SendCancelled(bestellung, licence))
            {
                UBestellung.SetStatistic(unicorn, Shop, bestellung, true);
            }
        }
        catch (Exception e)
        {
            Log.Warning(e);
        }
    }
}

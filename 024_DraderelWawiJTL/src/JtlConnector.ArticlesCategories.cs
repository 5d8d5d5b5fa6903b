/*
 * Reads articles and categories from the wawi database, turns them into the shared model objects,
 * and also finds or creates payment methods and fills in salutations. The article path has two
 * steps. The first GetArtikel overload runs filtered queries against the VStandardArtikel view to
 * collect ids, loads the TArtikel rows in bulk, and passes each row to the second overload, which
 * calls the supplied factory and the onArtikel callback. The category path loads rows from the
 * category structure view and indexes them by id. It then builds each category through
 * NewKategorie, which can build parents first through LoadOberkategorie; the two share one
 * TKategorie dictionary, one Kategorie dictionary and one result list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Sex;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Wawi.JTL
{
    public partial class JtlConnector
    {
        #region Artikel

        /// <summary>
        /// Runs in one of two modes. If query equals the marker string, it returns the active
        /// parent articles whose ids are flagged as errors for this shop, and maxCount,
        /// abArtikelWawiId, split and filterUnreleased play no part. Otherwise it returns up to
        /// maxCount active parent articles with ids above abArtikelWawiId. In both modes each row
        /// goes through the per-article overload, and an article that fails is logged and left out,
        /// so the result can be shorter than the id list.
        /// </summary>
        private List<Artikel> GetArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, List<Sprache> supportedLanguages, HashSet<Features> supportedFeatures, bool filterUnreleased, ModuloSplit split, long abArtikelWawiId, string query, Action<Artikel> onArtikel, int maxCount, Land steuerRelevantesLand, bool calledFromGui, Func<DatabaseConnector, DatabaseConnector, UShop, TArtikel, List<Sprache>, HashSet<Features>, int, Land, bool, Artikel> funcCreateArtikel)
        {
            // A value of -1 means no shop restriction. A non-negative ShopInsteadOfTrigger limits
            // both modes to articles linked to that shop id in tArtikelShop. If loading the
            // settings fails, the failure is only logged and trigger stays -1, so the queries run
            // without the restriction.
            long trigger = -1;
            try
            {
                var settings = ShopSettings.Load(unicorn, this.Shop);
                if (settings.ShopInsteadOfTrigger >= 0)
                {
                    trigger = settings.ShopInsteadOfTrigger;
                }
            }
            catch (Exception excep)
            {
                Log.Warning(excep, this.Shop);
            }

            if (query == "$#_DRADEREL_PLACEHOLDER_4_ERROR_ARTICLES_#$")
            {
                // Union drops duplicate ids, so an id flagged both on the article and on a variant
                // appears once. For example, {5} and {5, 8} give {5, 8}.
                var allArtIds = new List<long>();
                allArtIds = allArtIds.Union(UArtikel.GetAllErrorWawiArtIds(unicorn, this.Shop.Id)).ToList();
                allArtIds = allArtIds.Union(UVariant.GetAllErrorWawiArtIds(unicorn, this.Shop.Id)).ToList();
                if (allArtIds.Count == 0)
                {
                    return new List<Artikel>();
                }

                // VaterArtikel = 0 keeps only parent articles, so child articles are never
                // selected directly here.
                var sa = wawi.Select<VStandardArtikel>()
                    .ExplicitColumns(VStandardArtikel.Columns.Artikel)
                    .Where(VStandardArtikel.Columns.Aktiv, 'Y')
                    .Where(VStandardArtikel.Columns.VaterArtikel, "=", 0);

                if (trigger >= 0)
                {
                    try
                    {
                        sa.WhereRaw("AND", VStandardArtikel.Columns.Artikel, string.Format(
                            "IN (SELECT kArtikel from tArtikelShop where kShop = {0})", trigger));
                    }
                    catch (Exception excep)
                    {
                        Log.Warning(excep, this.Shop);
                    }
                }

                // Keeps only ids that are both active parents in the wawi and flagged as errors.
                // For example, error ids {3, 7, 9} and active ids {3, 9, 12} give {3, 9}.
                var artikelIds = sa.Execute().Select(x => x.Artikel).ToList().Intersect(allArtIds).ToList();
                List<TArtikel> arts;
                try
                {
                    // In this mode a failing bulk load is logged and treated as no articles, so
                    // the method returns an empty list instead of throwing. The same call in the
                    // normal mode further down lets the exception reach the caller.
                    arts = TArtikel.GetByIds(wawi, artikelIds);
                }
                catch (Exception ex)
                {
                    Log.ReleaseVerbose(ex);
                    arts = null;
                }

                if (arts == null || arts.Count == 0)
                {
                    return new List<Artikel>();
                }

                var erArtikel = new List<Artikel>();
                {
                    foreach (var tArtikel in arts)
                    {
                        List<Artikel> artikel;
                        try
                        {
                            // The per-article overload already handles NotSupportedException and
                            // ArgumentException, so this catch receives every other exception and
                            // skips only that article.
                            artikel = GetArtikel(wawi, unicorn, tArtikel, supportedLanguages, supportedFeatures, onArtikel,
                                steuerRelevantesLand, calledFromGui, funcCreateArtikel);
                        }
                        catch (Exception ex)
                        {
                            Log.ReleaseVerbose(ex);
                            artikel = null;
                        }
                        if (artikel != null)
                        {
                            erArtikel.AddRange(artikel);
                        }
                    }
                }
                return erArtikel;
            }

            // The query returns at most maxCount rows, all with ids above abArtikelWawiId, so a
            // caller can continue from a known id by passing it in again.
            var select = wawi.Select<VStandardArtikel>()
                .Select(maxCount)
                .ExplicitColumns(VStandardArtikel.Columns.Artikel)
                .Where(VStandardArtikel.Columns.Artikel, ">", abArtikelWawiId)
                .Where(VStandardArtikel.Columns.Aktiv, 'Y')
                .Where(VStandardArtikel.Columns.VaterArtikel, "=", 0);
            if (filterUnreleased)
            {
                // The "AND (" here and the "is null)" on the next line form one bracketed group:
                // release date not later than now, OR no release date. Articles without a release
                // date therefore count as released.
                select.Where("AND (", VStandardArtikel.Columns.Erscheinungsdatum, "<=", DateTime.Now)
                    .WhereRaw("OR", VStandardArtikel.Columns.Erscheinungsdatum, "is null)");
            }
            if (split != null)
            {
                // Keeps ids where id % Modulo equals split.Id. For example, Modulo 4 with Id 1
                // keeps 1, 5 and 9, so the work can be shared out among several splits.
                select.Where(VStandardArtikel.Columns.Artikel, string.Format("% {0} =", split.Modulo), split.Id);
            }
            if (query.HasContent() && query != "$#_DRADEREL_PLACEHOLDER_4_ERROR_ARTICLES_#$")
            {
                // Single quotes are doubled for the SQL literal, and the text may appear anywhere
                // in the name or article number. For example, O'Neil becomes LIKE '%O''Neil%'. The
                // ")" added on the OR line closes the group opened by "AND (".
                var queryWithPercentage = "LIKE '%" + query.Replace("'", "''") + "%'";
                select.WhereRaw("AND (", VStandardArtikel.Columns.Name, queryWithPercentage)
                    .WhereRaw("OR", VStandardArtikel.Columns.ArtNr, queryWithPercentage + ")");
            }

            if (trigger >= 0)
            {
                try
                {
                    // Applies the same shop restriction as the error mode. If building the clause
                    // fails, the failure is only logged and the query runs without the
                    // restriction.
                    select.WhereRaw("AND", VStandardArtikel.Columns.Artikel, string.Format(
                        "IN (SELECT kArtikel from tArtikelShop where kShop = {0})", trigger));
                }
                catch (Exception excep)
                {
                    Log.Warning(excep, this.Shop);
                }
            }

            var artikelIds1 = select.Execute().Select(x => x.Artikel).ToList();

            // Returns early so that GetByIds is never called with an empty id list.
            if (artikelIds1.Count == 0)
            {
                return new List<Artikel>();
            }

            var arts1 = TArtikel.GetByIds(wawi, artikelIds1);
            var artikel1 = new List<Artikel>();
            {
                foreach (var tArtikel in arts1)
                {
                    List<Artikel> artikel;
                    try
                    {
                        artikel = GetArtikel(wawi, unicorn, tArtikel, supportedLanguages, supportedFeatures, onArtikel, steuerRelevantesLand, calledFromGui, funcCreateArtikel);
                    }
                    catch (Exception ex)
                    {
                        Log.ReleaseVerbose(ex);
                        artikel = null;
                    }
                    if (artikel != null)
                    {
                        artikel1.AddRange(artikel);
                    }
                }
            }
            return artikel1;
        }

        /// <summary>
        /// Calls the factory with a fixed 99 as its int argument, times that call, and for a
        /// non-null result calls onArtikel first and then adds the article. The returned list
        /// therefore holds at most one article. It is empty when the factory returns null or throws
        /// NotSupportedException or ArgumentException, which are logged with the ArtNr. Any other
        /// exception reaches the calling loop.
        /// </summary>
        private List<Artikel> GetArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, TArtikel tArtikel, List<Sprache> supportedLanguages, HashSet<Features> supportedFeatures, Action<Artikel> onArtikel, Land steuerRelevantesLand, bool calledFromGui, Func<DatabaseConnector, DatabaseConnector, UShop, TArtikel, List<Sprache>, HashSet<Features>, int, Land, bool, Artikel> createArtikel)
        {
            var result = new List<Artikel>();
            try
            {
                var watch = new Stopwatch();
                watch.Start();
                var erArtikel = createArtikel.Invoke(wawi, unicorn, this.Shop, tArtikel, supportedLanguages, supportedFeatures, 99, steuerRelevantesLand, calledFromGui);
                watch.Stop();
                if (erArtikel != null)
                {
                    // onArtikel runs inside the try. If it throws ArgumentException or
                    // NotSupportedException, the article is not added and no timing line is
                    // logged.
                    onArtikel(erArtikel);
                    result.Add(erArtikel);
                    Log.Info($"Read artikel {erArtikel.Name} for shop {this.Shop.Name} in {watch.Elapsed.TotalSeconds:F2} seconds");
                }
            }
            catch (NotSupportedException ex)
            {
                Log.Warning($"Artikel ({tArtikel.ArtNr}) not supported: {ex.Message}");
            }
            catch (ArgumentException ex)
            {
                Log.Warning($"Artikel ({tArtikel.ArtNr}) not valid: {ex.Message}");
            }
            return result;
        }

        /// <summary>
        /// Delegates entirely to TArtikel.LoadVakos and passes this connector's Shop as the shop.
        /// </summary>
        public virtual void LoadVakos(DatabaseConnector wawi, DatabaseConnector unicorn, Artikel artikel, HashSet<Features> supportedFeatures, Action<VakoArtikel> onVako, ShopSettings shopSettings, Land steuerRelevantesLand, List<Sprache> supportedLanguages)
        {
            TArtikel.LoadVakos(wawi, unicorn, this.Shop, artikel, onVako, supportedFeatures, shopSettings, steuerRelevantesLand, supportedLanguages);
        }

        #endregion

        #region Kategorie

        public virtual long GetKategorieCount(DatabaseConnector wawi)
        {
            return Views.VKategorieStruktur.GetKategorieCount(wawi);
        }

        public virtual long GetChildrenCount(DatabaseConnector wawi, Kategorie parentKategorie)
        {
            return Views.VKategorieStruktur.GetChildrenCount(wawi, parentKategorie.WawiId);
        }

        /// <summary>
        /// Loads only the direct children of parentKategorie and builds them with recursive set to
        /// false, so OberKategorie is not set on the results. onLoadet is called for each category
        /// created, and onProcessed receives a running count of successful calls.
        /// </summary>
        public virtual List<Kategorie> GetChildrenKategorien(DatabaseConnector wawi, DatabaseConnector unicorn, Kategorie parentKategorie, Action<long> onProcessed, ShopSettings shopSettings, Action<Kategorie> onLoadet)
        {
            var kategorieList = new List<Kategorie>();
            Log.Info("Start loading categories from wawi db for shop {0}", this.Shop.Name);
            var tKategorieList = new List<TKategorie>();
            var vKategories = Views.VKategorieStruktur.GetChildren(wawi, parentKategorie.WawiId);
            if (vKategories.Count > 0)
            {
                tKategorieList.AddRange(vKategories.Select(x => x.ToTKategorie()));
            }

            Log.Info("Got {0} categories from wawi db for shop {1}, start process categories", tKategorieList.Count, this.Shop.Name);
            var tKategoriesById = new Dictionary<long, TKategorie>();
            // The index is complete before any category is built, so parent lookups find every row
            // loaded in this call whatever the order. If an id appears twice, the later row wins.
            foreach (var tKategorie in tKategorieList)
            {
                tKategoriesById[tKategorie.Id] = tKategorie;
            }

            var kategoriesById = new Dictionary<long, Kategorie>();
            long processed = 0;
            foreach (var tKategorie in tKategorieList)
            {
                Log.Info("Processing Category {0} for shop {1}", tKategorie.Id, this.Shop.Name);
                try
                {
                    // A category that throws ArgumentException is skipped silently, and
                    // onProcessed is not called for it.
                    this.NewKategorie(wawi, unicorn, tKategorie, tKategoriesById, kategoriesById, kategorieList, this.Shop, false, shopSettings, onLoadet);
                    onProcessed(++processed);
                }
                catch(ArgumentException) { }
            }

            return kategorieList;
        }

        /// <summary>
        /// Loads every category with recursive set to true, so each result is linked to its parent
        /// chain. Categories whose chain reaches a parent missing from the loaded rows are left
        /// out.
        /// </summary>
        public virtual List<Kategorie> GetKategorien(DatabaseConnector wawi, DatabaseConnector unicorn, Action<long> onProcessed, ShopSettings shopSettings)
        {
            var kategorieList = new List<Kategorie>();
            Log.Info("Start loading categories from wawi db for shop {0}", this.Shop.Name);
            var tKategorieList = new List<TKategorie>();
            var vKategories = Views.VKategorieStruktur.GetAll(wawi);
            if (vKategories.Count > 0)
            {
                tKategorieList.AddRange(vKategories.Select(x => x.ToTKategorie()));
            }

            Log.Info("Got {0} categories from wawi db for shop {1}, start process categories", tKategorieList.Count, this.Shop.Name);
            var tKategoriesById = new Dictionary<long, TKategorie>();
            foreach (var tKategorie in tKategorieList)
            {
                tKategoriesById[tKategorie.Id] = tKategorie;
            }

            var kategoriesById = new Dictionary<long, Kategorie>();
            long processed = 0;
            foreach (var tKategorie in tKategorieList)
            {
                Log.Info("Processing Category {0} for shop {1}", tKategorie.Id, this.Shop.Name);
                try
                {
                    // A category that was already built as the parent of an earlier one returns at
                    // once inside NewKategorie, but it still counts here as processed.
                    this.NewKategorie(wawi, unicorn, tKategorie, tKategoriesById, kategoriesById, kategorieList, this.Shop, true, shopSettings, _ => {});
                    onProcessed(++processed);
                }
                catch (ArgumentException) { }
            }

            return kategorieList;
        }

        #endregion

        #region Exists

        public virtual bool Exists(DatabaseConnector wawi, Artikel artikel)
        {
            return TArtikel.Exists(wawi, artikel.WawiId, true);
        }

        public virtual bool Exists(DatabaseConnector wawi, Kategorie kategorie)
        {
            return TKategorie.Exists(wawi, kategorie.WawiId, true);
        }

        public virtual bool Exists(DatabaseConnector wawi, DatabaseConnector unicorn, ArtikelAttribut attribut)
        {
            return TAttribut.GetById(wawi, attribut.WawiId) != null;
        }

        #endregion

        #region Kategorien Helper

        /// <summary>
        /// Creates a Draderel.Common.Interface.Kategorie from a Draderel.Wawi.JTL.NewTable.TKategorie
        /// The result is added to the list and put in the dictionary kategorien to avoid processing the same object twice
        /// </summary>
        /// <param name="wawi">Database connector</param>
        /// <param name="unicorn">Database connector</param>
        /// <param name="tKategorie">Category from JTL DB</param>
        /// <param name="tKategorien">Dictonary containing all Draderel.Wawi.JTL.NewTable.TKategorie indexed by kategorieIds</param>
        /// <param name="kategorien">Dictonary containing all Draderel.Common.Interface.Kategorie indexed by kategorieIds</param>
        /// <param name="kategorieList">List to add the created Draderel.Common.Interface.Kategorie instance</param>
        /// <param name="shop">Shop to use</param>
        /// <param name="recursive">True if Oberkategorie is wanted.</param>
        private void NewKategorie(DatabaseConnector wawi, DatabaseConnector unicorn, TKategorie tKategorie, Dictionary<long, TKategorie> tKategorien, Dictionary<long, Kategorie> kategorien, List<Kategorie> kategorieList, UShop shop, bool recursive, ShopSettings shopSettings, Action<Kategorie> onLoadet)
        {
            Console.WriteLine("NewKategorie");
            // Stops a second build of a category that was made earlier in the loop or as a parent
            // during recursion, so each id is added to kategorieList at most once.
            if (kategorien.ContainsKey(tKategorie.Id))
                return;

            var kategorie = tKategorie.CreateKategorie(wawi, unicorn, shop, shopSettings);
            // Uses UnicornSort when it is positive and otherwise the wawi id. For example, sort 0
            // with id 42 gives position 42.
            kategorie.KategoriePosition = tKategorie.UnicornSort > 0 ? tKategorie.UnicornSort : Convert.ToInt32(tKategorie.Id);

            // Registered before loading the parent so recursion never recreates this category; if
            // the parent then fails, the entry is removed from the dictionary again and is not
            // added to the list.
            kategorien[tKategorie.Id] = kategorie;

            if (recursive)
            {
                try
                {
                    this.LoadOberkategorie(wawi, unicorn, tKategorie, tKategorien, kategorien, kategorieList, shop, kategorie, shopSettings);
                }
                catch (ArgumentException)
                {
                    // The entry is removed and the exception rethrown at every level of the chain.
                    // For a chain A→B→C where C's parent is missing, C, B and A are all removed
                    // and the caller's catch skips A. B and C are tried again, and fail again,
                    // when the loop reaches them.
                    kategorien.Remove(tKategorie.Id);
                    throw;
                }
            }


            // The category is added only after its parent chain has succeeded. A parent built
            // during the recursion is therefore added before its child.
            kategorieList.Add(kategorie);
            onLoadet(kategorie);
        }

        /// <summary>
        /// Loads the Oberkategorie for a category and attaches it to the kategorie
        /// </summary>
        /// <param name="wawi">Database connector</param>
        /// <param name="unicorn">Database connector</param>
        /// <param name="tKategorie">Category from JTL DB</param>
        /// <param name="tKategorien">Dictonary containing all Draderel.Wawi.JTL.NewTable.TKategorie indexed by kategorieIds</param>
        /// <param name="kategorien">Dictonary containing all Draderel.Common.Interface.Kategorie indexed by kategorieIds</param>
        /// <param name="kategorieList">List to add the created Draderel.Common.Interface.Kategorie instance</param>
        /// <param name="shop">Shop to use</param>
        /// <param name="kategorie">Draderel.Common.Interface.Kategorie that gets Draderel.Common.Interface.Kategorie to which OberKategorieId points.</param>
        private void LoadOberkategorie(DatabaseConnector wawi, DatabaseConnector unicorn, TKategorie tKategorie, Dictionary<long, TKategorie> tKategorien, Dictionary<long, Kategorie> kategorien, List<Kategorie> kategorieList, UShop shop, Kategorie kategorie, ShopSettings shopSettings)
        {
            Console.WriteLine("LoadOberkategorie");
            var oberKategorieId = tKategorie.OberKategorie;
                
            // A parent id of zero or below means a top-level category, so OberKategorie stays
            // unset.
            if (oberKategorieId <= 0)
                return;

            if (!tKategorien.ContainsKey(oberKategorieId)) //not a real error, oberKategorie is probably not activ for shop or geloescht = 1
                throw new ArgumentException("Inactive Oberkategorie");

            // A parent that has not been built yet is built recursively with a no-op onLoadet, so
            // parents reached only through recursion are never passed to the caller's callback.
            if (!kategorien.ContainsKey(oberKategorieId))
            {
                NewKategorie(wawi, unicorn, tKategorien[oberKategorieId], tKategorien, kategorien, kategorieList, shop, true, shopSettings, oberkat =>{ });
            }

            // The parent is linked as found in the dictionary. If the parent is still being built
            // higher up the recursion, as in a cyclic chain, it is linked before it has been added
            // to the list.
            kategorie.OberKategorie = kategorien[oberKategorieId];
        }
        #endregion

        /// <summary>
        /// Finds a payment method by name and debit flag. If none exists, it inserts a new active,
        /// non-standard method with priority 1. An empty name logs a warning and returns null
        /// without touching the database.
        /// </summary>
        private static TZahlungsart GetZahlungsart(DatabaseConnector wawi, string zahlungsart, bool isLastschrift)
        {
            if (zahlungsart.IsNullOrEmpty())
            {
                Log.Warning("Achtung, eine Zahlungsart mit leerem Namen kann nicht angelegt werden.");
                return null;
            }

            var tZahlungsart = TZahlungsart.GetByNameAndIsLastschrift(wawi, zahlungsart, isLastschrift);

            if (tZahlungsart == null)
            {
                tZahlungsart = new TZahlungsart
                {
                    Name = zahlungsart,
                    Lastschrift = Convert.ToByte(isLastschrift),
                    Prioritaet = 1,
                    MahnwesenAktiv = 0,
                    MatchingOptionen = 0,
                    IstStandard = 0,
                    Aktiv = 1
                };
                wawi.Insert(tZahlungsart);
            }

            // For the four Amazon payment names the method must deliver before payment, so
            // AusliefernVorZahlung is set to 1. The database is written only when the value
            // differs. A failed update is only logged, and the returned object still holds 1 in
            // memory.
            if (zahlungsart.Equals(Zahlungsart.AMAZON_PAYMENTS_PREMIUM.ToString()) ||
                zahlungsart.Equals(Zahlungsart.AMAZON_PAYMENTS.ToString()) ||
                zahlungsart.Equals(Zahlungsart.AMAZON_CV2.ToString()) ||
                zahlungsart.Equals(Zahlungsart.AMAZON.ToString()))
            {
                if (tZahlungsart.AusliefernVorZahlung != 1)
                {
                    tZahlungsart.AusliefernVorZahlung = 1;
                    try
                    {
                        wawi.Update(tZahlungsart).Execute();
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex);
                    }
                }
            }

            return tZahlungsart;
        }

        /// <summary>
        /// Returns the name under which the payment method is stored in the wawi, and the payment
        /// string that goes with it. When UseZahlungsartFromMarketplace is off, both values are the
        /// marketplace. Otherwise, an enum name matching the marketplace (ignoring case) gives
        /// (enum name, marketplace). ZahlungsartWawi gives (enum name, enum name).
        /// MarketplaceNameZahlungsartWawi gives, for marketplace M and enum name Z, ("M: Z", Z).
        /// Any other setting gives the marketplace twice.
        /// </summary>
        private static (string wawiZahlungsartName, string zahlungsartOriginal) GetZahlungsartenStrings(string marketplace, ShopSettings settings,
            Zahlungsart enumZahlungsart)
        {
            string useZa;
            string useMpString;
            if (!settings.UseZahlungsartFromMarketplace)
            {
                useZa = marketplace;
                useMpString = marketplace;
            }
            else
            {
                var zaEnum = new ZahlungsartEinstellung(enumZahlungsart).Name;
                if (enumZahlungsart.ToString().Equals(marketplace, StringComparison.OrdinalIgnoreCase))
                {
                    useZa = zaEnum;
                    useMpString = marketplace;
                }
                else if (settings.Zahlungsart == (int) ZahlungsartEnum.ZahlungsartWawi)
                {
                    useZa = zaEnum;
                    useMpString = zaEnum;
                }
                else if (settings.Zahlungsart == (int) ZahlungsartEnum.MarketplaceNameZahlungsartWawi)
                {
                    useZa = marketplace + ": " + zaEnum;
                    useMpString = zaEnum;
                }
                else
                {
                    useZa = marketplace;
                    useMpString = marketplace;
                }
            }

            // These renames apply only to the first value and need an exact, case-sensitive match,
            // so a combined value such as "Tradoria: Z" is left unchanged.
            if (useZa.Equals("MeinPaket"))
            {
                useZa = "Allyouneed";
            }

            if (useZa.Equals("Tradoria"))
            {
                useZa = "Rakuten";
            }

            if (useZa.Equals("Hitmeister") || useZa.Equals("Real"))
            {
                useZa = "Kaufland";
            }

            return (useZa, useMpString);
        }

        /// <summary>
        /// Fills in an empty Anrede from the gender and leaves an Anrede that is already present
        /// unchanged. A null address is ignored.
        /// </summary>
        private static void CheckAnrede(DatabaseConnector unicorn, Anschrift anschrift)
        {
            if (anschrift == null)
                return;

            if (anschrift.Anrede.HasContent()) 
                return;

            if (anschrift.Geschlecht == Geschlecht.Undefined)
            {
                // The gender derived from the first name is written back, so the address keeps the
                // derived Geschlecht as well as the salutation.
                anschrift.Geschlecht = Sex.GetSex(unicorn, anschrift.Vorname);
            }

            switch (anschrift.Geschlecht)
            {
                // A gender that is still undefined after the lookup gives an empty salutation
                // rather than a guess.
                case Geschlecht.Undefined:
                    anschrift.Anrede = string.Empty;
                    break;
                case Geschlecht.Male:
                    anschrift.Anrede = "Herr";
                    break;
                case Geschlecht.Female:
                    anschrift.Anrede = "Frau";
                    break;
                default:
                    // Any Geschlecht value besides the three handled ones throws here.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}

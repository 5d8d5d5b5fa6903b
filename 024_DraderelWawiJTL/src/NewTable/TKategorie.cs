/*
 * Reads JTL-Wawi categories from the tkategorie table and turns them into shop Kategorie objects:
 * one at a time, as parent chains, as child lists or as a recursive tree. Most public builders
 * first compare the Wawi version from TVersion with JtlConnector.MinVersion, and hand the whole
 * call to TKategorie2 when it is lower. Otherwise ShopSettings.UseKategorieSort chooses the
 * source: rows from the VKategorieStruktur view converted with ToTKategorie, or rows read from
 * this table through the connector's cached queries. Every resulting row passes through
 * CreateKategorieFlat, which adds attributes, language texts, the active flag and per-shop
 * settings from the unicorn connector. CreateKategorie also attaches the parent chain and an
 * active-child count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;
using Draderel.Wawi.JTL.Table;
using Draderel.Wawi.JTL.Views;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TKategorie : WawiTable
    {
        #region Columns

        /// <summary>
        /// Column slots of a row. Each member is cast to int and used as the index into the row's
        /// values, and RegisterColumns ties each one to its database column name.
        /// </summary>
        private enum Columns
        {
            ID,
            OberKategorie,
            UnicornSort,
            Aktiv
        }

        #endregion

        #region TableInfo

        /// <inheritdoc />
        public TKategorie()
            : base(typeof(Columns))
        {
        }

        /// <inheritdoc />
        public override string TableName => "tkategorie";
        /// <summary>
        /// Five-minute lifetime reported to the base class for cached data of this table.
        /// </summary>
        public override TimeSpan CacheLifetime => TimeSpan.FromMinutes(5);

        #endregion

        #region Properties

        /// <summary>
        /// kOberKategorie
        /// </summary>
        public int OberKategorie
        {
            // Read through GetValue<int>. A value of 0 means no parent: LoadOberkat only follows
            // values above 0, and the root queries select parent 0.
            get => GetValue<int>((int)Columns.OberKategorie);
            set => this[(int)Columns.OberKategorie] = value;
        }

        /// <summary>
        /// nSort
        /// </summary>
        public int UnicornSort
        {
            // A positive value becomes KategoriePosition in CreateKategorieFlat; zero or less
            // falls back to the category id.
            get => GetValue<int>((int)Columns.UnicornSort);
            set => this[(int)Columns.UnicornSort] = value;
        }

        /// <summary>
        /// cAktiv
        /// </summary>
        public string Aktiv
        {
            // Read with an as-cast, so a non-string value comes back as null. Callers treat
            // anything other than exactly "Y" as inactive.
            get => this[(int)Columns.Aktiv] as string;
            set => this[(int)Columns.Aktiv] = value;
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        protected override void RegisterColumns()
        {
            // Binds each slot to its tkategorie column name. Queries below filter by slot, for
            // example Where(Columns.OberKategorie, ...) on kOberKategorie.
            RegisterColumn((int)Columns.ID, "kKategorie");
            RegisterColumn((int)Columns.OberKategorie, "kOberKategorie");
            RegisterColumn((int)Columns.UnicornSort, "nSort");
            RegisterColumn((int)Columns.Aktiv, "cAktiv");
        }

        /// <summary>
        /// Ids of zero or below return null without building a query. Otherwise it returns the
        /// first row of a cached select filtered on kKategorie.
        /// </summary>
        public static TKategorie GetById(DatabaseConnector wawi, long id)
        {
            if (id <= 0)
            {
                return null;
            }

            return wawi.CachedExecuteFirst<TKategorie>(
                wawi.Select<TKategorie>()
                    .Where(Columns.ID, id));
        }

        /// <summary>
        /// Reuses GetById, so it shares that lookup's cache. With onlyActive the row must also have
        /// cAktiv exactly "Y"; a row with "N" exists but fails this check.
        /// </summary>
        public static bool Exists(DatabaseConnector wawi, long id, bool onlyActive = false)
        {
            if (id <= 0)
            {
                return false;
            }

            var category = GetById(wawi, id);

            return category != null && (!onlyActive || category.Aktiv == "Y");
        }


        /// <summary>
        /// A null list throws ArgumentNullException, and an empty one returns a new empty list
        /// without building a WHERE IN. Otherwise one cached select loads every matching row.
        /// </summary>
        public static List<TKategorie> GetByIds(DatabaseConnector wawi, List<long> ids)
        {
            if (ids == null)
            {
                throw new ArgumentNullException(nameof(ids));
            }

            if (ids.Count == 0)
            {
                return new List<TKategorie>();
            }

            return wawi
                .CachedExecute<TKategorie>(wawi.Select<TKategorie>()
                    .WhereIn(Columns.ID, ids));
        }


        /// <summary>
        /// Returns null when parentKategorieWawiId is below zero; parent 0 yields the root
        /// categories.
        /// </summary>
        private static List<TKategorie> GetChildren(DatabaseConnector wawi, long parentKategorieWawiId)
        {
            var children = GetByOberKategorie(wawi, parentKategorieWawiId);

            // Materialises the cached result so callers get a List and can check Count. The null
            // returned for a negative parent passes straight through.
            return children?.ToList();
        }

        /// <summary>
        /// Negative parent ids return null rather than an empty sequence. Parent 0 selects the rows
        /// whose kOberKategorie is 0, which are the roots.
        /// </summary>
        private static IEnumerable<TKategorie> GetByOberKategorie(DatabaseConnector wawi, long parentId)
        {
            if (parentId < 0)
            {
                return null;
            }

            return wawi
                .CachedExecute<TKategorie>(wawi.Select<TKategorie>()
                    .Where(Columns.OberKategorie, parentId));
        }

        /// <summary>
        /// Counts only active children ("Y"); a parent id of 0 is queried as is.
        /// </summary>
        public static long GetChildrenCount(DatabaseConnector wawi, long parentKategorieWawiId)
        {
            // Builds a COUNT over kKategorie with 0L as the default result. It is restricted to
            // rows with cAktiv 'Y' under the given kOberKategorie, so inactive children never add
            // to the count.
            return wawi.CachedExecute<TKategorie>(wawi.AggregateFunction<TKategorie>(0L).Count(Columns.ID)
                .Where(Columns.Aktiv, 'Y')
                .Where(Columns.OberKategorie, parentKategorieWawiId));
        }

        /// <summary>
        /// Wraps the given category in a new root node and fills it through AddChildren, which
        /// repeats the version check itself.
        /// </summary>
        public static Node<Kategorie> GetChildrenTree(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Kategorie kategorie, ShopSettings shopSettings)
        {
            var version = TVersion.GetVersion(wawi, shop);
            if (version < JtlConnector.MinVersion)
            {
                return TKategorie2.GetChildrenTree(wawi, unicorn, shop, kategorie);
            }

            return AddChildren(wawi, unicorn, shop, new Node<Kategorie>(kategorie), shopSettings);
        }

        /// <summary>
        /// Builds the tree depth-first. Each child is created flat, appended to node.Children, and
        /// filled by a recursive call before the next sibling is handled, so the returned node
        /// holds the whole subtree in source order. Recursion stops at categories without children,
        /// and every call repeats the TVersion lookup.
        /// </summary>
        public static Node<Kategorie> AddChildren(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Node<Kategorie> node, ShopSettings shopSettings)
        {
            var version = TVersion.GetVersion(wawi, shop);
            if (version < JtlConnector.MinVersion)
            {
                return TKategorie2.AddChildren(wawi, unicorn, shop, node);
            }

            var parentId = node.Value.WawiId;

            List<TKategorie> children = new List<TKategorie>();
            if (shopSettings.UseKategorieSort)
            {
                // With custom sort the children come from VKategorieStruktur in the view's order.
                var subCats = VKategorieStruktur.GetChildren(wawi, parentId);
                if (subCats.Count > 0)
                {
                    // Converting each view entry with ToTKategorie lets the loop below treat view
                    // rows and table rows alike.
                    subCats.ForEach(vKat => { children.Add(vKat.ToTKategorie()); });
                }
            }
            else
            {
                // Null when parentId is below zero; the null check below covers that.
                children = GetChildren(wawi, parentId);
            }

            if (children != null)
            {
                foreach (var subCat in children)
                {
                    // Only the flat form is built here, without a parent chain or subcategory
                    // count; the tree itself holds the hierarchy.
                    var newChildren = new Node<Kategorie>(subCat.CreateKategorieFlat(wawi, unicorn, shop, shopSettings));

                    node.Children.Add(newChildren);

                    AddChildren(wawi, unicorn, shop, newChildren, shopSettings);
                }
            }

            return node;
        }


        /// <summary>
        /// Returns the direct children of kategorie as flat Kategorie objects. In the table path, a
        /// null or empty child list gives an empty list.
        /// </summary>
        public static List<Kategorie> GetChildren(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop,
            Kategorie kategorie, ShopSettings shopSettings)
        {
            var version = TVersion.GetVersion(wawi, shop);
            if (version < JtlConnector.MinVersion)
            {
                return TKategorie2.GetChildren(wawi, unicorn, shop, kategorie);
            }

            if (shopSettings.UseKategorieSort)
            {
                var subCats = VKategorieStruktur.GetChildren(wawi, kategorie.WawiId);

                return subCats
                    .Select(x => x.ToTKategorie())
                    .Select(x => x.CreateKategorieFlat(wawi, unicorn, shop, shopSettings)).ToList();
            }

            var children = GetChildren(wawi, kategorie.WawiId);
            if (children == null || children.Count == 0)
            {
                return new List<Kategorie>();
            }

            return children.Map(tKategorie => tKategorie.CreateKategorieFlat(wawi, unicorn, shop, shopSettings));
        }
        /// <summary>
        /// Root categories are the ones under parent id 0 in both sources. Each is built flat,
        /// without a parent chain or count.
        /// </summary>
        public static List<Kategorie> GetRootKategorien(DatabaseConnector wawi, DatabaseConnector unicorn,
            UShop shop, ShopSettings shopSettings)
        {
            var version = TVersion.GetVersion(wawi, shop);
            if (version < JtlConnector.MinVersion)
            {
                return TKategorie2.GetRootKategorien(wawi, unicorn, shop);
            }

            if (shopSettings.UseKategorieSort)
            {
                List<TKategorie> res1 = new List<TKategorie>();
                var subCats = VKategorieStruktur.GetChildren(wawi, 0);
                if (subCats.Count > 0)
                {
                    subCats.ForEach(vKat => { res1.Add(vKat.ToTKategorie()); });
                }
                return res1
                    .Map(tKategorie => tKategorie.CreateKategorieFlat(wawi, unicorn, shop, shopSettings));
            }

            // Without custom sort the categories with parent 0 are read from this table.
            var children = GetChildren(wawi, 0);
            if (children == null || children.Count == 0)
            {
                return new List<Kategorie>();
            }

            return children
                .Map(tKategorie => tKategorie.CreateKategorieFlat(wawi, unicorn, shop, shopSettings));
        }

        /// <summary>
        /// Looks up the article ids linked to the category in tkategorieartikel and passes them
        /// through TArtikel.GetIdsByIds. It yields Artikel objects with only WawiId set; the Select
        /// is lazy, so the objects are created as the caller enumerates.
        /// </summary>
        public static IEnumerable<Artikel> GetArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Kategorie kategorie)
        {
            var version = TVersion.GetVersion(wawi, shop);
            if (version < JtlConnector.MinVersion)
            {
                return TKategorie2.GetArtikel(wawi, unicorn, shop, kategorie);
            }

            var tkategorieartikelIds = TKategorieartikel.GetArtikelIdsByKategorieId(wawi, kategorie.WawiId);
            return TArtikel.GetIdsByIds(wawi, tkategorieartikelIds).Select(x => new Artikel
            {
                WawiId = x,
            });
        }

        /// <summary>
        /// Adds to artikel the categories linked to parent.WawiId, not to artikel's own id. Any
        /// category whose id is already in artikel.Kategorien is skipped.
        /// </summary>
        public static void AddKategorien(DatabaseConnector wawi, DatabaseConnector unicorn, Artikel artikel, UShop shop,
            Artikel parent, ShopSettings shopSettings)
        {
            var version = TVersion.GetVersion(wawi, shop);
            if (version < JtlConnector.MinVersion)
            {
                TKategorie2.AddKategorien(wawi, unicorn, artikel, shop, parent);
                return;
            }
            
            var kategorieIds =
                TKategorieartikel.GetKategorieIdsByArtikelId(wawi, parent.WawiId);

            foreach (var id in kategorieIds)
            {
                TKategorie tKategorie = null;
                if (shopSettings.UseKategorieSort)
                {
                    // In the view path a failing lookup is logged through Log.ReleaseVerbose and
                    // that id is skipped, so the loop carries on with the rest.
                    try
                    {
                        var tmp = VKategorieStruktur.GetKategorie(wawi, id);
                        if (tmp != null)
                        {
                            tKategorie = tmp.ToTKategorie();
                        }
                    }
                    catch (Exception e)
                    {
                        Log.ReleaseVerbose(e);
                    }
                }
                else
                {
                    tKategorie = TKategorie.GetById(wawi, id);
                }

                // Each added entry is built with CreateKategorie, so it carries its parent chain
                // and active-child count.
                if (tKategorie != null && artikel.Kategorien.All(k => k.WawiId != tKategorie.Id))
                {
                    var kategorie = tKategorie.CreateKategorie(wawi, unicorn, shop, shopSettings);

                    artikel.Kategorien.Add(kategorie);
                }
            }
        }

        /// <summary>
        /// Overload without a parent article; it delegates unchanged to AddKategorienNew.
        /// </summary>
        public static void AddKategorien(DatabaseConnector wawi, DatabaseConnector unicorn, Artikel artikel, UShop shop,
            ShopSettings shopSettings)
        {
            AddKategorienNew(wawi, unicorn, artikel, shop, shopSettings);
        }

        /// <summary>
        /// Batch form of the parent overload, working on artikel's own id. It reads the category
        /// ids once, loads all rows in one call (view or GetByIds), then adds those whose id is not
        /// yet in artikel.Kategorien.
        /// </summary>
        public static void AddKategorienNew(DatabaseConnector wawi, DatabaseConnector unicorn, Artikel artikel, UShop shop,
            ShopSettings shopSettings)
        {
            var version = TVersion.GetVersion(wawi, shop);
            if (version < JtlConnector.MinVersion)
            {
                TKategorie2.AddKategorien(wawi, unicorn, artikel, shop);
                return;
            }
            var kategorieIds = TKategorieartikel.GetKategorieIdsByArtikelId(wawi, artikel.WawiId);

            List<TKategorie> kategories;
            if (shopSettings.UseKategorieSort)
            {
                kategories = VKategorieStruktur.GetMultipleKategorien(wawi, kategorieIds)
                    .ConvertAll(x => x.ToTKategorie());
            }
            else
            {
                kategories = TKategorie.GetByIds(wawi, kategorieIds);
            }
            // The Where filter runs lazily per element while the loop adds to artikel.Kategorien.
            // An id already added earlier in the same pass is therefore skipped as well.
            foreach (var k in kategories.Where(x => artikel.Kategorien.All(k => k.WawiId != x.Id)))
            {
                artikel.Kategorien.Add(k.CreateKategorie(wawi, unicorn, shop, shopSettings));
            }
        }

        /// <summary>
        /// Returns the parent of category wawiId, not the category itself, with that parent's own
        /// OberKategorie filled recursively up to the top. It returns null when wawiId has
        /// kOberKategorie 0, cannot be found, or names a missing parent. Example: for 5 under 3,
        /// and 3 under 0, it loads 5, builds 3, and the recursion for 3 finds no parent and returns
        /// null, so the result is category 3 with OberKategorie null.
        /// </summary>
        public static Kategorie LoadOberkat(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, long wawiId,
            ShopSettings shopSettings)
        {
            var version = TVersion.GetVersion(wawi, shop);
            if (version < JtlConnector.MinVersion)
            {
                return TKategorie2.LoadOberkat(wawi, unicorn, shop, wawiId);
            }

            TKategorie kategorie = null;
            if (shopSettings.UseKategorieSort)
            {
                // View lookup errors are swallowed, leaving kategorie null, so the method returns
                // null.
                try
                {
                    var tmp = VKategorieStruktur.GetKategorie(wawi, wawiId);
                    kategorie = tmp?.ToTKategorie();
                }
                catch
                {
                }
            }
            else
            {
                kategorie = GetById(wawi, wawiId);
            }

            if (kategorie != null && kategorie.OberKategorie > 0)
            {
                TKategorie oberKategorie = null;
                if (shopSettings.UseKategorieSort)
                {
                    try
                    {
                        var tmp = VKategorieStruktur.GetKategorie(wawi, kategorie.OberKategorie);
                        oberKategorie = tmp?.ToTKategorie();
                    }
                    catch
                    {
                    }
                }
                else
                {
                    oberKategorie = GetById(wawi, kategorie.OberKategorie);
                }
                if(oberKategorie != null)
                {
                    var kat = oberKategorie.CreateKategorie(wawi, unicorn, shop, shopSettings);
                    // Replaces the chain that CreateKategorie already set with the one loaded
                    // through this static recursion.
                    kat.OberKategorie = LoadOberkat(wawi, unicorn, shop, kat.WawiId, shopSettings);
                    return kat;
                }

                // Reached only when a parent id is set but no parent row was found; a warning is
                // logged and null is returned.
                Log.Warning($"Oberkategorie {kategorie.OberKategorie} for Kategorie {kategorie.Id} does not exist");
            }

            return null;
        }

        /// <summary>
        /// Instance form: builds this row's parent through CreateKategorie, whose own call to this
        /// method continues the chain upward. It returns null for kOberKategorie 0 or a missing
        /// parent.
        /// </summary>
        private Kategorie LoadOberkat(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings)
        {
            if (OberKategorie > 0)
            {
                TKategorie kategorie = null;
                if (shopSettings.UseKategorieSort)
                {
                    try
                    {
                        var tmp = VKategorieStruktur.GetKategorie(wawi, OberKategorie);
                        kategorie = tmp?.ToTKategorie();
                    }
                    catch
                    {
                    }
                }
                else
                {
                    kategorie = GetById(wawi, OberKategorie);
                }

                if(kategorie != null)
                {
                    var kat = kategorie.CreateKategorie(wawi, unicorn, shop, shopSettings);
                    return kat;
                }

                Log.Warning($"Oberkategorie {OberKategorie} for Kategorie {Id} does not exist");
            }

            return null;
        }
        /// <summary>
        /// The flat object is built first because CountOnlySubcategories reads its WawiId. The
        /// parent chain comes from the instance LoadOberkat.
        /// </summary>
        public Kategorie CreateKategorie(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings)
        {
            var result = CreateKategorieFlat(wawi, unicorn, shop, shopSettings);

            result.OberKategorie = LoadOberkat(wawi, unicorn, shop, shopSettings);
            result.SubCategoryCount = CountOnlySubcategories(wawi, shop, result, shopSettings);
            return result;
        }

        /// <summary>
        /// A category without OberKategorie is treated as the root level. SubCategories then gets
        /// the root list instead of the children of its own id.
        /// </summary>
        public static void LoadSubcategories(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Kategorie kategorie, ShopSettings shopSettings)
        {
            var version = TVersion.GetVersion(wawi, shop);
            if (version < JtlConnector.MinVersion)
            {
                TKategorie2.LoadSubcategories(wawi, unicorn, shop, kategorie);
                return;
            }

            kategorie.SubCategories = kategorie.OberKategorie == null
                ? GetRootKategorien(wawi, unicorn, shop, shopSettings)
                : GetChildren(wawi, unicorn, shop, kategorie, shopSettings);
        }

        /// <summary>
        /// Reads nSort for this row from VKategorieStruktur. The value -1 stands for not found, or
        /// for an exception that was logged.
        /// </summary>
        private int GetSort(DatabaseConnector wawi)
        {
            try
            {
                var fullKategorie = VKategorieStruktur.GetKategorie(wawi, Id);
                if (fullKategorie != null)
                {
                    return fullKategorie.UnicornSort;
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            return -1;
        }

        /// <summary>
        /// Builds a Kategorie without parent or count. Attributes come from TKategorieAttribut for
        /// the shop's marketplace, and the position from UnicornSort: nSort 0 with id 17 gives 17,
        /// while nSort 3 gives 3. Texts come from the first language row, followed by the active
        /// flag and the unicorn settings.
        /// </summary>
        private Kategorie CreateKategorieFlat(DatabaseConnector wawi, DatabaseConnector unicorn,
            UShop shop,
            ShopSettings shopSettings)
        {
            var marketplace = shop.Marketplace;

            var kategorie = new Kategorie(TKategorieAttribut.GetAttributes(wawi, marketplace, this))
                {
                    WawiId = Id,
                    KategoriePosition = UnicornSort > 0 ? UnicornSort : (int)Id
                };

            var katSprache = TKategorieSprache.GetFirstByKatergorieId(wawi, Id);

            if (katSprache != null)
            {
                kategorie.MultiName.ValueWawi = katSprache.Name;
                kategorie.MultiBeschreibung.ValueWawi = katSprache.Beschreibung;

                // Meta fields are skipped when NoMeta is set. An exception here is logged, and the
                // name and description already assigned are kept.
                try
                {
                    if (!shopSettings.NoMeta)
                    {
                        kategorie.MultiMetaTitle.ValueWawi = katSprache.TitleTag;
                        kategorie.MultiMetaKeywords.ValueWawi = katSprache.MetaKeywords;
                        kategorie.MultiMetaDesc.ValueWawi = katSprache.MetaDescription;
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }
            }

            // Only the exact string "Y" marks the category active; null and every other value give
            // false.
            kategorie.MultiAktiv.ValueWawi = Aktiv != null && Aktiv == "Y";

            // Settings loaded from the unicorn connector for this shop and category are applied
            // after all Wawi values are set.
            var katSetting = KategorieSettings.Load(unicorn, shop, kategorie);
            katSetting.Apply(kategorie);

            return kategorie;
        }

        /// <summary>
        /// Unlike CountOnlySubcategories, a category without OberKategorie is counted as the root
        /// level: parent 0 is queried instead of its own id.
        /// </summary>
        public static long CountSubcategories(DatabaseConnector wawi, UShop shop, Kategorie kategorie,
            ShopSettings shopSettings)
        {
            var version = TVersion.GetVersion(wawi, shop);

            if (version < JtlConnector.MinVersion)
            {
                return TKategorie2.CountSubcategories(wawi, kategorie);
            }

            long wawiId = 0;
            if (kategorie.OberKategorie != null)
            {
                wawiId = kategorie.WawiId;
            }

            if (!shopSettings.UseKategorieSort)
            {
                return GetChildrenCount(wawi, wawiId);
            }

            return VKategorieStruktur.GetChildrenCount(wawi, wawiId);
        }

        /// <summary>
        /// Always counts by the category's own WawiId. In the table path, only children with cAktiv
        /// 'Y' are counted, through GetChildrenCount.
        /// </summary>
        public static long CountOnlySubcategories(DatabaseConnector wawi, UShop shop, Kategorie kategorie,
            ShopSettings shopSettings)
        {
            var version = TVersion.GetVersion(wawi, shop);

            if (version < JtlConnector.MinVersion)
            {
                return TKategorie2.CountOnlySubcategories(wawi, kategorie);
            }

            if (!shopSettings.UseKategorieSort)
            {
                return GetChildrenCount(wawi, kategorie.WawiId);
            }

            return VKategorieStruktur.GetChildrenCount(wawi, kategorie.WawiId);
        }
        #endregion
    }
}

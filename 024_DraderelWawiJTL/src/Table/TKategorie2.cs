using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using TKategorieartikel = Draderel.Wawi.JTL.NewTable.TKategorieartikel;

namespace Draderel.Wawi.JTL.Table
{
    /// <summary>
    /// A category of inventories older than JtlConnector.MinVersion (tkategorie with its name and
    /// description in the row itself). Only active categories (cAktiv 'Y') are read.
    /// </summary>
    [Serializable]
    public sealed class TKategorie2 : WawiTable
    {
        public enum Columns
        {
            ID,
            OberKategorie,
            Name,
            Beschreibung,
            Sort,
            Aktiv
        }

        public TKategorie2() : base(typeof(Columns))
        {
        }

        public override string TableName => "tkategorie";

        public long OberKategorie
        {
            get => GetValue<long>((int)Columns.OberKategorie);
            set => this[(int)Columns.OberKategorie] = value;
        }

        public string Name
        {
            get => (string)this[(int)Columns.Name];
            set => this[(int)Columns.Name] = value;
        }

        public string Beschreibung
        {
            get => (string)this[(int)Columns.Beschreibung];
            set => this[(int)Columns.Beschreibung] = value;
        }

        public int Sort
        {
            get => GetValue<int>((int)Columns.Sort);
            set => this[(int)Columns.Sort] = value;
        }

        public string Aktiv
        {
            get => (string)this[(int)Columns.Aktiv];
            set => this[(int)Columns.Aktiv] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kKategorie");
            RegisterColumn((int)Columns.OberKategorie, "kOberKategorie");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Beschreibung, "cBeschreibung");
            RegisterColumn((int)Columns.Sort, "nSort");
            RegisterColumn((int)Columns.Aktiv, "cAktiv");
        }

        /// <summary>
        /// The category without its parent and children; the position is nSort, or the id when
        /// nSort is zero or below. The shop's category settings are applied.
        /// </summary>
        public Kategorie CreateKategorie(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop)
        {
            var kategorie = new Kategorie
            {
                WawiId = Id,
                KategoriePosition = Sort > 0 ? Sort : (int)Id
            };
            kategorie.MultiName.ValueWawi = Name;
            kategorie.MultiBeschreibung.ValueWawi = Beschreibung;
            kategorie.MultiAktiv.ValueWawi = Aktiv == "Y";
            KategorieSettings.Load(unicorn, shop, kategorie).Apply(kategorie);
            return kategorie;
        }

        #region static methods

        private static List<TKategorie2> GetAktiveChildren(DatabaseConnector wawi, long oberKategorieId)
        {
            return wawi.Select<TKategorie2>()
                .Where(Columns.Aktiv, "Y")
                .Where(Columns.OberKategorie, oberKategorieId)
                .OrderBy(Columns.Sort)
                .Execute();
        }

        private static TKategorie2 GetAktivById(DatabaseConnector wawi, long id)
        {
            return wawi.Select<TKategorie2>().Where(Columns.Aktiv, "Y").Where(Columns.ID, id).ExecuteFirst();
        }

        public static Node<Kategorie> GetChildrenTree(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Kategorie kategorie)
        {
            return AddChildren(wawi, unicorn, shop, new Node<Kategorie>(kategorie));
        }

        /// <summary>
        /// Adds the active children of the node's category, and theirs, below the node.
        /// </summary>
        public static Node<Kategorie> AddChildren(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Node<Kategorie> node)
        {
            foreach (var child in GetAktiveChildren(wawi, node.Value.WawiId))
            {
                var childNode = new Node<Kategorie>(child.CreateKategorie(wawi, unicorn, shop));
                node.Children.Add(childNode);
                AddChildren(wawi, unicorn, shop, childNode);
            }

            return node;
        }

        public static List<Kategorie> GetChildren(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Kategorie kategorie)
        {
            return GetAktiveChildren(wawi, kategorie.WawiId).Select(x => x.CreateKategorie(wawi, unicorn, shop)).ToList();
        }

        public static List<Kategorie> GetRootKategorien(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop)
        {
            return GetAktiveChildren(wawi, 0).Select(x => x.CreateKategorie(wawi, unicorn, shop)).ToList();
        }

        /// <summary>
        /// The articles of the category; only WawiId is set.
        /// </summary>
        public static IEnumerable<Artikel> GetArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Kategorie kategorie)
        {
            return TKategorieartikel.GetArtikelIdsByKategorieId(wawi, kategorie.WawiId).Select(x => new Artikel { WawiId = x });
        }

        /// <summary>
        /// Adds the active categories of the article (of the parent, when one is given) with their
        /// parents to the article's categories, each once.
        /// </summary>
        public static void AddKategorien(DatabaseConnector wawi, DatabaseConnector unicorn, Artikel artikel, UShop shop, Artikel parent = null)
        {
            foreach (var id in TKategorieartikel.GetKategorieIdsByArtikelId(wawi, (parent ?? artikel).WawiId))
            {
                if (artikel.Kategorien.Any(k => k.WawiId == id))
                    continue;

                var tKategorie = GetAktivById(wawi, id);
                if (tKategorie == null)
                    continue;

                var kategorie = tKategorie.CreateKategorie(wawi, unicorn, shop);
                kategorie.OberKategorie = LoadOberkat(wawi, unicorn, shop, tKategorie.OberKategorie);
                kategorie.SubCategoryCount = CountOnlySubcategories(wawi, kategorie);
                artikel.Kategorien.Add(kategorie);
            }
        }

        /// <summary>
        /// The active category with this id and its parents; null for 0, for an unknown or an
        /// inactive category.
        /// </summary>
        public static Kategorie LoadOberkat(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, long wawiId)
        {
            if (wawiId <= 0)
                return null;

            var tKategorie = GetAktivById(wawi, wawiId);
            if (tKategorie == null)
                return null;

            var kategorie = tKategorie.CreateKategorie(wawi, unicorn, shop);
            kategorie.OberKategorie = LoadOberkat(wawi, unicorn, shop, tKategorie.OberKategorie);
            return kategorie;
        }

        /// <summary>
        /// A category without OberKategorie is treated as a root, so its SubCategories are the
        /// root list and not its own children.
        /// </summary>
        public static void LoadSubcategories(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Kategorie kategorie)
        {
            kategorie.SubCategories = kategorie.OberKategorie == null
                ? GetRootKategorien(wawi, unicorn, shop)
                : GetChildren(wawi, unicorn, shop, kategorie);
        }

        private static long CountAktiveChildren(DatabaseConnector wawi, long oberKategorieId)
        {
            return wawi.AggregateFunction<TKategorie2>(0L)
                .Count(Columns.ID)
                .Where(Columns.Aktiv, "Y")
                .Where(Columns.OberKategorie, oberKategorieId)
                .Execute();
        }

        /// <summary>
        /// The number of active subcategories; for a category without OberKategorie the number of
        /// root categories.
        /// </summary>
        public static long CountSubcategories(DatabaseConnector wawi, Kategorie kategorie)
        {
            return CountAktiveChildren(wawi, kategorie.OberKategorie == null ? 0 : kategorie.WawiId);
        }

        /// <summary>
        /// The number of the category's own active subcategories.
        /// </summary>
        public static long CountOnlySubcategories(DatabaseConnector wawi, Kategorie kategorie)
        {
            return CountAktiveChildren(wawi, kategorie.WawiId);
        }

        #endregion
    }
}

/*
 * Maps the tkategorieartikel link table between articles and categories and answers the two
 * lookups across it: category ids for an article, and article ids for a category. Each lookup
 * reads one column with a cached select and returns the distinct ids as a new list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TKategorieartikel : WawiTable
    {
        #region Columns

        /// <summary>
        /// Slots cast to int as row value indices; RegisterColumns binds them to kKategorieArtikel,
        /// kArtikel and kKategorie.
        /// </summary>
        private enum Columns
        {
            ID,
            Artikel,
            Kategorie
        }

        #endregion

        #region TableInfo

        /// <inheritdoc />
        public TKategorieartikel()
            : base(typeof(Columns))
        {
        }

        /// <inheritdoc />
        public override string TableName => "tkategorieartikel";

        #endregion

        #region Properties

        /// <summary>
        /// kArtikel
        /// </summary>
        public long Artikel
        {
            get => GetValue<long>((int) Columns.Artikel);
            set => this[(int) Columns.Artikel] = value;
        }

        /// <summary>
        /// kKategorie
        /// </summary>
        public long Kategorie
        {
            get => GetValue<long>((int) Columns.Kategorie);
            set => this[(int) Columns.Kategorie] = value;
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.ID, "kKategorieArtikel");
            RegisterColumn((int) Columns.Artikel, "kArtikel");
            RegisterColumn((int) Columns.Kategorie, "kKategorie");
        }
        
        /// <summary>
        /// Ids of zero or below give an empty list without a query. Otherwise it selects only
        /// kKategorie for this article's rows and removes duplicates, so links to categories 4, 4
        /// and 9 yield [4, 9].
        /// </summary>
        public static List<long> GetKategorieIdsByArtikelId(DatabaseConnector wawi, long artikelId)
        {
            if (artikelId <= 0)
            {
                return new List<long>();
            }

                return
                    wawi
                    .CachedExecute<TKategorieartikel>(wawi.Select<TKategorieartikel>()
                            .ExplicitColumns(Columns.Kategorie)
                            .Where(Columns.Artikel, artikelId))
                    .Select(x => x.Kategorie)
                    .Distinct()
                        .ToList();
        }

        /// <summary>
        /// Mirror of GetKategorieIdsByArtikelId: it selects only kArtikel for the category's rows
        /// and returns the distinct ids, or an empty list for ids of zero or below.
        /// </summary>
        public static List<long> GetArtikelIdsByKategorieId(DatabaseConnector wawi, long kategorieId)
        {
            if (kategorieId <= 0)
            {
                return new List<long>();
            }

                return
                    wawi
                    .CachedExecute<TKategorieartikel>(wawi.Select<TKategorieartikel>()
                            .ExplicitColumns(Columns.Artikel)
                            .Where(Columns.Kategorie, kategorieId))
                    .Select(x => x.Artikel)
                    .Distinct()
                        .ToList();
        }

        #endregion
    }
}

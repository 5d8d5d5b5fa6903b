/*
 * Maps rows of the tArtikelSichtbarkeit table onto typed int properties, where each row links an
 * article, a customer group and a shop, and loads all rows for one article.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TArtikelSichtbarkeit : WawiTable
    {
        public TArtikelSichtbarkeit() : base(typeof(Columns)) { }

        public enum Columns { Artikel, KundenGruppe, Shop }

        public override string TableName { get => "tArtikelSichtbarkeit"; }

        /// <summary>
        /// HasId is false because the enum has no ID member and RegisterColumns registers no key
        /// column, so a row is described only by its three link columns.
        /// </summary>
        public override bool HasId { get => false; }

        public int Artikel
        {
            get => GetValue<int>((int) Columns.Artikel);
            set => this[(int) Columns.Artikel] = value;
        }

        public int KundenGruppe
        {
            get => GetValue<int>((int) Columns.KundenGruppe);
            set => this[(int) Columns.KundenGruppe] = value;
        }

        public int Shop
        {
            get => GetValue<int>((int) Columns.Shop);
            set => this[(int) Columns.Shop] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.Artikel, "kArtikel");
            RegisterColumn((int) Columns.KundenGruppe, "kKundenGruppe");
            RegisterColumn((int) Columns.Shop, "kShop");
        }

        /// <summary>
        /// Returns every row whose kArtikel equals artikelWawiId through the base CachedExecute
        /// helper. There is no guard on the id, so 0 or a negative value is still sent as a filter.
        /// The long parameter is compared against a column that the properties read back as int.
        /// </summary>
        public static List<TArtikelSichtbarkeit> GetFromArtikel(DatabaseConnector wawi, long artikelWawiId)
        {
            return CachedExecute(wawi, wawi.Select<TArtikelSichtbarkeit>().Where(Columns.Artikel, artikelWawiId));
        }
    }
}

/*
 * Maps tArtikelShop rows, which link an article key to a shop key with two text flags compared
 * against 'Y' and 'N', and resolves the shops an article is listed in. GetShopsByArtikel passes
 * the article's WawiId to a filtered query for distinct shop keys, then loads each shop through
 * TShop.Get and drops keys that give no shop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed partial class TArtikelShop : WawiTable
    {
        public TArtikelShop() : base(typeof(Columns))
        {
        }

        public enum Columns
        {
            Artikel = 0x00,
            Shop = 0x01,
            Inet = 0x02,
            DelInet = 0x03
        }

        public override bool HasId => false;

        public override string TableName => "tArtikelShop";

        public long Artikel
        {
            get { return GetValue<long>((int)Columns.Artikel); }
            set { this[(int)Columns.Artikel] = value; }
        }

        public long Shop
        {
            get { return GetValue<long>((int)Columns.Shop); }
            set { this[(int)Columns.Shop] = value; }
        }

        public string Inet
        {
            get { return this[(int)Columns.Inet] as string; }
            set { this[(int)Columns.Inet] = value; }
        }

        public string DelInet
        {
            get { return this[(int)Columns.DelInet] as string; }
            set { this[(int)Columns.DelInet] = value; }
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Shop, "kShop");
            RegisterColumn((int)Columns.Inet, "cInet");
            RegisterColumn((int)Columns.DelInet, "cDelInet");
        }

        /// <summary>
        /// Returns each shop key once, for rows of the article where DelInet is 'N' or Inet is 'Y'.
        /// The two raw fragments open and close one parenthesised group, which keeps the OR inside
        /// the article filter. Only the Shop column is fetched, and Distinct removes repeated keys.
        /// </summary>
        private static List<long> GetShopIdsByArtikelId(DatabaseConnector wawi, long artikelId)
        {
            return wawi.Select<TArtikelShop>()
                .Where(Columns.Artikel, artikelId)
                .WhereRaw("AND (", Columns.DelInet, " = 'N'")
                .WhereRaw("OR", Columns.Inet, " = 'Y')")
                .ExplicitColumns(Columns.Shop)
                .Execute()
                .Select(x => x.Shop)
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// The list follows the order of the distinct shop keys. A key for which TShop.Get returns
        /// null is skipped rather than kept as a null entry, so the list can be shorter than the
        /// number of keys.
        /// </summary>
        public static List<WawiShop> GetShopsByArtikel(DatabaseConnector wawi, Artikel artikel)
        {
            return GetShopIdsByArtikelId(wawi, artikel.WawiId)
                .Select(shopId => TShop.Get(wawi, shopId)).Where(wawiShop => wawiShop != null).ToList();
        }
    }
}

/*
 * Maps rows of the view draderel_vArtikelAttribut to typed properties and loads all attribute rows
 * for one article. The Columns enum gives each column an index, and RegisterColumns binds each
 * index to its database column name. Every property reads its value by that index, through
 * GetValue or, for columns that may be empty, GetValueOrNull. GetByArtikel filters on the article
 * id and runs the query through CachedExecute.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Database;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Wawi.JTL.Views
{
    [Serializable]
    public class VArtikelAttribut : WawiTable
    {
        #region FIELDS

        /// <summary>
        /// Each member is paired with exactly one RegisterColumn call and one property, and the
        /// enum type is also passed to the base constructor, so keep these in step when adding a
        /// column.
        /// </summary>
        public enum Columns
        {
            Artikel,
            Attribut,
            ArtikelAttribut,
            AttributShop,
            AttributSprache,
            IstMehrsprachig,
            IstFreifeld,
            Name,
            FeldTyp,
            ArtikelAttributShop,
            ArtikelAttributSprache,
            WertVarchar,
            WertInt,
            WertDecimal,
            WertDateTime
        }

        #endregion

        #region CONSTRUCTOR

        public VArtikelAttribut() : base(typeof (Columns))
        {
        }

        #endregion

        #region PROPERTIES

        public override TimeSpan CacheLifetime => TimeSpan.FromMinutes(5);

        public override string TableName => "draderel_vArtikelAttribut";

        public long Artikel => GetValue<long>((int) Columns.Artikel);
        public long Attribut => GetValue<long>((int)Columns.Attribut);
        public long ArtikelAttribut => GetValue<long>((int)Columns.ArtikelAttribut);
        /// <summary>
        /// AttributShop, WertInt and WertDateTime go through GetValueOrNull and may return null;
        /// every other property uses GetValue and returns a non-nullable type.
        /// </summary>
        public long? AttributShop => GetValueOrNull<long>((int)Columns.AttributShop);
        public long AttributSprache => GetValue<long>((int)Columns.AttributSprache);
        public byte IstMehrsprachig => GetValue<byte>((int)Columns.IstMehrsprachig);
        public byte IstFreifeld => GetValue<byte>((int)Columns.IstFreifeld);
        public string Name => GetValue<string>((int)Columns.Name);
        public int FeldTyp => GetValue<int>((int)Columns.FeldTyp);
        public long ArtikelAttributShop => GetValue<long>((int)Columns.ArtikelAttributShop);
        public long ArtikelAttributSprache => GetValue<long>((int)Columns.ArtikelAttributSprache);
        /// <summary>
        /// The attribute value is spread over four typed columns (text, integer, decimal, date),
        /// and each is exposed with its own type.
        /// </summary>
        public string WertVarchar => GetValue<string>((int)Columns.WertVarchar);
        public int? WertInt => GetValueOrNull<int>((int)Columns.WertInt);
        public decimal WertDecimal => GetValue<decimal>((int)Columns.WertDecimal);
        public DateTime? WertDateTime => GetValueOrNull<DateTime>((int)Columns.WertDateTime);

        #endregion

        #region METHODS
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Attribut, "kAttribut");
            RegisterColumn((int)Columns.ArtikelAttribut, "kArtikelAttribut");
            RegisterColumn((int)Columns.AttributShop, "kAttributShop");
            RegisterColumn((int)Columns.AttributSprache, "kAttributSprache");
            RegisterColumn((int)Columns.IstMehrsprachig, "nIstMehrsprachig");
            RegisterColumn((int)Columns.IstFreifeld, "nIstFreifeld");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.FeldTyp, "kFeldTyp");
            RegisterColumn((int)Columns.ArtikelAttributShop, "kArtikelAttributShop");
            RegisterColumn((int)Columns.ArtikelAttributSprache, "kArtikelAttributSprache");
            RegisterColumn((int)Columns.WertVarchar, "cWertVarchar");
            RegisterColumn((int)Columns.WertInt, "nWertInt");
            RegisterColumn((int)Columns.WertDecimal, "fWertDecimal");
            RegisterColumn((int)Columns.WertDateTime, "dWertDateTime");
        }
        /// <summary>
        /// Returns the rows whose kArtikel equals artikelWawiId, running the query through
        /// CachedExecute where the return views call Execute directly.
        /// </summary>
        public static List<VArtikelAttribut> GetByArtikel(DatabaseConnector wawi, long artikelWawiId)
        {
            var query = wawi.Select<VArtikelAttribut>()
                            .Where(Columns.Artikel, artikelWawiId);

            return CachedExecute<VArtikelAttribut>(wawi, query);
        }

        #endregion
    }
}

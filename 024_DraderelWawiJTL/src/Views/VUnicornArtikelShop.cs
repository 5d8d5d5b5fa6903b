/*
 * Exposes the view draderel_vUnicornArtikelShop, which pairs articles with a shop and an nAktion
 * value. It also counts a shop's articles, using an aggregate query instead of loading rows.
 */
using System;
using Draderel.Common.Database;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Wawi.JTL.Views
{
    [Serializable]
    public class VUnicornArtikelShop : WawiTable
    {
        #region FIELDS

        public enum Columns
        {
            Artikel,
            ArtNr,
            Shop,
            Aktion
        }

        #endregion

        #region CONSTRUCTOR

        public VUnicornArtikelShop() : base(typeof (Columns))
        {
        }

        #endregion

        #region PROPERTIES

        public override TimeSpan CacheLifetime => TimeSpan.FromMinutes(5);

        public override string TableName => "draderel_vUnicornArtikelShop";

        public long Artikel => GetValue<long>((int) Columns.Artikel);

        public string ArtNr => GetValue<string>((int) Columns.ArtNr);

        public long Shop => GetValue<long>((int) Columns.Shop);

        public long Aktion => GetValue<long>((int) Columns.Aktion);

        #endregion

        #region METHODS

        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.Artikel, "kArtikel");
            RegisterColumn((int) Columns.ArtNr, "cArtNr");
            RegisterColumn((int) Columns.Shop, "kShop");
            RegisterColumn((int) Columns.Aktion, "nAktion");
        }

        public static long GetArtikelCount(DatabaseConnector wawi, long shopId)
        {
            // Counts values of the Artikel column over the rows whose Shop equals shopId. The 0L
            // argument matches the long that is returned.
            var result = wawi.AggregateFunction<VUnicornArtikelShop>(0L).Count(Columns.Artikel).Where(Columns.Shop, shopId).Execute();
            return result;
        }
        #endregion
    }
}

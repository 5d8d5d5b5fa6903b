/*
 * Reads stock data per article and shop from the view draderel_vUnicornLagerbestandEx. Two
 * overloads of GetArtikelIdsWithoutStockPolicy collect the ids of articles whose cLagerAktiv is
 * 'N' or whose cLagerKleinerNull is 'Y'. One overload works on a single shop from this view, the
 * other on all articles from TArtikel. GetLagerbestaende maps each article of a shop to its
 * available quantity. All three log failures as warnings and return whatever they collected.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Database;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Wawi.JTL.Views
{
    [Serializable]
    public class VUnicornLagerbestandEx : WawiTable
    {
        #region FIELDS

        public enum Columns
        {
            Artikel,
            VaterArtikel,
            ArtNr,
            Shop,
            Verfuegbar,
            LagerAktiv,
            LagerKleinerNull
        }

        #endregion

        #region CONSTRUCTOR

        public VUnicornLagerbestandEx() : base(typeof (Columns))
        {
        }

        #endregion

        #region PROPERTIES

        public override TimeSpan CacheLifetime => TimeSpan.FromMinutes(5);

        public override string TableName => "draderel_vUnicornLagerbestandEx";

        public long Artikel => GetValue<long>((int) Columns.Artikel);

        public long VaterArtikel => GetValue<long>((int) Columns.VaterArtikel);

        public string ArtNr => GetValue<string>((int) Columns.ArtNr);

        public long Shop => GetValue<long>((int) Columns.Shop);

        /// <summary>
        /// Private, so the available quantity is reached only through GetLagerbestaende.
        /// </summary>
        private decimal Verfuegbar => GetValue<decimal>((int) Columns.Verfuegbar);

        /// <summary>
        /// Both flags are text columns turned into bool by DecodeStringBool; the raw filters below
        /// test the same columns for 'N' and 'Y'.
        /// </summary>
        public bool LagerAktiv => DecodeStringBool((int)Columns.LagerAktiv);

        public bool LagerKleinerNull => DecodeStringBool((int)Columns.LagerKleinerNull);

        #endregion

        #region METHODS

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.VaterArtikel, "kVaterArtikel");
            RegisterColumn((int)Columns.ArtNr, "cArtNr");
            RegisterColumn((int)Columns.Shop, "kShop");
            RegisterColumn((int)Columns.Verfuegbar, "fVerfuegbar");
            RegisterColumn((int)Columns.LagerAktiv, "cLagerAktiv");
            RegisterColumn((int)Columns.LagerKleinerNull, "cLagerKleinerNull");
        }

        public static List<long> GetArtikelIdsWithoutStockPolicy(DatabaseConnector wawi, int shopId)
        {
            var result = new List<long>();
            try
            {
                // Only the Artikel column is selected, with Distinct so each id appears once. The
                // raw fragment starts with AND because it follows the shop condition.
                foreach (var wawiLagerbestand in wawi.Select<VUnicornLagerbestandEx>().ExplicitColumns(
                                                        Columns.Artikel).Distinct().Where(Columns.Shop, shopId).WhereRaw
                                                        ("AND (cLagerAktiv = 'N' OR cLagerKleinerNull = 'Y')").Execute())
                {
                    // Each add runs through ExceptionUtils.DoCatched on its own, inside the outer
                    // try.
                    ExceptionUtils.DoCatched(() => result.Add(wawiLagerbestand.Artikel));
                }
            }
            catch (Exception ex)
            {
                // A failure during the query or the enumeration is logged, and the ids gathered up
                // to that point are returned.
                Log.Warning(ex);
            }

            return result;
        }

        public static List<long> GetArtikelIdsWithoutStockPolicy(DatabaseConnector wawi)
        {
            var result = new List<long>();
            try
            {
                // Queries TArtikel directly with no shop condition, so the raw fragment supplies
                // its own WHERE.
                foreach (var wawiArtikel in wawi.Select<TArtikel>().ExplicitColumns(
                    TArtikel.Columns.ID).Distinct().WhereRaw
                    ("WHERE cLagerAktiv = 'N' OR cLagerKleinerNull = 'Y'").Execute())
                {
                    ExceptionUtils.DoCatched(() => result.Add(wawiArtikel.Id));
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            return result;
        }

        public static Dictionary<long, decimal> GetLagerbestaende(DatabaseConnector wawi, int shopId)
        {
            var result = new Dictionary<long, decimal>();
            try
            {
                var stockList = wawi.Select<VUnicornLagerbestandEx>().ExplicitColumns(
                                        Columns.Artikel, Columns.Verfuegbar).Where(Columns.Shop, shopId).Execute();

                foreach (var vUnicornLagerbestandEx in stockList)
                {
                    // Assigns by index rather than with Add, so a repeated article id overwrites
                    // instead of throwing: rows (5, 3.0) then (5, 2.0) leave 5 mapped to 2.0.
                    result[vUnicornLagerbestandEx.Artikel] = vUnicornLagerbestandEx.Verfuegbar;
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            return result;
        }
        
        #endregion
    }
}

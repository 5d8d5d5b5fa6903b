using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// The lookups of tArtikel the article, order and mapping code calls by id, and the mapping
    /// entry point with its fallback.
    /// </summary>
    public partial class TArtikel
    {
        public decimal VPEWert
        {
            get => GetValue<decimal>((int)Columns.VPEWert);
            set => this[(int)Columns.VPEWert] = value;
        }

        public string Anmerkung
        {
            get => (string)this[(int)Columns.Anmerkung];
            set => this[(int)Columns.Anmerkung] = value;
        }

        public decimal Breite
        {
            get => GetValue<decimal>((int)Columns.Breite);
            set => this[(int)Columns.Breite] = value;
        }

        public decimal Hoehe
        {
            get => GetValue<decimal>((int)Columns.Hoehe);
            set => this[(int)Columns.Hoehe] = value;
        }

        public decimal Laenge
        {
            get => GetValue<decimal>((int)Columns.Laenge);
            set => this[(int)Columns.Laenge] = value;
        }

        /// <summary>
        /// The gross price of a net price under the tax.
        /// </summary>
        private static decimal CalcBrutto(decimal netto, Steuer steuer)
        {
            return Steuer.CalcBrutto(netto, steuer);
        }

        #region static lookups

        /// <summary>
        /// The article with this id, whatever its state (an ordered article is looked up even when it is
        /// inactive); with filterNichtAktiv only when it is active.
        /// </summary>
        public static TArtikel GetById(DatabaseConnector wawi, long id, bool filterNichtAktiv = false)
        {
            var select = wawi.Select<TArtikel>().Where(Columns.ID, id);
            if (filterNichtAktiv)
                select.Where(Columns.Aktiv, "Y");
            return select.ExecuteFirst();
        }

        /// <summary>
        /// The articles with these ids; no ids give an empty list without a query.
        /// </summary>
        public static List<TArtikel> GetByIds(DatabaseConnector wawi, IEnumerable<long> ids)
        {
            var idList = ids?.Distinct().ToList() ?? new List<long>();
            return idList.Count == 0 ? new List<TArtikel>() : wawi.Select<TArtikel>().WhereIn(Columns.ID, idList).Execute();
        }

        /// <summary>
        /// Those of the ids that belong to an article.
        /// </summary>
        public static List<long> GetIdsByIds(DatabaseConnector wawi, IEnumerable<long> ids)
        {
            var idList = ids?.Distinct().ToList() ?? new List<long>();
            return idList.Count == 0
                ? new List<long>()
                : wawi.Select<TArtikel>().ExplicitColumns(Columns.ID).WhereIn(Columns.ID, idList).Execute().Select(x => x.Id).ToList();
        }

        public static bool Exists(DatabaseConnector wawi, long id, bool nurAktive)
        {
            var exists = wawi.ExistsFunction<TArtikel>().Where(Columns.ID, id);
            if (nurAktive)
                exists.Where(Columns.Aktiv, "Y");
            return exists.Execute();
        }

        /// <summary>
        /// Whether child articles (variation combinations) point to this article.
        /// </summary>
        public static bool ExistsAnyByVaterArtikelId(DatabaseConnector wawi, long vaterArtikelId)
        {
            return wawi.ExistsFunction<TArtikel>().Where(Columns.VaterArtikel, vaterArtikelId).Execute();
        }

        /// <summary>
        /// Number of articles that are no children; with aktiv only the active ones.
        /// </summary>
        public static long GetArtikelCountOhneVater(DatabaseConnector wawi, bool aktiv = true)
        {
            var count = wawi.AggregateFunction<TArtikel>(0L).Count(Columns.ID).Where(Columns.VaterArtikel, 0);
            if (aktiv)
                count.Where(Columns.Aktiv, "Y");
            return count.Execute();
        }

        /// <summary>
        /// Number of articles, children included; with aktiv only the active ones.
        /// </summary>
        public static long GetArtikelCountMitVater(DatabaseConnector wawi, bool aktiv = true)
        {
            var count = wawi.AggregateFunction<TArtikel>(0L).Count(Columns.ID);
            if (aktiv)
                count.Where(Columns.Aktiv, "Y");
            return count.Execute();
        }

        /// <summary>
        /// The active articles that are no children.
        /// </summary>
        public static List<TArtikel> GetAllActiveOhneVater(DatabaseConnector wawi)
        {
            return wawi.Select<TArtikel>().Where(Columns.Aktiv, "Y").Where(Columns.VaterArtikel, 0).Execute();
        }

        /// <summary>
        /// The parent's id; null when the article is unknown or no child.
        /// </summary>
        public static long? GetVaterArtikelIdById(DatabaseConnector wawi, long id)
        {
            var vater = wawi.Select<TArtikel>().ExplicitColumns(Columns.VaterArtikel).Where(Columns.ID, id).ExecuteFirst()?.VaterArtikel;
            return vater > 0 ? vater : null;
        }

        public static string GetArtNrById(DatabaseConnector wawi, long id)
        {
            return wawi.Select<TArtikel>().ExplicitColumns(Columns.ArtNr).Where(Columns.ID, id).ExecuteFirst()?.ArtNr;
        }

        public static string GetBarcodeById(DatabaseConnector wawi, long id)
        {
            return wawi.Select<TArtikel>().ExplicitColumns(Columns.Barcode).Where(Columns.ID, id).ExecuteFirst()?.Barcode;
        }

        /// <summary>
        /// The article's sales unit; null when the article is unknown.
        /// </summary>
        public static int? GetVerkaufseinheitById(DatabaseConnector wawi, long id)
        {
            return wawi.Select<TArtikel>().ExplicitColumns(Columns.VerkaufsEinheit).Where(Columns.ID, id).ExecuteFirst()?.VerkaufsEinheit;
        }

        /// <summary>
        /// The article's tax class; 0 when the article is unknown.
        /// </summary>
        public static int GetSteuerklasseById(DatabaseConnector wawi, long id)
        {
            return wawi.Select<TArtikel>().ExplicitColumns(Columns.Steuerklasse).Where(Columns.ID, id).ExecuteFirst()?.Steuerklasse ?? 0;
        }

        #endregion

        #region mapping

        /// <summary>
        /// Maps the marketplace article onto an inventory article (LoadMappingWithoutFallback). When
        /// that finds none, a variant falls back to its parent's article.
        /// </summary>
        public static void LoadMapping(DatabaseConnector wawi, UShop shop, Artikel artikel, ShopSettings shopSettings, bool checkHinweis = true)
        {
            LoadMappingWithoutFallback(wawi, shop, artikel, shopSettings, checkHinweis);
            if (artikel.WawiId > 0 || artikel.Parent == null)
                return;

            if (artikel.Parent.WawiId <= 0)
                LoadMappingWithoutFallback(wawi, shop, artikel.Parent, shopSettings, checkHinweis);
            if (artikel.Parent.WawiId > 0)
                artikel.WawiId = artikel.Parent.WawiId;
        }

        /// <summary>
        /// A note on the ordered article (Hinweis) that names an inventory article number maps the
        /// article onto that one. True when the note changed the mapping.
        /// </summary>
        public static bool CheckHinweis(DatabaseConnector wawi, UShop shop, Artikel artikel, ShopSettings shopSettings)
        {
            if (!artikel.Hinweis.HasContent())
                return false;

            var artNr = artikel.Hinweis.Trim();
            var treffer = wawi.Select<TArtikel>().ExplicitColumns(Columns.ID).Where(Columns.ArtNr, artNr).Execute();
            if (treffer.Count != 1 || treffer[0].Id == artikel.WawiId)
                return false;

            artikel.WawiId = treffer[0].Id;
            return true;
        }

        #endregion

        #region configurator articles

        /// <summary>
        /// The configurator function of older inventories: an article with configuration groups
        /// is marked as a configurator article.
        /// </summary>
        private static void AddKonfigartikel(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Artikel artikel, HashSet<Features> supportedFeatures, ShopSettings shopSettings)
        {
            if (TArtikelkonfiggruppe.ExistsAnyByArtikelId(wawi, artikel.WawiId))
                artikel.IsKonfiguratorartikel = true;
        }

        private static void AddMinimumKonfigartikel(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Artikel artikel, HashSet<Features> supportedFeatures, ShopSettings shopSettings)
        {
            AddKonfigartikel(wawi, unicorn, shop, artikel, supportedFeatures, shopSettings);
        }

        #endregion
    }
}

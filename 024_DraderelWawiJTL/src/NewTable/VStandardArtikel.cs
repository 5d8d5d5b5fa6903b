using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// The inventory's standard view of an article (vStandardArtikel): number, name, barcode,
    /// manufacturer part number and manufacturer in the standard language. Read only.
    /// </summary>
    [Serializable]
    public sealed class VStandardArtikel : WawiTable
    {
        /// <summary>
        /// Erscheinungsdatum is registered below but has no accessor.
        /// </summary>
        public enum Columns
        {
            Artikel,
            ArtNr,
            Name,
            Barcode,
            HAN,
            Aktiv,
            VaterArtikel,
            Erscheinungsdatum,
            Hersteller,
            LagerAktiv
        }

        public VStandardArtikel() : base(typeof(Columns))
        {
        }

        public override string TableName => "vStandardArtikel";

        public override bool HasId => false;

        /// <summary>
        /// The view's ids are read as long, while TArtikel reads its keys as int.
        /// </summary>
        public long Artikel
        {
            get => GetValue<long>((int)Columns.Artikel);
            set => this[(int)Columns.Artikel] = value;
        }

        public string ArtNr
        {
            get => (string)this[(int)Columns.ArtNr];
            set => this[(int)Columns.ArtNr] = value;
        }

        public string Name
        {
            get => (string)this[(int)Columns.Name];
            set => this[(int)Columns.Name] = value;
        }

        public string Barcode
        {
            get => (string)this[(int)Columns.Barcode];
            set => this[(int)Columns.Barcode] = value;
        }

        public string HAN
        {
            get => (string)this[(int)Columns.HAN];
            set => this[(int)Columns.HAN] = value;
        }

        public bool Aktiv
        {
            get => DecodeStringBool((int)Columns.Aktiv);
            set => EncodeStringBool((int)Columns.Aktiv, value);
        }

        public long VaterArtikel
        {
            get => GetValue<long>((int)Columns.VaterArtikel);
            set => this[(int)Columns.VaterArtikel] = value;
        }

        /// <summary>
        /// The manufacturer's name here, not the id that TArtikel.Hersteller holds.
        /// </summary>
        public string Hersteller
        {
            get => (string)this[(int)Columns.Hersteller];
            set => this[(int)Columns.Hersteller] = value;
        }

        public bool LagerAktiv
        {
            get => DecodeStringBool((int)Columns.LagerAktiv);
            set => EncodeStringBool((int)Columns.LagerAktiv, value);
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.ArtNr, "cArtNr");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Barcode, "cBarcode");
            RegisterColumn((int)Columns.HAN, "cHAN");
            RegisterColumn((int)Columns.Aktiv, "cAktiv");
            RegisterColumn((int)Columns.VaterArtikel, "kVaterArtikel");
            RegisterColumn((int)Columns.Erscheinungsdatum, "dErscheinungsdatum");
            RegisterColumn((int)Columns.Hersteller, "cHersteller");
            RegisterColumn((int)Columns.LagerAktiv, "cLagerAktiv");
        }

        /// <summary>
        /// The row as an article: id, number, name, EAN and MPN. With addParent a child gets a
        /// parent that holds only the parent's id.
        /// </summary>
        public Artikel ToArtikel(bool addParent)
        {
            var artikel = new Artikel
            {
                WawiId = Artikel,
                ArtikelNummer = ArtNr,
                Name = Name,
                Ean = Barcode,
                Mpn = HAN
            };
            // 0 means the article has no parent. The parent made here carries only the WawiId, and
            // every other field has to be loaded separately.
            if (addParent && VaterArtikel > 0)
            {
                artikel.Parent = new Artikel { WawiId = VaterArtikel };
            }

            return artikel;
        }

        #region static methods

        private static List<VStandardArtikel> GetBy(DatabaseConnector wawi, Columns column, object value)
        {
            return wawi.Select<VStandardArtikel>().Where(column, value).Execute();
        }

        /// <summary>
        /// Exact matches only. Numbers, EANs, MPNs and names need not be unique, so these return
        /// lists.
        /// </summary>
        public static List<VStandardArtikel> GetFromArtNr(DatabaseConnector wawi, string artNr) => GetBy(wawi, Columns.ArtNr, artNr);

        public static List<VStandardArtikel> GetFromMpn(DatabaseConnector wawi, string mpn) => GetBy(wawi, Columns.HAN, mpn);

        public static List<VStandardArtikel> GetFromEan(DatabaseConnector wawi, string ean) => GetBy(wawi, Columns.Barcode, ean);

        public static List<VStandardArtikel> GetFromName(DatabaseConnector wawi, string name) => GetBy(wawi, Columns.Name, name);

        public static List<VStandardArtikel> GetFromHersteller(DatabaseConnector wawi, string hersteller) => GetBy(wawi, Columns.Hersteller, hersteller);

        public static List<VStandardArtikel> GetFromWawiIdMultiple(DatabaseConnector wawi, long wawiId) => GetBy(wawi, Columns.Artikel, wawiId);

        public static VStandardArtikel GetFromWawiIdSingle(DatabaseConnector wawi, long wawiId)
        {
            // UseLagerbestand treats a null result as an unknown article.
            return wawi.Select<VStandardArtikel>().Where(Columns.Artikel, wawiId).ExecuteFirst();
        }

        /// <summary>
        /// Articles whose name contains the text.
        /// </summary>
        public static List<VStandardArtikel> GetFromNameFuzzy(DatabaseConnector wawi, string name)
        {
            // The text is escaped, so "50%" becomes the pattern "%50[%]%" and matches the literal
            // percent sign.
            return wawi.Select<VStandardArtikel>().Where(Columns.Name, "LIKE", "%" + EscapeLike(name) + "%").Execute();
        }

        /// <summary>
        /// Whether the article keeps stock; false when the inventory does not know it.
        /// </summary>
        public static bool UseLagerbestand(DatabaseConnector wawi, Artikel artikel)
        {
            return GetFromWawiIdSingle(wawi, artikel.WawiId)?.LagerAktiv ?? false;
        }

        /// <summary>
        /// Ids of the active articles that are no children and whose name or article number
        /// contains the text; with a shop id only those the shop carries (tArtikelShop).
        /// </summary>
        public static List<long> FindArtikelKopfsByNameArtNr(DatabaseConnector wawi, long? shopId, string search)
        {
            // A null search becomes an empty text, so the pattern "%%" matches every name and
            // article number.
            var pattern = "%" + EscapeLike(search ?? string.Empty) + "%";
            var select = wawi.Select<VStandardArtikel>()
                .ExplicitColumns(Columns.Artikel)
                .Where(Columns.Aktiv, "Y")
                .Where(Columns.VaterArtikel, 0)
                .Where("AND (", Columns.Name, "LIKE", pattern)
                .Where("OR", Columns.ArtNr, "LIKE", pattern, ")");
            var ids = select.Execute().Select(x => x.Artikel).Distinct().ToList();
            // Without a shop or without hits, the second query is skipped.
            if (shopId == null || ids.Count == 0)
                return ids;

            var imShop = new HashSet<long>(wawi.Select<TArtikelShop>()
                .ExplicitColumns(TArtikelShop.Columns.Artikel)
                .Where(TArtikelShop.Columns.Shop, shopId.Value)
                .WhereIn(TArtikelShop.Columns.Artikel, ids)
                .Execute()
                .Select(x => x.Artikel));
            // Keeps the order of the first query and drops only the articles the shop does not
            // carry.
            return ids.Where(imShop.Contains).ToList();
        }

        private static string EscapeLike(string text)
        {
            // '[' must be replaced first. Otherwise the brackets added for % and _ would be
            // escaped again. Example: "a_b" becomes "a[_]b".
            return text.Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]");
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// Texts of an article (tArtikelBeschreibung): one row per article, language, platform and
    /// shop. Platform 1 is the inventory itself; shop 0 holds the texts every shop falls back to.
    /// </summary>
    [Serializable]
    public sealed class TArtikelBeschreibung : WawiTable
    {
        /// <summary>
        /// The inventory's own platform.
        /// </summary>
        public const int PlattformWawi = 1;

        public enum Columns
        {
            Artikel,
            Sprache,
            Plattform,
            Shop,
            Name,
            Beschreibung,
            KurzBeschreibung,
            UrlPfad,
            TitleTag,
            MetaDescription,
            MetaKeywords
        }

        public TArtikelBeschreibung() : base(typeof(Columns))
        {
        }

        public override string TableName => "tArtikelBeschreibung";

        /// <summary>
        /// Rows are keyed by article, language, platform and shop together.
        /// </summary>
        public override bool HasId => false;

        public int Artikel
        {
            get => GetValue<int>((int)Columns.Artikel);
            set => this[(int)Columns.Artikel] = value;
        }

        public int Sprache
        {
            get => GetValue<int>((int)Columns.Sprache);
            set => this[(int)Columns.Sprache] = value;
        }

        public int Plattform
        {
            get => GetValue<int>((int)Columns.Plattform);
            set => this[(int)Columns.Plattform] = value;
        }

        public int Shop
        {
            get => GetValue<int>((int)Columns.Shop);
            set => this[(int)Columns.Shop] = value;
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

        public string KurzBeschreibung
        {
            get => (string)this[(int)Columns.KurzBeschreibung];
            set => this[(int)Columns.KurzBeschreibung] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Sprache, "kSprache");
            RegisterColumn((int)Columns.Plattform, "kPlattform");
            RegisterColumn((int)Columns.Shop, "kShop");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Beschreibung, "cBeschreibung");
            RegisterColumn((int)Columns.KurzBeschreibung, "cKurzBeschreibung");
            RegisterColumn((int)Columns.UrlPfad, "cUrlPfad");
            RegisterColumn((int)Columns.TitleTag, "cTitleTag");
            RegisterColumn((int)Columns.MetaDescription, "cMetaDescription");
            RegisterColumn((int)Columns.MetaKeywords, "cMetaKeywords");
        }

        #region static methods

        /// <summary>
        /// A new row for the article in the standard language (2, German), the inventory platform
        /// and shop 0.
        /// </summary>
        public static TArtikelBeschreibung Build(long artikelId)
        {
            return new TArtikelBeschreibung
            {
                Artikel = (int)artikelId,
                Sprache = (int)Common.Interface.Sprache.Deutsch.WawiId,
                Plattform = PlattformWawi,
                Shop = 0
            };
        }

        /// <summary>
        /// The inventory's own row of shop 0, the standard language first.
        /// </summary>
        public static TArtikelBeschreibung GetFirstByArtikelId(DatabaseConnector wawi, long artikelId)
        {
            var rows = wawi.Select<TArtikelBeschreibung>()
                .Where(Columns.Artikel, artikelId)
                .Where(Columns.Plattform, PlattformWawi)
                .Where(Columns.Shop, 0)
                .Execute();
            var standard = TSpracheUsed.GetIdStandard(wawi);
            return rows.FirstOrDefault(x => x.Sprache == standard) ?? rows.FirstOrDefault();
        }

        public static string GetFirstNameByArtikelId(DatabaseConnector wawi, long artikelId)
        {
            return GetFirstByArtikelId(wawi, artikelId)?.Name;
        }

        /// <summary>
        /// Writes the row: updated when the article already has one for this language, platform
        /// and shop, otherwise inserted.
        /// </summary>
        public static void Save(DatabaseConnector wawi, TArtikelBeschreibung beschreibung)
        {
            var exists = wawi.Select<TArtikelBeschreibung>()
                .Where(Columns.Artikel, beschreibung.Artikel)
                .Where(Columns.Sprache, beschreibung.Sprache)
                .Where(Columns.Plattform, beschreibung.Plattform)
                .Where(Columns.Shop, beschreibung.Shop)
                .ExecuteFirst() != null;
            if (!exists)
            {
                wawi.Insert(beschreibung);
                return;
            }

            wawi.Update(beschreibung)
                .Where(Columns.Artikel, beschreibung.Artikel)
                .Where(Columns.Sprache, beschreibung.Sprache)
                .Where(Columns.Plattform, beschreibung.Plattform)
                .Where(Columns.Shop, beschreibung.Shop)
                .Execute();
        }

        /// <summary>
        /// Ids of the articles whose inventory name is the given name; with startsWith the name
        /// only has to begin with it (for titles a marketplace cut off).
        /// </summary>
        public static IEnumerable<int> GetArtikelIdsByName(DatabaseConnector wawi, string name, bool startsWith = false)
        {
            var select = wawi.Select<TArtikelBeschreibung>()
                .ExplicitColumns(Columns.Artikel)
                .Where(Columns.Plattform, PlattformWawi);
            select = startsWith
                ? select.Where(Columns.Name, "LIKE", name.Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]") + "%")
                : select.Where(Columns.Name, name);
            return select.Execute().Select(x => x.Artikel).Distinct();
        }

        /// <summary>
        /// The article's name in the language for the shop: the shop's own text first, then the
        /// text of shop 0. Null when neither has a name.
        /// </summary>
        public static string GetArtikelName(DatabaseConnector wawi, Artikel artikel, int shopId, Common.Interface.Sprache sprache)
        {
            var spracheId = sprache == null || sprache.WawiId <= 0 ? TSpracheUsed.GetIdStandard(wawi) ?? 1 : sprache.WawiId;
            var rows = wawi.Select<TArtikelBeschreibung>()
                .Where(Columns.Artikel, artikel.WawiId)
                .Where(Columns.Sprache, spracheId)
                .Where(Columns.Plattform, PlattformWawi)
                .WhereIn(Columns.Shop, new List<int> { 0, shopId })
                .Execute();
            return (rows.FirstOrDefault(x => x.Shop == shopId && x.Name.HasContent()) ?? rows.FirstOrDefault(x => x.Shop == 0 && x.Name.HasContent()))?.Name;
        }

        /// <summary>
        /// Fills name, description and short description of the article from the inventory. The
        /// standard language sets Name, Beschreibung and KurzBeschreibung; every supported language
        /// fills Bezeichnungen, Beschreibungen and KurzBeschreibungen. With articleDetailsFromShop
        /// above 0 the texts of that shop come first and shop 0 fills what they lack. A variant
        /// (isVako) keeps the texts it has where its own row is empty.
        /// </summary>
        public static void UpdateBeschreibung(DatabaseConnector wawi, Artikel artikel, List<Common.Interface.Sprache> supportedLanguages, long articleDetailsFromShop, bool isVako = false)
        {
            if (artikel.Beschreibungen == null)
                artikel.Beschreibungen = new Dictionary<Common.Interface.Sprache, string>();
            if (artikel.KurzBeschreibungen == null)
                artikel.KurzBeschreibungen = new Dictionary<Common.Interface.Sprache, string>();
            if (artikel.Bezeichnungen == null)
                artikel.Bezeichnungen = new Dictionary<Common.Interface.Sprache, string>();

            var shops = new List<long> { 0 };
            if (articleDetailsFromShop > 0)
                shops.Add(articleDetailsFromShop);

            var rows = wawi.Select<TArtikelBeschreibung>()
                .Where(Columns.Artikel, artikel.WawiId)
                .Where(Columns.Plattform, PlattformWawi)
                .WhereIn(Columns.Shop, shops)
                .Execute();

            string Text(int spracheId, Func<TArtikelBeschreibung, string> text)
            {
                var own = rows.FirstOrDefault(x => x.Sprache == spracheId && x.Shop == articleDetailsFromShop && articleDetailsFromShop > 0);
                var fallback = rows.FirstOrDefault(x => x.Sprache == spracheId && x.Shop == 0);
                var value = own == null ? null : text(own);
                return value.HasContent() ? value : fallback == null ? null : text(fallback);
            }

            void Set(string value, string current, Action<string> set)
            {
                if (isVako && value.IsNullOrEmpty() && current.HasContent())
                    return;
                set(value);
            }

            var standardId = (int)(TSpracheUsed.GetIdStandard(wawi) ?? 1);
            if (rows.Any(x => x.Sprache == standardId))
            {
                Set(Text(standardId, x => x.Name), artikel.Name, v => artikel.Name = v);
                Set(Text(standardId, x => x.Beschreibung), artikel.Beschreibung, v => artikel.Beschreibung = v);
                Set(Text(standardId, x => x.KurzBeschreibung), artikel.KurzBeschreibung, v => artikel.KurzBeschreibung = v);
            }

            foreach (var sprache in supportedLanguages ?? new List<Common.Interface.Sprache>())
            {
                var wawiSprache = TSpracheUsed.GetByIso(wawi, sprache);
                if (wawiSprache == null)
                    continue;

                var spracheId = (int)wawiSprache.WawiId;
                if (!rows.Any(x => x.Sprache == spracheId))
                    continue;

                artikel.Bezeichnungen.TryGetValue(wawiSprache, out var name);
                Set(Text(spracheId, x => x.Name), name, v => artikel.Bezeichnungen[wawiSprache] = v);
                artikel.Beschreibungen.TryGetValue(wawiSprache, out var beschreibung);
                Set(Text(spracheId, x => x.Beschreibung), beschreibung, v => artikel.Beschreibungen[wawiSprache] = v);
                artikel.KurzBeschreibungen.TryGetValue(wawiSprache, out var kurz);
                Set(Text(spracheId, x => x.KurzBeschreibung), kurz, v => artikel.KurzBeschreibungen[wawiSprache] = v);
            }
        }

        #endregion
    }
}

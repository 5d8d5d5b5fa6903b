using System;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// Links an article to a configuration group (tArtikelkonfiggruppe); an article with such a
    /// link is a configurator article.
    /// </summary>
    [Serializable]
    public sealed class TArtikelkonfiggruppe : WawiTable
    {
        public enum Columns
        {
            Artikel,
            Konfiggruppe,
            /// <summary>
            /// Registered but without an accessor.
            /// </summary>
            Sort
        }

        public TArtikelkonfiggruppe() : base(typeof(Columns))
        {
        }

        public override string TableName => "tArtikelkonfiggruppe";

        /// <summary>
        /// No id column of its own. A row is a pair of article and configuration group.
        /// </summary>
        public override bool HasId => false;

        public int Artikel
        {
            get => GetValue<int>((int)Columns.Artikel);
            set => this[(int)Columns.Artikel] = value;
        }

        public int Konfiggruppe
        {
            get => GetValue<int>((int)Columns.Konfiggruppe);
            set => this[(int)Columns.Konfiggruppe] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Konfiggruppe, "kKonfiggruppe");
            RegisterColumn((int)Columns.Sort, "nSort");
        }

        /// <summary>
        /// Only asks whether at least one link exists. True marks a configurator article, whatever
        /// the number of groups.
        /// </summary>
        public static bool ExistsAnyByArtikelId(DatabaseConnector wawi, long artikelId)
        {
            return wawi.ExistsFunction<TArtikelkonfiggruppe>().Where(Columns.Artikel, artikelId).Execute();
        }
    }
}

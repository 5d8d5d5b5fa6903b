/*
 * Maps the per-language texts of a feature value (value, SEO text, meta fields, description) from
 * tMerkmalWertSprache. No ID column is registered, so HasId is false, and GetLanguage finds a row
 * by kMerkmalWert and kSprache together. GetLanguage picks the text for an article feature. It
 * first tries the language from the shop settings loaded through the unicorn connection, then
 * falls back to the Wawi standard language from TSpracheUsed when that finds no row.
 */
using System;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Settings;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Wawi.JTL.Table
{

    [Serializable]
    public sealed class TMerkmalWertSprache : WawiTable
    {

        public enum Columns : int
        {
            MerkmalWert = 0,
            Sprache = 1,
            Wert = 2,
            Seo = 3,
            MetaTitle = 4,
            MetaKeywords = 5,
            MetaDescription = 6,
            Beschreibung = 7
        }

        public override string TableName { get { return "tMerkmalWertSprache"; } }
        /// <summary>
        /// False because the registered columns have no ID entry; index 0 is MerkmalWert here, not
        /// an id.
        /// </summary>
        public override bool HasId { get { return false; } }

        public TMerkmalWertSprache() : base(typeof(Columns)) { }

        public int MerkmalWert
        {
            get { return (int)GetValue<int>((int)Columns.MerkmalWert); }
            set { this[(int)Columns.MerkmalWert] = value; }
        }

        public int Sprache
        {
            get { return (int)GetValue<int>((int)Columns.Sprache); }
            set { this[(int)Columns.Sprache] = value; }
        }

        public string Wert
        {
            get { return (string)this[(int)Columns.Wert]; }
            set { this[(int)Columns.Wert] = value; }
        }

        public string Seo
        {
            get { return (string)this[(int)Columns.Seo]; }
            set { this[(int)Columns.Seo] = value; }
        }

        public string MetaTitle
        {
            get { return (string)this[(int)Columns.MetaTitle]; }
            set { this[(int)Columns.MetaTitle] = value; }
        }

        public string MetaKeywords
        {
            get { return (string)this[(int)Columns.MetaKeywords]; }
            set { this[(int)Columns.MetaKeywords] = value; }
        }

        public string MetaDescription
        {
            get { return (string)this[(int)Columns.MetaDescription]; }
            set { this[(int)Columns.MetaDescription] = value; }
        }

        public string Beschreibung
        {
            get { return (string)this[(int)Columns.Beschreibung]; }
            set { this[(int)Columns.Beschreibung] = value; }
        }

        protected override void RegisterColumns()
        {
            this.RegisterColumn((int)Columns.MerkmalWert, "kMerkmalWert");
            this.RegisterColumn((int)Columns.Sprache, "kSprache");
            this.RegisterColumn((int)Columns.Wert, "cWert");
            this.RegisterColumn((int)Columns.Seo, "cSeo");
            this.RegisterColumn((int)Columns.MetaTitle, "cMetaTitle");
            this.RegisterColumn((int)Columns.MetaKeywords, "cMetaKeywords");
            this.RegisterColumn((int)Columns.MetaDescription, "cMetaDescription");
            this.RegisterColumn((int)Columns.Beschreibung, "cBeschreibung");
        }

        /// <summary>
        /// Tried in order: shop language, then standard language, then null. For example, if the
        /// shop language has WawiId 2 and no row exists for (MerkmalWert, 2), a second query runs
        /// for the standard language, say WawiId 1. If that also finds nothing, or no standard
        /// language exists, null is returned. ShopSettings.Load runs on every call.
        /// </summary>
        public static TMerkmalWertSprache GetLanguage( DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, TArtikelMerkmal tArtikelMerkmal )
        {
            TMerkmalWertSprache merkmalWertSprache = null;

            //Shopsprache
            var unicornSprache = ShopSettings.Load( unicorn, shop ).Language;
            if ( unicornSprache != null )
            {
                // Both Where filters apply together, and only the first matching row is used.
                merkmalWertSprache = wawi.Select<TMerkmalWertSprache>().Where( Columns.MerkmalWert, tArtikelMerkmal.MerkmalWert, false ).Where( Columns.Sprache, unicornSprache.WawiId, false ).ExecuteFirst();
            }

            //Standardsprache wenn keine passende Warensprache gefunden wurde
            if ( merkmalWertSprache == null )
            {
                var jtlSpracheStandart = TSpracheUsed.GetSpracheStandard( wawi );
                if ( jtlSpracheStandart != null )
                {
                    merkmalWertSprache = wawi.Select<TMerkmalWertSprache>().Where( Columns.MerkmalWert, tArtikelMerkmal.MerkmalWert, false ).Where( Columns.Sprache, jtlSpracheStandart.WawiId, false ).ExecuteFirst();
                }
            }

            return merkmalWertSprache;
        }

    }
}

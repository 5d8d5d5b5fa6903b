/*
 * Maps tKategorieSprache rows, the per-language name, description, URL path and meta text of a
 * category, and fetches one such row for a category id. Integer columns go through GetValue, text
 * columns are read by a direct string cast, and RegisterColumns binds each enum index to its
 * database column name. The table has no single id column, so the lookup filters on the category
 * id alone.
 */
namespace Draderel.Wawi.JTL.NewTable
{
    using System;
    using Draderel.Common.Database;
    #region Columns
    [Serializable]
    public sealed class TKategorieSprache : WawiTable
    {
        #region Enums

        /// <summary>
        /// Private, so GetFirstByKatergorieId is the only query built against it here; enum order
        /// is the column index.
        /// </summary>
        private enum Columns
        {
            Kategorie,
            Sprache,
            Name,
            Beschreibung,
            Plattform,
            Shop,
            UrlPfad,
            TitleTag,
            MetaDescription,
            MetaKeywords
        }

        #endregion Enums

        #region Constructors

        public TKategorieSprache()
            : base(typeof(Columns))
        { }

        #endregion Constructors

        #region Table

        public override string TableName => "tKategorieSprache";

        /// <summary>
        /// No single id column, so HasId is false and rows are located by their field values.
        /// </summary>
        public override bool HasId => false;

        #endregion Table

        #region Properties
        public int Kategorie
        {
            get => this.GetValue<int>((int)Columns.Kategorie);
            set => this[(int)Columns.Kategorie] = value;
        }

        public int Sprache
        {
            get => this.GetValue<int>((int)Columns.Sprache);
            set => this[(int)Columns.Sprache] = value;
        }
        /// <summary>
        /// Text properties cast the stored value to string instead of going through GetValue.
        /// </summary>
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
        public int Plattform
        {
            get => this.GetValue<int>((int)Columns.Plattform);
            set => this[(int)Columns.Plattform] = value;
        }
        public int Shop
        {
            get => this.GetValue<int>((int)Columns.Shop);
            set => this[(int)Columns.Shop] = value;
        }
        public string UrlPfad
        {
            get => (string)this[(int)Columns.UrlPfad];
            set => this[(int)Columns.UrlPfad] = value;
        }
        public string TitleTag
        {
            get => (string)this[(int)Columns.TitleTag];
            set => this[(int)Columns.TitleTag] = value;
        }
        public string MetaDescription
        {
            get => (string)this[(int)Columns.MetaDescription];
            set => this[(int)Columns.MetaDescription] = value;
        }
        public string MetaKeywords
        {
            get => (string)this[(int)Columns.MetaKeywords];
            set => this[(int)Columns.MetaKeywords] = value;
        }
        #endregion Properties

        #region Methods

        protected override void RegisterColumns()
        {
            this.RegisterColumn((int)Columns.Kategorie, "kKategorie");
            this.RegisterColumn((int)Columns.Sprache, "kSprache");
            this.RegisterColumn((int)Columns.Name, "cName");
            this.RegisterColumn((int)Columns.Beschreibung, "cBeschreibung");
            this.RegisterColumn((int)Columns.Plattform, "kPlattform");
            this.RegisterColumn((int)Columns.Shop, "kShop");
            this.RegisterColumn((int)Columns.UrlPfad, "cUrlPfad");
            this.RegisterColumn((int)Columns.TitleTag, "cTitleTag");
            this.RegisterColumn((int)Columns.MetaDescription, "cMetaDescription");
            this.RegisterColumn((int)Columns.MetaKeywords, "cMetaKeywords");
        }

        #endregion Methods

        #region Statics

        /// <summary>
        /// Filters only on the category id, not on language, platform or shop. When several rows
        /// exist, the query decides which one comes first, so callers that need a specific language
        /// have to filter themselves.
        /// </summary>
        public static TKategorieSprache GetFirstByKatergorieId(DatabaseConnector wawi, long kategorieId)
        {
            return TableObject.CachedExecuteFirst(wawi, wawi.Select<TKategorieSprache>().Where(Columns.Kategorie, kategorieId));
        }

        #endregion Statics
    }
    #endregion Columns
}

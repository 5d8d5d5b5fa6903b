/*
 * Maps tkonfigitemsprache rows, the per-language Name and Beschreibung of a configuration item,
 * and looks them up either for a shop or for an item id and language. GetLanguage prefers the
 * language from the shop's settings and falls back to the standard language. The two other helpers
 * read a single row through TableObject.CachedExecuteFirst.
 */
namespace Draderel.Wawi.JTL.NewTable
{
    using System;
    using Draderel.Common.Database;
    using Draderel.Common.Settings;

    [Serializable]
    public sealed class TKonfigitemsprache : WawiTable
    {
        #region Enums

        private enum Columns
        {
            Konfigitem, Sprache, Name, Beschreibung
        }
        #endregion Enums

        #region Constructors

        public TKonfigitemsprache()
            : base(typeof(Columns))
        { }

        #endregion Constructors

        #region Table

        public override string TableName => "tkonfigitemsprache";

        public override bool HasId => false;

        #endregion Table

        #region Properties

        /// <summary>
        /// Exposed as a string although the column holds an id: the getter returns the stored
        /// value's ToString, or null when nothing is stored.
        /// </summary>
        public string Konfigitem
        {
            get => this[(int)Columns.Konfigitem]?.ToString();
            set => this[(int)Columns.Konfigitem] = value;
        }
        public int Sprache
        {
            get => this.GetValue<int>((int)Columns.Sprache);
            set => this[(int)Columns.Sprache] = value;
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

        #endregion Properties

        #region Methods

        protected override void RegisterColumns()
        {
            this.RegisterColumn((int)Columns.Konfigitem, "kKonfigitem");
            this.RegisterColumn((int)Columns.Sprache, "kSprache");
            this.RegisterColumn((int)Columns.Name, "cName");
            this.RegisterColumn((int)Columns.Beschreibung, "cBeschreibung");
        }

        #endregion Methods

        #region Statics

        /// <summary>
        /// Looks up the item's text in the shop's language. When the settings give no language, or
        /// no row exists for it, the query runs again with the language from
        /// TSpracheUsed.GetStandard. The result can still be null if the standard language has no
        /// row either.
        /// </summary>
        public static TKonfigitemsprache GetLanguage(DatabaseConnector wawi, DatabaseConnector unicorn, Draderel.Common.Database.Unicorn.UShop shop, TKonfigitem tKonfigitem)
        {
            TKonfigitemsprache result = null;
            var language = ShopSettings.Load(unicorn, shop).Language;
            
            if (language != null)
            {
                result = wawi.Select<TKonfigitemsprache>().Where(Columns.Konfigitem, tKonfigitem.Id).Where(Columns.Sprache, language.WawiId).ExecuteFirst();
            }

            if (result == null)
            {
                language = TSpracheUsed.GetStandard(wawi);
                result = wawi.Select<TKonfigitemsprache>().Where(Columns.Konfigitem, tKonfigitem.Id).Where(Columns.Sprache, language.WawiId).ExecuteFirst();
            }
            return result;
        }

        public static bool ExistsByIds(DatabaseConnector wawi, int konfiggruppeId, long spracheId)
        {
            // True only when a row exists and its Name is not null, so an empty name still counts
            // as present.
            return TableObject.CachedExecuteFirst(wawi, wawi.Select<TKonfigitemsprache>().Where(Columns.Konfigitem, konfiggruppeId).Where(Columns.Sprache, spracheId))?.Name is not null;
        }

        public static string GetNameByIds(DatabaseConnector wawi, int konfiggruppeId, long spracheId)
        {
            // Returns null when no row matches or when the row's Name is null.
            return TableObject.CachedExecuteFirst(wawi, wawi.Select<TKonfigitemsprache>().Where(Columns.Konfigitem, konfiggruppeId).Where(Columns.Sprache, spracheId))?.Name;
        }

        #endregion Statics
    }
}

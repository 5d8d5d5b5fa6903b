using System;
using System.Linq;
using System.Xml.Serialization;
using Draderel.Utils;

using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;

namespace Draderel.Common.Settings
{
    public class KategorieSettings : SettingsBase
    {
        /// <summary>
        /// Return a deep clone of this object.
        /// </summary>
        /// <returns></returns>
        public KategorieSettings GetCopy()
        {
            // A deep clone lets a setter change the copy without touching the loaded instance.
            return this.Clone();
        }

        public bool? Aktiv
        {
            get => GetBoolSetting("Aktiv", (bool?)null);
            set => SetSetting("Aktiv", value);
        }
        public string Name
        {
            get => GetSetting("Name");
            set => SetSetting("Name", value);
        }
        public string Beschreibung
        {
            get => GetSetting("Beschreibung");
            set => SetSetting("Beschreibung", value);
        }
        public string MetaInfo
        {
            get => GetSetting("MetaInfo");
            set => SetSetting("MetaInfo", value);
        }
        public string PortalId
        {
            get => GetSetting("PortalId");
            set => SetSetting("PortalId", value);
        }
        public string PortalName
        {
            get => GetSetting("PortalName");
            set => SetSetting("PortalName", value);
        }
        public string RakutenSichtbar
        {
            // Defaults apply only when the key has no stored value; they are returned but not
            // saved until set.
            get => GetSetting("RakutenSichtbar", "1");
            set => SetSetting("RakutenSichtbar", value);
        }
        public string RakutenLayout
        {
            get => GetSetting("RakutenLayout", "child_products");
            set => SetSetting("RakutenLayout", value);
        }
        public string RakutenSortierenNach
        {
            get => GetSetting("RakutenSortierenNach", "name_asc");
            set => SetSetting("RakutenSortierenNach", value);
        }
        public string MappingShopkategorieName
        {
            get => GetSetting("MappingShopkategorieName");
            set => SetSetting("MappingShopkategorieName", value);
        }

        /// <summary>
        /// Aply the updated settings to a category.
        /// </summary>
        /// <param name="kategorie"></param>
        public void Apply(Kategorie kategorie)
        {
            // Only the six Multi values are copied; the Rakuten and mapping settings stay in the
            // settings and never reach the category.
            kategorie.MultiAktiv.ValueUser = Aktiv;
            kategorie.MultiName.ValueUser = Name;
            kategorie.MultiBeschreibung.ValueUser = Beschreibung;
            // MetaInfo maps to the meta title of the category.
            kategorie.MultiMetaTitle.ValueUser = MetaInfo;
            kategorie.MultiPortalId.ValueUser = PortalId;
            kategorie.MultiPortalName.ValueUser = PortalName;
        }

        /// <summary>
        /// Store the category's setting values into the settings.
        /// </summary>
        /// <param name="kategorie"></param>
        public void Set(Kategorie kategorie)
        {
            // Reverse of Apply over the same six fields, so Set followed by Apply leaves those
            // values unchanged.
            Aktiv = kategorie.MultiAktiv.ValueUser;
            Name = kategorie.MultiName.ValueUser;
            Beschreibung = kategorie.MultiBeschreibung.ValueUser;
            MetaInfo = kategorie.MultiMetaTitle.ValueUser;
            PortalId = kategorie.MultiPortalId.ValueUser;
            PortalName = kategorie.MultiPortalName.ValueUser;
        }

        /// <summary>
        /// Get the settings for a category of a shop from the database.
        /// </summary>
        /// <param name="shop"></param>
        /// <param name="kategorie"></param>
        /// <returns></returns>
        public static KategorieSettings Load(UShop shop, Kategorie kategorie)
        {
            // Opens its own connection for this single load; use the overload taking a connector
            // when loading many categories in one go.
            return DatabaseConnector.DoWith(unicorn => Load(unicorn, shop, kategorie), new UnicornLogin());
        }

        /// <summary>
        /// Get the settings for a category of a shop from the database, using an existing connection.
        /// </summary>
        /// <param name="unicorn"></param>
        /// <param name="shop"></param>
        /// <param name="kategorie"></param>
        /// <returns></returns>
        public static KategorieSettings Load(DatabaseConnector unicorn, UShop shop, Kategorie kategorie)
        {
            if (unicorn == null) throw new ArgumentNullException("unicorn");
            // Each argument is checked before the settings lookup, so a null fails here with its
            // name rather than deeper in the database code.
            if (shop == null) throw new ArgumentNullException("shop");
            if (kategorie == null) throw new ArgumentNullException("kategorie");
            return SettingsConnector.LoadSettings(unicorn, shop, kategorie);
        }

        /// <summary>
        /// Load the settings of a category and change them with 'setter'.
        /// </summary>
        /// <param name="shop"></param>
        /// <param name="user"></param>
        /// <param name="kategorie"></param>
        /// <param name="setter"></param>
        /// <returns></returns>
        public static KategorieSettings Update(UShop shop, string user, Kategorie kategorie, Action<KategorieSettings> setter)
        {
            // The result is only changed in memory and returned; nothing here writes it back, and
            // the user argument is not used.
            var settings = Load(shop, kategorie);
            setter(settings);
            return settings;
        }

        /// <summary>
        /// Load the settings of a category with an existing database connection and change them with 'setter'.
        /// </summary>
        /// <param name="unicorn"></param>
        /// <param name="shop"></param>
        /// <param name="user"></param>
        /// <param name="kategorie"></param>
        /// <param name="setter"></param>
        /// <returns></returns>
        public static KategorieSettings Update(DatabaseConnector unicorn, UShop shop, string user, Kategorie kategorie, Action<KategorieSettings> setter)
        {
            // Same as the other Update, but reuses the caller's connection; the caller keeps
            // ownership of it.
            var settings = Load(unicorn, shop, kategorie);
            setter(settings);
            return settings;
        }
    }
}

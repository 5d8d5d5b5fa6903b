using System;
using System.Collections.Generic;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Utils;

namespace Draderel.Common.Settings
{
    /// <summary>
    /// Settings of one article of a shop (tEinstellungenArtikel): the values the user set for the
    /// article and its shipping costs. A shipping group is stored as the settings of the article
    /// with the negated group number as WawiId (group 4 is WawiId -4).
    /// </summary>
    public partial class ArtikelSettings : SettingsBase
    {
        /// <summary>
        /// Return a deep clone of this object.
        /// </summary>
        public ArtikelSettings GetCopy()
        {
            return ClassUtils.Clone(this);
        }

        public bool? Aktiv
        {
            get => GetBoolSetting("Aktiv", (bool?)null);
            set => SetSetting("Aktiv", value);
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

        /// <summary>
        /// Shipping costs by destination (e.g. "nat", "eu", "shippingCostFree_nat"), each read back
        /// as a new dictionary; assign the whole dictionary to store it.
        /// </summary>
        public Dictionary<string, double> VersandkostenGroup
        {
            get => GetSdMapping("Versandkosten");
            set => SetMapping("Versandkosten", value);
        }

        /// <summary>
        /// Order value from which the shipping is free.
        /// </summary>
        public double ShippingCostFree
        {
            get => GetDoubleSetting("ShippingCostFree", 0d);
            set => SetSetting("ShippingCostFree", value);
        }

        /// <summary>
        /// Order values from which the shipping is free, by destination.
        /// </summary>
        public Dictionary<string, double> ShippingCostFreeLimit
        {
            get => GetSdMapping("ShippingCostFreeLimit");
            set => SetMapping("ShippingCostFreeLimit", value);
        }

        public string DeliveryMode
        {
            get => GetSetting("DeliveryMode");
            set => SetSetting("DeliveryMode", value);
        }

        public string RicardoDeliveryId
        {
            get => GetSetting("RicardoDeliveryId", "0");
            set => SetSetting("RicardoDeliveryId", value);
        }

        public bool RicardoCumulativeShipping
        {
            get => GetBoolSetting("RicardoCumulativeShipping", false);
            set => SetSetting("RicardoCumulativeShipping", value);
        }

        /// <summary>
        /// Apply the stored settings to an article.
        /// </summary>
        public void Apply(Artikel artikel)
        {
            artikel.MultiAktiv.ValueUser = Aktiv;
            artikel.MultiPortalId.ValueUser = PortalId;
            artikel.MultiPortalName.ValueUser = PortalName;
        }

        /// <summary>
        /// Store the article's setting values into the settings.
        /// </summary>
        public void Set(Artikel artikel)
        {
            Aktiv = artikel.MultiAktiv.ValueUser;
            PortalId = artikel.MultiPortalId.ValueUser;
            PortalName = artikel.MultiPortalName.ValueUser;
        }

        public static ArtikelSettings Load(UShop shop, Artikel artikel)
        {
            return DatabaseConnector.DoWith(unicorn => Load(unicorn, shop, artikel), new UnicornLogin());
        }

        public static ArtikelSettings Load(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            if (unicorn == null) throw new ArgumentNullException("unicorn");
            if (shop == null) throw new ArgumentNullException("shop");
            if (artikel == null) throw new ArgumentNullException("artikel");
            return SettingsConnector.LoadSettings(unicorn, shop, artikel);
        }

        public static void Save(DatabaseConnector unicorn, string user, UShop shop, Artikel artikel, ArtikelSettings settings)
        {
            SettingsConnector.SaveSettings(unicorn, user, shop, artikel, settings);
        }

        /// <summary>Upper bound of the stock sent for this article; 0 leaves the shop's MaximumStock in force.</summary>
        public long MaxMenge
        {
            get => GetIntSetting("MaxMenge", 0);
            set => SetSetting("MaxMenge", value);
        }
    }
}

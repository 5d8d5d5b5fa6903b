using System.Collections.Generic;
using Draderel.Addon.Katalogdaten.codecheck;
using Draderel.Addon.Katalogdaten.icecat;
using Draderel.Addon.Katalogdaten.openEan;
using Draderel.Addon.Katalogdaten.unicornEAN;
using Draderel.Addon.TextSpinning.ASW2;
using Draderel.Addon.Translator;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Settings;
using Draderel.Licence;

namespace Draderel.Addon
{
    /// <summary>
    /// Base of the add-ons that work on each article of a shop during the article sync: created once per
    /// run (OnCreate), applied to each article (Apply), ended with the run (OnDestroy).
    /// </summary>
    public abstract class AddonConnector
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddonConnector"/> class.
        /// </summary>
        /// <param name="shop">
        /// The shop.
        /// </param>
        /// <param name="shopSettings">
        /// The shop settings.
        /// </param>
        protected AddonConnector(UShop shop, ShopSettings shopSettings)
        {
            this.Shop = shop;
            this.Settings = shopSettings;
            this.Name = this.GetType().Name;
        }

        /// <summary>
        /// The name of the add-on.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The shop the add-on works for.
        /// </summary>
        public UShop Shop { get; }

        /// <summary>
        /// The settings of the shop as they were when the add-on was made.
        /// </summary>
        public ShopSettings Settings { get; }

        /// <summary>
        /// Whether the add-on also runs on quick syncs.
        /// </summary>
        public bool Quick { get; protected set; }

        /// <summary>
        /// Gets the add-ons of a shop's article sync: those the licence holds. (The EAN portal
        /// collector runs in a task of its own.)
        /// </summary>
        /// <param name="shop">
        /// The shop.
        /// </param>
        /// <param name="shopSettings">
        /// The shop settings.
        /// </param>
        public static List<AddonConnector> GetAllAddons(UShop shop, ShopSettings shopSettings)
        {
            var addons = new List<AddonConnector>();

            DatabaseConnector.DoWith(licence =>
            {
                if (Lic.IsKatalogdaten(licence))
                {
                    addons.Add(new IcecatConnector(shop, shopSettings));
                    addons.Add(new OpenEanConnector(shop, shopSettings));
                    addons.Add(new CodecheckConnector(shop, shopSettings));
                    addons.Add(new UnicornEanConnector(shop, shopSettings));
                }

                if (Lic.IsTextSpinning(licence))
                {
                    addons.Add(new TextSpinner(shop, shopSettings));
                }

                if (Lic.IsDeepL(licence))
                {
                    addons.Add(new DeepL(shop, shopSettings));
                }
            }, new LicenceLogin());

            return addons;
        }

        /// <summary>
        /// Called once before the articles of a run.
        /// </summary>
        public virtual void OnCreate(DatabaseConnector wawi, DatabaseConnector unicorn)
        {
        }

        /// <summary>
        /// Called for each article of a run.
        /// </summary>
        public abstract void Apply(DatabaseConnector wawi, DatabaseConnector unicorn, Artikel artikel);

        /// <summary>
        /// Called once after the articles of a run.
        /// </summary>
        public virtual void OnDestroy(DatabaseConnector wawi, DatabaseConnector unicorn)
        {
        }
    }
}

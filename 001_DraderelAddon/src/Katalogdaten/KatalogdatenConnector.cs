namespace Draderel.Addon.Katalogdaten
{
    using Draderel.Common;
    using Draderel.Common.Database;
    using Draderel.Common.Database.Unicorn;
    using Draderel.Common.Logging;
    using Draderel.Common.Settings;
    using Draderel.Utils;
    using Draderel.Wawi.JTL.Table;

    using System.Web;
    using Draderel.Addon.Katalogdaten.unicornEAN;

    /// <summary>
    /// Abstract base for catalog-data add-ons; it only fixes the Name, subclasses supply the
    /// behaviour.
    /// </summary>
    public abstract class KatalogDatenConnector : AddonConnector
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="KatalogDatenConnector"/> class.
        /// </summary>
        /// <param name="shop">
        /// The shop.
        /// </param>
        /// <param name="shopSettings">
        /// The shop settings.
        /// </param>
        protected KatalogDatenConnector(UShop shop, ShopSettings shopSettings)
            : base(shop, shopSettings)
        {
            // Subclasses that set their own Name in their constructor override this value.
            this.Name = "KatalogDatenConnector";
        }

    }
}

/*
 * Records catalog data for an article's EAN in the unicorn database and links that EAN to
 * marketplace portals. Apply skips articles without an EAN. When no UEAN row exists for the EAN
 * yet, it builds one from the article's non-empty text fields and attributes, and saves it only if
 * at least one of them was filled; existing UEAN rows are left unchanged. It then files up to two
 * portal entries, both marked unsynced: one from the article's "portal" function attribute under
 * the shop's marketplace, and one from a matching eBay item in the wawi database.
 */
namespace Draderel.Addon.Katalogdaten.unicornEAN
{
    using global::Draderel.Utils;
    using System;
    using System.Linq;
    using System.Text;

    using global::Draderel.Common;
    using global::Draderel.Common.Database;
    using global::Draderel.Common.Database.Unicorn;
    using global::Draderel.Common.Logging;
    using global::Draderel.Common.Settings;
    using global::Draderel.Wawi.JTL.Table;
    using System.Web;

    /// <summary>
    /// The ean portal.
    /// </summary>
    public class EanPortalCollector : AddonConnector
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EanPortalCollector"/> class.
        /// </summary>
        /// <param name="shop">
        /// The shop.
        /// </param>
        /// <param name="shopSettings">
        /// The shop settings.
        /// </param>
        public EanPortalCollector(UShop shop, ShopSettings shopSettings)
            : base(shop, shopSettings)
        {
            this.Name = "EanPortalCollector";
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The apply.
        /// </summary>
        /// <param name="wawi">
        /// The wawi.
        /// </param>
        /// <param name="unicorn">
        /// The unicorn.
        /// </param>
        /// <param name="artikel">
        /// The artikel.
        /// </param>
        public override void Apply(DatabaseConnector wawi, DatabaseConnector unicorn, Artikel artikel)
        {
            // Everything below keys on the EAN, so an article without one produces no catalog row
            // and no portal rows.
            if (string.IsNullOrEmpty(artikel.Ean))
            {
                return;
            }

            var uean = unicorn.Select<UEAN>().Where(UEAN.Columns.EAN, artikel.Ean).ExecuteFirst();

            if (uean == null)
            {
                // New rows start with Sync false. Each optional field is copied only when the
                // article has a non-empty value, so missing data stays unset instead of becoming
                // an empty string.
                uean = new UEAN { EAN = artikel.Ean, Sync = false };

                if (!string.IsNullOrEmpty(artikel.Mpn))
                {
                    uean.MPN = artikel.Mpn;
                }

                if (artikel.Hersteller != null && !string.IsNullOrEmpty(artikel.Hersteller.Name))
                {
                    uean.Hersteller = artikel.Hersteller.Name;
                }

                if (!string.IsNullOrEmpty(artikel.Name))
                {
                    uean.Produktbezeichnung = artikel.Name;
                }

                if (!string.IsNullOrEmpty(artikel.KurzBeschreibung))
                {
                    uean.Kurzbeschreibung = artikel.KurzBeschreibung;
                }

                if (!string.IsNullOrEmpty(artikel.Beschreibung))
                {
                    uean.Langbeschreibung = artikel.Beschreibung;
                }

                var attributeParameters = new StringBuilder();

                // Attributes missing a title or a value are dropped. Each kept pair is stripped of
                // control characters, URL-encoded and joined in query-string form, with & only
                // between pairs; for example, two attributes yield title1=value1&title2=value2.
                foreach (var attribute in artikel.ArtikelAttribute.Where(x => !string.IsNullOrEmpty(x.Titel) && !string.IsNullOrEmpty(x.Wert)))
                {
                    var title = HtmlUtils.FixEncode(HttpUtility.UrlEncode(HtmlUtils.StripControlCharacters(attribute.Titel), Encoding.Default));
                    var value = HtmlUtils.FixEncode(HttpUtility.UrlEncode(HtmlUtils.StripControlCharacters(attribute.Wert), Encoding.Default));
                    attributeParameters.Append((attributeParameters.Length > 0 ? "&" : string.Empty) + title + "=" + value);
                }

                if (attributeParameters.Length > 0)
                {
                    uean.Attribute = attributeParameters.ToString();
                }

                // A row holding nothing but the EAN is not saved, so a later run for the same EAN
                // builds it again.
                if (!string.IsNullOrEmpty(uean.MPN) || !string.IsNullOrEmpty(uean.Hersteller) || !string.IsNullOrEmpty(uean.Produktbezeichnung)
                    || !string.IsNullOrEmpty(uean.Kurzbeschreibung) || !string.IsNullOrEmpty(uean.Langbeschreibung) || !string.IsNullOrEmpty(uean.Attribute))
                {
                    unicorn.Save(uean);
                }
            }

            // Null search terms are replaced by an empty string on the article itself, for every
            // article with an EAN, whether or not a row was created.
            if (artikel.Suchbegriffe == null)
            {
                artikel.Suchbegriffe = string.Empty;
            }
       
            // Failures in the portal inserts are only logged as a warning and do not stop the
            // caller, while errors from the UEAN lookup or save above are not caught here.
            try
            {
                string pValue;
                if (artikel.FunktionsAttribute.TryGetValue("portal", out pValue))
                {
                    UPortalNeu.InsertIfNotExists(unicorn, new UPortalNeu { Marketplace = Shop.Marketplace.ToString(), PortalId = pValue, Ean = artikel.Ean, Sync = false });
                }

                // EBAY
                var ebayItem = wawi.Select<TEbayItem>().Where(TEbayItem.Columns.WawiID, artikel.WawiId).ExecuteFirst();
                if (ebayItem != null)
                {
                    // The eBay entry uses the fixed marketplace name ebay, and the item's primary
                    // category id as the portal id.
                    UPortalNeu.InsertIfNotExists(unicorn, new UPortalNeu { Marketplace = "ebay", PortalId = ebayItem.PrimaryCategoryId.ToString(), Ean = artikel.Ean, Sync = false });
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        #endregion
    }
}

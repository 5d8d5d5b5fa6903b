/*
 * Caches a transformed article description per article and shop in tArtikelbeschreibung, alongside
 * an MD5 hash of the source description it was made from. Save and Load both find the row through
 * Get by WawiArtId and ShopId. Save stores the hash with the replaced and spun texts. Load swaps
 * in the stored spun text only while the article's current description still hashes to the stored
 * value.
 */
using System;
using Draderel.Common.Exchange;
using Draderel.Utils;


namespace Draderel.Common.Database.Unicorn
{
    [Serializable]
    public sealed class UArtikelbeschreibung : UnicornTable
    {
        public UArtikelbeschreibung() : base(typeof(Columns))
        {
        }

        public override string TableName { get { return "tArtikelbeschreibung"; } }

        /// <summary>
        /// These properties wrap the base indexer by Columns ordinal; the ones without a getter are
        /// only ever written, by Save.
        /// </summary>
        private long WawiArtId { set { this[(int)Columns.WawiArtId] = value; } }
        private long ShopId { set { this[(int)Columns.ShopId] = value; } }
        private string OriginalHash { get { return (string)this[(int)Columns.OriginalHash]; } set { this[(int)Columns.OriginalHash] = value; } }
        private string Replaced { set { this[(int)Columns.Replaced] = value; } }
        private string Spinned { get { return (string)this[(int)Columns.Spinned]; } set { this[(int)Columns.Spinned] = value; } }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kId");
            RegisterColumn((int)Columns.WawiArtId, "kWawiArtId");
            RegisterColumn((int)Columns.ShopId, "kShopId");
            RegisterColumn((int)Columns.OriginalHash, "cOriginalHash");
            RegisterColumn((int)Columns.Replaced, "cReplaced");
            RegisterColumn((int)Columns.Spinned, "cSpinned");
        }



        /// <summary>
        /// Returns true, leaving Beschreibung untouched, when no row exists for this article and
        /// shop or when the MD5 of the current Beschreibung differs from the stored hash. Otherwise
        /// it overwrites Beschreibung with the stored spun text and returns false.
        /// </summary>
        public static bool Load(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            var result = Get(unicorn, shop, artikel);

            if (result == null || !HashUtils.CalculateMd5Hash(artikel.Beschreibung).Equals(result.OriginalHash))
            {
                return true;
            }
            else
            {
                artikel.Beschreibung = result.Spinned;
                return false;
            }
        }

        public static void Save(DatabaseConnector unicorn, UShop shop, Artikel artikel, string replaced, string spinned)
        {
            var result = Get(unicorn, shop, artikel);

            // An existing row is reused, so each article and shop pair keeps its one row, and only
            // the hash and texts are overwritten.
            if (result == null)
            {
                result = new UArtikelbeschreibung()
                {
                    WawiArtId = artikel.WawiId,
                    ShopId = shop.Id
                };
            }

            // The hash is taken from Beschreibung as it is at this moment, so Save must run while
            // it still holds the source text; saving after it was replaced by the spun text would
            // make the next Load see a mismatch and return true.
            result.OriginalHash = HashUtils.CalculateMd5Hash(artikel.Beschreibung);
            result.Replaced = replaced;
            result.Spinned = spinned;

            unicorn.Save(result);
        }

        private static UArtikelbeschreibung Get(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            return unicorn.Select<UArtikelbeschreibung>()
                     .Where(Columns.WawiArtId, artikel.WawiId, false)
                     .Where(Columns.ShopId, shop.Id, false)
                     .ExecuteFirst();
        }

        /// <summary>
        /// Each member's integer value is the index that RegisterColumns and the properties pass to
        /// the base.
        /// </summary>
        public enum Columns
        {
            ID,
            WawiArtId,
            ShopId,
            OriginalHash,
            Replaced,
            Spinned
        }
    }
}

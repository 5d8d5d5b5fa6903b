/*
 * Carries Etsy API constants: a permission list, a redirect address, the API root and two app
 * values. It also stores a permanent token and a permanent secret as settings with the bool
 * argument true.
 */
using System.Windows.Forms;

namespace Draderel.Common.Settings.Access
{
    public class EtsyAccess : MarketAccess
    {
        /// <summary>
        /// Holds six permission names; the array is static, so all instances share one array.
        /// </summary>
        public static readonly string[] Permissions = new[] { "listings_r", "listings_w", "listings_d", "shops_rw", "transactions_r", "transactions_w" };

        public const string OauthRedirect = "https://www.shopconnector.example/index.php?id=269";
        public const string Url = "https://openapi.etsy.com/";
        public const string AppKey = "YOUR_ETSY_APP_KEY";
        public const string SharedSecret = "YOUR_ETSY_SHARED_SECRET";

        public string PermanentToken
        {
            get
            {
                return GetSetting("PermanentToken", true);
            }
            set
            {
                SetSetting("PermanentToken", value, true);
            }
        }

        public string PermanentSecret
        {
            get
            {
                return GetSetting("PermanentSecret", true);
            }
            set
            {
                SetSetting("PermanentSecret", value, true);
            }
        }
    }
}

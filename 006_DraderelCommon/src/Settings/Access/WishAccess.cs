/*
 * Holds Wish API constants: the service root and two client values. It also stores an access
 * token, its expiry date and two merchant ids as settings. The token uses the bool argument true
 * and the merchant ids false.
 */
using System;
using Draderel.Common.Settings.Attributes;

namespace Draderel.Common.Settings.Access
{
    public class WishAccess : MarketAccess
    {
        public const string Url = "https://merchant.wish.com/";
        public const string ClientId = "YOUR_WISH_CLIENT_ID";
        public const string ClientKey = "client_secret";
        
        public DateTime TokenExpirationDate
        {
            get
            {
                // Reads as one year before now when unset, so an absent expiry counts as already
                // passed.
                return GetDateTimeSettings("TokenExpirationDate", DateTime.Now.AddYears(-1));
            }
            set
            {
                SetSetting("TokenExpirationDate", value);
            }
        }

		public string AccessToken
        {
            get
            {
                return GetSetting("AccessToken", true);
            }
            set
            {
                SetSetting("AccessToken", value, true);
            }
        }
        
		public string MerchantId
        {
            get
            {
                // MerchantId and MerchantUserId use separate keys and are set independently.
                return GetSetting("MerchantId", false);
            }
            set
            {
                SetSetting("MerchantId", value, false);
            }
        }

		public string MerchantUserId
        {
            get
            {
                return GetSetting("MerchantUserId", false);
            }
            set
            {
                SetSetting("MerchantUserId", value, false);
            }
        }
    }
}

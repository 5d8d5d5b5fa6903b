/*
 * Holds Idealo shop data and API access: shop id, name, client id and secret, plus a token and the
 * time it expires. All strings use the bool argument true; the expiry is a date setting with a
 * fallback in the past.
 */
using System;
using System.Windows.Forms;
using Draderel.Common.Settings.Attributes;
namespace Draderel.Common.Settings.Access
{
    public class IdealoAccess : MarketAccess
    {
        public string ShopId
        {
            get
            {
                return GetSetting("ShopId", true);
            }
            set
            {
                SetSetting("ShopId", value, true);
            }
        }
        
        public string Name
        {
            get
            {
                return GetSetting("Name", true);
            }
            set
            {
                SetSetting("Name", value, true);
            }
        }

        public string Token
        {
            get
            {
                return GetSetting("Token", true);
            }
            set
            {
                SetSetting("Token", value, true);
            }
        }

        public DateTime TokenExpiresAt
        {
            get
            {
                // With nothing stored this is one month before now, so an unset expiry already
                // lies in the past. AddMonths keeps the day of month where it can and clamps to
                // the shorter month's last day otherwise.
                return GetDateTimeSettings("TokenExpiresAt", DateTime.Now.AddMonths(-1));
            }
            set
            {
                SetSetting("TokenExpiresAt", value);
            }
        }

        public string ClientId
        {
            get
            {
                return GetSetting("ClientId", true);
            }
            set
            {
                SetSetting("ClientId", value, true);
            }
        }

        public string ClientSecret
        {
            get
            {
                return GetSetting("ClientSecret", true);
            }
            set
            {
                SetSetting("ClientSecret", value, true);
            }
        }
    }
}

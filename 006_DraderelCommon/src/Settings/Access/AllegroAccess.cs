/*
 * Keeps an Allegro token set as named settings: an access token and a refresh token, a lifetime
 * number and an expiry date. Each property reads and writes through the inherited setting helpers
 * under one fixed key string shared by its getter and setter.
 */
using System;
using System.Windows.Forms;
using Draderel.Common.Settings.Attributes;
namespace Draderel.Common.Settings.Access
{
    public class AllegroAccess : MarketAccess
    {
		public string AccessToken
        {
            get
            {
                // Both token strings pass true as the extra bool argument on read and on write.
                return GetSetting("AccessToken", true);
            }
            set
            {
                SetSetting("AccessToken", value, true);
            }
        }

		public string RefreshToken
        {
            get
            {
                return GetSetting("RefreshToken", true);
            }
            set
            {
                SetSetting("RefreshToken", value, true);
            }
        }

        public long ExpiresIn
        {
            get
            {
                // No fallback argument is passed; the setter stores the long as given.
                return GetIntSetting("ExpiresIn");
            }
            set
            {
                SetSetting("ExpiresIn", value);
            }
        }

        public DateTime TokenExpirationDate
        {
            get
            {
                // With nothing stored this yields a time one year before now, so an unset expiry
                // compares as already past.
                return GetDateTimeSettings("TokenExpirationDate", DateTime.Now.AddYears(-1));
            }
            set
            {
                SetSetting("TokenExpirationDate", value);
            }
        }
    }
}

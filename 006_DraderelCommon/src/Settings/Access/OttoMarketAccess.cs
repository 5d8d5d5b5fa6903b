/*
 * Holds Otto Market API access: an access token and a refresh token, each with its own expiry
 * date, plus username, password and a counter of rejected sign-ins. The strings use the bool
 * argument true. When unset, the dates fall back to one month before now and the counter to 0.
 */
using System;
using System.Windows.Forms;
using Draderel.Common.Settings.Attributes;

namespace Draderel.Common.Settings.Access
{
    public class OttoMarketAccess : MarketAccess
    {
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

        public DateTime TokenExpiresAt
        {
            get
            {
                // An unset value reads as a month in the past, so a token with no stored expiry
                // counts as lapsed in any comparison with now.
                return GetDateTimeSettings("TokenExpiresAt", DateTime.Now.AddMonths(-1));
            }
            set
            {
                SetSetting("TokenExpiresAt", value);
            }
        }

        public DateTime RefreshTokenExpiresAt
        {
            get
            {
                // Uses a separate key from TokenExpiresAt; the two dates are written
                // independently.
                return GetDateTimeSettings("RefreshTokenExpiresAt", DateTime.Now.AddMonths(-1));
            }
            set
            {
                SetSetting("RefreshTokenExpiresAt", value);
            }
        }

        public string Username
        {
            get
            {
                return GetSetting("Username", true);
            }
            set
            {
                SetSetting("Username", value, true);
            }
        }

        public string Password
        {
            get
            {
                return GetSetting("Password", true);
            }
            set
            {
                SetSetting("Password", value, true);
            }
        }

        public long CredentialsWrongCounter
        {
            get
            {
                // The setter replaces the stored count, so an increment means reading, adding and
                // writing back.
                return GetIntSetting("CredentialsWrongCounter", 0);
            }
            set
            {
                SetSetting("CredentialsWrongCounter", value);
            }
        }
    }
}

/*
 * Stores CDiscount credentials and an access token with its expiry date. The three strings pass
 * the bool argument true; the date is a separate date setting.
 */
using System;
using System.Windows.Forms;
using Draderel.Common.Settings.Attributes;

namespace Draderel.Common.Settings.Access
{
    public class CDiscountAccess : MarketAccess
    {
        public string User
        {
            get
            {
                return GetSetting("user", true);
            }
            set
            {
                SetSetting("user", value, true);
            }
        }

        public string Password
        {
            get
            {
                return GetSetting("password", true);
            }
            set
            {
                SetSetting("password", value, true);
            }
        }
        
        public string AccessToken
        {
            get
            {
                return GetSetting("accessToken", true);
            }
            set
            {
                SetSetting("accessToken", value, true);
            }
        }
        
        public DateTime ExpiryDate
        {
            get
            {
                // An unset expiry reads as the current moment rather than as a time in the past.
                return GetDateTimeSettings("expiryDate", DateTime.Now);
            }
            set
            {
                SetSetting("expiryDate", value);
            }
        }
    }
}

/*
 * Holds Auvito sign-in data under lower-case keys. The username and password pass the bool
 * argument true. The three provider fields and the service address pass false.
 */
using System.Windows.Forms;
namespace Draderel.Common.Settings.Access
{
    public class AuvitoAccess : MarketAccess
    {
        public string Username
        {
            get
            {
                // Credentials take true here, unlike the provider fields below.
                return GetSetting("username", true);
            }
            set
            {
                SetSetting("username", value, true);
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

        public string Provider
        {
            get
            {
                // The three provider fields are independent settings with their own keys. Changing
                // one key string leaves any value stored under the old key unread by this getter.
                return GetSetting("provider", false);
            }
            set
            {
                SetSetting("provider", value, false);
            }
        }
        
        public string ProviderUserId
        {
            get
            {
                return GetSetting("providerUserId", false);
            }
            set
            {
                SetSetting("providerUserId", value, false);
            }
        }

        public string ProviderPassword
        {
            get
            {
                return GetSetting("providerPassword", false);
            }
            set
            {
                SetSetting("providerPassword", value, false);
            }
        }

        /// <summary>
        /// The address of Auvito's web service (the sources name none); like ApiWebAccess's apiUrl it is kept plain.
        /// </summary>
        public string Url
        {
            get
            {
                // Read and written under url with false on both sides.
                return GetSetting("url", false);
            }
            set
            {
                SetSetting("url", value, false);
            }
        }
    }
}

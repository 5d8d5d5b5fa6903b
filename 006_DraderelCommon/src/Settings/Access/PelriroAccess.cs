/*
 * Stores a client id, client secret and project key for Pelriro. Only the secret passes the bool
 * argument true; the other two pass false.
 */
using System.Windows.Forms;
namespace Draderel.Common.Settings.Access
{
    public class PelriroAccess : MarketAccess
    {
        public string ClientId
        {
            get
            {
                return GetSetting("ClientId", false);
            }
            set
            {
                SetSetting("ClientId", value, false);
            }
        }

        public string ClientSecret
        {
            get
            {
                // Both getter and setter pass true here, unlike the neighbouring properties.
                return GetSetting("ClientSecret", true);
            }
            set
            {
                SetSetting("ClientSecret", value, true);
            }
        }

        public string ProjectKey
        {
            get
            {
                return GetSetting("ProjectKey", false);
            }
            set
            {
                SetSetting("ProjectKey", value, false);
            }
        }
    }
}

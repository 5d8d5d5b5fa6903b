/*
 * Keeps a web API's key and address as two string settings: the key is written with the bool
 * argument true and the address with false.
 */
using System.Windows.Forms;
namespace Draderel.Common.Settings.Access
{
    public class ApiWebAccess : MarketAccess
    {
        public string ApiKey
        {
            get
            {
                return GetSetting("apiKey", true);
            }
            set
            {
                SetSetting("apiKey", value, true);
            }
        }

        public string ApiUrl
        {
            get
            {
                return GetSetting("apiUrl", false);
            }
            set
            {
                SetSetting("apiUrl", value, false);
            }
        }
    }
}

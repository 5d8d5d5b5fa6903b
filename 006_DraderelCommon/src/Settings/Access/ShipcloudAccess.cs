/*
 * Stores a single Shipcloud API key under apiKey with the bool argument true.
 */
using System.Windows.Forms;
namespace Draderel.Common.Settings.Access
{
    public class ShipcloudAccess : MarketAccess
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
    }
}

/*
 * Stores a single DaWanda API key under apiKey, passing true on both read and write.
 */
using System.Windows.Forms;
using Draderel.Common.Settings.Attributes;
namespace Draderel.Common.Settings.Access
{
    public class DaWandaAccess : MarketAccess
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

/*
 * Stores a Metro Markets client key and secret key under ClientKey and SecretKey. Both are read
 * and written with the bool argument true.
 */
using System.Windows.Forms;
namespace Draderel.Common.Settings.Access
{
    public class MetroMarketsAccess : MarketAccess
    {
        public string ClientKey
        {
            get
            {
                return GetSetting("ClientKey", true);
            }
            set
            {
                SetSetting("ClientKey", value, true);
            }
        }
        
        public string SecretKey
        {
            get
            {
                return GetSetting("SecretKey", true);
            }
            set
            {
                SetSetting("SecretKey", value, true);
            }
        }
    }
}

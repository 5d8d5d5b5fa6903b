/*
 * Stores a PriceMinister user and password under the lower-case keys user and password. Each is
 * read and written with the bool argument true.
 */
using System.Windows.Forms;
using Draderel.Common.Settings.Attributes;

namespace Draderel.Common.Settings.Access
{
    public class PriceMinisterAccess : MarketAccess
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
    }
}

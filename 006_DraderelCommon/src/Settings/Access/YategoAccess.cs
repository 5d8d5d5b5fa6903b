/*
 * Stores a Yatego user and password under the keys user and password, both with the bool argument
 * true.
 */
using System.Windows.Forms;
namespace Draderel.Common.Settings.Access
{
    public class YategoAccess : MarketAccess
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

/*
 * Stores a ManoMano login and password under Login and Password. Both are read and written with
 * the bool argument true.
 */
using System.Windows.Forms;
namespace Draderel.Common.Settings.Access
{
    public class ManoManoAccess : MarketAccess
    {
        public string Login
        {
            get
            {
                return GetSetting("Login", true);
            }
            set
            {
                SetSetting("Login", value, true);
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
    }
}

/*
 * Stores a Sellerlogic login and password under Login and Password. Each is read and written with
 * the bool argument true.
 */
using System.Windows.Forms;
using Draderel.Common.Settings.Attributes;
namespace Draderel.Common.Settings.Access
{
    public class SellerlogicAccess : MarketAccess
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

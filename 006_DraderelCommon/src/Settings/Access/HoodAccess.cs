/*
 * Stores a Hood user and password with the bool argument true. Both keys come from two private
 * constants.
 */
using System.Windows.Forms;
using Draderel.Common.Settings.Attributes;
namespace Draderel.Common.Settings.Access
{
    public class HoodAccess : MarketAccess
    {
        /// <summary>
        /// These constants are the stored keys themselves. Changing their text moves the getter and
        /// setter to a new key together.
        /// </summary>
        const string user = "user";
        const string password = "password";

        public string User
        {
            get
            {
                return GetSetting(user, true);
            }
            set
            {
                SetSetting(user, value, true);
            }
        }

        public string Password
        {
            get
            {
                return GetSetting(password, true);
            }
            set
            {
                SetSetting(password, value, true);
            }
        }
    }
}

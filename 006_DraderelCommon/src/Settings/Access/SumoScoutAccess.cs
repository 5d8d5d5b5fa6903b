/*
 * Exposes a marketplace login, user and password, as settings under the keys "user" and
 * "password", both read and written with the flag true.
 */
namespace Draderel.Common.Settings.Access
{
  public class SumoScoutAccess : MarketAccess
    {
        public string User
        {
            get { return GetSetting("user", true); }
            set { SetSetting("user", value, true); }
        }

        public string Password
        {
            get { return GetSetting("password", true); }
            set { SetSetting("password", value, true); }
        }
    }
}

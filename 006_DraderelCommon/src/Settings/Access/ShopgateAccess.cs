/*
 * Exposes a merchant's API key, customer number, shop number, user and password as settings. The
 * API key and login fields are read and written with the flag true, while the customer and shop
 * numbers use false.
 */
namespace Draderel.Common.Settings.Access
{
  public class ShopgateAccess : MarketAccess
    {
        public string ApiKey
        {
          get { return GetSetting("apiKey", true); }
          set { SetSetting("apiKey", value, true); }
      }
        public string CustomerNumber
        {
          get { return GetSetting("customerNumber", false); }
          set { SetSetting("customerNumber", value, false); }
      }
        public string ShopNumber
        {
          get { return GetSetting("shopNumber", false); }
          set { SetSetting("shopNumber", value, false); }
        }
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

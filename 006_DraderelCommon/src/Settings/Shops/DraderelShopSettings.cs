/*
 * A shop settings type that adds nothing to ShopSettings.
 */
namespace Draderel.Common.Settings.Shops
{
    public class DraderelShopSettings : ShopSettings
    {
        public DraderelShopSettings()
        {
        }
    }
}

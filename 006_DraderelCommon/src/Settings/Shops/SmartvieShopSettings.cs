/*
 * A shop settings type with no settings beyond those of ShopSettings.
 */
namespace Draderel.Common.Settings.Shops
{
    public class SmartvieShopSettings : ShopSettings
    {
        public SmartvieShopSettings()
        {
        }
    }
}

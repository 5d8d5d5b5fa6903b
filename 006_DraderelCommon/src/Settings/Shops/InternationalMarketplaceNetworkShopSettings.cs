/*
 * Holds one flag, ImportOrdersPayed, read through GetBoolSetting and written only when IsAllowed
 * permits; denied writes vanish silently.
 */
namespace Draderel.Common.Settings.Shops
{
    public class InternationalMarketplaceNetworkShopSettings : ShopSettings
    {
        public bool ImportOrdersPayed
        {
            get { return GetBoolSetting("ImportOrdersPayed"); }
            set 
            {
                if (!IsAllowed()) return;

                SetSetting("ImportOrdersPayed", value, false); 
            }
        }
    }
}

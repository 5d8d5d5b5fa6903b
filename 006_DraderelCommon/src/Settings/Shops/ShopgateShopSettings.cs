/*
 * Holds one switch, UsePaypalAdress, which reads as true until set. Its setter skips the write
 * when IsAllowed() is false.
 */
namespace Draderel.Common.Settings.Shops
{
    public class ShopgateShopSettings : ShopSettings
    {
        public bool UsePaypalAdress
        {
            get
            {
                return GetBoolSetting("UsePaypalAdress", true);
            }
            set
            {
                if (!IsAllowed()) return;
                SetSetting("UsePaypalAdress", value);
            }
        }

        public ShopgateShopSettings()
        {
        }
    }
}

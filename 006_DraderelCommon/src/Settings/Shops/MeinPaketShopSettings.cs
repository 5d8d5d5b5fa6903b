/*
 * Holds one switch, HideInsteadDelete, which is false until set. Its setter does nothing when
 * IsAllowed() returns false.
 */
namespace Draderel.Common.Settings.Shops
{
    public class MeinPaketShopSettings : ShopSettings
    {
        public bool HideInsteadDelete
        {
            get
            {
                return GetBoolSetting("HideInsteadDelete", false);
            }
            set
            {
                if (!IsAllowed()) return;
                SetSetting("HideInsteadDelete", value);
            }
        }

        public MeinPaketShopSettings()
        {
        }
    }
}

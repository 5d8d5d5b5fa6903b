/*
 * Stores a target language string and a target shop id; both setters skip the write when IsAllowed
 * returns false.
 */
namespace Draderel.Common.Settings.Shops
{
    public class DeepLShopSettings : ShopSettings
    {
        public string SpracheTarget
        {
            get { return GetSetting("SpracheTarget"); }
            set 
            {
                if (!IsAllowed()) return;

                SetSetting("SpracheTarget", value, false); 
            }
        }
        public long ShopTarget
        {
            // Read with the one-argument GetIntSetting, so no explicit fallback is supplied.
            get { return GetIntSetting("ShopTarget"); }
            set 
            {
                if (!IsAllowed()) return;

                SetSetting("ShopTarget", value, false); 
            }
        }
    }
}

/*
 * Holds one flag, ExcluseNotConfirmedOrdersWithComment, whose setter writes only when IsAllowed
 * returns true and otherwise ignores the value.
 */
namespace Draderel.Common.Settings.Shops
{
    public class DaWandaShopSettings : ShopSettings
    {
        public bool ExcluseNotConfirmedOrdersWithComment
        {
            get { return GetBoolSetting("ExcluseNotConfirmedOrdersWithComment"); }
            set 
            {
                if (!IsAllowed()) return;

                SetSetting("ExcluseNotConfirmedOrdersWithComment", value, false); 
            }
        }
    }
}

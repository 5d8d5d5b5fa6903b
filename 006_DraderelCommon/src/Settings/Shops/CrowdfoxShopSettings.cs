/*
 * Holds two Crowdfox shop switches, both false until set. Each setter returns without writing when
 * IsAllowed() is false, so a disallowed assignment is dropped without an error.
 */
namespace Draderel.Common.Settings.Shops
{
    public class CrowdfoxShopSettings : ShopSettings
    {
        public bool UseMultiQuantity
        {
            get
            {
                return GetBoolSetting("UseMultiQuantity", false);
            }
            set
            {
                // The check runs before the write, so a blocked assignment leaves the stored value
                // as it was.
                if (!IsAllowed()) return;
                SetSetting("UseMultiQuantity", value);
            }
        }

        public bool DisallowWawiInvoiceCreation
        {
            get
            {
                return GetBoolSetting("DisallowWawiInvoiceCreation", false);
            }
            set
            {
                if (!IsAllowed()) return;
                SetSetting("DisallowWawiInvoiceCreation", value);
            }
        }

        public CrowdfoxShopSettings()
        {
        }
    }
}

/*
 * Holds one DisallowWawiInvoiceCreation flag, read with true as fallback and written only when
 * IsAllowed returns true.
 */
namespace Draderel.Common.Settings.Shops
{
    public class WayfairShopSettings : ShopSettings
    {
        public bool DisallowWawiInvoiceCreation
        {
            get { return GetBoolSetting("DisallowWawiInvoiceCreation", true); }
            set 
            {
                if (!IsAllowed()) return;

                SetSetting("DisallowWawiInvoiceCreation", value, false); 
            }
        }
    }
}

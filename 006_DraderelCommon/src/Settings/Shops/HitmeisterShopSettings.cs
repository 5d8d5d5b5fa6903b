/*
 * Groups settings for CSV listing and updates, mail hiding, invoice address, inventory feed,
 * storefront, fulfillment type and API version as typed properties over ShopSettings. Most setters
 * return early when IsAllowed is false; LastProductDataUpload, Storefront, FulfillmentType and
 * ActiveAPIVersion write unconditionally. Several getters pass a fallback as second argument.
 */
using System;

namespace Draderel.Common.Settings.Shops
{
    public class HitmeisterShopSettings : ShopSettings
    {
        public bool NoCsvListing
        {
            get { return GetBoolSetting("NoCsvListing"); }
            set 
            {
                // A denied write is ignored silently, so the property keeps reading as before.
                if (!IsAllowed()) return;

                SetSetting("NoCsvListing", value, false); 
            }
        }
        public bool HideMails
        {
            get { return GetBoolSetting("HideMails"); }
            set 
            {
                if (!IsAllowed()) return;

                SetSetting("HideMails", value, false); 
            }
        }
        public bool UseHitmeisterAsInvoiceAddress
        {
            // Passes true as fallback, while the other flags here use the one-argument
            // GetBoolSetting.
            get { return GetBoolSetting("UseHitmeisterAsInvoiceAddress", true); }
            set 
            {
                if (!IsAllowed()) return;

                SetSetting("UseHitmeisterAsInvoiceAddress", value, false); 
            }
        }
        public bool HideHitmeisterReMail
        {
            get { return GetBoolSetting("HideHitmeisterReMail"); }
            set 
            {
                if (!IsAllowed()) return;

                SetSetting("HideHitmeisterReMail", value, false); 
            }
        }
        public bool NoCsvUpdate
        {
            get { return GetBoolSetting("NoCsvUpdate"); }
            set 
            {
                if (!IsAllowed()) return;

                SetSetting("NoCsvUpdate", value, false); 
            }
        }
        public DateTime LastProductDataUpload
        {
            // Fallback is recomputed from the clock on every read and lies one month back.
            get { return GetDateTimeSettings("LastProductDataUpload", DateTime.Now.AddMonths(-1)); }
            set { SetSetting("LastProductDataUpload", value, false); }
        }
        public bool UseInventoryFeed
        {
            get { return GetBoolSetting("UseInventoryFeed"); }
            set 
            {
                if (!IsAllowed()) return;

                SetSetting("UseInventoryFeed", value, false); 
            }
        }
        public bool UseRealDe
        {
            get { return GetBoolSetting("UseRealDe"); }
            // Same permission gate as the braced setters, written as a single if.
            set { if (IsAllowed()) SetSetting("UseRealDe", value, false); }
        }
        public string Storefront
        {
            // Fallback is the Iso2 value of Interface.Land.DE.
            get { return GetSetting("Storefront", Interface.Land.DE.Iso2); }
            set { SetSetting("Storefront", value, false); }
        }
        public string FulfillmentType
        {
            // No fallback is passed, unlike Storefront above.
            get { return GetSetting("FulfillmentType"); }
            set { SetSetting("FulfillmentType", value, false); }
        }
        public string ActiveAPIVersion
        {
            // Read with a fixed string literal as fallback.
            get { return GetSetting("ActiveAPIVersion", "v1_1.0.0.0"); }
            set { SetSetting("ActiveAPIVersion", value, false); }
        }
        public bool ShowMigrateNotificationV2
        {
            get { return GetBoolSetting("ShowMigrateNotificationV2"); }
            set { if (IsAllowed()) SetSetting("ShowMigrateNotificationV2", value, false); }
        }
    }
}

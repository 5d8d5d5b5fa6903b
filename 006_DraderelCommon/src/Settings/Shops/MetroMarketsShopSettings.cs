/*
 * Settings for CSV listing and updates, mail hiding, invoice address, inventory feed, shipping
 * group mappings, storefront and tax number import. Setters check IsAllowed except
 * LastProductDataUpload, ShippingGroupIdMappings and Storefront; denied writes are dropped without
 * error.
 */
using System;
using System.Collections.Generic;

namespace Draderel.Common.Settings.Shops
{
    public class MetroMarketsShopSettings : ShopSettings
    {
        public bool NoCsvListing
        {
            get { return GetBoolSetting("NoCsvListing"); }
            set 
            {
                // Denied writes return before SetSetting, so the caller cannot tell the value was
                // ignored.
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
        public bool UseMetroMarketsAsInvoiceAddress
        {
            // Two getters here pass true as fallback: this one and ImportTaxNumbers.
            get { return GetBoolSetting("UseMetroMarketsAsInvoiceAddress", true); }
            set 
            {
                if (!IsAllowed()) return;

                SetSetting("UseMetroMarketsAsInvoiceAddress", value, false); 
            }
        }
        public bool HideMetroMarketsReMail
        {
            get { return GetBoolSetting("HideMetroMarketsReMail"); }
            set 
            {
                if (!IsAllowed()) return;

                SetSetting("HideMetroMarketsReMail", value, false); 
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
            // Fallback lies one month before the moment of reading and shifts with the clock.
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
        public Dictionary<string, string> ShippingGroupIdMappings
        {
            // String-to-string map read through GetMapping and handed whole to SetMapping on
            // write.
            get { return GetMapping("ShippingGroupIdMappings"); }
            set { SetMapping("ShippingGroupIdMappings", value); }
        }
        public string Storefront
        {
            // Fallback is the Iso2 value of Interface.Land.DE.
            get { return GetSetting("Storefront", Interface.Land.DE.Iso2); }
            set { SetSetting("Storefront", value, false); }
        }
        public bool ImportTaxNumbers
        {
            get { return GetBoolSetting("ImportTaxNumbers", true); }
            set
            {
                if (!IsAllowed()) return;

                SetSetting("ImportTaxNumbers", value, false);
            }
        }
    }
}

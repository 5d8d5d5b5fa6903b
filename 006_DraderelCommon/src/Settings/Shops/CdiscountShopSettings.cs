/*
 * Typed access to three per-shop settings kept through ShopSettings under keys equal to the
 * property names; only the listing flag checks IsAllowed before writing.
 */
using System;

namespace Draderel.Common.Settings.Shops
{
    public class CdiscountShopSettings : ShopSettings
    {
        /// <summary>
        /// The fallback argument is recomputed from the clock on every read, so it always lies one
        /// month before the moment of reading.
        /// </summary>
        public DateTime LastProductDataUpload
        {
            get { return GetDateTimeSettings("LastProductDataUpload", DateTime.Now.AddMonths(-1)); }
            set { SetSetting("LastProductDataUpload", value, false); }
        }
        public DateTime NextOfferDataUpload
        {
            get { return GetDateTimeSettings("NextOfferDataUpload", DateTime.Now.AddMonths(-1)); }
            set { SetSetting("NextOfferDataUpload", value, false); }
        }
        public bool NoProductDataListing
        {
            get { return GetBoolSetting("NoProductDataListing"); }
            set 
            {
                // Without permission the write is dropped silently, with no error to the caller.
                if (!IsAllowed()) return;

                SetSetting("NoProductDataListing", value, false); 
            }
        }
    }
}

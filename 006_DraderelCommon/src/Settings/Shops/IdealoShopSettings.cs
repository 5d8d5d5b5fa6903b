/*
 * Keeps a custom attribute name list and a flag for the V2 API, both stored in ShopSettings; only
 * the flag checks IsAllowed.
 */
using System;
using System.Collections.Generic;

namespace Draderel.Common.Settings.Shops
{
    public class IdealoShopSettings : ShopSettings
    {
        public List<string> CustomAttributes
        {
            // Returns a fresh list per read; changes must be assigned back to persist.
            get { return GetListSetting("CustomAttributes").ConvertAll(new Converter<object, string>(x => (string)x)); }
            set { SetListSetting("CustomAttributes", value.ConvertAll(new Converter<string, object>(x => x))); }
        }
        public bool UseIdealoV2Api
        {
            get { return GetBoolSetting("UseIdealoV2Api"); }
            set
            {
                if (!IsAllowed()) return;

                SetSetting("UseIdealoV2Api", value, false);
            }
        }
    }
}

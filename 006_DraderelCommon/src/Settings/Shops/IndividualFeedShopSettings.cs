/*
 * Stores custom attribute names and a NoHeaderChange flag whose setter writes only when IsAllowed
 * returns true.
 */
using System;
using System.Collections.Generic;

namespace Draderel.Common.Settings.Shops
{
    public class IndividualFeedShopSettings : ShopSettings
    {
        public List<string> CustomAttributes
        {
            get { return GetListSetting("CustomAttributes").ConvertAll(new Converter<object, string>(x => (string)x)); }
            // Assigning null throws, because ConvertAll is invoked on the value.
            set { SetListSetting("CustomAttributes", value.ConvertAll(new Converter<string, object>(x => x))); }
        }
        public bool NoHeaderChange
        {
            get { return GetBoolSetting("NoHeaderChange"); }
            set 
            {
                if (!IsAllowed()) return;

                SetSetting("NoHeaderChange", value, false); 
            }
        }
    }
}

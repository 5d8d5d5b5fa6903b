/*
 * Exposes a list of custom attribute names and a permission-gated invoice-creation flag as typed
 * properties over the ShopSettings store.
 */
using System;
using System.Collections.Generic;

namespace Draderel.Common.Settings.Shops
{
    public class Check24FashionShopSettings : ShopSettings
    {
        public List<string> CustomAttributes
        {
            // ConvertAll builds a new list on each read, so edits to the returned list are not
            // stored until it is assigned back; each element must be a string or null, or the cast
            // throws.
            get { return GetListSetting("CustomAttributes").ConvertAll(new Converter<object, string>(x => (string)x)); }
            set { SetListSetting("CustomAttributes", value.ConvertAll(new Converter<string, object>(x => x))); }
        }

        public bool DisallowWawiInvoiceCreation
        {
            get { return GetBoolSetting("DisallowWawiInvoiceCreation"); }
            set 
            {
                if (!IsAllowed()) return;

                SetSetting("DisallowWawiInvoiceCreation", value, false); 
            }
        }
    }
}

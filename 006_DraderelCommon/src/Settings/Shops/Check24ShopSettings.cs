/*
 * Same two settings as the fashion variant: a custom attribute name list and an invoice-creation
 * flag written only when IsAllowed returns true.
 */
using System;
using System.Collections.Generic;

namespace Draderel.Common.Settings.Shops
{
    public class Check24ShopSettings : ShopSettings
    {
        public List<string> CustomAttributes
        {
            get { return GetListSetting("CustomAttributes").ConvertAll(new Converter<object, string>(x => (string)x)); }
            // Assigning null throws, since ConvertAll is called on the value; each string is
            // passed on as object to SetListSetting.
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

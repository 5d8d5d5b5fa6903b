/*
 * Typed shipping, language, grid carrier and stock settings over ShopSettings. Only
 * ShippingCostLimit and AdditionalShippingCostPerArticle check IsAllowed; all other setters write
 * unconditionally. ShopLanguage is stored through the custom-object helpers rather than as a plain
 * string.
 */
using Draderel.Common.Interface;

namespace Draderel.Common.Settings.Shops
{
    public class ManoManoShopSettings : ShopSettings
    {
        public double ShippingCostLimit
        {
            get { return GetDoubleSetting("ShippingCostLimit"); }
            set 
            {
                // A denied write returns without error, leaving the limit as it was.
                if (!IsAllowed()) return;

                SetSetting("ShippingCostLimit", value, false); 
            }
        }
        public double AdditionalShippingCostPerArticle
        {
            get { return GetDoubleSetting("AdditionalShippingCostPerArticle"); }
            set 
            {
                if (!IsAllowed()) return;

                SetSetting("AdditionalShippingCostPerArticle", value, false); 
            }
        }
        public bool ShippingCostFreeRetour
        {
            get { return GetBoolSetting("ShippingCostFreeRetour"); }
            set { SetSetting("ShippingCostFreeRetour", value, false); }
        }
        public Sprache ShopLanguage
        {
            // A null result from GetCustomSetting falls back to Sprache.Deutsch through ??; the
            // fallback is not written back to the store.
            get { return GetCustomSetting<Sprache>("ShopLanguage") ?? Sprache.Deutsch; }
            set { SetCustomSetting<Sprache>("ShopLanguage", value); }
        }
        public bool UseGrid
        {
            get { return GetBoolSetting("UseGrid"); }
            set { SetSetting("UseGrid", value, false); }
        }
        /// <summary>
        /// GridCarrier1 to GridCarrier4 are four independent string keys, read with no fallback.
        /// </summary>
        public string GridCarrier1
        {
            get { return GetSetting("GridCarrier1"); }
            set { SetSetting("GridCarrier1", value, false); }
        }
        public string GridCarrier2
        {
            get { return GetSetting("GridCarrier2"); }
            set { SetSetting("GridCarrier2", value, false); }
        }
        public string GridCarrier3
        {
            get { return GetSetting("GridCarrier3"); }
            set { SetSetting("GridCarrier3", value, false); }
        }
        public string GridCarrier4
        {
            get { return GetSetting("GridCarrier4"); }
            set { SetSetting("GridCarrier4", value, false); }
        }
        public bool BestandZero
        {
            get { return GetBoolSetting("BestandZero"); }
            set { SetSetting("BestandZero", value, false); }
        }
        public bool RunSetDeleteOnce
        {
            get { return GetBoolSetting("RunSetDeleteOnce"); }
            set { SetSetting("RunSetDeleteOnce", value, false); }
        }
    }
}

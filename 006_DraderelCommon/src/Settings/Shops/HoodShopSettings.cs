/*
 * Holds shop mode, article limit, last validation time, five free-shipping thresholds and a
 * category flag as typed settings. ShopMode and the ShippingCostFree values check IsAllowed and
 * silently ignore denied writes; NoShopLimit, LastValidate, MaxArticle and UseShopCategories
 * always write.
 */
using System;

namespace Draderel.Common.Settings.Shops
{
    public class HoodShopSettings : ShopSettings
    {
        /// <summary>
        /// Explicit numbers 0 to 2 fix each member's integer value independent of declaration
        /// order.
        /// </summary>
        public enum ShopModeEnum
        {
            Silber = 0,
            Gold = 1,
            Platin = 2
        }

        public ShopModeEnum ShopMode
        {
            get { return GetEnumSetting<ShopModeEnum>("ShopMode"); }
            set 
            {
                if (!IsAllowed()) return;

                SetSetting("ShopMode", value, false); 
            }
        }
        public bool NoShopLimit
        {
            get { return GetBoolSetting("NoShopLimit"); }
            set { SetSetting("NoShopLimit", value, false); }
        }
        public DateTime LastValidate
        {
            // Fallback is seven days before the moment of reading, recomputed on each call.
            get { return GetDateTimeSettings("LastValidate", DateTime.Now.AddDays(-7)); }
            set { SetSetting("LastValidate", value, false); }
        }
        public long MaxArticle
        {
            // Fallback is 1000*1000*10 = 10,000,000, computed in int and widened to long; it fits
            // within int range.
            get { return GetIntSetting("MaxArticle", 1000*1000*10); }
            set { SetSetting("MaxArticle", value, false); }
        }
        public double ShippingCostFreeNat
        {
            // Five parallel thresholds share this shape; each has its own key ending in Nat, Eu,
            // At, Ch or Int.
            get { return GetDoubleSetting("ShippingCostFreeNat"); }
            set 
            {
                if (!IsAllowed()) return;

                SetSetting("ShippingCostFreeNat", value, false);
            }
        }
        public double ShippingCostFreeEu
        {
            get { return GetDoubleSetting("ShippingCostFreeEu"); }
            set 
            {
                if (!IsAllowed()) return;

                SetSetting("ShippingCostFreeEu", value, false); 
            }
        }
        public double ShippingCostFreeAt
        {
            get { return GetDoubleSetting("ShippingCostFreeAt"); }
            set 
            {
                if (!IsAllowed()) return;

                SetSetting("ShippingCostFreeAt", value, false); 
            }
        }
        public double ShippingCostFreeCh
        {
            get { return GetDoubleSetting("ShippingCostFreeCh"); }
            set 
            {
                if (!IsAllowed()) return;

                SetSetting("ShippingCostFreeCh", value, false); 
            }
        }
        public double ShippingCostFreeInt
        {
            get { return GetDoubleSetting("ShippingCostFreeInt"); }
            set 
            {
                if (!IsAllowed()) return;

                SetSetting("ShippingCostFreeInt", value, false); 
            }
        }
        public bool UseShopCategories
        {
            get { return GetBoolSetting("UseShopCategories"); }
            // Unlike its neighbours, this setter has no IsAllowed check.
            set 
            {
                SetSetting("UseShopCategories", value, false); 
            }
        }
    }
}

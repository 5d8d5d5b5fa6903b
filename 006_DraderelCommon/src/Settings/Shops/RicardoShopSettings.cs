/*
 * Holds Ricardo shop options: two note texts, a shipping text, several switches, two split limits
 * and a duration. Every setter returns early when IsAllowed() is false, dropping the assignment.
 * The switches and numbers are read with a fallback for when nothing is stored.
 */
using Draderel.Common.Settings.Attributes;

namespace Draderel.Common.Settings.Shops
{
    public class RicardoShopSettings : ShopSettings
    {
        public string RicardoGlobalDeliveryNotes
        { 
            get
            {
                // Like the other text settings here, this is read without a fallback argument and
                // with the bool argument false.
                return GetSetting("RicardoGlobalDeliveryNotes", false);
            }
            set
            {
                if (!IsAllowed()) return;
                SetSetting("RicardoGlobalDeliveryNotes", value, false);
            }
        }

        public string RicardoGlobalWarrantyNotes
        { 
            get
            {
                return GetSetting("RicardoGlobalWarrantyNotes", false);
            }
            set
            {
                if (!IsAllowed()) return;
                SetSetting("RicardoGlobalWarrantyNotes", value, false);
            }
        }

        public bool OnlyArticleWithoutStockPolicy
        {
            get
            {
                return GetBoolSetting("OnlyArticleWithoutStockPolicy", false);
            }
            set
            {
                if (!IsAllowed()) return;
                SetSetting("OnlyArticleWithoutStockPolicy", value);
            }
        }

        public bool RicardoOrderSplit
        {
            get
            {
                // Splitting is on unless switched off. The two limits below are stored regardless
                // of this switch.
                return GetBoolSetting("RicardoOrderSplit", true);
            }
            set
            {
                if (!IsAllowed()) return;
                SetSetting("RicardoOrderSplit", value);
            }
        }

        public double RicardoSplitValueLimit
        {
            get
            {
                // Falls back to 62.5 when unset. It is stored as a double, so a fraction is kept,
                // unlike the long amount limit below.
                return GetDoubleSetting("RicardoSplitValueLimit", 62.5);
            }
            set
            {
                if (!IsAllowed()) return;
                SetSetting("RicardoSplitValueLimit", value);
            }
        }

        public long RicardoSplitAmountLimit
        {
            get
            {
                // Falls back to 4 when unset; as a long it holds whole numbers only.
                return GetIntSetting("RicardoSplitAmountLimit", 4);
            }
            set
            {
                if (!IsAllowed()) return;
                SetSetting("RicardoSplitAmountLimit", value);
            }
        }


        public bool HinweisZahlungInEuro
        {
            get
            {
                return GetBoolSetting("HinweisZahlungInEuro", false);
            }
            set
            {
                if (!IsAllowed()) return;
                SetSetting("HinweisZahlungInEuro", value);
            }
        }
 
        public string VersandGemaessBeschreibung
        {
            get
            {
                // Free text under its own key, separate from the two global note texts above.
                return GetSetting("VersandGemaessBeschreibung", false);
            }
            set
            {
                if (!IsAllowed()) return;
                SetSetting("VersandGemaessBeschreibung", value, false);
            }
        }

        public bool AllowRelistOnFailure
        {
            get
            {
                // AllowRelistOnFailure, ConsiderPriceHysteria and UseJson all read as true when
                // unset, as RicardoOrderSplit does. The remaining switches read as false.
                return GetBoolSetting("AllowRelistOnFailure", true);
            }
            set
            {
                if (!IsAllowed()) return;
                SetSetting("AllowRelistOnFailure", value);
            }
        }

        public bool ConsiderPriceHysteria
        {
            get
            {
                return GetBoolSetting("ConsiderPriceHysteria", true);
            }
            set
            {
                if (!IsAllowed()) return;
                SetSetting("ConsiderPriceHysteria", value);
            }
        }

        public bool UseJson
        {
            get
            {
                return GetBoolSetting("UseJson", true);
            }
            set
            {
                if (!IsAllowed()) return;
                SetSetting("UseJson", value);
            }
        }

        public long ArticleDuration
        {
            get
            {
                // The fallback is the product 4 * 60 * 60, which is 14400.
                return GetIntSetting("ArticleDuration", 4 * 60 * 60);
            }
            set
            {
                if (!IsAllowed()) return;
                SetSetting("ArticleDuration", value);
            }
        }

        public RicardoShopSettings()
        {
        }
    }
}

/*
 * Holds string settings for API ids, line item states, tax ids and two mappings, plus two flags.
 * Each property reads and writes one key equal to its name through GetSetting, GetBoolSetting and
 * SetSetting. No getter passes a fallback, and only DisallowWawiInvoiceCreation checks IsAllowed,
 * so every other value is written whatever the caller's permission.
 */
namespace Draderel.Common.Settings.Shops
{
    public class PelriroShopSettings : ShopSettings
    {
        /// <summary>
        /// Read with the one-argument GetSetting, so no fallback string is supplied here.
        /// </summary>
        public string DeliveryStatementApiId
        {
            get { return GetSetting("DeliveryStatementApiId"); }
            // Setters pass false as the third SetSetting argument, as every SetSetting call in
            // these classes does.
            set { SetSetting("DeliveryStatementApiId", value, false); }
        }
        public string PricingApiId
        {
            get { return GetSetting("PricingApiId"); }
            set { SetSetting("PricingApiId", value, false); }
        }
        /// <summary>
        /// This and the next fourteen LineItemState properties are independent string keys; nothing
        /// here checks that two states hold different values.
        /// </summary>
        public string LineItemStateInitial
        {
            get { return GetSetting("LineItemStateInitial"); }
            set { SetSetting("LineItemStateInitial", value, false); }
        }
        public string LineItemStateExported
        {
            get { return GetSetting("LineItemStateExported"); }
            set { SetSetting("LineItemStateExported", value, false); }
        }
        public string LineItemStateOpen
        {
            get { return GetSetting("LineItemStateOpen"); }
            set { SetSetting("LineItemStateOpen", value, false); }
        }
        public string LineItemStateShipping
        {
            get { return GetSetting("LineItemStateShipping"); }
            set { SetSetting("LineItemStateShipping", value, false); }
        }
        public string LineItemStateReturnProcessed
        {
            get { return GetSetting("LineItemStateReturnProcessed"); }
            set { SetSetting("LineItemStateReturnProcessed", value, false); }
        }
        public string LineItemStatePicking
        {
            get { return GetSetting("LineItemStatePicking"); }
            set { SetSetting("LineItemStatePicking", value, false); }
        }
        public string LineItemStatePicked
        {
            get { return GetSetting("LineItemStatePicked"); }
            set { SetSetting("LineItemStatePicked", value, false); }
        }
        public string LineItemStateShipped
        {
            get { return GetSetting("LineItemStateShipped"); }
            set { SetSetting("LineItemStateShipped", value, false); }
        }
        public string LineItemStateBackorder
        {
            get { return GetSetting("LineItemStateBackorder"); }
            set { SetSetting("LineItemStateBackorder", value, false); }
        }
        public string LineItemStatePartnerCancelled
        {
            get { return GetSetting("LineItemStatePartnerCancelled"); }
            set { SetSetting("LineItemStatePartnerCancelled", value, false); }
        }
        public string LineItemStateCustomerCancelled
        {
            get { return GetSetting("LineItemStateCustomerCancelled"); }
            set { SetSetting("LineItemStateCustomerCancelled", value, false); }
        }
        public string LineItemStateFailed
        {
            get { return GetSetting("LineItemStateFailed"); }
            set { SetSetting("LineItemStateFailed", value, false); }
        }
        public string LineItemStateReturnDenied
        {
            get { return GetSetting("LineItemStateReturnDenied"); }
            set { SetSetting("LineItemStateReturnDenied", value, false); }
        }
        public string LineItemStateUnknownLost
        {
            get { return GetSetting("LineItemStateUnknownLost"); }
            set { SetSetting("LineItemStateUnknownLost", value, false); }
        }
        public string LineItemStateReturnInitiated
        {
            get { return GetSetting("LineItemStateReturnInitiated"); }
            set { SetSetting("LineItemStateReturnInitiated", value, false); }
        }
        /// <summary>
        /// Five TaxApiId strings start here, each under its own key; the number in each name is
        /// only part of the key string, not a value used in code.
        /// </summary>
        public string Tax0ApiId
        {
            get { return GetSetting("Tax0ApiId"); }
            set { SetSetting("Tax0ApiId", value, false); }
        }
        public string Tax7ApiId
        {
            get { return GetSetting("Tax7ApiId"); }
            set { SetSetting("Tax7ApiId", value, false); }
        }
        public string Tax19ApiId
        {
            get { return GetSetting("Tax19ApiId"); }
            set { SetSetting("Tax19ApiId", value, false); }
        }
        public string Tax5ApiId
        {
            get { return GetSetting("Tax5ApiId"); }
            set { SetSetting("Tax5ApiId", value, false); }
        }
        public string Tax16ApiId
        {
            get { return GetSetting("Tax16ApiId"); }
            set { SetSetting("Tax16ApiId", value, false); }
        }
        /// <summary>
        /// The whole mapping is held as one string; any structure inside it is handled by callers,
        /// not here.
        /// </summary>
        public string AttributToPelriroAttributMapping
        {
            get { return GetSetting("AttributToPelriroAttributMapping"); }
            set { SetSetting("AttributToPelriroAttributMapping", value, false); }
        }
        /// <summary>
        /// Stored as a single string like the attribute mapping above; SetSetting receives the
        /// value as given.
        /// </summary>
        public string RetoureToPelriroRetoureMapping
        {
            get { return GetSetting("RetoureToPelriroRetoureMapping"); }
            set { SetSetting("RetoureToPelriroRetoureMapping", value, false); }
        }
        /// <summary>
        /// One of two bool settings here; its setter writes without a permission check.
        /// </summary>
        public bool HandleAllOrders
        {
            get { return GetBoolSetting("HandleAllOrders"); }
            set { SetSetting("HandleAllOrders", value, false); }
        }
        public bool DisallowWawiInvoiceCreation
        {
            // Read with the one-argument GetBoolSetting, unlike classes here that pass true for
            // this flag.
            get { return GetBoolSetting("DisallowWawiInvoiceCreation"); }
            set 
            {
                // The only Pelriro setter with a permission check; without permission the value stays
                // as it was.
                if (!IsAllowed()) return;

                SetSetting("DisallowWawiInvoiceCreation", value, false);
            }

        }
    }
}

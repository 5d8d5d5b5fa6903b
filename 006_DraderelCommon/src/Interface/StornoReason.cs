namespace Draderel.Common.Interface
{
    /// <summary>
    /// Cancellation reasons. Undefined is last, so it is not the default value.
    /// </summary>
    public enum StornoReason
    {
        LowStock,
        CancelledByCustomer,
        PaymentRefused,
        LitigationSuspicion,
        FraudSuspicion,
        RefusedBySeller,
        NoShipment,
        NonPickedUpByCustomer,
        AutomaticCancellation,
        WrongPrice,
        WrongProductData,
        CustomerAgreement,
        ShippingAddressUndeliverable,
        CancelledByMarketplace,
        DelayedInventory,
        ProductExchange,
        Undefined,
        // Names the ERP tables (024) use; where a meaning stands above, the name takes its value.
        StorniertLiegtAmZollamt,
        FehlendHend,
        KundenSeitigeStornierung = CancelledByCustomer,
        KundenWunsch = CustomerAgreement,
        StorniertKaeufer = CancelledByCustomer,
        StorniertKeinVersandziel = ShippingAddressUndeliverable,
        StorniertNichtMehrZustellbar = ShippingAddressUndeliverable,
        StorniertNichtVorhanden = LowStock,
        StorniertNichtAufLagerstandGeprueft = DelayedInventory,
        StorniertPreisfindung = WrongPrice,
        // Names the order-sync tasks (019) use; where a meaning stands above, the name takes its value.
        ArticleStockout = LowStock,
        JtlAutomatik = AutomaticCancellation,
        Logistician_WawiStornoReason = FehlendHend + 1,
        // Etsy (016): the payment was refunded.
        Refund = Logistician_WawiStornoReason + 1
    }
}

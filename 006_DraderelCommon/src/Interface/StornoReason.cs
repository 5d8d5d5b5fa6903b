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
        Undefined
    }
}

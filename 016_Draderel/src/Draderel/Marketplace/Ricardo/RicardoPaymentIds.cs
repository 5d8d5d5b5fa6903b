namespace Draderel.Marketplace.Ricardo
{
    /// <summary>
    /// The payment conditions a Ricardo article names in ArticleInformation.PaymentConditionIds
    /// (what the buyer pays against); the ids of Ricardo's GetPaymentConditionsAndMethods.
    /// </summary>
    public enum PaymentCondition : byte
    {
        AgainstIBAN = 1,
        AgainstUPU = 2,
        AgainstPayPal = 3
    }

    /// <summary>
    /// The payment methods a Ricardo article names in ArticleInformation.PaymentMethodIds (how the
    /// buyer learns where to pay); the ids of Ricardo's GetPaymentConditionsAndMethods.
    /// </summary>
    public enum PaymentMethod
    {
        BankMessage = 1,
        Email = 2,
        DirectTransferToMerchant = 3,
        IntegratedPayPal = 4
    }
}

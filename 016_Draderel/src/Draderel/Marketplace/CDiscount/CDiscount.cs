/*
 * Enumerations of content kinds, delivery modes, packaging units, product statuses and shipping
 * cost fields; none sets explicit values, so each member's integer is its zero-based declaration
 * position.
 */
namespace Draderel.Marketplace.CDiscount
{
    public enum ContentType
    {
        Products,
        Offers,
        StockAndPrice
    }

    public enum DeliveryModes
    {
        Standard,
        Tracked,
        Registered,
        Express,
        BigParcelEco,
        BigParcelStandard,
        BigParcelComfort,
        MondialRelay,
        RelaisColis,
        SoColissimo
    }

    public enum PackagingUnit
    {
        Liter,
        Kilo,
        SquareMetres,
        CubicMetres,
        /// <summary>
        /// None is declared last, so its value is 4, not 0, and a default PackagingUnit is Liter.
        /// </summary>
        None
    }

    public enum ProductCreationStatus
    {
        CreatedFromExcelFile,
        Submitted,
        IntegrationPending,
        AutoCheckDone,
        ManualCheckToBeDone,
        ManualChecksPending,
        ManualChecksValid,
        Integrated,
        Rejected
    }

    public enum ProductExistenceStatus
    {
        Exists,
        ExistsNot,
        NotAllowed,
        QuotaError
    }

    /// <summary>
    /// Ten Main members come first, then ten Additional in the same order, so each Additional
    /// equals its Main plus ten, e.g. StandardMain 0, StandardAdditional 10.
    /// </summary>
    public enum ShippingCosts
    {
        StandardMain,
        TrackedMain,
        RegisteredMain,
        ExpressMain,
        EcoMain,
        UsualMain,
        ComfortMain,
        MondialRelayMain,
        RelaisColisMain,
        SoColissimoMain,
        StandardAdditional,
        TrackedAdditional,
        RegisteredAdditional,
        ExpressAdditional,
        EcoAdditional,
        UsualAdditional,
        ComfortAdditional,
        MondialRelayAdditional,
        RelaisColisAdditional,
        SoColissimoAdditional
    }
}

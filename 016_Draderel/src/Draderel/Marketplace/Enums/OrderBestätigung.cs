namespace Draderel.Marketplace.Enums
{
    /// <summary>
    /// Values are explicit, so reordering members keeps stored numbers stable. A new member needs
    /// its own unused number.
    /// </summary>
    public enum OrderBestätigung
    {
        LagerbestandVerfuegbar = 0,
        BeiVersand = 1,
        ManuellDurchHändler = 2,
        Immer = 3,
        // Names the order-sync tasks (019) use; where a meaning stands above, the name takes its value.
        OrderConfirmation = LagerbestandVerfuegbar,
        OrderConfirmationWhenShipped = BeiVersand,
        FloServerÜbernimmt = 4
    }
}

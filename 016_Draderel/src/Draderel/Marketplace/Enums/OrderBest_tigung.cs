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
        Immer = 3
    }
}

namespace Draderel.Common.Interface
{
    /// <summary>
    /// All is first and means every customer category.
    /// </summary>
    public enum KundenKategorie
    {
        All,
        B2C,
        B2B,
        C2C,
        D2C
    }
}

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
        D2C,
        // Names the ERP tables (024) use; where a meaning stands above, the name takes its value.
        None,
        Alle = All,
        B2b = B2B,
        B2c = B2C,
        C2c = C2C,
        D2c = D2C
    }
}

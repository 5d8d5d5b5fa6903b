namespace Draderel.Licence
{
    /// <summary>
    /// Repräsentiert einen Lizenztyp
    /// </summary>
    public enum LicenceType
    {
        /// <summary>
        /// Testversion
        /// </summary>
        Trial = 0,
        /// <summary>
        /// Sonderlizenz
        /// </summary>
        Startup = 1,
        /// <summary>
        /// Vollversion
        /// </summary>
        Full = 2
    }
}

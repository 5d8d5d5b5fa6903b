namespace Draderel.Marketplace.Ricardoshops
{
    /// <summary>
    /// The lowercase member names are kept as written, since the enum name itself may be used as
    /// the group text; renaming them would change that text.
    /// </summary>
    public enum RicardoshopsRequestGroup
    {
        /// <summary>
        /// For product uploads of ricardo.ch shops
        /// </summary>
        products = 0,

        /// <summary>
        /// For orderstatus
        /// </summary>
        orderstatus = 1,

        /// <summary>
        /// For ordercancel
        /// </summary>
        ordercancel = 2,

        /// <summary>
        /// For orderreturn
        /// </summary>
        orderreturn = 3,

        /// <summary>
        /// For orderdelay
        /// </summary>
        orderdelay = 4,
    }
}

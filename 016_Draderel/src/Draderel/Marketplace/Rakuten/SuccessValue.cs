namespace Draderel.Marketplace.Rakuten
{
    /// <summary>
    /// Indicate the type of the returned value for the rakuten method call.
    /// </summary>
    public enum SuccessValue
    {
        /// <summary>
        /// Returned value for an error
        /// </summary>
        Error = -1,

        /// <summary>
        /// No data present with the given criteria
        /// </summary>
        Empty = 0,

        /// <summary>
        /// Data present
        /// </summary>
        Success = 1
    }
}

namespace Draderel.Common.Interface
{
    /// <summary>
    /// Error kinds. None is 0, so a default value means no error.
    /// </summary>
    public enum ErrorValue
    {
        None,
        Invalid,
        NotSupported,
        UploadError,
        MarketplaceError,
        MarketplaceAssert,
        AssertError,
        DataBaseError
    }
}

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
        DataBaseError,
        // Names the ERP tables (024) use; where a meaning stands above, the name takes its value.
        NoValidArticle,
        NotValid = Invalid,
        // Names the article sync task (019) uses; where a meaning stands above, the name takes its value.
        AssertingError = AssertError,
        AssertFail = AssertError,
        AddFail = NoValidArticle + 1
    }
}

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
        // Error kinds the ERP connector (024) and the article sync task (019) name.
        NoValidArticle,
        AddFail
    }
}

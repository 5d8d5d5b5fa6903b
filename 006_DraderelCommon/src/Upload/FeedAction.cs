/*
 * Lists nine feed actions as int values, from AddEditFile at 0 to RemoveDeleteLock at 8.
 */
namespace Draderel.Common.Upload
{
    public enum FeedAction
    {
        AddEditFile,
        DeleteFile,
        SetFeedName,
        SetHeader,
        FeedInfo,
        PurgeFeed,
        SetFooter,
        SetDeleteLock,
        RemoveDeleteLock
    }
}

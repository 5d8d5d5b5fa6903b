/*
 * Kinds of file transfer: invoice or refund, each as an upload or a download, plus Unknown as 0.
 */
namespace Draderel.Common.Database.Unicorn
{
    public enum FilesType
    {
        Unknown,
        InvoiceUpload,
        RefundUpload,
        InvoiceDownload,
        RefundDownload
    }
}

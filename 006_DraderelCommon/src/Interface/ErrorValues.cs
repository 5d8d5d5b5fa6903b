/*
 * Gathers six error status values into one static array that callers can enumerate.
 */
namespace Draderel.Common.Interface
{
    public struct ErrorValues
    {
        public static ErrorValue[] AllErrors { get; } = { ErrorValue.Invalid, ErrorValue.NotSupported, ErrorValue.UploadError, ErrorValue.MarketplaceError, ErrorValue.MarketplaceAssert, ErrorValue.AssertError };
    }
}

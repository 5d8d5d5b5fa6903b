/*
 * API error kinds; Unknown is 0 and therefore the default.
 */
namespace Draderel.Common.Exceptions.Web
{
    public enum ApiError
    {
        Unknown,
        ApiDown
    }
}

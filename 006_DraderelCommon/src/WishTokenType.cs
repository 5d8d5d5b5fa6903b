/*
 * Names the two token kinds that ParseTokenType can return.
 */
namespace Draderel.Common
{
    public enum WishTokenType
    {
        AccessToken,
        RefreshToken
    }
}

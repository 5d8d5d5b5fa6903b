/*
 * Holds one token record for a merchant, with its expiry time, kind and token strings, and turns a
 * raw kind string into a WishTokenType.
 */
using System;

namespace Draderel.Common
{
    public class WithTokenEntry
    {
        public string MerchantId { get; set;  }
        public string MerchantUserId { get; set; }
        public DateTime ExpiryTime { get; set; }
        public WishTokenType TokenType { get; set; }
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }

        public static WishTokenType ParseTokenType(string raw)
        {
            // Lower-casing makes the match case-insensitive, so "Refresh_Token" also matches; any
            // other text, including an empty one, gives AccessToken, and a null raw throws.
            if (raw.ToLower() == "refresh_token")
            {
                return WishTokenType.RefreshToken;
            }
            else
            {
                return WishTokenType.AccessToken;
            }
        }
    }
}

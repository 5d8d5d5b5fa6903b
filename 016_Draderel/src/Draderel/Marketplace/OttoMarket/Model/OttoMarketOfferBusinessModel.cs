/*
 * Business-model choices starting at 1, so a default 0 names no member.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Draderel.Marketplace.OttoMarket.Model
{
    public enum OttoMarketOfferBusinessModel
    {
        All = 1,
        B2B = 2,
        B2C = 3
    }
}

/*
 * Product states numbered from 1, so the default value 0 matches no member.
 */
namespace Draderel.Marketplace.OttoMarket.Model {
    public enum OttoMarketProductStatusInternal {
        Published = 1,
        Incomplete = 2,
        Blacklisted = 3
    }
}

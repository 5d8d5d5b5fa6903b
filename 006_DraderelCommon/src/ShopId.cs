/*
 * Pairs a UShop with a numeric Id as one value.
 */
using Draderel.Common.Database.Unicorn;

namespace Draderel.Common
{
    public class ShopId
    {
        public UShop Shop { get; set; }
        public long Id { get; set; }
    }
}

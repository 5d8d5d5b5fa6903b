/*
 * Holds the Wish shop settings; the variant code reads its Warehouses list when it sends shipping
 * costs.
 */
using Draderel.Common;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Utils;
using static Draderel.Utils.ApiRequest;
using Draderel.Marketplace.Wish.Exchange;

namespace Draderel.Marketplace.Wish
{
    public partial class WishConnector : BatchMarketplaceConnector
    {
        private WishShopSettings _wishShopSettings;
    }
}

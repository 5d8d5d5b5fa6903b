using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Interface;

namespace Draderel.Marketplace.Sellerlogic.Models
{
    /// <summary>
    /// The attributes a Sellerlogic shop offers for mapping: the columns of the feed, none of them
    /// required.
    /// </summary>
    internal static class SellerlogicAttributes
    {
        /// <summary> A new list on each call, one attribute per column of LiquidHeader in feed order. </summary>
        public static List<MarketplaceAttribute> MarketplaceAttributes =>
            SellerlogicArtikel.LiquidHeader.Split(';')
                .Select(column => new MarketplaceAttribute(column) { IsRequired = false })
                .ToList();
    }
}

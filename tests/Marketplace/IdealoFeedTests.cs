using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Marketplace.Idealo.Models;
using Xunit;

namespace Backend.Tests.Marketplace
{
    public class IdealoFeedTests
    {
        /// <summary>
        /// Attributes come as name and value pairs, so the argument count must be even.
        /// </summary>
        private static IdealoArtikel Row(params string[] attribute)
        {
            var artikel = new Artikel { ArtikelNummer = "A-1", Name = "Lampe", Preis = 40m };
            for (var i = 0; i < attribute.Length; i += 2)
                artikel.FunktionsAttribute[attribute[i]] = attribute[i + 1];
            return new IdealoArtikel(artikel, null, new UShop { Id = 9301, Marketplace = Marketplaces.Idealo }, new ShopSettings(),
                new MarketplaceSettings(), new IdealoShopSettings(), new List<string>());
        }

        [Fact]
        public void The_repricing_minimum_comes_from_the_absolute_attribute_else_from_the_percentage()
        {
            Assert.Equal("40.00", Row().Preis);
            Assert.Null(Row().DirektkaufRepricing);
            // A decimal comma is read: "32,50" comes out as "32.50".
            Assert.Equal("32.50", Row("repricerminimumpriceabsolute", "32,50").DirektkaufRepricing);
            // 15 percent of the price 40 is 6.00.
            Assert.Equal("6.00", Row("repricerminimumpricepercent", "15").DirektkaufRepricing);
            // "0,15" is read as the same 15 percent: 0.15 × 40 = 6.00, even with an absolute value
            // of 40 present.
            Assert.Equal("6.00", Row("repricerminimumpriceabsolute", "40", "repricerminimumpricepercent", "0,15").DirektkaufRepricing);
        }

        [Fact]
        public void An_Idealo_feed_price_of_a_thousand_or_more_is_written_without_a_thousands_separator()
        {
            var artikel = new Artikel { ArtikelNummer = "A-1", Name = "Sofa", Preis = 1234.5m };

            var row = new IdealoArtikel(artikel, null, new UShop { Id = 9302, Marketplace = Marketplaces.Idealo }, new ShopSettings(),
                new MarketplaceSettings(), new IdealoShopSettings(), new List<string>());

            // Written with a decimal point, two decimals and no grouping: 1234.5 gives "1234.50",
            // not "1,234.50".
            Assert.Equal("1234.50", row.Preis);
        }
    }
}

using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Marketplace;
using Draderel.Marketplace.ManoMano;
using Draderel.Marketplace.MeinPaket;
using Draderel.Marketplace.Pelriro;
using Draderel.Marketplace.SumoScout;
using Xunit;

namespace Backend.Tests.Marketplace2
{
    public class ConnectorChoiceTests
    {
        [Fact]
        public void ManoMano_MeinPaket_SumoScout_and_Pelriro_shops_get_their_connectors()
        {
            Assert.IsType<ManoManoConnector>(MarketplaceConnectors.Create(new UShop { Id = 9201, Marketplace = Marketplaces.ManoMano }));
            Assert.IsType<MeinPaketConnector>(MarketplaceConnectors.Create(new UShop { Id = 9202, Marketplace = Marketplaces.MeinPaket }));
            Assert.IsType<SumoScoutConnector>(MarketplaceConnectors.Create(new UShop { Id = 9203, Marketplace = Marketplaces.SumoScout }));
            Assert.IsType<PelriroConnector>(MarketplaceConnectors.Create(new UShop { Id = 9204, Marketplace = Marketplaces.Pelriro }));
        }

        [Fact]
        public void MetroMarkets_and_CDiscount_shops_get_their_connectors()
        {
            Assert.IsType<Draderel.Marketplace.MetroMarkets.MetroMarketsConnector>(MarketplaceConnectors.Create(new UShop { Id = 9207, Marketplace = Marketplaces.MetroMarkets }));
            Assert.IsType<Draderel.Marketplace.CDiscount.CdiscountConnector>(MarketplaceConnectors.Create(new UShop { Id = 9208, Marketplace = Marketplaces.CDiscount }));
        }
    }
}

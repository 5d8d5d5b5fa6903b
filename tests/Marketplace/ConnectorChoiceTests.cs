using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Marketplace;
using Draderel.Marketplace.Idealo;
using Draderel.Marketplace.Auvito;
using Draderel.Marketplace.Hitmeister;
using Draderel.Marketplace.InternationalMarketplaceNetwork;
using Draderel.Marketplace.Check24;
using Draderel.Marketplace.Crowdfox;
using Draderel.Marketplace.Dummy;
using Draderel.Marketplace.IndividualFeed;
using Draderel.Marketplace.ManoMano;
using Draderel.Marketplace.MeinPaket;
using Draderel.Marketplace.Pelriro;
using Draderel.Marketplace.SumoScout;
using Xunit;

namespace Backend.Tests.Marketplace
{
    public class ConnectorChoiceTests
    {
        /// <summary>
        /// MarketplaceConnectors picks the connector from the shop's Marketplace.
        /// </summary>
        private static MarketplaceConnector For(long id, Marketplaces marketplace)
        {
            // Create hands back the same connector for a repeated shop (asserted below). Each test
            // therefore uses shop ids of its own, so a connector made for another test is never
            // returned.
            return MarketplaceConnectors.Create(new UShop { Id = id, Marketplace = marketplace });
        }

        [Fact]
        public void A_shop_gets_the_connector_named_after_its_marketplace_and_keeps_it()
        {
            Assert.IsType<Check24Connector>(For(9101, Marketplaces.Check24));
            Assert.IsType<CrowdfoxConnector>(For(9102, Marketplaces.Crowdfox));
            Assert.IsType<IndividualFeedConnector>(For(9103, Marketplaces.IndividualFeed));
            Assert.IsType<IdealoConnector>(For(9105, Marketplaces.Idealo));
            Assert.IsType<HitmeisterConnector>(For(9106, Marketplaces.Hitmeister));
            Assert.IsType<InternationalMarketplaceNetworkConnector>(For(9107, Marketplaces.InternationalMarketplaceNetwork));
            Assert.IsType<AuvitoConnector>(For(9108, Marketplaces.Auvito));
            // Two separate UShop objects with the same id and marketplace yield the same instance.
            Assert.Same(For(9101, Marketplaces.Check24), For(9101, Marketplaces.Check24));
        }

        [Fact]
        public void A_marketplace_without_connector_falls_back_to_the_dummy()
        {
            // Lafeo has no connector of its own, so the dummy stands in.
            Assert.IsType<DummyConnector>(For(9104, Marketplaces.Lafeo));
        }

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
            Assert.IsType<Draderel.Marketplace.MetroMarkets.MetroMarketsConnector>(MarketplaceConnectors.Create(new UShop { Id = 9215, Marketplace = Marketplaces.MetroMarkets }));
            Assert.IsType<Draderel.Marketplace.CDiscount.CdiscountConnector>(MarketplaceConnectors.Create(new UShop { Id = 9216, Marketplace = Marketplaces.CDiscount }));
        }
    }
}

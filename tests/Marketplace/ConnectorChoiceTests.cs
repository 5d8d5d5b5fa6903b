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
using Xunit;

namespace Backend.Tests.Marketplace
{
    public class ConnectorChoiceTests
    {
        private static MarketplaceConnector For(long id, Marketplaces marketplace)
        {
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
            Assert.Same(For(9101, Marketplaces.Check24), For(9101, Marketplaces.Check24));
        }

        [Fact]
        public void A_marketplace_without_connector_falls_back_to_the_dummy()
        {
            Assert.IsType<DummyConnector>(For(9104, Marketplaces.Lafeo));
        }
    }
}

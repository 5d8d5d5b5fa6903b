using System.Reflection;
using Draderel.Common.Interface;
using Draderel.Marketplace.InternationalMarketplaceNetwork;
using Xunit;

namespace Backend.Tests.Marketplace
{
    public class InternationalMarketplaceNetworkTests
    {
        /// <summary>
        /// MapVersandDienstleister is private and static, so it is reached by reflection; renaming
        /// it makes GetMethod return null and Invoke throw.
        /// </summary>
        private static string Carrier(VersandDienstleister carrier) =>
            (string)typeof(InternationalMarketplaceNetworkConnector).GetMethod("MapVersandDienstleister", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { carrier });

        [Fact]
        public void A_shipment_names_the_carrier_as_the_marketplace_spells_it_and_an_unknown_carrier_not_at_all()
        {
            Assert.Equal("DeutschePost", Carrier(VersandDienstleister.Dp));
            Assert.Equal("4PX", Carrier(VersandDienstleister.FourPx));
            Assert.Equal("Hermes", Carrier(VersandDienstleister.Hermes));
            // A carrier with no marketplace spelling maps to null rather than to its enum name.
            Assert.Null(Carrier(VersandDienstleister.Spedition));
        }
    }
}

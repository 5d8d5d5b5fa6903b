/*
 * Tests the International Marketplace Network connector: how carriers are named for shipments,
 * that unusable credentials are reported invalid, and that orders are fetched page by page without
 * repeats. Private members are reached through reflection. The paging test points the static
 * request base address at a local server and restores it in a finally block, so later tests see
 * the default.
 */
using System.Linq;
using System.Reflection;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Marketplace;
using Draderel.Marketplace.InternationalMarketplaceNetwork;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Backend.Tests.Marketplace
{
    public class InternationalMarketplaceNetworkTests
    {
        /// <summary>
        /// Invokes the private static carrier mapping for one carrier and returns the string it
        /// gives, which is null when the mapping has no name for it.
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
            // Spedition has no name on the marketplace, so null is expected.
            Assert.Null(Carrier(VersandDienstleister.Spedition));
        }

        [Fact]
        public void Credentials_whose_test_request_cannot_be_sent_are_not_reported_valid()
        {
            // A token pasted with a line break in it cannot go into a request header, so the test request throws before it is sent.
            var connector = new InternationalMarketplaceNetworkConnector(new UShop { Id = 9604, Name = "IMN", Marketplace = Marketplaces.InternationalMarketplaceNetwork });

            Assert.False(connector.ValidateCredentials("m", "0a1b2c\n3d4e5f"));
        }

        [Fact]
        public void Orders_are_paged_by_their_start_position_so_each_order_comes_once()
        {
            // The server holds three orders and answers from the asked start position (1 = first order).
            string Page(string body)
            {
                // The page function reads the offset from each request body, so what it answers
                // depends on what the connector asks for.
                var offset = (int)JObject.Parse(body)["offset"];
                // Offset 1 yields orders 1 to 3, while offset 101 yields none because every number
                // from 101 up is above 3.
                var orders = Enumerable.Range(offset, 100).Where(n => n <= 3)
                    .Select(n => "{\"marketplace_code\":\"R1\",\"marketplace_order_id\":\"O" + n + "\",\"order_status\":\"InProgress\"}");
                // Each page reports 3 as the total entry count, whatever it contains.
                return "{\"pagination_result\":{\"total_entry_count\":3},\"orders\":[" + string.Join(",", orders) + "]}";
            }
            using (var server = new LocalServer(200, "application/json", Page, Page))
            {
                InternationalMarketplaceNetworkRequest.BaseUrl = server.Url;
                try
                {
                    var connector = new InternationalMarketplaceNetworkConnector(new UShop { Id = 9603, Name = "IMN", Marketplace = Marketplaces.InternationalMarketplaceNetwork });
                    // ShopSettings and access are set through reflection, so the connector has
                    // settings and credentials without further setup.
                    typeof(MarketplaceConnector).GetProperty("ShopSettings", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connector, new ShopSettings());
                    typeof(InternationalMarketplaceNetworkConnector).GetField("access", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(connector, new InternationalMarketplaceNetworkAccess { MerchantCode = "m", PrimaryToken = "t" });

                    // Each of the three orders appears exactly once, in page order.
                    Assert.Equal(new[] { "O1", "O2", "O3" }, connector.Bestellungen.Select(b => b.ShopId).ToArray());
                    // The last request asked from 101, which is one page of 100 past the first
                    // offset of 1; stepping by the 3 orders received would have asked from 4.
                    Assert.Equal(101, (int)JObject.Parse(server.RequestBody)["offset"]);
                }
                finally
                {
                    // Restores the default base address for the other tests.
                    InternationalMarketplaceNetworkRequest.BaseUrl = "https://sellerportal.int-mkp-prod.com/api/v1.0";
                }
            }
        }
    }
}

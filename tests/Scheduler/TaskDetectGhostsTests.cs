using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using Backend.Tests.Common;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Marketplace;
using Draderel.Marketplace.Dummy;
using Draderel.Scheduler.Tasks;
using Xunit;

namespace Backend.Tests.Scheduler
{
    /// <summary>
    /// The ghost check: which of the listings a marketplace holds have no settled sync record.
    /// </summary>
    [Collection(SqlStandInCollection.Name)]
    public class TaskDetectGhostsTests
    {
        /// <summary> The shop's listings as the marketplace reports them. </summary>
        private sealed class ListingConnector : DummyConnector
        {
            /// <summary>
            /// The listings come from here instead of from a marketplace.
            /// </summary>
            public ListingConnector(UShop shop) : base(shop)
            {
            }

            /// <summary>
            /// Does nothing, so that no setup of the base connector runs.
            /// </summary>
            public override void OnCreate()
            {
            }

            public override void GetArtikel(Action<Artikel> onArtikel, bool reverse)
            {
                onArtikel(new Artikel { ShopId = "G-1" });
                onArtikel(new Artikel { ShopId = "G-2" });
            }
        }

        private readonly SqlStandIn _server;

        public TaskDetectGhostsTests(SqlStandIn server)
        {
            _server = server;
        }

        [Fact]
        public void A_listing_the_sync_uploaded_is_no_ghost_and_one_without_a_sync_record_is()
        {
            using (var master = _server.Connect("master"))
            {
                // Each test class uses its own database name on the shared server.
                master.Execute("CREATE DATABASE GHOSTTEST");
            }
            using (var unicorn = _server.Connect("GHOSTTEST"))
            {
                unicorn.Execute(SqlStandIn.CreateArtikelTable);
                // This is the settings table that ShopSettings.Save writes into.
                unicorn.Execute("CREATE TABLE tEinstellungenShop (kId INT PRIMARY KEY, kShopId INT NULL, cGroup VARCHAR(255) NULL, cKey VARCHAR(255) NULL, cValue TEXT NULL)");
                var shop = new UShop { Id = 8811 };
                var settings = new ShopSettings();
                settings.JtlAccess.Instance = _server.Instance;
                settings.JtlAccess.Database = "eazybusiness";
                settings.JtlAccess.User = "sa";
                settings.JtlAccess.Password = "test";
                ShopSettings.Save(unicorn, shop, settings, "test");
                // The connector is put into the static connector cache, so CheckShop uses it
                // instead of creating one for the shop. The entry stays for the whole process; the
                // shop id is not used by other tests.
                var connectors = (ConcurrentDictionary<long, MarketplaceConnector>)typeof(MarketplaceConnectors).GetField("CachedConnectors", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                connectors[shop.Id] = new ListingConnector(shop);

                // The sync records the marketplace's confirmation of G-1's upload.
                UArtikel.Success(unicorn, shop, new Artikel { WawiId = 21, ShopId = "G-1" }, "hash", ActionValue.Add);

                var result = TaskDetectGhosts.CheckShop(unicorn, shop, settings);

                // Both listings count; only G-2 lacks a sync record and is reported as "missing".
                Assert.Equal(2, result.ArtikelCount);
                var ghost = Assert.Single(result.ArtikelErrors);
                Assert.Equal("G-2", ghost.Key.ShopId);
                Assert.Equal("missing", ghost.Value);
            }
        }
    }
}

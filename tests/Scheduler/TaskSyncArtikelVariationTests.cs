using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Backend.Tests.Common;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Marketplace;
using Draderel.Scheduler.Tasks;
using Xunit;

namespace Backend.Tests.Scheduler
{
    /// <summary>The services and sync jobs read their logins from the registry, which the stand-in sets.</summary>
    [Collection(SqlStandInCollection.Name)]
    public class TaskSyncArtikelVariationTests
    {
        private readonly SqlStandIn _server;

        public TaskSyncArtikelVariationTests(SqlStandIn server)
        {
            _server = server;
        }

        /// <summary>
        /// Connector that offers only the variation feature. Every list it returns is empty, so
        /// only the parent handed in directly can reach the callback.
        /// </summary>
        private sealed class VariationsConnector : MarketplaceConnector
        {
            public VariationsConnector(UShop shop) : base(shop, "Variations")
            {
                SupportedFeatures.Add(Features.Vakozuordnungen);
            }

            public override List<ArtikelBaseFields> AssertBase() => new List<ArtikelBaseFields>();
            public override List<ArtikelFields> AssertArtikel() => new List<ArtikelFields>();
            public override List<KategorieFields> AssertKategorien() => new List<KategorieFields>();
            public override List<Bestellung> Bestellungen => new List<Bestellung>();
        }

        [Fact]
        public void A_variation_parent_is_passed_on_once()
        {
            var shop = new UShop { Id = 3 };
            var settings = new ShopSettings();
            settings.JtlAccess.Instance = _server.Instance;
            settings.JtlAccess.Database = "eazybusiness";
            settings.JtlAccess.User = "sa";
            settings.JtlAccess.Password = "test";
            var task = new TaskSyncArtikel(SyncType.LazyRest, shop, settings, new ApplicationSettings());
            // The private field is set by name. If it is renamed, GetField returns null and the
            // test fails with a NullReferenceException.
            typeof(TaskSyncArtikel).GetField("marketplace", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(task, new VariationsConnector(shop));
            // Single fails unless there is exactly one generic Assert method. It is closed over
            // Artikel so that it takes the parent below.
            var assert = typeof(TaskSyncArtikel).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
                .Single(m => m.Name == "Assert" && m.IsGenericMethodDefinition).MakeGenericMethod(typeof(Artikel));
            var parent = new Artikel { WawiId = 1, ShopId = "M-1" };
            parent.VakoArtikel.Add(new VakoArtikel { WawiId = 2 });

            var passed = 0;
            // The first argument is null, and each call of the callback counts one pass. One
            // variation child must not send the parent through twice.
            assert.Invoke(task, new object[] { null, parent, new Action<Artikel>(a => passed++) });

            Assert.Equal(1, passed);
        }
    }
}

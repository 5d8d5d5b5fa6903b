using System;
using Backend.Tests.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Wawi.JTL.Table;
using Xunit;

namespace Backend.Tests.WawiJTL
{
    /// <summary> The orders of the older ERP schema (tBestellung) that the order import takes for a shop's, on the SQL Server stand-in. </summary>
    [Collection(SqlStandInCollection.Name)]
    public class BestellungShopTests
    {
        private readonly SqlStandIn _server;

        public BestellungShopTests(SqlStandIn server)
        {
            _server = server;
        }

        [Fact]
        public void GetByShopId_does_not_find_another_shops_order_with_the_same_number()
        {
            using (var master = _server.Connect("master"))
            {
                master.Execute("CREATE DATABASE ORDERSHOPTEST");
            }
            using (var unicorn = _server.Connect("ORDERSHOPTEST"))
            using (var wawi = _server.Connect("eazybusiness"))
            {
                unicorn.Execute("CREATE TABLE tEinstellungenShop (kId INT PRIMARY KEY, kShopId INT NULL, cGroup VARCHAR(255) NULL, cKey VARCHAR(255) NULL, cValue TEXT NULL)");
                var shop = new UShop { Id = 9022, Name = "A" };
                var otherShop = new UShop { Id = 9023, Name = "B" };
                // Each shop gets a company of its own in its access settings. Both shops search
                // the same order number, so the company is what tells their orders apart.
                foreach (var (s, company) in new[] { (shop, 1), (otherShop, 2) })
                {
                    var settings = ShopSettings.Load(unicorn, s);
                    settings.JtlAccess.Company = company;
                    ShopSettings.Save(unicorn, s, settings, "test");
                }
                // The order the import made for the first shop: platform 140, the company of the shop's access.
                wawi.Execute("INSERT INTO tBestellung (kBestellung, cInetBestellnr, nPlatform, kFirma, kShop) VALUES (9022, 'ORDER-9022', 140, 1, 0)");
                try
                {
                    var bestellung = new Bestellung { ShopId = "ORDER-9022" };

                    Assert.Equal(9022, TBestellung.GetByShopId(wawi, unicorn, shop, bestellung).Id);
                    // Same number, other company: the second shop must get null, not the first
                    // shop's order.
                    Assert.Null(TBestellung.GetByShopId(wawi, unicorn, otherShop, bestellung));
                }
                finally
                {
                    // Only the order row is removed. The settings rows stay in the test database.
                    wawi.Execute("DELETE FROM tBestellung WHERE kBestellung = 9022");
                }
            }
        }
    }
}

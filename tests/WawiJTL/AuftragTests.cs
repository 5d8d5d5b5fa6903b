using System;
using Backend.Tests.Common;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Wawi.CYLATRO.NewTable;
using Draderel.Wawi.JTL.NewTable;
using Xunit;

namespace Backend.Tests.WawiJTL
{
    /// <summary> Order look-ups of the ERP's sales tables, on the SQL Server stand-in. </summary>
    [Collection(SqlStandInCollection.Name)]
    public class AuftragTests
    {
        private readonly SqlStandIn _server;

        public AuftragTests(SqlStandIn server)
        {
            _server = server;
        }

        [Fact]
        public void A_shipping_line_gives_no_article_for_the_delivery_note()
        {
            using (var wawi = _server.Connect("eazybusiness"))
            {
                // The row goes into the shared eazybusiness database, so the finally block deletes
                // it by its key even when the assertion fails.
                wawi.Execute("INSERT INTO Verkauf.tAuftragPosition (kAuftragPosition, kArtikel, kAuftrag, nType) VALUES (9811, 77, 9811, 2)");
                try
                {
                    // Null, not article 77: the article of this line must not come back.
                    Assert.Null(TAuftragPosition.GetArtikelIdByIdWithoutVersandGutscheinAndSoOn(wawi, 9811, true));
                }
                finally
                {
                    wawi.Execute("DELETE FROM Verkauf.tAuftragPosition WHERE kAuftragPosition = 9811");
                }
            }
        }

        [Fact]
        public void An_order_stored_under_its_shop_id_is_found_though_it_has_a_marketplace_number()
        {
            using (var master = _server.Connect("master"))
            {
                master.Execute("CREATE DATABASE AUFTRAGTEST");
            }
            using (var unicorn = _server.Connect("AUFTRAGTEST"))
            using (var wawi = _server.Connect("eazybusiness"))
            {
                unicorn.Execute("CREATE TABLE tEinstellungenShop (kId INT PRIMARY KEY, kShopId INT NULL, cGroup VARCHAR(255) NULL, cKey VARCHAR(255) NULL, cValue TEXT NULL)");
                // cExterneAuftragsnummer holds the shop id SHOP-9812, not the marketplace number
                // MP-9812, so the look-up has to match on the shop id.
                wawi.Execute("INSERT INTO Verkauf.tAuftrag (kAuftrag, cAuftragsNr, cExterneAuftragsnummer, dErstellt) VALUES (9812, 'AU-9812', 'SHOP-9812', GETDATE())");
                try
                {
                    var shop = new UShop { Id = 9812, Name = "Main", Marketplace = Marketplaces.Etsy };
                    var bestellung = new Bestellung { ShopId = "SHOP-9812", Bestellnummer = "MP-9812", Shop = shop.Convert() };

                    // With the null-conditional, a missing order fails the assertion on its value
                    // instead of throwing.
                    Assert.Equal(9812, TAuftrag.GetByShopId(wawi, unicorn, shop, bestellung)?.Id);
                }
                finally
                {
                    wawi.Execute("DELETE FROM Verkauf.tAuftrag WHERE kAuftrag = 9812");
                }
            }
        }

        [Fact]
        public void Two_orders_merged_into_each_other_give_the_other_order()
        {
            using (var wawi = _server.Connect("eazybusiness"))
            {
                // A cycle: each order names the other as its old one. The look-up still has to
                // stop and give 9814.
                wawi.Execute("INSERT INTO Verkauf.tAuftragMerge_Log (kAuftrag, kAuftragAlt) VALUES (9814, 9813)");
                wawi.Execute("INSERT INTO Verkauf.tAuftragMerge_Log (kAuftrag, kAuftragAlt) VALUES (9813, 9814)");
                try
                {
                    Assert.Equal(9814, TAuftragMergeLog.GetNewWawiOrderId(wawi, 9813L));
                }
                finally
                {
                    wawi.Execute("DELETE FROM Verkauf.tAuftragMerge_Log WHERE kAuftrag IN (9813, 9814)");
                }
            }
        }
    }
}

/*
 * Checks that TRechnungPosition.Create writes a parent row into Rechnung.tRechnungPosition when an
 * invoice line names only a bill of materials part or configurator items, and that the child rows
 * point to that parent. Each test creates its own unicorn database through master and builds
 * product tables in it. It seeds order positions in the eazybusiness database, which both tests
 * share, and registers the marketplace lines through UBestellungPosition.InsertOrUpdate. Then it
 * calls Create and reads the rows back. A finally block deletes the eazybusiness rows by the
 * test's own keys, 9950 or 9960, so the two tests never touch each other's rows.
 */
using System.Collections.Generic;
using Backend.Tests.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Wawi.JTL.NewTable;
using Xunit;

namespace Backend.Tests.WawiJTL
{
    /// <summary> The invoices that the order import writes into the ERP for a marketplace's invoice, on the SQL Server stand-in. </summary>
    [Collection(SqlStandInCollection.Name)]
    public class RechnungTests
    {
        private readonly SqlStandIn _server;

        /// <summary>
        /// xUnit passes in the SqlStandIn fixture of the collection named in the attribute, so the
        /// test classes in that collection share one server.
        /// </summary>
        public RechnungTests(SqlStandIn server)
        {
            _server = server;
        }

        [Fact]
        public void An_invoice_line_of_a_bill_of_materials_part_gets_the_parent_row_and_points_to_it()
        {
            using (var master = _server.Connect("master"))
            {
                // Each test needs its own database name because CREATE DATABASE runs on master
                // before any connection to that name is opened.
                master.Execute("CREATE DATABASE RECHNUNGPOSTEST");
            }
            using (var unicorn = _server.Connect("RECHNUNGPOSTEST"))
            using (var wawi = _server.Connect("eazybusiness"))
            {
                SqlStandIn.CreateProductTables(unicorn);
                // The order holds a bill of materials (its head points to itself) and one of its parts.
                wawi.Execute("INSERT INTO Verkauf.tAuftragPosition (kAuftragPosition, kAuftrag, kArtikel, cArtNr, cName, fAnzahl, nType, kAuftragStueckliste) VALUES (9951, 9950, 51, 'SET-51', 'Set', 1, 1, 9951)");
                // The part has quantity 2, and its kAuftragStueckliste of 9951 ties it to the head
                // inserted above.
                wawi.Execute("INSERT INTO Verkauf.tAuftragPosition (kAuftragPosition, kAuftrag, kArtikel, cArtNr, cName, fAnzahl, nType, kAuftragStueckliste) VALUES (9952, 9950, 52, 'TEIL-52', 'Teil', 2, 1, 9951)");
                try
                {
                    var shop = new UShop { Id = 9950, Name = "Main", Marketplace = Marketplaces.Etsy };
                    // Registers the part under marketplace order M-9950 in unicorn, with the same
                    // ShopId TEIL-52 and order position 9952 that the invoice line and order row
                    // use; Create receives unicorn, which is how it can map the line to position
                    // 9952.
                    UBestellungPosition.InsertOrUpdate(unicorn, shop, "M-9950", 9950, "TEIL-52", 9952, 2, 0, null);
                    // The invoice lists only the part, so any row for head 9951 must come from
                    // Create itself.
                    var rechnung = new Rechnung { Rechnungspositionen = { new RechnungsPosition { ShopId = "TEIL-52", Menge = 2, Steuer = Steuer.MwSt19 } } };
                    // Create takes these dictionaries by ref; the test starts them empty and
                    // checks only the return value and the written rows.
                    var rollup = new Dictionary<string, List<long>>();
                    var amounts = new Dictionary<string, decimal>();

                    Assert.True(TRechnungPosition.Create(wawi, unicorn, new Bestellung { ShopId = "M-9950" }, rechnung, new TRechnung { Id = 9950 }, new TAuftrag { Id = 9950 }, ref rollup, ref amounts, shop));

                    var head = wawi.Execute<long>("SELECT kRechnungPosition FROM Rechnung.tRechnungPosition WHERE kRechnung = 9950 AND kAuftragPosition = 9951", 0L);
                    // A key above 0 shows that a row for head position 9951 was written under
                    // invoice 9950.
                    Assert.True(head > 0);
                    // The part's row must hold the head row's key in kStuecklisteRechnungPos.
                    Assert.Equal(head, wawi.Execute<long>("SELECT kStuecklisteRechnungPos FROM Rechnung.tRechnungPosition WHERE kRechnung = 9950 AND kAuftragPosition = 9952", 0L));
                }
                finally
                {
                    // Deletes only the rows keyed to this test's invoice and order, since
                    // eazybusiness is shared.
                    wawi.Execute("DELETE FROM Rechnung.tRechnungPosition WHERE kRechnung = 9950");
                    wawi.Execute("DELETE FROM Verkauf.tAuftragPosition WHERE kAuftrag = 9950");
                }
            }
        }

        [Fact]
        public void Two_invoice_lines_with_the_same_configurator_parent_get_one_parent_row_and_both_point_to_it()
        {
            using (var master = _server.Connect("master"))
            {
                master.Execute("CREATE DATABASE RECHNUNGKONFIGTEST");
            }
            using (var unicorn = _server.Connect("RECHNUNGKONFIGTEST"))
            using (var wawi = _server.Connect("eazybusiness"))
            {
                SqlStandIn.CreateProductTables(unicorn);
                // The order holds a configurator parent and two of its items.
                wawi.Execute("INSERT INTO Verkauf.tAuftragPosition (kAuftragPosition, kAuftrag, kArtikel, cArtNr, cName, fAnzahl, nType, fVKNetto) VALUES (9961, 9960, 61, 'PC-61', 'PC', 1, 1, 500)");
                // Both items name 9961 in kKonfigVater; the parent alone has a price (fVKNetto
                // 500).
                wawi.Execute("INSERT INTO Verkauf.tAuftragPosition (kAuftragPosition, kAuftrag, kArtikel, cArtNr, cName, fAnzahl, nType, kKonfigVater) VALUES (9962, 9960, 62, 'RAM-62', 'RAM', 1, 1, 9961)");
                wawi.Execute("INSERT INTO Verkauf.tAuftragPosition (kAuftragPosition, kAuftrag, kArtikel, cArtNr, cName, fAnzahl, nType, kKonfigVater) VALUES (9963, 9960, 63, 'SSD-63', 'SSD', 1, 1, 9961)");
                try
                {
                    var shop = new UShop { Id = 9960, Name = "Main", Marketplace = Marketplaces.Etsy };
                    UBestellungPosition.InsertOrUpdate(unicorn, shop, "M-9960", 9960, "RAM-62", 9962, 1, 0, null);
                    UBestellungPosition.InsertOrUpdate(unicorn, shop, "M-9960", 9960, "SSD-63", 9963, 1, 0, null);
                    // The two invoice lines name only RAM-62 and SSD-63, never the parent PC-61.
                    var rechnung = new Rechnung { Rechnungspositionen = { new RechnungsPosition { ShopId = "RAM-62", Menge = 1, Steuer = Steuer.MwSt19 }, new RechnungsPosition { ShopId = "SSD-63", Menge = 1, Steuer = Steuer.MwSt19 } } };
                    var rollup = new Dictionary<string, List<long>>();
                    var amounts = new Dictionary<string, decimal>();

                    Assert.True(TRechnungPosition.Create(wawi, unicorn, new Bestellung { ShopId = "M-9960" }, rechnung, new TRechnung { Id = 9960 }, new TAuftrag { Id = 9960 }, ref rollup, ref amounts, shop));

                    // A count of exactly 1 shows the shared parent is written once and not once
                    // for each item.
                    Assert.Equal(1, wawi.Execute<int>("SELECT COUNT(*) FROM Rechnung.tRechnungPosition WHERE kRechnung = 9960 AND kAuftragPosition = 9961", 0));
                    var parent = wawi.Execute<long>("SELECT kRechnungPosition FROM Rechnung.tRechnungPosition WHERE kRechnung = 9960 AND kAuftragPosition = 9961", 0L);
                    // Both items must point to that single row through kKonfigVaterRechnungPos.
                    Assert.Equal(parent, wawi.Execute<long>("SELECT kKonfigVaterRechnungPos FROM Rechnung.tRechnungPosition WHERE kRechnung = 9960 AND kAuftragPosition = 9962", 0L));
                    Assert.Equal(parent, wawi.Execute<long>("SELECT kKonfigVaterRechnungPos FROM Rechnung.tRechnungPosition WHERE kRechnung = 9960 AND kAuftragPosition = 9963", 0L));
                }
                finally
                {
                    // Removes invoice 9960's rows first and then the seeded order positions of
                    // order 9960.
                    wawi.Execute("DELETE FROM Rechnung.tRechnungPosition WHERE kRechnung = 9960");
                    wawi.Execute("DELETE FROM Verkauf.tAuftragPosition WHERE kAuftrag = 9960");
                }
            }
        }
    }
}

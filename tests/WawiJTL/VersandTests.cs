/*
 * Checks how the logistics reads list orders whose parcels have no tracking number, once through
 * the Table TVersand, once through the NewTable TVersand and once through JtlConnector.GetVersand
 * without the parcel filter. Each test gets its own product database from ProductDatabase and
 * writes its ERP rows into eazybusiness under fixed ids, deleting them in finally. An order with
 * two delivery notes must appear once, with both notes in id order and each note once, however
 * many parcels it has. A last test checks that both schemas add up the quantities of one order
 * position across two notes.
 */
using System;
using System.Linq;
using Backend.Tests.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Wawi.JTL;
using Xunit;

namespace Backend.Tests.WawiJTL
{
    /// <summary>
    /// The shipments without tracking number that the logistics task reports, as the old and the new ERP schema
    /// give them, on the SQL Server stand-in.
    /// </summary>
    [Collection(SqlStandInCollection.Name)]
    public class VersandTests
    {
        private readonly SqlStandIn _server;

        public VersandTests(SqlStandIn server)
        {
            _server = server;
        }

        /// <summary>
        /// Creates a database with the given name, adds the product tables and returns the open
        /// connection, which the caller owns and disposes. The name must be new, since CREATE
        /// DATABASE fails for an existing one.
        /// </summary>
        private DatabaseConnector ProductDatabase(string name)
        {
            using (var master = _server.Connect("master"))
            {
                master.Execute("CREATE DATABASE " + name);
            }
            var db = _server.Connect(name);
            SqlStandIn.CreateProductTables(db);
            return db;
        }

        [Fact]
        public void Old_schema_an_order_with_two_delivery_notes_keeps_both_and_each_note_once()
        {
            using (var unicorn = ProductDatabase("VERSANDOLDSCHEMATEST"))
            using (var wawi = _server.Connect("eazybusiness"))
            {
                wawi.Execute("INSERT INTO tBestellung (kBestellung, cBestellNr) VALUES (9900, 'B-9900')");
                wawi.Execute("INSERT INTO tLieferschein (kLieferschein, kBestellung) VALUES (9901, 9900)");
                wawi.Execute("INSERT INTO tLieferschein (kLieferschein, kBestellung) VALUES (9902, 9900)");
                // The second note has two parcels; no parcel has a tracking number yet.
                wawi.Execute("INSERT INTO tVersand (kVersand, kLieferschein) VALUES (9901, 9901)");
                // An empty cIdentCode and a missing one are both expected to count as no tracking
                // number, so note 9902 must list both parcels.
                wawi.Execute("INSERT INTO tVersand (kVersand, kLieferschein, cIdentCode) VALUES (9902, 9902, '')");
                wawi.Execute("INSERT INTO tVersand (kVersand, kLieferschein) VALUES (9903, 9902)");
                try
                {
                    var shop = new UShop { Id = 9900, Name = "Main" };

                    // Single fails if order 9900 is listed more than once, so this also checks
                    // that the order is not repeated per note or parcel.
                    var order = Draderel.Wawi.JTL.Table.TVersand.GetNonTrackingIdBestellVersandInfos(wawi, unicorn, shop, Land.DE).Single(i => i.WawiId == 9900);

                    // Notes come in ascending id order, each once, even though 9902 has two
                    // parcels.
                    Assert.Equal(new long[] { 9901, 9902 }, order.LieferscheinVersandInfos.Select(l => l.WawiId));
                    // The second note holds both its parcels, the NULL one and the empty one.
                    Assert.Equal(2, order.LieferscheinVersandInfos[1].VersandInfos.Count);
                }
                finally
                {
                    // Parcels, then notes, then the order: the reverse of the order they were
                    // written in.
                    wawi.Execute("DELETE FROM tVersand WHERE kVersand IN (9901, 9902, 9903)");
                    wawi.Execute("DELETE FROM tLieferschein WHERE kLieferschein IN (9901, 9902)");
                    wawi.Execute("DELETE FROM tBestellung WHERE kBestellung = 9900");
                }
            }
        }

        [Fact]
        public void New_schema_an_order_with_two_delivery_notes_keeps_both_and_each_note_once()
        {
            using (var unicorn = ProductDatabase("VERSANDNEWSCHEMATEST"))
            using (var wawi = _server.Connect("eazybusiness"))
            {
                // Here the order lives in Verkauf.tAuftrag with customer 9910 in tkunde; the notes
                // still use kBestellung, set to the kAuftrag id 9910.
                wawi.Execute("INSERT INTO Verkauf.tAuftrag (kAuftrag, kKunde, cAuftragsNr, dErstellt) VALUES (9910, 9910, 'AU-9910', GETDATE())");
                wawi.Execute("INSERT INTO tkunde (kKunde, cKundenNr) VALUES (9910, 'K-9910')");
                wawi.Execute("INSERT INTO tLieferschein (kLieferschein, kBestellung) VALUES (9911, 9910)");
                wawi.Execute("INSERT INTO tLieferschein (kLieferschein, kBestellung) VALUES (9912, 9910)");
                // Same parcel layout as the old-schema test: one NULL code on 9911, and one empty
                // and one NULL code on 9912.
                wawi.Execute("INSERT INTO tVersand (kVersand, kLieferschein) VALUES (9911, 9911)");
                wawi.Execute("INSERT INTO tVersand (kVersand, kLieferschein, cIdentCode) VALUES (9912, 9912, '')");
                wawi.Execute("INSERT INTO tVersand (kVersand, kLieferschein) VALUES (9913, 9912)");
                try
                {
                    var shop = new UShop { Id = 9910, Name = "Main" };

                    // As above, Single also fails if order 9910 appears more than once.
                    var order = Draderel.Wawi.JTL.NewTable.TVersand.GetNonTrackingIdBestellVersandInfos(wawi, unicorn, shop, Land.DE).Single(i => i.WawiId == 9910);

                    Assert.Equal(new long[] { 9911, 9912 }, order.LieferscheinVersandInfos.Select(l => l.WawiId));
                    Assert.Equal(2, order.LieferscheinVersandInfos[1].VersandInfos.Count);
                }
                finally
                {
                    wawi.Execute("DELETE FROM tVersand WHERE kVersand IN (9911, 9912, 9913)");
                    wawi.Execute("DELETE FROM tLieferschein WHERE kLieferschein IN (9911, 9912)");
                    wawi.Execute("DELETE FROM tkunde WHERE kKunde = 9910");
                    wawi.Execute("DELETE FROM Verkauf.tAuftrag WHERE kAuftrag = 9910");
                }
            }
        }

        [Fact]
        public void Without_the_parcel_filter_an_order_with_two_delivery_notes_is_listed_once()
        {
            using (var unicorn = ProductDatabase("VERSANDLISTTEST"))
            using (var wawi = _server.Connect("eazybusiness"))
            {
                var shop = new UShop { Id = 9920, Name = "Main", Marketplace = Marketplaces.Etsy };
                // Records marketplace order M-9920 in the product database with WawiId 9920, the
                // ERP order written next.
                UBestellung.Save(unicorn, shop, new Bestellung { Shop = shop.Convert(), ShopId = "M-9920", WawiId = 9920, Bestelldatum = DateTime.Now });
                wawi.Execute("INSERT INTO Verkauf.tAuftrag (kAuftrag, cAuftragsNr, dErstellt) VALUES (9920, 'AU-9920', GETDATE())");
                // The order gets one address row of nTyp 0 and two delivery notes, but no parcels
                // at all.
                wawi.Execute("INSERT INTO Verkauf.tAuftragAdresse (kAuftrag, cPLZ, nTyp) VALUES (9920, '10115', 0)");
                wawi.Execute("INSERT INTO tLieferschein (kLieferschein, kBestellung) VALUES (9921, 9920)");
                wawi.Execute("INSERT INTO tLieferschein (kLieferschein, kBestellung) VALUES (9922, 9920)");
                try
                {
                    // As the shipping task's logistics pass (DoBestellungenUpdateLogistics) asks for its orders.
                    var orders = JtlConnector.Create(null, shop).GetVersand(wawi, unicorn, false, false, Land.DE);

                    // No tVersand rows exist for these notes, yet one order is expected;
                    // Assert.Single fails if the order is listed once per note.
                    var order = Assert.Single(orders);
                    // Both notes, in id order, hang under that one entry.
                    Assert.Equal(new long[] { 9921, 9922 }, order.LieferscheinVersandInfos.Select(l => l.WawiId));
                }
                finally
                {
                    // Removes the notes, the address and the order; the product database belongs
                    // to this test alone.
                    wawi.Execute("DELETE FROM tLieferschein WHERE kLieferschein IN (9921, 9922)");
                    wawi.Execute("DELETE FROM Verkauf.tAuftragAdresse WHERE kAuftrag = 9920");
                    wawi.Execute("DELETE FROM Verkauf.tAuftrag WHERE kAuftrag = 9920");
                }
            }
        }

        [Fact]
        public void Half_units_on_two_delivery_notes_add_up_to_their_sum_in_the_old_and_the_new_schema()
        {
            using (var wawi = _server.Connect("eazybusiness"))
            {
                // Two notes for order 9930; no order row is written, only the note tables are
                // filled.
                wawi.Execute("INSERT INTO tLieferschein (kLieferschein, kBestellung) VALUES (9931, 9930)");
                wawi.Execute("INSERT INTO tLieferschein (kLieferschein, kBestellung) VALUES (9932, 9930)");
                // Position 9930 ships 0.5 on the first note and 1 on the second, 1.5 in all.
                wawi.Execute("INSERT INTO tLieferscheinPos (kLieferscheinPos, kLieferschein, kBestellPos, fAnzahl) VALUES (9931, 9931, 9930, 0.5)");
                wawi.Execute("INSERT INTO tLieferscheinPos (kLieferscheinPos, kLieferschein, kBestellPos, fAnzahl) VALUES (9932, 9932, 9930, 1)");
                try
                {
                    // What the completeness check of the shipping task sets against the ordered quantity: 1.5 of 2 is short.
                    Assert.Equal(1.5m, Draderel.Wawi.JTL.Table.TLieferscheinPos.GetAnzahlHack1(wawi, 9930, 9930));
                    // The NewTable read must give the same sum, 0.5 + 1 = 1.5, from the same rows;
                    // 9930 is passed for both arguments because it is both the kBestellung and the
                    // kBestellPos of these rows.
                    Assert.Equal(1.5m, Draderel.Wawi.JTL.NewTable.TLieferscheinPos.GetAnzahlHack1(wawi, 9930, 9930));
                }
                finally
                {
                    // Note positions are removed first, then the notes.
                    wawi.Execute("DELETE FROM tLieferscheinPos WHERE kLieferscheinPos IN (9931, 9932)");
                    wawi.Execute("DELETE FROM tLieferschein WHERE kLieferschein IN (9931, 9932)");
                }
            }
        }
    }
}


/*
 * Writes one configuration item price row through each of the two TKonfigitempreis classes, Table
 * with a double price and NewTable with a decimal one, and checks that both land in
 * tkonfigitempreis under their kKonfigitem.
 */
using Backend.Tests.Common;
using Xunit;

namespace Backend.Tests.WawiJTL
{
    /// <summary> Price rows of configuration items (tkonfigitempreis), saved on the SQL Server stand-in. </summary>
    [Collection(SqlStandInCollection.Name)]
    public class KonfigitemPreisTests
    {
        private readonly SqlStandIn _server;

        public KonfigitemPreisTests(SqlStandIn server)
        {
            _server = server;
        }

        [Fact]
        public void A_saved_price_row_stays_with_its_configuration_item()
        {
            using (var wawi = _server.Connect("eazybusiness"))
            {
                try
                {
                    wawi.Insert(new Draderel.Wawi.JTL.Table.TKonfigitempreis { Konfigitem = 9861, Kundengruppe = 1, Steuerklasse = 1, Preis = 4.5, Shop = 0, Typ = 0 });
                    wawi.Insert(new Draderel.Wawi.JTL.NewTable.TKonfigitempreis { Konfigitem = 9862, Kundengruppe = 1, Steuerklasse = 1, Preis = 4.5m, Shop = 0, Typ = 0 });

                    // Both classes write to the same table, so the count over items 9861 and 9862
                    // must be 2.
                    Assert.Equal(2L, wawi.Execute<long>("SELECT COUNT(*) FROM tkonfigitempreis WHERE kKonfigitem IN (9861, 9862)", 0L));
                }
                finally
                {
                    // Clears the whole table, not only the two rows added here.
                    wawi.Execute("DELETE FROM tkonfigitempreis");
                }
            }
        }
    }
}

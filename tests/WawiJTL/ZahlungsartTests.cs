using Backend.Tests.Common;
using Draderel.Common.Interface;
using Draderel.Wawi.JTL.NewTable;
using Xunit;

namespace Backend.Tests.WawiJTL
{
    /// <summary> Payment method look-ups in the ERP's tables, on the SQL Server stand-in. </summary>
    [Collection(SqlStandInCollection.Name)]
    public class ZahlungsartTests
    {
        private readonly SqlStandIn _server;

        public ZahlungsartTests(SqlStandIn server)
        {
            _server = server;
        }

        [Fact]
        public void A_payment_method_name_unknown_to_the_add_on_gives_Unbekannt()
        {
            using (var wawi = _server.Connect("eazybusiness"))
            {
                // A name the add-on has no mapping for.
                wawi.Execute("INSERT INTO tZahlungsart (kZahlungsart, cName) VALUES (9871, 'Zahlung bei Abholung')");
                try
                {
                    // The unknown name must map to Unbekannt and not throw.
                    Assert.Equal(Zahlungsart.Unbekannt, TZahlungsart.GetZahlungsart(wawi, 9871));
                }
                finally
                {
                    wawi.Execute("DELETE FROM tZahlungsart WHERE kZahlungsart = 9871");
                }
            }
        }
    }
}

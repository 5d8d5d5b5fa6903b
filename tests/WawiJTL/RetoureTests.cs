using System;
using System.Linq;
using System.Text;
using Backend.Tests.Common;
using Draderel.Wawi.JTL.Views;
using Xunit;

namespace Backend.Tests.WawiJTL
{
    /// <summary> Returns sent to the marketplace, on the SQL Server stand-in. </summary>
    [Collection(SqlStandInCollection.Name)]
    public class RetoureTests
    {
        private readonly SqlStandIn _server;

        public RetoureTests(SqlStandIn server)
        {
            _server = server;
        }

        [Fact]
        public void An_older_unhandled_return_behind_5000_handled_ones_is_found_and_no_handled_one_comes_back()
        {
            using (var master = _server.Connect("master"))
            {
                master.Execute("CREATE DATABASE RETOURETEST");
            }
            using (var db = _server.Connect("RETOURETEST"))
            {
                db.Execute("CREATE TABLE draderel_vRMRetoureAuftrag (kAuftrag BIGINT NULL, kRMRetoure BIGINT NULL, cRetoureNr NVARCHAR(255) NULL, dErstellt DATETIME NULL, kShop BIGINT NULL)");
                db.Execute("CREATE TABLE tRetoure (kId INT IDENTITY(1,1) NOT NULL PRIMARY KEY, kShopId BIGINT NULL, kWawiId BIGINT NULL)");
                // Returns 1 to 5002, one a minute; all but return 2 are already handled.
                for (var from = 1; from <= 5002; from += 1000)
                {
                    var retouren = new StringBuilder();
                    var handled = new StringBuilder();
                    // The second bound cuts the last batch short, so it holds only 5001 and 5002.
                    for (var id = from; id < from + 1000 && id <= 5002; id++)
                    {
                        retouren.Append(retouren.Length == 0 ? "" : ", ").Append($"({id}, {id}, 'R-{id}', '{new DateTime(2021, 1, 1).AddMinutes(id):yyyy-MM-dd HH:mm:ss}', 3)");
                        if (id != 2)
                        {
                            // 7 is the product shop id passed to the look-up below, and kWawiId is
                            // the return's kRMRetoure.
                            handled.Append(handled.Length == 0 ? "" : ", ").Append($"(7, {id})");
                        }
                    }
                    db.Execute("INSERT INTO draderel_vRMRetoureAuftrag (kAuftrag, kRMRetoure, cRetoureNr, dErstellt, kShop) VALUES " + retouren);
                    db.Execute("INSERT INTO tRetoure (kShopId, kWawiId) VALUES " + handled);
                }

                // Shop 3 is matched in the view and shop 7 in tRetoure. The cutoff lies before
                // every creation time, and the 5000 handled returns 3 to 5002 are all newer than
                // return 2.
                var unhandled = VRMRetoureAuftrag.GetAllUnhandledForShopId(db, db, 3, 7, new DateTime(2020, 1, 1));

                // Only return 2 comes back. The handled return 1, older still, must not.
                Assert.Equal(new[] { 2L }, unhandled.Select(x => x.RMRetoure).ToArray());
            }
        }
    }
}

using System.Linq;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Xunit;

namespace Backend.Tests.Common
{
    /// <summary>
    /// Which shops UShop.GetShops serves depends on the licence in the licence database
    /// (against the SQL Server stand-in).
    /// </summary>
    [Collection(SqlStandInCollection.Name)]
    public class LicencedShopsTests
    {
        private readonly SqlStandIn _server;

        public LicencedShopsTests(SqlStandIn server)
        {
            _server = server;
        }

        [Fact]
        public void Only_the_licenced_shops_are_served()
        {
            using (var master = _server.Connect("master"))
            {
                // The shops of this test live in a database of their own.
                master.Execute("CREATE DATABASE LICENCETEST");
            }
            using (var db = _server.Connect("LICENCETEST"))
            {
                db.Execute("CREATE TABLE tShop (kId INT PRIMARY KEY, kMarketplaceId INT NULL, cName VARCHAR(255) NULL)");
                db.Insert(new UShop { Name = "A", Marketplace = Marketplaces.Etsy });
                db.Insert(new UShop { Name = "B", Marketplace = Marketplaces.Etsy });
                db.Insert(new UShop { Name = "C", Marketplace = Marketplaces.Hood });

                using (var master = _server.Connect("master"))
                {
                    // The backup test may have made it already: the tests share one stand-in.
                    try { master.Execute("CREATE DATABASE LICENCE"); } catch (System.Exception) { }
                }
                using (var licence = _server.Connect("LICENCE"))
                {
                    licence.Execute(SqlStandIn.CreateLicenceTable);
                    // No licence yet: no shop at all.
                    Assert.Empty(UShop.GetShops(db));
                    Assert.Equal(3, UShop.GetShops(db, fetchLicenced: false).Count);

                    var row = new Draderel.Common.Database.Licence.ULicence
                    {
                        Active = Crypter.Encrypt("Y"),
                        Marktplace = Crypter.Encrypt("Etsy"),
                        Multishop = Crypter.Encrypt("N")
                    };
                    licence.Insert(row);

                    // One marketplace without the multishop option: its first shop only.
                    Assert.Equal(new[] { "A" }, UShop.GetShops(db).Select(s => s.Name));

                    row.Multishop = Crypter.Encrypt("Y");
                    licence.Update(row).Execute();
                    Assert.Equal(new[] { "A", "B" }, UShop.GetShops(db).Select(s => s.Name));

                    row.Active = Crypter.Encrypt("N");
                    licence.Update(row).Execute();
                    Assert.Empty(UShop.GetShops(db));
                }
            }
        }
    }
}

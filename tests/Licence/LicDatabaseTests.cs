using Backend.Tests.Common;
using Draderel.Common;
using Draderel.Common.Database.Licence;
using Draderel.Licence;
using Xunit;

namespace Backend.Tests.Licence
{
    /// <summary>
    /// The licence rules as they refuse, on a licence database of the SQL Server stand-in; the licence
    /// server (stubs/LicenceServer) refuses every key.
    /// </summary>
    [Collection(SqlStandInCollection.Name)]
    public class LicDatabaseTests
    {
        private readonly SqlStandIn _server;

        public LicDatabaseTests(SqlStandIn server)
        {
            _server = server;
        }

        [Fact]
        public void A_changed_licence_row_and_a_refused_key_leave_the_licence_inactive()
        {
            using (var master = _server.Connect("master"))
            {
                master.Execute("CREATE DATABASE LICTEST");
            }
            using (var licence = _server.Connect("LICTEST"))
            {
                licence.Execute(SqlStandIn.CreateLicenceTable);

                // A row written past the licence (its checksum does not match) is refused.
                licence.Insert(new ULicence { Multishop = Crypter.Encrypt("Y") });
                Assert.False(Lic.Validate(licence));

                // The server refuses the key on the first check and on each later one.
                Assert.False(Lic.CheckFullLicence(licence, "1111-2222-3333-4444", true));
                Assert.False(Lic.CheckFullLicence(licence, "1111-2222-3333-4444"));
                Assert.False(Lic.IsActive(licence));
            }
        }
    }
}

using System;
using System.Linq;
using System.Reflection;
using Backend.Tests.Common;
using Draderel.Addon;
using Draderel.Common;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Settings;
using Draderel.Licence;
using Xunit;

namespace Backend.Tests.Addon
{
    /// <summary>
    /// The add-ons of the article sync, each behind its licence option in the licence database (on the SQL Server
    /// stand-in) as the program reads it.
    /// </summary>
    [Collection(SqlStandInCollection.Name)]
    public class AddonConnectorTests
    {
        private readonly SqlStandIn _server;

        public AddonConnectorTests(SqlStandIn server)
        {
            _server = server;
        }

        /// <summary>Forgets the licence values read so far, as a new start of the program does.</summary>
        private static void ReadLicenceAnew()
        {
            typeof(Lic).GetMethod("RemoveCheckings", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            typeof(Lic).GetField("_licenceCache", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, (DateTime.MinValue, (ULicence)null));
        }

        [Fact]
        public void The_DeepL_addon_is_there_only_with_its_licence_option()
        {
            using (var master = _server.Connect("master"))
            {
                try { master.Execute("CREATE DATABASE LICENCE"); } catch (Exception) { }
            }
            using (var licence = _server.Connect("LICENCE"))
            {
                bool madeTable = false;
                try
                {
                    licence.Execute(SqlStandIn.CreateLicenceTable);
                    madeTable = true;
                }
                catch (Exception)
                {
                    // Made by another test: the program reads the first row, so this test's row is the only one.
                    licence.Execute("DELETE FROM tLicence");
                }
                try
                {
                    var shop = new UShop { Id = 9021, Name = "DeepL" };
                    var row = new ULicence { EANVerwaltung = Crypter.Encrypt("Y") };
                    licence.Insert(row);
                    ReadLicenceAnew();
                    Assert.Contains("DeepL", AddonConnector.GetAllAddons(shop, new ShopSettings()).Select(a => a.Name));

                    row.EANVerwaltung = Crypter.Encrypt("N");
                    licence.Update(row).Execute();
                    ReadLicenceAnew();
                    Assert.DoesNotContain("DeepL", AddonConnector.GetAllAddons(shop, new ShopSettings()).Select(a => a.Name));
                }
                finally
                {
                    licence.Execute(madeTable ? "DROP TABLE tLicence" : "DELETE FROM tLicence");
                    ReadLicenceAnew();
                }
            }
        }
    }
}

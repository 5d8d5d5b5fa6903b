/*
 * Drives two panels of the configuration tool directly, reaching their private controls and
 * methods by reflection. The database panel test fills the host, user and password boxes and
 * watches the retry button's Enabled state. The tables panel test calls the private ExecuteQuery
 * on a new database and checks the flag it returns.
 */
using System.Reflection;
using System.Windows.Forms;
using Backend.Tests.Common;
using BaseConfiguration.Forms.Panels;
using Xunit;

namespace Backend.Tests.Tools
{
    [Collection(SqlStandInCollection.Name)]
    public class BaseConfigurationTests
    {
        private readonly SqlStandIn _server;

        public BaseConfigurationTests(SqlStandIn server)
        {
            _server = server;
        }

        /// <summary>
        /// Reads a private instance field by name; if the field is renamed, GetField returns null
        /// and the call throws.
        /// </summary>
        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

        [Fact]
        public void Database_page_retries_only_with_host_user_and_password()
        {
            using (var panel = new PanelDatabase())
            {
                var host = Field<TextBox>(panel, "txbHost");
                var user = Field<TextBox>(panel, "txbUser");
                var pass = Field<TextBox>(panel, "txbPass");
                var retry = Field<Button>(panel, "btnDbNext");

                host.Text = "127.0.0.1,1433";
                user.Text = "sa";
                // With the password still empty the button stays off; emptying the host later
                // turns it off again.
                Assert.False(retry.Enabled);

                pass.Text = "Secret1!";
                Assert.True(retry.Enabled);

                host.Text = string.Empty;
                Assert.False(retry.Enabled);
            }
        }

        [Fact]
        public void Tables_page_fails_on_a_failed_insert_and_passes_over_tables_that_exist()
        {
            using (var master = _server.Connect("master"))
            {
                // There is no guard here, so TABLESPAGE must not exist yet on the server.
                master.Execute("CREATE DATABASE TABLESPAGE");
            }
            using (var db = _server.Connect("TABLESPAGE"))
            using (var panel = new PanelTables())
            {
                var executeQuery = typeof(PanelTables).GetMethod("ExecuteQuery", BindingFlags.Instance | BindingFlags.NonPublic);
                const string create = "CREATE TABLE \"tNotiz\" (\r\n    \"kId\" INT NOT NULL PRIMARY KEY\r\n);";

                Assert.True((bool)executeQuery.Invoke(panel, new object[] { db, create }));
                // The same CREATE run a second time still returns true, so a table that already
                // exists counts as success.
                Assert.True((bool)executeQuery.Invoke(panel, new object[] { db, create }));
                // The new database has no tEinstellungen, so this insert fails and ExecuteQuery
                // returns false rather than throwing.
                Assert.False((bool)executeQuery.Invoke(panel, new object[] { db, "INSERT INTO tEinstellungen (cGroup, cKey, cValue) VALUES ('Settings', 'InitialConfigDone', 'False')" }));
            }
        }
    }
}

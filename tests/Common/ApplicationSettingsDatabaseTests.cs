using System;
using Draderel.Common;
using Draderel.Common.Settings;
using Xunit;

namespace Backend.Tests.Common
{
    /// <summary>
    /// The installation's settings (tEinstellungen, read through the view draderel_vEinstellungen
    /// that UEinstellungen creates) against the SQL Server stand-in.
    /// </summary>
    [Collection(SqlStandInCollection.Name)]
    public class ApplicationSettingsDatabaseTests
    {
        private readonly SqlStandIn _server;

        public ApplicationSettingsDatabaseTests(SqlStandIn server)
        {
            _server = server;
        }

        [Fact]
        public void Application_settings_are_saved_and_loaded_again()
        {
            using (var master = _server.Connect("master"))
            {
                master.Execute("CREATE DATABASE SETTINGSTEST");
            }
            using (var db = _server.Connect("SETTINGSTEST"))
            {
                db.Execute("CREATE TABLE tEinstellungen (kId INT PRIMARY KEY, cGroup VARCHAR(255) NULL, cKey VARCHAR(255) NULL, cValue TEXT NULL)");
                SettingsConnector.RefreshAppSettingsCache();

                var settings = ApplicationSettings.Load(db).GetCopy();
                Assert.Equal(8, settings.ThreadCount);
                settings.ThreadCount = 11;
                settings.UpdatesToSkip = new System.Collections.Generic.List<Version> { new Version(2, 2, 0, 1) };
                ApplicationSettings.Save(db, settings, "test", true);

                // Stored in the database (read through the view, not from a cache) ...
                Assert.Equal("11", Draderel.Common.Database.Unicorn.UEinstellungen.GetMappings(db, true)["Settings"]["ThreadCount"]);

                // ... and loaded again.
                SettingsConnector.RefreshAppSettingsCache();
                var loaded = ApplicationSettings.Load(db);
                Assert.Equal(11, loaded.ThreadCount);
                Assert.Equal(new[] { new Version(2, 2, 0, 1) }, loaded.UpdatesToSkip);
            }
        }
    }
}

using System;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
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
                // Only the table is created; the view the settings are read through comes from
                // UEinstellungen.
                db.Execute("CREATE TABLE tEinstellungen (kId INT PRIMARY KEY, cGroup VARCHAR(255) NULL, cKey VARCHAR(255) NULL, cValue TEXT NULL)");
                // The settings cache is static. It is refreshed so this database is read rather
                // than settings loaded by another test; with an empty table, ThreadCount has its
                // default of 8.
                SettingsConnector.RefreshAppSettingsCache();

                // Changes go to a copy, so the cached instance stays as loaded until Save.
                var settings = ApplicationSettings.Load(db).GetCopy();
                Assert.Equal(8, settings.ThreadCount);
                settings.ThreadCount = 11;
                settings.UpdatesToSkip = new System.Collections.Generic.List<Version> { new Version(2, 2, 0, 1) };
                ApplicationSettings.Save(db, settings, "test", true);

                // Stored in the database (read through the view, not from a cache) ...
                Assert.Equal("11", Draderel.Common.Database.Unicorn.UEinstellungen.GetMappings(db, true)["Settings"]["ThreadCount"]);

                // ... and loaded again.
                SettingsConnector.RefreshAppSettingsCache();
                // After the refresh above, Load reads the stored values back rather than the saved
                // object.
                var loaded = ApplicationSettings.Load(db);
                Assert.Equal(11, loaded.ThreadCount);
                Assert.Equal(new[] { new Version(2, 2, 0, 1) }, loaded.UpdatesToSkip);
            }
        }

        [Fact]
        public void A_setting_changed_on_the_loaded_settings_is_saved()
        {
            using (var master = _server.Connect("master"))
            {
                master.Execute("CREATE DATABASE SETTINGSCACHED");
            }
            using (var db = _server.Connect("SETTINGSCACHED"))
            {
                db.Execute("CREATE TABLE tEinstellungen (kId INT PRIMARY KEY, cGroup VARCHAR(255) NULL, cKey VARCHAR(255) NULL, cValue TEXT NULL)");
                // A row already exists, so the save below has to update stored data rather than
                // write it for the first time.
                db.Execute("INSERT INTO tEinstellungen (kId, cGroup, cKey, cValue) VALUES (1, 'Settings', 'Version', '2.5.0.0')");
                // Both the mappings and the settings cache are refreshed, so Load returns the
                // instance built from this database's row.
                UEinstellungen.GetMappings(db, true);
                SettingsConnector.RefreshAppSettingsCache();

                // The cached instance itself, changed and saved as the roll-up does.
                var settings = ApplicationSettings.Load(db);
                // Unlike the first test, the cached instance itself is changed, not a copy.
                settings.Version = new Version(2, 6, 0, 0);
                db.SaveSettings("test", settings, false);
            }
            // A new connection, with both caches refreshed again, so the assertion reads what was
            // stored and not the instance changed above.
            using (var db = _server.Connect("SETTINGSCACHED"))
            {
                UEinstellungen.GetMappings(db, true);
                SettingsConnector.RefreshAppSettingsCache();
                Assert.Equal(new Version(2, 6, 0, 0), ApplicationSettings.Load(db).Version);
            }
        }
    }
}

/*
 * Runs the backup tool and the scheduled backup task against the shared SQL Server test server.
 * The first test builds a small program folder, backs it up into a sibling backups folder and
 * compares the zip's entries exactly. The second recreates the settings table, runs TaskBackup and
 * reads the stored time back through refreshed caches.
 */
using System;
using System.IO;
using System.Linq;
using Backend.Tests.Common;
using Draderel.BackupManager;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Settings;
using Draderel.Scheduler.Tasks;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Backend.Tests.Tools
{
    [Collection(SqlStandInCollection.Name)]
    public class BackupManagerTests
    {
        private readonly SqlStandIn _server;

        public BackupManagerTests(SqlStandIn server)
        {
            _server = server;
        }

        [Fact]
        public void Backup_zips_both_databases_the_program_files_and_the_registry_but_no_dumps_or_temp_files()
        {
            using (var master = _server.Connect("master"))
            {
                // Another test may already have made LICENCE, so the error from a second CREATE is
                // ignored; either way the backup must hold LICENCE.bak.
                try { master.Execute("CREATE DATABASE LICENCE"); } catch (Exception) { }
            }
            // Not below the temp folder: the backup skips every path with "temp" in it.
            var root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "backuptest-" + Guid.NewGuid().ToString("N"));
            var program = Path.Combine(root, "program");
            // temp/Core.exe and update.sql are planted so that the exact comparison below fails if
            // either of them reaches the zip.
            Directory.CreateDirectory(Path.Combine(program, "temp"));
            Directory.CreateDirectory(Path.Combine(program, "Plugins"));
            File.WriteAllText(Path.Combine(program, "Core.exe"), "core");
            File.WriteAllText(Path.Combine(program, "Plugins", "Otto.dll"), "otto");
            File.WriteAllText(Path.Combine(program, "update.sql"), "select 1");
            File.WriteAllText(Path.Combine(program, "temp", "Core.exe"), "old");
            try
            {
                var zipFile = Manager.Backup(Path.Combine(root, "backups"), program);

                using (var zip = new ZipFile(zipFile))
                {
                    // Separators are normalised and the names sorted, so a file in a subfolder
                    // compares equal whichever separator or entry order the archive uses.
                    var names = zip.Cast<ZipEntry>().Select(e => e.Name.Replace('\\', '/')).OrderBy(n => n).ToList();
                    Assert.Equal(new[] { "Core.exe", "DRADEREL.bak", "LICENCE.bak", "Plugins/Otto.dll", "registry.json" }, names);
                }
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void A_run_of_the_backup_task_stores_its_time_for_the_core_to_read_after_a_restart()
        {
            using (var db = _server.Connect())
            {
                // The table is recreated with an IDENTITY key, unlike the plain kId form other
                // tests make; a missing table is ignored.
                try { db.Execute("DROP TABLE tEinstellungen"); } catch (Exception) { }
                db.Execute("CREATE TABLE tEinstellungen (kId INT IDENTITY(1,1) PRIMARY KEY, cGroup VARCHAR(255) NULL, cKey VARCHAR(255) NULL, cValue TEXT NULL)");
                try
                {
                    UEinstellungen.GetMappings(db, true);
                    SettingsConnector.RefreshAppSettingsCache();
                    // The time is stored to the second.
                    var started = DateTime.Now.AddSeconds(-1);

                    // Nothing waits after Start, so the time must already be stored when it
                    // returns.
                    new TaskBackup().Start();

                    // Read from the database, as a new process of the core reads it.
                    UEinstellungen.GetMappings(db, true);
                    SettingsConnector.RefreshAppSettingsCache();
                    // Example: a start at 10:00:00.4 gives started = 09:59:59.4, so a stored
                    // 10:00:00, cut to the second, still passes.
                    Assert.True(ApplicationSettings.Load(db).LastAutoBackup >= started);
                }
                finally
                {
                    // The table is dropped and the cache refreshed so that later tests do not read
                    // this run's backup time.
                    db.Execute("DROP TABLE tEinstellungen");
                    SettingsConnector.RefreshAppSettingsCache();
                }
            }
        }
    }
}

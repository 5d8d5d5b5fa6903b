/*
 * Works as a command-line tool and as a set of static helpers that back up, restore and roll back
 * a unicorn 2 installation. Main reads a mode and two paths from its arguments and stops the core
 * and update services. For restore and rollup it also kills related processes. It then runs
 * Backup, Restore or Rollup, restarts the services and finally launches Draderel.exe. A backup is
 * a timestamped zip holding dumps of the unicorn and licence databases, the program files under
 * the installation folder and a registry.json export of the instance's registry values; Restore
 * routes each zip entry to the registry, a database restore or a file under the target folder.
 * Rollup extracts a version-named zip and records that version in the settings and the registry,
 * and StartRestoreProcess and StartRollupProcess hand either job to BackupManager.exe through
 * UnicornEnvironment.RunLocalTemp.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Threading;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Utils;

namespace Draderel.BackupManager
{
    /// <summary>
    /// Holds no fields; every helper loads settings, registry values and database connections
    /// afresh on each call.
    /// </summary>
    public class Manager
    {
        /// <summary>
        /// Arguments are positional: args[0] is the mode (backup when absent), args[1] is the zip
        /// folder for backup or the zip file for restore and rollup, and args[2] is the
        /// installation folder; missing ones fall back to UnicornEnvironment.EnvironmentPath. For
        /// example restore "X.zip", as built by StartRestoreProcess, gives mode restore,
        /// environmentPath X.zip and path EnvironmentPath.
        /// </summary>
        public static void Main(string[] args)
        {
            // Registered before anything else so that failures during the rest of Main are
            // reported through Raygun.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            //unicorn header
            Log.Info("  ");
            Log.Info("  =============================================");
            Log.Info("   STARTING UNICORN 2 BACKUP / ROLLUP - MANAGER ");
            Log.Info("  =============================================");
            Log.Info("  ");
            Log.Info("  by telmevik software");
            Log.Info($"  Copyright 2012 - {DateTime.Now.Year}");
            Log.Info("  ");
            Log.Identity("BackupManager");

            //Output args
            Verbose("Call with: \n" + args.Implode("\n"));

            //get backup function
            var mode = args.Length == 0 ? "backup" : args[0];

            //application path
            var environmentPath = args.Length > 1 ? args[1] : UnicornEnvironment.EnvironmentPath;

            //test if path is valid
            var path = args.Length > 2 ? args[2] : UnicornEnvironment.EnvironmentPath;
            // path must name an existing folder; otherwise no service is stopped and nothing is
            // changed, and only the user interface launch below runs.
            if (path.HasContent() && Directory.Exists(path))
            {
                try
                {
                    Verbose("Starting " + mode + " in 5 seconds...");
                    Thread.Sleep(5000);
                    Verbose("Stopping services...");
                    // Services are stopped in every mode, backup included, before anything is read
                    // or replaced.
                    StopServices(true);

                    // The mode is tested with ContainsAny, restore before rollup; any other value,
                    // the default backup included, takes the last branch.
                    if (mode.ContainsAny("restore"))
                    {
                        //stop executables
                        ProcessUtils.KillProcesses("Core");
                        ProcessUtils.KillProcesses("Draderel");
                        ProcessUtils.KillProcesses("Updater");
                        ProcessUtils.KillProcesses("UpdateService");
                        ProcessUtils.KillProcesses("Logistican");
                        ProcessUtils.KillProcesses("LogViewer");
                        ProcessUtils.KillProcesses("HeidiSQL");
                        ProcessUtils.KillProcesses("heidisql");
                        ProcessUtils.KillProcesses("prnthlpr");
                        ProcessUtils.KillProcesses("SumatraPDF");
                        ProcessUtils.KillProcesses("OrderService");
                        ProcessUtils.KillProcesses("StockService");
                        ProcessUtils.KillProcesses("DeletionService");
                        ProcessUtils.KillProcesses("WawiService");
                        ProcessUtils.KillProcesses("RessourcesService");

                        //stop this process
                        var currentProcess = Process.GetCurrentProcess();
                        if (currentProcess.Id > 0) ProcessUtils.KillProcesses("BackupManager", new List<int> { currentProcess.Id });

                        #region Restore
                        // Here environmentPath carries the zip file to restore and path the
                        // installation folder it is restored into.
                        ExecuteRestore(environmentPath, path);
                        #endregion
                    }
                    else if (mode.ContainsAny("rollup"))
                    {
                        #region Rollup
                        //stop executables
                        ProcessUtils.KillProcesses("Core");
                        ProcessUtils.KillProcesses("Draderel");
                        ProcessUtils.KillProcesses("Updater");
                        ProcessUtils.KillProcesses("UpdateService");
                        ProcessUtils.KillProcesses("Logistican");
                        ProcessUtils.KillProcesses("LogViewer");
                        ProcessUtils.KillProcesses("HeidiSQL");
                        ProcessUtils.KillProcesses("heidisql");
                        ProcessUtils.KillProcesses("prnthlpr");
                        ProcessUtils.KillProcesses("SumatraPDF");
                        ProcessUtils.KillProcesses("OrderService");
                        ProcessUtils.KillProcesses("StockService");
                        ProcessUtils.KillProcesses("DeletionService");
                        ProcessUtils.KillProcesses("WawiService");
                        ProcessUtils.KillProcesses("RessourcesService");

                        //stop this process
                        var currentProcess = Process.GetCurrentProcess();
                        if (currentProcess.Id > 0) ProcessUtils.KillProcesses("BackupManager", new List<int> { currentProcess.Id });

                        // Rollup logs its own errors without rethrowing, so after a failed
                        // extraction the services are still restarted by the success path below.
                        ExecuteRollup(environmentPath, path);
                        #endregion
                    }
                    else
                    {
                        // In backup mode environmentPath is the folder the zip is written to and
                        // path is the folder whose files are archived.
                        ExecuteBackup(environmentPath, path);
                    }
                    // This is not reached when an exception is caught below. In that case services
                    // are started again in the catch block.
                    Verbose("Starting services...");
                    StartServices(true);
                }
                catch (Exception e)
                {
                    // Backup and Restore rethrow after logging their failing step, and an
                    // unparsable rollup file name throws from the Version constructor, so those
                    // cases land here and the services are restarted anyway.
                    Log.Error($"Error on {mode}");
                    Log.Error(e);
                    Verbose("Starting services...");
                    StartServices(true);
                }
            }
            else
            {
                Verbose($"\"{path}\" is no a valid path");
            }

            // The user interface is launched whatever the outcome above, including when the path
            // check failed.
            Console.WriteLine();
            Verbose("Starting  UserInterface...");
            Thread.Sleep(3000);

            try
            {
                // If RunApp throws, the fallback starts Draderel.exe from path, which is either
                // args[2] or the default environment path.
                UnicornEnvironment.RunApp("Draderel.exe");
            }
            catch
            {
                try
                {
                    Process.Start(Path.Combine(path, "Draderel.exe"));
                }
                catch
                {
                    Verbose("Could not start UserInterface, please start unicorn 2 configuration app");
                }
            }
        }

        /// <summary>
        /// Adds the licence holder's identity to the Raygun report when the licence database can be
        /// read, then sends the exception; both steps are wrapped so the handler itself does not
        /// throw.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // do not throw anything in this function!

            // populate raygun client
            try
            {
                DatabaseConnector.DoWith(licence =>
                                         {
                                             // User info is set only when the licence has an
                                             // e-mail address; otherwise the report is sent
                                             // without it.
                                             if (Licence.Lic.GetEMail(licence).HasContent())
                                             {
                                                 Raygun.Client.UserInfo = new Mindscape.Raygun4Net.Messages.RaygunIdentifierMessage(Licence.Lic.GetEMail(licence))
                                                                          {
                                                                              IsAnonymous = false,
                                                                              FullName = $"{Licence.Lic.GetFirma(licence)} ({Licence.Lic.GetInhaber(licence)}), KdNr: {Licence.Lic.GetKdNr(licence)}",
                                                                              Identifier = Licence.Lic.GetLicence(licence),
                                                                              Email = Licence.Lic.GetEMail(licence)
                                                                          };
                                             }
                                         },
                                         new LicenceLogin());
            }
            catch
            {
                /* hehe who cares, just send the raygun message alone */
            }

            // Sending goes through ExceptionUtils.DoCatched at warning level, keeping the same
            // no-throw rule as the block above.
            ExceptionUtils.DoCatched(() =>
                                     {
                                         // send raygun message
                                         Raygun.Client.Send(e.ExceptionObject as Exception);
                                     },
                                     false,
                                     Log.LogLevel.Warning);
        }

        #region Command Line

        /// <summary>
        /// Writes each message both to the log and to the console window of the run.
        /// </summary>
        private static void Verbose(string text)
        {
            Log.Verbose(text);
            Console.WriteLine(text);
        }

        /// <summary>
        /// backup here is the folder the zip is written to, not a file.
        /// </summary>
        private static void ExecuteBackup(string backup, string path)
        {
            Backup(backup, path);
        }

        /// <summary>
        /// Restores only after CheckFile has found the registry export and both database dumps in
        /// the archive, so an incomplete zip leaves the installation untouched.
        /// </summary>
        private static void ExecuteRestore(string backup, string path)
        {
            if (!backup.HasContent() && !File.Exists(backup))
            {
                Console.WriteLine($"No backup called \"{backup}\"");
                return;
            }

            if (CheckFile(backup))
            {
                Console.WriteLine("Restoring...");
                Restore(backup, path);
                Thread.Sleep(4000); //let registry and unicorn have some time
                Console.WriteLine("Restore complete!");
            }
            else
            {
                Console.WriteLine("Backup file incomplete!");
            }
        }

        /// <summary>
        /// Unlike restore, no content check runs first; Rollup itself derives the target version
        /// from the file name.
        /// </summary>
        private static void ExecuteRollup(string backup, string path)
        {
            if (!backup.HasContent() && !File.Exists(backup))
            {
                Console.WriteLine($"No rollup called \"{backup}\"");
                return;
            }

            Console.WriteLine("Rollup...");
            Rollup(backup, path);
            Thread.Sleep(4000); //let registry and unicorn have some time
            Console.WriteLine("Rollup complete!");
        }

        #endregion

        #region Tools

        /// <summary>
        /// With local set the core service is started too; the update service is started in every
        /// case. Start errors are swallowed so a failing start does not abort the caller.
        /// </summary>
        private static void StartServices(bool local)
        {
            if (local)
            {
                Log.Info("Starting core service");
                try
                {
                    CoreServiceProxy.Start(UnicornInstance.InstanceName);
                }
                catch
                {
                }
            }

            Log.Info("Starting update service");
            try
            {
                UpdateServiceProxy.Start(UnicornInstance.InstanceName);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Each missing token is replaced by a different placeholder, so two missing tokens never
        /// match: null and null become noAppToken and noRegToken and the result is false.
        /// </summary>
        private static bool IsLocal(ApplicationSettings settings)
        {
            return (settings.Token ?? "noAppToken").Equals(RegistryAccess.Get(false)["Token"] ?? "noRegToken");
        }

        /// <summary>
        /// Counterpart of StartServices; each stop call is wrapped in ExceptionUtils.DoCatched at
        /// warning level.
        /// </summary>
        private static void StopServices(bool local)
        {
            if (local)
            {
                Log.Info("Stopping core service");
                ExceptionUtils.DoCatched(() =>
                    {
                        CoreServiceProxy.Stop(UnicornInstance.InstanceName);
                    }
                   , false, Log.LogLevel.Warning);
            }

            Log.Info("Stopping update service");
            ExceptionUtils.DoCatched(() =>
            {
                UpdateServiceProxy.Stop(UnicornInstance.InstanceName);
            }, false, Log.LogLevel.Warning);
        }

        #region Ftp

        /// <summary>
        /// Lists the remote backup folder using explicitly given connection data.
        /// </summary>
        public static List<string> GetList(string server, string user, string pass, long port, bool usePassiv)
        {
            return Ftp.List(server, user, pass, port, usePassiv);
        }

        /// <summary>
        /// Same listing, using the FTP backup values from the stored settings.
        /// </summary>
        public static List<string> GetList(DatabaseConnector unicorn)
        {
            var settings = unicorn.LoadSettings();
            return Ftp.List(settings.FtpBackupUrl, settings.FtpBackupUser, settings.FtpBackupPass, settings.FtpBackupPort, settings.FtpBackupUsePassiv);
        }

        /// <summary>
        /// For a local backup location an explicit path wins over AutoBackupPath, and when both are
        /// null the default backup folder is used; for any other location the backup is uploaded
        /// and path is ignored. The archived program files always come from the environment path.
        /// </summary>
        public static void Backup(DatabaseConnector unicorn, string path = null)
        {
            var settings = unicorn.LoadSettings(); ;
            if (settings.AutoBackupLocation == ApplicationSettings.AutoBackupLocations.Local)
            {
                path = path ?? settings.AutoBackupPath;
                if (path != null)
                {
                    // Backup(string) treats its argument as the zip folder, not as the folder to
                    // archive.
                    Backup(path);
                }
                else
                {
                    Log.Error("No backup path set, using default backup folder");
                    Backup();
                }
            }
            else
            {
                UploadBackup(unicorn);
            }
        }

        /// <summary>
        /// Writes the zip to the local default backup folder first, then uploads it. At most one
        /// remote file is removed per run: with 25 files listed, the one that sorts first is
        /// deleted and the upload brings the count back to 25; with 24 or fewer nothing is deleted.
        /// </summary>
        public static void UploadBackup(DatabaseConnector unicorn)
        {
            var settings = unicorn.LoadSettings();
            var zipFile = Backup();
            var files = Ftp.List(settings.FtpBackupUrl, settings.FtpBackupUser, settings.FtpBackupPass, settings.FtpBackupPort, settings.FtpBackupUsePassiv);
            if (files.Count > 24)
            {
                // Sorting uses the string order of the listed names, so the file deleted is the
                // one whose name sorts first.
                files.Sort();
                Ftp.Delete(settings.FtpBackupUrl, settings.FtpBackupUser, settings.FtpBackupPass, settings.FtpBackupPort, settings.FtpBackupUsePassiv, files.First());
            }
            Ftp.Upload(settings.FtpBackupUrl, settings.FtpBackupUser, settings.FtpBackupPass, settings.FtpBackupPort, settings.FtpBackupUsePassiv, zipFile);
            Log.Info("Backup finished");
        }
        #endregion

        #region File

        /// <summary>
        /// Archives the environment path into the default backup folder.
        /// </summary>
        public static string Backup()
        {
            return Backup(UnicornEnvironment.BackupFolder, UnicornEnvironment.EnvironmentPath);
        }

        /// <summary>
        /// Archives the environment path into the given zip folder.
        /// </summary>
        public static string Backup(string zipFolder)
        {
            return Backup(zipFolder, UnicornEnvironment.EnvironmentPath);
        }

        /// <summary>
        /// Returns the archive path. When a step fails, the failed step is logged and the
        /// exception is passed on to the caller.
        /// </summary>
        public static string Backup(string zipFolder, string path)
        {
            // function always names the step in progress, so the error log states which step
            // failed before the exception is rethrown.
            Log.Info("Starting backup of {0} to {1}", path, zipFolder);
            var function = "connect to database";

            //create directory
            if (!Directory.Exists(zipFolder))
            {
                // The folder is created before the try, so a failure here is thrown without the
                // step log.
                Directory.CreateDirectory(zipFolder);
            }

            // The hour uses the unpadded H format, while year, month, day, minutes and seconds are
            // two digits.
            var zipFile = Path.Combine(zipFolder, $"Backup-{DateTime.Now:yy-MM-dd H.mm.ss}.zip");

            try
            {
                var manager = new DatabaseConfigurator();
                // Both dumps use one connection opened with the registry master login; the values
                // returned are the dump files added to the zip below.
                manager.Connect(new RegistryMasterLogin());

                function = "backup unicorn database";
                var unicorn = manager.Backup(new UnicornLogin());
                function = "backup licence database";
                var licence = manager.Backup(new LicenceLogin());

                manager.Disconnect();

                function = "create zip file";
                var outputStream = Zip.Create(zipFile);

                function = "add unicorn database backup file to zip file";
                // Restore and CheckFile later recognise these entries by the dump file names that
                // the configurator reports.
                Zip.AddFile(outputStream, unicorn, "");
                function = "add licence database backup file to zip file";
                Zip.AddFile(outputStream, licence, "");

                function = "add program files to zip file";
                // Every file under path is enumerated recursively. The filters below skip database
                // server files, SQL files, temp and rollup paths, earlier backups and any zip.
                // When zipFolder lies under path, the zip filter also keeps the archive being
                // written out of itself.
                var files = Directory.EnumerateFiles(path, "*.*", SearchOption.AllDirectories);
                foreach (var file in files)
                {
                    function = $"add {file} to zip file";
                    var name = Path.GetFileNameWithoutExtension(file);
                    var extension = Path.GetExtension(file);

                    // The name and extension checks look only at the file's own name, while the
                    // temp and rollup checks test the whole path string, so every file in a folder
                    // whose path contains those words is skipped.
                    if (name.ContainsAny("dbserver")) continue;
                    if (extension.ContainsAny("sql")) continue;
                    if (file.ContainsAny("temp")) continue;
                    if (file.ContainsAny("rollup")) continue;

                    if (name.ContainsAny("backup")) continue;
                    if (name.ContainsAny("backups")) continue;
                    if (extension.ContainsAny("zip")) continue;

                    // path is passed as the base so entries can be resolved under the target
                    // folder again by GetExtractPath on restore.
                    Zip.AddFile(outputStream, file, path);
                }

                function = "backup registry";
                // The instance's registry values are exported as a string dictionary and
                // serialized as JSON into memory.
                var registry = RegistryAccess.Get(UnicornInstance.InstanceName, false);

                var stream = new MemoryStream();
                new DataContractJsonSerializer(typeof(Dictionary<string, string>)).WriteObject(stream, registry.Export());
                // WriteObject leaves the stream positioned at its end, so it is rewound or the zip
                // entry would receive no data.
                stream.Position = 0;

                function = "add registry backup file to zip file";
                Zip.AddStream(outputStream, stream, "registry.json");

                function = "close zip file";
                // The archive is complete only once this close succeeds.
                Zip.Close(outputStream);
            }
            catch (Exception e)
            {
                Log.Error($"Could not {function}");
                Log.Error(e);
                throw;
            }

            return zipFile;
        }

        /// <summary>
        /// Downloads the named remote backup into the folder of the running assembly and restores
        /// into that same folder.
        /// </summary>
        public static void RestoreDownload(DatabaseConnector unicorn, string name)
        {
            var settings = unicorn.LoadSettings();
            var path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            Restore(Ftp.DownloadToLocalPath(
                                                                    settings.FtpBackupUrl,
                                                                    settings.FtpBackupUser,
                                                                    settings.FtpBackupPass,
                                                                    settings.FtpBackupPort,
                                                                    settings.FtpBackupUsePassiv,
                                                                    name,
                                                                    path
                                                                    ), path);
        }

        /// <summary>
        /// Kills the listed programs, then starts BackupManager.exe through RunLocalTemp with only
        /// the mode and the zip path, so that run restores into UnicornEnvironment.EnvironmentPath.
        /// </summary>
        public static void StartRestoreProcess(string zipFile)
        {
            //stop executables
            ProcessUtils.KillProcesses("Core");
            ProcessUtils.KillProcesses("Updater");
            ProcessUtils.KillProcesses("UpdateService");
            ProcessUtils.KillProcesses("Logistican");
            ProcessUtils.KillProcesses("LogViewer");
            ProcessUtils.KillProcesses("HeidiSQL");
            ProcessUtils.KillProcesses("heidisql");
            ProcessUtils.KillProcesses("prnthlpr");
            ProcessUtils.KillProcesses("SumatraPDF");
            ProcessUtils.KillProcesses("OrderService");
            ProcessUtils.KillProcesses("StockService");
            ProcessUtils.KillProcesses("DeletionService");
            ProcessUtils.KillProcesses("WawiService");
            ProcessUtils.KillProcesses("RessourcesService");

            UnicornEnvironment.RunLocalTemp(false, "BackupManager.exe", new ProcessStartInfo
            {
                Arguments = $"restore \"{zipFile}\""
            });
        }

        /// <summary>
        /// Same as StartRestoreProcess with mode rollup; the zip's file name must be a version such
        /// as 2.5.1.zip for Rollup to parse it.
        /// </summary>
        public static void StartRollupProcess(string zipFile)
        {
            //stop executables
            ProcessUtils.KillProcesses("Core");
            ProcessUtils.KillProcesses("Updater");
            ProcessUtils.KillProcesses("UpdateService");
            ProcessUtils.KillProcesses("Logistican");
            ProcessUtils.KillProcesses("LogViewer");
            ProcessUtils.KillProcesses("HeidiSQL");
            ProcessUtils.KillProcesses("heidisql");
            ProcessUtils.KillProcesses("prnthlpr");
            ProcessUtils.KillProcesses("SumatraPDF");
            ProcessUtils.KillProcesses("OrderService");
            ProcessUtils.KillProcesses("StockService");
            ProcessUtils.KillProcesses("DeletionService");
            ProcessUtils.KillProcesses("WawiService");
            ProcessUtils.KillProcesses("RessourcesService");

            UnicornEnvironment.RunLocalTemp(false, "BackupManager.exe", new ProcessStartInfo
            {
                Arguments = $"rollup \"{zipFile}\""
            });
        }

        /// <summary>
        /// Restores into the folder of the running assembly.
        /// </summary>
        public static void Restore(string zipFile)
        {
            var path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            Restore(zipFile, path);
        }

        /// <summary>
        /// Dry run before restoring: reads only the entry names and returns true when a registry
        /// entry and both database dumps are present. Any error, including a failed open or
        /// connection, is logged and gives false instead of throwing.
        /// </summary>
        public static bool CheckFile(string zipFile)
        {
            Log.Info("Testing restore of {0}", zipFile);
            var function = "open zip file";

            try
            {
                var zipInputStream = Zip.Open(zipFile);
                function = "connect to database";

                ZipEntry zipEntry;
                var manager = new DatabaseConfigurator();
                manager.Connect(new RegistryMasterLogin());
                // The expected dump names come from the configurator, which is why a database
                // connection is opened just to inspect the zip.
                var unicornDB = manager.GetBackupFileName(new UnicornLogin(), false);
                var licenceDB = manager.GetBackupFileName(new LicenceLogin(), false);
                var gotRegistry = false;
                var gotUnicornDb = false;
                var gotLicenceDb = false;

                function = "iterate over entries";
                while ((zipEntry = zipInputStream.GetNextEntry()) != null)
                {
                    function = $"extract {zipEntry.Name}";
                    // The tests run in the same order as in Restore, so each entry counts as the
                    // first kind it matches.
                    if (zipEntry.Name.ContainsAny("registry"))
                    {
                        function = "deserialize registry file";
                        new DataContractJsonSerializer(typeof(Dictionary<string, string>));
                        gotRegistry = true;
                    }
                    else if (zipEntry.Name.ContainsAny(unicornDB))
                    {
                        function = "restore unicorn database";
                        gotUnicornDb = true;
                    }
                    else if (zipEntry.Name.ContainsAny(licenceDB))
                    {
                        function = "restore licence database";
                        gotLicenceDb = true;
                    }
                }

                if (!gotRegistry) Log.Warning("Registry file missing");
                if (!gotUnicornDb) Log.Warning("Unicorn db backup missing");
                if (!gotLicenceDb) Log.Warning("Licence db backup missing");

                function = "disconnect from database";
                manager.Disconnect();
                // All three must be present; for example a zip with the registry export and the
                // unicorn dump but no licence dump logs one warning and returns false.
                return gotRegistry && gotUnicornDb && gotLicenceDb;
            }
            catch (Exception e)
            {
                Log.Error($"Could not {function}");

                Log.Error(e);
            }

            return false;
        }

        /// <summary>
        /// Applies the entries in archive order: registry values are imported into the instance
        /// named from path, database dumps are extracted to the configurator's backup path and
        /// restored, and all other entries are written under path. A failure is logged with its
        /// step and rethrown, and entries applied before it stay applied.
        /// </summary>
        public static void Restore(string zipFile, string path)
        {
            Log.Info("Starting restore of {0}", zipFile);

            var function = "open zip file";
            try
            {
                var zipInputStream = Zip.Open(zipFile);
                function = "connect to database";

                ZipEntry zipEntry;
                var manager = new DatabaseConfigurator();
                manager.Connect(new RegistryMasterLogin());
                // Stops before anything is extracted when the database server is not reachable.
                if (!manager.Connected)
                {
                    Log.Warning("Could not connect to database");
                    throw new InvalidOperationException("Could not connect to database");
                }
                var unicornDB = manager.GetBackupFileName(new UnicornLogin(), false);
                var licenceDB = manager.GetBackupFileName(new LicenceLogin(), false);

                function = "iterate over entries";
                while ((zipEntry = zipInputStream.GetNextEntry()) != null)
                {
                    function = $"extract {zipEntry.Name}";
                    // Any entry whose name contains registry takes this branch whatever its
                    // folder, so such an entry is never extracted as a program file.
                    if (zipEntry.Name.ContainsAny("registry"))
                    {
                        function = "deserialize registry file";
                        // The JSON is read straight from the zip stream positioned at this entry;
                        // a result that is not a string dictionary imports an empty one instead.
                        var deserializer = new DataContractJsonSerializer(typeof(Dictionary<string, string>));
                        RegistryAccess
                               .Get(UnicornInstance.InstanceNameFromPath(path), true)
                               .Import(deserializer.ReadObject(zipInputStream) as Dictionary<string, string> ?? new Dictionary<string, string>());
                    }
                    else if (zipEntry.Name.ContainsAny(unicornDB))
                    {
                        function = "restore unicorn database";
                        // The dump must be on disk at the configurator's backup path before
                        // manager.Restore reads it.
                        Zip.ExtractFile(zipInputStream, manager.GetBackupFilePath(new UnicornLogin()));
                        manager.Restore(new UnicornLogin());
                    }
                    else if (zipEntry.Name.ContainsAny(licenceDB))
                    {
                        function = "restore licence database";
                        Zip.ExtractFile(zipInputStream, manager.GetBackupFilePath(new LicenceLogin()));
                        manager.Restore(new LicenceLogin());
                    }
                    else
                    {
                        // GetExtractPath returns null for entries that resolve outside path; those
                        // are logged and skipped rather than written.
                        var target = GetExtractPath(path, zipEntry.Name);
                        if (target == null)
                        {
                            Log.Warning($"skip {zipEntry.Name}, it points outside of {path}");
                            continue;
                        }
                        Log.Info($"extract {zipEntry.Name} to {target}");
                        Zip.ExtractFile(zipInputStream, target);
                    }
                }

                function = "disconnect from database";
                manager.Disconnect();
            }
            catch (Exception e)
            {
                Log.Error($"Could not {function}");
                Log.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Resolves entryName under basePath and returns the full target, or null when it escapes
        /// the base; an empty base means the current directory and case is ignored. The added
        /// trailing separator matters: with base C:\App, entry ..\AppX\a.dll gives C:\AppX\a.dll,
        /// which starts with C:\App but not with C:\App\, so it is rejected, and ..\x.dll gives
        /// C:\x.dll, also rejected.
        /// </summary>
        private static string GetExtractPath(string basePath, string entryName)
        {
            var root = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString())) root += Path.DirectorySeparatorChar;
            var target = Path.GetFullPath(Path.Combine(root, entryName));
            return target.StartsWith(root, StringComparison.OrdinalIgnoreCase) ? target : null;
        }

        /// <summary>
        /// The version comes from the file name: 2.5.1.zip is lowercased, stripped of .zip and
        /// parsed as Version 2.5.1, and a name that is not a version makes the constructor throw
        /// before any file is touched. Failures inside the try below are logged and not rethrown.
        /// </summary>
        public static void Rollup(string zipFile, string path)
        {
            var file = Path.GetFileName(zipFile);
            // Path.GetFileName returns null only for a null input, so a null zipFile ends the
            // rollup without any action.
            if (file == null) return;
            var version = new Version(file.ToLower().Replace(".zip", string.Empty));

            //get skipped versions
            var login = new UnicornLogin();
            Version lastSkipped;
            using (var connector = new DatabaseConnector(login))
            {
                // The version stored before the rollup is read first because it is added to
                // UpdatesToSkip once the new files are in place.
                lastSkipped = ApplicationSettings.Load(connector).Version;
            }
            Log.Info("Starting rollup to unicorn 2 version: {0}", version);
            Log.Info("Version to skip in future: {0}", lastSkipped);

            var function = "open zip file";
            try
            {
                var zipInputStream = Zip.Open(zipFile);
                function = "iterate over entries";

                ZipEntry zipEntry;
                while ((zipEntry = zipInputStream.GetNextEntry()) != null)
                {
                    var target = GetExtractPath(path, zipEntry.Name);
                    if (target == null)
                    {
                        Log.Warning("skip " + zipEntry.Name + ", it points outside of " + path);
                        continue;
                    }
                    Log.Info("extract " + zipEntry.Name + " to " + target);
                    // Each entry is extracted in its own try, so a failing file is logged as a
                    // warning and the remaining entries are still written.
                    try
                    {
                        Zip.ExtractFile(zipInputStream, target);
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }
                }

                function = "set version to database";
                using (var connector = new DatabaseConnector(login))
                {
                    var settings = ApplicationSettings.Load(connector);
                    var skipped = new List<Version>();
                    // The skip list is rebuilt without duplicates and gets the previous version
                    // appended once: rolling from 2.6.0 to 2.5.1 with skips 2.4.0 and 2.4.0 saves
                    // skips 2.4.0 and 2.6.0 with version 2.5.1.
                    skipped.AddRange(settings.UpdatesToSkip.Distinct());
                    if (!skipped.Contains(lastSkipped))
                    {
                        skipped.Add(lastSkipped);
                    }
                    settings.UpdatesToSkip = skipped;
                    settings.Version = version;
                    connector.SaveSettings("BackupManager.Rollup", settings, false);
                }
                function = "set version to registry";
                // The new version is written both to this instance's uninstall entry and to the
                // instance's own registry key, with the instance name derived from path.
                var uninstaller = RegistryAccess.Get($"SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\telmevik software - unicorn 2 ({UnicornInstance.InstanceNameFromPath(path)})", true, true);
                uninstaller["ApplicationVersion"] = version.ToString();
                uninstaller["DisplayVersion"] = version.ToString();
                RegistryAccess.Get(UnicornInstance.InstanceNameFromPath(path), true)["ApplicationVersion"] = version.ToString();
            }
            catch (Exception e)
            {
                Log.Error($"Could not {function}");
                Log.Error(e);
            }
        }
        #endregion

        #endregion
    }
}

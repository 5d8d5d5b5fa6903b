using System;
using System.IO;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Installer.ViewModels;

namespace Draderel.Installer
{
    /// <summary>
    /// The installation without windows, for a hosting provider: the SQL Server instance, its sa
    /// password and the installation folder come from the command line (Settings.arguments). It
    /// creates the DRADEREL and LICENCE databases and their tables as sa, writes the logins and
    /// the installation path to the registry and ends the process: 1 on success, -1 (through
    /// Settings.ShowConsoleError) on failure.
    /// </summary>
    public class HostingInstaller
    {
        public void start()
        {
            Settings.Location = DatabaseLocations.Hosting;
            Settings.DBHost = Settings.arguments["instance"];
            Settings.DBSaPass = Settings.arguments["sapw"];
            Settings.BasePath = Settings.arguments["location"];
            Settings.InstanceFolder = string.Empty;

            Step("connect to " + Settings.DBHost, () =>
            {
                using (var master = new DatabaseConnector(Settings.MasterLogin))
                {
                    master.Execute("SELECT @@version");
                }
            });
            foreach (var database in new[] { "DRADEREL", "LICENCE" })
            {
                Step("create database " + database, () =>
                {
                    using (var master = new DatabaseConnector(Settings.MasterLogin))
                    {
                        master.Execute($"IF DB_ID(N'{database}') IS NULL CREATE DATABASE [{database}]");
                    }
                });
            }
            Step("create unicorn tables", () =>
            {
                using (var unicorn = new DatabaseConnector(Settings.UnicornMasterLogin))
                {
                    unicorn.Execute(Properties.Resources.draderel);
                }
            });
            Step("create licence tables", () =>
            {
                using (var licence = new DatabaseConnector(Settings.LicenceMasterLogin))
                {
                    licence.Execute(Properties.Resources.licence);
                }
            });
            Step("write registry", () =>
            {
                var instanceName = UnicornInstance.InstanceName;
                new UnicornLogin(instanceName, true) { User = "sa", Password = Settings.DBSaPass, Instance = Settings.DBHost };
                new LicenceLogin(instanceName, true) { User = "sa", Password = Settings.DBSaPass, Instance = Settings.DBHost };
                Directory.CreateDirectory(Settings.InstallPath);
                RegistryAccess.Get(instanceName, true)["InstallationPath"] = Settings.InstallPath;
            });

            Console.WriteLine("SUCCESS: unicorn 2 hosting installation done.");
            Log.Info("Hosting installation done");
            Environment.Exit(1);
        }

        /// <summary>
        /// Runs one step; a failure is logged and, with stopOnError, ends the installation.
        /// </summary>
        private static void Step(string name, Action action)
        {
            Console.WriteLine("=> " + name);
            Log.Info("Hosting installation: {0}", name);
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                if (Settings.StopOnError)
                {
                    Settings.ShowConsoleError(name + ": " + ex.Message);
                }
                Console.WriteLine("   failed: " + ex.Message);
            }
        }
    }
}

#region Using Directives

using System;
using System.IO;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Utils;

#endregion

namespace Draderel.Common.Utils
{
    /// <summary>
    /// Bietet Funktionen zur Verwendung der Kommandozeile
    /// </summary>
    public static class ServiceUtils
    {
        #region Private Konstante Felder

        /// <summary>
        /// Every script path below is combined from this folder. Inside this class the name hides
        /// System.Environment, so the system class needs its full name here.
        /// </summary>
        private static readonly string Environment = UnicornEnvironment.EnvironmentPath;

        #endregion

        #region Konstante Felder

        /// <summary>
        /// Bat-Datei, die unicorn 2 Services startet
        /// </summary>
        public static readonly string StartServicesPath = Path.Combine(Environment, "startServices.cmd");

        /// <summary>
        /// Bat-Datei, die unicorn 2 Services stoppt
        /// </summary>
        public static readonly string StopServicesPath = Path.Combine(Environment, "stopServices.cmd");

        /// <summary>
        /// Bat-Datei, die unicorn 2 Services neu startet
        /// </summary>
        public static readonly string RestartServicesPath = Path.Combine(Environment, "restartServices.cmd");

        /// <summary>
        /// Bat-Datei, die den unicorn 2 OrderService neu startet
        /// </summary>
        public static readonly string RestartOrderServicePath = Path.Combine(Environment, "restartOrderService.cmd");

        /// <summary>
        /// Bat-Datei, die den unicorn 2 StockService neu startet
        /// </summary>
        public static readonly string RestartStockServicePath = Path.Combine(Environment, "restartStockService.cmd");

        /// <summary>
        /// Bat-Datei, die den unicorn 2 RessourcesService neu startet
        /// </summary>
        public static readonly string RestartRessourcesServicePath = Path.Combine(Environment, "restartRessourcesService.cmd");

        /// <summary>
        /// Bat-Datei, die den unicorn 2 DeletionService neu startet
        /// </summary>
        public static readonly string RestartDeletionServicePath = Path.Combine(Environment, "restartDeletionService.cmd");

        /// <summary>
        /// Bat-Datei, die den unicorn 2 WawiService neu startet
        /// </summary>
        public static readonly string RestartWawiServicePath = Path.Combine(Environment, "restartWawiService.cmd");

        /// <summary>
        /// Bat-Datei, die den unicorn 2 CoreService neu startet
        /// </summary>
        public static readonly string RestartCoreServicePath = Path.Combine(Environment, "restartCoreService.cmd");

        /// <summary>
        /// Bat-Datei, die im Updatefall ausgeführt wird
        /// </summary>
        public static readonly string CheckUpdatePath = Path.Combine(Environment, "checkUpdate.cmd");

        #endregion

        #region Startscripts

        /// <summary>
        /// Erstellt die Bat-Datei, die die unicorn 2 Services startet
        /// </summary>
        public static void CreateStartServicesBatch()
        {
            // delete batch file if it already exists
            if (File.Exists(StartServicesPath))
            {
                // The script is regenerated on every call, so it always carries the current
                // instance name.
                File.Delete(StartServicesPath);
            }

            using (StreamWriter w = new StreamWriter(new FileStream(StartServicesPath, FileMode.Create)))
            {
                // auch sqlserver starten, falls noetig
                try
                {
                    UnicornLogin login = new UnicornLogin();
                    // Only an instance written as host\name is handled. An instance without a
                    // backslash writes no SQL Server line.
                    int i = login.Instance.IndexOf("\\");
                    // localhost
                    if (i > -1 && DatabaseUtils.IsLocal(login.Instance.Substring(0, i)))
                    {
                        // The substring keeps the leading backslash, which is stripped further
                        // down. For example "HOST\abc,1433" becomes "\abc,1433", then "\abc", then
                        // "abc", giving the service "MSSQL$abc".
                        String dbinstance = login.Instance.Substring(i);
                        // "\draderel-00000000-0000-0000-0000-000000000000 , 1234"
                        int c = dbinstance.IndexOf(",");
                        // A port suffix after a comma is cut first.
                        if (c > -1)
                        {
                            dbinstance = dbinstance.Substring(0, c);
                        }
                        // "\draderel-00000000-0000-0000-0000-000000000000 : 1234" IIS Connection String
                        int j = dbinstance.IndexOf(":");
                        // A colon suffix is then cut as well, so both connection string forms
                        // reduce to the bare instance name.
                        if (j > -1)
                        {
                            dbinstance = dbinstance.Substring(0, j);
                        }
                        dbinstance = dbinstance.Replace("\\", String.Empty);
                        // "MSSQL$draderel-00000000-0000-0000-0000-000000000000"
                        String serviceName = $"MSSQL${dbinstance}";

                        // The SQL Server start line is written only when that service exists on
                        // this machine, and always before the suite's own services.
                        if (ServiceInstaller.ServiceIsInstalled(serviceName))
                        {
                            w.WriteLine("net start \"{0}\"", serviceName);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any failure while reading the login or checking the service only drops the
                    // SQL Server line. The suite's start lines are still written below.
                    Log.Warning(e);
                }

                // Each service is addressed as "<prefix> <NAME>", e.g. "draderelwawi X", so NAME
                // has to match the name the services carry.
                String NAME = UnicornInstance.GetInstanceNameOrElse(UnicornEnvironment.LocalFolder);
                // Core is started last here and stopped first in the stop and restart scripts.
                // Keep these orders mirrored when adding a service.
                w.WriteLine("net start \"{0} {1}\"", "draderelwawi", NAME);
                w.WriteLine("net start \"{0} {1}\"", "draderelressources", NAME);
                w.WriteLine("net start \"{0} {1}\"", "draderelupdate", NAME);
                w.WriteLine("net start \"{0} {1}\"", "draderelorder", NAME);
                w.WriteLine("net start \"{0} {1}\"", "draderelstock", NAME);
                w.WriteLine("net start \"{0} {1}\"", "dradereldeletion", NAME);
                w.WriteLine("net start \"{0} {1}\"", "draderelcore", NAME);
                w.Close();
            }
        }

        /// <summary>
        /// Erstellt die Bat-Datei, die die unicorn 2 Services stoppt
        /// </summary>
        public static void CreateStopServicesBatch()
        {
            // delete batch file if it already exists
            if (File.Exists(StopServicesPath))
            {
                File.Delete(StopServicesPath);
            }

            string NAME = UnicornInstance.GetInstanceNameOrElse(UnicornEnvironment.LocalFolder);
            using (StreamWriter w = new StreamWriter(new FileStream(StopServicesPath, FileMode.Create)))
            {
                w.WriteLine("@echo off");
                w.WriteLine("net stop \"{0} {1}\"", "draderelcore", NAME);
                w.WriteLine("net stop \"{0} {1}\"", "draderelupdate", NAME);
                w.WriteLine("net stop \"{0} {1}\"", "draderelwawi", NAME);
                w.WriteLine("net stop \"{0} {1}\"", "draderelressources", NAME);
                w.WriteLine("net stop \"{0} {1}\"", "draderelorder", NAME);
                w.WriteLine("net stop \"{0} {1}\"", "draderelstock", NAME);
                w.WriteLine("net stop \"{0} {1}\"", "dradereldeletion", NAME);

                // weil die networkmanager dienste noch nicht asynchron sind, greifen wir zu der gewagten Aktion und killen die executables
                // "Don't try this at home" wie wir so schön sagen
                w.WriteLine("taskkill /im {0} /f", "Core.exe");
                // The taskkill lines run only after all net stop lines, so every service first
                // gets the chance to stop normally.
                w.WriteLine("taskkill /im {0} /f", "UpdateService.exe");
                w.WriteLine("taskkill /im {0} /f", "WawiService.exe");
                w.WriteLine("taskkill /im {0} /f", "RessourcesService.exe");
                w.WriteLine("taskkill /im {0} /f", "OrderService.exe");
                w.WriteLine("taskkill /im {0} /f", "StockService.exe");
                w.WriteLine("taskkill /im {0} /f", "DeletionService.exe");

                w.Close();
            }
        }

        /// <summary>
        /// Erstellt die Bat-Datei, die die unicorn 2 Services neu startet
        /// </summary>
        public static void CreateRestartServicesBatch()
        {
            // delete batch file if it already exists
            if (File.Exists(RestartServicesPath))
            {
                File.Delete(RestartServicesPath);
            }

            string NAME = UnicornInstance.GetInstanceNameOrElse(UnicornEnvironment.LocalFolder);
            using (StreamWriter w = new StreamWriter(new FileStream(RestartServicesPath, FileMode.Create)))
            {
                w.WriteLine("@echo off");

                // Stop
                w.WriteLine("net stop \"{0} {1}\"", "draderelcore", NAME);
                // Stops in the same order as CreateStopServicesBatch, core first.
                w.WriteLine("net stop \"{0} {1}\"", "draderelupdate", NAME);
                w.WriteLine("net stop \"{0} {1}\"", "draderelwawi", NAME);
                w.WriteLine("net stop \"{0} {1}\"", "draderelressources", NAME);
                w.WriteLine("net stop \"{0} {1}\"", "draderelorder", NAME);
                w.WriteLine("net stop \"{0} {1}\"", "draderelstock", NAME);
                w.WriteLine("net stop \"{0} {1}\"", "dradereldeletion", NAME);

                // weil die networkmanager dienste noch nicht asynchron sind, greifen wir zu der gewagten Aktion und killen die executables
                // "Don't try this at home" wie wir so schön sagen
                w.WriteLine("taskkill /im {0} /f", "Core.exe");
                w.WriteLine("taskkill /im {0} /f", "UpdateService.exe");
                w.WriteLine("taskkill /im {0} /f", "WawiService.exe");
                w.WriteLine("taskkill /im {0} /f", "RessourcesService.exe");
                w.WriteLine("taskkill /im {0} /f", "OrderService.exe");
                w.WriteLine("taskkill /im {0} /f", "StockService.exe");
                w.WriteLine("taskkill /im {0} /f", "DeletionService.exe");

                // Start
                w.WriteLine("net start \"{0} {1}\"", "draderelwawi", NAME);
                // The start order matches CreateStartServicesBatch, but no SQL Server line is
                // written. A restart leaves the database service as it is.
                w.WriteLine("net start \"{0} {1}\"", "draderelressources", NAME);
                w.WriteLine("net start \"{0} {1}\"", "draderelupdate", NAME);
                w.WriteLine("net start \"{0} {1}\"", "draderelorder", NAME);
                w.WriteLine("net start \"{0} {1}\"", "draderelstock", NAME);
                w.WriteLine("net start \"{0} {1}\"", "dradereldeletion", NAME);
                w.WriteLine("net start \"{0} {1}\"", "draderelcore", NAME);

                w.Close();
            }
        }

        /// <summary>
        /// Erstellt die Bat-Datei, die den Order Service neu startet
        /// </summary>
        public static void CreateRestartOrderServiceBatch()
        {
            String file = RestartOrderServicePath;
            if (File.Exists(file))
            {
                File.Delete(file);
            }
            String NAME = UnicornInstance.GetInstanceNameOrElse(UnicornEnvironment.LocalFolder);
            // "order" is only the text echoed in the console. The service name and the exe decide
            // what is stopped, killed and started.
            WriteRestartServiceSkript(file, "order", "draderelorder", NAME, "OrderService.exe");
        }       
        
        /// <summary>
        /// Erstellt die Bat-Datei, die den Stock Service neu startet
        /// </summary>
        public static void CreateRestartStockServiceBatch()
        {
            String file = RestartStockServicePath;
            if (File.Exists(file))
            {
                File.Delete(file);
            }
            String NAME = UnicornInstance.GetInstanceNameOrElse(UnicornEnvironment.LocalFolder);
            WriteRestartServiceSkript(file, "stock", "draderelstock", NAME, "StockService.exe");
        }

        /// <summary>
        /// Erstellt die Bat-Datei, die den Ressources Service neu startet
        /// </summary>
        public static void CreateRestartRessourcesServiceBatch()
        {
            String file = RestartRessourcesServicePath;
            if (File.Exists(file))
            {
                File.Delete(file);
            }
            String NAME = UnicornInstance.GetInstanceNameOrElse(UnicornEnvironment.LocalFolder);
            WriteRestartServiceSkript(file, "ressources", "draderelressources", NAME, "RessourcesService.exe");
        }       
        
        /// <summary>
        /// Erstellt die Bat-Datei, die den Deletion Service neu startet
        /// </summary>
        public static void CreateRestartDeletionServiceBatch()
        {
            String file = RestartDeletionServicePath;
            if (File.Exists(file))
            {
                File.Delete(file);
            }
            String NAME = UnicornInstance.GetInstanceNameOrElse(UnicornEnvironment.LocalFolder);
            WriteRestartServiceSkript(file, "deletion", "dradereldeletion", NAME, "DeletionService.exe");
        }       
        
        /// <summary>
        /// Erstellt die Bat-Datei, die den Wawi Service neu startet
        /// </summary>
        public static void CreateRestartWawiServiceBatch()
        {
            String file = RestartWawiServicePath;
            if (File.Exists(file))
            {
                File.Delete(file);
            }
            String NAME = UnicornInstance.GetInstanceNameOrElse(UnicornEnvironment.LocalFolder);
            WriteRestartServiceSkript(file, "wawi", "draderelwawi", NAME, "WawiService.exe");
        }
        
        /// <summary>
        /// Erstellt die Bat-Datei, die den Core Service neu startet
        /// </summary>
        public static void CreateRestartCoreServiceBatch()
        {
            String file = RestartCoreServicePath;
            if (File.Exists(file))
            {
                File.Delete(file);
            }
            String NAME = UnicornInstance.GetInstanceNameOrElse(UnicornEnvironment.LocalFolder);
            WriteRestartServiceSkript(file, "core", "draderelcore", NAME, "Core.exe");
        }

        /// <summary>
        /// Fügt zu dem gegebenen Script die Restartanweisungen für die jeweiligen Services hinzu
        /// <param name="restartServicePath">Pfad zur Restartdatei</param>
        /// <param name="service">Name des Services für die Meldung im Command Shell Fenster</param>
        /// <param name="serviceName">Name des Services beim Installieren</param>
        /// <param name="dbInstance">Name der DB Instanz</param>
        /// <param name="serviceFileName">Name der exe Datei des Services</param>
        /// </summary>
        private static void WriteRestartServiceSkript(string restartServicePath, string service, string serviceName, string dbInstance, string serviceFileName)
        {
            // dbInstance receives the instance NAME from every caller and becomes the second part
            // of the service name.
            using (StreamWriter w = new StreamWriter(new FileStream(restartServicePath, FileMode.Create)))
            {
                w.WriteLine("@echo off");
                w.WriteLine("echo Automatically restart unicorn 2 " + service + " in");
                // Each "ping -n 2" to localhost waits about one second. The five lines give a
                // countdown of roughly five seconds before the service is stopped.
                w.WriteLine("echo 5&ping -n 2 127.0.0.1 > nul");
                w.WriteLine("echo 4&ping -n 2 127.0.0.1 > nul");
                w.WriteLine("echo 3&ping -n 2 127.0.0.1 > nul");
                w.WriteLine("echo 2&ping -n 2 127.0.0.1 > nul");
                w.WriteLine("echo 1&ping -n 2 127.0.0.1 > nul");
                // net stop comes first, then taskkill ends a process that is still alive, and only
                // then is the service started again.
                w.WriteLine("net stop \"{0} {1}\"", serviceName, dbInstance);
                w.WriteLine("taskkill /im {0} /f", serviceFileName);
                w.WriteLine("net start \"{0} {1}\"", serviceName, dbInstance);
                w.Close();
            }
        }

        /// <summary>
        /// Erstellt die Bat-Datei, die im Updatefall ausgeführt wird
        /// </summary>
        public static void CreateCheckUpdateBatch()
        {
            // restartServices.cmd is regenerated first because the update script calls it. A
            // failure there is only logged as a warning, and the update script is still written.
            ExceptionUtils.DoCatched(CreateRestartServicesBatch, false, Log.LogLevel.Warning);

            // delete batch file if it already exists
            if (File.Exists(CheckUpdatePath))
            {
                File.Delete(CheckUpdatePath);
            }

            using (StreamWriter w = new StreamWriter(new FileStream(CheckUpdatePath, FileMode.Create)))
            {
                w.WriteLine("@echo off");
                w.WriteLine("echo ===============================");
                w.WriteLine("echo 1. Restart all services");
                w.WriteLine("echo ===============================");
                // call returns to this script after the restart, so the updater runs second.
                w.WriteLine("call \"{0}\"", RestartServicesPath);

                w.WriteLine("echo ===============================");
                w.WriteLine("echo 2. Check for unicorn 2 updates");
                w.WriteLine("echo ===============================");
                // Updater.exe is expected in the same folder as the scripts.
                w.WriteLine("call \"{0}\"", Path.Combine(Environment, "Updater.exe"));
                w.Close();
            }
        }

        #endregion
    }
}

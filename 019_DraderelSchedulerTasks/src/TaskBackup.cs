/*
 * Runs one scheduled backup pass. It opens a database connection and loads the application
 * settings. A backup is triggered only when automatic backup is enabled. It then stamps the
 * last-backup time and saves the settings under this task's name. Errors are logged, and the pass
 * still reports 0.
 */
using System;
using System.Threading;
using Draderel.Common.Database;
using Draderel.Common.Logging;
using Draderel.Common.Settings;

namespace Draderel.Scheduler.Tasks
{
    public class TaskBackup : Executor.Task
    {
        private const string CurrentTaskName = "TaskBackup";

        protected override int DoWork()
        {
            try
            {
                Log.Method();
                try
                {
                    using (var db = new DatabaseConnector(new Common.Database.Unicorn.UnicornLogin()))
                    {
                        var appSettings = ApplicationSettings.Load(db);
                        if (appSettings.AutoBackupAktiv)
                        {
                            BackupManager.Manager.Backup(db);
                        }
                        // The timestamp is written even when automatic backup is off. It is
                        // skipped if Backup throws, because the catch jumps past the save.
                        appSettings.LastAutoBackup = DateTime.Now;
                        ApplicationSettings.Save(db, appSettings, CurrentTaskName);
                    }
                }
                catch (Exception e)
                {
                    Log.Error("TaskBackup: Error during backup");
                    Log.Error(e);
                }

                return 0;
            }
            catch (ThreadAbortException)
            {
                // ResetAbort cancels the pending abort so the thread survives this handler. The
                // inner catch cannot absorb the abort because the runtime rethrows it at that
                // handler's end.
                Thread.ResetAbort();
                return 0;
            }            
        }

        public override void OnCreate()
        {
            Log.Verbose("TaskBackup.OnCreate()");
        }

        public override void OnDestroy()
        {
            Log.Verbose("TaskBackup.OnDestroy()");
        }
    }
}

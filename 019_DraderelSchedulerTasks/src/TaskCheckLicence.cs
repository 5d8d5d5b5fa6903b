/*
 * Checks the licence against the licence database on each run and publishes the result in a shared
 * static flag, then uploads pending heartbeats. Connection, check and validation failures all lead
 * to the same response: the shared settings are marked so the core and other services may not run,
 * and the owning service is stopped. Heartbeat upload failures are only logged, and every path
 * returns 0.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Newtonsoft.Json;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Licence;

namespace Draderel.Scheduler.Tasks
{
    public class TaskCheckLicence : Executor.Task
    {
        private const string CurrentTaskName = "TaskCheckLicence";

        /// <summary>
        /// Service whose Stop is called whenever the licence cannot be checked or validated, or the
        /// database cannot be reached.
        /// </summary>
        private readonly ServiceExpander _myService;

        public TaskCheckLicence(ServiceExpander myService)
        {
            _myService = myService;
        }

        protected override int DoWork()
        {
            try
            {
                DatabaseConnector.DoWith(licDb =>
                {
                    try
                    {
                        try
                        {
                            var chkLic = Lic.CheckFullLicence(licDb, Lic.GetLicence(licDb));
                            // The "active again" banner is logged only on a transition, when the
                            // check passes but the shared flag is still false from an earlier run.
                            if (!chkLic)
                            {
                                Log.Warning("Licence not active");
                            }
                            else if (!ServiceExpander.LicenceActive)
                            {
                                Log.Info("=========================");
                                Log.Info("Licence is active again!");
                                Log.Info("=========================");
                            }
                            ServiceExpander.LicenceActive = chkLic;
                        }
                        catch (Exception e)
                        {
                            Log.Error("Could not check full licence");
                            Log.Error(e);
                            DeactivateLicence();
                            _myService.Stop();
                        }
                        // Runs even after a failed full check, because that handler does not
                        // rethrow.
                        Lic.Validate(licDb);
                    }
                    catch (DatabaseException e)
                    {
                        // Validate failures are split by type only for the log level; both
                        // branches deactivate and stop alike.
                        Log.Error("Could not validate licence");
                        Log.Error(e);
                        DeactivateLicence();
                        _myService.Stop();
                    }
                    catch (Exception e)
                    {
                        Log.Wtf("Could not validate licence");
                        Log.Wtf(e);
                        DeactivateLicence();
                        _myService.Stop();
                    }
                    // The heartbeat upload runs after the licence steps whatever their outcome,
                    // and its errors never deactivate the licence.
                    try
                    {
                        List<UHeartbeat> heartbeats = UHeartbeat.GetUHeartbeatList(15);
                        var s = JsonConvert.SerializeObject(UHeartbeat.ConvertListToHeartbeatUploadBatchEntity(heartbeats));
                        // Strips single quotes, doubled quotes, and raw and escaped line breaks,
                        // and collapses escaped backslashes. For example, a value serialized as
                        // "A\nB" goes out as "AB", and an empty value "" disappears together with
                        // its quotes.
                        s = s.Replace("'", string.Empty).Replace("\"\"", string.Empty).Replace("\r", string.Empty).Replace("\\r", string.Empty).Replace("\n", string.Empty).Replace("\\n", string.Empty).Replace("\\\\", "\\");
                        Key.SendHeartbeat(Lic.GetLicence(licDb), Lic.GetKdNr(licDb), s);
                        // Marking and clearing are skipped if SendHeartbeat throws, so a failed
                        // send neither marks nor clears these heartbeats.
                        UHeartbeat.SetUploadet(heartbeats);
                        UHeartbeat.Clear();
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }
                }, ServiceExpander.LicenceLogin);
                return 0;
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
                return 0;
            }
            catch (DatabaseException e)
            {
                // Reached for exceptions that escape DoWith, such as a failed connection to the
                // licence database.
                Log.Error("Could not connect to unicorn/licence database");
                Log.Error(e);
                DeactivateLicence();
                _myService.Stop();
                return 0;
            }
            catch (Exception e)
            {
                Log.Wtf("Could not connect to unicorn/licence database");
                Log.Wtf(e);
                DeactivateLicence();
                _myService.Stop();
                return 0;
            }            
        }

        public override void OnCreate()
        {
            Log.Verbose("TaskCheckLicence.OnCreate()");
        }

        public override void OnDestroy()
        {
            Log.Verbose("TaskCheckLicence.OnDestroy()");
        }

        /// <summary>
        /// Turns off the run flags and saves the settings under this task's name. A failed save is
        /// only logged, so callers go on to stop the service regardless.
        /// </summary>
        private static void DeactivateLicence()
        {
            try
            {
                using (var db = new DatabaseConnector(new Common.Database.Unicorn.UnicornLogin()))
                {
                    var appSettings = ApplicationSettings.Load(db);
                    appSettings.CoreAllowedToRun = false;
                    appSettings.OtherServicesAllowedToRun = false;
                    appSettings.LastRessourcesCheck = DateTime.Now;
                    ApplicationSettings.Save(appSettings, CurrentTaskName, true);
                }
            }
            catch (Exception e)
            {
                Log.Warning("TaskCheckLicence: Could not save Settings for License");
                Log.Verbose(e);
            }
        }
    }
}

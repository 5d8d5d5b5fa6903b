/*
 * Checks for, downloads and installs updates for the local installation, then brings its Windows
 * services back up. The static constructor loads the shared settings from the database. Main then
 * makes sure only one updater runs with admin rights, relaunches itself from the temp environment
 * when needed and waits a random delay. SearchUpdates starts an asynchronous check on one randomly
 * chosen server and blocks the main thread while the controller's events run the rest: found →
 * changelog and delayed download → ExecuteUpdate on a worker thread → version gate, rollup zip,
 * service stop, apply, service restart. The terminal paths shown end in Exit, which clears the
 * update flags, restarts services and ends the process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Mindscape.Raygun4Net;
using Mindscape.Raygun4Net.Messages;
using updateSystemDotNet;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Licence;
using Draderel.Utils;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Updater
{
  /// <summary>
  /// State shared by the event handlers lives in static fields, because the handlers run on
  /// controller, timer and worker threads rather than on the thread that registered them.
  /// </summary>
  public static class Program
  {
    /// <summary>
    /// Used both to kill other running updater instances and as the executable name handed to the
    /// temp-environment relaunch.
    /// </summary>
    private const string CsProcessNameUpdater = "Updater.exe";
    /// <summary>
    /// Login for the main database; every DatabaseConnector here uses it except the licence lookup
    /// in the crash handler.
    /// </summary>
    private static readonly UnicornLogin UnicornLogin;
    /// <summary>
    /// Loaded once at startup. The handlers update LastUpdateSearch on it and save it. Later reads
    /// of Version from it use this startup snapshot, not a fresh load.
    /// </summary>
    private static readonly ApplicationSettings AppSettings;
    /// <summary>
    /// Copied from the settings in Main. When true, updateFound delays the download by a random 0
    /// to 4 minutes; on a first install the download starts after the one-minute minimum.
    /// </summary>
    private static bool InitialUpdateDone;

    /// <summary>
    /// Runs before Main. If the settings cannot be loaded, the process exits with -1, so Main and
    /// the handlers never see a null AppSettings.
    /// </summary>
    static Program()
    {
      UnicornLogin = new UnicornLogin(false);
      try
      {
        using (DatabaseConnector database = new DatabaseConnector(UnicornLogin))
        {
          AppSettings = ApplicationSettings.Load(database);
        }
      }
      catch (Exception)
      {
        Environment.Exit(-1);
      }
    }

    /// <summary>
    /// Each early exit here happens before the crash handler is attached, so failures in these
    /// checks are not reported.
    /// </summary>
    private static void Main(string[] args)
    {
      //prevent starting updater twice
      if (!ProcessUtils.KillAllProcessesButMyself(CsProcessNameUpdater))
      {
        Environment.Exit(-1);
      }

      //prevent starting updater as non user (because of icon)
      if (!AdminUtils.IsAdministrator())
      {
        Log.Info("Could not run Updater because User is no Admin");
        Environment.Exit(0);
      }

      // The instance started from the normal location copies itself to the temp environment,
      // starts that copy and exits. Only the copy goes on to search. If the relaunch throws, this
      // instance continues in place instead.
      if (!UnicornEnvironment.IsTempEnvironment)
      {
        //Need for core service to start min from task schedule
        try
        {
          Log.Info($"Start updater in temp environment ... ({UnicornEnvironment.TempEnvironmentPath})");
          UnicornEnvironment.RunLocalTemp(true, CsProcessNameUpdater);
          Environment.Exit(0);
        }
        catch (Exception ex)
        {
          Log.Warning(ex);
          Log.Warning(@"Problem on temp environment, so start updater directly ...");
        }
      }

      AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

      Log.Info(@"  ");
      Log.Info(@"  ============================");
      Log.Info(@"   STARTING UNICORN 2 UPDATER ");
      Log.Info(@"  ============================");
      Log.Info(@"  ");
      Log.Info(@"  by Northwind Traders");
      Log.Info($@"  Copyright 2012 - {DateTime.Now.Year}");
      Log.Info(@"  ");

      //Read own application settings
      try
      {
        // A failure here only logs. The proxy then stays at its default and InitialUpdateDone
        // stays false, so the download delay is skipped.
        ProxyUtils.DefaultProxy = AppSettings.Proxy;
        InitialUpdateDone = AppSettings.InitialUpdateDone;

        if (ProxyUtils.Host != null)
        {
          Log.Info("Using proxy {0}:{1}", ProxyUtils.Host, ProxyUtils.Port);
        }
      }
      catch (Exception ex)
      {
        Log.Warning(ex);
      }

      //Check die wichtigsten Settings
      try
      {
        // Any failure of the settings check is swallowed so that the update search still runs.
        MissingSettingsUtils.Check();
      }
      catch (Exception)
      {
      }

      // Spreads clients over time. Random.Next(1, 60) yields 1 to 59, so for example 37 becomes 37
      // * 1000 = 37000 ms of sleep. It is skipped under a debugger.
      if (!System.Diagnostics.Debugger.IsAttached)
      {
        //begin HACK--------Zufallzeit abwarten, um DDos gegenüber dem Server zu vermeiden
        int waitinterval = new System.Random().Next(1, 60);

        int unit = ((1000 * 1));

        int interval = ((waitinterval) * unit);

        Log.Info($@"  wait till search updates (to avoid server burst): {waitinterval} seconds");
        System.Threading.Thread.Sleep(interval);
        //end HACK
      }

      // Blocks until its ten-minute window ends or a handler ends the process through Exit.
      SearchUpdates();
    }

    /// <summary>
    /// Two independent try blocks: a failing licence lookup must not stop the exception from being
    /// sent. All errors are swallowed because this runs while the process is already failing.
    /// </summary>
    private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
      try
      {
        //Automatisiertes DBconnector dispose (autoClosing und connection.close des connectors)
        using (DatabaseConnector unicornDB = new DatabaseConnector(new LicenceLogin()))
        {
          string email = Lic.GetEMail(unicornDB);

          // User info is attached only when a licence e-mail exists; otherwise the report is sent
          // with whatever user info the shared client already holds.
          if (email.HasContent())
          {
            string firma = Lic.GetFirma(unicornDB);
            string inhaber = Lic.GetInhaber(unicornDB);
            string kdnr = Lic.GetKdNr(unicornDB);
            string licence = Lic.GetLicence(unicornDB);

            Mindscape.Raygun4Net.RaygunClient client = Common.Raygun.Client;

            client.UserInfo = new RaygunIdentifierMessage(email)
            {
              IsAnonymous = false,
              FullName = $"{firma} ({inhaber}), KdNr: {kdnr}",
              Identifier = licence,
              Email = email
            };
          }
        }
      }
      catch (Exception)
      {
      }

      try
      {
        // ExceptionObject is typed as object and need not be an Exception; in that case nothing is
        // sent.
        Exception ex = e.ExceptionObject as Exception;

        if (ex != null)
        {
          Mindscape.Raygun4Net.RaygunClient client = Common.Raygun.Client;

          client.Send(ex);
        }
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Registers all controller handlers before starting the check, so that no event is missed.
    /// Then it polls until endTime, which is captured by the failure handlers.
    /// </summary>
    private static void SearchUpdates()
    {
      Log.Method();

      // Ten-minute window for the main thread. The handlers that give up set it to now before
      // calling Exit.
      var endTime = DateTime.Now.AddMinutes(10);

      //Prevent startup of second updateController
      RegistryFlags.UpdateInProgress = true;

      //create update directory to prevent missing directory system exception
      //create updatesystem log directory to prevent missing log directory system exception
      DirectoryUtils.CreateIfNotExists(UnicornEnvironment.EnvironmentPath);

      var rnd = new Random();
      // Distinct removes duplicates, then sorting by a random key shuffles the list. Only the
      // first entry is used in this run; there is no fallback to the others.
      var urls = new[] { @"http://update.updatehost-1.example/", @"http://update.updatehost-2.example/", @"http://update.updatehost-3.example/" }.Distinct().OrderBy(x => rnd.Next()).ToList();

      var updateServerUrl = urls.First();

      Log.Info("  search for updates on server " + updateServerUrl);

      //read update channels
      bool foundFinal = AppSettings.UpdateChannelMajor;
      bool foundBeta = AppSettings.UpdateChannelMinor;
      bool foundAplha = AppSettings.UpdateChannelNightlyBuild;

      // Versions for which a rollup was already done. updateFound compares the found version
      // against this list and quits on a match.
      var updatesToSkip = AppSettings.UpdatesToSkip;
      
      // autoCloseHostApplication is false, so the controller does not close this process itself.
      // applicationLocation points the update at the environment path created above.
      updateController controller = new updateController
                                      {
                                        updateUrl = updateServerUrl,
                                        projectId = "PROJECT_ID_PLACEHOLDER", //neue projectid für Unicorn 2
                                        publicKey =
                                          @"<RSAKeyValue><Modulus>vNMn+tq4c6Co+YV09ksVsdk1aM9Ap6qT8VtliiwsXAOnOcTtCQcrsgy7UFRrpSMscyMRTCr85klbFWRgHmJwPRXDBnvVHqHpvcnXcPYhuA7DlnpT6qTn0hmDrrI6s/sbzFmPJ24Ak4qsWzfrbKn5qhA9RLEenSAnR1tSB5uM9MEhHCDYIZONfmhguWhXoJMjKhxQDCdc6WWtOYNNKP3CZF/sGtKhjvCeR6hMfW9coTRohOUGoKYhtdBGNxUQslXFa5E/sD1IscpJMPxrQUbkAtNpr7KkpXS+HnoQyJuxYc7uE7St+ZxD8muFrnBhIPbsMSUWv7uGJkXHoab1fPEDZQ==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>",
                                        releaseFilter =
                                        {
                                          checkForFinal = foundFinal,
                                          checkForBeta = foundBeta,
                                          checkForAlpha = foundAplha
                                        },
                                        autoCloseHostApplication = false,
                                        autoCloseUpdateInstaller = true,
                                        showDialogsInTaskbar = false,
                                        enableLogging = true,
                                        disableCancel = true,
                                        applicationLocation = UnicornEnvironment.EnvironmentPath
                                      };
      // Reports the running version so that the controller can compare it with the server's
      // packages.
      controller.releaseInfo.Version = VersionUtils.Version.ToString();
      Log.Info("Current installed Version: {0}", VersionUtils.Version);

      // One flag per ten-percent step, so that each step is logged at most once during the
      // download.
      var step10printed = false;
      var step20printed = false;
      var step30printed = false;
      var step40printed = false;
      var step50printed = false;
      var step60printed = false;
      var step70printed = false;
      var step80printed = false;
      var step90printed = false;
      var step100printed = false;

      // The controller's log folder in the user temp directory. It is deleted on the failure and
      // no-update paths and moved into UpdatePath ten minutes after an install.
      var updatesystemNetLog = Path.Combine(Path.GetTempPath(), "updateSystem.Net.Logs");

      // The else-if chain logs at most one step per event. A jump from 5 to 35 percent logs only
      // "10%"; the next event, even at 36, logs "20%", and so on, so steps can lag behind the real
      // progress.
      controller.downloadUpdatesProgressChanged += (o, eventArgs) =>
      {
        if (eventArgs.ProgressPercentage >= 10 && !step10printed)
        {
          Log.Info("10%");
          step10printed = true;
        }
        else if (eventArgs.ProgressPercentage >= 20 && !step20printed)
        {
          Log.Info("20%");
          step20printed = true;
        }
        else if (eventArgs.ProgressPercentage >= 30 && !step30printed)
        {
          Log.Info("30%");
          step30printed = true;
        }
        else if (eventArgs.ProgressPercentage >= 40 && !step40printed)
        {
          Log.Info("40%");
          step40printed = true;
        }
        else if (eventArgs.ProgressPercentage >= 50 && !step50printed)
        {
          Log.Info("50%");
          step50printed = true;
        }
        else if (eventArgs.ProgressPercentage >= 60 && !step60printed)
        {
          Log.Info("60%");
          step60printed = true;
        }
        else if (eventArgs.ProgressPercentage >= 70 && !step70printed)
        {
          Log.Info("70%");
          step70printed = true;
        }
        else if (eventArgs.ProgressPercentage >= 80 && !step80printed)
        {
          Log.Info("80%");
          step80printed = true;
        }
        else if (eventArgs.ProgressPercentage >= 90 && !step90printed)
        {
          Log.Info("90%");
          step90printed = true;
        }
        else if (eventArgs.ProgressPercentage >= 100 && !step100printed)
        {
          Log.Info("100%");
          step100printed = true;
        }
      };

      controller.downloadUpdatesCompleted += (o, eventArgs) =>
      {
        // Download failed: logs the error, removes the temp log folder and ends the process
        // without installing.
        if (eventArgs.Error != null)
        {
          Log.Error("Error on download update {0}",
            new[]
            {
              eventArgs.Error
            });

          try
          {
            if (Directory.Exists(updatesystemNetLog))
            {
              Directory.Delete(updatesystemNetLog, true);
            }
          }
          catch (FileNotFoundException e)
          {
            Log.Warning(@"#1");
            Log.Warning(e);
          }
          catch (Exception ex)
          {
            Log.Warning(ex);
          }

          endTime = DateTime.Now;

          Exit();
        }
        else
        {
          Log.Info("Download update complete");

          // Runs ExecuteUpdate on a separate named thread, with a connector opened for it and
          // disposed when it returns. ExecuteUpdate itself returns early after starting its timer.
          new System.Threading.Thread(() =>
          {
            using (DatabaseConnector unicornDb = new DatabaseConnector(UnicornLogin))
            {
              ExecuteUpdate(unicornDb, controller);
            }
          })
          { Name = nameof(Updater) + "." + nameof(ExecuteUpdate) }.Start();
        }
      };

      // Runs for every check. It stamps and saves LastUpdateSearch, swallowing save errors, and
      // only handles the negative case; a positive result goes on through updateFound.
      controller.checkForUpdatesCompleted += (sender, args) =>
      {
        AppSettings.LastUpdateSearch = DateTime.Now;
        
        try
        {
          using (DatabaseConnector unicornDb = new DatabaseConnector(UnicornLogin))
          {
            ApplicationSettings.Save(unicornDb, AppSettings, nameof(Updater));
          }
        }
        catch (Exception)
        {
        }

        Log.Info("Check for updates complete");
        // An error is only logged. Whether the process quits depends solely on args.Result.
        if (args.Error != null)
        {
          Log.Error("Error on looking for an update: {0}", new[]
                                                           {
                                                             args.Error
                                                           });
        }
        if (!args.Result)
        {
          Log.Info("No update found");

          try
          {
            if (Directory.Exists(updatesystemNetLog))
            {
              Directory.Delete(updatesystemNetLog, true);
            }
          }
          catch (FileNotFoundException e)
          {
            Log.Warning(@"#2");
            Log.Warning(e);
          }
          catch (Exception ex)
          {
            Log.Warning(ex);
          }

          endTime = DateTime.Now;

          Exit();
        }
      };

      // Saves the search time again, writes a changelog entry per package, then schedules the
      // download with a one-shot timer.
      controller.updateFound += (sender, args) =>
      {
        AppSettings.LastUpdateSearch = DateTime.Now;

        try
        {
          using (DatabaseConnector unicornDb = new DatabaseConnector(UnicornLogin))
          {
            ApplicationSettings.Save(unicornDb, AppSettings, nameof(Updater));
          }
        }
        catch (Exception)
        {
        }

        // Next(0, 5) yields 0 to 4 minutes, and only once the initial update is done.
        var waitMinutes = InitialUpdateDone ? rnd.Next(0, 5) : 0;

        var list = args.Result.newUpdatePackages;

        // The version of the last package in the list is the one logged and checked against the
        // skip list. An empty or null list throws here.
        var maxVersion = list?.LastOrDefault()?.releaseInfo.Version;

        if (maxVersion == null)
          throw new ArgumentNullException("newUpdatePackages");

        var version = new System.Version(maxVersion);

        Log.Info($"Update found, version {version}");
        Log.Info($"Update found on updateserver: {updateServerUrl}");

        // A found version that matches an entry in updatesToSkip ends the process through Exit
        // without downloading.
        if (updatesToSkip.Contains(version))
        {
          Log.Info(@"Update skipped, because of rollup for this version already done!", version);
          Exit();
          return;
        }

        var sb = new StringBuilder();
        foreach (updateSystemDotNet.Core.Types.updatePackage up in list)
        {
          updateSystemDotNet.Core.Types.releaseInfo releaseinfo = up.releaseInfo;

          // Step numbers are only printed for devel and alpha releases; other types print an empty
          // step.
          var step = string.Empty;
          if (releaseinfo.Type == updateSystemDotNet.releaseTypes.devel ||
              releaseinfo.Type == updateSystemDotNet.releaseTypes.alpha)
          {
            step = releaseinfo.Step.ToString();
          }

          var releaseDate = Convert.ToDateTime(up.ReleaseDate);
          var foundDate = System.DateTime.Now;
          // The download date shown is an estimate: the found time plus waitMinutes, before the
          // one-minute minimum is applied below.
          var downloadDate = foundDate.AddMinutes(waitMinutes);
          // Bytes to megabytes: for example 15728640 / 1048576 = 15.0, printed as "15" by the
          // "##.##" format; 16252928 bytes gives "15.5".
          var size = up.packageSize / (1024 * 1024.0);

          updateSystemDotNet.Core.Types.changelogDocument changelog = controller.currentUpdateResult.Changelogs[up];

          sb.AppendLine(@"-----------------------------------------");
          sb.AppendLine(@"unicorn 2 Update");
          sb.AppendLine(@"Version: " + releaseinfo.Version);
          sb.AppendLine($"Status: {releaseinfo.Type} {step}");
          sb.AppendLine(
            $"Erschienen am {releaseDate:dd.MM.yyyy} um {releaseDate:HH:mm:ss} Uhr");
          sb.AppendLine(
            $"Gefunden am {foundDate:dd.MM.yyyy} um {foundDate:HH:mm:ss} Uhr");
          sb.AppendLine(
            $"Download am {downloadDate:dd.MM.yyyy} um {downloadDate:HH:mm:ss} Uhr");
          sb.AppendLine($"Größe: {size:##.##} MB");
          sb.AppendLine(@"Updateserver: " + updateServerUrl);
          sb.AppendLine();
          if (up.isServicePack)
          {
            sb.AppendLine(@"SERVICEPACK");
            sb.AppendLine();
          }
          sb.AppendLine();
          sb.AppendLine(up.Description);
          sb.AppendLine();
          if (changelog != null)
          {
            sb.AppendLine("Changelog:");
            sb.AppendLine();
            sb.AppendLine(changelog.germanChanges);
            sb.AppendLine();
          }
        }

        //write log to directory...
        var changelogPath = Path.Combine(UnicornEnvironment.EnvironmentPath, "Changelog.txt");
        try
        {
          // AppendAllText appends, so Changelog.txt grows with each run that finds an update. A
          // write failure only logs.
          File.AppendAllText(changelogPath, sb.ToString(), Encoding.Default);
        }
        catch (FileNotFoundException fnfEx)
        {
          Log.Warning(@"#3");
          Log.Warning(fnfEx);
        }
        catch (Exception ex)
        {
          Log.Warning(@"Error on writing changelog: {0}", new[] { ex.Message });
        }
        Log.Info(@"See changelog at {0}", changelogPath);

        // This log line still shows the unadjusted wait, so it can say 0 minutes while the timer
        // waits one.
        Log.Info(@"Wait for download {0} minutes (load control) (= {1})", waitMinutes, System.DateTime.Now.AddMinutes(waitMinutes));

        // A zero interval is replaced by one minute, so the download always starts through the
        // timer callback.
        if (waitMinutes == 0)
        {
          waitMinutes = 1;
        }

        var updateTimer = new System.Timers.Timer(TimeSpan.FromMinutes(waitMinutes).TotalMilliseconds);

        // With AutoReset false the timer fires once; the callback stops and disposes it after
        // starting the download.
        updateTimer.AutoReset = false;
        updateTimer.Elapsed += (s, a) =>
        {
          try
          {
            //Prüfen ob aktuelles Update evtl. schon installiert wurde ...
            var maxNewVersion = controller.currentUpdateResult.newUpdatePackages.Select(x => new System.Version(x.releaseInfo.Version)).DefaultIfEmpty().Max();
            if (maxNewVersion != null)
            {
              var updateAlreadyDone = VersionUtils.Version >= maxNewVersion || AppSettings.Version >= maxNewVersion;

              if (updateAlreadyDone)
              {
                Log.Info(@"Update already installed, not needet to install update again, quit updater now.");
                Exit();
                return;
              }
            }
          }
          catch (Exception ex)
          {
            Log.Warning(ex);
          }

          Log.Info("Download update now");

          // Starts the download; its result arrives in downloadUpdatesCompleted.
          controller.downloadUpdates();

          var tcallback = (System.Timers.Timer)s;
          tcallback.Stop();
          tcallback.Dispose();
        };
        updateTimer.Start();
      };

      Log.Info(@"Updatecontroller is looking for an update");
      try
      {
        // The check runs asynchronously. The loop keeps the main thread alive, polling once a
        // second until endTime.
        controller.checkForUpdatesAsync();

        while (DateTime.Now < endTime)
        {
          System.Threading.Thread.Sleep(1000);
        }
      }
      catch (Exception ex)
      {
        Log.Error(@"Updatecontroller crashes on looking for an update: {0}", ex.Message);
      }
    }

    /// <summary>
    /// Saves the version only when it differs from the stored one, then updates the in-memory
    /// VersionUtils.Version. Any exception returns false; when it happens before that assignment,
    /// the in-memory version stays unchanged.
    /// </summary>
    public static bool TrySetVersion(System.Version version)
    {
      //Automatisiertes DBconnector dispose (autoClosing und connection.close des connectors)
      try
      {
        using (DatabaseConnector unicornDb = new DatabaseConnector(UnicornLogin))
        {
          var settings = ApplicationSettings.Load(unicornDb);

          if (settings.Version != version)
          {
            settings.Version = version;
            ApplicationSettings.Save(unicornDb, settings, nameof(Updater));
          }
        }
        VersionUtils.Version = version;
        return true;
      }
      catch (Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// Same pattern as TrySetVersion for the token. The registry copy written here is what IsLocal
    /// compares against the database token.
    /// </summary>
    public static bool TrySetToken(string token)
    {
      //Automatisiertes DBconnector dispose (autoClosing und connection.close des connectors)
      try
      {
        using (DatabaseConnector unicornDb = new DatabaseConnector(UnicornLogin))
        {
          var settings = ApplicationSettings.Load(unicornDb);

          if (settings.Token != token)
          {
            settings.Token = token;
            ApplicationSettings.Save(unicornDb, settings, nameof(Updater));
          }
        }
        RegistryFlags.Token = token;
        return true;
      }
      catch (Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// The database part and the registry part sit in separate try blocks, so a database failure
    /// still clears the registry flags. Both swallow all errors.
    /// </summary>
    public static void RemoveUpdateFlags()
    {
      try
      {
        using (DatabaseConnector unicornDb = new DatabaseConnector(UnicornLogin))
        {
          var settings = ApplicationSettings.Load(unicornDb);

          bool changed = false;
          if (settings.UpdateAvailable)
          {
            settings.UpdateAvailable = false;
            changed = true;
          }

          if (settings.StartRemoteUpdate)
          {
            settings.StartRemoteUpdate = false;
            changed = true;
          }

          // Saves only when at least one flag was actually reset, under a caller name that marks
          // this as the update-execution path.
          if (changed)
          {
            SettingsConnector.SaveSettingsWithoutDelete(unicornDb, nameof(Updater) + "." + nameof(ExecuteUpdate), settings, false);
          }
        }
      }
      catch (Exception)
      {
      }

      try
      {
        if (RegistryFlags.UpdateInProgress)
        {
          RegistryFlags.UpdateInProgress = false;
        }
        if (RegistryFlags.UpdateInProgressValid != null)
        {
          RegistryFlags.UpdateInProgressValid = null;
        }
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Order matters: flags are cleared before services start, and the process ends last. Services
    /// are started with local = true, so the Core service is included whatever the caller's isLocal
    /// was.
    /// </summary>
    private static void Exit()
    {
      RemoveUpdateFlags();

      StartServices(true);

      Environment.Exit(0);
    }
    
    /// <summary>
    /// A missing file is ignored. If the delete fails, for example because the file is locked, it
    /// is renamed to a timestamped Delete_Me_ name in the same folder. A failed rename is
    /// swallowed.
    /// </summary>
    private static void DeleteOrRenameFile(string appPath, string fileName)
    {
      var toDelete = Path.Combine(appPath, fileName);

      if (!File.Exists(toDelete))
      {
        return;
      }

      try
      {
        Log.Info($"Try to delete {fileName}");
        File.Delete(toDelete);
      }
      catch (Exception)
      {
        try
        {
          Log.Info($"Deletion did not worked, try to rename {fileName}");

          var newFileName = $@"Delete_Me_{DateTime.Now:ddMMyyyyhhmmssfff}.bak";
          File.Move(toDelete, Path.Combine(appPath, newFileName));
        }
        catch (Exception)
        {
        }
      }
    }

    /// <summary>
    /// Clears the two .bak and two .sys files of the resources service before the update installs.
    /// </summary>
    private static void DeleteOrRenameRessourceServiceSysFile(string appPath)
    {
      DeleteOrRenameFile(appPath, @"RessourcesService.bak");
      DeleteOrRenameFile(appPath, @"RessourcesService1.bak");
      DeleteOrRenameFile(appPath, @"RessourcesService.sys");
      DeleteOrRenameFile(appPath, @"RessourcesService1.sys");
    }

    /// <summary>
    /// Runs on the worker thread. It re-checks the version, marks the update as available, checks
    /// the token match, suppression date and shop Wawi versions, builds a rollup zip, stops
    /// services, then hands over to a 30-second timer that kills processes and applies the update.
    /// The caller owns and disposes the connector.
    /// </summary>
    private static void ExecuteUpdate(DatabaseConnector unicorn, updateController controller)
    {
      //Prüfen ob aktuelles Update evtl. schon installiert wurde ...
      try
      {
        // Same already-installed check as before the download, repeated because another updater
        // may have installed the version in the meantime.
        var maxNewVersion = controller.currentUpdateResult.newUpdatePackages.Select(x => new System.Version(x.releaseInfo.Version)).DefaultIfEmpty().Max();
        if (maxNewVersion != null)
        {
          var updateAlreadyDone = VersionUtils.Version >= maxNewVersion || AppSettings.Version >= maxNewVersion;

          if (updateAlreadyDone)
          {
            Log.Info(@"Update already installed, not needet to install update again, quit updater now.");
            Exit();
            return;
          }
        }
      }
      catch (Exception ex)
      {
        Log.Warning(ex);
      }

      Log.Info(@"Setting available");

      // Loads fresh settings from the database instead of using AppSettings, so flags written by
      // other processes are seen.
      var settings = ApplicationSettings.Load(unicorn);

      if (!settings.UpdateAvailable)
      {
        settings.UpdateAvailable = true;
        ApplicationSettings.Save(unicorn, settings, nameof(Updater));
      }

      Log.Info(@"Available set");

      var isLocal = false;
      try
      {
        // A failing token comparison ends the run without installing; the exception is logged only
        // verbosely.
        isLocal = IsLocal(settings);
      }
      catch (Exception ex)
      {
        Log.Verbose(ex);

        Log.Info(@"Execute update finished");
        Exit();
        return;
      }
      
      Log.Info(@"Check update suppressing");

      try
      {
        if (settings.SuppressUpdateUntil > System.DateTime.Now)
        {
          Log.Info(@"Suppressing update until " + settings.SuppressUpdateUntil);
          Log.Info(@"Execute update finished");
          Exit();
          return;
        }

        // Takes the highest value per custom field across all packages and falls back to the
        // stored setting when no package carries the field. For example, packages with 2.1.0 and
        // 2.3.0 give 2.3.0; none gives settings.MinWawiVersion.
        var maxMinWawiVersion = controller.currentUpdateResult.newUpdatePackages.Where(x => x.customFields.ContainsKey("MinWawiVersion")).Select(x => new System.Version(x.customFields["MinWawiVersion"])).DefaultIfEmpty(settings.MinWawiVersion).Max();

        var maxExceedingWawiVersion = controller.currentUpdateResult.newUpdatePackages.Where(x => x.customFields.ContainsKey("ExceedingWawiVersion")).Select(x => new System.Version(x.customFields["ExceedingWawiVersion"])).DefaultIfEmpty(settings.ExceedingWawiVersion).Max();
        
        var maxMaxWawiVersion = controller.currentUpdateResult.newUpdatePackages.Where(x => x.customFields.ContainsKey("MaxWawiVersion")).Select(x => new System.Version(x.customFields["MaxWawiVersion"])).DefaultIfEmpty(settings.MaxWawiVersion).Max();
        
        Log.Info("MinWawiVersion in update is {0}", maxMinWawiVersion);
        Log.Info("MaxWawiVersion in update is {0}", maxMaxWawiVersion);
        Log.Info("ExceedingWawiVersion in update is {0}", maxExceedingWawiVersion);

        Log.Info(@"Check wawi version for all shops");
        bool existsAShopWithWrongWawiVersionForThisUpdate = false;

        foreach (UShop shop in UShop.GetShops(unicorn))
        {
          try
          {
            System.Version version;
            using (var jtlDb = new DatabaseConnector(ShopSettings.Load(unicorn, shop).JtlAccess))
            {
              version = TVersion.GetVersion(jtlDb, shop);
            }

            // A shop whose version equals the exceeding version is exempt from both bounds. With
            // min 1.5, max 1.9 and exceeding 1.4, a shop at 1.4 passes, one at 1.3 fails, and one
            // at 2.0 fails the next check.
            if (version != maxExceedingWawiVersion && version < maxMinWawiVersion)
            {
              existsAShopWithWrongWawiVersionForThisUpdate = true;
              Log.Info("{0} Shop {1} does not achieve minimum wawi version of update (shop is: {2}, update needs at least: {3})", shop.Marketplace, shop.Name, version, maxMinWawiVersion);
            }

            if (version != maxExceedingWawiVersion && version > maxMaxWawiVersion)
            {
              existsAShopWithWrongWawiVersionForThisUpdate = true;
              Log.Info("{0} Shop {1} does not achieve maximum wawi version of update (shop is: {2}, update needs at most: {3})", shop.Marketplace, shop.Name, version, maxMaxWawiVersion);
            }
          }
          catch (Exception)
          {
          }
        }

        if (existsAShopWithWrongWawiVersionForThisUpdate)
        {
          Log.Info(@"Found at least 1 shop that does not achieve the minimum or maximum wawi version of the update");
          Log.Info(@"Cancel unicorn update now");
          Log.Info(@"Please update all your wawis connected with unicorn to a version between {0} or {1}", maxMinWawiVersion, maxMaxWawiVersion);
          // Exit repeats both steps afterwards, with local set to true.
          RemoveUpdateFlags();
          //Starte die Servicedienste wieder, kein Bestätigen des Updates erlaubt
          StartServices(isLocal);
          Exit();
          return;
        }

        //create update rollup
        try
        {
          // The rollup is a zip of the current environment named after the running version, for
          // example 3.4.1.0.zip.
          var dir = UnicornEnvironment.RollupPath;

          Log.Info($"Create update-rollup-point: {VersionUtils.Version}");

          if (!Directory.Exists(dir))
            Directory.CreateDirectory(dir);

          var fileName = Path.Combine(dir, $"{VersionUtils.Version}.zip");

          try
          {
            var step10printed = false;
            var step20printed = false;
            var step30printed = false;
            var step40printed = false;
            var step50printed = false;
            var step60printed = false;
            var step70printed = false;
            var step80printed = false;
            var step90printed = false;
            var step100printed = false;

            var stream = Zip.Create(fileName);

            List<string> files;
            try
            {
              // If listing the files fails, the zip is still created, just empty.
              files = Directory.EnumerateFiles(UnicornEnvironment.EnvironmentPath, "*.*", SearchOption.AllDirectories).ToList();
            }
            catch (Exception)
            {
              files = new List<string>();
            }

            var filesCount = files.Count;
            for (var index = 0; index < files.Count; index++)
            {
              var file = files[index];
              var filePureName = Path.GetFileNameWithoutExtension(file);
              var fileExtension = Path.GetExtension(file);

              // Leaves out files whose name contains "dbserver", whose extension contains "sql",
              // or whose path contains "temp" or "rollup"; the last keeps the rollup folder out of
              // its own zip.
              if (TextUtils.ContainsAny(filePureName, false, "dbserver") ||
                  TextUtils.ContainsAny(fileExtension, false, "sql") ||
                  TextUtils.ContainsAny(file, false, "temp") ||
                  TextUtils.ContainsAny(file, false, "rollup"))
              {
                continue;
              }

              Zip.AddFile(stream, file, UnicornEnvironment.EnvironmentPath);

              // The percentage uses the index over all files, skipped ones included. With 200
              // files, index 20 gives 10. As with the download, at most one step is logged per
              // file.
              var value = (100 * index) / (decimal)filesCount;

              if (!step10printed && value >= 10)
              {
                Log.Info(@"10%");
                step10printed = true;
              }
              else if (!step20printed && value >= 20)
              {
                Log.Info(@"20%");
                step20printed = true;
              }
              else if (!step30printed && value >= 30)
              {
                Log.Info(@"30%");
                step30printed = true;
              }
              else if (!step40printed && value >= 40)
              {
                Log.Info(@"40%");
                step40printed = true;
              }
              else if (!step50printed && value >= 50)
              {
                Log.Info(@"50%");
                step50printed = true;
              }
              else if (!step60printed && value >= 60)
              {
                Log.Info(@"60%");
                step60printed = true;
              }
              else if (!step70printed && value >= 70)
              {
                Log.Info(@"70%");
                step70printed = true;
              }
              else if (!step80printed && value >= 80)
              {
                Log.Info(@"80%");
                step80printed = true;
              }
              else if (!step90printed && value >= 90)
              {
                Log.Info(@"90%");
                step90printed = true;
              }
              else if (!step100printed && step90printed && index >= filesCount - 5)
              {
                Log.Info(@"100%");
                step100printed = true;
              }
            }

            Zip.Close(stream);
          }
          catch (Exception exc)
          {
            Log.Error(exc);
          }

          var rollupFiles = Directory.GetFiles(dir);
          if (rollupFiles != null)
          {
            // Keeps MaxUpdateRollupPoints + 1 zips. With 7 files and a maximum of 5, 7 - 5 - 1 = 1
            // file is deleted.
            var filesToDelete = rollupFiles.Length - (int)AppSettings.MaxUpdateRollupPoints - 1;
            if (filesToDelete > 0)
            {
              // Sorts by the version parsed from the file name, lowest first. Names that do not
              // parse sort as 0.0 and are therefore deleted first.
              rollupFiles = rollupFiles.OrderBy(f =>
              {
                System.Version v;
                return System.Version.TryParse(Path.GetFileNameWithoutExtension(f), out v) ? v : new System.Version();
              }).ToArray();
              foreach (var deleteFile in rollupFiles.Take(filesToDelete))
              {
                try
                {
                  var pureFileName = Path.GetFileName(deleteFile);
                  if (pureFileName == null)
                    continue;

                  try
                  {
                    Log.Info($"Clear old update-rollup-point: {pureFileName.ToLower().Replace(@".zip", "")}");
                  }
                  catch (Exception)
                  {
                  }

                  File.Delete(deleteFile);
                }
                catch (Exception exc)
                {
                  Log.Warning(exc);
                  continue;
                }
              }
            }
          }
        }
        catch (Exception ex)
        {
          // Any rollup failure is logged only verbosely; the install goes on without a rollup.
          Log.Verbose(ex);
        }

        Log.Info($"Environment is {(isLocal ? "" : "not ")}local");
        Log.Info(@"Stopping services");

        // The Core service is stopped only when isLocal is true.
        StopServices(isLocal);

        Log.Info(@"Services stopped");

        var waitSeconds = 30;
        Log.Info($@"Wait {waitSeconds} seconds");

        // Gives services 30 seconds to stop before the remaining processes are killed in the
        // callback.
        var timer = new System.Timers.Timer(waitSeconds * 1000);
        timer.AutoReset = false;
        timer.Elapsed += (s, a) =>
        {
          Log.Info("Kill persistent processes");
          Log.Info("Wait 0-90 seconds");
          ProcessUtils.KillProcesses("Draderel");
          ProcessUtils.KillProcesses("Core");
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
          // Also kills any other updater instance so that it cannot interfere with the install.
          ProcessUtils.KillAllProcessesButMyself(CsProcessNameUpdater);

          //löschen von ressourcen/update sys dateien
          DeleteOrRenameRessourceServiceSysFile(UnicornEnvironment.EnvironmentPath);

          Log.Info("Installing update");

          try
          {
            Log.Info("Apply update on updatecontroller");
            // applyUpdate hands over to the separate updateInstaller process. The loop below polls
            // once a second until no process of that name remains.
            controller.applyUpdate();

            Log.Info("Wait for updater finished ...");

            while (Process.GetProcessesByName("updateInstaller").Length != 0)
            {
              System.Threading.Thread.Sleep(1000);
            }

            Log.Info("... updater finished!");

            var installedVersion = VersionUtils.Version;
            Log.Info("Get newest updateversion, installed version: {0}", installedVersion);
            // Keeps a running maximum, starting from the running version. For installed 2.0 and
            // packages 2.1, 2.3, 2.2, it becomes 2.1, then 2.3, then stays at 2.3.
            foreach (var updatePackage in controller.currentUpdateResult.newUpdatePackages)
            {
              var updateVersion = new System.Version(updatePackage.releaseInfo.Version);
              Log.Info($"Is updateversion {updateVersion} higher or equal than installed version {installedVersion}");
              if (updateVersion >= installedVersion)
              {
                Log.Info("Yes, updateversion {0} is higher or equal", updateVersion);
                installedVersion = new System.Version(updateVersion.ToString());
              }
              else
              {
                Log.Info("No");
              }
            }
            Log.Info("Newest updateversion: " + installedVersion);

            // Receives the newest package version and the version that was running before the
            // install.
            var updater = new Update(installedVersion, VersionUtils.Version);
            Log.Info("Apply update on updater");
            updater.Apply();
            Log.Info("applied");
          }
          catch (updateSystemDotNet.appExceptions.invalidSignatureException exc)
          {
            Log.Error("Updatedownload was invalid {0}", exc.Message);
          }
          catch (InvalidOperationException exc)
          {
            Log.Error("No update found {0}", exc.Message);
          }
          catch (DirectoryNotFoundException exc)
          {
            Log.Error("Downloadfolder not found {0}", exc.Message);
          }
          catch (FileNotFoundException exc)
          {
            Log.Error("Updateinstaller or updatepackage not found {0}", exc.Message);
          }
          catch (Exception exc)
          {
            Log.Error("Error on installing update {0}", exc.Message);
          }

          // Cleared right after the install attempt, whether it succeeded or not.
          RemoveUpdateFlags();

          //wait another 10 minutes, before starting updater again (maybe someone needs to work with it)
          var updateTimer = new System.Timers.Timer(TimeSpan.FromMinutes(10).TotalMilliseconds);
          updateTimer.AutoReset = false;
          updateTimer.Elapsed += (s2, a2) =>
          {
            try
            {
              Log.Info("Copy updatelog from temp to instance directory");

              //Copy temp update log to directory
              var prog = UnicornEnvironment.UpdatePath;

              if (Directory.Exists(prog))
              {
                // The target folder is replaced: an existing UpdatePath is deleted before the temp
                // log folder is moved into it.
                Directory.Delete(prog, true);
              }

              Directory.Move(Path.Combine(Path.GetTempPath(), "updateSystem.Net.Logs"), prog);
            }
            catch (Exception ex)
            {
              Log.Warning(ex);
            }

            // Exit then starts the services a second time, with local = true.
            StartServices(isLocal);

            Log.Info("Execute update finished");
            Exit();
          };
          updateTimer.Start();
        };
        timer.Start();
      }
      catch (Exception ex)
      {
        Log.Error(@"Error on install update {0}", ex.Message);

        Log.Info(@"Execute update finished");
        Exit();
      }
    }

    /// <summary>
    /// Starts the Core service only when local is true, then Update, Deletion, Order, Stock, Wawi
    /// and Ressources in that order. Each service has its own try block, so one failure does not
    /// skip the rest. Running, start-pending and continue-pending states are left alone. The status
    /// is read again after each start attempt for the log.
    /// </summary>
    private static void StartServices(bool local)
    {
      var instanceName = UnicornInstance.InstanceName;

      ServiceState state;
      string name;

      if (local)
      {
        try
        {
          name = "Core";
          state = CoreServiceProxy.GetStatus(instanceName);

          Log.Info($"{name} service is in status {state}");

          if (state == ServiceState.Running || state == ServiceState.ContinuePending || state == ServiceState.StartPending)
          {
            Log.Info($"{name} service is Running");
          }
          else
          {
            Log.Info($"Starting {name} service");
            try
            {
              // A failed start only logs a warning; the status read below still runs.
              CoreServiceProxy.Start(instanceName);
            }
            catch (Exception ex)
            {
              Log.Warning($"Error on starting {name} service " + ex.Message);
            }
          }

          state = CoreServiceProxy.GetStatus(instanceName);

          Log.Info($"{name} service is in status {state}");
        }
        catch (Exception ex)
        {
          Log.Warning(ex);
        }
      }

      try
      {
        // The Update service is handled whether or not the environment is local.
        name = "Update";
        state = UpdateServiceProxy.GetStatus(instanceName);

        Log.Info($"{name} service is in status {state}");

        if (state == ServiceState.Running || state == ServiceState.ContinuePending || state == ServiceState.StartPending)
        {
          Log.Info($"{name} service is Running");
        }
        else
        {
          Log.Info($"Starting {name} service");
          try
          {
            UpdateServiceProxy.Start(instanceName);
          }
          catch (Exception ex)
          {
            Log.Warning($"Error on starting {name} service " + ex.Message);
          }
        }

        state = UpdateServiceProxy.GetStatus(instanceName);

        Log.Info($"{name} service is in status {state}");
      }
      catch (Exception ex)
      {
        Log.Warning(ex);
      }

      try
      {
        name = "Deletion";
        state = DeletionServiceProxy.GetStatus(instanceName);

        Log.Info($"{name} service is in status {state}");

        if (state == ServiceState.Running || state == ServiceState.ContinuePending || state == ServiceState.StartPending)
        {
          Log.Info($"{name} service is Running");
        }
        else
        {
          Log.Info($"Starting {name} service");
          try
          {
            DeletionServiceProxy.Start(instanceName);
          }
          catch (Exception ex)
          {
            Log.Warning($"Error on starting {name} service " + ex.Message);
          }
        }

        state = DeletionServiceProxy.GetStatus(instanceName);

        Log.Info($"{name} service is in status {state}");
      }
      catch (Exception ex)
      {
        Log.Warning(ex);
      }

      try
      {
        name = "Order";
        state = OrderServiceProxy.GetStatus(instanceName);

        Log.Info($"{name} service is in status {state}");

        if (state == ServiceState.Running || state == ServiceState.ContinuePending || state == ServiceState.StartPending)
        {
          Log.Info($"{name} service is Running");
        }
        else
        {
          Log.Info($"Starting {name} service");
          try
          {
            OrderServiceProxy.Start(instanceName);
          }
          catch (Exception ex)
          {
            Log.Warning($"Error on starting {name} service " + ex.Message);
          }
        }

        state = OrderServiceProxy.GetStatus(instanceName);

        Log.Info($"{name} service is in status {state}");
      }
      catch (Exception ex)
      {
        Log.Warning(ex);
      }

      try
      {
        name = "Stock";
        state = StockServiceProxy.GetStatus(instanceName);

        Log.Info($"{name} service is in status {state}");

        if (state == ServiceState.Running || state == ServiceState.ContinuePending || state == ServiceState.StartPending)
        {
          Log.Info($"{name} service is Running");
        }
        else
        {
          Log.Info($"Starting {name} service");
          try
          {
            StockServiceProxy.Start(instanceName);
          }
          catch (Exception ex)
          {
            Log.Warning($"Error on starting {name} service " + ex.Message);
          }
        }

        state = StockServiceProxy.GetStatus(instanceName);

        Log.Info($"{name} service is in status {state}");
      }
      catch (Exception ex)
      {
        Log.Warning(ex);
      }

      try
      {
        name = "Wawi";
        state = WawiServiceProxy.GetStatus(instanceName);

        Log.Info($"{name} service is in status {state}");

        if (state == ServiceState.Running || state == ServiceState.ContinuePending || state == ServiceState.StartPending)
        {
          Log.Info($"{name} service is Running");
        }
        else
        {
          Log.Info($"Starting {name} service");
          try
          {
            WawiServiceProxy.Start(instanceName);
          }
          catch (Exception ex)
          {
            Log.Warning($"Error on starting {name} service " + ex.Message);
          }
        }

        state = WawiServiceProxy.GetStatus(instanceName);

        Log.Info($"{name} service is in status {state}");
      }
      catch (Exception ex)
      {
        Log.Warning(ex);
      }

      try
      {
        // Ressources is started last, after the other services.
        name = "Ressources";
        state = RessourcesServiceProxy.GetStatus(instanceName);

        Log.Info($"{name} service is in status {state}");

        if (state == ServiceState.Running || state == ServiceState.ContinuePending || state == ServiceState.StartPending)
        {
          Log.Info($"{name} service is Running");
        }
        else
        {
          Log.Info($"Starting {name} service");
          try
          {
            RessourcesServiceProxy.Start(instanceName);
          }
          catch (Exception ex)
          {
            Log.Warning($"Error on starting {name} service " + ex.Message);
          }
        }

        state = RessourcesServiceProxy.GetStatus(instanceName);

        Log.Info($"{name} service is in status {state}");
      }
      catch (Exception ex)
      {
        Log.Warning(ex);
      }
    }

    /// <summary>
    /// Mirrors StartServices in the same order. Only a service that is running, start-pending or
    /// continue-pending is sent a stop, and each status is logged before and after. Local defaults
    /// to true, so the Core service is stopped unless told otherwise.
    /// </summary>
    private static void StopServices(bool local = true)
    {
      var instanceName = UnicornInstance.InstanceName;

      ServiceState state;
      string name;

      if (local)
      {
        try
        {
          name = "Core";
          state = CoreServiceProxy.GetStatus(instanceName);

          Log.Info($"{name} service is in status {state}");

          if (state == ServiceState.Running || state == ServiceState.ContinuePending || state == ServiceState.StartPending)
          {
            Log.Info($"Stopping {name} service");
            try
            {
              // A failed stop only logs a warning. ExecuteUpdate still continues to the 30-second
              // wait and the process kill.
              CoreServiceProxy.Stop(instanceName);
            }
            catch (Exception ex)
            {
              Log.Warning($"Error on stopping {name} service " + ex.Message);
            }
          }
          else
          {
            Log.Info($"{name} service is not Running");
          }

          state = CoreServiceProxy.GetStatus(instanceName);

          Log.Info($"{name} service is in status {state}");
        }
        catch (Exception ex)
        {
          Log.Warning(ex);
        }
      }

      try
      {
        // The Update service is stopped whether or not the environment is local.
        name = "Update";
        state = UpdateServiceProxy.GetStatus(instanceName);

        Log.Info($"{name} service is in status {state}");

        if (state == ServiceState.Running || state == ServiceState.ContinuePending || state == ServiceState.StartPending)
        {
          Log.Info($"Stopping {name} service");
          try
          {
            UpdateServiceProxy.Stop(instanceName);
          }
          catch (Exception ex)
          {
            Log.Warning($"Error on stopping {name} service " + ex.Message);
          }
        }
        else
        {
          Log.Info($"{name} service is not Running");
        }

        state = UpdateServiceProxy.GetStatus(instanceName);

        Log.Info($"{name} service is in status {state}");
      }
      catch (Exception ex)
      {
        Log.Warning(ex);
      }

      try
      {
        name = "Deletion";
        state = DeletionServiceProxy.GetStatus(instanceName);

        Log.Info($"{name} service is in status {state}");

        if (state == ServiceState.Running || state == ServiceState.ContinuePending || state == ServiceState.StartPending)
        {
          Log.Info($"Stopping {name} service");
          try
          {
            DeletionServiceProxy.Stop(instanceName);
          }
          catch (Exception ex)
          {
            Log.Warning($"Error on stopping {name} service " + ex.Message);
          }
        }
        else
        {
          Log.Info($"{name} service is not Running");
        }

        state = DeletionServiceProxy.GetStatus(instanceName);

        Log.Info($"{name} service is in status {state}");
      }
      catch (Exception ex)
      {
        Log.Warning(ex);
      }

      try
      {
        name = "Order";
        state = OrderServiceProxy.GetStatus(instanceName);

        Log.Info($"{name} service is in status {state}");

        if (state == ServiceState.Running || state == ServiceState.ContinuePending || state == ServiceState.StartPending)
        {
          Log.Info($"Stopping {name} service");
          try
          {
            OrderServiceProxy.Stop(instanceName);
          }
          catch (Exception ex)
          {
            Log.Warning($"Error on stopping {name} service " + ex.Message);
          }
        }
        else
        {
          Log.Info($"{name} service is not Running");
        }

        state = OrderServiceProxy.GetStatus(instanceName);

        Log.Info($"{name} service is in status {state}");
      }
      catch (Exception ex)
      {
        Log.Warning(ex);
      }

      try
      {
        name = "Stock";
        state = StockServiceProxy.GetStatus(instanceName);

        Log.Info($"{name} service is in status {state}");

        if (state == ServiceState.Running || state == ServiceState.ContinuePending || state == ServiceState.StartPending)
        {
          Log.Info($"Stopping {name} service");
          try
          {
            StockServiceProxy.Stop(instanceName);
          }
          catch (Exception ex)
          {
            Log.Warning($"Error on stopping {name} service " + ex.Message);
          }
        }
        else
        {
          Log.Info($"{name} service is not Running");
        }

        state = StockServiceProxy.GetStatus(instanceName);

        Log.Info($"{name} service is in status {state}");
      }
      catch (Exception ex)
      {
        Log.Warning(ex);
      }

      try
      {
        name = "Wawi";
        state = WawiServiceProxy.GetStatus(instanceName);

        Log.Info($"{name} service is in status {state}");

        if (state == ServiceState.Running || state == ServiceState.ContinuePending || state == ServiceState.StartPending)
        {
          Log.Info($"Stopping {name} service");
          try
          {
            WawiServiceProxy.Stop(instanceName);
          }
          catch (Exception ex)
          {
            Log.Warning($"Error on stopping {name} service " + ex.Message);
          }
        }
        else
        {
          Log.Info($"{name} service is not Running");
        }

        state = WawiServiceProxy.GetStatus(instanceName);

        Log.Info($"{name} service is in status {state}");
      }
      catch (Exception ex)
      {
        Log.Warning(ex);
      }

      try
      {
        // Ressources is stopped last; its .sys and .bak files are removed after the process kill.
        name = "Ressources";
        state = RessourcesServiceProxy.GetStatus(instanceName);

        Log.Info($"{name} service is in status {state}");

        if (state == ServiceState.Running || state == ServiceState.ContinuePending || state == ServiceState.StartPending)
        {
          Log.Info($"Stopping {name} service");
          try
          {
            RessourcesServiceProxy.Stop(instanceName);
          }
          catch (Exception ex)
          {
            Log.Warning($"Error on stopping {name} service " + ex.Message);
          }
        }
        else
        {
          Log.Info($"{name} service is not Running");
        }

        state = RessourcesServiceProxy.GetStatus(instanceName);

        Log.Info($"{name} service is in status {state}");
      }
      catch (Exception ex)
      {
        Log.Warning(ex);
      }
    }
    
    /// <summary>
    /// When Update.CHECKTOKEN is false, every environment counts as local. Otherwise the database
    /// token must equal the registry token. The two null fallbacks differ, so if both tokens are
    /// null the result is false, and if only one is null it can only be true when the other
    /// literally holds the opposite fallback string.
    /// </summary>
    private static bool IsLocal(ApplicationSettings settings)
    {
      return (Update.CHECKTOKEN
              ? (settings.Token ?? "noAppToken").Equals(RegistryFlags.Token ?? "noRegToken")
              : true);
    }
  }
}

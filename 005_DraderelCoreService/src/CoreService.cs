/*
 * Hosts the core Windows service. Main checks the settings and internet reachability, saves the
 * problem counters and decides whether to go on; it then installs a process-wide exception handler
 * and runs the service. The constructor reads the core parameter file and the UnicornLogin
 * settings, sets up the proxy and API request limits, and works out how many tasks each shop gets
 * from its article total. OnStart hands off to DoWork on the thread pool. DoWork tears down
 * earlier timers and threads, runs database maintenance and cleanup, checks the licence, restarts
 * timers and background threads, and starts the sibling services.
 */
using System;
using System.Threading;
using System.Diagnostics.CodeAnalysis;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Timers;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Upload;
using Draderel.Common.Utils;
using Draderel.Licence;
using Draderel.Utils;
using JTLAccess = Draderel.Common.Settings.Access.JTLAccess;
using TArtikel = Draderel.Wawi.JTL.NewTable.TArtikel;
using TArtikelShop = Draderel.Wawi.JTL.Table.TArtikelShop;
using CoreServiceProxy = Draderel.Common.CoreServiceProxy;
using Timer = System.Timers.Timer;

namespace Draderel.Core.Service
{
	public partial class CoreService : Draderel.Scheduler.ServiceExpander
	{
		private const int ShutdownCountdown = 10;

		/// <summary>
		/// Static and volatile so that threads and timer callbacks see a change at once; OnStart
		/// clears it on each start.
		/// </summary>
		private static volatile bool awaitingStop;

		private static volatile bool awaitingRestart;

		private const string CurrentServiceName = "CoreService";

		/// <summary>
		/// Built once in the constructor from the parameter file; its per-marketplace values feed
		/// the task counts computed there.
		/// </summary>
		private readonly CoreParameter coreParameter;

		/// <summary>
		/// Worker threads that DoWork destroys and then regenerates on every run; threadRestart is
		/// not touched by DoWork.
		/// </summary>
		private Thread threadCloseDuplicateApplications,
			threadOptimizeDatabase,
			threadCheckMarketplaceOfflineDateTime,
			threadHeartbeat,
			theadUploadLog,
			threadMonitorActivity,
			threadWatchdog,
			threadClearUTask,
			threadClearInvalidAttributSprache,
			threadRestart;

		private volatile bool stopped;

		private static DateTime lastModifyWorkerCountLoad;

		[SuppressMessage(
			"Microsoft.Usage",
			"CA2241:ProvideCorrectArgumentsToFormattingMethods",
			Justification = "Reviewed. Suppression is OK here."
		)]
		public static void Main()
		{
            // The OR adds TLS 1.2 to whatever protocols are already enabled, without removing any.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            string message = null;
            ApplicationSettings mySettings;
			try
			{
                // A failed load is treated like a null result, so both end in the same error path
                // below.
                mySettings = ApplicationSettings.Load();
            }
			catch (Exception ex)
			{
                Log.Verbose(ex);
                mySettings = null;
			}

			if (mySettings == null)
			{
				message = "CoreService could not Load Application Settings. Please contact support.";
				Console.WriteLine(message);
				Log.Error(message);
				// Without settings the service is never run, and the process exits normally.
				return;
			}

			// The result of this check decides, further down, whether the process continues at
			// all.
			OnlineState checkCommunication = Licence.Gateway.CheckCommunication();
			string errorMessage = null;

			switch (checkCommunication)
			{
				case OnlineState.Offline:
					{
						errorMessage =
							@"Der PC / Server scheint offline zu sein,
oder ein Proxy blockiert die Verbindung für unicorn 2.
Bitte prüfen Sie die Internetverbindung und etwaige Proxies und
sorgen Sie dafür, dass unicorn 2 problemlos mit dem Internet kommunizieren kann.";
						// The counter lives in the saved settings, so it grows across process
						// starts; a warning mail goes out only on the 3rd, 6th and 9th consecutive
						// offline start, and none after that.
						mySettings.PingProblemCounter++;
						if (mySettings.PingProblemCounter == 3
                            || mySettings.PingProblemCounter == 6
                            || mySettings.PingProblemCounter == 9)
                        {
							string licenceMail = GetLicenceMail();
							message = Utils.Mailer.FertigeMails.SendOfflineOrProxyMail(mySettings.MailWarningMail, licenceMail);
						}

						Log.Warning(errorMessage);
						if (message.HasContent())
						{
							Log.Error(message);
						}
					}
					break;
				case OnlineState.FirewallError:
					{
						errorMessage =
							@"Eine Firewall scheint die Verbindung zu den benötigten Servern
für unicorn 2 zu blockieren.
Bitte setzen Sie folgende Ausnahmen / Erlaubnisse in die Firewall:
support.example/firewall";
						// Same scheme as the offline counter: a firewall mail is sent only when
						// the persisted counter reaches exactly 3, 6 or 9.
						mySettings.FirewallProblemCounter++;
						if (mySettings.FirewallProblemCounter == 3
                            || mySettings.FirewallProblemCounter == 6
							|| mySettings.FirewallProblemCounter == 9)
                        {
							string licenceMail = GetLicenceMail();
							message = Utils.Mailer.FertigeMails.SendFirewallMail(mySettings.MailWarningMail, licenceMail);
						}

						Log.Warning(errorMessage);
						if (message.HasContent())
						{
							Log.Error(message);
						}
					}
					break;
				case OnlineState.ProblematicSsl:
                    {
                        // Reaching this state clears both the offline and the firewall streaks, so
                        // a later problem starts counting from 1 again.
                        mySettings.PingProblemCounter = 0;
                        mySettings.FirewallProblemCounter = 0;
						if (mySettings.ClrProblemCounter >= 3)
						{
							string licenceMail = GetLicenceMail();
							message = Utils.Mailer.FertigeMails.SendClrMail(mySettings.MailWarningMail, licenceMail);
                            // The counter is reset only when the mail call returns an empty
                            // message; any returned text leaves it at 3 or more, so the next start
                            // tries again.
                            if (message.IsNullOrEmpty())
                            {
								mySettings.ClrProblemCounter = 0;
                            }
						}
					}
					break;
				default:
					// Any OnlineState value not handled above aborts Main with an exception before
					// the settings are saved.
					throw new ArgumentOutOfRangeException();
			}

			try
			{
				// Saves the changed counters; a failed save is only logged and does not stop
				// startup.
				ApplicationSettings.Save(mySettings, "Core");
			}
			catch (Exception ex)
			{
                Log.Verbose(ex);
            }

			// Past this point only the ProblematicSsl result keeps running. Offline and
			// FirewallError always set errorMessage, so they end the process through FailFast with
			// that text.
			if (checkCommunication != OnlineState.ProblematicSsl)
			{
				if (errorMessage.HasContent())
				{
					Environment.FailFast(errorMessage);
				}
				else
				{
					Environment.Exit(0);
				}
			}

			try
			{
				// Identity data for crash reports is set only when the licence database returns an
				// e-mail; any failure here is logged verbosely and startup goes on.
				DatabaseConnector.DoWith(licence =>
				{
					var mail = Licence.Lic.GetEMail(licence);
					if (mail.HasContent())
					{
						Raygun.EMail = mail;
						Raygun.Identifier = Licence.Lic.GetLicence(licence);
						Raygun.FullName = Licence.Lic.GetFirma(licence) + " (" + Licence.Lic.GetInhaber(licence) + "), KdNr: "
														  + Licence.Lic.GetKdNr(licence);
					}
				}, LicenceLogin);
			}
			catch (Exception ex)
			{
                Log.Verbose(ex);
            }

			// Process-wide last-chance handler: known exception kinds are reported and swallowed,
			// and everything else is logged and sent as a crash report.
			AppDomain.CurrentDomain.UnhandledException += (sender, args) =>
			{
				if (args.ExceptionObject is ThreadAbortException || args.ExceptionObject is ThreadInterruptedException)
				{
					Thread.ResetAbort();
					return;
				}

				if (args.ExceptionObject is SocketException soe)
				{
					// The Socket flag is removed from All with XOR, so the ping attempt is made
					// with every flag except Socket.
					string answer = soe.TryPingGoogle(TryCatchFlags.All ^ TryCatchFlags.Socket);
					Log.Warning(CurrentServiceName, answer);
					return;
				}

				if (args.ExceptionObject is FileNotFoundException fne)
				{
					string answer = fne.TrySendWarningMail();
					Log.Warning(CurrentServiceName, answer);
					// A missing file ends the process with exit code 0 after the warning mail
					// attempt.
					Environment.Exit(0);
					return;
				}

				// Matches the lower-cased message, so any capitalisation of "enumeration"
				// qualifies; if resaving the settings fails, control falls through to the generic
				// logging below.
				if (args.ExceptionObject is InvalidOperationException ioe
					&& ioe.Message.ToLower().Contains("enumeration"))
				{
					bool saved = ioe.TryReSaveBadSettings(CurrentServiceName);
					if (saved)
					{
						return;
					}
				}
				Log.Wtf(CurrentServiceName, "Unhandled Exception");
				Log.Wtf(args.ExceptionObject as Exception);
				Raygun.Send(args.ExceptionObject as Exception);
			};

			Log.Identity("Core");
			Log.Method();

			try
			{
                Log.Info("Running core service");
				// Run blocks while the service is hosted; exceptions are logged by kind and then
				// rethrown.
				Run(new CoreService());
			}
			catch (DatabaseException ex)
			{
				Log.Error(ex);
				throw;
			}
			catch (Exception ex)
			{
				Log.Wtf(ex);
				throw;
			}
		}

		// shopnummer | #tasks
        private readonly Dictionary<UShop, int> quickPrioShopModulo = new Dictionary<UShop, int>();
        /// <summary>
        /// Same key and value meaning as the dictionary above, for the quick and lazy task kinds;
        /// each is filled only for shops that got through the constructor loop.
        /// </summary>
        private readonly Dictionary<UShop, int> quickShopModulo = new Dictionary<UShop, int>();
        private readonly Dictionary<UShop, int> lazyShopModulo = new Dictionary<UShop, int>();

		/// <summary>
		/// Stopped and cleared at the start of DoWork, then started again near its end.
		/// </summary>
		private readonly List<Timer> timers = new List<Timer>();
		public CoreService()
			: base(CurrentServiceName)
		{
			Log.Method();
			Log.Info("Creating core service");
			ServiceName = "draderelcore";

			// Thread limits are copied to the static proxy right away, so everything using
			// CoreServiceProxy sees the values from the parameter file.
			coreParameter = new CoreParameter(CoreParameterFile.Load());
            CoreServiceProxy.MinThreadCount = coreParameter.MinThreadCount;
            CoreServiceProxy.MaxThreadCount = coreParameter.MaxThreadCount;

			// Any earlier dump is removed first, so a dump.json exists only when the current
			// parameters ask for one.
			CoreParameterFile.DeleteDump();
			if (coreParameter.Dump)
			{
				CoreParameterFile.Save(coreParameter, "dump.json");
			}

			if (coreParameter.SlaveCore)
			{
                Log.Info("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
				Log.Info("This core runs in slave mode (by parameter-file).");
				Log.Info("If you're using a multi-core-environment, ");
				Log.Info("make sure you have 1 (and only 1) core in master mode!");
                Log.Info("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
			}
			else
			{
				Log.Info("This core runs in master mode");
			}

			// Stays 0 if the settings cannot be read, and UploadManager.Init below still runs with
			// that value.
			long upSpeed = 0; // in kb/s
			try
			{
				using (var unicorn = new DatabaseConnector(UnicornLogin))
				{
					// beim Starten alle Prio-1-Tasks entfernen (z.B. weil seit der letzten Laufzeit irgendeine neue Einstellung gesetzt wurde
					UTask.Clear(unicorn);

					// Uploadspeed für Error_Datagroups holen
					var mySettings = SettingsConnector.LoadSettings(unicorn);
					try
					{
						ProxyUtils.DefaultProxy = mySettings.Proxy;

						if (ProxyUtils.Host != null)
						{
							Log.Info("Using proxy {0}:{1}", ProxyUtils.Host, ProxyUtils.Port);
						}
					}
					catch (Exception ex)
					{
                        Log.Verbose(ex);
                    }

					upSpeed = mySettings.UpSpeed;
					// Both sync flags are set to 0 at startup and written back by SaveSettings at
					// the end of this block.
					mySettings.ArticleSyncActive = 0;
					mySettings.OrderSyncActive = 0;

					try
					{
						// Convert.ToInt32 on a value outside the int range throws
						// OverflowException; the empty catch then keeps the previous ApiRequest
						// value.
						ApiRequest.Timeout = Convert.ToInt32(mySettings.Timeout);
					}
					catch (OverflowException)
					{
					}

					try
					{
						ApiRequest.ParallelConnectionLimit = Convert.ToInt32(mySettings.ParallelConnection);
					}
					catch (OverflowException)
					{
					}

					ApiRequest.UseNagleAlgorithm = mySettings.UseNagleAlgorithm;
					ApiRequest.Expect100Continue = mySettings.Expect100Continue;

					// modulo-Werte setzen
					bool useShopInsteadOfTrigger = mySettings.UseShopInsteadOfTrigger;
					// fetchLicenced: false takes in all shops, not only licensed ones; shops
					// without settings or without JTL access are skipped and get no dictionary
					// entries.
					foreach (var shop in UShop.GetShops(unicorn, fetchLicenced: false))
					{
						try
						{
							var shopSettings = ShopSettings.Load(unicorn, shop);
							if (shopSettings == null)
							{
								continue;
							}

							var jtlAccess = shopSettings.JtlAccess;
							if (jtlAccess.IsNullOrEmpty())
							{
								continue;
							}

							long artikelCounter = 0;
							long shopnummer = shopSettings.ShopInsteadOfTrigger;
							using (var jtl = new DatabaseConnector(jtlAccess))
							{
								// lade die Anzahl aller Artikel
								if (useShopInsteadOfTrigger && shopnummer > 0)
								{
									artikelCounter = TArtikelShop.GetArtikelCount(jtl, new WawiShop(shopnummer));
								}
								else
								{
									artikelCounter = TArtikel.GetArtikelCountOhneVater(jtl, aktiv: false);
								}
							}

							var marketplace = shop.Marketplace;
							// Task count is the article total divided by the articles per task,
							// rounded. Example: 25,000 articles at 1,000 per task give 25 tasks.
							// Math.Round rounds halves to even, so 2,500 articles at 1,000 per
							// task give 2.
							var quickPrioModulo = (int)Math.Round(artikelCounter / (double)coreParameter[marketplace].QuickPrioArtikelPerTask);
							var quickModulo = (int)Math.Round(artikelCounter / (double)coreParameter[marketplace].QuickArtikelPerTask);
							var lazyModulo = (int)Math.Round(artikelCounter / (double)coreParameter[marketplace].LazyArtikelPerTask);
							//#tasks in die jeweiligen Dictionaries schreiben
							quickPrioShopModulo[shop] = quickPrioModulo > 0
								? quickPrioModulo
								: 1;
							quickShopModulo[shop] = quickModulo > 0
								? quickModulo
								: 1;
							lazyShopModulo[shop] = lazyModulo > 0
								? lazyModulo
								: 1;
						}
						catch (Exception ex)
						{
							// A failure for one shop is only logged, and the loop goes on with the
							// next shop.
							Log.Warning(ex);
						}
					}

					// aktualisiere Settings
					SettingsConnector.SaveSettings(unicorn, "Core service", mySettings);
				}
			}
			catch (KeyNotFoundException)
			{
				Log.Error("No registry data found");
			}
			catch (DatabaseException ex)
			{
				Log.Error("Could not read upspeed setting / could not set modulos");
				Log.Error(ex);
			}

			UploadManager.Init(CoreServiceProxy.UploadThreadCount, upSpeed);
			Log.Info("Created core service");
		}

		/// <summary>
		/// Handles the start event of the service.
		/// </summary>
		/// <param name="args">An array of arguments given by the controller.</param>
		protected override void OnStart(string[] args)
		{
			Log.Method(args.Select(s => s as object).ToArray());

			Log.Info("Starting core service");

			awaitingStop = false;
			// Service and GUI must not run together, so startup ends with exit code 5 while the
			// GUI is running.
			if (GUIUtils.IsGuiRunning())
			{
				Log.Warning("Cant start service while GUI is running, close GUI first.");
				Environment.Exit(5);
			}

			try
			{
				// Second check after 60 seconds: if the GUI has been started in the meantime, the
				// service stops itself.
				Task.Run(async () =>
				{
					await Task.Delay(60000);
					if (GUIUtils.IsGuiRunning())
					{
						Log.Info("GUI is running, stop core service now");
						OnStop();
					}
				});
			}
			catch (Exception ex)
			{
                Log.Verbose(ex);
            }

			try
			{
				base.OnStart(args);
				// DoWork runs on the thread pool, so OnStart returns without waiting for the
				// startup sequence to finish.
				Task.Run(() => { DoWork(this); });
			}
			catch (ThreadAbortException)
			{
				Thread.ResetAbort();
			}
			catch (DatabaseException ex)
			{
				Log.Error(ex);
				throw;
			}
			catch (Exception ex)
			{
				Log.Wtf(ex);
				throw;
			}
		}



		private static void DoWork(CoreService service)
		{
			// Timers and the existing threads are torn down first, so a repeated DoWork does not
			// leave two copies of any worker running.
			service.StopClearTimers();
			DestroyThread(service.threadCloseDuplicateApplications);
			DestroyThread(service.threadOptimizeDatabase);
			DestroyThread(service.threadMonitorActivity);
			DestroyThread(service.threadWatchdog);
			DestroyThread(service.theadUploadLog);
			DestroyThread(service.threadHeartbeat);
			DestroyThread(service.threadCheckMarketplaceOfflineDateTime);
			DestroyThread(service.threadClearUTask);
			DestroyThread(service.threadClearInvalidAttributSprache);

			StopStartCore(false);

			// Schema updates, repairs and SQL files run in sequence before the cleanup steps that
			// use those tables.
			UpdateDatabases();
			RepairBrokenJtlAccess();
			ExecuteSqlFile();
			ExecuteUpdateQueriesAndSchedules();

			CheckUseShopInsteadOfTrigger();
			CheckShopGesperrt();

			// ReSchedule and the Delete helpers below each start a background task and return at
			// once, so they run at the same time as the rest of DoWork.
			ReSchedule();
			DeleteOldLabels();
			DeleteOldMonitor();
			DeleteOldDeletions();
			DeleteDuplicateStorageEntries();
			DeleteDuplicateEinstellungenEntries();
			DeleteDuplicateEinstellungenShopEntries();
			DeleteDuplicateArtikelAndVariantEntries();
			DeleteOldTempPictures();

			CreateCheckUpdatesTask();
			GetHighestWawiVersion(service);

			CreateBatchNew();
			SetPictureUploadComplete();
			CreateWawiShopTrigger();

			// Defaults to true, so duplicate checking stays on when the settings cannot be loaded.
			bool checkForDuplicateApplications = true;
			try
			{
				ApplicationSettings myAppSettings = null;
				try
				{
					DatabaseConnector.DoWith(unicorn =>
					{
						myAppSettings = SettingsConnector.LoadSettings(unicorn);
						if (myAppSettings != null)
						{
							checkForDuplicateApplications = myAppSettings.CheckForDuplicateApplications;
						}
					}, UnicornLogin);
				}
				catch (Exception ex)
				{
                    Log.Verbose(ex);
                }

				try
				{
					service.LicenceActive = CheckLicenceActive(service);
					LicenceMail = GetLicenceMail();
				}
				catch (Exception ex)
				{
					// Without a valid licence the core is forced down, without checking the
					// licence again.
					service.LicenceActive = false;
					Log.Error("Could not validate licence, initiate core shutdown.");
					Log.Error(ex);
					StopStartCore(force: true, checkLicence: false);
				}

				// unicorn Settings vollstaendig?
				MissingSettingsUtils.Check();

				// Timer starten
				service.StartTimers();

                Log.Info("Started core service");
			}
			catch (ThreadAbortException)
			{
				Thread.ResetAbort();
				return;
			}
			catch (DatabaseException ex)
			{
				Log.Error(ex);
				throw;
			}
			catch (Exception ex)
			{
				Log.Wtf(ex);
				throw;
			}

			// Threads are created only after timers and the licence check succeed; any exception
			// in the block above is rethrown, so none of them is started.
			service.GenerateThreadClearUTask();
			service.GenerateThreadClearInvalidAttributSprache();
			service.GenerateThreadWatchdog();
			service.GenerateThreadMonitorActivity();
			service.GenerateThreadUploadLog();
			service.GenerateThreadHeartbeat();
			service.GenerateThreadCheckMarketplaceOfflineDateTime();
			service.GenerateThreadOptimizeDatabase();
			// The duplicate-application thread is regenerated only when the setting allows it.
			if (checkForDuplicateApplications)
			{
				service.GenerateThreadCloseDuplicateApplications();
			}

			StartThread(service.threadCheckMarketplaceOfflineDateTime, "check marketplace offline dates");
			StartThread(service.theadUploadLog, "log");
			StartThread(service.threadHeartbeat, "heartbeat");
			StartThread(service.threadWatchdog, "watchdog");
			StartThread(service.threadMonitorActivity, "monitor activity");
			StartThread(service.threadOptimizeDatabase, "optimize database");
			StartThread(service.threadClearUTask, "clearUTask");
			StartThread(service.threadClearInvalidAttributSprache, "clearInvalidAttributSprache");
			StartThread(service.threadCloseDuplicateApplications, "close duplicate applications");

			Log.Info("Start other unicorn 2 services");
			// Each sibling service gets its own try block, so a failure to start one still lets
			// the others start; only services not already running are started.
			Task.Run(() =>
			{
				try
				{
					if (!Common.UpdateServiceProxy.IsRunning())
					{
						Common.UpdateServiceProxy.Start();
					}
				}
				catch (Exception ex)
				{
                    Log.ReleaseVerbose(ex);
                }

				try
				{
					if (!Common.WawiServiceProxy.IsRunning())
					{
						Common.WawiServiceProxy.Start();
					}
				}
				catch (Exception ex)
				{
                    Log.ReleaseVerbose(ex);
                }

				try
				{
					if (!Common.RessourcesServiceProxy.IsRunning())
					{
						Common.RessourcesServiceProxy.Start();
					}
				}
				catch (Exception ex)
				{
                    Log.ReleaseVerbose(ex);
                }

				try
				{
					if (!Common.OrderServiceProxy.IsRunning())
					{
						Common.OrderServiceProxy.Start();
					}
				}
				catch (Exception ex)
				{
                    Log.ReleaseVerbose(ex);
                }

				try
				{
					if (!Common.StockServiceProxy.IsRunning())
					{
						Common.StockServiceProxy.Start();
					}
				}
				catch (Exception ex)
				{
                    Log.ReleaseVerbose(ex);
                }

				try
				{
					if (!Common.DeletionServiceProxy.IsRunning())
					{
						Common.DeletionServiceProxy.Start();
					}
				}
				catch (Exception ex)
				{
                    Log.ReleaseVerbose(ex);
                }
            });
		}

		/// <summary>
		/// Shuts down every executor on a background task, walking the list from the end; null
		/// entries are skipped and failures are logged, so the rest are still shut down. The method
		/// does not wait for completion.
		/// </summary>
		private void ShutdownExecutors()
		{
			Task.Run(() =>
			{
				Log.Info("Shutting down Executors");
				for (var i = Executors.Count - 1; i >= 0; i--)
				{
					if (Executors[i] != null)
					{
						try
						{
							Executors[i].Shutdown();
						}
						catch (Exception ex)
						{
							Log.Verbose(ex);
						}
					}
				}
			});
		}

		/// <summary>
		/// Same pattern as ShutdownExecutors, applied to SyncExecutors.
		/// </summary>
		private void ShutdownSyncExecutors()
		{
			Task.Run(() =>
			{
				Log.Info("Shutting down SyncExecutors");
				for (var i = SyncExecutors.Count - 1; i >= 0; i--)
				{
					if (SyncExecutors[i] != null)
					{
						try
						{
							SyncExecutors[i].Shutdown();
						}
						catch (Exception ex)
						{
                            Log.Verbose(ex);
                        }
					}
				}
			});
		}

		/// <summary>
		/// Decides whether a shop takes part in article sync. It returns false for missing
		/// settings, an inactive shop, article sync switched off, a suppression time still in the
		/// future (compared with local time) or a JTL database instance that is shutting down. Only
		/// the suppression and shutdown cases are logged.
		/// </summary>
		private static bool UseShop(string caller, string shopName, ShopSettings shopSettings)
		{
			if (shopSettings == null)
			{
				return false;
			}

			if (!shopSettings.ShopAktiv)
			{
				return false;
			}

			if (!shopSettings.SyncArtikel)
			{
				return false;
			}

			if (shopSettings.ShopSuppressUntil > DateTime.Now)
			{
				Log.ReleaseVerbose(caller + " was suppressed for shop " + shopName + ", "
								   + $"because of shopSuppressUntil-Setting till {shopSettings.ShopSuppressUntil}");
				return false;
			}

			if (ProcessUtils.GetDatabaseShutdown(shopSettings.JtlAccess.Instance))
			{
				Log.Verbose("Skip shop " + shopName + ", database was shutting down");
				return false;
			}

			return true;
		}

		/// <summary>
		/// All three reschedules share one connection and one try block, so a failure in UArtikel
		/// skips UKategorie and UVariant. The outer catch sees only failures to queue the task, not
		/// errors inside it.
		/// </summary>
		private static void ReSchedule()
		{
			try
			{
				Task.Run(() =>
				{
					try
					{
						DatabaseConnector.DoWith(unicorn =>
						{
							// deleted canceled UTask by UArtikel and UKategorie
							UArtikel.ReSchedule(unicorn);
							UKategorie.ReSchedule(unicorn);
							UVariant.ReSchedule(unicorn);
							Log.Info("Successfully rescheduled items");
						}, UnicornLogin);
					}
					catch (Exception ex)
					{
                        Log.Error("Error rescheduling");
                        Log.Error(ex);
                    }
				});
			}
			catch (Exception ex)
			{
                Log.Warning(ex);
            }
		}

		/// <summary>
		/// Runs in the background with its own connection; errors are logged, not thrown to DoWork.
		/// </summary>
		private static void DeleteDuplicateStorageEntries()
		{
			try
			{
				Task.Run(() =>
				{
					try
					{
						DatabaseConnector.DoWith(unicorn =>
						{
                            UStorage.DeleteDuplicates(unicorn);
                            Log.Info("Successfully deleted storage duplicates");
						}, UnicornLogin);
					}
					catch (Exception ex)
					{
                        Log.Error("Error deleting storage duplicates");
                        Log.Error(ex);
                    }
				});
			}
			catch (Exception ex)
			{
                Log.Warning(ex);
            }
		}

		/// <summary>
		/// Same background pattern as the storage cleanup, for duplicate UEinstellungen rows.
		/// </summary>
		private static void DeleteDuplicateEinstellungenEntries()
		{
			try
			{
				Task.Run(() =>
				{
					try
					{
						DatabaseConnector.DoWith(unicorn =>
						{
                            UEinstellungen.DeleteDuplicates(unicorn);
                            Log.Info("Successfully deleted einstellungen duplicates");
						}, UnicornLogin);
					}
					catch (Exception ex)
					{
                        Log.Error("Error deleting einstellungen duplicates");
                        Log.Error(ex);
                    }
				});
			}
			catch (Exception ex)
			{
                Log.Warning(ex);
            }
		}

		/// <summary>
		/// Same background pattern, for duplicate UEinstellungenShop rows.
		/// </summary>
		private static void DeleteDuplicateEinstellungenShopEntries()
		{
			try
			{
				Task.Run(() =>
				{
					try
					{
						DatabaseConnector.DoWith(unicorn =>
						{
                            UEinstellungenShop.DeleteDuplicates(unicorn);
                            Log.Info("Successfully deleted einstellungenShop duplicates");
						}, UnicornLogin);
					}
					catch (Exception ex)
					{
                        Log.Error("Error deleting einstellungenShop duplicates");
                        Log.Error(ex);
                    }
				});
			}
			catch (Exception ex)
			{
                Log.Warning(ex);
            }
		}

		/// <summary>
		/// Each cleanup has its own try block, so variant duplicates are still removed when the
		/// article cleanup fails; the outer catch covers only connection errors.
		/// </summary>
		private static void DeleteDuplicateArtikelAndVariantEntries()
		{
			try
			{
				Task.Run(() =>
				{
					try
					{
						DatabaseConnector.DoWith(unicorn =>
						{
                            try
                            {
                                UArtikel.DeleteDuplicateEntries(unicorn);
                                Log.Info("Successfully deleted artikel duplicates");
                            }
                            catch (Exception ex)
                            {
                                Log.Error("Error deleting artikel duplicates");
                                Log.Error(ex);
                            }

                            try
                            {
                                UVariant.DeleteDuplicateEntries(unicorn);
                                Log.Info("Successfully deleted variant duplicates");
                            }
                            catch (Exception ex)
                            {
                                Log.Error("Error deleting variant duplicates");
                                Log.Error(ex);
                            }
                        }, UnicornLogin);
					}
					catch (Exception ex)
					{
                        Log.Error(ex);
                    }
				});
			}
			catch (Exception ex)
			{
                Log.Warning(ex);
            }
		}

		/// <summary>
		/// Clears old UDeletedObjects entries in the background; what counts as old is decided
		/// inside ClearOldEntries.
		/// </summary>
		private static void DeleteOldDeletions()
		{
			try
			{
				Task.Run(() =>
				{
					try
					{
						DatabaseConnector.DoWith(unicorn =>
						{
                            UDeletedObjects.ClearOldEntries(unicorn);
                            Log.Info("Successfully cleared old deletion entries");
						}, UnicornLogin);
					}
					catch (Exception ex)
					{
                        Log.Error("Error clearing old deletion entries");
                        Log.Error(ex);
                    }
				});
			}
			catch (Exception ex)
			{
                Log.Warning(ex);
            }
		}
	}
}

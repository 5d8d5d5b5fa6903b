/*
 * Runs as a Windows service whose OnStart calls DoWork, which builds two TaskExecutors and a set
 * of threads, each of which hands a callback and an interval to AddTimer. The callbacks check
 * licences and heartbeats, resize the executors, deactivate and reactivate shop articles, work
 * through the deletion queue and clear old entries. DoDel and DoInactive both go through
 * ForEachShop: it collects scheduled ids per shop, runs a callback for each id on its own thread,
 * waits up to a minute and then calls onFinished, which hands the collected tasks to executorDel
 * or executorInactive. The AwaitingStop flag, set by OnStop or DoModifyWorker, makes each callback
 * destroy its thread or abort. The static AlreadyRunningForEachShops map, guarded by
 * alreadyRunningLocker, keeps two ForEachShop runs with the same type, action and modulo map from
 * overlapping.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.IO;
using System.ServiceProcess;
using Draderel;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Marketplace;
using Draderel.Scheduler;
using Draderel.Scheduler.Executor;
using Draderel.Scheduler.Tasks;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Views;
using ExceptionUtils = Draderel.Common.Utils.ExceptionUtils;
using Procedures = Draderel.Common.Database.Unicorn.Procedures;
using Task = Draderel.Scheduler.Executor.Task;
using TArtikelShop = Draderel.Wawi.JTL.Table.TArtikelShop;

namespace DeletionService
{
	/// <summary>
	/// One instance is created in Main and handed to Run. Its thread and executor fields are
	/// replaced on every DoWork call and torn down in OnStop.
	/// </summary>
	public class DeletionService : ServiceExpander
	{
		private Thread threadModifyWorker;
		/// <summary>
		/// Static, so it starts at DateTime.MinValue, and the first DoModifyWorker call always
		/// reads settings from the database.
		/// </summary>
		private static DateTime lastModifyWorkerCountLoad;

		private Thread threadWawiShopDeactivation;
		private Thread threadWawiShopReactivation;

		private Thread threadDel;
		private TaskExecutor executorDel;
		/// <summary>
		/// Passed to ForEachShop, where it feeds the run key and the per-shop modulo lookups; each
		/// lookup passes 21 as its fallback argument.
		/// </summary>
		private readonly Dictionary<UShop, int> quickPrioShopModulo = new Dictionary<UShop, int>();
		/// <summary>
		/// Type string passed to SelectModuloIds for UArtikel ids; it is also the type DoDel and
		/// DoInactive give to ForEachShop.
		/// </summary>
		private const string CsArtikel = "Artikel";
		private const string CsVakoArtikel = "VakoArtikel";

		private Thread threadInactive;
		private TaskExecutor executorInactive;

		private Thread threadDeletionQueue;
		private Thread threadClearOldEntries;
		/// <summary>
		/// Maps the hashed run key of a ForEachShop call to the time that run started. An entry
		/// younger than five minutes blocks another run with the same key, and the whole map is
		/// emptied every ten minutes.
		/// </summary>
		private static readonly Dictionary<long, DateTime> AlreadyRunningForEachShops = new Dictionary<long, DateTime>();
		private static readonly object alreadyRunningLocker = new object();
		/// <summary>
		/// Stays null until the first ForEachShop call, which then empties the map and records the
		/// time.
		/// </summary>
		public static DateTime? alreadyRunningLastClear = null;

		public static void Main()
		{
			// Exceptions from Run are logged and rethrown, so a failed start still ends the
			// process with the error.
			Log.Method();
			try
			{
				Log.Info("Running deletion service");
				Run(new DeletionService());
			}
			catch (DatabaseException e)
			{
				Log.Error(e);
				throw;
			}
			catch (Exception e)
			{
				Log.Wtf(e);
				throw;
			}
		}

		public DeletionService() : base("DeletionService")
		{
			// With AutoLog off, ServiceBase writes no event log entries of its own for start and
			// stop; Log covers them instead.
			AutoLog = false;

			Log.Method();

			ServiceName = "dradereldeletion";

			Log.Info("Created deletion service");
		}

		/// <summary>
		/// base.OnStart runs before DoWork, so whatever the base sets up is ready before any thread
		/// starts.
		/// </summary>
		protected override void OnStart(string[] args)
		{
			Log.Method(args.Select(s => (object)s).ToArray());
			Log.Info("Starting deletion service");

			base.OnStart(args);
			DoWork();
		}

		private void DoWork()
		{
			// Everything left from an earlier DoWork call is stopped first, so calling it again
			// does not leave duplicate timers or threads.
			StopClearTimers();

			DestroyThread(ThreadCloseDuplicateApplications);
			DestroyThread(ThreadRestartApplication);
			DestroyThread(ThreadLicenceCheck);
			DestroyThread(ThreadHeartbeat);

			DestroyThread(threadModifyWorker);
			DestroyThread(threadDel);
			executorDel = null;
			DestroyThread(threadInactive);
			executorInactive = null;
			DestroyThread(threadClearOldEntries);
			DestroyThread(threadDeletionQueue);
			DestroyThread(threadWawiShopDeactivation);
			DestroyThread(threadWawiShopReactivation);

			// Worker count for executorDel is half the configured thread count, with a floor of 4:
			// ThreadCount 6 gives 3, raised to 4; ThreadCount 20 gives 10.
			var threads = (int)AppSettings.ThreadCount / 2;
			if (threads < 4)
			{
				threads = 4;
			}

			executorDel = new TaskExecutor("ExecutorQuickPrio", threads);
			executorDel.StartUp();

			// executorInactive starts with one worker; DoModifyWorker later resizes both executors
			// from the database setting.
			executorInactive = new TaskExecutor("ExecutorQuick", 1);
			executorInactive.StartUp();

			GenerateThreadLicenceCheck();
			GenerateThreadHeartbeat();

			// The clear-old-entries thread is generated only when UseShopInsteadOfTrigger is set.
			if (AppSettings.UseShopInsteadOfTrigger)
			{
				GenerateThreadClearOldEntries();
			}

			GenerateThreadDeletionQueue();
			GenerateThreadInactive();
			GenerateThreadDel();

			GenerateThreadWawiShopDeactivation();
			GenerateThreadWawiShopReactivation();

			GenerateThreadModifyWorker();

			GenerateThreadRestartApplication();
			if (AppSettings.CheckForDuplicateApplications)
			{
				GenerateThreadCloseDuplicateApplications();
			}

			StartThread(ThreadLicenceCheck, "licence check");
			// The pause lets the licence check run before the worker timers start; their callbacks
			// destroy their own thread while LicenceActive is false.
			Thread.Sleep(TimeSpan.FromSeconds(2));
			StartThread(ThreadHeartbeat, "heartbeat");
			StartThread(ThreadCloseDuplicateApplications, "close duplicate applications");
			StartThread(ThreadRestartApplication, "restart application");

			StartThread(threadModifyWorker, "modifyworker");
			StartThread(threadDel, "del");
			StartThread(threadInactive, "inactive");
			StartThread(threadDeletionQueue, "deletion queue");

			StartThread(threadClearOldEntries, "clear old entries");
			StartThread(threadWawiShopDeactivation, "wawi shop deactivation");
			StartThread(threadWawiShopReactivation, "wawi shop reactivation");

			Log.Info("Started deletion service");

			// The two companion services are installed and started if needed. Failures are only
			// logged, so they never stop this service from starting.
			try
			{
				if (!WawiServiceProxy.IsInstalled())
				{
					WawiServiceProxy.Install();
				}

				if (!WawiServiceProxy.IsRunning())
				{
					WawiServiceProxy.Start();
				}
			}
			catch (Exception e)
			{
				Log.ReleaseVerbose(e);
			}

			try
			{
				if (!RessourcesServiceProxy.IsInstalled())
				{
					RessourcesServiceProxy.Install();
				}

				if (!RessourcesServiceProxy.IsRunning())
				{
					RessourcesServiceProxy.Start();
				}
			}
			catch (Exception e)
			{
				Log.ReleaseVerbose(e);
			}
		}

		protected override void OnStop()
		{
			Log.Info("Stopping deletion service");
			Log.Method();

			// The flag is set before anything is torn down, so timer callbacks still running see
			// it and stop on their own.
			AwaitingStop = true;

			StopClearTimers();
			DestroyThread(ThreadCloseDuplicateApplications);
			DestroyThread(ThreadRestartApplication);
			DestroyThread(ThreadLicenceCheck);
			DestroyThread(ThreadHeartbeat);


			DestroyThread(threadModifyWorker);
			DestroyThread(threadDel);
			// Each executor is shut down only after the thread that feeds it has been destroyed,
			// so no new tasks arrive during shutdown.
			executorDel?.Shutdown();

			DestroyThread(threadInactive);
			executorInactive?.Shutdown();

			DestroyThread(threadClearOldEntries);
			DestroyThread(threadDeletionQueue);
			DestroyThread(threadWawiShopDeactivation);
			DestroyThread(threadWawiShopReactivation);

			Log.Info("Stopped deletion service");

			// A restart is done by launching a batch file after everything has been stopped.
			if (AwaitingRestart)
			{
				DoRestart();
			}
		}

		private static void DoRestart()
		{
			try
			{
				Log.Info("Restart deletion service (" + UnicornInstance.InstanceName + ")...");

				//try to recreate backup cmd 
				if (!File.Exists(ServiceUtils.RestartDeletionServicePath))
				{
					try
					{
						ServiceUtils.CreateRestartDeletionServiceBatch();
					}
					catch (Exception e)
					{
						Log.Verbose(e);
					}
				}

				new Process
				{
					StartInfo = new ProcessStartInfo
					{
						UseShellExecute = false,
						LoadUserProfile = false,
						CreateNoWindow = false,
						WindowStyle = ProcessWindowStyle.Hidden,
						FileName = ServiceUtils.RestartDeletionServicePath,
						Verb = "runas"
					}
				}.Start();
			}
			catch (Exception e)
			{
				Log.Verbose(e);
			}
		}

		/// <summary>
		/// Each Generate method builds its thread but does not start it; DoWork starts it later
		/// with StartThread. The thread body logs and hands its callback and interval to AddTimer.
		/// </summary>
		private void GenerateThreadCloseDuplicateApplications()
		{
			ThreadCloseDuplicateApplications = new Thread(() =>
			{
				Log.Info("Started thread close duplicate applications");
				AddTimer(TimeSpan.FromMinutes(5), DoCloseDuplicateApplications);
			})
			{ Name = CurrentServiceName + "_ThreadCloseDuplicateApplications", IsBackground = true };
		}

		private void GenerateThreadRestartApplication()
		{
			ThreadRestartApplication = new Thread(() =>
			{
				Log.Info("Started thread restart application");
				AddTimer(CoreParameter.ServicesRestartIntervall, DoRestartApplication);
			})
			{ Name = CurrentServiceName + "_ThreadRestartApplication", IsBackground = true };
		}

		
		private void GenerateThreadLicenceCheck()
		{
			ThreadLicenceCheck = new Thread(() =>
			{
				Log.Info("Started thread licence check");
				AddTimer(CoreParameter.LizenzIntervall, DoLicenceCheck);
			})
			{ Name = CurrentServiceName + "_ThreadLicenceCheck", IsBackground = true };
		}

		private void GenerateThreadHeartbeat()
		{
			ThreadHeartbeat = new Thread(() =>
			{
				Log.Verbose("Started thread Heartbeat");
				AddTimer(CoreParameter.HeartbeatIntervall, DoHeartbeat);
			})
			{ Name = CurrentServiceName + "_ThreadHeartbeat", IsBackground = true };
		}

		private void GenerateThreadModifyWorker()
		{
			threadModifyWorker = new Thread(() =>
			{
				Log.Info("Started thread modifyWorker");
				// The interval comes from CheckProcessIntervallInSeconds in the local AppSettings,
				// while DoModifyWorker itself reads the thread count from the database.
				AddTimer(TimeSpan.FromSeconds(AppSettings.CheckProcessIntervallInSeconds), DoModifyWorker, true);
			});
		}

		/// <summary>
		/// Reloads ThreadCount, ThrottleAction and the run permissions at most once every five
		/// seconds, stops the service when neither permission is set, and splits the thread count
		/// evenly over the executors that exist.
		/// </summary>
		private void DoModifyWorker()
		{
			if (AwaitingStop)
			{
				DestroyThread(threadModifyWorker, CoreParameter.Seconds(5));
				return;
			}
			try
			{
				int? threadCount = null;
				var throttleAction = default(ThrottleType);
				bool coreOrOtherServiceAllowedToRun = true;

				try
				{
					// When less than five seconds have passed since the last load, or the load
					// throws, threadCount stays null. The permission flag keeps its default of
					// true, so the method returns below without resizing anything. A failed load
					// leaves the timestamp unchanged and is retried on the next tick.
					if (lastModifyWorkerCountLoad < DateTime.Now.AddSeconds(-5))
					{
						using (var unicorn = new DatabaseConnector(UnicornLogin))
						{
							ApplicationSettings settingsFromDb = ApplicationSettings.Load(unicorn);
							threadCount = Convert.ToInt32(settingsFromDb.ThreadCount);
							throttleAction = settingsFromDb.ThrottleAction;
							coreOrOtherServiceAllowedToRun = settingsFromDb.OtherServicesAllowedToRun || settingsFromDb.CoreAllowedToRun;
						}
						lastModifyWorkerCountLoad = DateTime.Now;
					}
				}
				catch (Exception e)
				{
					Log.Warning(e);
				}

				// When both OtherServicesAllowedToRun and CoreAllowedToRun are false, OnStop is
				// called directly from this timer callback.
				if (!coreOrOtherServiceAllowedToRun)
				{
					Log.Info("Service isn't anymore allowed to run => call onStop()");
					AwaitingStop = true;
					OnStop();
					return;
				}

				if (!threadCount.HasValue)
				{
					return;
				}

				int taskExecutorCount = 0;
				if (executorDel != null)
				{
					taskExecutorCount++;
				}

				if (executorInactive != null)
				{
					taskExecutorCount++;
				}

				int threadsPerExecutor = threadCount.Value;
				if (taskExecutorCount > 0)
				{
					// Values are rounded away from zero: 5 threads over 2 executors is 2.5, giving
					// 3 each; 1 over 2 is 0.5, giving 1; 0 gives 0, which is raised to 1 below.
					threadsPerExecutor = (int)Math.Round((double)threadCount.Value / taskExecutorCount, MidpointRounding.AwayFromZero);
				}
				if (threadsPerExecutor < 1)
				{
					threadsPerExecutor = 1;
				}
				ModifyThreadsPerExecutor(executorDel, throttleAction, threadsPerExecutor);
				ModifyThreadsPerExecutor(executorInactive, throttleAction, threadsPerExecutor);
			}
			catch (ThreadAbortException)
			{
				// ResetAbort cancels the pending abort, so the thread running this callback goes
				// on instead of ending.
				Thread.ResetAbort();
			}
			catch (Exception e)
			{
				Log.Error("Error on adding task to TaskExecutor");
				Log.Error(e);
			}
		}

		/// <summary>
		/// Null executors are skipped. The two steps have separate try blocks, so a failure in
		/// KillHangingThreads still lets the worker count change.
		/// </summary>
		private static void ModifyThreadsPerExecutor(TaskExecutor taskExecutor, ThrottleType throttleAction, int threadsPerExecutor)
		{
			if (taskExecutor == null)
			{
				return;
			}
			try
			{
				taskExecutor.KillHangingThreads();
			}
			catch (Exception e)
			{
				Log.Warning(e);
			}

			try
			{
				taskExecutor.ModifyWorkerCount(threadsPerExecutor, throttleAction);
			}
			catch (Exception e)
			{
				Log.Warning(e);
			}
		}

		private void GenerateThreadWawiShopDeactivation()
		{
			threadWawiShopDeactivation = new Thread(() =>
			{
				Log.Info("Started thread wawi shop deactivation");
				AddTimer(CoreParameter.WawiShopDeactivationIntervall, DoWawiShopDeactivation, true);
			});
		}

		/// <summary>
		/// For each shop that ForEachActiveSyncArtikelShop hands in, marks articles below the
		/// deactivation limit for deletion through TQueue.MarkArtikelForDeletion.
		/// </summary>
		private void DoWawiShopDeactivation()
		{
			if (AwaitingStop || !LicenceActive)
			{
				DestroyThread(threadWawiShopDeactivation, CoreParameter.Seconds(5));
				return;
			}

			Log.Info("Start wawi shop deactivation");

			ForEachActiveSyncArtikelShop("WawiShopDeactivation", (unicorn, shop, shopSettings) =>
			{
				if (shop.Marketplace == Marketplaces.DeepL)
				{
					//ist nur eine l10n-Quelle und muss daher gar nicht aktiviert/deaktiviert werden
					Log.Verbose(CurrentServiceName + ": Skip DeepL");
					return;
				}

				// A shop with ShopInsteadOfTrigger of zero or less has no shop id to query, so it
				// is skipped.
				if (shopSettings.ShopInsteadOfTrigger <= 0)
				{
					Log.Info("No deactivation because of shop (wawiDb.kShop) <= 0");
					return;
				}
				
				if (!shopSettings.UseShopBackgroundWorker)
				{
					Log.Info("No deactivation because not allowed by shopSetting: UseShopBackgroundWorker = false !");
					return;
				}

				var considerStockPolicy = shopSettings.ConsiderStockPolicy;

				var settings = ApplicationSettings.Load(unicorn);
				// A non-negative shop limit takes precedence; otherwise the global limit plus one
				// is used. Global 0 with shop limit -1 gives 1, so rows with Verfuegbar below 1
				// match; a shop limit of 3 gives 3.
				var deactivationLimit = (int) settings.ShopDeactivationLimit + 1;
				if (shopSettings.ShopDeactivationLimit >= 0)
				{
					deactivationLimit = (int) shopSettings.ShopDeactivationLimit;
				}

				Log.Info($"Deactivate wawi articles for shop {shop} where stock < {deactivationLimit}");

				// The shop object starts with an empty name; the name is filled from TShop below,
				// and the marketplace name is aligned with the shop's marketplace.
				var wawiShop = new WawiShop(shopSettings.ShopInsteadOfTrigger, "");
				ExceptionUtils.DoCatched(() =>
				{
					if (wawiShop.MarketplaceName != shop.Marketplace.GetName())
					{
						wawiShop.MarketplaceName = shop.Marketplace.GetName();
					}
				});

				var supportedFeatures = MarketplaceConnectors.GetSupportedFeatures(shop);

				try
				{
					// This connection uses the shop's JtlAccess login, while unicorn stays the
					// connection handed to the callback.
					DatabaseConnector.DoWith(wawi =>
					{
						try
						{
							var tshop = TShop.GetById(wawi, wawiShop.WawiId);
							if (tshop != null)
							{
								wawiShop.Name = tshop.Name;
							}
						}
						catch (Exception e)
						{
							Log.Warning(e, shop);
						}

						
						// Only the article id, parent id and article number are read, for rows of
						// this shop whose Verfuegbar is below deactivationLimit.
						var query = wawi.Select<VUnicornLagerbestandEx>()
							.ExplicitColumns(	VUnicornLagerbestandEx.Columns.Artikel,
								VUnicornLagerbestandEx.Columns.VaterArtikel,
								VUnicornLagerbestandEx.Columns.ArtNr)
							
							.Where(VUnicornLagerbestandEx.Columns.Shop, wawiShop.WawiId)
							.Where(VUnicornLagerbestandEx.Columns.Verfuegbar, "<", deactivationLimit);

						// With ConsiderStockPolicy on, only rows with LagerAktiv 'Y' and
						// LagerKleinerNull 'N' stay in the query.
						if (considerStockPolicy)
						{
							query
								.Where(VUnicornLagerbestandEx.Columns.LagerAktiv, 'Y')
								.Where(VUnicornLagerbestandEx.Columns.LagerKleinerNull, 'N');
						}

						foreach (var vUnicornLagerbestandEx in query.Execute())
						{
							try
							{
								var artikel = new Artikel
								{
									WawiId = vUnicornLagerbestandEx.Artikel,
									ArtikelNummer = vUnicornLagerbestandEx.ArtNr
								};

								// A VaterArtikel above zero becomes a parent Artikel that carries
								// only its id.
								if (vUnicornLagerbestandEx.VaterArtikel > 0)
								{
									artikel.Parent = new Artikel
									{
										WawiId = vUnicornLagerbestandEx.VaterArtikel
									};
								}

								// Each article has its own try block, so one failure is logged and
								// the loop goes on with the next row.
								TQueue.MarkArtikelForDeletion(unicorn, wawi, wawiShop, artikel, shop,
									supportedFeatures, deactivationLimit);
							}
							catch (Exception e)
							{
								Log.Warning(e, shop);
							}
						}
					}, shopSettings.JtlAccess);
				}
				catch (Exception e)
				{
					Log.Warning(e, shop);
				}
			});
		}

		private void GenerateThreadWawiShopReactivation()
		{
			threadWawiShopReactivation = new Thread(() =>
			{
				Log.Info("Started thread wawi shop reactivation");
				AddTimer(CoreParameter.WawiShopReactivationIntervall, DoWawiShopActivation, true);
			});
		}

		/// <summary>
		/// The reverse of DoWawiShopDeactivation: it starts from articles recorded as deleted for
		/// the shop and adds them back to it through TArtikelShop.AddArtikelToShop.
		/// </summary>
		private void DoWawiShopActivation()
		{
			if (AwaitingStop || !LicenceActive)
			{
				DestroyThread(threadWawiShopReactivation, CoreParameter.Seconds(5));
				return;
			}

			Log.Info("Start wawi shop reactivation");

			ForEachActiveSyncArtikelShop("WawiShopReactivation", (unicorn, shop, shopSettings) =>
			{
				if (shop.Marketplace == Marketplaces.DeepL)
				{
					//ist nur eine l10n-Quelle und muss daher gar nicht aktiviert/deaktiviert werden
					Log.Verbose(CurrentServiceName + ": Skip DeepL");
					return;
				}

				if (shopSettings.ShopInsteadOfTrigger <= 0)
				{
					Log.Info($"No reactivation because for shop " +
						$"{shop} because ShopInsteadOfTrigger is <= 0");
					return;
				}

				if (!shopSettings.UseShopBackgroundWorker)
				{
					Log.Info($"No reactivation for shop " +
						$"{shop} because not allowed by shopSetting: UseShopBackgroundWorker = false!");
					return;
				}

				var considerStockPolicy = shopSettings.ConsiderStockPolicy;

				var settings = ApplicationSettings.Load(unicorn);
				// Chosen the same way as the deactivation limit: a non-negative shop value,
				// otherwise the global value plus one.
				var activationLimit = (int)settings.ShopActivationLimit + 1;
				if (shopSettings.ShopActivationLimit >= 0)
				{
					activationLimit = (int)shopSettings.ShopActivationLimit;
				}

				Log.Info($"Reactivate wawi articles for shop " +
					$"{shop} where stock >= {activationLimit}");

				var wawiShop = new WawiShop(shopSettings.ShopInsteadOfTrigger, "");
				ExceptionUtils.DoCatched(() =>
				{
					if (wawiShop.MarketplaceName != shop.Marketplace.GetName())
					{
						wawiShop.MarketplaceName = shop.Marketplace.GetName();
					}
				});

				var supportedFeatures = MarketplaceConnectors.GetSupportedFeatures(shop);
				var deletedArticles = UWawiDeletion.GetDeletedArticles(unicorn,
					wawiShop, shop.Id);
				// When nothing was deleted for this shop, the method returns before opening the
				// JtlAccess connection.
				if (deletedArticles.Count == 0)
				{
					return;
				}

				try
				{
					DatabaseConnector.DoWith(wawi =>
					{
						try
						{
							var tshop = TShop.GetById(wawi, wawiShop.WawiId);
							if (tshop != null)
							{
								wawiShop.Name = tshop.Name;
							}
						}
						catch (Exception e)
						{
							Log.Warning(e, shop);
						}

						// The lagerbestaende map is loaded once per shop and then looked up for
						// each deleted article.
						var lagerbestaende = VLagerbestandEx.GetLagerbestaende(wawi);
						// With ConsiderStockPolicy off, this list is empty and every article goes
						// through the lagerbestaende check.
						var considerNoStockPolicy = considerStockPolicy ? 
							VUnicornLagerbestandEx.GetArtikelIdsWithoutStockPolicy(wawi)
							: new List<long>();

						foreach (var artikel in deletedArticles)
						{
							// Articles without a stock policy are added back whatever their stock,
							// with -1 as the limit argument.
							if (considerNoStockPolicy.Contains(artikel.WawiId))
							{
								try
								{
									TArtikelShop.AddArtikelToShop(wawi, unicorn,
										wawiShop, artikel, shop, supportedFeatures, -1);
								}
								catch (Exception e)
								{
									Log.Warning(e, shop);
								}
							}
							else if (lagerbestaende.TryGetValue(artikel.WawiId, out var lagerbestand)
								&& lagerbestand >= activationLimit)
							{
								try
								{
									TArtikelShop.AddArtikelToShop(wawi, unicorn,
										wawiShop, artikel, shop, supportedFeatures,
										activationLimit);
								}
								catch (Exception e)
								{
									Log.Warning(e, shop);
								}
							}
						}
					}, shopSettings.JtlAccess);
				}
				catch (Exception e)
				{
					Log.Warning(e, shop);
				}
			});
		}

		private void GenerateThreadDel()
		{
			threadDel = new Thread(() =>
			{
				Log.Info("Started thread del");
				AddTimer(CoreParameter.QuickPrioIntervall, DoDel);
			});
		}

		/// <summary>
		/// Builds one TaskSyncArtikel per id scheduled with ActionValue.Del and hands them to
		/// executorDel once ForEachShop has collected them.
		/// </summary>
		private void DoDel()
		{
			if (AwaitingStop || !LicenceActive)
			{
				DestroyThread(threadDel, CoreParameter.Seconds(5));
				return;
			}

			List<Task> deleteTasks = new List<Task>();
			// The list and its lock are local to this call, because ForEachShop runs each onShop
			// callback on its own thread.
			object deleteTasksLocker = new object();

			ForEachShop(CsArtikel, quickPrioShopModulo, ActionValue.Del, (id, unicorn, shop, shopSettings) =>
			{
				if (!shopSettings.ShopAktiv)
				{
					return;
				}

				if (!shopSettings.SyncArtikel)
				{
					return;
				}
				
				// Outside the shop's QuickTimeSpans, no task is built for this id.
				if (!TimeUtils.IsInRange(shopSettings.QuickTimeSpans))
				{
					Log.ReleaseVerbose($"Deletion sync was suppressed for shop {shop.Name}, because of runtime settings");
					return;
				}

				if (shopSettings.ShopSuppressUntil > DateTime.Now)
				{
					Log.ReleaseVerbose($"Deletion sync was suppressed for shop " +
						$"{shop.Name}, because of shopSuppressUntil-Setting till {shopSettings.ShopSuppressUntil}");
					return;
				}
				
				if (MarketplaceConnectors.Supports(shop, Features.SuppresShopPeriodicallyForAggregatingArticlesOnBatch))
				{
					// Shops whose marketplace has this feature only get tasks in even minutes:
					// 10:14 goes ahead, while 10:15 is skipped.
					if (!(DateTime.Now.Minute % 2 == 0))
					{
						Log.ReleaseVerbose($"Deletion sync was suppressed for shop {shop.Name}, because it features article aggregation and this minute is odd");
						return;
					}
				}
				// Settings are loaded over a new connection for each id, not over the unicorn
				// connection passed in.
				ApplicationSettings settings;
				using (var connector = new DatabaseConnector(UnicornLogin))
				{
					settings = ApplicationSettings.Load(connector);
				}

				// The ModuloSplit pairs the shop's modulo with the scheduled id.
				var syncTask = new TaskSyncArtikel(SyncType.QuickDelete, shop, shopSettings, settings, new ModuloSplit(quickPrioShopModulo.Get(shop, 21), id));

				lock (deleteTasksLocker)
				{
					deleteTasks.Add(syncTask);
				}
			}, onFinished =>
			{
				// onFinished runs on the ForEachShop caller thread after the wait loop. The lock
				// guards against callbacks that are still adding tasks.
				lock (deleteTasksLocker)
				{
					if (deleteTasks.Count > 2)
					{
						deleteTasks.Shuffle();
					}

					if (deleteTasks.Count > 0)
					{
						// All tasks are queued over one connection, and the list is cleared inside
						// the lock once it has been handed over.
						DatabaseConnector.DoWith(unicorn =>
						{
							foreach (var task in deleteTasks)
							{
								executorDel.AddTask(unicorn, task);
							}

							deleteTasks.Clear();

						}, UnicornLogin);
					}
				}
			});
		}

		private void GenerateThreadInactive()
		{
			threadInactive = new Thread(() =>
			{
				Log.Info("Started thread inactive");
				AddTimer(CoreParameter.QuickPrioIntervall, DoInactive);
			});
		}

		/// <summary>
		/// Works like DoDel, including SyncType.QuickDelete, but queries ids scheduled with
		/// ActionValue.Inactive and feeds executorInactive.
		/// </summary>
		private void DoInactive()
		{
			if (AwaitingStop || !LicenceActive)
			{
				DestroyThread(threadInactive, CoreParameter.Seconds(5));
				return;
			}

			List<Task> inactiveTasks = new List<Task>();
			object inactiveTasksLocker = new object();

			ForEachShop(CsArtikel, quickPrioShopModulo, ActionValue.Inactive, (id, unicorn, shop, shopSettings) =>
			{
				if (!shopSettings.ShopAktiv)
				{
					return;
				}

				if (!shopSettings.SyncArtikel)
				{
					return;
				}
				
				if (!TimeUtils.IsInRange(shopSettings.QuickTimeSpans))
				{
					Log.ReleaseVerbose($"Deletion sync was suppressed for shop {shop.Name}, because of runtime settings");
					return;
				}
				
				if (shopSettings.ShopSuppressUntil > DateTime.Now)
				{
					Log.ReleaseVerbose($"Deletion sync was suppressed for shop " +
						$"{shop.Name}, because of shopSuppressUntil-Setting till {shopSettings.ShopSuppressUntil}");
					return;
				}
				
				if (MarketplaceConnectors.Supports(shop, Features.SuppresShopPeriodicallyForAggregatingArticlesOnBatch))
				{
					if (!(DateTime.Now.Minute % 2 == 0))
					{
						Log.ReleaseVerbose($"Deletion sync was suppressed for shop {shop.Name}, because it features article aggregation and this minute is odd");
						return;
					}
				}

				ApplicationSettings settings;
				using (var connector = new DatabaseConnector(UnicornLogin))
				{
					settings = ApplicationSettings.Load(connector);
				}

				var syncTask = new TaskSyncArtikel(SyncType.QuickDelete, shop, shopSettings, settings, new ModuloSplit(quickPrioShopModulo.Get(shop, 21), id));
				lock (inactiveTasksLocker)
				{
					inactiveTasks.Add(syncTask);
				}
			}, onFinished =>
			{
				lock (inactiveTasksLocker)
				{
					if (inactiveTasks.Count > 2)
					{
						inactiveTasks.Shuffle();
					}

					if (inactiveTasks.Count > 0)
					{
						DatabaseConnector.DoWith(unicorn =>
						{
							foreach (var task in inactiveTasks)
							{
								executorInactive.AddTask(unicorn, task);
							}

							inactiveTasks.Clear();

						}, UnicornLogin);
					}
				}
			});
		}

		private void GenerateThreadDeletionQueue()
		{
			threadDeletionQueue = new Thread(() =>
			{
				Log.Info("Started thread deletion queue");
				AddTimer(CoreParameter.QuickIntervall, DoDeletionQueue);
			});
		}

		/// <summary>
		/// Reads up to 100 deletion queue entries per shop and runs them one after another on a new
		/// thread for that shop.
		/// </summary>
		private void DoDeletionQueue()
		{
			if (AwaitingStop || !LicenceActive)
			{
				DestroyThread(threadDeletionQueue, CoreParameter.Seconds(5));
				return;
			}

			ForEachActiveSyncArtikelShop("DeletionQueue", (unicorn, shop, shopSettings) =>
			{
				if (shop.Marketplace == Marketplaces.DeepL)
				{
					//ist nur eine l10n-Quelle und muss daher gar nicht aktiviert/deaktiviert werden
					Log.Verbose(CurrentServiceName + ": Skip DeepL");
					return;
				}

				// The entries are read on the callback thread; the new thread below works through
				// this list.
				var lstDeletionQueue = UDeletionQueue.Get(unicorn, shop, 100);

				var doCleanup = true;

				try
				{
					// The callback does not wait for this thread, so the next shop starts while
					// the entries are still being processed.
					new Thread(() =>
					{
						foreach (var element in lstDeletionQueue)
						{
							try
							{
								var settings = ApplicationSettings.Load(unicorn);
								var deletionTask = new TaskDeletionQueue(shop, shopSettings, settings, element, doCleanup);
								// A task that already has a worker is skipped, and its queue row
								// is left in place.
								if (deletionTask.Worker == null)
								{
									// The task gets the current thread as its worker and runs on
									// it, so each row is deleted only after its task has finished.
									deletionTask.SetWorker(Thread.CurrentThread);
									deletionTask.Start();
									UDeletionQueue.Delete(unicorn, element.Id);
								}
							}
							catch (Exception e)
							{
								Log.Warning(e);
								try
								{
									// A failing entry is removed as well, so it is not picked up
									// again on the next tick.
									UDeletionQueue.Delete(unicorn, element.Id);
								}
								catch (Exception foo)
								{
									Log.Warning(foo);
								}
							}
							// The lambda captures doCleanup, so only the first entry's task gets
							// true; every later entry in the list gets false.
							doCleanup = false;
						}
					}).Start();
				}
				catch (Exception e)
				{
					Log.Warning(e);
				}
			});
		}

		private void GenerateThreadClearOldEntries()
		{
			threadClearOldEntries = new Thread(() =>
			{
				Log.Info("Started thread clear old entries");
				AddTimer(CoreParameter.ClearOldEntriesIntervall, DoClearOldEntries);
			});
		}

		/// <summary>
		/// Calls the ClearOldEntries procedure for each shop, skipping DeepL and shops with
		/// ShopInsteadOfTrigger of zero or less.
		/// </summary>
		private void DoClearOldEntries()
		{
			if (AwaitingStop || !LicenceActive)
			{
				DestroyThread(threadClearOldEntries, CoreParameter.Seconds(5));
				return;
			}

			ForEachActiveSyncArtikelShop("WawiShopClearOld", (unicorn, shop, shopSettings) =>
			{
				Log.Info($"Clear Old wawi articles for shop {shop}");

				if (shop.Marketplace == Marketplaces.DeepL)
				{
					//ist nur eine l10n-Quelle und muss daher gar nicht aktiviert/deaktiviert werden
					Log.Verbose(CurrentServiceName + ": Skip DeepL");
					return;
				}
				if (shopSettings.ShopInsteadOfTrigger <= 0)
				{
					Log.Info("No deactivation because of shop (wawiDb.kShop) <= 0");
					return;
				}				
				
				try
				{
					Procedures.Unicorn.ClearOldEntries(unicorn, shop.Id);
				}
				catch (Exception e)
				{
					Log.Warning(e);
				}
			});
		}
		
		/// <summary>
		/// Joins each entry as "|id-modulo|": shop 7 with modulo 21 and shop 9 with 3 give
		/// "|7-21||9-3|", and an empty map gives an empty string.
		/// </summary>
		public static string GetHashFromShopModulo(Dictionary<UShop, int> shopModulos)
		{
			return shopModulos.Aggregate(string.Empty,
				(current, shopModulo) => current + "|" + shopModulo.Key.Id + "-" + shopModulo.Value + "|");
		}

		/// <summary>
		/// Checks the run key, collects the scheduled Artikel and VakoArtikel ids of all active
		/// shops, runs onShop for each id on its own thread, waits, and then calls onFinished.
		/// </summary>
		private void ForEachShop(string type, Dictionary<UShop, int> shopModulo, ActionValue action, Action<int, DatabaseConnector, UShop, ShopSettings> onShop, Action<object> onFinished)
		{
			int onShopWorking = 0;
			var start = DateTime.Now;

			// This return comes before the run key is taken, so onFinished is not called.
			if (AwaitingStop)
			{
				Log.Verbose("Deletion service awaiting stop, aborted {0} Task", type);
				return;
			}

			Log.Verbose("{0} Timer fired", type);
			// DoDel and DoInactive differ only in action, so they get different keys and can run
			// at the same time.
			var checkHashInt = HashUtils.CalculateMd5Hash(type + action + GetHashFromShopModulo(shopModulo))
				.ExtractDigitsToInt();
			lock (alreadyRunningLocker)
			{
				try
				{
					// Emptying the map every ten minutes removes entries that were never cleaned
					// up at the end of a run.
					if (alreadyRunningLastClear == null || alreadyRunningLastClear < DateTime.Now.AddMinutes(-10))
					{
						AlreadyRunningForEachShops.Clear();
						alreadyRunningLastClear = DateTime.Now;
					}
				}
				catch
				{
					// ignored
				}

				// A run that started within the last five minutes blocks this tick, and onFinished
				// is not called. With a start at 10:00, a tick at 10:03 returns and a tick at
				// 10:06 replaces the entry and goes on.
				if (AlreadyRunningForEachShops.ContainsKey(checkHashInt))
				{
					var timeStamp = AlreadyRunningForEachShops[checkHashInt];
					if (timeStamp > DateTime.Now.AddMinutes(-5))
					{
						Log.ReleaseVerbose("ForEachShop for type: {0} and action {1} is already running!", type, action);
						return;
					}

					ExceptionUtils.DoCatched(() =>
					{
						AlreadyRunningForEachShops.Remove(checkHashInt);
					});
				}

				try
				{
					// If Add throws because the key exists, the entry is overwritten through the
					// indexer instead.
					AlreadyRunningForEachShops.Add(checkHashInt, DateTime.Now);
				}
				catch
				{
					ExceptionUtils.DoCatched(() =>
					{
						AlreadyRunningForEachShops[checkHashInt] = DateTime.Now;
					});
				}
			}
			try
			{
				Dictionary<UShop, ShopSettings> shopSettings;
				using (var unicorn = new DatabaseConnector(UnicornLogin))
				{
					try
					{
						var shops = UShop.GetShops(unicorn);

						Log.Verbose("Deletion service: {0} Shops found", shops.Count);

						List<UShop> lstShops = new List<UShop>();
						shopSettings = new Dictionary<UShop, ShopSettings>();
						// fyndiq ran into timeouts on Sundays because of unknown reason
						// shuffle shops to try logging in different order
						shops.Shuffle();
						foreach (var shop in shops)
						{
							if (AwaitingStop)
							{
								Log.Verbose("Deletion service awaiting stop, aborted {0} Task", type);
								break;
							}

							// Settings are stored for every shop, inactive ones included, before
							// the filter below.
							var lShopSettings = ShopSettings.Load(unicorn, shop);
							shopSettings[shop] = lShopSettings;

							// Inactive shops and shops still suppressed by ShopSuppressUntil add
							// no ids.
							if (!lShopSettings.ShopAktiv || lShopSettings.ShopSuppressUntil > DateTime.Now)
							{
								Log.Info("{0} is not active", shop);
								continue;
							}

							lstShops.Add(shop);
						}

						var lstArtikelIds = new List<ShopId>();

						try
						{
							foreach (var shop in lstShops)
							{
								// The shop's modulo decides which slice of ids SelectModuloIds
								// returns; only rows with StatusValue.Scheduled count.
								var currentModulo = shopModulo.Get(shop, 21);
								var lstArtikel =
									unicorn.SelectModuloIds<UArtikel>(UArtikel.Columns.WawiArtId, currentModulo,
										CsArtikel, shop, action, StatusValue.Scheduled);
								var lstVako = unicorn.SelectModuloIds<UVariant>(UVariant.Columns.WawiArtId, currentModulo,
									CsVakoArtikel, shop, action, StatusValue.Scheduled);

								Log.ReleaseVerbose($"{CurrentServiceName}: Found {lstArtikel.Count} {action} tasks for {shop}");
								Log.ReleaseVerbose($"{CurrentServiceName}: Found {lstVako.Count} {action} vako tasks for {shop}");

								// Union drops ids that appear in both the Artikel and the
								// VakoArtikel list, so each id is handed to onShop once per shop.
								lstArtikelIds.AddRange(lstArtikel.Union(lstVako).Select((id) => new ShopId
								{
									Shop = shop,
									Id = id
								}));
							}
						}
						catch (Exception e)
						{
							Log.Error(e);
						}

						// Ids of all shops are shuffled together before their threads start.
						lstArtikelIds.Shuffle();

						Log.ReleaseVerbose("Now adding {0} Tasks", lstArtikelIds.Count);
						var current = 1;
						foreach (var shopId in lstArtikelIds)
						{
							Log.Verbose("Adding Tasks for {0} {4} (Id: {1}), {2} / {3}", shopId.Shop, shopId.Id, current++, lstArtikelIds.Count, action);
							if (AwaitingStop)
							{
								Log.Verbose("Deletion service awaiting stop, aborted {0} Task", type);
								break;
							}

							try
							{
								// Each id gets its own thread. If Start throws, the counter is
								// decremented right away, so the wait loop does not count that id.
								Interlocked.Increment(ref onShopWorking);
								var thread = new Thread(() =>
								{
									// The counter is raised before the thread starts and changed
									// atomically. The wait loop below also stops after one
									// minute no matter what, so onFinished can run while some
									// onShop callbacks are still adding tasks.
									ExceptionUtils.DoCatched(() =>
									{
										onShop((int)shopId.Id, unicorn, shopId.Shop,
											shopSettings.Get(shopId.Shop, new ShopSettings()));
									});
									Interlocked.Decrement(ref onShopWorking);
								});
								thread.Start();
							}
							catch (Exception e)
							{
								Interlocked.Decrement(ref onShopWorking);
								Log.Warning(e);
							}
						}
					}
					catch (DatabaseException e)
					{
						Log.Error(e);
					}
					catch (Exception e)
					{
						Log.Wtf(e);
					}
				}
			}
			catch (KeyNotFoundException)
			{
				Log.Error("No registry data found");
			}
			catch (DatabaseException e)
			{
				Log.Error("Could not read shops");
				Log.Error(e);
			}
			catch (Exception e)
			{
				Log.Error("Error on adding task to TaskExecutor");
				Log.Error(e);
			}
			// start is taken before the run key and the shop queries, so the one-minute limit
			// covers them too. The loop checks the counter every 10 ms.
			while (Volatile.Read(ref onShopWorking) > 0 && DateTime.Now < start.AddMinutes(1))
			{
				Thread.Sleep(10);
			}

			// onFinished is called even when the shop query failed; the callers then find their
			// task lists empty.
			onFinished(null);
			lock (alreadyRunningLocker)
			{
				try
				{
					if (AlreadyRunningForEachShops.ContainsKey(checkHashInt))
					{
						// The entry is removed, so the next tick with the same key can run at
						// once.
						AlreadyRunningForEachShops[checkHashInt] = DateTime.Now.AddHours(-1);
					}
					AlreadyRunningForEachShops.Remove(checkHashInt);
				}
				catch (Exception e)
				{
					Log.Warning(e);
				}
			}
		}
	}
}

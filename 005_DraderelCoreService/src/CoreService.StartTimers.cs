/*
 * Sets up the core service's background work. Two static helpers each start a pool-thread job that
 * deletes old label or monitor entries. StartTimers loads the application settings, creates and
 * starts a fixed set of named TaskExecutors, and registers recurring timers whose callbacks queue
 * tasks onto those executors. Most callbacks do nothing while the licence is inactive. The
 * executors are created before any timer, because the timer lambdas capture them as locals.
 * StopStartCore writes the run flags into the stored settings, and CheckVersion checks each shop's
 * WAWI version over a second connection built from the shop's JtlAccess.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using Draderel.Addon.Benachrichtigungen;
using Draderel.Addon.Katalogdaten.unicornEAN;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Marketplace;
using Draderel.Scheduler;
using Draderel.Scheduler.Executor;
using Draderel.Scheduler.Tasks;
using Draderel.Utils;

// ReSharper disable InconsistentlySynchronizedField

namespace Draderel.Core.Service
{
	public partial class CoreService : ServiceExpander
	{
		#region Methods

		/// <summary>
		/// Löscht alte Label-Einträge
		/// </summary>
		private static void DeleteOldLabels()
		{
			// This outer catch only sees failures to schedule the job. Errors inside the job are
			// caught and logged by the inner handler, and the caller never waits for the deletion
			// to finish.
			try
			{
				// Runs the deletion as a fire-and-forget job, so the calling thread is not blocked
				// by the database work.
				System.Threading.Tasks.Task.Run(() =>
				{
					try
					{
						DatabaseConnector.DoWith(
							unicorn =>
							{
								ULabel.DeleteOldLabels(unicorn);
								Log.Info("Successfully deleted old labels");
							}, UnicornLogin);
					}
					catch (Exception ex)
					{
						Log.Error("Error deleting old labels");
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
		/// Löscht alte Monitor-Einträge
		/// </summary>
		private static void DeleteOldMonitor()
		{
			// Mirrors DeleteOldLabels: the outer catch covers only scheduling, and the inner catch
			// logs any database failure from inside the job.
			try
			{
				System.Threading.Tasks.Task.Run(() =>
				{
					try
					{
						DatabaseConnector.DoWith(
							unicorn =>
							{
								UMonitor.DeleteOldMonitor(unicorn);
								Log.Info("Successfully deleted old monitor");
							}, UnicornLogin);
					}
					catch (Exception ex)
					{
						Log.Error("Error deleting old monitor");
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
		/// Timer setzten
		/// </summary>
		private void StartTimers()
		{
			Log.Method();

			// The configured parameter is the default restart interval. It is replaced only when
			// the stored settings ask for a longer one.
			int autoCoreRestartIntervall = this.coreParameter.ServicesRestartIntervall;

			// Stays null if loading fails below. The process-check interval then falls back to 15
			// seconds.
			ApplicationSettings serviceSettings = null;

			try
			{
				// The outer catches cover failures when opening the connection, such as a
				// KeyNotFoundException for missing registry data. The inner catches cover
				// LoadSettings. In either case the method goes on with the defaults.
				using (DatabaseConnector unicorn = new DatabaseConnector(UnicornLogin))
				{
					try
					{
						serviceSettings = SettingsConnector.LoadSettings(unicorn);
						// Only a stored interval above the parameter is used, and it is shortened
						// by CoreParameter.Seconds(60). If that call yields S and the stored value
						// is R, the restart timer gets R − S.
						if (serviceSettings.AutoRestartCoreIntervall > this.coreParameter.ServicesRestartIntervall)
						{
							autoCoreRestartIntervall = (Convert.ToInt32(serviceSettings.AutoRestartCoreIntervall) - CoreParameter.Seconds(60));
						}
					}
					catch (DatabaseException ex)
					{
						Log.Error(ex);
					}
					catch (Exception ex)
					{
						Log.Wtf(ex);
					}
				}
			}
			catch (KeyNotFoundException)
			{
				Log.Error("No registry data found");
			}
			catch (DatabaseException ex)
			{
				Log.Error("Could not read shops");
				Log.Error(ex);
			}
			catch (Exception ex)
			{
				Log.Error("Error on adding task to TaskExecutor");
				Log.Error(ex);
			}

			// ThreadCount / 2 is integer division, so a ThreadCount of 5
			// gives 2 and a ThreadCount of 1 gives 0.
			int halfcount = CoreServiceProxy.ThreadCount / 2;

			// Every executor goes into Executors. Only the four that are sized by halfcount are
			// also added to SyncExecutors.
			TaskExecutor executorParallel = new TaskExecutor("ExecutorParallel", CoreServiceProxy.ThreadCount);
			Executors.Add(executorParallel);
			executorParallel.StartUp();

			// The serial add executor and the parallel add executor receive the lazy add tasks.
			// Which one gets them depends on forceSerial in the lazy timer.
			TaskExecutor executorAddSerial = new TaskExecutor("ExecutorAddSerial", 1, true);
			Executors.Add(executorAddSerial);
			executorAddSerial.StartUp();
			TaskExecutor executorAddParallel = new TaskExecutor("ExecutorAddParallel", halfcount);
			Executors.Add(executorAddParallel);
			SyncExecutors.Add(executorAddParallel);
			executorAddParallel.StartUp();

			// The parallel set executor and the serial set executor receive the lazy mod tasks,
			// chosen by the same forceSerial rule.
			TaskExecutor executorSetParallel = new TaskExecutor("ExecutorSetParallel", halfcount);
			Executors.Add(executorSetParallel);
			SyncExecutors.Add(executorSetParallel);
			executorSetParallel.StartUp();
			TaskExecutor executorSetSerial = new TaskExecutor("ExecutorSetSerial", 1, true);
			Executors.Add(executorSetSerial);
			executorSetSerial.StartUp();

			TaskExecutor executorQuickPrio = new TaskExecutor("ExecutorQuickPrio", halfcount);
			Executors.Add(executorQuickPrio);
			SyncExecutors.Add(executorQuickPrio);
			executorQuickPrio.StartUp();

			TaskExecutor executorQuick = new TaskExecutor("ExecutorQuick", halfcount);
			Executors.Add(executorQuick);
			SyncExecutors.Add(executorQuick);
			executorQuick.StartUp();

			// Each detection executor gets a count of 1 and its own instance, so each kind of
			// detection task queues separately from the others.
			TaskExecutor executorDetectUntrackedArtikel = new TaskExecutor("ExecutorDetectUntrackedArtikel", 1, true);
			Executors.Add(executorDetectUntrackedArtikel);
			executorDetectUntrackedArtikel.StartUp();

			TaskExecutor executorDetectDeletedArtikel = new TaskExecutor("ExecutorDetectDeletedArtikel", 1, true);
			Executors.Add(executorDetectDeletedArtikel);
			executorDetectDeletedArtikel.StartUp();

			TaskExecutor executorDetectChangeCache = new TaskExecutor("ExecutorDetectChangeCache", 1, true);
			Executors.Add(executorDetectChangeCache);
			executorDetectChangeCache.StartUp();

			TaskExecutor executorDetectStatus = new TaskExecutor("ExecutorDetectStatus", 1, true);
			Executors.Add(executorDetectStatus);
			executorDetectStatus.StartUp();

			TaskExecutor executorUploadEan = new TaskExecutor("ExecutorUploadEan", 1);
			Executors.Add(executorUploadEan);
			executorUploadEan.StartUp();

			TaskExecutor executorUploadReport = new TaskExecutor("ExecutorUploadReport", 1);
			Executors.Add(executorUploadReport);
			executorUploadReport.StartUp();

			// A zero or negative interval registers no restart timer at all.
			if (autoCoreRestartIntervall > 0)
				this.AddTimer(autoCoreRestartIntervall, this.AutoCoreRestart, false);

			// The stored value is in seconds and is scaled to thousandths, so 30 becomes 30000.
			// When serviceSettings is null, the value is 15000. Convert.ToInt32 throws
			// OverflowException if the product exceeds int.MaxValue.
			int checkProcessesIntervall = Convert.ToInt32((serviceSettings != null) ? (serviceSettings.CheckProcessIntervallInSeconds * 1000L) : (15 * 1000L));
			this.AddTimer(checkProcessesIntervall, this.CheckProcesses, false);
			this.AddTimer(this.coreParameter.CheckSettingsIntervall, this.CheckShopSettings, true);
			this.AddTimer(this.coreParameter.SearchNewArtiklesCheckIntervall, this.SearchNewArticles, true);

			// These four lists are created once per StartTimers call and are captured by the lazy
			// timer lambda. Every shop and every tick shares them, so each count logged before a
			// dispatch covers the whole list, not only the current shop's new tasks.
			List<Task> serialAddTasks = new List<Task>();
			List<Task> parallelAddTasks = new List<Task>();
			List<Task> parallelModTasks = new List<Task>();
			List<Task> serialModTasks = new List<Task>();
			// Lazy sync: on each tick, for each usable shop, it collects the scheduled add and mod
			// ids of articles and variants. It turns each id into a modulo-split TaskSyncArtikel
			// and hands the tasks to the add or set executors.
			this.AddTimer(this.coreParameter.LazyIntervall, () =>
			{
				if (!this.LicenceActive)
					return;

				using (DatabaseConnector unicorn = new DatabaseConnector(UnicornLogin))
				{
					ApplicationSettings arbeitsplatz = ApplicationSettings.Load(unicorn);

					foreach (UShop uShop in UShop.GetShops(unicorn, false))
					{
						// Checked once per shop. A pending stop ends the whole tick, not just the
						// current shop.
						if (awaitingStop)
						{
							Log.Verbose("Core service awaiting stop, aborted Add Artikel Task");
							return;
						}

						ShopSettings settings = ShopSettings.Load(unicorn, uShop);
						if (UseShop("Lazy sync", uShop.Name, settings))
						{
							// The same Get call is repeated later as modulo. The value is both the
							// bucket count for the id query and the divisor in each ModuloSplit.
							int lazyShopModulo = this.lazyShopModulo.Get(uShop, 21);
							List<long> artikelIDsAdd = new List<long>();
							// Add ids are selected only inside the shop's AddOnlyTimeSpans.
							// Outside them, the add list stays empty and only the mod path can
							// produce tasks.
							if (TimeUtils.IsInRange(settings.AddOnlyTimeSpans))
							{
								List<long> selectArtikelIDsAdd = unicorn.SelectModuloIds<UArtikel>(
									UArtikel.Columns.WawiArtId,
									lazyShopModulo,
									nameof(Artikel),
									uShop,
									ActionValue.Add,
									StatusValue.Scheduled);

								artikelIDsAdd.AddRange(selectArtikelIDsAdd);

								List<long> selectVariantIDsAdd = unicorn.SelectModuloIds<UVariant>(
									UVariant.Columns.WawiArtId,
									lazyShopModulo,
									nameof(VakoArtikel),
									uShop,
									ActionValue.Add,
									StatusValue.Scheduled);
								artikelIDsAdd.AddRange(selectVariantIDsAdd);

								// An id may come from both the article and the variant query, so
								// duplicates are removed. The shuffle then randomises the order in
								// which tasks are built.
								artikelIDsAdd = artikelIDsAdd.Distinct().ToList();
								artikelIDsAdd.Shuffle();
							}
							else
							{
								Log.ReleaseVerbose("Lazy sync (add only) was suppressed for shop " + uShop.Name + ", because of runtime settings");
							}

							List<long> artikelIDsMod = new List<long>();
							// Mod ids are gated separately by LazyTimeSpans, so a shop can get
							// only adds, only mods, both, or neither on a given tick.
							if (TimeUtils.IsInRange(settings.LazyTimeSpans))
							{
								List<long> selectArtikelIDsMod = unicorn.SelectModuloIds<UArtikel>(
									UArtikel.Columns.WawiArtId,
									lazyShopModulo,
									nameof(Artikel),
									uShop,
									ActionValue.Mod,
									StatusValue.Scheduled);

								artikelIDsMod.AddRange(selectArtikelIDsMod);

								List<long> selectVariantIDsMod = unicorn.SelectModuloIds<UVariant>(
									UVariant.Columns.WawiArtId,
									lazyShopModulo,
									nameof(VakoArtikel),
									uShop,
									ActionValue.Mod,
									StatusValue.Scheduled);
								artikelIDsMod.AddRange(selectVariantIDsMod);

								artikelIDsMod = artikelIDsMod.Distinct().ToList();
								artikelIDsMod.Shuffle();
							}
							else
							{
								Log.ReleaseVerbose("Lazy sync (mod only) was suppressed for shop " + uShop.Name + ", because of runtime settings");
							}

							// With both lists empty, the shop is skipped before any feature lookup
							// or task creation.
							if (artikelIDsAdd.Count != 0 || artikelIDsMod.Count != 0)
							{
								bool workSerial = false;
								try
								{
									// The supportedFeatures cache is filled lazily.
									// MarketplaceConnectors.Supports is called at most once per
									// shop and feature, and later ticks reuse the stored answer.
									lock (supportedFeaturesLocker)
									{
										if (!supportedFeatures.ContainsKey(uShop))
											supportedFeatures.Add(uShop, new Dictionary<Features, bool>());

										if (!supportedFeatures[uShop].ContainsKey(Features.Serial))
											supportedFeatures[uShop][Features.Serial] = MarketplaceConnectors.Supports(uShop, Features.Serial);

										// A shop whose connector declares serial work is always
										// worked serially, whatever its ForceSerial setting says.
										if (supportedFeatures[uShop][Features.Serial])
											workSerial = true;

										if (!supportedFeatures[uShop].ContainsKey(Features.SuppresShopPeriodicallyForAggregatingArticlesOnBatch))
											supportedFeatures[uShop][Features.SuppresShopPeriodicallyForAggregatingArticlesOnBatch] = MarketplaceConnectors.Supports(uShop, Features.SuppresShopPeriodicallyForAggregatingArticlesOnBatch);

										if (supportedFeatures[uShop][Features.SuppresShopPeriodicallyForAggregatingArticlesOnBatch])
										{
											DateTime now = DateTime.Now;
											// While inside the lock and the try, continue moves on
											// to the next shop and releases the lock. On odd
											// minutes, shops that aggregate articles get no
											// lazy add or mod tasks at all.
											if (now.Minute % 2 != 0)
											{
												Log.ReleaseVerbose("Lazy sync was suppressed for shop " + uShop.Name + ", because it features article aggregation and this minute is odd");
												continue;
											}
										}
									}
								}
								catch (Exception ex)
								{
									Log.Warning(ex);
								}

								// forceSerial decides between the serial executors and the
								// parallel ones for both the add tasks and the mod tasks of this
								// shop.
								bool forceSerial = settings.ForceSerial || workSerial;
								int modulo = this.lazyShopModulo.Get(uShop, 21);
								
								foreach (long articleId in artikelIDsAdd)
								{

									// Each id becomes its own ModuloSplit of the shop modulo.
									// Tasks differ only in that split, the sync type and the shop.
									ModuloSplit shopModulo = new ModuloSplit(modulo, (int)articleId);
									TaskSyncArtikel task = new TaskSyncArtikel(SyncType.LazyAdd, uShop, settings, arbeitsplatz, shopModulo);
									if (forceSerial)
									{
										lock (serialAddTaskLocker)
										{
											// List.Contains compares with the task's Equals, so an
											// equal task already waiting in the list is not added
											// twice.
											if (!serialAddTasks.Contains(task))
												serialAddTasks.Add(task);
										}
									}
									else
									{
										lock (parallelAddTaskLocker)
										{
											if (!parallelAddTasks.Contains(task))
												parallelAddTasks.Add(task);
										}
									}
								}
								// All add tasks are dispatched before any mod task is built. For
								// each shop, adds reach their executors first.
								int addTaskCount = serialAddTasks.Count;
								if (addTaskCount > 0)
								{
									Log.Verbose($"Found {addTaskCount} tasks for lazy add serial");
									DoTasksToExecutor(serialAddTasks, executorAddSerial);
								}
								addTaskCount = parallelAddTasks.Count;
								if (addTaskCount > 0)
								{
									Log.Verbose($"Found {addTaskCount} tasks for lazy add parallel");
									DoTasksToExecutor(parallelAddTasks, executorAddParallel);
								}


								foreach (long articleId in artikelIDsMod)
								{
									ModuloSplit shopModulo = new ModuloSplit(modulo, (int)articleId);
									// Mod ids use SyncType.LazyRest and go to the set executors
									// rather than the add executors.
									TaskSyncArtikel task = new TaskSyncArtikel(SyncType.LazyRest, uShop, settings, arbeitsplatz, shopModulo);
									if (forceSerial)
									{
										lock (serialModTaskLocker)
										{
											if (!serialModTasks.Contains(task))
												serialModTasks.Add(task);
										}
									}
									else
									{
										lock (parallelModTaskLocker)
										{
											if (!parallelModTasks.Contains(task))
												parallelModTasks.Add(task);
										}
									}
								}
								var modTaskCount = serialModTasks.Count;
								if (modTaskCount > 0)
								{
									Log.Verbose($"Found {modTaskCount} tasks for lazy mod serial");
									DoTasksToExecutor(serialModTasks, executorSetSerial);
								}
								modTaskCount = parallelModTasks.Count;
								if (modTaskCount > 0)
								{
									Log.Verbose($"Found {modTaskCount} tasks for lazy mod parallel");
									DoTasksToExecutor(parallelModTasks, executorSetParallel);
								}
							}
						}
					}
					// Ends the tick once every shop has been visited or skipped.
					return;
				}
			}, false);

			this.AddTimer(this.coreParameter.DetectStatusIntervall, () =>
			{
				if (!this.LicenceActive)
					return;

				// Each detection timer only queues a task on its own executor. The task does the
				// database work itself later.
				executorDetectStatus.AddTask(new TaskDetectStatus());
			}, false);

			this.AddTimer(this.coreParameter.DetectUntrackedIntervall, () =>
			{
				if (!this.LicenceActive)
					return;

				try
				{
					using (DatabaseConnector unicorn = new DatabaseConnector(UnicornLogin))
					{
						// Each task walks every shop and takes the ERP articles whose id modulo max
						// is its id; the largest shop modulo gives max. The shop mode takes no
						// modulo, so one task does it.
						bool useShopInsteadOfTrigger = ApplicationSettings.Load(unicorn).UseShopInsteadOfTrigger;
						// No shops gives DefaultIfEmpty(1), hence one task. With shop moduli 21
						// and 7, max is 21, and tasks with ids 0 to 20 are queued.
						int max = useShopInsteadOfTrigger ? 1 : UShop.GetShops(unicorn, false).Select(shop => this.lazyShopModulo.Get(shop, 21)).DefaultIfEmpty(1).Max();
						for (int id = 0; id < max; id++)
							executorDetectUntrackedArtikel.AddTask(unicorn, new TaskDetectUntrackedArtikel(id, max, useShopInsteadOfTrigger));
					}
				}
				catch (KeyNotFoundException)
				{
					Log.Error("No registry data found");
				}
				catch (Exception ex)
				{
					Log.Error("Error on adding task to TaskExecutor");
					Log.Error(ex);
				}
			}, false);

			this.AddTimer(this.coreParameter.DetectDeletionsIntervall, () =>
			{
				if (!this.LicenceActive)
					return;

				executorDetectDeletedArtikel.AddTask(new TaskDetectDeletions());
			}, false);

			// The quick pass takes the quick changes only; the slow pass takes all of them, the
			// category changes too.
			this.AddTimer(this.coreParameter.DetectCacheIntervall, () =>
			{
				if (!this.LicenceActive)
					return;

				// Both cache-detection timers share one executor, so quick and slow passes queue
				// behind each other rather than on separate executors.
				executorDetectChangeCache.AddTask(new TaskDetectChangeCache(true, false));
			}, false);

			this.AddTimer(this.coreParameter.DetectCacheSlowIntervall, () =>
			{
				if (!this.LicenceActive)
					return;

				executorDetectChangeCache.AddTask(new TaskDetectChangeCache(false, true));
			}, false);

			this.AddTimer(this.coreParameter.CollectorIntervall, () =>
			{
				if (!this.LicenceActive)
					return;

				// The collector is queued only for shops that pass UseShop. The logistics timer
				// below checks ShopAktiv alone.
				this.ForEachShop(nameof(TaskPortalCollector), (unicorn, shop, shopSettings) =>
				{
					if (UseShop(nameof(TaskPortalCollector), shop.Name, shopSettings))
						executorParallel.AddTask(unicorn, new TaskPortalCollector(shop, shopSettings));
				}, false);
			}, false);

			this.AddTimer(this.coreParameter.LogistikerIntervall, () =>
			{
				if (!this.LicenceActive)
					return;

				this.ForEachShop(nameof(TaskSyncLogistiker), (unicorn, shop, shopSettings) =>
				{
					if (shopSettings.ShopAktiv)
						executorParallel.AddTask(unicorn, new TaskSyncLogistiker(shop, shopSettings));
				}, false);
			}, false);

			this.AddTimer(this.coreParameter.UploadEanIntervall, () =>
			{
				if (!this.LicenceActive)
					return;

				executorUploadEan.AddTask(new TaskUploadEan());
			}, true);

			this.AddTimer(this.coreParameter.SendReportIntervall, () =>
			{
				if (!this.LicenceActive)
					return;

				executorUploadReport.AddTask(new TaskSendReport());
			}, true);

			// Unlike the other task timers, this one ignores LicenceActive. The licence can
			// therefore be rechecked while it is inactive, and only a pending stop skips it.
			this.AddTimer(this.coreParameter.LizenzIntervall, () =>
			{
				if (awaitingStop)
					return;

				try
				{
					executorParallel.AddTask(new TaskCheckLicence(this));
				}
				catch (Exception ex)
				{
					Log.Error("Error on adding task to TaskExecutor");
					Log.Error(ex);
				}
			}, true);

			this.AddTimer(this.coreParameter.BackupIntervall, () =>
			{
				if (!this.LicenceActive)
					return;

				try
				{
					using (DatabaseConnector unicorn = new DatabaseConnector(UnicornLogin))
					{
						ApplicationSettings serviceSettingsBackup = SettingsConnector.LoadSettings(unicorn);
						// Settings are reloaded on every tick, so turning AutoBackupAktiv off
						// takes effect on the next tick without a restart.
						if (!serviceSettingsBackup.AutoBackupAktiv)
							return;

						// A backup is due once LastAutoBackup plus the interval in whole hours
						// lies in the past. With a last backup at 08:00 and an interval of 24, the
						// first tick after 08:00 the next day queues it. The (int) cast drops any
						// fractional hours.
						if (serviceSettingsBackup.LastAutoBackup.AddHours((int)serviceSettingsBackup.AutoBackupInterval) < DateTime.Now)
						{
							executorParallel.AddTask(unicorn, new TaskBackup());
						}
					}
				}
				catch (KeyNotFoundException)
				{
					Log.Error("No registry data found");
				}
				catch (Exception ex)
				{
					Log.Error("Error on adding task to TaskExecutor");
					Log.Error(ex);
				}
			}, false);

			this.AddTimer(this.coreParameter.DetectGhostsIntervall, () =>
			{
				if (!this.LicenceActive)
					return;

				try
				{
					executorParallel.AddTask(new TaskDetectGhosts());
				}
				catch (KeyNotFoundException)
				{
					Log.Error("No registry data found");
				}
				catch (Exception ex)
				{
					Log.Error("Error on adding task to TaskExecutor");
					Log.Error(ex);
				}
			}, false);

			this.AddTimer(this.coreParameter.SMSIntervall, () =>
			{
				if (!this.LicenceActive)
					return;

				try
				{
					using (DatabaseConnector unicorn = new DatabaseConnector(UnicornLogin))
					{
						// Notifications are sent directly on the timer callback, shop by shop. A
						// failure for one shop is logged as a warning and the loop moves on to the
						// next.
						foreach (UShop shop in UShop.GetShops(unicorn, false))
						{
							try
							{
								Benachrichtigung.SendNotifications(shop);
							}
							catch (Exception ex)
							{
								Log.Warning(ex);
							}
						}
					}
				}
				catch (KeyNotFoundException)
				{
					Log.Error("No registry data found");
				}
				catch (Exception ex)
				{
					Log.Error("Error on adding task to TaskExecutor");
					Log.Error(ex);
				}
			}, true);

			this.AddTimer(this.coreParameter.EANPortalUploadIntervall, () =>
			{
				if (!this.LicenceActive)
					return;

				try
				{
					using (DatabaseConnector unicorn = new DatabaseConnector(UnicornLogin))
					{
						// As with notifications, each shop's EAN portal upload runs inline, and
						// one shop's exception does not stop the others.
						foreach (UShop shop in UShop.GetShops(unicorn, false))
						{
							try
							{
								new EanPortalUploader(shop).Handle();
							}
							catch (Exception ex)
							{
								Log.Warning(ex);
							}
						}
					}
				}
				catch (KeyNotFoundException)
				{
					Log.Error("No registry data found");
				}
				catch (Exception ex)
				{
					Log.Error("Error on adding task to TaskExecutor");
					Log.Error(ex);
				}
			}, false);

			this.AddTimer(this.coreParameter.TruncateLogFilesIntervall, TruncateLogFiles, true);
			this.AddTimer(this.coreParameter.RescheduleOldArtikelIntervall, this.RescheduleOldArtikel, false);
			this.AddTimer(this.coreParameter.CompleteUpdateIntervall, this.CompleteUpdate, true);
			// Both credential checks use the same CheckCredentials interval but run as separate
			// timers.
			this.AddTimer(this.coreParameter.CheckCredentials, this.CheckCredentials, true);
			this.AddTimer(this.coreParameter.CheckCredentials, this.CheckMarketCredentials, true);
			this.AddTimer(this.coreParameter.CheckWawiUpdates, this.CheckWawiApiVersion, true);
			this.AddTimer(this.coreParameter.CheckVersion, this.CheckVersion, true);
			this.AddTimer(this.coreParameter.InactiveScheduleIntervall, this.InactiveSchedule, true);

			Log.Info("Started Timers");
		}

		/// <summary>
		/// Starte oder stopped den Core und entsprechende Services
		/// </summary>
		/// <param name="stop"></param>
		/// <param name="start"></param>
		private static void StopStartCore(bool stop, bool start)
		{
			// Logs the call with its flags even when it then does nothing.
			Log.ReleaseVerbose($"{CurrentServiceName}:{nameof(StopStartCore)}({nameof(stop)}={stop}, {nameof(start)}={start})");

			// With both flags false, it returns before opening a database connection.
			if (!stop && !start)
				return;

			using (DatabaseConnector unicorn = new DatabaseConnector(UnicornLogin))
			{
				ApplicationSettings serviceSettingsCore = SettingsConnector.LoadSettings(unicorn);

				// If both flags are true, the stop block saves first and the start block saves
				// again. The stored flags end up allowing runs, and LastRessourcesCheck is written
				// twice.
				if (stop)
				{
					// The static coreAllowedToRun is updated before the settings are saved, so it
					// already holds the new value if saving throws.
					coreAllowedToRun = false;
					serviceSettingsCore.OtherServicesAllowedToRun = false;
					serviceSettingsCore.CoreAllowedToRun = false;
					serviceSettingsCore.LastRessourcesCheck = DateTime.Now;
					SettingsConnector.SaveSettings(unicorn, CurrentServiceName, serviceSettingsCore, true);
				}

				if (start)
				{
					coreAllowedToRun = true;
					serviceSettingsCore.OtherServicesAllowedToRun = true;
					serviceSettingsCore.CoreAllowedToRun = true;
					serviceSettingsCore.LastRessourcesCheck = DateTime.Now;
					SettingsConnector.SaveSettings(unicorn, CurrentServiceName, serviceSettingsCore, true);
				}
			}
		}

		/// <summary>
		/// Prüft ob die Version der WAWI noch nicht unterstützt wird.
		/// </summary>
		/// <param name="unicorn">Unicorn Db Verbindung</param>
		/// <param name="shopSettings">Shop Settings</param>
		/// <returns>True of Version ok</returns>
		private static bool CheckWawiVersion(DatabaseConnector unicorn, ShopSettings shopSettings)
		{
			// Stays false unless the inner overload completes. Any exception at either level
			// leaves the result false.
			bool wawiVersionCheckPassed = false;

			try
			{
				// Opens a second connection from the shop's JtlAccess. The lambda's own return
				// value is always false, so the outcome travels through the captured local
				// instead.
				DatabaseConnector.DoWith(jtl =>
				{
					try
					{
						// The JTL connection is disposed inside the lambda as soon as the check
						// returns.
						using (jtl)
						{
							wawiVersionCheckPassed = CheckWawiVersion(unicorn, shopSettings, jtl);
						}
					}
					catch (Exception ex)
					{
						Log.Verbose(ex);
					}

					return false;
				}, shopSettings.JtlAccess);
			}
			catch (Exception ex)
			{
				Log.Verbose(ex);
			}

			return wawiVersionCheckPassed;
		}

		private void CheckVersion()
		{
			// Like most timer callbacks, the version check does nothing while the licence is
			// inactive.
			if (!this.LicenceActive)
				return;

			// ForEachShop calls a CheckWawiVersion overload once per shop under that name.
			this.ForEachShop(nameof(this.CheckWawiVersion), this.CheckWawiVersion, false);
		}

		#endregion
	}
}

/*
 * Periodic maintenance jobs of the core service, each run as its own method and most guarded by
 * the LicenceActive or awaitingStop flags. Per shop they queue full item updates on a Saturday
 * schedule, reschedule old and wrongly inactive items, set a flag asking for a new-article search,
 * and clear a root category that no longer exists in the Wawi. Other jobs delete old log files in
 * passes that get stricter while the log folder stays too large, hand queued tasks to an executor,
 * and stop the service when resource limits are exceeded. The stop path also counts shutdowns and
 * tightens the stored limits. Almost every step catches and logs its own exceptions, so one
 * failure does not cancel the steps after it.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Marketplace;
using Draderel.Scheduler;
using Draderel.Scheduler.Executor;
using Draderel.Utils;
using Draderel.Wawi.JTL;
using TArtikelShop = Draderel.Wawi.JTL.Table.TArtikelShop;

namespace Draderel.Core.Service
{
	public partial class CoreService : ServiceExpander
	{
		/// <summary>
		/// Per shop, the first run only stores the next due time and triggers nothing. Later runs
		/// wait until that time has passed, then move it to the next slot, save it and only after
		/// that queue the update.
		/// </summary>
		private void CompleteUpdate()
		{
			if (!LicenceActive)
				return;

			// Loaded once for all shops. If loading fails it stays null, and the Wawi-side
			// reschedule below is skipped for every shop.
			ApplicationSettings appSettingsTemp = null;
			try
			{
				using (var unicorn = new DatabaseConnector(UnicornLogin))
					appSettingsTemp = ApplicationSettings.Load(unicorn);
			}
			catch (Exception ex)
			{
				Log.Verbose(ex);
			}

			ForEachShop("CompleteUpdate", (unicorn, shop, shopSettings) =>
			{
				if (!shopSettings.SyncArtikel)
					return;

				if (shopSettings.CompleteUpdateIntervall == ShopSettings.CompleteUpdateIntervallEnum.Disabled)
					return;

				// No due time is stored yet. Weekly takes the next Saturday from now, Monthly the
				// next Saturday from DateTimeUtils.NextMonth(now), Quarterly the next Saturday
				// from NextQuarter(now), each plus 21 hours.
				if (shopSettings.NextCompleteUpdate == null) //first start calc
				{
					switch (shopSettings.CompleteUpdateIntervall)
					{
						case ShopSettings.CompleteUpdateIntervallEnum.Weekly:
							shopSettings.NextCompleteUpdate = DateTimeUtils.Next(DateTime.Now, DayOfWeek.Saturday).AddHours(21);
							break;
						case ShopSettings.CompleteUpdateIntervallEnum.Monthly:
							shopSettings.NextCompleteUpdate = DateTimeUtils.Next(DateTimeUtils.NextMonth(DateTime.Now), DayOfWeek.Saturday).AddHours(21);
							break;
						case ShopSettings.CompleteUpdateIntervallEnum.Quarterly:
							shopSettings.NextCompleteUpdate = DateTimeUtils.Next(DateTimeUtils.NextQuarter(DateTime.Now), DayOfWeek.Saturday).AddHours(21);
							break;
						case ShopSettings.CompleteUpdateIntervallEnum.Disabled:
						default:
							// Disabled already returned above, so only an unlisted enum value gets
							// here. This throw is outside any try, so it leaves the callback.
							throw new ArgumentOutOfRangeException();
					}
					SettingsConnector.SaveSettings(unicorn, CurrentServiceName, shop, shopSettings);

					// Returning here means the first run never queues an update, only a due time.
					return;
				}

				if (shopSettings.NextCompleteUpdate > DateTime.Now)
					return;


				try
				{
					// The next slot is computed from now, not from the old due time. A run that
					// comes days late moves the schedule forward and does not catch up on missed
					// slots.
					switch (shopSettings.CompleteUpdateIntervall)
					{
						case ShopSettings.CompleteUpdateIntervallEnum.Weekly:
							shopSettings.NextCompleteUpdate = DateTimeUtils.Next(DateTime.Now, DayOfWeek.Saturday).AddHours(21);
							break;
						case ShopSettings.CompleteUpdateIntervallEnum.Monthly:
							shopSettings.NextCompleteUpdate = DateTimeUtils.Next(DateTimeUtils.NextMonth(DateTime.Now), DayOfWeek.Saturday).AddHours(21);
							break;
						case ShopSettings.CompleteUpdateIntervallEnum.Quarterly:
							shopSettings.NextCompleteUpdate = DateTimeUtils.Next(DateTimeUtils.NextQuarter(DateTime.Now), DayOfWeek.Saturday).AddHours(21);
							break;
						case ShopSettings.CompleteUpdateIntervallEnum.Disabled:
						default:
							throw new ArgumentOutOfRangeException();
					}

					// Saved before the reschedule calls. If they fail, the due time has still
					// moved, so the update is not retried until the next slot.
					SettingsConnector.SaveSettings(unicorn, CurrentServiceName, shop, shopSettings);

					try
					{
						// Queues the shop's items with ActionValue.Mod. A failure is only a
						// warning and does not stop the Wawi-side step below.
						UArtikel.ReSchedule(unicorn, shop, ActionValue.Mod, "CoreService.CompleteUpdate");
					}
					catch (Exception ex)
					{
						Log.Warning(ex);
					}

					try
					{
						// Needs the global option to be loaded and on, and a positive
						// ShopInsteadOfTrigger id. It then opens the shop's own JtlAccess
						// connection.
						if (appSettingsTemp != null && appSettingsTemp.UseShopInsteadOfTrigger && shopSettings.ShopInsteadOfTrigger > 0)
							DatabaseConnector.DoWith(wawi =>
							{
								TArtikelShop.ReSheduleShopAllArtikel(wawi, shopSettings.ShopInsteadOfTrigger, "CoreService.CompleteUpdate()");
							}, shopSettings.JtlAccess);
					}
					catch (Exception ex)
					{
						Log.Warning(ex);
					}
				}
				catch (Exception ex)
				{
					Log.Warning(ex);
				}

			});
		}

		/// <summary>
		/// Items and variants share one try, so if the item reschedule throws, the variant
		/// reschedule is skipped. A KeyNotFoundException from opening the connection is logged as
		/// missing registry data.
		/// </summary>
		private void RescheduleOldArtikel()
		{
			if (!LicenceActive)
				return;
			try
			{
				DatabaseConnector.DoWith(unicorn =>
				{
					try
					{
						UArtikel.ReScheduleOld(unicorn);
						UVariant.ReScheduleOld(unicorn);
						Log.Info("Successfully rescheduled old items");
					}
					catch (Exception ex)
					{
						Log.Error("Error rescheduling");
						Log.Error(ex);
					}
				}, UnicornLogin);
			}
			catch (KeyNotFoundException)
			{
				Log.Error("No registry data found");
			}
			catch (Exception e)
			{
				Log.Error("Error on adding task to TaskExecutor");
				Log.Error(e);
			}
		}

		/// <summary>
		/// Runs several deletion passes, each in its own try so one failure does not stop the rest.
		/// First comes the configured per-day limit. Then month folders older than two months, then
		/// suffixed daily logs older than 35 days, then instance files older than a month. If the
		/// log folder is still over 5 GB, stricter 14-day and 3-day passes follow.
		/// </summary>
		private static void TruncateLogFiles()
		{
			var logDir = JsonTxtProvider.FileNameBase;

			try
			{
				DatabaseConnector.DoWith(unicorn =>
				{
					var settings = SettingsConnector.LoadSettings(unicorn);
					// A zero or negative limit turns off only this first pass. All the later
					// passes still run.
					if(settings.LogTruncationLimit <= 0)
						return;

					// Covers days from three months ago up to LogTruncationLimit days ago, and
					// deletes the plain .log file as well as every suffixed variant.
					foreach (DateTime day in DateTimeUtils.EachDay(DateTime.Now.AddMonths(-3), DateTime.Now.AddDays(-1* settings.LogTruncationLimit)))
					{
						var path = JsonTxtProvider.GetDatePath(day);
						FileUtils.DeleteIfExists(Path.Combine(logDir, path + ".log"));
						FileUtils.DeleteIfExists(Path.Combine(logDir, path + "-Live.log"));
						FileUtils.DeleteIfExists(Path.Combine(logDir, path + "-Core.log"));
						FileUtils.DeleteIfExists(Path.Combine(logDir, path + "-Updater.log"));
						FileUtils.DeleteIfExists(Path.Combine(logDir, path + "-UserInterface.log"));
						FileUtils.DeleteIfExists(Path.Combine(logDir, path + "-Unknown.log"));
					}
				}, UnicornLogin);
			}
			catch (KeyNotFoundException)
			{
				Log.Error("No registry data found");
			}
			catch (DatabaseException ex)
			{
				Log.Error(ex);
			}
			catch { }

			//delete archive for each month from 2014-01 until 2 months ago

			try
			{
				// Each month folder from January 2014 up to two months ago is removed recursively.
				DateTime start = DateTime.Parse("2014-01-01 00:00:00");
				DateTime end = DateTime.Now.AddMonths(-2); //do not delete last 2 months 
				IEnumerable<DateTime> months = DateTimeUtils.EachMonth(start, end);
				foreach (DateTime month in months)
				{
					DirectoryUtils.DeleteIfExists(Path.Combine(logDir, JsonTxtProvider.GetMonthPath(month)), true);
				}
			}
			catch (Exception ex)
			{
				Log.Verbose(ex);
			}

			try
			{
				// Unlike the first pass, this one keeps the plain .log file and deletes only the
				// suffixed logs, for days between three months and 35 days ago.
				DateTime start = DateTime.Now.AddMonths(-3); //do not delete files which are older than 3 months
				DateTime end = DateTime.Now.AddDays(-35); //only truncate latest whole month
				IEnumerable<DateTime> days = DateTimeUtils.EachDay(start, end);
				foreach (DateTime day in days)
				{
					var path = JsonTxtProvider.GetDatePath(day);
					FileUtils.DeleteIfExists(Path.Combine(logDir, path + "-Live.log"));
					FileUtils.DeleteIfExists(Path.Combine(logDir, path + "-Core.log"));
					FileUtils.DeleteIfExists(Path.Combine(logDir, path + "-Updater.log"));
					FileUtils.DeleteIfExists(Path.Combine(logDir, path + "-UserInterface.log"));
					FileUtils.DeleteIfExists(Path.Combine(logDir, path + "-Unknown.log"));
				}
			}
			catch (Exception ex)
			{
				Log.Verbose(ex);
			}

			try
			{
				// Only files directly inside InstanceBase are checked, not subfolders. Each file
				// has its own try, so one file that fails to delete does not stop the others.
				foreach (string file in Directory.GetFiles(JsonTxtProvider.InstanceBase))
				{
					try
					{
						FileInfo fi = new FileInfo(file);
						if (fi.CreationTime < DateTime.Now.AddMonths(-1))
							fi.Delete();
					}
					catch (Exception ex)
					{
						Log.Warning(ex);
					}
				}
			}
			catch (Exception ex)
			{
				Log.Verbose(ex);
			}



			// 5242880 KB is 5 × 1024 × 1024 KB, which is 5 GB. Above that, the daily and
			// instance-file cutoffs tighten from 35 days and one month down to 14 days.
			if (DirectoryUtils.GetDirectorySizeInKb(JsonTxtProvider.FileNameBase) > 5242880) //5 GB
			{
				try
				{
					DateTime start = DateTime.Now.AddMonths(-3); //do not delete files which are older than 3 months
					DateTime end = DateTime.Now.AddDays(-14);
					IEnumerable<DateTime> days = DateTimeUtils.EachDay(start, end);
					foreach (DateTime day in days)
					{
						var path = JsonTxtProvider.GetDatePath(day);
						FileUtils.DeleteIfExists(Path.Combine(logDir, path + "-Live.log"));
						FileUtils.DeleteIfExists(Path.Combine(logDir, path + "-Core.log"));
						FileUtils.DeleteIfExists(Path.Combine(logDir, path + "-Updater.log"));
						FileUtils.DeleteIfExists(Path.Combine(logDir, path + "-UserInterface.log"));
						FileUtils.DeleteIfExists(Path.Combine(logDir, path + "-Unknown.log"));
					}
				}
				catch (Exception ex)
				{
					Log.Verbose(ex);
				}

				try
				{
					foreach (string file in Directory.GetFiles(JsonTxtProvider.InstanceBase))
					{
						try
						{
							FileInfo fi = new FileInfo(file);
							if (fi.CreationTime < DateTime.Now.AddDays(-14))
								fi.Delete();
						}
						catch (Exception ex)
						{
							Log.Warning(ex);
						}
					}
				}
				catch (Exception ex)
				{
					Log.Verbose(ex);
				}

				// The size is measured again after the 14-day pass. Only if it is still above 5 GB
				// do the cutoffs drop to 3 days. Days older than three months are never touched by
				// these passes.
				if (DirectoryUtils.GetDirectorySizeInKb(JsonTxtProvider.FileNameBase) > 5242880) //5 GB
				{
					try
					{
						DateTime start = DateTime.Now.AddMonths(-3); //do not delete files which are older than 3 months
						DateTime end = DateTime.Now.AddDays(-3);
						IEnumerable<DateTime> days = DateTimeUtils.EachDay(start, end);
						foreach (DateTime day in days)
						{
							var path = JsonTxtProvider.GetDatePath(day);
							FileUtils.DeleteIfExists(Path.Combine(logDir, path + "-Live.log"));
							FileUtils.DeleteIfExists(Path.Combine(logDir, path + "-Core.log"));
							FileUtils.DeleteIfExists(Path.Combine(logDir, path + "-Updater.log"));
							FileUtils.DeleteIfExists(Path.Combine(logDir, path + "-UserInterface.log"));
							FileUtils.DeleteIfExists(Path.Combine(logDir, path + "-Unknown.log"));
						}
					}
					catch (Exception ex)
					{
						Log.Verbose(ex);
					}

					try
					{
						foreach (string file in Directory.GetFiles(JsonTxtProvider.InstanceBase))
						{
							try
							{
								FileInfo fi = new FileInfo(file);
								if (fi.CreationTime < DateTime.Now.AddDays(-3))
									fi.Delete();
							}
							catch (Exception ex)
							{
								Log.Warning(ex);
							}
						}
					}
					catch (Exception ex)
					{
						Log.Verbose(ex);
					}
				}
			}
			

			Log.Info("Truncated old logfiles");
		}

		/// <summary>
		/// Walks the list backwards, so RemoveAt(i) never shifts an index still to be visited.
		/// Accepted tasks are removed from the caller's list. The loop stops at the first refusal.
		/// A task whose AddTask throws stays in the list, and the loop goes on. Example: with 5
		/// tasks, if indexes 4 and 3 are accepted and 2 is refused, the list keeps 3 tasks and
		/// reports that 3 could not be added.
		/// </summary>
		private static void DoTasksToExecutor(List<Scheduler.Executor.Task> tasks, TaskExecutor executor)
		{
			try
			{
				using (var unicorn = new DatabaseConnector(UnicornLogin))
				{
					bool tooManyTasks = false;
					for (int i = tasks.Count - 1; i >= 0; i--)
					{
						if (tooManyTasks)
							break;
						try
						{
							tooManyTasks = !executor.AddTask(unicorn, tasks[i]);
							if (!tooManyTasks)
								tasks.RemoveAt(i);
						}
						catch (Exception ex)
						{
							Log.Verbose(ex);
						}
					}
				}

				if (tasks.Count > 0)
					Log.Verbose(string.Format("Could not add {0} {1} to {2}", tasks.Count, "tasks", "executor"));
			}
			catch (Exception ex)
			{
				Log.Verbose(ex);
			}
		}

		/// <summary>
		/// For each shop that syncs items, items and variants are rescheduled in separate tries, so
		/// a failure in one does not skip the other.
		/// </summary>
		private void InactiveSchedule()
		{
			if (!LicenceActive)
				return;

			ForEachShop("InactiveSchedule", (unicorn, shop, shopSettings) =>{
				if (!shopSettings.SyncArtikel)
					return;

				try
				{
					UArtikel.ReScheduleFalseInactive(unicorn, shop, ActionValue.Inactive, "CoreService.InactiveSchedule");
				}
				catch (Exception ex)
				{
					Log.Warning(ex);
				}

				try
				{
					UVariant.ReScheduleFalseInactive(unicorn, shop, ActionValue.Inactive, "CoreService.InactiveSchedule");
				}
				catch (Exception ex)
				{
					Log.Warning(ex);
				}
			} );
		}

		/// <summary>
		/// Does no search itself. It only sets SearchNewArtikel and its timestamp in each eligible
		/// shop's settings. awaitingStop is checked before each shop, so a pending stop ends the
		/// loop early.
		/// </summary>
		private void SearchNewArticles()
		{
			if (!LicenceActive)
				return;

			try
			{
				using (var unicorn = new DatabaseConnector(UnicornLogin))
				{
					foreach (UShop shop in UShop.GetShops(unicorn, false))
					{
						if (awaitingStop)
						{
							Log.Verbose("Core service awaiting stop, aborted SearchNewArticle");
							break;
						}

						try
						{
							ShopSettings shopSettings = ShopSettings.Load(unicorn, shop);

							if (!UseShop("SearchNewArticle", shop.Name, shopSettings))
								continue;

							// A shop is skipped only when the current time is in neither
							// LazyTimeSpans nor AddOnlyTimeSpans. Either window is enough to go
							// ahead.
							if (!TimeUtils.IsInRange(shopSettings.LazyTimeSpans) && !TimeUtils.IsInRange(shopSettings.AddOnlyTimeSpans))
							{
								Log.ReleaseVerbose($"SearchNewArticle was suppressed for shop {shop.Name}, because of runtime settings");
								continue;
							}

							shopSettings.SearchNewArtikel = true;
							shopSettings.LastSearchNewArtikel = DateTime.Now;

							SettingsConnector.SaveSettings(unicorn, "Core", shop, shopSettings, false);
						}
						catch (Exception ex)
						{
							Log.Verbose(ex);
						}
					}
				}
			}
			catch (Exception exception)
			{
				Log.Error(exception);
			}
		}

		private void CheckShopSettings()
		{
			if (!LicenceActive)
				return;

			ForEachShop("Settings", CheckShopSetting);
		}

		/// <summary>
		/// A RootKategorie of 0 skips the check. If the configured category no longer exists in the
		/// shop's Wawi, the setting is reset to 0 and saved, so later runs skip it.
		/// </summary>
		private static void CheckShopSetting(DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings)
		{
			if (!shopSettings.SyncArtikel)
				return;

			if (shopSettings.RootKategorie == 0)
				return;

			try
			{
				UKategorie kategorie = new UKategorie
				{
					WawiKatId = shopSettings.RootKategorie
				};

				DatabaseConnector.DoWith(wawi =>
				{
					if (!JtlConnector.CategoryExists(wawi, shop, kategorie))
					{
						shopSettings.RootKategorie = 0;
						SettingsConnector.SaveSettings(unicorn, CurrentServiceName, shop, shopSettings);
					}
				}, shopSettings.JtlAccess);
			}
			catch (Exception ex)
			{
				Log.Warning(ex);
			}
		}

		#region Restarts

		/// <summary>
		/// awaitingStop is set before OnStop, so this method, CheckProcesses and SearchNewArticles
		/// return early from then on. awaitingRestart is set as well, which a plain shutdown in
		/// CheckProcesses does not do.
		/// </summary>
		private void AutoCoreRestart()
		{
			if (awaitingStop)
				return;

			if (!coreParameter.NoShutdown)
			{
				try
				{
					Log.Info("Automatically restart core service in max. 60 seconds");
					awaitingStop = true;
					awaitingRestart = true;
					OnStop();
				}
				catch (Exception ex)
				{
					Log.Verbose(ex);
				}
			}
			else
				Log.Warning("Tried to automatically restart core, but wasn't allowed to shutdown.");
		}
		#endregion


		#region ProcessMonitor

		/// <summary>
		/// Adjusts the worker count first. A ThreadAbortException is reset so the thread goes on to
		/// the shutdown check. If the core may not run and shutdown is allowed, the shutdown is
		/// recorded in the settings and the service is stopped.
		/// </summary>
		private void CheckProcesses()
		{
			if (awaitingStop)
				return;

			try
			{
				ModifyWorkerCount();
			}
			catch (ThreadAbortException)
			{
				Thread.ResetAbort();
			}
			catch (Exception e)
			{
				Log.Error("Error on adding task to TaskExecutor");
				Log.Error(e);
			}

			if (!coreAllowedToRun && !coreParameter.NoShutdown)
			{
				try
				{
					using (var unicorn = new DatabaseConnector(UnicornLogin))
					{
						var appSettings = SettingsConnector.LoadSettings(unicorn);
						// The window starts at the previous shutdown, not at midnight. Example:
						// last shutdown 5 hours ago with a counter of 3 sends the notice and
						// tightens limits. A counter of 1 becomes 2. A last shutdown two days ago
						// sets it to 1.
						if (appSettings.LastCoreShutdown >= DateTime.Now.AddDays(-1))
						{
							if (appSettings.CoreShutdownCounter >= 3) //3 times per day
							{
								string notificationText = "Der Core-Dienst wurde sicherheitshalber beendet,\r\nda die Ressourcenauslastung des Systems\r\ndas definierte Limit überschritten haben.\r\n" +
														  "Wenn dies wiederholt auftritt,\r\nsetzen Sie die Limits in den unicorn 2 Einstellungen hoch,\r\nbzw. erhöhen Sie die Ressourcen (CPU, Arbeitsspeicher) Ihres PC / Servers.\r\n" +
														  "Bitte aktivieren Sie ebenfalls die automatische Dienste-Neustartung in den unicorn 2 Einstellungen.";

								// CPU and RAM readings are added to the notice with one decimal,
								// and only when they are positive.
								if (ProcessUtilsSettings.CpuOnCoreShutdown > 0f)
									notificationText += $"{Environment.NewLine}CPU: {ProcessUtilsSettings.CpuOnCoreShutdown:F1}%";

								if (ProcessUtilsSettings.RamOnCoreShutdown > 0f)
									notificationText += $"{Environment.NewLine}RAM: {ProcessUtilsSettings.RamOnCoreShutdown:F1}%";

								ApplicationSettings.SetGuiNotification(notificationText);

								// Back to 0, so the next shutdown within a day counts 1 and three
								// more are needed before the limits tighten again.
								appSettings.CoreShutdownCounter = 0;

								try
								{
									// Each limit moves one step only while it keeps its minimum or
									// maximum. Example: with a minimum of 50, a value of 55 passes
									// 55 > 54 and becomes 50, while 54 stays as it is. The RAM
									// minimum and maximum percentages are lowered together. The
									// two thread-count request limits rise by 1 up to 20.
									if (appSettings.MaxCpuUsagePercentAllowed > ProcessUtilsSettings.MaxCpuUsagePercentAllowedMinPossible + 4)
										appSettings.MaxCpuUsagePercentAllowed -= 5;

									if (appSettings.MaxCpuUsagePercentAllowedDecreaseThreads > ProcessUtilsSettings.MaxCpuUsagePercentAllowedDecreaseThreadsMinPossible + 4)
										appSettings.MaxCpuUsagePercentAllowedDecreaseThreads -= 5;

									if (appSettings.IncreaseThreadCountRequestLimit < 20)
										appSettings.IncreaseThreadCountRequestLimit += 1;

									if (appSettings.MinRamUsagePercentShould > ProcessUtilsSettings.MinRamUsagePercentShouldMinPossible + 4)
									{
										appSettings.MinRamUsagePercentShould -= 5;
										appSettings.MaxRamUsagePercentAllowed -= 5;
									}

									if (appSettings.ShutdownRamUsageAbsolut > ProcessUtilsSettings.ShutdownRamUsageAbsolutMinPossible + 50)
										appSettings.ShutdownRamUsageAbsolut -= 50;

									if (appSettings.ShutdownRamUsagePercent < ProcessUtilsSettings.ShutdownRamUsagePercentMaxPossible)
										appSettings.ShutdownRamUsagePercent += 1;

									if (appSettings.IncreaseUploadThreadCountRequestLimit < 20)
										appSettings.IncreaseUploadThreadCountRequestLimit += 1;
								}
								catch (Exception ex)
								{
									Log.Warning(ex);
								}
							}
							else
								appSettings.CoreShutdownCounter += 1;
						}
						else
							appSettings.CoreShutdownCounter = 1;

						try
						{
							// Set on every path, so the next window is measured from this
							// shutdown.
							appSettings.LastCoreShutdown = DateTime.Now;
						}
						catch (Exception ex)
						{
							Log.Verbose(ex);
						}

						try
						{
							SettingsConnector.SaveSettings(unicorn, CurrentServiceName, appSettings);
						}
						catch (Exception ex)
						{
							Log.Verbose(ex);
						}
					}
				}
				catch (Exception ex)
				{
					Log.Verbose(ex);
				}

				try
				{
					Log.Warning("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
					Log.Warning("!!!           CORE SHUTDOWN           !!!");
					Log.Warning("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
					// In its own try, so the stop goes ahead even when loading or saving the
					// settings above failed.
					awaitingStop = true;
					OnStop();
				}
				catch (Exception ex)
				{
					Log.Verbose(ex);
				}
			}
		}
		#endregion


		/// <summary>
		/// Builds a SQL Server login string from JtlAccess, plus a second copy without the password
		/// for the log. If building the string throws, the log shows the placeholder text instead.
		/// Returns true only if the connection opens, and false on any exception.
		/// </summary>
		private static bool CheckWawiCredentials(ShopSettings shopSettings)
		{
			string connectionstring = "connectionString konnte nicht erzeugt werden";
			string loggedConnectionstring = connectionstring;
			try
			{
				loggedConnectionstring = $"user id={shopSettings.JtlAccess.User};server={shopSettings.JtlAccess.Instance};Trusted_Connection=no;";
				connectionstring = $"user id={shopSettings.JtlAccess.User};password={shopSettings.JtlAccess.Password};server={shopSettings.JtlAccess.Instance};Trusted_Connection=no;";
				var connection = new SqlConnection(connectionstring);
				connection.Open();
				connection.Close();

				return true;
			}
			catch (Exception ex)
			{
				Log.Warning("Fehler beim prüfen der Wawi Credentials mit: " + loggedConnectionstring);
				Log.Warning(ex);
				return false;
			}
		}

		/// <summary>
		/// A failing OnCreate is only logged, and validation is still attempted. Exceptions from
		/// Create or ValidateCredentials are not caught here.
		/// </summary>
		private static bool CheckMarketCredentials(UShop shop, ShopSettings shopSettings)
		{
			MarketplaceConnector connector = MarketplaceConnectors.Create(shop);

			try
			{
				connector.OnCreate();
			}
			catch (Exception ex)
			{
				Log.Verbose(ex);
			}

			return connector.ValidateCredentials(shopSettings);
		}
	}
}

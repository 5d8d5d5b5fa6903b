/*
 * Watches this process's CPU and RAM use and, from that, adjusts its priority, its working-set
 * limit, a throttle wait time and two worker thread counts, or shuts down the whole set of
 * services. CheckProcess is the entry point: it loads user limits once, asks CheckShutdown whether
 * usage has stayed past the shutdown thresholds, otherwise classifies usage with IsNeedToThrottle
 * and runs the matching Increase/Decrease methods. Those methods only record a pending thread
 * count change in _delayedThreadCountChange, which ChangeThreadCount applies afterwards. Each
 * outcome is written back to ApplicationSettings so other processes can read the throttle action
 * and whether the core and other services may run. CheckProcess, CheckShutdown and
 * DecreaseCpuUsage each keep their own lock and time window, so repeated calls inside the window
 * return cached results or do nothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Microsoft.VisualBasic.Devices;

namespace Draderel.Common.Utils
{
	public static partial class ProcessUtils
	{
		#region Load user limits Logic

		/// <summary>
		/// Set only after every limit was copied, so a failed load is retried on the next call.
		/// </summary>
		private static bool _userLimitsLoadet;

		/// <summary>
		/// Copies the user's limits from ApplicationSettings into ProcessUtilsSettings once per
		/// process lifetime; CheckProcess and CheckShutdown call it before every measurement.
		/// </summary>
		private static void LoadUserLimits()
		{
			// Only load user limits after startup
			if (_userLimitsLoadet)
				return;

			try
			{
				var settings = ApplicationSettings.Load();
				// A manual thread count above zero disables automatic checking, which makes
				// CheckProcess return Nothing early.
				ProcessUtilsSettings.AllowCheckProcess = settings.ManualThreadCount <= 0;
				ProcessUtilsSettings.MaxCpuUsagePercentAllowed = settings.MaxCpuUsagePercentAllowed;
				ProcessUtilsSettings.MaxCpuUsagePercentAllowedDecreaseThreads = settings.MaxCpuUsagePercentAllowedDecreaseThreads;
				ProcessUtilsSettings.MinRamUsagePercentShould = settings.MinRamUsagePercentShould;
				ProcessUtilsSettings.MaxRamUsagePercentAllowed = settings.MaxRamUsagePercentAllowed;
				ProcessUtilsSettings.ShutdownRamUsagePercent = settings.ShutdownRamUsagePercent;
				ProcessUtilsSettings.ShutdownRamUsageAbsolut = settings.ShutdownRamUsageAbsolut;
				ProcessUtilsSettings.IncreaseThreadCountRequestLimit =
					Convert.ToInt32(settings.IncreaseThreadCountRequestLimit);
				ProcessUtilsSettings.IncreaseUploadThreadCountRequestLimit =
					Convert.ToInt32(settings.IncreaseUploadThreadCountRequestLimit);

				_userLimitsLoadet = true;
			}
			catch (Exception ex)
			{
				// A failure leaves earlier or default values in ProcessUtilsSettings and is only
				// logged.
				Log.Warning(ex);
			}
		}

		/// <summary>
		/// Created on first use and reused, so the same Process object is refreshed rather than
		/// fetched again.
		/// </summary>
		private static readonly Lazy<Process> LazyCurrentProcess = new Lazy<Process>(Process.GetCurrentProcess);
		/// <summary>
		/// Total physical memory in bytes converted to MB once; e.g. 17179869184 bytes / 1048576 =
		/// 16384 MB. A factory exception would be cached by Lazy and thrown again on each access.
		/// </summary>
		private static readonly Lazy<long> LazyRamCompleteMb = new Lazy<long>(() => (long) (new ComputerInfo().TotalPhysicalMemory/(1024*1024)));

		private static Process CurrentProcess => LazyCurrentProcess.Value;

		public static int Id => CurrentProcess.Id;

		public static long RamCompleteMB => LazyRamCompleteMb.Value;

		/// <summary>
		/// Refresh is needed because Process caches its values; WorkingSet64 is in bytes and
		/// 1048576 converts to MB.
		/// </summary>
		public static long RamUsageMB { get { CurrentProcess.Refresh(); return CurrentProcess.WorkingSet64/1048576; } }

		/// <summary>
		/// e.g. 4096 MB free of 16384 MB gives 25; a negative free value gives a negative percent,
		/// which callers treat as "not measurable".
		/// </summary>
		public static float RamFreePercent => ((float) Wrapper.RamFreeMB/RamCompleteMB)*100;

		/// <summary>
		/// With 25 percent free this is 75; a negative free percent makes it exceed 100.
		/// </summary>
		public static float RamUsagePercent => 100 - RamFreePercent;

		/// <summary>
		/// The process's maximum working set in bytes, used as the RAM limit the
		/// Increase/DecreaseRamUsage methods move in 256 MB steps.
		/// </summary>
		private static IntPtr RamAllowedByte
		{
			get
			{
				// Fallback of 1024 bytes when MaxWorkingSet cannot be read; the warning is logged
				// and the fallback returned.
				var ramUsageAllowed = new IntPtr(1024);
				try
				{
					ramUsageAllowed = CurrentProcess.MaxWorkingSet;
				}
				catch (Exception ex)
				{
					Log.Warning(ex);
				}
				return ramUsageAllowed;
			}
			set
			{
				try
				{
					// Values below the current minimum working set are ignored, as are failures of
					// the setter, which are only logged.
					if (value.ToInt64() >= CurrentProcess.MinWorkingSet.ToInt64())
						CurrentProcess.MaxWorkingSet = value;
				}
				catch (Exception ex)
				{
					Log.Warning(ex);
				}
			}
		}

		#endregion

		#region Cpu and Ram functions Logic

		/// <summary>
		/// Raises the priority one step, capped at AboveNormal, lowers the throttle wait time, and
		/// asks for more threads; called by CheckProcess for CpuIncrease and BothIncrease.
		/// </summary>
		private static void IncreaseCpuUsage(bool increasePriority = true, int cpuTrottleWaitTimeChange = -50)
		{
			Log.Info("Increase cpu usage");
			// Priority changes stay enabled when the setting cannot be loaded.
			var priorityChange = true;
			try
			{
				priorityChange = ApplicationSettings.Load().PriorityChange;
			}
			catch (Exception ex)
			{
				Log.Verbose(ex);
			}
			if (priorityChange)
			{
				try
				{
					// High and RealTime are never set here, and a process already at AboveNormal
					// or higher is left as it is.
					if (increasePriority)
					{
						switch (CurrentProcess.PriorityClass)
						{
							case ProcessPriorityClass.Idle:
								CurrentProcess.PriorityClass = ProcessPriorityClass.BelowNormal;
								Log.Info("Increased cpu priority from idle to below normal");

								break;
							case ProcessPriorityClass.BelowNormal:
								CurrentProcess.PriorityClass = ProcessPriorityClass.Normal;
								Log.Info("Increased cpu priority from below normal to normal");
								break;
							case ProcessPriorityClass.Normal:
								CurrentProcess.PriorityClass = ProcessPriorityClass.AboveNormal;
								Log.Info("Increased cpu priority from normal to above normal");
								break;
							case ProcessPriorityClass.AboveNormal:
							case ProcessPriorityClass.High:
							case ProcessPriorityClass.RealTime:
							default:
								break;
						}
					}
				}
				catch (Exception ex)
				{
					Log.Verbose(ex);
				}
			}

			try
			{
				// The change is skipped rather than clamped when the result would go below zero;
				// e.g. 30 + (-50) leaves 30 unchanged.
				if (ProcessUtilsSettings.CpuThrottleWaitTime + cpuTrottleWaitTimeChange >= 0)
				{
					ProcessUtilsSettings.CpuThrottleWaitTime += cpuTrottleWaitTimeChange;
					Log.ReleaseVerbose("Set cpu throttle wait time to {0}", ProcessUtilsSettings.CpuThrottleWaitTime);
				}
			}
			catch (Exception ex)
			{
				Log.Verbose(ex);
			}

			// delay thread count change
			if (_delayedThreadCountChange == ThreadCountChange.None)
				_delayedThreadCountChange = ThreadCountChange.Increase;
			// cancel thread count change when ram and cpu are different
			if (_delayedThreadCountChange == ThreadCountChange.Decrease)
				_delayedThreadCountChange = ThreadCountChange.None;
		}

		/// <summary>
		/// Guards the four-second window below; DecreaseCpuUsage is reached from both CheckProcess
		/// and CheckShutdown.
		/// </summary>
		private static readonly object decreaseCpuUsageLocker = new object();
		/// <summary>
		/// Starts one minute in the past so the first call is not blocked by the window.
		/// </summary>
		private static DateTime lastDescreaseCpuUsage = DateTime.Now.AddMinutes(-1);

		/// <summary>
		/// Lowers the priority one step down to BelowNormal, raises the throttle wait time by 50
		/// and always requests a thread decrease, overriding a pending increase; calls within four
		/// seconds of the previous run return at once.
		/// </summary>
		private static void DecreaseCpuUsage(bool decreasePriority = true, int cpuTrottleWaitTimeChange = +50)
		{
			lock (decreaseCpuUsageLocker)
			{
				if (lastDescreaseCpuUsage > DateTime.Now.AddSeconds(-4))
					return;
				lastDescreaseCpuUsage = DateTime.Now;
				Log.ReleaseVerbose("Decrease cpu usage");
				var priorityChange = true;
				try
				{
					priorityChange = ApplicationSettings.Load().PriorityChange;
				}
				catch (Exception ex)
				{
					Log.Verbose(ex);
				}
				if (priorityChange)
				{
					try
					{
						if (decreasePriority)
						{
							switch (CurrentProcess.PriorityClass)
							{
								case ProcessPriorityClass.High:
									CurrentProcess.PriorityClass = ProcessPriorityClass.AboveNormal;
									Log.ReleaseVerbose("Decreased cpu priority from high to above normal");
									break;
								case ProcessPriorityClass.AboveNormal:
									CurrentProcess.PriorityClass = ProcessPriorityClass.Normal;
									Log.ReleaseVerbose("Decreased cpu priority from above normal to normal");
									break;
								case ProcessPriorityClass.Normal:
									CurrentProcess.PriorityClass = ProcessPriorityClass.BelowNormal;
									Log.ReleaseVerbose("Decreased cpu priority from normal to below normal");
									break;
								case ProcessPriorityClass.BelowNormal:
								case ProcessPriorityClass.Idle:
								case ProcessPriorityClass.RealTime:
								default:
									break;
							}
						}
					}
					catch (Exception ex)
					{
						Log.Verbose(ex);
					}
				}

				try
				{
					if (ProcessUtilsSettings.CpuThrottleWaitTime + cpuTrottleWaitTimeChange >= 0)
					{
						ProcessUtilsSettings.CpuThrottleWaitTime += cpuTrottleWaitTimeChange;
						Log.ReleaseVerbose("Set cpu throttle wait time to {0}", ProcessUtilsSettings.CpuThrottleWaitTime);
					}
				}
				catch (Exception ex)
				{
					Log.Verbose(ex);
				}

				// delay thread count change
				_delayedThreadCountChange = ThreadCountChange.Decrease;
			}
		}

		/// <summary>
		/// Lets the catch below also receive corrupted-state exceptions from the native call, so
		/// they are logged instead of ending the process.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		private static void ClearMemoryFootprint()
		{
			Log.Verbose("Clear ram footprint");
			try
			{
				// Passes this process's handle to the native working-set trim; DecreaseRamUsage
				// calls this before lowering the limit.
				NativeMethods.EmptyWorkingSet(CurrentProcess.Handle);
			}
			catch (Exception ex)
			{
				Log.Error(ex);
			}
		}

		/// <summary>
		/// Raises the working-set limit by ramUsageChange bytes (default 256 MB) while free RAM
		/// stays above 20 percent of total and the new limit stays below 80 percent, then requests
		/// a thread increase unless a decrease is pending, which is cancelled instead.
		/// </summary>
		private static void IncreaseRamUsage(int ramUsageChange = 1024*1024*256 /*256 mb*/)
		{
			Log.Verbose("Increase ram usage");
			// Free RAM in bytes; a zero or negative value skips this block.
			var ramFree = Wrapper.RamFreeMB*1024*1024;
			if (ramFree > 0)
			{
				var ramUsageAllowed = RamAllowedByte.ToInt64();
				// Bytes per MB are scaled and truncated before multiplying; with 16384 MB total,
				// 16384 × 838860 gives a ceiling of about 13107 MB.
				var ramLimitMax = RamCompleteMB*(long) (1024*1024*0.8);
				var ramLimitMin = RamCompleteMB*(long) (1024*1024*0.2);
				var ramUsageChangeTotal = ramUsageAllowed + ramUsageChange;
				// Both limits must hold; e.g. with 16384 MB total, 2000 MB free is under the 20
				// percent floor of 3276 MB, so nothing changes.
				if (ramFree > ramLimitMin && ramUsageChangeTotal < ramLimitMax)
				{
					RamAllowedByte += ramUsageChange;
					Log.ReleaseVerbose("Increase process physical ram limit to {0} MB", RamAllowedByte.ToInt64() / 1024 / 1024);
				}
			}
			// Same two limits as the block above, computed in MB and floating point, applied again
			// with a fresh reading of the current limit.
			if (Wrapper.RamFreeMB > 0)
			{
				if (RamAllowedByte.ToInt64() + ramUsageChange < RamCompleteMB*0.8*1024*1024 &&
				    Wrapper.RamFreeMB > RamCompleteMB*0.2)
				{
					RamAllowedByte += ramUsageChange;
					Log.ReleaseVerbose("Increase process physical ram limit to {0} MB", RamAllowedByte.ToInt64()/1024/1024);
				}
			}
			// delay thread count change
			if (_delayedThreadCountChange == ThreadCountChange.None)
				_delayedThreadCountChange = ThreadCountChange.Increase;
			// cancel thread count change when ram and cpu are different
			if (_delayedThreadCountChange == ThreadCountChange.Decrease)
				_delayedThreadCountChange = ThreadCountChange.None;
		}

		/// <summary>
		/// Trims the working set, lowers the limit by 256 MB only while the result stays above 256
		/// MB (so the current limit must exceed 512 MB), requests a thread decrease and forces a
		/// full garbage collection.
		/// </summary>
		private static void DecreaseRamUsage(int ramUsageChange = 1024*1024*256) // 256 mb
		{
			Log.Info("Decrease ram usage");
			// free ram for other processes
			ClearMemoryFootprint();

			// reduce own process ram amount
			if (RamAllowedByte.ToInt64() - ramUsageChange >
			    1024*1024*256 // lowest 256 mb
				)
			{
				RamAllowedByte -= ramUsageChange;
				Log.ReleaseVerbose("Decrease process physical ram limit to {0} MB", RamAllowedByte.ToInt64()/1024/1024);
			}
			// delay thread count change
			_delayedThreadCountChange = ThreadCountChange.Decrease;

			// cleanup memory
			GC.Collect();
			// Waits for finalizers queued by the collection so their memory can be reclaimed
			// before the next measurement.
			GC.WaitForPendingFinalizers();
		}

		#endregion

		#region Check process

		/// <summary>
		/// Pending thread count direction set by the Increase/Decrease methods and cleared by
		/// ChangeThreadCount; it stays pending across checks while thread changes are not allowed.
		/// </summary>
		private static ThreadCountChange _delayedThreadCountChange = ThreadCountChange.None;
		/// <summary>
		/// Counts Increase requests not yet applied; the thread count rises only after the limit
		/// from user settings is reached.
		/// </summary>
		private static int _increaseThreadCountRequest;

		/// <summary>
		/// Same counter for the upload thread count, with its own limit.
		/// </summary>
		private static int _increaseUploadThreadCountRequest;

		/// <summary>
		/// Applies the pending direction to ThreadCount and UploadThreadCount within the
		/// CoreServiceProxy minimum and maximum, then clears it; with changes not allowed it
		/// returns before clearing, so the direction carries over.
		/// </summary>
		private static void ChangeThreadCount(bool allowThreadCountChanging = false)
		{
			if (!allowThreadCountChanging)
				return;

			if (_delayedThreadCountChange == ThreadCountChange.None)
				return;

			if (_delayedThreadCountChange == ThreadCountChange.Increase &&
				ProcessUtilsSettings.ThreadCount < CoreServiceProxy.MaxThreadCount)
			{
				// With a limit of 3, three Increase requests only count up to 3 and the fourth
				// raises the count by one and resets the counter; a Decrease does not reset it.
				if (_increaseThreadCountRequest >= ProcessUtilsSettings.IncreaseThreadCountRequestLimit)
				{
					ProcessUtilsSettings.ThreadCount++;
					_increaseThreadCountRequest = 0;
					Log.ReleaseVerbose("Increase core service proxy thread count to {0}", ProcessUtilsSettings.ThreadCount);
				}
				else
				{
					_increaseThreadCountRequest++;
				}
			}

			if (_delayedThreadCountChange == ThreadCountChange.Decrease &&
				ProcessUtilsSettings.ThreadCount > CoreServiceProxy.MinThreadCount)
			{
				// Steps by two when that still stays at or above the minimum, else by one; e.g.
				// minimum 1: 5 becomes 3, 2 becomes 1.
				ProcessUtilsSettings.ThreadCount -= ProcessUtilsSettings.ThreadCount > CoreServiceProxy.MinThreadCount + 1 ? 2 : 1;
				Log.ReleaseVerbose("Decrease core service proxy thread count to {0}", ProcessUtilsSettings.ThreadCount);
			}

			if (_delayedThreadCountChange == ThreadCountChange.Increase &&
				ProcessUtilsSettings.UploadThreadCount < CoreServiceProxy.MaxUploadThreadCount)
			{
				if (_increaseUploadThreadCountRequest >= ProcessUtilsSettings.IncreaseUploadThreadCountRequestLimit)
				{
					ProcessUtilsSettings.UploadThreadCount++;
					_increaseUploadThreadCountRequest = 0;
					Log.ReleaseVerbose("Increase upload manager thread count to {0}", ProcessUtilsSettings.UploadThreadCount);
				}
				else
				{
					_increaseUploadThreadCountRequest++;
				}
			}

			if (_delayedThreadCountChange == ThreadCountChange.Decrease &&
				ProcessUtilsSettings.UploadThreadCount > CoreServiceProxy.MinUploadThreadCount)
			{
				ProcessUtilsSettings.UploadThreadCount -=
					ProcessUtilsSettings.UploadThreadCount > CoreServiceProxy.MinUploadThreadCount + 1 ? 2 : 1;
				Log.ReleaseVerbose("Decrease upload manager thread count to {0}", ProcessUtilsSettings.UploadThreadCount);
			}

			// Cleared even when no count changed because a bound was already reached.
			_delayedThreadCountChange = ThreadCountChange.None;
		}

		#endregion

		#region Check shutdown function

		/// <summary>
		/// Serializes CheckShutdown, which may sleep for a minute while holding this lock.
		/// </summary>
		private static readonly object checkShutdownLocker = new object();
		/// <summary>
		/// Starts in the past so the first call measures.
		/// </summary>
		private static DateTime lastCheckShutdown = DateTime.Now.AddMinutes(-1);
		/// <summary>
		/// Returned unchanged to callers inside the 15 second window.
		/// </summary>
		private static bool _lastCheckShutdownResult;

		/// <summary>
		/// Captures ram and cpu overflow and decides to shut down process
		/// </summary>
		/// <param name="noShutdown"></param>
		/// <returns></returns>
		public static bool CheckShutdown(bool noShutdown = false)
		{
			lock (checkShutdownLocker)
			{
				// A call within 15 seconds of the last measured call returns the cached answer
				// without measuring.
				if (lastCheckShutdown > DateTime.Now.AddSeconds(-15))
					return _lastCheckShutdownResult;
				lastCheckShutdown = DateTime.Now;

				// Needed because CheckShutdown can be called directly, not only through
				// CheckProcess.
				LoadUserLimits();

				// If absolute ram usage to high
				if (CheckRamShutdown())
				{
					// decrease ram usage
					DecreaseRamUsage();
					// Gives the reduction time to take effect before the next check; RAM is judged
					// three times with up to two reductions, so this path can block about 60
					// seconds.
					System.Threading.Thread.Sleep((int) TimeSpan.FromSeconds(30).TotalMilliseconds);

					// Double check
					if (CheckRamShutdown())
					{
						// decrease ram usage
						DecreaseRamUsage();
						System.Threading.Thread.Sleep((int) TimeSpan.FromSeconds(30).TotalMilliseconds);

						if (CheckRamShutdown())
						{
							Log.Warning("Ram usage is over {0} %", ProcessUtilsSettings.ShutdownRamUsagePercent);
							try
							{
								// Persists the state so other processes see the throttle action
								// and which services may keep running; saving failures are only
								// logged.
								var config = ApplicationSettings.Load();
								config.ThrottleAction = ProcessUtilsSettings.ThrottleAction;
								// With noShutdown set both flags become true; otherwise the other
								// services inherit the previous core flag and the core is marked
								// as not allowed to run.
								config.OtherServicesAllowedToRun = noShutdown || config.CoreAllowedToRun; 
								config.CoreAllowedToRun = noShutdown;
								config.ThreadCount = ProcessUtilsSettings.ThreadCount;
								config.UploadThreadCount = ProcessUtilsSettings.UploadThreadCount;
								config.LastRessourcesCheck = DateTime.Now;
								ApplicationSettings.Save(config, "ProcessUtils", true);
							}
							catch (Exception ex)
							{
								Log.Verbose(ex);
							}

							// True tells the caller to shut down; with noShutdown the overload is
							// reported as false.
							_lastCheckShutdownResult = !noShutdown;
							return _lastCheckShutdownResult;
						}
					}
				}

				// If absolute cpu usage to high
				if (CheckCPUShutdown())
				{
					// decrease cpu usage
					DecreaseCpuUsage();
					System.Threading.Thread.Sleep((int) TimeSpan.FromSeconds(30).TotalMilliseconds);

					// Double check
					if (CheckCPUShutdown())
					{
						// decrease cpu usage
						DecreaseCpuUsage();
						System.Threading.Thread.Sleep((int) TimeSpan.FromSeconds(30).TotalMilliseconds);

						if (CheckCPUShutdown())
						{
							Log.Warning("CPU usage is over {0} %", ProcessUtilsSettings.ShutdownRamUsagePercent);

							_lastCheckShutdownResult = !noShutdown;
							return _lastCheckShutdownResult;
						}
					}
				}

				// Reached when no check stayed positive three times in a row, including a RAM
				// overload that recovered before the CPU checks.
				_lastCheckShutdownResult = false;
				return _lastCheckShutdownResult;
			}
		}

		/// <summary>
		/// True only when both the free RAM percentage and the absolute free MB are below their
		/// shutdown limits; e.g. limits 95 and 500: 3 percent and 400 MB free is true, 3 percent
		/// and 600 MB is false.
		/// </summary>
		private static bool CheckRamShutdown()
		{
			var ramFreePercent = RamFreePercent;
			// A negative percent cannot be judged and never triggers a shutdown.
			if (ramFreePercent < 0)
				return false;

			var shutdown = ramFreePercent < 100 - ProcessUtilsSettings.ShutdownRamUsagePercent &&
			               Wrapper.RamFreeMB < ProcessUtilsSettings.ShutdownRamUsageAbsolut;

			if (shutdown)
			{
				// Records the usage at the moment of the decision for later reporting.
				ProcessUtilsSettings.RamOnCoreShutdown = 100 - ramFreePercent;
				ProcessUtilsSettings.CpuOnCoreShutdown = Wrapper.CpuUsage;
			}

			return shutdown;
		}

		/// <summary>
		/// Compares the CPU usage against ProcessUtilsSettings.ShutdownRamUsagePercent; a negative
		/// reading never triggers a shutdown.
		/// </summary>
		private static bool CheckCPUShutdown()
		{
			var cpuUsage = Wrapper.CpuUsage;
			if (cpuUsage < 0)
				return false;
			var shutdown = cpuUsage > ProcessUtilsSettings.ShutdownRamUsagePercent;

			if (shutdown)
			{
				ProcessUtilsSettings.RamOnCoreShutdown = 100 - RamFreePercent;
				ProcessUtilsSettings.CpuOnCoreShutdown = cpuUsage;
			}

			return shutdown;
		}

		/// <summary>
		/// Classifies current usage into one ThrottleType, with decreases taking priority over
		/// increases; e.g. CPU 50 with a limit of 80 is below 60, so CPU may increase, and RAM use
		/// 90 above a limit of 85 still makes the result RamDecrease.
		/// </summary>
		private static ThrottleType IsNeedToThrottle()
		{
			var increaseCpu = false;
			var increaseRam = false;
			var decreaseCpu = false;
			var decreaseRam = false;
			var cpuUsage = Wrapper.CpuUsage;
			var ramUsage = RamUsagePercent;

			// Above the second, higher CPU limit RAM is also reduced, giving BothDecrease; e.g.
			// limits 80 and 85 with CPU at 90.
			if (cpuUsage > ProcessUtilsSettings.MaxCpuUsagePercentAllowed)
			{
				decreaseCpu = true;
				if (cpuUsage > ProcessUtilsSettings.MaxCpuUsagePercentAllowedDecreaseThreads)
					decreaseRam = true;
			}
			else if (cpuUsage < ProcessUtilsSettings.MaxCpuUsagePercentAllowed*0.75)
			{
				// Only below three quarters of the limit, so usage between 75 and 100 percent of
				// it changes nothing.
				increaseCpu = true;
			}

			// A negative RAM value skips both RAM rules; an increase is also suppressed while CPU
			// is being decreased.
			if (ramUsage >= 0 && ramUsage > ProcessUtilsSettings.MaxRamUsagePercentAllowed)
				decreaseRam = true;
			else if (ramUsage >= 0 && ramUsage < ProcessUtilsSettings.MinRamUsagePercentShould && !decreaseCpu)
				increaseRam = true;

			if (decreaseCpu && decreaseRam)
				return ThrottleType.BothDecrease;
			if (decreaseRam)
				return ThrottleType.RamDecrease;
			if (decreaseCpu)
				return ThrottleType.CpuDecrease;
			if (increaseCpu && increaseRam)
				return ThrottleType.BothIncrease;
			if (increaseRam)
				return ThrottleType.RamIncrease;
			if (increaseCpu)
				return ThrottleType.CpuIncrease;
			return ThrottleType.Nothing;
		}

		#endregion

		#region Resources shutdown

		/// <summary>
		/// Starts an hour in the past so the first call measures.
		/// </summary>
		private static DateTime lastCheckProcess = DateTime.Now.AddHours(-1);
		/// <summary>
		/// Returned unchanged to calls inside the 15 second window.
		/// </summary>
		private static ThrottleType lastThrottleType = ThrottleType.Nothing;
		private static readonly object checkProcessLocker = new object();

		/// <summary>
		/// Runs at most once per 15 seconds; calls inside that window return the previous result
		/// without measuring. A shutdown stops and kills the suite's services, including processes
		/// sharing this executable's directory, so a caller in one of those processes may not survive
		/// the call.
		/// </summary>
		public static ThrottleType CheckProcess(bool allowThreadCountChanging = false, bool noShutdown = false)
		{
			lock (checkProcessLocker)
			{
				#region Wait some seconds

				var waitSeconds = 15;
				if (lastCheckProcess > DateTime.Now.AddSeconds(-1 * waitSeconds))
					return lastThrottleType;
				lastCheckProcess = DateTime.Now;

				#endregion

				LoadUserLimits();

				// Set by LoadUserLimits; with a manual thread count, no shutdown or throttling
				// ever happens here.
				if (!ProcessUtilsSettings.AllowCheckProcess)
					return ThrottleType.Nothing;

				#region Check for Ram and Cpu shutdown

				// May block for about a minute per overload; it keeps its own 15 second cache,
				// separate from this method's.
				if (CheckShutdown(noShutdown))
				{
					Log.Warning("Initiate core shutdown");
					// Init upload process
					try
					{
						// Set first so calls within the next 15 seconds also report ShutdownCore,
						// even when saving fails.
						lastThrottleType = ThrottleType.ShutdownCore;
						var config = ApplicationSettings.Load();
						config.ThrottleAction = ThrottleType.ShutdownCore;
						config.OtherServicesAllowedToRun = config.CoreAllowedToRun;
						config.CoreAllowedToRun = false;
						config.ThreadCount = ProcessUtilsSettings.ThreadCount;
						config.UploadThreadCount = ProcessUtilsSettings.UploadThreadCount;
						config.LastRessourcesCheck = DateTime.Now;
						ApplicationSettings.Save(config, "ProcessUtils", true);
					}
					catch (Exception ex)
					{
						Log.Verbose(ex);
					}

					try
					{
						// stop attached order service
						OrderServiceProxy.Stop(UnicornInstance.InstanceName);
						Log.Info("Order service successfully stopped");
					}
					catch (Exception ex)
					{
						Log.Warning("Exception on stopping order service {0}", ex.Message);
						Log.Warning(ex);
					}
					// Each named service is first stopped through its proxy and then any leftover
					// process of that name in this directory is killed; failures are logged as
					// warnings and the sequence goes on.
					ExceptionUtils.DoCatched(() => KillProcesses("OrderService"), false /* doNotThrowException*/, Log.LogLevel.Warning);

					try
					{
						// stop attached deletion service
						DeletionServiceProxy.Stop(UnicornInstance.InstanceName);
						Log.Info("Deletion service successfully stopped");
					}
					catch (Exception ex)
					{
						Log.Warning("Exception on stopping deletion service {0}", ex.Message);
						Log.Warning(ex);
					}
					ExceptionUtils.DoCatched(() => KillProcesses("DeletionService"), false /* doNotThrowException*/, Log.LogLevel.Warning);


					try
					{
						// stop stock service
						StockServiceProxy.Stop(UnicornInstance.InstanceName);
						Log.Info("Stock service successfully stopped");
					}
					catch (Exception ex)
					{
						Log.Warning("Exception on stopping stock service {0}", ex.Message);
						Log.Warning(ex);
					}
					ExceptionUtils.DoCatched(() => KillProcesses("StockService"), false /* doNotThrowException*/, Log.LogLevel.Warning);

					// stop main application
					try
					{
						CoreServiceProxy.Stop(UnicornInstance.InstanceName);
						Log.Info("Core service successfully stopped");
					}
					catch (Exception ex)
					{
						Log.Warning("Exception on stopping core service {0}", ex.Message);
						Log.Warning(ex);
					}
					ExceptionUtils.DoCatched(() => KillProcesses("Core"), false /* doNotThrowException*/, Log.LogLevel.Warning);

					try
					{
						// stop wawi service
						WawiServiceProxy.Stop(UnicornInstance.InstanceName);
						Log.Info("Wawi service successfully stopped");
					}
					catch (Exception ex)
					{
						Log.Warning("Exception on stopping wawi service {0}", ex.Message);
						Log.Warning(ex);
					}
					ExceptionUtils.DoCatched(() => KillProcesses("WawiService"), false /* doNotThrowException*/, Log.LogLevel.Warning);

					#region Stop update

					try
					{
						// stop update service
						UpdateServiceProxy.Stop(UnicornInstance.InstanceName);
						Log.Info("Update service successfully stopped");
					}
					catch (Exception ex)
					{
						Log.Warning("Exception on stopping update service {0}", ex.Message);
						Log.Warning(ex);
					}
					ExceptionUtils.DoCatched(() => KillProcesses("Updater"), false /* doNotThrowException*/, Log.LogLevel.Warning);
					ExceptionUtils.DoCatched(() => KillProcesses("UpdateService"), false /* doNotThrowException*/, Log.LogLevel.Warning);

					#endregion

					try
					{
						// stop ressources service
						RessourcesServiceProxy.Stop(UnicornInstance.InstanceName);
						Log.Info("Ressources service successfully stopped");
					}
					catch (Exception ex)
					{
						Log.Warning("Exception on stopping ressources service {0}", ex.Message);
						Log.Warning(ex);
					}
					ExceptionUtils.DoCatched(() => KillProcesses("RessourcesService"), false /* doNotThrowException*/, Log.LogLevel.Warning);

					// kill all related processes
					KillProcesses("Draderel");
					// Final sweep without exclusions; each name with matches can take up to 7.5
					// seconds in KillProcesses, and names repeated from above are cleared again.
					KillProcesses("Updater");
					KillProcesses("Logistican");
					KillProcesses("LogViewer");
					KillProcesses("HeidiSQL");
					KillProcesses("heidisql");
					KillProcesses("prnthlpr");
					KillProcesses("SumatraPDF");

					KillProcesses("OrderService");
					KillProcesses("Core");
					KillProcesses("UpdateService");
					KillProcesses("StockService");
					KillProcesses("DeletionService");
					KillProcesses("WawiService");
					KillProcesses("RessourcesService");
				
					return ThrottleType.ShutdownCore;
				}

				#endregion

				#region How throttle?

				// Stored in the shared settings so the Increase/Decrease methods and the saved
				// config use the same action.
				ProcessUtilsSettings.ThrottleAction = IsNeedToThrottle();

				if (ProcessUtilsSettings.ThrottleAction == ThrottleType.Nothing)
				{
					// The window restarts from the end of the work, which may have included
					// CheckShutdown's waits.
					lastThrottleType = ProcessUtilsSettings.ThrottleAction;
					lastCheckProcess = DateTime.Now;
					try
					{
						var config = ApplicationSettings.Load();
						config.ThrottleAction = ThrottleType.Nothing;
						config.OtherServicesAllowedToRun = true;
						config.CoreAllowedToRun = true;
						config.ThreadCount = ProcessUtilsSettings.ThreadCount;
						config.UploadThreadCount = ProcessUtilsSettings.UploadThreadCount;
						config.LastRessourcesCheck = DateTime.Now;
						ApplicationSettings.Save(config, "ProcessUtils", true);
					}
					catch (Exception ex)
					{
						Log.Verbose(ex);
					}
					return ThrottleType.Nothing;
				}

				#endregion

				Log.Verbose("CheckProcess result: {0}", ProcessUtilsSettings.ThrottleAction);
				// Check ThrottleType from ProcessUtils: ressources Check
			
				switch (ProcessUtilsSettings.ThrottleAction)
				{
					#region Once

					// Each action maps to one or two adjustment methods; for both-way actions RAM
					// runs before CPU, so its thread request comes first.
					case ThrottleType.CpuIncrease:
						IncreaseCpuUsage();
						break;
					case ThrottleType.RamIncrease:
						IncreaseRamUsage();
						break;
					case ThrottleType.BothIncrease:
						IncreaseRamUsage();
						IncreaseCpuUsage();
						break;
					case ThrottleType.CpuDecrease:
						DecreaseCpuUsage();
						break;
					case ThrottleType.RamDecrease:
						DecreaseRamUsage();
						break;
					case ThrottleType.BothDecrease:
						DecreaseRamUsage();
						DecreaseCpuUsage();
						break;

					#endregion

					// Both values have already returned earlier in this method, so they are not
					// expected here.
					case ThrottleType.Nothing:
					case ThrottleType.ShutdownCore:
						// Should not be here
						throw new Exception("I should not be here");
					default:
						throw new ArgumentOutOfRangeException();
				}

				// Applies the direction left by the adjustment methods above; nothing changes
				// unless the caller allows it.
				ChangeThreadCount(allowThreadCountChanging);

				// Copy result for next check
				lastThrottleType = ProcessUtilsSettings.ThrottleAction;
				lastCheckProcess = DateTime.Now;

				#region Save Config to local file

				try
				{
					var config = ApplicationSettings.Load();
					// The file is only written when its stored check time is at least 15 seconds
					// old, limiting writes when several callers run checks.
					if (config.LastRessourcesCheck <= DateTime.Now.AddSeconds(-15))
					{
						config.ThrottleAction = ProcessUtilsSettings.ThrottleAction;
						config.OtherServicesAllowedToRun = true;
						config.CoreAllowedToRun = true;
						config.ThreadCount = ProcessUtilsSettings.ThreadCount;
						config.UploadThreadCount = ProcessUtilsSettings.UploadThreadCount;
						config.LastRessourcesCheck = DateTime.Now;
						ApplicationSettings.Save(config, "ProcessUtils", true);
					}
				}
				catch (Exception ex)
				{
					Log.Verbose(ex);
				}

				#endregion

				return ProcessUtilsSettings.ThrottleAction;
			}
		}

		#endregion

		#region Functions

		/// <summary>
		/// Strips ".exe", "*32" and "*64" anywhere in the name before looking it up; an empty or
		/// blank name, or a lookup failure, gives false.
		/// </summary>
		public static bool IsProcessRunning(string processName)
		{
			if (String.IsNullOrEmpty(processName) || String.IsNullOrEmpty(processName.Trim()))
				return false;

			// Remove all file ending
			processName = processName.Replace(".exe", String.Empty).Replace("*32", String.Empty).Replace("*64", String.Empty).Trim();

			try
			{
				if (Process.GetProcessesByName(processName).Length > 0)
					return true;
			}
			catch (Exception ex)
			{
				Log.Warning(ex);
			}
			return false;
		}

		/// <summary>
		/// Core Proxy, Logistician, HeidiSQL, prnthlpr
		/// </summary>
		public static void KillAllUnicornProcesses(bool insteadOfThisOne = false)
		{
			// Left empty when excluding the current process fails, so it is then killed too if it
			// matches.
			var exclusionIds = new List<int>();
			try
			{
				if (insteadOfThisOne)
				{
					var thisOne = Process.GetCurrentProcess();
					if (thisOne.Id > 0)
						exclusionIds.Add(thisOne.Id);
				}
			}
			catch
			{
	// ignored
			}

			// Only processes started from this executable's directory are affected, as
			// KillProcesses filters by path.
			KillProcesses("Draderel", exclusionIds);
			KillProcesses("Core", exclusionIds);
			KillProcesses("UpdateService", exclusionIds);
			KillProcesses("Logistican", exclusionIds);
			KillProcesses("LogViewer", exclusionIds);
			KillProcesses("HeidiSQL", exclusionIds);
			KillProcesses("heidisql", exclusionIds);
			KillProcesses("prnthlpr", exclusionIds);
			KillProcesses("SumatraPDF", exclusionIds);
			KillProcesses("Updater", exclusionIds);
			KillProcesses("OrderService", exclusionIds);
			KillProcesses("StockService", exclusionIds);
			KillProcesses("DeletionService", exclusionIds);
			KillProcesses("WawiService", exclusionIds);
			KillProcesses("RessourcesService", exclusionIds);
		}

		/// <summary>
		/// Kills processes with this name from this executable's directory except the current one.
		/// </summary>
		public static bool KillAllProcessesButMyself(string name)
		{
			if (name == null)
				throw new ArgumentNullException("name");

			try
			{
				var exclusionIds = new List<int>();
				exclusionIds.Add(Process.GetCurrentProcess().Id);
				KillProcesses(name, exclusionIds);
				return true;
			}
			catch (Exception)
			{
// ignored
			}
			// False only when an exception escapes; KillProcesses logs its own failures, so true
			// does not prove that anything was killed.
			return false;
		}

		/// <summary>
		/// Closes, then kills, then closes and kills again matching processes from this
		/// executable's directory that are not excluded, waiting 2.5 seconds and listing them again
		/// between rounds; an empty name returns at once.
		/// </summary>
		public static void KillProcesses(string processName, List<int> exclusionIds = null)
		{
			if (processName.IsNullOrEmpty())
				return;

			// Remove all file ending
			processName =
				processName.Replace(".exe", String.Empty).Replace("*32", String.Empty).Replace("*64", String.Empty).Trim();

			// This process path (to avoid nasty processes)
			var thisProcess = Process.GetCurrentProcess();
			// Only processes started from this executable's directory are touched, so processes from
			// other installations with the same name survive.
			var thisProcessPath = Path.GetDirectoryName(thisProcess.MainModule?.FileName);
			// Without a readable own path nothing is killed, since the directory filter could not
			// be applied.
			if (thisProcessPath.IsNullOrEmpty())
				return;

			if (exclusionIds == null)
				exclusionIds = new List<int>();

			try
			{
				// Any exception here or in a later round, such as one from reading MainModule of a
				// process that cannot be inspected, ends the whole attempt and is logged.
				var localProcesses =
					Process.GetProcessesByName(processName)
						.Where(p => p.MainModule != null &&
									Path.GetDirectoryName(p.MainModule.FileName).Equals(thisProcessPath, StringComparison.OrdinalIgnoreCase)
									&& !exclusionIds.Contains(p.Id))
						.ToList();


				// try standard close processes
				foreach (var p in localProcesses)
					p.CloseMainWindow();

				// The wait and second listing only happen when there were matches, so an empty
				// result returns almost immediately.
				if (localProcesses.Count > 0)
				{
					System.Threading.Thread.Sleep(2500);
					localProcesses =
						Process.GetProcessesByName(processName)
							.Where(
								p =>
									p.MainModule != null &&
									Path.GetDirectoryName(p.MainModule.FileName).Equals(thisProcessPath, StringComparison.OrdinalIgnoreCase)
									&& !exclusionIds.Contains(p.Id))
							.ToList();
				}

				foreach (var p in localProcesses)
				{
					// Skips processes that already exited after the close request or the wait.
					if (!p.HasExited)
						p.Kill();
				}

				if (localProcesses.Count > 0)
				{
					System.Threading.Thread.Sleep(2500);
					localProcesses =
						Process.GetProcessesByName(processName)
							.Where(
								p =>
									p.MainModule != null &&
									Path.GetDirectoryName(p.MainModule.FileName).Equals(thisProcessPath, StringComparison.OrdinalIgnoreCase)
									&& !exclusionIds.Contains(p.Id))
							.ToList();
				}

				// A second round of close requests and kills for processes that survived the
				// first.
				foreach (var p in localProcesses)
					p.CloseMainWindow();

				if (localProcesses.Count > 0)
				{
					System.Threading.Thread.Sleep(2500);
					localProcesses =
						Process.GetProcessesByName(processName)
							.Where(
								p =>
									p.MainModule != null &&
									Path.GetDirectoryName(p.MainModule.FileName).Equals(thisProcessPath, StringComparison.OrdinalIgnoreCase)
									&& !exclusionIds.Contains(p.Id))
							.ToList();
				}

				foreach (var p in localProcesses)
				{
					if (!p.HasExited)
						p.Kill();
				}
			}
			catch (Exception ex)
			{
				// Logged at Info level only; the caller is not told of the failure.
				Log.Info("Could not properly kill process {0}: {1}", processName, ex);
			}
		}

		/// <summary>
		/// True when total RAM and this process's maximum working set can both be read and are
		/// positive; any exception gives false.
		/// </summary>
		public static bool IsAvailable()
		{
			// Check process Memory usage availability
			try
			{
				// A failure of the Lazy factory is cached, so once this fails it keeps failing.
				if (RamCompleteMB <= 0)
					return false;
			}
			catch
			{
				return false;
			}

			// check Process CPU usage availability
			try
			{
				if (CurrentProcess.MaxWorkingSet.ToInt64() <= 0)
					return false;
			}
			catch
			{
				return false;
			}

			return true;
		}

		#endregion
	}
}

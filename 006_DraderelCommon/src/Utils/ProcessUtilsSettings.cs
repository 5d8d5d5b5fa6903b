using System.Threading;

namespace Draderel.Common.Utils
{
    /// <summary>
    /// The resource limits and the current state of the resource check (ProcessUtils.CheckProcess)
    /// for this process: the limits come from ApplicationSettings, the thread counts start at the
    /// counts of CoreServiceProxy and follow the throttling.
    /// </summary>
    public static partial class ProcessUtilsSettings
    {
        public const long MaxCpuUsagePercentAllowedMinPossible = 50;
        public const long MaxCpuUsagePercentAllowedDecreaseThreadsMinPossible = 60;
        public const long MinRamUsagePercentShouldMinPossible = 30;
        public const long ShutdownRamUsageAbsolutMinPossible = 250;
        public const long ShutdownRamUsagePercentMaxPossible = 99;

        private static int? _threadCount;
        private static int? _uploadThreadCount;

        /// <summary>
        /// False when a manual thread count is set, then the check changes nothing.
        /// </summary>
        public static bool AllowCheckProcess { get; set; } = true;

        public static long MaxCpuUsagePercentAllowed { get; set; } = 80;
        public static long MaxCpuUsagePercentAllowedDecreaseThreads { get; set; } = 90;
        public static long MinRamUsagePercentShould { get; set; } = 60;
        public static long MaxRamUsagePercentAllowed { get; set; } = 80;
        public static long ShutdownRamUsagePercent { get; set; } = 95;
        public static long ShutdownRamUsageAbsolut { get; set; } = 1500;
        public static int IncreaseThreadCountRequestLimit { get; set; } = 5;
        public static int IncreaseUploadThreadCountRequestLimit { get; set; } = 5;

        /// <summary>
        /// Milliseconds CheckAndThrottleCPU pauses the calling thread; raised while the CPU is
        /// too busy.
        /// </summary>
        public static int CpuThrottleWaitTime { get; set; }

        /// <summary>
        /// The result of the last resource check.
        /// </summary>
        public static ThrottleType ThrottleAction { get; set; } = ThrottleType.Nothing;

        /// <summary>
        /// CPU and RAM usage (percent) when the core was last shut down for lack of resources.
        /// </summary>
        public static float CpuOnCoreShutdown { get; set; }
        public static float RamOnCoreShutdown { get; set; }

        public static int ThreadCount
        {
            get => _threadCount ?? (int)(_threadCount = CoreServiceProxy.ThreadCount);
            set => _threadCount = value;
        }

        public static int UploadThreadCount
        {
            get => _uploadThreadCount ?? (int)(_uploadThreadCount = CoreServiceProxy.UploadThreadCount);
            set => _uploadThreadCount = value;
        }

        /// <summary>
        /// Lets long loops give way to the rest of the machine: pauses for CpuThrottleWaitTime
        /// milliseconds (the checks raise it while the CPU is too busy and lower it again).
        /// </summary>
        public static void CheckAndThrottleCPU()
        {
            var wait = CpuThrottleWaitTime;
            if (wait > 0)
            {
                Thread.Sleep(wait);
            }
        }
    }
}

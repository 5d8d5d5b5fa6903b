using System;
using System.Diagnostics;
using Microsoft.VisualBasic.Devices;

namespace Draderel.Common.Utils
{
    /// <summary>
    /// Readings of the machine's free memory and processor load.
    /// </summary>
    public static partial class Wrapper
    {
        private static readonly object CounterLock = new object();
        private static PerformanceCounter _cpuCounter;

        /// <summary>
        /// Free physical memory in MB; -1 when it cannot be read.
        /// </summary>
        public static long RamFreeMB
        {
            get
            {
                try
                {
                    return (long)(new ComputerInfo().AvailablePhysicalMemory / (1024 * 1024));
                }
                catch (Exception)
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Processor load of the whole machine in percent (since the previous reading); -1 when
        /// it cannot be read.
        /// </summary>
        public static float CpuUsage
        {
            get
            {
                lock (CounterLock)
                {
                    try
                    {
                        if (_cpuCounter == null)
                        {
                            _cpuCounter = new PerformanceCounter("Processor", "% Processor Time", "_Total");
                            _cpuCounter.NextValue();
                            System.Threading.Thread.Sleep(250);
                        }
                        return _cpuCounter.NextValue();
                    }
                    catch (Exception)
                    {
                        return -1f;
                    }
                }
            }
        }
    }
}

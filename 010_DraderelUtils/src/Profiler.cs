using System;
using System.Diagnostics;

namespace Draderel.Utils
{
    /// <summary> Runs a function and measures how long it took. </summary>
    public static class Profiler
    {
        /// <summary> What a profiled function returned and how long it ran. </summary>
        public class ReturnInfo<T>
        {
            public T ReturnValue { get; }
            public TimeSpan Time { get; }

            public ReturnInfo(T returnValue, TimeSpan time)
            {
                ReturnValue = returnValue;
                Time = time;
            }
        }

        /// <summary> Runs the function; an exception it throws passes through unmeasured. </summary>
        public static ReturnInfo<T> Profile<T>(Func<T> function)
        {
            var stopwatch = Stopwatch.StartNew();
            var value = function();
            stopwatch.Stop();
            return new ReturnInfo<T>(value, stopwatch.Elapsed);
        }
    }
}

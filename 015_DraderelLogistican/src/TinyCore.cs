/*
 * Queues a logistics check every second on a single-worker TinyTaskExecutor. Start applies the
 * export template setting, then starts the executor and its repeating timer. Stop does nothing
 * unless Start ran, and shuts the executor down before stopping and disposing the timers.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using Draderel;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Logistican;

namespace Draderel.Logistican
{
    public class TinyCore
    {
        private const int LogistikerIntervall = 1000;
        private readonly List<Timer> timers = new List<Timer>();
        private TinyTaskExecutor executorLogistican;
        private bool started;

        public void Start()
        {
            started = true;

            CreateExportVorlage();

            executorLogistican = new TinyTaskExecutor(string.Format("ExecutorRemoteLogistican-{0}", new Random().Next()), 1);
            executorLogistican.StartUp();
            // AddTask skips a task equal to one still queued or running, so a tick adds nothing
            // while such a check is pending.
            AddTimer(LogistikerIntervall, () => { executorLogistican.AddTask(new TaskCheckLogistican()); });
        }

        public void Stop()
        {
            if (!started) return;
            try
            {
                // A tick that fires between this call and the timer stop reaches AddTask after the
                // executor's interrupted flag is set, so it adds nothing.
                executorLogistican.Shutdown();

                foreach (Timer timer in timers)
                {
                    ExceptionUtils.DoCatched(() => { timer.Stop(); }, false, Log.LogLevel.Verbose);
                    ExceptionUtils.DoCatched(() => { timer.Close(); }, false, Log.LogLevel.Verbose);
                    ExceptionUtils.DoCatched(() => { timer.Dispose(); }, false, Log.LogLevel.Verbose);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A non-positive interval creates no timer. Otherwise Elapsed runs the action on a
        /// thread-pool thread each interval until stopped, and executeNow also runs it once
        /// straight away on a new thread.
        /// </summary>
        private void AddTimer(int intervall, System.Action action, bool executeNow = false)
        {
            if (intervall > 0)
            {
                Timer timer = new Timer(intervall) {AutoReset = true};
                timer.Elapsed += (sender, args) => { action(); };
                timers.Add(timer);
                timer.Start();
                if (executeNow)
                    new System.Threading.Thread(() => { action(); }).Start();
            }
        }

        private void CreateExportVorlage()
        {
            try
            {
                TaskCheckLogistican.SetExportForWorkplace();
            }
            catch (Exception e)
            {
                Log.Error("Error on set exportvorlage");
                Log.Error(e);
            }
        }
    }
}

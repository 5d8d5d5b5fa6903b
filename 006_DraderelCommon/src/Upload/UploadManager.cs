using System;
using System.Threading;

namespace Draderel.Common.Upload
{
    /// <summary>
    /// Shares the upload bandwidth among the upload tasks of the process: at most ThreadCount
    /// uploads run at once, and with an upload speed set, each upload is paced to that speed.
    /// </summary>
    public static partial class UploadManager
    {
        private static SemaphoreSlim _slots = new SemaphoreSlim(3, 3);

        public static int ThreadCount { get; private set; } = 3;

        /// <summary>
        /// Upload speed in kB/s; 0 means unlimited.
        /// </summary>
        public static long UpSpeed { get; private set; }

        public static void Init(int threadCount, long upSpeed)
        {
            ThreadCount = Math.Max(1, threadCount);
            UpSpeed = Math.Max(0, upSpeed);
            _slots = new SemaphoreSlim(ThreadCount, ThreadCount);
        }

        /// <summary>
        /// Runs the task in one of the upload slots: writes it chunk by chunk until it is finished.
        /// </summary>
        public static void Run(IUploadTask task)
        {
            var slots = _slots;
            slots.Wait();
            try
            {
                const int chunk = 64 * 1024;
                while (!task.Finished)
                {
                    var started = DateTime.Now;
                    if (!task.Write(chunk))
                    {
                        break;
                    }
                    if (UpSpeed > 0)
                    {
                        var due = TimeSpan.FromSeconds(chunk / 1024.0 / UpSpeed) - (DateTime.Now - started);
                        if (due > TimeSpan.Zero)
                        {
                            Thread.Sleep(due);
                        }
                    }
                }
                task.Finish();
            }
            catch (Exception e)
            {
                task.HandleExeption(e);
            }
            finally
            {
                slots.Release();
            }
        }
    }
}

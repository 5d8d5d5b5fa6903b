using System;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Common.Upload
{
    /// <summary>
    /// Several upload tasks run one after another as one task: Write writes the first unfinished
    /// task and finishes it once it is written. The link is finished when every task is.
    /// </summary>
    public class LinkedUploadTask : IUploadTask
    {
        private readonly IUploadTask _task;
        private readonly LinkedUploadTask _next;

        private LinkedUploadTask(IUploadTask task, LinkedUploadTask next)
        {
            _task = task;
            _next = next;
        }

        /// <summary>
        /// Links the tasks in their order.
        /// </summary>
        public static LinkedUploadTask LinkNodes<T>(IEnumerable<T> tasks) where T : IUploadTask
        {
            LinkedUploadTask link = null;
            foreach (var task in tasks.Reverse())
            {
                link = new LinkedUploadTask(task, link);
            }
            return link;
        }

        public bool Finished => _task.Finished && (_next == null || _next.Finished);

        public bool Write(int bytes)
        {
            if (_task.Finished)
            {
                return _next == null || _next.Write(bytes);
            }
            var written = _task.Write(bytes);
            if (_task.Finished)
            {
                _task.Finish();
            }
            return written;
        }

        public IUploadTask Finish()
        {
            return this;
        }

        /// <summary>
        /// A failure ends the run, so every task not yet finished gets it.
        /// </summary>
        public IUploadTask HandleExeption(Exception e)
        {
            if (!_task.Finished)
            {
                _task.HandleExeption(e);
            }
            _next?.HandleExeption(e);
            return this;
        }

        public void OnCreate()
        {
            UploadManager.Run(this);
        }

        public void OnDestroy()
        {
            Dispose();
        }

        public void Dispose()
        {
            _task.Dispose();
            _next?.Dispose();
        }
    }
}

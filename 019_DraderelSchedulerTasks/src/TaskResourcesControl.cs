/*
 * Holds an Action<bool> callback, onCheckProcess, for other code to read or invoke, while its own
 * DoWork does no work.
 */
using System;
using Draderel.Common.Logging;
using Draderel.Scheduler.Executor;

namespace Draderel.Scheduler.Tasks
{
    public class TaskResourcesControl : Task
    {
        private const string CurrentTaskName = "TaskResourcesControl";

        public Action<bool> onCheckProcess { get; set; }

        public TaskResourcesControl(Action<bool> onCheckProcess)
        {
            this.onCheckProcess = onCheckProcess;
            TaskIdentifierName = CurrentTaskName;
        }

        /// <summary>
        /// Always returns 0, so a run never reports any work done.
        /// </summary>
        protected override int DoWork()
        {
            return 0;
        }

        public override void OnCreate()
        {
            Log.Verbose("TaskResourcesControl.OnCreate()");
        }

        public override void OnDestroy()
        {
            Log.Verbose("TaskResourcesControl.OnDestroy()");
        }
    }
}

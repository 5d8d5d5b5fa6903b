/*
 * A placeholder task that logs its Action string when it runs, returns 0 from DoWork, and logs its
 * create and destroy lifecycle calls at verbose level.
 */
using System;
using Draderel.Common.Logging;
using Draderel.Scheduler.Executor;

namespace Draderel.Scheduler.Tasks
{
    public class DummyTask : Task
    {
        private const string CurrentTaskName = "DummyTask";

        public string Action { get; set; }

        protected override int DoWork()
        {
            Log.Method(Action);
            return 0;
        }
        public override void OnCreate()
        {
            Log.Verbose($"{nameof(DummyTask)}.{nameof(OnCreate)}()");
        }
        public override void OnDestroy()
        {
            Log.Verbose($"{nameof(DummyTask)}.{nameof(OnDestroy)}()");
        }
    }
}

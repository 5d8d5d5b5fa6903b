/*
 * Runs queued Task objects on a pool of worker threads and records each added task in a database.
 * The constructor creates the workers unstarted and launches an inactivity monitor, then StartUp
 * starts the workers. AddTask saves a task and appends it to the list, and each worker repeatedly
 * claims a random unclaimed task, runs it and removes it. ModifyWorkerCount grows or shrinks the
 * pool in small steps. Shutdown stops polling, joins the workers and interrupts what remains, and
 * the monitor interrupts tasks the database shows as stale. The task and worker lists are guarded
 * by static locks, so every executor instance contends on the same two locks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Scheduler.Tasks;
using Draderel.Utils;
using Timer = System.Timers.Timer;

namespace Draderel.Scheduler.Executor
{
    public class TaskExecutor
    {
        /// <summary>
        /// Executor name, used in worker thread names, in log lines and as the executor label
        /// passed to Task.Save.
        /// </summary>
        private readonly string _name;

        /// <summary>
        /// Holds both waiting and running tasks: a task with a null Worker is waiting, and one with
        /// a Worker set is claimed. Guarded by TasksLocker.
        /// </summary>
        private readonly List<Task> _tasks = new();

        /// <summary>
        /// Worker threads known to this executor, guarded by WorkersLocker; removing an entry from
        /// the list does not by itself stop the thread.
        /// </summary>
        private readonly List<Thread> _workers = new();

        /// <summary>
        /// When true, the pool is fixed at one worker and ModifyWorkerCount does nothing.
        /// </summary>
        private readonly bool _serial;

        /// <summary>
        /// Volatile so every worker sees Shutdown's write without locking. Once it is set, loops
        /// stop after their current task, AddTask refuses tasks and the monitor tears itself down
        /// on its next tick.
        /// </summary>
        private volatile bool _interrupted;

        public bool ALLOWTHREADCOUNTCHANGE
        {
            get
            {
                // Checked once per instance and cached, so creating or deleting the marker file
                // later has no effect on this executor.
                if (!_ALLOWTHREADCOUNTCHANGE.HasValue)
                {
                    var file = Path.Combine(UnicornEnvironment.EnvironmentPath, "allowthreadcounttochange.txt");
                    try
                    {
                        _ALLOWTHREADCOUNTCHANGE = File.Exists(file);
                    }
                    catch (Exception e)
                    {
                        // Any file-system error counts as not allowed.
                        _ALLOWTHREADCOUNTCHANGE = false;
                        Log.Verbose(e);
                    }
                }

                return _ALLOWTHREADCOUNTCHANGE.Value;
            }
        }

        /// <summary>
        /// Static and so shared by all executors: one executor holding it blocks the others'
        /// task-list access too.
        /// </summary>
        private static readonly object TasksLocker = new();

        private static readonly object WorkersLocker = new();

        private bool? _ALLOWTHREADCOUNTCHANGE;

        /// <summary>
        /// Static counter shared across instances, so worker numbers keep rising across executors
        /// instead of restarting for each one.
        /// </summary>
        private static int _lastWorkerId = 1;

        private static readonly Random MyRandom = new();

        /// <summary>
        /// Serializes monitor timer ticks so a slow database scan cannot overlap the next tick.
        /// </summary>
        private static readonly object MonitorLocker = new();
        private Thread _threadMonitorActivity;
        private const int MonitorIntervallMinutes = 5;

        public TaskExecutor(string name, int count, bool serial = false)
        {
            Console.WriteLine("TaskExecutor.ctor");
            _name = name;
            _serial = serial;

            // A serial executor always gets exactly one worker, whatever count was asked for.
            if (serial)
                count = 1;

            Log.Method(name, count);

            try
            {
                // The monitor is built and started before any worker exists; a failure here is
                // only logged and the executor still gets its workers.
                GenerateThreadMonitorActivity();
                if (_threadMonitorActivity != null)
                {
                    Log.Info("Starting monitor task-inactivity");
                    _threadMonitorActivity.Start();
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            // Workers are created unstarted; nothing runs until StartUp is called.
            for (var i = 0; i < count; i++)
                CreateWorker(name);
        }

        private Thread CreateWorker(string name)
        {
            // Example: with _lastWorkerId at 1, the first worker is named
            // TaskExecutor(name)::Worker 1 and the counter moves on to 2.
            var worker = new Thread(Loop) { Name = string.Format("TaskExecutor({0})::Worker {1}", name, _lastWorkerId++) };
            lock (WorkersLocker)
                _workers.Add(worker);

            Log.ReleaseVerbose($"Created Worker {worker.Name} (Id: {worker.ManagedThreadId})");
            return worker;
        }

        public int GetTasksCount()
        {
            // Counts waiting and running tasks together, since claimed tasks stay in the list.
            return _tasks.Count;
        }

        public bool AddTask(Task task)
        {
            bool r;
            // Opens a connection just for this call and disposes it afterwards; the other overload
            // reuses a caller's connection.
            using (var unicornServerDB = new DatabaseConnector(new UnicornLogin()))
            {
                r = AddTaskNow(unicornServerDB, task);
            }

            return r;
        }
        public bool AddTask(DatabaseConnector unicorn, Task task)
        {
            return AddTaskNow(unicorn, task);
        }


        private bool AddTaskNow(DatabaseConnector unicorn, Task task)
        {
            if (_interrupted)
                return false;

            Log.Method(task);

            // The queue limit is twice the worker count but never below 42, and running tasks
            // count toward it: 10 workers allow 42 tasks, 30 workers allow 60. A full queue
            // rejects the task with false.
            if (_tasks.Count >= Math.Max(_workers.Count * 2, 42))
                return false;

            var debug = string.Empty;
            var isAdded = false;
            var add = task.ToString();
            lock (TasksLocker)
            {
                // Duplicates are detected with List.Contains, that is by Task's equality, and are
                // neither added nor saved again.
                if (!_tasks.Contains(task))
                {
                    _tasks.Add(task);
                    isAdded = true;
                }

                if (isAdded)
                {
                    // The database record is written with status Added while the lock is held,
                    // before AddTime is stamped.
                    task.Save(unicorn, _name, "Added");
                    try
                    {
                        task.AddTime = DateTime.Now;
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }

                    // Resource-control tasks return here, still inside the lock, so their addition
                    // is not logged.
                    if (task is TaskResourcesControl)
                        return isAdded;

                    debug = "Added Task " + add;
                }
                else
                    debug = "Task " + add + " allready in queue";

            }

            if (debug.HasContent())
                Log.Verbose(debug);

            return isAdded;


        }

        public void StartUp()
        {
            Log.Method();

            lock (WorkersLocker)
            {
                // Holding WorkersLocker keeps the list stable while starting. If Shutdown has
                // begun, the remaining unstarted workers stay unstarted.
                foreach (var worker in _workers)
                {
                    if (_interrupted)
                        return;
                    StartUpWorker(worker);
                }
            }
        }

        private static void StartUpWorker(Thread thread)
        {
            // Only Unstarted threads are started, so calling StartUp twice or passing a running
            // worker does nothing; Thread.Start on a started thread would throw.
            if (thread.ThreadState != ThreadState.Unstarted)
                return;

            thread.Start();
            Log.ReleaseVerbose("Started Worker " + thread.Name);
        }


        public void Shutdown()
        {
            // Set first so that loops, AddTask, ModifyWorkerCount and the monitor stop taking new
            // work before the joins begin.
            _interrupted = true;

            lock (WorkersLocker)
            {
                var count = _workers.Count;
                if (count > 0)
                {
                    // Splits a nine-second budget evenly. With 3 workers each Join waits up to
                    // 3000 ms and the log reports 3 s; with 20 workers each gets 450 ms, logged as
                    // 0 s.
                    var finishwait = Convert.ToInt32(9000 / (double)count);
                    foreach (var worker in _workers)
                    {
                        try
                        {
                            // A worker cannot join itself; that case is only logged.
                            if (Thread.CurrentThread != worker)
                            {
                                if (worker.Join(finishwait))
                                    Log.Verbose("Thread finished: {0}", worker.Name);
                                else
                                    Log.Verbose("Thread not finished within {0} s: {1}",
                                        finishwait / 1000, worker.Name);
                            }
                            else
                                Log.Warning("Calling thread and thread to finish are the same object: {0}", worker.Name);
                        }
                        catch (ThreadAbortException)
                        {
                            // If the calling thread is aborted during a join, the abort is
                            // cancelled and Shutdown returns without interrupting tasks or
                            // stopping the monitor.
                            Thread.ResetAbort();
                            return;
                        }
                        catch (ThreadStateException)
                        {
                            // A ThreadStateException also ends Shutdown here, skipping the task
                            // interrupts below.
                            return;
                        }
                        catch (ThreadInterruptedException e)
                        {
                            Log.Verbose(e);
                        }
                        catch (Exception e)
                        {
                            Log.Verbose(e);
                        }
                    }
                }
            }

            lock (TasksLocker)
            {
                // Iterates backwards because Interrupt removes each task from _tasks, which shifts
                // later indices; re-entering TasksLocker inside Interrupt does not block, since
                // Monitor locks are reentrant.
                for (var i = _tasks.Count - 1; i >= 0; i--)
                    try
                    {
                        Interrupt(_tasks[i], true);
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }
            }

            // Aborts the monitor thread only if it is still alive. Its body returns right after
            // starting the timer, so this applies only in that short window.
            if (_threadMonitorActivity is not { IsAlive: true }) return;

            _threadMonitorActivity.Abort();
        }


        public void KillHangingThreads()
        {
        }

        public void ModifyWorkerCount(int count, ThrottleType throttleAction)
        {
            // Without the marker file every resize request is ignored.
            if (!ALLOWTHREADCOUNTCHANGE)
                return;

            try
            {
                if (_interrupted)
                    return;

                if (_serial)
                {
                    Log.Verbose("No threadcount-change allowed on serial executor");
                    return;
                }

                var workersCount = _workers.Count;

                // An empty pool gets one new started worker, and the requested count is not used
                // on this call.
                if (workersCount == 0)
                {
                    try
                    {
                        var worker = CreateWorker(_name);
                        StartUpWorker(worker);
                        Log.ReleaseVerbose($"Created Worker {worker.Name} (Id: {worker.ManagedThreadId}) because threads.Count was 0!");
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }

                    return;
                }

                // Example: a count of 7 with 3 workers gives dif 4; add is capped at 2, so the
                // pool reaches 5 and later calls step it further.
                var dif = count - workersCount;

                if (dif > 0)
                {
                    var add = count - workersCount;

                    if (add > 2)
                    {
                        Log.Verbose($"Should add {add} Threads, but only adding 2");
                        add = 2;
                    }

                    if (add <= 0)
                    {
                        Log.Verbose($"Should add {add} Threads, but only adding 1");
                        add = 1;
                    }

                    Log.ReleaseVerbose($"Increasing thread count in {_name} to {count} " + $"(adding {add} threads, from actual {workersCount} threads)");


                    // Also stops at CoreServiceProxy.MaxThreadCount; workersCount is re-read after
                    // each start so the cap sees the new size.
                    while (add > 0 && workersCount < CoreServiceProxy.MaxThreadCount)
                    {
                        if (_interrupted)
                            return;

                        try
                        {
                            StartUpWorker(CreateWorker(_name));
                            workersCount = _workers.Count;
                            add--;
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e);
                        }
                    }
                }
                else if (dif < 0)
                {
                    // Example: a count of 2 with 9 workers gives remove 7, capped at 4 per call.
                    var remove = workersCount - count;


                    if (remove > 4)
                    {
                        Log.Verbose($"Shoud remove {remove} Threads, but only removing 4");
                        remove = 4;
                    }

                    if (remove <= 0)
                    {
                        Log.Verbose($"Shoud remove {remove} Threads, but only removing 1");
                        remove = 1;
                    }

                    Log.ReleaseVerbose($"Decreasing thread count in {_name} to {count} " + $"(interrupting {remove} threads, from actual {workersCount} threads)");

                    // Never shrinks the pool below CoreServiceProxy.MinThreadCount.
                    while (remove > 0 && workersCount > CoreServiceProxy.MinThreadCount)
                    {
                        if (_interrupted)
                            return;

                        try
                        {
                            lock (TasksLocker)
                            {
                                // Claimed tasks stay in _tasks while they run; if none is running
                                // the loop still counts down remove without dropping a thread.
                                var randomTask = _tasks.Where(t => t.Worker != null && t.StartTime.HasValue).OrderByDescending(t => t.StartTime.Value).FirstOrDefault();
                                // The chosen task is the one started most recently. Interrupt with
                                // removeThread drops its thread from _workers, taking
                                // WorkersLocker while TasksLocker is held.
                                if (randomTask != null)
                                    Interrupt(randomTask, true);
                            }

                            // workersCount falls only when an interrupt actually removed a worker,
                            // so the MinThreadCount check uses the current size.
                            workersCount = _workers.Count;
                            remove--;
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e);
                        }
                    }
                }
                else { }

                workersCount = _workers.Count;
                var taskCount = _tasks.Count;

                Log.ReleaseVerbose($"{_name}: {workersCount} Threads, " + $"{taskCount} Active Tasks");

                if (workersCount <= 0) return;

                lock (WorkersLocker)
                {
                    // Lists workers in any state other than running or waiting, such as Unstarted
                    // or Stopped threads that are still in the list.
                    var stateStrings =
                        from t in _workers
                        where t.ThreadState != ThreadState.WaitSleepJoin && t.ThreadState != ThreadState.Running
                        select string.Format("{0} ({1})", t.Name, t.ThreadState);
                    var notRunning = string.Join("\r\n", stateStrings);
                    if (notRunning.HasContent())
                        Log.ReleaseVerbose(_name + " (not running): \r\n" + notRunning);

                    var sleepsStrings =
                        from t in _workers
                        where t.ThreadState == ThreadState.WaitSleepJoin
                        select string.Format("{0} ({1})", t.Name, t.ThreadState);
                    var sleeping = string.Join("\r\n", sleepsStrings);
                    if (sleeping.HasContent())
                        Log.ReleaseVerbose(_name + " (sleeping): \r\n" + sleeping);
                }


            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Interrupts a Task
        /// </summary>
        /// <param name="task"></param>
        /// <param name="removeThread">If True, the Thread corresponding to the Task will be removed from Executor's Workers</param>
        private void Interrupt(Task task, bool removeThread = false)
        {
            Log.Method();

            if (removeThread && task.Worker != null)
                lock (WorkersLocker)
                {
                    _workers.Remove(task.Worker);
                    Log.ReleaseVerbose("removed thread with id {0}", task.Worker.ManagedThreadId);
                }

            // The task leaves the list before task.Interrupt runs, so the queue limit, the monitor
            // and GetTasksCount no longer see it.
            lock (TasksLocker)
                _tasks.Remove(task);

            task.Interrupt();
            Log.Verbose("Interrupted Task {0}", task);
        }

        private void Loop()
        {
            ExceptionUtils.DoCatched(() =>
                {
                    Log.Method();
                }
            , false, Log.LogLevel.Verbose);

            Task task = null;

            try
            {
                // Checks the volatile flag once per cycle; the flag alone does not cut a running
                // task short.
                while (!_interrupted)
                {
                    // Sleeps before every poll, so each worker looks at most twice a second and a
                    // newly added task can wait about 500 ms.
                    Thread.Sleep(500);
                    task = GetTask();
                    if (task == null)
                        continue;

                    Log.Verbose("Dequeued task {0}", task);

                    // ThreadAbortException and ThreadInterruptedException rethrown by Execute
                    // leave the while loop and end this worker. Other task failures are logged
                    // there and the loop goes on.
                    Execute(task);
                    // The task stays in the list while it runs and is removed here once it ends.
                    lock (TasksLocker)
                        _tasks.Remove(task);
                }
            }
            catch (BadImageFormatException e)
            {
                Log.Verbose(e);
            }
            catch (MultiThreadAccessException e)
            {
                Log.Verbose(e);
            }
            catch (ThreadStateException e)
            {
                Log.Verbose(e);
            }
            catch (ThreadStartException e)
            {
                Log.Verbose(e);
            }
            catch (ThreadInterruptedException tie)
            {
                // task is the last task claimed, which may already have finished.
                Log.ReleaseVerbose("{0} with {1} interrupted successfully", _name, task);
                Log.Verbose(tie);
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch (Exception e)
            {
                Log.Wtf(e);
            }

            // Removes the last claimed task and the thread in its Worker from the lists. If no
            // task was ever claimed, nothing is removed, so an idle worker's thread stays in
            // _workers.
            try
            {
                if (task != null)
                {
                    lock (TasksLocker)
                        _tasks.Remove(task);

                    lock (WorkersLocker)
                        _workers.Remove(task.Worker);
                }
            }
            catch (BadImageFormatException e)
            {
                Log.Verbose(e);
            }
            catch (MultiThreadAccessException e)
            {
                Log.Verbose(e);
            }
            catch (ThreadStateException e)
            {
                Log.Verbose(e);
            }
            catch (ThreadStartException e)
            {
                Log.Verbose(e);
            }
            catch (ThreadInterruptedException tie)
            {
                Log.ReleaseVerbose("{0} with {1} interrupted successfully", _name, task);
                Log.Verbose(tie);
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch (Exception e)
            {
                Log.Wtf(e);
            }

            Log.Verbose("Loop() finished");
        }
        private Task GetTask()
        {
            return GetTaskEins();
        }

        private Task GetTaskEins()
        {
            lock (TasksLocker)
            {
                // Picks a random unclaimed task under TasksLocker, so work is not taken first-in
                // first-out.
                var task = _tasks.Where(t => t.Worker == null).RandomElement(TasksLocker, MyRandom);
                if (task == null)
                    return null;

                // The task stays in the list while it runs, so the queue limit and the monitor's
                // lookup also see claimed tasks.
                // Worker was checked as null by the filter just above under the same lock, so this
                // return is taken only if the pick ignored that filter.
                if (task.Worker != null)
                    return null;

                // Claiming sets Worker while the lock is still held, so no other worker's
                // null-Worker filter can select the same task.
                task.SetWorker(Thread.CurrentThread);
                return task;
            }
        }
        private void Execute(Task task)
        {
            try
            {
                Log.Verbose("Starting task {0}", task);

                // Profiler.Profile runs task.Start and returns its int result together with the
                // elapsed time for the log line.
                var profileInfo = Profiler.Profile<int>(task.Start);
                Log.ReleaseVerbose("Finished task {0} with {1} in {2} ms", task, profileInfo.ReturnValue, profileInfo.Time.Milliseconds);
            }
            catch (ThreadAbortException)
            {
                // Abort and interrupt are rethrown so that Loop ends the worker instead of
                // treating them as task failures.
                throw;
            }
            catch (ThreadInterruptedException)
            {
                throw;
            }
            catch (Exception e)
            {
                // Any other exception is logged and swallowed, and Loop still removes the task
                // afterwards.
                Log.Error("Could not execute {0}", task);
                Log.Error(e);
            }
        }

        private void GenerateThreadMonitorActivity()
        {
            // Sync types passed to the database query together with status Working; only tasks of
            // these types are checked for inactivity.
            var sArrAddDelRest = new[] { "LazyAdd", "LazyRest", "QuickDelete", "QuickRest" };
            try
            {
                // The thread body only creates and starts the timer, then returns. The checks run
                // in the timer's Elapsed callbacks.
                _threadMonitorActivity = new Thread(() =>
                {
                    Log.Info("Started monitoring");
                    var t = new Timer(CoreParameter.Minutes(MonitorIntervallMinutes))
                    {
                        AutoReset = true
                    };

                    t.Elapsed += (s, a) =>
                    {
                        // After Shutdown, the next tick stops the timer and waits up to 15 s for
                        // the monitor thread before aborting it.
                        if (_interrupted)
                        {
                            try
                            {
                                t.Stop();
                            }
                            catch (Exception exception)
                            {
                                Log.Verbose(exception);
                            }
                            try
                            {
                                _threadMonitorActivity.Join(15000);
                                _threadMonitorActivity.Abort();
                            }
                            catch (ThreadAbortException)
                            {
                                Thread.ResetAbort();
                            }
                            catch (Exception exception)
                            {
                                Log.Verbose(exception);
                            }
                            return;
                        }
                        lock (MonitorLocker)
                        {
                            try
                            {
                                // A task counts as inactive when its last database update is more
                                // than 50 minutes old; for example, at 12:00 anything last updated
                                // before 11:10.
                                var dtInactive = System.DateTime.Now.AddMinutes(-50);

                                using (var unicornServerDb = new DatabaseConnector(new UnicornLogin()))
                                {
                                    var uTasks = UTask.GetLastUpdatesByStatusOrSyncTypes(unicornServerDb, "Working",
                                            sArrAddDelRest)
                                        .Where(t => t.LastUpdate != null &&
                                                    t.LastUpdate.Value < dtInactive);

                                    foreach (var uTask in uTasks)
                                    {
                                        try
                                        {
                                            Log.Warning($"Found inactive Task (ID: {uTask.Id})");
                                            // Matches queued and running tasks in _tasks.
                                            Task inactiveTask;
                                            lock (TasksLocker)
                                                inactiveTask = _tasks.Find(t => t.Id == uTask.Id);

                                            // Only tasks present in this executor's own list are
                                            // handled; other stale rows are skipped.
                                            if (inactiveTask == null)
                                                continue;

                                            // The database record is handled first, then Interrupt
                                            // removes the task and its thread from this executor.
                                            inactiveTask.DestroyInactiveTask(unicornServerDb, 5);
                                            Interrupt(inactiveTask, true);
                                            lock (TasksLocker)
                                                _tasks.Remove(inactiveTask);
                                        }
                                        catch (Exception exc)
                                        {
                                            Log.Warning(exc);
                                        }
                                    }
                                }

                                // Returns after the scan; the catch below only logs, and the timer
                                // keeps running for the next tick.
                                return;
                            }
                            catch (Exception exc)
                            {
                                Log.Warning(exc);
                            }
                        }
                    };
                    t.Start();
                });
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch (Exception e)
            {
                Log.Warning("Could not generate monitor thread");
                Log.Warning(e);
            }
        }
    }
}

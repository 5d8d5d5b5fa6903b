/*
 * Runs queued Task objects on worker threads. The constructor creates the workers and StartUp
 * starts them. Each worker polls GetTask once a second, runs the task through Execute and clears
 * it in Finish. A running task sits in currentTasks, and once interrupted it moves to
 * interruptedTasks until its worker finishes it. ModifyWorkerCount grows the pool or interrupts
 * tasks to shrink it, and Shutdown sets the interrupted flag, interrupts running tasks and joins
 * the remaining workers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Scheduler.Executor;
using Draderel.Scheduler.Tasks;
using Draderel.Utils;

namespace Draderel.Logistican
{
    public class TinyTaskExecutor
    {
        /// <summary>
        /// The lock objects are static, so all executors in the process share them. Where several
        /// are held, the order is tasksLocker, currentTasksLocker, threadsLocker,
        /// interruptedTasksLocker.
        /// </summary>
        private static readonly object tasksLocker = new object();
        private static readonly object currentTasksLocker = new object();
        private static readonly object threadsLocker = new object();
        private static readonly object interruptedTasksLocker = new object();
        private readonly List<Thread> threads = new List<Thread>();
        private readonly List<Task> tasks = new List<Task>();
        private readonly List<Task> currentTasks = new List<Task>();
        private readonly List<Task> interruptedTasks = new List<Task>();
        /// <summary>
        /// Workers read this in Loop without a lock. Nothing clears it, so after Shutdown, AddTask
        /// and StartUp do nothing and the workers leave their loops.
        /// </summary>
        private volatile bool interrupted;
        private readonly string name;

        public void AddTask(Task task)
        {
            // Gets a DatabaseConnector through DoWith with a UnicornLogin and hands it to the
            // overload below, which saves the task with it.
            DatabaseConnector.DoWith(unicorn => { AddTask(unicorn, task); }, new UnicornLogin());
        }

        public void AddTask(DatabaseConnector unicorn, Task task)
        {
            if (interrupted) return;

            Log.Method(task);
            // Both lists are locked in the same order as in GetTask. Duplicates are found through
            // List.Contains, that is, by the task's Equals, and a duplicate is neither queued nor
            // saved.
            lock (tasksLocker)
            lock (currentTasksLocker)
            {
                if (!Contains(task))
                {
                    tasks.Add(task);
                    task.Save(unicorn, name, "Added");
                    if (!(task is TaskResourcesControl))
                        Log.Verbose("Added Task {0}", task);
                }
                else
                {
                    Log.Verbose("Task {0} allready in queue", task);
                }
            }
        }

        /// <summary>
        /// Takes no lock itself; AddTask calls it while holding both list locks.
        /// </summary>
        public bool Contains(Task task)
        {
            return tasks.Contains(task) || currentTasks.Contains(task);
        }

        /// <summary>
        /// Threads are only created here, named Worker 1 to count, and run after StartUp. With a
        /// count of zero nothing runs unless ModifyWorkerCount adds workers.
        /// </summary>
        public TinyTaskExecutor(string name, int count)
        {
            this.name = name;
            Log.Method(name, count);

            for (int i = 0; i < count; i++)
            {
                Thread thread = new Thread(Loop)
                {
                    Name = string.Format("TinyTaskExecutor({0})::Worker {1}", name, threads.Count + 1)
                };
                threads.Add(thread);
            }
        }

        public void StartUp()
        {
            Log.Method();
            foreach (Thread thread in threads)
            {
                if (interrupted) return;
                thread.Start();
                Log.Verbose("Started Worker {0}", thread.Name);
            }
        }

        public void Shutdown()
        {
            // Set first, so AddTask, StartUp and the loops stop taking work. Interrupt then
            // removes the workers of running tasks from threads, so the copy below holds only the
            // workers that had no running task at that moment.
            interrupted = true;
            ExceptionUtils.DoCatched(Interrupt, false, Log.LogLevel.Verbose);
            List<Thread> workers;
            lock (threadsLocker)
                workers = threads.ToList();
            if (workers.Count > 0)
            {
                // The 30 s budget is split across workers, e.g. 3 workers wait up to 10000 ms
                // each, so Shutdown takes about 30 s at most. A copy is walked, as each worker
                // takes itself out of the list when it ends.
                int timeout = Convert.ToInt32(30000.0 / workers.Count);
                foreach (Thread thread in workers)
                {
                    try
                    {
                        if (Thread.CurrentThread != thread)
                        {
                            if (thread.Join(timeout))
                                Log.Verbose("Thread finished: {0}", thread.Name);
                            else
                                Log.Verbose("Thread not finished within {0} s: {1}",
                                    Convert.ToInt32(timeout / 1000), thread.Name);
                        }
                        else
                            Log.Warning("Calling thread and thread to finish are the same object: {0}", thread.Name);
                    }
                    catch (ThreadAbortException)
                    {
                        // An abort of the calling thread is reset and, like a
                        // ThreadStateException, ends the joining, so later workers are not waited
                        // for.
                        Thread.ResetAbort();
                        return;
                    }
                    catch (ThreadStateException)
                    {
                        return;
                    }
                    catch (ThreadInterruptedException threadInterrup)
                    {
                        Log.Verbose(threadInterrup);
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Aborts the listed workers other than the calling thread, without waiting for them. Each
        /// aborted worker's Loop resets the abort, finishes its task and removes itself from
        /// threads, which is why a copy is walked.
        /// </summary>
        public void Abort()
        {
            List<Thread> workers;
            lock (threadsLocker)
                workers = threads.ToList();
            foreach (Thread thread in workers)
                try
                {
                    if (Thread.CurrentThread != thread)
                    {
                        // check this to allow multiple threads to call abort
                        if (thread.ThreadState != ThreadState.Aborted &&
                            thread.ThreadState != ThreadState.Stopped &&
                            thread.ThreadState != ThreadState.Suspended &&
                            thread.ThreadState != ThreadState.Unstarted)
                        {
                            thread.Abort();
                            Log.Warning("Thread aborted: {0}", thread.Name);
                        }
                    }
                    else
                        Log.Warning("Calling thread and thread to abort are the same object: {0}", thread.Name);
                }
                catch (ThreadAbortException)
                {
                    Thread.ResetAbort();
                    return;
                }
                catch (ThreadStateException)
                {
                    return;
                }
                catch (Exception ex)
                {
                    Log.Verbose(ex);
                }
        }

        /// <summary>
        /// Resizes only when the pool is empty or when both the requested and the current count
        /// exceed one. For example, 3 workers and count 5 add 2 workers, while a pool of 1 is left
        /// as it is.
        /// </summary>
        public void ModifyWorkerCount(int count)
        {
            if (threads.Count == 0 || (count > 1 && threads.Count > 1))
            {
                int increment = count - threads.Count;
                if (increment > 0)
                    Log.ReleaseVerbose("Increasing thread count in {0} by {1}", name, increment);
                lock (threadsLocker)
                while (threads.Count + interruptedTasks.Count < count)
                {
                    if (interrupted) return;
                    Thread thread = new Thread(Loop)
                    {
                        Name = string.Format("TaskExecutor({0})::Worker {1}", name, threads.Count + 1)
                    };
                    threads.Add(thread);
                    thread.Start();
                    Log.Verbose("Created Worker {0}", thread.Name);
                }

                // Shrinking works by interrupting running tasks: 4 running with count 2 interrupts
                // the 2 that started first.
                int decrement = currentTasks.Count - count;
                if (decrement > 0)
                {
                    Log.ReleaseVerbose("Interrupting {1} task in {0}", name, decrement);
                    Interrupt(decrement);
                }
            }

            // From here the method only logs: the counts, workers neither running nor waiting, and
            // each interrupted task with its worker's state and its time since the last interrupt
            // check.
            Log.ReleaseVerbose("{0}: {1} {2} {3}", name, threads.Count, currentTasks.Count, interruptedTasks.Count);
            List<string> list;
            lock (threadsLocker)
                list = threads.Where(thread => thread.ThreadState != ThreadState.Running &&
                                               thread.ThreadState != ThreadState.WaitSleepJoin)
                    .Select(thread => thread.Name + " (" + thread.ThreadState + ")").ToList();
            if (list.Count > 0)
                Log.ReleaseVerbose("{0}: {1}", name, list.Implode(", "));

            lock (interruptedTasksLocker)
            if (interruptedTasks.Count > 0)
            {
                Log.ReleaseVerbose("{0}:\n{1}", name, interruptedTasks.Map(t => t + " (" + t.Worker.ThreadState + " " + t.TimeSinceLastInterruptCheck.TotalSeconds + " s)").Implode(",\n"));
                Log.ReleaseVerbose("{0}:\n{1}", name, interruptedTasks.Map(t => t + "\n" + t.LastInterruptCheck).Implode(",\n"));
            }
        }

        public void Interrupt()
        {
            Log.Method();
            lock (currentTasksLocker)
            {
                // Walks a copy, as Interrupt(task) removes each task from currentTasks. The lock
                // is reentrant, so Interrupt(task) can take it again.
                foreach (Task task in currentTasks.ToArray())
                {
                    Interrupt(task);
                    Log.Verbose("Interrupted Task {0}", task);
                }
            }
        }

        public void Interrupt(int quantity)
        {
            Log.Method();
            lock (currentTasksLocker)
            {
                // Tasks come in the order they started, and a quantity of zero or less interrupts
                // none.
                foreach (Task task in currentTasks.Take(quantity).ToList())
                {
                    Interrupt(task);
                    Log.Verbose("Interrupted Task {0}", task);
                }
            }
        }

        private void Interrupt(Task task)
        {
            Log.Method();
            // Each list is changed under its own lock, as the workers change it. Lock order is
            // currentTasksLocker, threadsLocker, interruptedTasksLocker.
            lock (currentTasksLocker)
            lock (threadsLocker)
            lock (interruptedTasksLocker)
            {
                // From now on the worker is counted through interruptedTasks, and Finish on that
                // worker later takes the task out of interruptedTasks.
                threads.Remove(task.Worker);
                currentTasks.Remove(task);
                interruptedTasks.Add(task);
            }

            task.Interrupt();
        }

        private void Loop()
        {
            Log.Method();
            Task task = null;
            try
            {
                while (!interrupted)
                {
                    // Sleeping before each poll means a queued task may wait about a second to
                    // start, and the interrupted flag is checked at the same pace.
                    Thread.Sleep(1000);
                    task = GetTask();
                    if (task != null)
                    {
                        Log.Verbose("Dequeued task {0}", task);
                        Execute(task);
                        Finish(task);
                    }
                }
            }
            catch (ThreadInterruptedException)
            {
                Log.ReleaseVerbose("{0} with {1} interrupted successfully", name, task);
            }
            catch (ThreadAbortException)
            {
                // Resetting the abort lets this worker go on to the cleanup below.
                Thread.ResetAbort();
                Log.ReleaseVerbose("{0} with {1} aborted successfully", name, task);
            }
            catch (Exception ex)
            {
                Log.Wtf(ex);
            }

            // task keeps the last task taken, so it may already be finished; a second Finish only
            // removes what is still listed. The worker then leaves threads, which is why Shutdown
            // and Abort walk copies.
            if (task != null)
                Finish(task);
            lock (threadsLocker)
            {
                threads.Remove(Thread.CurrentThread);
            }

            Log.Verbose("Loop() finished");
        }

        /// <summary>
        /// Picks the group with the fewest running tasks, with a group that has none counting 0,
        /// and takes its oldest queued task. OrderBy is stable, so ties go to the group queued
        /// first. For queued A1, B1, A2 with one A running, B ranks 0 and A ranks 1, so B1 is
        /// returned.
        /// </summary>
        private Task GetTask()
        {
            lock (tasksLocker)
            {
                if (tasks.Count > 0)
                {
                    lock (currentTasksLocker)
                    {
                        Dictionary<object, int> groupedRunning = currentTasks.GroupBy(t => t.Group)
                            .ToDictionary(v => v.Key, v => v.Count());
                        foreach (List<Task> groupTasks in tasks.GroupBy(t => t.Group)
                            .OrderBy(l => groupedRunning.Get(l.Key, 0)).Select(t => t.ToList()))
                        {
                            if (groupTasks.Count > 0)
                            {
                                Task first = groupTasks.First();
                                tasks.Remove(first);
                                return first;
                            }
                        }
                    }
                }
            }

            return null;
        }

        private void Execute(Task task)
        {
            // A task that already has a worker is neither run nor added to currentTasks here,
            // though Loop still calls Finish on it.
            if (task.Worker != null)
                return;
            // The worker is set before the task enters currentTasks, so Interrupt(task) finds
            // task.Worker set.
            task.SetWorker(Thread.CurrentThread);
            lock (currentTasksLocker)
            {
                currentTasks.Add(task);
            }

            try
            {
                Log.Verbose("Starting task {0}", task);
                Profiler.ReturnInfo<int> result = Profiler.Profile(task.Start);
                // Could be removed for performance
                Log.ReleaseVerbose("Finished task {0} with {1} in {2} ms", task, result.ReturnValue,
                    result.Time.Milliseconds);
            }
            catch (ThreadAbortException)
            {
                // Abort and interrupt go on to Loop, which ends the worker; other errors are
                // logged and the worker keeps polling.
                throw;
            }
            catch (ThreadInterruptedException)
            {
                throw;
            }
            catch (Exception exception)
            {
                Log.Error("Could not execute {0}", task);
                Log.Error(exception);
            }
        }

        /// <summary>
        /// Each list is changed under its own lock in turn, and a task in neither list is ignored.
        /// </summary>
        private void Finish(Task task)
        {
            lock (currentTasksLocker)
            {
                currentTasks.Remove(task);
            }

            lock (interruptedTasksLocker)
            {
                interruptedTasks.Remove(task);
            }
        }
    }
}

/*
 * Tests TaskExecutor and the Task lifecycle with task subclasses that record their calls or block
 * on demand. Jobs get a DatabaseConnector whose login points at a port where nothing listens. The
 * tests' tasks override Save and Delete with empty bodies. Work runs on worker threads, so event
 * lists are locked on every access, and the tests poll or wait with timeouts rather than sleeping
 * for fixed times. The class belongs to the Scheduler collection, so it does not run in parallel
 * with other classes in that collection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Draderel.Common.Database;
using Draderel.Scheduler.Executor;
using Xunit;

namespace Backend.Tests.Scheduler
{
    [Collection("Scheduler")]
    public class TaskExecutorTests
    {
        /// <summary> A login to a port where nothing listens: the job records can not be written, which the jobs only log. </summary>
        private sealed class NoServerLogin : ILogin
        {
            public string User => "sa";
            public string Password => "none";
            public string Instance => "127.0.0.1,1";
            public string Database => "unicorn";
            public bool Pooling => true;
            public int MinPoolSize => 0;
            public int MaxPoolSize => 0;
            /// <summary>
            /// Both timeouts are one second, so each failed connection attempt returns quickly.
            /// </summary>
            public int ConnectionTimeout => 1;
            public int CommandTimeout => 1;
            public string ConnectionIdentifier => "test";
            public bool Mars => false;
        }

        /// <summary>
        /// Records OnCreate, DoWork and OnDestroy as "name.method" strings in a shared list, so
        /// tests can check the order and count of lifecycle calls.
        /// </summary>
        private sealed class RecordingTask : Task
        {
            private readonly List<string> _events;
            private readonly Func<int> _work;

            public RecordingTask(string name, List<string> events, Func<int> work = null)
            {
                TaskIdentifierName = name;
                _events = events;
                _work = work;
            }

            /// <summary>
            /// Exposes the protected CheckForInterruptFlag, so a work delegate can reach the
            /// interrupt point.
            /// </summary>
            public void Check() => CheckForInterruptFlag();

            // The job's record is left out here, so the tests need no database.
            public override void Save(DatabaseConnector unicorn, string executor, string status)
            {
            }

            public override void Delete(DatabaseConnector unicorn = null)
            {
            }

            protected override int DoWork()
            {
                lock (_events) _events.Add(TaskIdentifierName + ".DoWork");
                // Without a work delegate DoWork returns 1 at once; with one, it returns whatever
                // the delegate gives.
                return _work?.Invoke() ?? 1;
            }

            public override void OnCreate()
            {
                lock (_events) _events.Add(TaskIdentifierName + ".OnCreate");
            }

            public override void OnDestroy()
            {
                lock (_events) _events.Add(TaskIdentifierName + ".OnDestroy");
            }
        }

        /// <summary>
        /// Polls the condition every 50 ms and returns false after the given seconds, so a stuck
        /// executor fails the assertion instead of hanging the test.
        /// </summary>
        private static bool WaitFor(Func<bool> condition, int seconds = 60)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed > TimeSpan.FromSeconds(seconds))
                    return false;
                Thread.Sleep(50);
            }
            return true;
        }

        private static int Count(List<string> events, string e)
        {
            // Locked because a worker thread may still be adding to the list.
            lock (events) return events.FindAll(x => x == e).Count;
        }

        [Fact]
        public void Executor_runs_a_queued_task_through_create_work_destroy_and_ends()
        {
            var events = new List<string>();
            // One worker thread.
            var executor = new TaskExecutor("Test", 1);
            executor.StartUp();
            using (var unicorn = new DatabaseConnector(new NoServerLogin()))
            {
                Assert.True(executor.AddTask(unicorn, new RecordingTask("A", events)));
                Assert.True(WaitFor(() => Count(events, "A.OnDestroy") == 1));
                // The lock is held during the comparison, since the worker could still be writing.
                lock (events)
                    Assert.Equal(new[] { "A.OnCreate", "A.DoWork", "A.OnDestroy" }, events);
                // The worker takes the task off the list after OnDestroy has returned.
                Assert.True(WaitFor(() => executor.GetTasksCount() == 0));

                executor.Shutdown();
                // A stopped executor takes no more jobs.
                Assert.False(executor.AddTask(unicorn, new RecordingTask("B", events)));
            }
        }

        [Fact]
        public void Executor_queues_a_job_once_and_refuses_past_its_limit()
        {
            var events = new List<string>();
            // The executor is never started, so queued tasks do not run, which the empty event
            // list at the end confirms.
            var executor = new TaskExecutor("Test", 1);
            using (var unicorn = new DatabaseConnector(new NoServerLogin()))
            {
                Assert.True(executor.AddTask(unicorn, new RecordingTask("Same", events)));
                // Another object of the same job is the same job.
                Assert.False(executor.AddTask(unicorn, new RecordingTask("Same", events)));

                // The limit is twice the workers, but never below 42.
                for (var i = 1; i < 42; i++)
                    Assert.True(executor.AddTask(unicorn, new RecordingTask("T" + i, events)));
                // "Same" plus T1 to T41 makes 42 queued tasks, so the 43rd is refused; with 1
                // worker, twice the workers would be 2, so the floor of 42 applies.
                Assert.False(executor.AddTask(unicorn, new RecordingTask("T42", events)));
            }
            Assert.Equal(42, executor.GetTasksCount());
            Assert.Empty(events);
        }

        [Fact]
        public void Interrupted_task_stops_at_its_next_check_and_still_destroys()
        {
            var events = new List<string>();
            var started = new ManualResetEventSlim();
            RecordingTask task = null;
            // The work signals that it has started, then spins, checking the interrupt flag, until
            // a check throws.
            task = new RecordingTask("Long", events, () =>
            {
                started.Set();
                while (true)
                {
                    task.Check();
                    Thread.SpinWait(1000);
                }
            });

            Exception thrown = null;
            var thread = new Thread(() =>
            {
                // Start lets the exception out, so it is caught here for the test thread to
                // inspect.
                try { task.Start(); }
                catch (Exception e) { thrown = e; }
            });
            // SetWorker gives the task the thread it runs on; the test then interrupts through the
            // task, not the thread.
            task.SetWorker(thread);
            thread.Start();

            // Waiting for the start signal makes sure the interrupt arrives while DoWork is in its
            // loop, not before it begins.
            Assert.True(started.Wait(TimeSpan.FromSeconds(60)));
            task.Interrupt();
            Assert.True(thread.Join(TimeSpan.FromSeconds(60)));

            // The check raised ThreadInterruptedException, and OnDestroy still ran exactly once.
            Assert.IsType<ThreadInterruptedException>(thrown);
            Assert.Equal(1, Count(events, "Long.OnDestroy"));
        }

        /// <summary> Nothing listens there: the job records can not be written, which the jobs only log. </summary>
        private static readonly DatabaseLogin NoServer = new DatabaseLogin { Instance = "127.0.0.1,1", Database = "unicorn", User = "sa", Password = "none", Pooling = true, ConnectionTimeout = 1, CommandTimeout = 1 };

        /// <summary>
        /// DoWork signals Started on entry and then holds until Release is set or 60 seconds pass,
        /// which keeps the task running while the test inspects the executor.
        /// </summary>
        private sealed class BlockingTask : Task
        {
            public readonly ManualResetEventSlim Started = new ManualResetEventSlim();
            public readonly ManualResetEventSlim Release = new ManualResetEventSlim();

            public BlockingTask(string name)
            {
                TaskIdentifierName = name;
            }

            public override void Save(DatabaseConnector unicorn, string executor, string status)
            {
            }

            public override void Delete(DatabaseConnector unicorn = null)
            {
            }

            protected override int DoWork()
            {
                Started.Set();
                Release.Wait(TimeSpan.FromSeconds(60));
                return 1;
            }
        }

        [Fact]
        public void A_running_job_is_still_held_by_its_executor_and_not_queued_again()
        {
            // With two workers, a second job with the same name could run beside the first if it
            // were accepted.
            var executor = new TaskExecutor("Test", 2);
            executor.StartUp();
            var running = new BlockingTask("Same");
            using (var unicorn = new DatabaseConnector(NoServer))
            {
                Assert.True(executor.AddTask(unicorn, running));
                Assert.True(running.Started.Wait(TimeSpan.FromSeconds(60)));

                // The core clears the job rows only while no executor holds a task.
                Assert.Equal(1, executor.GetTasksCount());
                // The same job is not run a second time beside it.
                var again = new BlockingTask("Same");
                Assert.False(executor.AddTask(unicorn, again));
                again.Release.Set();
            }
            // Releasing the running task lets DoWork return before Shutdown, rather than after its
            // 60-second wait.
            running.Release.Set();
            executor.Shutdown();
        }
    }
}

using System;
using System.Threading;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;

namespace Draderel.Scheduler.Executor
{
    /// <summary>
    /// Base of every scheduled job. An executor queues it (Save "Added"), a worker claims it
    /// (SetWorker) and runs Start: the record turns "Working", OnCreate, DoWork, then OnDestroy and
    /// the record is deleted. Interrupt asks the job to end; the job sees it at its next
    /// CheckForInterruptFlag or when its worker next blocks.
    /// </summary>
    public abstract class Task
    {
        /// <summary>
        /// Login of the product's own database, shared by every job.
        /// </summary>
        protected static readonly UnicornLogin UnicornLogin = new UnicornLogin();

        /// <summary>
        /// Name of the executor that last saved this job; the jobs' own SetJob calls reuse it.
        /// </summary>
        protected string lastExecutor;

        private volatile bool _interrupted;

        /// <summary>
        /// Jobs of one type with the same identifier count as the same job, so an executor does
        /// not queue it twice. Unset, the type name is used.
        /// </summary>
        public string TaskIdentifierName
        {
            get => _taskIdentifierName ?? GetType().Name;
            protected set => _taskIdentifierName = value;
        }
        private string _taskIdentifierName;

        /// <summary>
        /// Jobs of one group (for sync jobs: the shop) are spread over the workers; jobs without a
        /// shop share one group, the empty shop.
        /// </summary>
        public object Group { get; set; } = new UShop();

        /// <summary>
        /// Id of the job's record in the product's database, known after Save wrote it.
        /// </summary>
        public long Id { get; protected set; }

        public Thread Worker { get; private set; }

        public DateTime AddTime { get; set; }

        public DateTime? StartTime { get; private set; }

        public DateTime? EndTime { get; private set; }

        public DateTime? LastInterruptCheck { get; private set; }

        public TimeSpan TimeSinceLastInterruptCheck => DateTime.Now - (LastInterruptCheck ?? StartTime ?? AddTime);

        protected abstract int DoWork();

        public virtual void OnCreate()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public void SetWorker(Thread worker)
        {
            Worker = worker;
        }

        /// <summary>
        /// Runs the job on the calling thread and returns what DoWork returns. OnDestroy and the
        /// removal of the job's record run however DoWork ends.
        /// </summary>
        public int Start()
        {
            StartTime = DateTime.Now;
            LastInterruptCheck = StartTime;
            SaveStatus("Working");

            try
            {
                CheckForInterruptFlag();
                OnCreate();
                CheckForInterruptFlag();
                return DoWork();
            }
            finally
            {
                EndTime = DateTime.Now;

                // An interrupt still pending on this thread is held back while the job cleans up,
                // and raised again afterwards so that the worker still ends.
                var interruptPending = false;
                if (_interrupted)
                {
                    try
                    {
                        Thread.Sleep(0);
                    }
                    catch (ThreadInterruptedException)
                    {
                        interruptPending = true;
                    }
                }

                try
                {
                    OnDestroy();
                }
                catch (ThreadInterruptedException e)
                {
                    Log.Verbose(e);
                }
                catch (Exception e)
                {
                    Log.Warning("Could not destroy task {0}", this);
                    Log.Warning(e);
                }

                RemoveRecord();

                if (interruptPending)
                    Thread.CurrentThread.Interrupt();
            }
        }

        /// <summary>
        /// Marks the job as interrupted and wakes its worker if it waits.
        /// </summary>
        public void Interrupt()
        {
            _interrupted = true;

            var worker = Worker;
            if (worker == null || worker == Thread.CurrentThread || EndTime.HasValue)
                return;

            try
            {
                worker.Interrupt();
            }
            catch (Exception e)
            {
                Log.Verbose(e);
            }
        }

        /// <summary>
        /// Throws ThreadInterruptedException once the job was interrupted; long loops call it
        /// between items.
        /// </summary>
        protected void CheckForInterruptFlag()
        {
            LastInterruptCheck = DateTime.Now;
            if (_interrupted)
                throw new ThreadInterruptedException(this + " was interrupted");
        }

        /// <summary>
        /// Ends a job whose record stopped updating: interrupts it, gives its worker up to
        /// secondsToFinish to end, then deletes its job record.
        /// </summary>
        public void DestroyInactiveTask(DatabaseConnector unicorn, int secondsToFinish)
        {
            Log.Warning("Destroying inactive task {0}", this);
            Interrupt();

            var worker = Worker;
            try
            {
                if (worker != null && worker != Thread.CurrentThread && worker.IsAlive)
                    worker.Join(TimeSpan.FromSeconds(secondsToFinish));
            }
            catch (Exception e)
            {
                Log.Verbose(e);
            }

            DeleteJob();
        }

        /// <summary>
        /// Writes the job's state to its record; failures are only logged.
        /// </summary>
        public virtual void Save(DatabaseConnector unicorn, string executor, string status)
        {
            try
            {
                lastExecutor = executor;
                Id = UTask.SetJob(unicorn, null, GetType(), TaskIdentifierName, -1, executor, status);
            }
            catch (Exception e)
            {
                Log.Warning("Could not save task status {0} to database", status);
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Deletes the job's record; without a connection one is opened for it.
        /// </summary>
        public virtual void Delete(DatabaseConnector unicorn = null)
        {
            var disposeConnection = false;
            try
            {
                if (unicorn == null)
                {
                    unicorn = new DatabaseConnector(UnicornLogin);
                    disposeConnection = true;
                }

                UTask.Delete(unicorn, null, GetType(), TaskIdentifierName, -1);
            }
            catch (Exception e)
            {
                Log.Warning("Could not delete task from database");
                Log.Warning(e);
            }
            finally
            {
                if (disposeConnection)
                    unicorn.Dispose();
            }
        }

        /// <summary>
        /// Deletes the job's record when the job is given up from outside its run.
        /// </summary>
        public virtual void DeleteJob()
        {
            Delete();
        }

        private void SaveStatus(string status)
        {
            try
            {
                using (var unicorn = new DatabaseConnector(UnicornLogin))
                    Save(unicorn, lastExecutor, status);
            }
            catch (Exception e)
            {
                Log.Verbose(e);
            }
        }

        private void RemoveRecord()
        {
            try
            {
                using (var unicorn = new DatabaseConnector(UnicornLogin))
                    Delete(unicorn);
            }
            catch (Exception e)
            {
                Log.Verbose(e);
            }
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            var other = obj as Task;
            return other != null && other.GetType() == GetType() && other.TaskIdentifierName == TaskIdentifierName;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (GetType().GetHashCode() * 397) ^ TaskIdentifierName.GetHashCode();
            }
        }

        public override string ToString()
        {
            return TaskIdentifierName;
        }
    }
}

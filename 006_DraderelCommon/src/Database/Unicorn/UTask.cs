using System;
using System.Collections.Generic;

namespace Draderel.Common.Database.Unicorn
{
    /// <summary>
    /// `unicorn`.`tTask`: one row per queued or running job of the services' executors, keyed by
    /// shop, job type, sync type and modulo slice; the job text tells its state ("Added",
    /// "Working", or what the job does right now).
    /// </summary>
    [Serializable]
    public class UTask : UnicornTable
    {
        public override string TableName => "tTask";

        /// <summary>
        /// Job rows change all the time, so they are always read from the database.
        /// </summary>
        public override bool AllowCaching => false;

        private enum Columns
        {
            ID,
            ShopId,
            Type,
            SyncType,
            Modulo,
            Executor,
            Job,
            LastUpdate
        }

        public UTask() : base(typeof(Columns))
        {
        }

        public long ShopId { get => GetValue<long>(Columns.ShopId); set => this[Columns.ShopId] = value; }
        public string Type { get => (string)this[Columns.Type]; set => this[Columns.Type] = value; }
        public string SyncType { get => (string)this[Columns.SyncType]; set => this[Columns.SyncType] = value; }
        public string Modulo { get => (string)this[Columns.Modulo]; set => this[Columns.Modulo] = value; }
        public string Executor { get => (string)this[Columns.Executor]; set => this[Columns.Executor] = value; }
        public string Job { get => (string)this[Columns.Job]; set => this[Columns.Job] = value; }
        public DateTime? LastUpdate { get => this[Columns.LastUpdate] as DateTime?; set => this[Columns.LastUpdate] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn(Columns.ID, "kId");
            RegisterColumn(Columns.ShopId, "kShopId");
            RegisterColumn(Columns.Type, "cType");
            RegisterColumn(Columns.SyncType, "cSyncType");
            RegisterColumn(Columns.Modulo, "cModulo");
            RegisterColumn(Columns.Executor, "cExecutor");
            RegisterColumn(Columns.Job, "cJob");
            RegisterColumn(Columns.LastUpdate, "dLastUpdate");
        }

        private static readonly object Locker = new object();

        private static SelectAction<UTask> SelectKey(DatabaseConnector unicorn, UShop shop, Type type, string syncType, int modulo)
        {
            return unicorn.Select<UTask>()
                .Where(Columns.ShopId, shop?.Id ?? InitialId)
                .Where(Columns.Type, type.Name)
                .Where(Columns.SyncType, syncType ?? string.Empty)
                .Where(Columns.Modulo, modulo.ToString());
        }

        /// <summary>
        /// Writes the job's executor and state into its row, adding the row if it is missing, and
        /// returns the row's id. A job without a shop (null) is kept under shop id -1.
        /// </summary>
        public static long SetJob(DatabaseConnector unicorn, UShop shop, Type type, string syncType, int modulo, string executor, string job)
        {
            lock (Locker)
            {
                var task = SelectKey(unicorn, shop, type, syncType, modulo).ExecuteFirst()
                           ?? new UTask
                           {
                               ShopId = shop?.Id ?? InitialId,
                               Type = type.Name,
                               SyncType = syncType ?? string.Empty,
                               Modulo = modulo.ToString()
                           };
                task.Executor = executor;
                task.Job = job;
                task.LastUpdate = DateTime.Now;
                unicorn.Save(task);
                return task.Id;
            }
        }

        public static void Delete(DatabaseConnector unicorn, UShop shop, Type type, string syncType, int modulo)
        {
            lock (Locker)
            {
                unicorn.Delete<UTask>()
                    .Where(Columns.ShopId, shop?.Id ?? InitialId)
                    .Where(Columns.Type, type.Name)
                    .Where(Columns.SyncType, syncType ?? string.Empty)
                    .Where(Columns.Modulo, modulo.ToString())
                    .Execute();
            }
        }

        /// <summary>
        /// Removes every job row, e.g. when the core service starts and no job runs yet.
        /// </summary>
        public static void Clear(DatabaseConnector unicorn)
        {
            lock (Locker)
                unicorn.Delete<UTask>().Execute();
        }

        /// <summary>
        /// The rows whose job text is the given state and whose sync type is one of the given
        /// ones, with their last update.
        /// </summary>
        public static List<UTask> GetLastUpdatesByStatusOrSyncTypes(DatabaseConnector unicorn, string status, string[] syncTypes)
        {
            return unicorn.Select<UTask>()
                .Where(Columns.Job, status)
                .WhereOr(Columns.SyncType, syncTypes)
                .Execute();
        }
    }
}

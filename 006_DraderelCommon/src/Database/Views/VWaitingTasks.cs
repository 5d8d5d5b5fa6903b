using System;

namespace Draderel.Common.Database.Views
{
    /// <summary>
    /// The tasks the database server lets wait (sys.dm_os_waiting_tasks), to see how busy it is.
    /// </summary>
    [Serializable]
    public sealed class VWaitingTasks : TableObject
    {
        private enum Columns
        {
            SessionId,
            WaitDurationMs,
            WaitType
        }

        public VWaitingTasks() : base(typeof(Columns))
        {
        }

        public override string TableName => "sys.dm_os_waiting_tasks";

        public override bool HasId => false;

        public override bool AutoIncrement => false;

        public override bool AllowCaching => false;

        public override void PreInsert(DatabaseConnector databaseConnector)
        {
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.SessionId, "session_id");
            RegisterColumn((int)Columns.WaitDurationMs, "wait_duration_ms");
            RegisterColumn((int)Columns.WaitType, "wait_type");
        }

        /// <summary>
        /// How many tasks of user sessions (session id above 50) have waited longer than
        /// waitingTimeMs.
        /// </summary>
        public static int GetWaitingTasks(DatabaseConnector connector, int waitingTimeMs)
        {
            return (int)connector.AggregateFunction<VWaitingTasks>(0L).Count()
                .Where(Columns.WaitDurationMs, ">", waitingTimeMs)
                .Where(Columns.SessionId, ">", 50)
                .Execute();
        }
    }
}

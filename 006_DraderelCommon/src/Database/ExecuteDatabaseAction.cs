/*
 * Adds a required executor delegate to DatabaseAction; Execute passes this action to that
 * delegate, which decides how the built SQL is run.
 */
using System;

namespace Draderel.Common.Database
{
    public abstract class ExecuteDatabaseAction : DatabaseAction
    {
        private readonly Action<ExecuteDatabaseAction> _executor;

        protected ExecuteDatabaseAction(Action<ExecuteDatabaseAction> executor, TableObject tableObj) : base(tableObj)
        {
            if (executor == null) throw new ArgumentNullException("executor");
            if (tableObj == null) throw new ArgumentNullException("tableObj");

            _executor = executor;
        }

        public void Execute()
        {
            _executor.Invoke(this);
        }
    }
}

/*
 * Builds a TRUNCATE TABLE statement for TableObj's table, which the inherited Execute passes to
 * the executor delegate.
 */
using System;
using System.Text;
using Draderel.Common.Utils;

namespace Draderel.Common.Database
{
    public class TruncateAction : ExecuteDatabaseAction
    {
        public TruncateAction(Action<ExecuteDatabaseAction> executor, TableObject tableObj) : base(executor, tableObj)
        {
        }

        /// <summary>
        /// Takes no conditions and ignores noLock. Any where state on the object has no effect, and
        /// the whole table is emptied.
        /// </summary>
        public override string CreateSql(bool noLock = false)
        {
            StringBuilder builder = new StringBuilder();

            builder.Append("TRUNCATE TABLE ");
            builder.Append(TableObj.TableName);

            string s = builder.ToString();

            ExceptionUtils.DoCatched(() => { builder = null; }, false, Logging.Log.LogLevel.Warning);

            return s;
        }

        public override string CreateSqlWithoutWhereIn(bool noLock = false)
        {
            return CreateSql(noLock);
        }
    }
}

/*
 * Builds a DELETE statement for TableObj's table. Its conditions come from the chained Where
 * methods, each of which forwards to the matching base AppendWhere overload and returns this. The
 * inherited Execute hands the finished object to the executor delegate.
 */
using System;
using System.Text;

namespace Draderel.Common.Database
{
    public class DeleteAction : ExecuteDatabaseAction
    {
        public DeleteAction(Action<ExecuteDatabaseAction> executor, TableObject tableObj, bool useTableKey) : base(executor, tableObj)
        {
            // With useTableKey, the first condition is the table's key column equal to
            // tableObj.Id.
            if (useTableKey)
            {
                Where(tableObj);
            }
        }


        #region Where
        public DeleteAction Where(TableObject t)
        {
            AppendWhere(t);
            return this;
        }

        public DeleteAction Where(Enum column, object value)
        {
            AppendWhere(column, value);
            return this;
        }

        public DeleteAction Where(Enum column, string op, object value)
        {
            AppendWhere(column, op, value);
            return this;
        }

        public DeleteAction Where(Enum column, string op, object value, string end)
        {
            AppendWhere(column, op, value, end);
            return this;
        }

        public DeleteAction Where(string concat, Enum column, object value)
        {
            AppendWhere(concat, column, value);
            return this;
        }

        public DeleteAction Where(string concat, Enum column, string op, object value)
        {
            AppendWhere(concat, column, op, value);
            return this;
        }

        public DeleteAction Where(string concat, Enum column, string op, object value, string end)
        {
            AppendWhere(concat, column, op, value, end);
            return this;
        }
        #endregion

        /// <summary>
        /// noLock is ignored and only where is used. With no conditions the result is "DELETE FROM
        /// Table" with no WHERE clause, which removes every row.
        /// </summary>
        public override string CreateSql(bool noLock = false)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("DELETE FROM ")
                .Append(TableObj.TableName)
                .Append(@where);

            return sql.ToString();
        }

        /// <summary>
        /// Returns the same text as CreateSql, because whereWithoutWhereIn plays no part in this
        /// statement.
        /// </summary>
        public override string CreateSqlWithoutWhereIn(bool noLock = false)
        {
            return CreateSql(noLock);
        }
    }
}

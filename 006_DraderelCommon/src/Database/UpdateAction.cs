using System;
using System.Collections.Generic;
using System.Threading;
using Draderel.Common.Database;
using Draderel.Utils;

namespace Draderel.Common.Database
{
    public class UpdateAction : ExecuteDatabaseAction
    {
        public UpdateAction(Action<ExecuteDatabaseAction> executor, TableObject tableObj) : base(executor, tableObj)
        {
            // For tables with an id, the object's own condition is added at once. Tables without
            // an id are limited only by Where calls made afterwards.
            if (tableObj.HasId)
            {
                Where(tableObj);
            }
        }

        public UpdateAction Where(TableObject t)
        {
            AppendWhere(t);
            return this;
        }

        /// <summary>
        /// Appends an SQL where statement
        /// </summary>
        /// <param name="column">The column to compare</param>
        /// <param name="value">Anything to compare with the column</param>
        public UpdateAction Where(Enum column, object value)
        {
            AppendWhere(column, value);
            return this;
        }

        /// <summary>
        /// Appends an SQL where statement
        /// </summary>
        /// <param name="column">The column to compare</param>
        /// <param name="op">Anything to compare with the column</param>
        /// <param name="value">Anything to compare with the column</param>
        public UpdateAction Where(Enum column, string op, object value)
        {
            AppendWhere(column, op, value);
            return this;
        }

        /// <summary>
        /// Appends an SQL where statement
        /// </summary>
        /// <param name="column">The column to compare</param>
        /// <param name="op">Anything to compare with the column</param>
        /// <param name="value">Anything to compare with the column</param>
        /// <param name="end">The end of the where condition, e.g. ')'</param>
        public UpdateAction Where(Enum column, string op, object value, string end)
        {
            AppendWhere(column, op, value, end);
            return this;
        }

        /// <summary>
        /// Appends an SQL where statement
        /// </summary>
        /// <param name="column">The column to compare</param>
        /// <param name="value">Anything to compare with the column</param>
        public UpdateAction Where(string concat, Enum column, object value)
        {
            AppendWhere(concat, column, value);
            return this;
        }

        /// <summary>
        /// Appends an SQL where statement
        /// </summary>
        /// <param name="column">The column to compare</param>
        /// <param name="op">Anything to compare with the column</param>
        /// <param name="value">Anything to compare with the column</param>
        public UpdateAction Where(string concat, Enum column, string op, object value)
        {
            AppendWhere(concat, column, op, value);
            return this;
        }

        /// <summary>
        /// Appends an SQL where statement
        /// </summary>
        /// <param name="column">The column to compare</param>
        /// <param name="op">Anything to compare with the column</param>
        /// <param name="value">Anything to compare with the column</param>
        /// <param name="end">The end of the where condition, e.g. ')'</param>
        public UpdateAction Where(string concat, Enum column, string op, object value, string end)
        {
            AppendWhere(concat, column, op, value, end);
            return this;
        }

        /// <summary>
        /// Generates the string, which will be used in DatabaseConnector.CreateSql(), to execute the action
        /// </summary>
        /// <param name="noLock">Whether a dirty read is supported. Because this is an update action, it has no further effect for this method</param>
        public override string CreateSql(bool noLock = false)
        {
            var columnList = new List<string>();
            bool firstNonPKWasFound = false;

            // The primary key is skipped once, and IsPk matches only IdNr. For columns Id, Name,
            // Age with IdNr 0 this gives "Name=@cName,Age=@cAge", and the executor must bind
            // parameters under exactly those names.
            for (int i = 0; i < TableObj.ColumnCount; i++)
            {
                if (!firstNonPKWasFound && TableObj.IsPk(i))
                {
                    firstNonPKWasFound = true;
                    continue;
                }

                var target = TableObj.GetColumnName(i, false);
                columnList.Add($"{target}=@c{target}");
            }

            if (columnList.Contains("dSuppressUntil"))
            {
                Thread.Sleep(10);
            }

            var columns = columnList.Implode(",");
            // SET LANGUAGE runs in the same batch before the UPDATE. In SQL Server this fixes how
            // date strings and month names are read for this statement.
            return "SET LANGUAGE deutsch; UPDATE " + TableObj.TableName + " SET " + columns + " " + where;
        }

        /// <summary>
        /// Generates the string, which will be used in DatabaseConnector.CreateSql(), to execute the action without the where in applied 
        /// </summary>
        /// <param name="noLock">Whether a dirty read is supported. Because this is an update action, it has no further effect for this method</param>
        public override string CreateSqlWithoutWhereIn(bool noLock = false)
        {
            // Updates have no separate where-in form, so both methods return the same statement.
            return CreateSql(noLock);
        }
    }
}

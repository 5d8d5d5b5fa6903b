/*
 * Builds a parameterised INSERT over the table's columns, optionally followed by SELECT
 * SCOPE_IDENTITY(), which the inherited executor delegate then runs. The Where methods mirror
 * those of the other actions and forward to the base AppendWhere overloads.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Utils;

namespace Draderel.Common.Database
{
    public class InsertAction : ExecuteDatabaseAction
    {
        /// <summary>
        /// When true, primary-key columns are left out of the column list, so the database supplies
        /// their values.
        /// </summary>
        private readonly bool autoincrement;

        public InsertAction(Action<ExecuteDatabaseAction> executor, TableObject tableObj, bool autoincrement) : base(executor, tableObj)
        {
            this.autoincrement = autoincrement;
        }

        #region Where
        public InsertAction Where(TableObject t)
        {
            AppendWhere(t);
            return this;
        }

        public InsertAction Where(Enum column, object value)
        {
            AppendWhere(column, value);
            return this;
        }

        public InsertAction Where(Enum column, string op, object value)
        {
            AppendWhere(column, op, value);
            return this;
        }

        public InsertAction Where(Enum column, string op, object value, string end)
        {
            AppendWhere(column, op, value, end);
            return this;
        }

        public InsertAction Where(string concat, Enum column, object value)
        {
            AppendWhere(concat, column, value);
            return this;
        }

        public InsertAction Where(string concat, Enum column, string op, object value)
        {
            AppendWhere(concat, column, op, value);
            return this;
        }

        public InsertAction Where(string concat, Enum column, string op, object value, string end)
        {
            AppendWhere(concat, column, op, value, end);
            return this;
        }
        #endregion

        public override string CreateSql(bool noLock = false)
        {
            List<string> keys = new List<string>();
            List<string> values = new List<string>();
            // Walks the columns by index from 0 to ColumnCount-1. Each kept column gets a
            // parameter named @c plus its column name: column Name gets @cName, and with
            // autoincrement a key column Id is skipped entirely.
            for (int i = 0; i < TableObj.ColumnCount; i++)
            {
                if (TableObj.IsPk(i) && autoincrement)
                    continue;

                string c = TableObj.GetColumnName(i, false);
                keys.Add(c);
                values.Add("@c" + c);
            }

            // SET LANGUAGE deutsch switches the session language to German, which affects how SQL
            // Server reads date strings and names months. With HasId, SELECT SCOPE_IDENTITY()
            // returns the identity value this INSERT generated in the same scope. noLock is
            // ignored.
            string sql = string.Format("SET LANGUAGE deutsch; INSERT INTO {0} ({1}) VALUES ({2}){3}", TableObj.TableName, keys.Implode(","), values.Implode(","), TableObj.HasId ? "; SELECT SCOPE_IDENTITY()" : string.Empty);

            ExceptionUtils.DoCatched(() => { keys.Clear(); }, false, Log.LogLevel.Warning);
            ExceptionUtils.DoCatched(() => { values.Clear(); }, false, Log.LogLevel.Warning);
            ExceptionUtils.DoCatched(() => { keys = null; }, false, Log.LogLevel.Warning);
            ExceptionUtils.DoCatched(() => { values = null; }, false, Log.LogLevel.Warning);

            return sql;
        }

        public override string CreateSqlWithoutWhereIn(bool noLock = false)
        {
            return CreateSql(noLock);
        }
    }
}

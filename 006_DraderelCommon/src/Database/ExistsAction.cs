/*
 * Builds an IF EXISTS query that returns a single 1 or 0 and runs it through a Func executor. The
 * executor also receives the defaultValue given at construction and returns the bool result.
 * Conditions come from the Where and WhereOr methods, which forward to the base AppendWhere
 * overloads and return this for chaining. The selected expression is * unless the constructor
 * resolves a column name from the table's Id.
 */
using System;
using System.Text;
using Draderel.Common.Utils;

namespace Draderel.Common.Database
{
    public class ExistsAction : DatabaseAction
    {
        protected readonly Func<ExistsAction, bool, bool> executor;
        private readonly bool defaultValue;
        public int[] ColumnNr { get; private set; }
        private readonly string select = "*";

        public ExistsAction(Func<ExistsAction, bool, bool> executor, TableObject tableObj, bool defaultValue) : base(tableObj)
        {
            this.executor = executor;
            this.defaultValue = defaultValue;
            ColumnNr = new int[0];

            // When the table has an Id, its value converted to int (0 if not positive) serves as a
            // column index for GetColumnName; an exception from the conversion or the lookup
            // leaves select as *.
            if (tableObj.HasId)
            {
                try
                {
                    select = tableObj.GetColumnName(Convert.ToInt32(tableObj.Id) > 0 ? Convert.ToInt32(tableObj.Id) : 0, false);
                }
// ReSharper disable once EmptyGeneralCatchClause
                catch { }
            }
        }

        /// <summary>
        /// Returns whatever the executor returns; defaultValue is passed through unchanged.
        /// </summary>
        public bool Execute()
        {
            return executor.Invoke(this, defaultValue);
        }

        #region Where
        public ExistsAction Where(TableObject t)
        {
            AppendWhere(t);
            return this;
        }

        public ExistsAction Where(Enum column, object value)
        {
            AppendWhere(column, value);
            return this;
        }

        public ExistsAction WhereOr<TT>(Enum column, TT[] values)
        {
            WhereOr(column, "=", values);
            return this;
        }

        public ExistsAction WhereOr<TT>(Enum column, string op, TT[] values)
        {
            if (values.Length == 0)
                return this;

            if (values.Length == 1)
            {
                AppendWhere(column, op, values[0]);
                return this;
            }

            Where("AND (", column, op, values[0]);

            if (values.Length > 2)
            {
                // Covers the middle elements, indexes 1 to Length-2. The last one is written
                // separately so it can carry the closing parenthesis.
                for (int i = 1; i + 1 < values.Length; i++)
                {
                    Where("OR", column, op, values[i]);
                }
            }

            Where("OR", column, op, values[values.Length - 1], ")");

            return this;
        }

        public ExistsAction Where(Enum column, string op, object value)
        {
            AppendWhere(column, op, value);
            return this;
        }

        public ExistsAction Where(Enum column, string op, object value, string end)
        {
            AppendWhere(column, op, value, end);
            return this;
        }

        public ExistsAction Where(string concat, Enum column, object value)
        {
            AppendWhere(concat, column, value);
            return this;
        }

        public ExistsAction Where(string concat, Enum column, string op, object value)
        {
            AppendWhere(concat, column, op, value);
            return this;
        }

        public ExistsAction Where(string concat, Enum column, string op, object value, string end)
        {
            AppendWhere(concat, column, op, value, end);
            return this;
        }
        #endregion

        public ExistsAction WithoutCache()
        {
            base.WithoutCache();
            return this;
        }

        public override string CreateSql(bool noLock)
        {
            StringBuilder builder = new StringBuilder();

            builder.Append("IF EXISTS (");
            builder.Append("SELECT ");
            builder.Append(select);

            builder.Append(" FROM ");
            builder.Append(TableObj.TableName);

            if (noLock)
            {
                builder.Append(" WITH (NOLOCK) ");
            }

            builder.Append(@where);
            builder.Append(") BEGIN SELECT 1 END ELSE BEGIN SELECT 0 END");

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

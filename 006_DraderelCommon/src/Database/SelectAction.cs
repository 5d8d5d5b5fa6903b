using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Draderel.Common.Database;
using Draderel.Common.Utils;
using Draderel.Utils;

namespace Draderel.Common.Database
{
    public class SelectAction<T> : DatabaseAction where T : TableObject, new()
    {
        private readonly Func<SelectAction<T>, List<T>> _executor;
        protected readonly Action<SelectAction<T>, Func<T, bool>, Func<Exception, bool>> callbackExecutor;

        private string orderBy;
        private string orderByRandom;

        private string top;
        private string rawQuery;
        private bool distinct;

        [SuppressMessage("Design", "CA1051:Do not declare visible instance fields", Justification = "<Pending>")]
        public int MaximumResultCount { get; protected set; }

        [SuppressMessage("Design", "CA1051:Do not declare visible instance fields", Justification = "<Pending>")]
        public int[] ColumnNr { get; private set; }

        private string select = "*";

        public SelectAction(Func<SelectAction<T>, List<T>> executor, Action<SelectAction<T>, Func<T, bool>, Func<Exception, bool>> callbackExecutor) : base(new T())
        {
            if (executor == null)
                throw new ArgumentNullException("executor");

            _executor = executor;
            this.callbackExecutor = callbackExecutor;

            MaximumResultCount = int.MaxValue;
            ColumnNr = new int[0];
        }

        public List<T> Execute(int count)
        {
            if (count <= 1)
            {
                var first = count == 1 ? this.ExecuteFirst() : null;
                return first == null ? new List<T>() : new List<T>() { first };
            }

            Top(count);
            return Execute();
        }

        public List<T> Execute()
        {
            return _executor(this);
        }

        public T ExecuteFirst()
        {
            Top();
            return Execute().FirstOrDefault();
        }

        public void Execute(Func<T, bool> onItem, Func<Exception, bool> onError)
        {
            callbackExecutor(this, onItem, onError);
        }

        #region Where
        public SelectAction<T> Where(T t, bool withoutWhereIn = false)
        {
            AppendWhere(t, withoutWhereIn);
            return this;
        }

        public SelectAction<T> WhereRaw(string raw, bool withoutWhereIn = false)
        {
            AppendWhereRaw(raw, withoutWhereIn);
            return this;
        }

        public SelectAction<T> WhereRaw(Enum column, string op, bool withoutWhereIn = false)
        {
            AppendWhereRaw(column, op, withoutWhereIn);
            return this;
        }

        public SelectAction<T> WhereRaw(string concat, Enum column, string op, bool withoutWhereIn = false)
        {
            AppendWhereRaw(concat, column, op, withoutWhereIn);
            return this;
        }

        /// <summary>
        /// Appends an SQL where statement
        /// </summary>
        /// <param name="column">The column to compare</param>
        /// <param name="value">Anything to compare with the column</param>
        public SelectAction<T> Where(Enum column, object value, bool withoutWhereIn = false)
        {
            AppendWhere(column, value, withoutWhereIn);
            return this;
        }

        /// <summary>
        /// Same as where or with the or keyword, but only for the arrays values
        /// </summary>
        public SelectAction<T> WhereOr<TT>(Enum column, params TT[] values)
        {
            WhereOr(column, "=", values);
            return this;
        }

        /// <summary>
        /// Same as where or with the or keyword, but only for the arrays values
        /// </summary>
        public SelectAction<T> WhereOr<TT>(Enum column, string op, TT[] values)
        {
            if (values.Length == 0)
                return this;

            if (values.Length == 1)
            {
                AppendWhere(column, op, values[0], false);
                return this;
            }

            Where("AND (", column, op, values[0]);
            if (values.Length > 2)
            {
                for (int i = 1; i + 1 < values.Length; i++)
                {
                    Where("OR ", column, op, values[i]);
                }
            }
            Where("OR", column, op, values[values.Length - 1], ")");
            return this;
        }

        /// <summary>
        /// Appends an SQL where statement
        /// </summary>
        /// <param name="column">The column to compare</param>
        /// <param name="op">Anything to compare with the column</param>
        /// <param name="value">Anything to compare with the column</param>
        /// <param name="withoutWhereIn">Whether the where should be used in a where in query</param>
        public SelectAction<T> Where(Enum column, string op, object value, bool withoutWhereIn = false)
        {
            AppendWhere(column, op, value, withoutWhereIn);
            return this;
        }

        /// <summary>
        /// Appends an SQL where statement
        /// </summary>
        /// <param name="column">The column to compare</param>
        /// <param name="op">Anything to compare with the column</param>
        /// <param name="value">Anything to compare with the column</param>
        /// <param name="end">The end of the where condition, e.g. ')'</param>
        /// <param name="withoutWhereIn">Whether the where should be used in a where in query</param>
        public SelectAction<T> Where(Enum column, string op, object value, string end, bool withoutWhereIn = false)
        {
            AppendWhere(column, op, value, end, withoutWhereIn);
            return this;
        }

        /// <summary>
        /// Appends an SQL where statement
        /// </summary>
        /// <param name="column">The column to compare</param>
        /// <param name="value">Anything to compare with the column</param>
        public SelectAction<T> Where(string concat, Enum column, object value, bool withoutWhereIn = false)
        {
            AppendWhere(concat, column, value, withoutWhereIn);
            return this;
        }

        /// <summary>
        /// Appends an SQL where statement
        /// </summary>
        /// <param name="column">The column to compare</param>
        /// <param name="op">Anything to compare with the column</param>
        /// <param name="value">Anything to compare with the column</param>
        public SelectAction<T> Where(string concat, Enum column, string op, object value, bool withoutWhereIn = false)
        {
            AppendWhere(concat, column, op, value, withoutWhereIn);
            return this;
        }

        /// <summary>
        /// Appends an SQL where statement
        /// </summary>
        /// <param name="column">The column to compare</param>
        /// <param name="op">Anything to compare with the column</param>
        /// <param name="value">Anything to compare with the column</param>
        /// <param name="end">The end of the where condition, e.g. ')'</param>
        public SelectAction<T> Where(string concat, Enum column, string op, object value, string end, bool withoutWhereIn = false)
        {
            AppendWhere(concat, column, op, value, end, withoutWhereIn);
            return this;
        }

        public SelectAction<T> WhereIn(Enum column, IEnumerable<int> enumerable)
        {
            List<int> intValues = enumerable.Distinct().ToList();

            if (DictIntWhereIn.ContainsKey(column))
                DictIntWhereIn[column] = DictIntWhereIn[column].Union(intValues).ToList();
            else
                DictIntWhereIn.Add(column, intValues);

            var inCondition = string.Join(", ", intValues);

            if (string.IsNullOrEmpty(inCondition))
            {
                WhereRaw((@where.Length > 0 ? "AND" : "WHERE") + " (0 = 1)", true);
                return this;
            }

            WhereRaw(column, "IN (" + inCondition + ")", true);
            return this;
        }

        public SelectAction<T> WhereIn(Enum column, IEnumerable<long> enumerable)
        {
            List<long> longValues = enumerable.Distinct().ToList();

            if (DictLongWhereIn.ContainsKey(column))
                DictLongWhereIn[column] = DictLongWhereIn[column].Union(longValues).ToList();
            else
                DictLongWhereIn.Add(column, longValues);

            var inCondition = string.Join(", ", longValues);

            if (string.IsNullOrEmpty(inCondition))
            {
                WhereRaw((@where.Length > 0 ? "AND" : "WHERE") + " (0 = 1)", true);
                return this;
            }

            WhereRaw(column, "IN (" + inCondition + ")", true);
            return this;
        }

        public SelectAction<T> WhereIn(Enum column, IEnumerable<string> enumerable)
        {
            string[] values = enumerable as string[] ?? enumerable.ToArray();
            var stringDistinct = values.Distinct().ToList();
            var signedStringsDistinct = values.Select(x => "'" + x.Replace("'", "''") + "'").Distinct().ToList();

            if (DictStringWhereIn.ContainsKey(column))
                DictStringWhereIn[column] = DictStringWhereIn[column].Union(stringDistinct).ToList();
            else
                DictStringWhereIn.Add(column, stringDistinct);

            var inCondition = string.Join(", ", signedStringsDistinct);

            if (string.IsNullOrEmpty(inCondition))
            {
                WhereRaw((@where.Length > 0 ? "AND" : "WHERE") + " (0 = 1)", true);
                return this;
            }

            WhereRaw(column, "IN (" + inCondition + ")", true);
            return this;
        }

        public SelectAction<T> WhereNotIn(Enum column, IEnumerable<int> enumerable)
        {
            var inCondition = string.Join(", ", enumerable.Distinct());

            if (string.IsNullOrEmpty(inCondition))
            {
                return this;
            }

            WhereRaw(column, "NOT IN (" + inCondition + ")");
            return this;
        }

        public SelectAction<T> WhereNotIn(Enum column, IEnumerable<long> enumerable)
        {
            var inCondition = string.Join(", ", enumerable.Distinct());

            if (string.IsNullOrEmpty(inCondition))
            {
                return this;
            }

            WhereRaw(column, "NOT IN (" + inCondition + ")");
            return this;
        }

        public SelectAction<T> WhereNotIn(Enum column, IEnumerable<string> enumerable)
        {
            enumerable = enumerable.Select(x => "'" + x.Replace("'", "''") + "'").Distinct();
            var inCondition = string.Join(", ", enumerable);

            if (string.IsNullOrEmpty(inCondition))
            {
                return this;
            }

            WhereRaw(column, "NOT IN (" + inCondition + ")");
            return this;
        }

        public SelectAction<T> WhereFirstIsNotNull<U>(Enum column, params SelectAction<U>[] actions) where U : TableObject, new()
        {
            if (actions == null || actions.Length == 0)
                throw new ArgumentException();
            if (actions.Any(x => x.ColumnNr.Length != 1))
                throw new ArgumentException();

            if (actions.Length == 1)
            {
                return WhereRaw(column, $" = ({actions[0]})");
            }

            var afterwards = new StringBuilder();
            afterwards.Append(" = ");
            if (actions.Length == 2)
            {
                afterwards.Append($"ISNULL(({actions[0]}),({actions[1]}))");
            }
            else if (actions.Length == 3)
            {
                afterwards.Append($"ISNULL(ISNULL(({actions[0]}),({actions[1]})),({actions[2]}))");
            }
            else if (actions.Length == 4)
            {
                afterwards.Append($"ISNULL(ISNULL(ISNULL(({actions[0]}),({actions[1]})),({actions[2]})),({actions[3]}))");
            }
            else
            {
                afterwards.Insert(afterwards.Length, "ISNULL(", actions.Length - 1);
                afterwards.Append($"({actions[0]})");
                for (var i = 1; i < actions.Length; i++)
                {
                    afterwards.Append($",({actions[i]}))");
                }
            }

            return WhereRaw(column, afterwards.ToString());
        }
        #endregion

        /// <summary>
        /// Defines the size of the result. In sql it will generate 'TOP x' to ensure a queries limit
        /// </summary>
        public SelectAction<T> Select(int count)
        {
            MaximumResultCount = count;
            Top(count);
            return this;
        }

        /// <summary>
        /// Defines which columns should be requested
        /// </summary>
        public SelectAction<T> ExplicitColumns(params Enum[] columns)
        {
            ColumnNr = columns.Select(TableObj.GetColumnNr).ToArray();
            select = string.Join(", ", ColumnNr.Select(i => TableObj.GetColumnName(i, true)));
            return this;
        }

        /// <summary>
        /// Defines which columns should be requested
        /// </summary>
        public SelectAction<T> ExplicitColumns(int count, params Enum[] columns)
        {
            Select(count);
            ExplicitColumns(columns);
            return this;
        }

        /// <summary>
        /// Defines a sorted output by the first column of the table
        /// </summary>
        public SelectAction<T> OrderBy()
        {
            orderBy = " ORDER BY " + TableObj.GetColumnName(TableObj.GetColumnKey(0));
            return this;
        }

        /// <summary>
        /// Defines a sorted output by the table object
        /// </summary>
        public SelectAction<T> OrderBy(Enum column)
        {
            orderBy = " ORDER BY " + TableObj.GetColumnName(column);
            return this;
        }

        /// <summary>
        /// Defines a sorted output by table object
        /// </summary>
        public SelectAction<T> OrderBy(TableObject tableOfColumn1, Enum column1, TableObject tableOfColumn2, Enum column2)
        {
            orderBy = " ORDER BY " + tableOfColumn1.TableName + "." + tableOfColumn1.GetColumnName(column1) + ", " + tableOfColumn2.TableName + "." + tableOfColumn2.GetColumnName(column2);
            return this;
        }

        /// <summary>
        /// Defines a sorted output
        /// </summary>
        /// <param name="column">The column to compare</param>
        /// <param name="addition">Some specific sql declaration like NOLOCK , READUNCOMMITTED , ...</param>
        public SelectAction<T> OrderBy(Enum column, string addition)
        {
            orderBy = " ORDER BY " + TableObj.GetColumnName(column) + " " + addition;
            return this;
        }

        /// <summary>
        /// Defines a sorted output descending by the first column of the table
        /// </summary>
        public SelectAction<T> OrderByDesc()
        {
            orderBy = " ORDER BY " + TableObj.GetColumnName(TableObj.GetColumnKey(0)) + " DESC";
            return this;
        }

        /// <summary>
        /// Defines a sorted output descending
        /// </summary>
        public SelectAction<T> OrderByDesc(Enum column)
        {
            orderBy = " ORDER BY " + TableObj.GetColumnName(column) + " DESC";
            return this;
        }

        /// <summary>
        /// Defines a sorted output descending
        /// </summary>
        /// <param name="column">The column to compare</param>
        /// <param name="addition">Some specific sql declaration like NOLOCK , READUNCOMMITTED , ...</param>
        public SelectAction<T> OrderByDesc(Enum column, string addition)
        {
            orderBy = " ORDER BY " + TableObj.GetColumnName(column) + " DESC " + addition;
            return this;
        }

        /// <summary>
        /// Returns the result in a random order. May be extended for specific tables or connectors
        /// </summary>
        public SelectAction<T> Random()
        {
            orderByRandom = " ORDER BY NEWID()";
            return this;
        }

        /// <summary>
        /// Defines a result with only one instance of each row. Only these columns will be requested, which were selected with an ExplicitColumn condition.
        /// </summary>
        public SelectAction<T> Distinct()
        {
            distinct = true;
            return this;
        }

        /// <summary>
        /// Defines the size of the result to 1 only. In sql it will generate 'TOP 1' to ensure a queries limit
        /// </summary>
        public SelectAction<T> Top()
        {
            MaximumResultCount = 1;
            Top(1);
            return this;
        }

        /// <summary>
        /// Defines the size of the result. In sql it will generate 'TOP x' to ensure a queries limit
        /// </summary>
        public SelectAction<T> Top(int count)
        {
            MaximumResultCount = count;
            top = $" TOP {count} ";
            return this;
        }

        /// <summary>
        /// Defines the size of the result. In sql it will generate 'TOP x y' to ensure a queries limit and whatever to add
        /// </summary>
        public SelectAction<T> Top(int count, string addition)
        {
            MaximumResultCount = count;
            top = $" TOP {count} {addition}";
            return this;
        }

        /// <summary>
        /// Appends a join action with the specified table. 
        /// </summary>
        /// <param name="table">The table to join on </param>
        /// <param name="columnFromJoiningTable">The id column in the table to join on. E.g. ON Table.columnFromJoiningTable</param>
        /// <param name="columnFromThisTable">The id column from this table,  E.g. ON x.columnFromJoiningTable = x.columnFromThisTable</param>
        public SelectAction<T> Join(TableObject table, Enum columnFromJoiningTable, Enum columnFromThisTable)
        {
            join += " JOIN " + table.TableName + " ON " + table.TableName + "." + table.GetColumnName(columnFromJoiningTable) + "=" + TableObj.TableName + "." + TableObj.GetColumnName(columnFromThisTable) + " ";
            return this;
        }

        public SelectAction<T> Raw(string query)
        {
            rawQuery = query;
            return this;
        }

        public new SelectAction<T> WithoutCache()
        {
            base.WithoutCache();
            return this;
        }

        private string CreateSqlStmt(bool noLock, bool withoutWhereIn = false)
        {
            if (rawQuery.HasContent(false))
            {
                return rawQuery;
            }

            var builder = new StringBuilder();
            builder.Append("SELECT ");
            if (distinct)
            {
                builder.Append(" DISTINCT ");
            }
            if (top != null)
            {
                builder.Append(top);
            }
            builder.Append(select);
            builder.Append(" FROM ");
            builder.Append(TableObj.TableName);
            if (noLock)
            {
                builder.Append(" WITH (NOLOCK) ");
            }
            if (join != null)
            {
                builder.Append(join);
            }
            builder.Append(withoutWhereIn ? whereWithoutWhereIn : where);
            if (orderBy != null)
            {
                builder.Append(orderBy);
            }
            else if (orderByRandom != null)
            {
                builder.Append(orderByRandom);
            }

            var sql = builder.ToString();
            ExceptionUtils.DoCatched(() => builder = null, logLevel: Logging.Log.LogLevel.Warning);
            return sql;
        }

        /// <summary>
        /// Generates the string, which will be used in DatabaseConnector.CreateSql(), to execute the action
        /// </summary>
        /// <param name="noLock">Whether a dirty read is supported</param>
        public override string CreateSql(bool noLock)
        {
            return CreateSqlStmt(noLock);
        }

        /// <summary>
        /// Generates the string, which will be used in DatabaseConnector.CreateSql(), to execute the action without the where in applied 
        /// </summary>
        /// <param name="noLock">Whether a dirty read is supported</param>
        public override string CreateSqlWithoutWhereIn(bool noLock)
        {
            return CreateSqlStmt(noLock, true);
        }
    }
}

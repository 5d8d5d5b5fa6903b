/*
 * Builds one aggregate SELECT statement over a single table through a fluent chain, and leaves
 * running it to a delegate supplied by the caller. Each Where, WhereOr or WhereIn call adds to
 * condition text inherited from DatabaseAction and returns the same instance, so calls can be
 * chained in any order. Count, Min, Max, Sum and Average each replace the select expression, so
 * only the last one called takes effect. Execute hands this object and the default value to the
 * executor, which can call CreateSql or CreateSqlWithoutWhereIn to get the statement text.
 */
namespace Draderel.Common.Database
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    public class AggregateAction<T> : DatabaseAction
    {
        /// <summary>
        /// Starts as "*", so a chain with no aggregate call selects every column; each aggregate
        /// method overwrites this value.
        /// </summary>
        private string select = "*";
        /// <summary>
        /// Receives this action and the default value, and whatever it returns is the result of
        /// Execute, so running the SQL and reading its result are both left to this delegate.
        /// </summary>
        private readonly Func<AggregateAction<T>, T, T> _executor;
        private readonly T _defaultValue;

        public AggregateAction(Func<AggregateAction<T>, T, T> executor, TableObject tableObj, T defaultValue) : base(tableObj)
        {
            _executor = executor;
            _defaultValue = defaultValue;
        }

        /// <summary>
        /// No SQL is built here; the executor decides whether and when to call CreateSql.
        /// </summary>
        public T Execute()
        {
            return _executor(this, _defaultValue);
        }


        public AggregateAction<T> Where(TableObject t, bool withoutWhereIn = false)
        {
            this.AppendWhere(t, withoutWhereIn);
            return this;
        }

        public AggregateAction<T> WhereRaw(string raw, bool withoutWhereIn = false)
        {
            this.AppendWhereRaw(raw, withoutWhereIn);
            return this;
        }

        public AggregateAction<T> WhereRaw(Enum column, string op, bool withoutWhereIn = false)
        {
            this.AppendWhereRaw(column, op, withoutWhereIn);
            return this;
        }

        public AggregateAction<T> WhereRaw(string concat, Enum column, string op, bool withoutWhereIn = false)
        {
            this.AppendWhereRaw(concat, column, op, withoutWhereIn);
            return this;
        }

        public AggregateAction<T> Where(Enum column, object value, bool withoutWhereIn = false)
        {
            this.AppendWhere(column, value, withoutWhereIn);
            return this;
        }

        public AggregateAction<T> WhereOr<TT>(Enum column, TT[] values)
        {
            this.WhereOr(column, "=", values);
            return this;
        }

        /// <summary>
        /// With values a, b, c this appends "AND (" column op a, then "OR " column op b, then "OR"
        /// column op c followed by ")", which gives one parenthesized OR group. An empty array adds
        /// nothing, and a single value is added as a plain condition without parentheses.
        /// </summary>
        public AggregateAction<T> WhereOr<TT>(Enum column, string op, TT[] values)
        {
            if (values.Length == 0)
                return this;
            if (values.Length == 1)
            {
                this.AppendWhere(column, op, values[0], false);
                return this;
            }
            else
            {
                this.Where("AND (", column, op, values[0]);
                if (values.Length > 2)
                {
                    // The bound i + 1 < Length stops before the last index, which is written
                    // separately so it can carry the closing parenthesis; with exactly two values
                    // the loop body never runs.
                    for (int i = 1; i + 1 < values.Length; i++)
                    {
                        this.Where("OR ", column, op, values[i]);
                    }
                }
                this.Where("OR", column, op, values[values.Length - 1], ")");
            }

            return this;
        }

        public AggregateAction<T> Where(Enum column, string op, object value, bool withoutWhereIn = false)
        {
            this.AppendWhere(column, op, value, withoutWhereIn);
            return this;
        }

        public AggregateAction<T> Where(Enum column, string op, object value, string end, bool withoutWhereIn = false)
        {
            this.AppendWhere(column, op, value, end, withoutWhereIn);
            return this;
        }

        public AggregateAction<T> Where(string concat, Enum column, object value, bool withoutWhereIn = false)
        {
            this.AppendWhere(concat, column, value, withoutWhereIn);
            return this;
        }

        public AggregateAction<T> Where(string concat, Enum column, string op, object value,
            bool withoutWhereIn = false)
        {
            this.AppendWhere(concat, column, op, value, withoutWhereIn);
            return this;
        }

        public AggregateAction<T> Where(string concat, Enum column, string op, object value, string end,
            bool withoutWhereIn = false)
        {
            this.AppendWhere(concat, column, op, value, end, withoutWhereIn);
            return this;
        }


        /// <summary>
        /// Duplicates are dropped first, and the values are merged by union into DictIntWhereIn
        /// under this column, so repeated calls for one column accumulate. For example, input {3,
        /// 3, 5} produces "IN (3, 5)". The clause is added with withoutWhereIn set to true.
        /// </summary>
        public AggregateAction<T> WhereIn(Enum column, IEnumerable<int> enumerable)
        {
            var data = enumerable.Distinct().ToList();
            if (DictIntWhereIn.ContainsKey(column))
                DictIntWhereIn[column] = DictIntWhereIn[column].Union(data).ToList();
            else
                DictIntWhereIn.Add(column, data); 
            var str = String.Join(", ", data);
            // Empty input joins to an empty string. In that case, instead of an invalid "IN ()",
            // the always-false condition "(0 = 1)" is added, prefixed with WHERE if no condition
            // text exists yet and AND otherwise. The result is that an empty list matches no rows.
            if (String.IsNullOrEmpty(str))
            {
                this.WhereRaw((this.where.Length > 0 ? "AND" : "WHERE") + " (0 = 1)", true);
                return this;
            }

            this.WhereRaw(column, "IN (" + str + ")", true);
            return this;
        }

        /// <summary>
        /// Same steps as the int overload, but the values are recorded in DictLongWhereIn.
        /// </summary>
        public AggregateAction<T> WhereIn(Enum column, IEnumerable<long> enumerable)
        {
            var data = enumerable.Distinct().ToList();
            if (DictLongWhereIn.ContainsKey(column))
                DictLongWhereIn[column] = DictLongWhereIn[column].Union(data).ToList();
            else
                DictLongWhereIn.Add(column, data);
            var str = String.Join(", ", data);
            if (String.IsNullOrEmpty(str))
            {
                this.WhereRaw((this.where.Length > 0 ? "AND" : "WHERE") + " (0 = 1)", true);
                return this;
            }
            this.WhereRaw(column, "IN (" + str + ")", true);
            return this;
        }

        public AggregateAction<T> WhereIn(Enum column, IEnumerable<String> enumerable)
        {
            // The input is materialized once, because it is enumerated twice below.
            var array = enumerable as string[] ?? enumerable.ToArray();
            var data =
                array.Distinct()
                    .ToList();
            // Each value becomes a SQL literal with embedded single quotes doubled, so O'Neil
            // becomes 'O''Neil'. The dictionary keeps the raw values in data, not these quoted
            // forms.
            var wherein =
                array.Distinct()
                    .Select(x => "'" + x.Replace("'", "''") + "'").Distinct().ToList();
            if (DictStringWhereIn.ContainsKey(column))
                DictStringWhereIn[column] = DictStringWhereIn[column].Union(data).ToList();
            else
                DictStringWhereIn.Add(column, data);
            var str = String.Join(", ", wherein);
            if (String.IsNullOrEmpty(str))
            {
                this.WhereRaw((this.where.Length > 0 ? "AND" : "WHERE") + " (0 = 1)", true);
                return this;
            }

            this.WhereRaw(column, "IN (" + str + ")", true);
            return this;
        }

        /// <summary>
        /// Empty input adds no condition, so nothing is excluded. Unlike WhereIn, the values are
        /// not recorded in any dictionary, and the clause is added with withoutWhereIn set to
        /// false.
        /// </summary>
        public AggregateAction<T> WhereNotIn(Enum column, IEnumerable<int> enumerable)
        {
            var str = String.Join(", ", enumerable.Distinct());
            if (String.IsNullOrEmpty(str))
                return this;
            this.WhereRaw(column, "NOT IN (" + str + ")", false);
            return this;
        }

        public AggregateAction<T> WhereNotIn(Enum column, IEnumerable<long> enumerable)
        {
            var str = String.Join(", ", enumerable.Distinct());
            if (String.IsNullOrEmpty(str))
                return this;
            this.WhereRaw(column, "NOT IN (" + str + ")", false);
            return this;
        }

        public AggregateAction<T> WhereNotIn(Enum column, IEnumerable<String> enumerable)
        {
            var str = String.Join(", ", enumerable.Select((x) => "\"" + x.Replace("\"", "'") + "\"").Distinct());
            if (String.IsNullOrEmpty(str))
                return this;
            this.WhereRaw(column, "NOT IN (" + str + ")", false);
            return this;
        }

        public AggregateAction<T> Count()
        {
            return this.Count("*");
        }

        /// <summary>
        /// Resolves the column name through TableObj.GetColumnName; the parameterless overload
        /// counts "*" instead.
        /// </summary>
        public AggregateAction<T> Count(Enum column)
        {
            return this.Count(this.TableObj.GetColumnName(column));
        }

        public AggregateAction<T> Count(string column)
        {
            this.select = "count(" + column + ")";
            return this;
        }

        /// <summary>
        /// Like the other aggregate methods, this overwrites select, so a chain such as
        /// Count().Sum(x) produces only the sum.
        /// </summary>
        public AggregateAction<T> Min(Enum column)
        {
            this.select = "min(" + this.TableObj.GetColumnName(column) + ")";
            return this;
        }

        public AggregateAction<T> Max(Enum column)
        {
            this.select = "max(" + this.TableObj.GetColumnName(column) + ")";
            return this;
        }

        public AggregateAction<T> Sum(Enum column)
        {
            this.select = "sum(" + this.TableObj.GetColumnName(column) + ")";
            return this;
        }

        public AggregateAction<T> Average(Enum column)
        {
            this.select = "avg(" + this.TableObj.GetColumnName(column) + ")";
            return this;
        }

        /// <summary>
        /// Calls the base method and then returns this typed instance, so the fluent chain can
        /// continue.
        /// </summary>
        public AggregateAction<T> WithoutCache()
        {
            base.WithoutCache();
            return this;
        }

        /// <summary>
        /// Concatenates "SELECT ", the select expression, " FROM " and the table name, then the
        /// optional NOLOCK hint, the join text when one is set, and finally a condition buffer. For
        /// example, Count() on a table Orders, with noLock false, no join and no conditions, gives
        /// "SELECT count(*) FROM Orders".
        /// </summary>
        private string CreateSqlStmt(bool noLock, bool withoutWhereIn = false)
        {
            var builder = new StringBuilder();

            builder.Append("SELECT ");
            builder.Append(this.select);
            builder.Append(" FROM ");
            builder.Append(this.TableObj.TableName);
            if (noLock)
                builder.Append(" WITH (NOLOCK) ");
            {
                if (this.join != null)
                    builder.Append(join);
            }
            // The flag chooses which inherited buffer supplies the conditions: whereWithoutWhereIn
            // when true, where otherwise.
            builder.Append(withoutWhereIn ? this.whereWithoutWhereIn : this.where);
            return builder.ToString();
        }

        /// <summary>
        /// Uses the where buffer, which includes every clause added through this class.
        /// </summary>
        public override string CreateSql(bool noLock)
        {
            return this.CreateSqlStmt(noLock);
        }

        /// <summary>
        /// Differs from CreateSql only in passing true, so the statement ends with
        /// whereWithoutWhereIn instead.
        /// </summary>
        public override string CreateSqlWithoutWhereIn(bool noLock)
        {
            return this.CreateSqlStmt(noLock, true);
        }
    }
}

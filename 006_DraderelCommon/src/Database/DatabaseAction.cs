/*
 * Base for the SQL statement builders: each subclass turns TableObj and the state gathered here
 * into a SQL string through CreateSql. Callers add conditions through the AppendWhere overloads.
 * Each overload writes the clause into both the where buffer and the whereWithoutWhereIn buffer,
 * unless withoutWhereIn is true, and stores each parameter value in Values under a generated key.
 * JoinForWhereIn collects join text, and WithCache starts true until WithoutCache clears it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Draderel.Utils;

namespace Draderel.Common.Database
{
    public abstract class DatabaseAction
    {
        /// <summary>
        /// The default for noLock here is true, while the overrides declare false; C# takes the
        /// default from the static type of the call, so ToString, which calls through this class,
        /// passes true.
        /// </summary>
        public abstract string CreateSql(bool noLock = true);
        public abstract string CreateSqlWithoutWhereIn(bool noLock = true);

        protected internal TableObject TableObj { get; }
        public bool WithCache { get; private set; }

        /// <summary>
        /// Both buffers start empty, and the first clause written into each gets WHERE instead of
        /// the caller's connector, so each one is either empty or a complete WHERE clause with a
        /// leading space.
        /// </summary>
        protected readonly StringBuilder where = new StringBuilder();
        protected readonly StringBuilder whereWithoutWhereIn = new StringBuilder();

        protected string join;

        /// <summary>
        /// Parameter values keyed by name without the @ sign, e.g. wName; all AppendWhere calls on
        /// this instance share it.
        /// </summary>
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public readonly Dictionary<Enum, List<int>> DictIntWhereIn = new Dictionary<Enum, List<int>>();
        public readonly Dictionary<Enum, List<long>> DictLongWhereIn = new Dictionary<Enum, List<long>>();
        public readonly Dictionary<Enum, List<string>> DictStringWhereIn = new Dictionary<Enum, List<string>>();

        protected DatabaseAction(TableObject tableObj)
        {
            if (tableObj == null) throw new ArgumentNullException("tableObj");

            TableObj = tableObj;
            WithCache = true;
        }

        protected void WithoutCache()
        {
            WithCache = false;
        }

        /// <summary>
        /// Appends the text as given, with no WHERE or connector added, so the caller must supply
        /// them. raw is used as a composite format string with no arguments, so any literal braces
        /// in it must be doubled.
        /// </summary>
        protected void AppendWhereRaw(string raw, bool withoutWhereIn = false)
        {
            where.AppendFormat(raw);
            if (!withoutWhereIn)
            {
                whereWithoutWhereIn.AppendFormat(raw);
            }
        }

        protected void AppendWhereRaw(Enum column, string op, bool withoutWhereIn = false)
        {
            AppendWhereRaw("AND", column, op, withoutWhereIn);
        }

        /// <summary>
        /// Writes a condition with no parameter: op "IS NOT NULL" on column Col gives " WHERE Col
        /// IS NOT NULL" as the first clause and " AND Col IS NOT NULL" after others. Each buffer
        /// checks its own length, because the two can differ.
        /// </summary>
        protected void AppendWhereRaw(string concat, Enum column, string op, bool withoutWhereIn = false)
        {
            string c = TableObj.GetColumnName(column);

            where.AppendFormat(" {0} ", where.Length == 0 ? "WHERE" : concat);
            where.AppendFormat("{0} {1}", c, op);

            if (!withoutWhereIn)
            {
                whereWithoutWhereIn.AppendFormat(" {0} ", whereWithoutWhereIn.Length == 0 ? "WHERE" : concat);
                whereWithoutWhereIn.AppendFormat("{0} {1}", c, op);
            }
        }

        protected void AppendWhere(TableObject t, bool withoutWhereIn = false)
        {
            AppendWhere("AND", t.GetColumnKey(t.IdNr), "=", t.Id, string.Empty, withoutWhereIn);
        }

        protected void AppendWhere(Enum column, object value, bool withoutWhereIn = false)
        {
            AppendWhere("AND", column, "=", value, string.Empty, withoutWhereIn);
        }

        protected void AppendWhere(Enum column, string op, object value, bool withoutWhereIn = false)
        {
            AppendWhere("AND", column, op, value, string.Empty, withoutWhereIn);
        }

        protected void AppendWhere(Enum column, string op, object value, string end, bool withoutWhereIn = false)
        {
            AppendWhere("AND", column, op, value, end, withoutWhereIn);
        }

        protected void AppendWhere(string concat, Enum column, object value, bool withoutWhereIn = false)
        {
            AppendWhere(concat, column, "=", value, string.Empty, withoutWhereIn);
        }

        protected void AppendWhere(string concat, Enum column, string op, object value, bool withoutWhereIn = false)
        {
            AppendWhere(concat, column, op, value, string.Empty, withoutWhereIn);
        }

        protected void AppendWhere(string concat, Enum column, string op, object value, string end, bool withoutWhereIn = false)
        {
            string c = TableObj.GetColumnName(column);
            // Keys stay unique per instance: a second condition on column Name gets wName1 and a
            // third gets wName11, so an earlier value is never overwritten.
            string key = "w" + c;
            while (Values.ContainsKey(key))
                key += "1";

            // The end text is dropped on the first clause, and so is the caller's connector, which
            // WHERE replaces.
            string cat = where.Length == 0 ? "WHERE" : concat;
            string e = where.Length == 0 ? string.Empty : end;

            where.AppendFormat(" {0} ", cat);
            // Convert.ToString(null) returns an empty string, so IS NULL with a null or empty
            // value writes no placeholder. The value is still stored under the key below.
            if (op.Equals("IS NULL") && Convert.ToString(value).Equals(string.Empty))
            {
                where.AppendFormat("{0} {1} {2}", c, op, e);
            }
            else
            {
                where.AppendFormat("{0} {1} @{2} {3}", c, op, key, e);
            }

            if (!withoutWhereIn)
            {
                // Recomputed for the second buffer, which can still be empty while where is not,
                // after earlier clauses were kept out of it.
                cat = whereWithoutWhereIn.Length == 0 ? "WHERE" : concat;
                e = whereWithoutWhereIn.Length == 0 ? string.Empty : end;

                whereWithoutWhereIn.AppendFormat(" {0} ", cat);
                if (op.Equals("IS NULL") && Convert.ToString(value).Equals(string.Empty))
                {
                    whereWithoutWhereIn.AppendFormat("{0} {1} {2}", c, op, e);
                }
                else
                {
                    whereWithoutWhereIn.AppendFormat("{0} {1} @{2} {3}", c, op, key, e);
                }
            }

            // Enum values are stored by name, e.g. a value Active of some enum is stored as the
            // string "Active".
            Values[key] = value != null && value.GetType().IsEnum ? value.ToString() : value;
        }

        /// <summary>
        /// Appends " JOIN tableName ON tableName.column=ThisTable.column " to join and returns this
        /// for chaining; repeated calls add further joins in call order.
        /// </summary>
        public DatabaseAction JoinForWhereIn(string tableName, string columnFromJoiningTable, Enum columnFromThisTable)
        {
            join += " JOIN " + tableName + " ON " + tableName + "." + columnFromJoiningTable + "=" + TableObj.TableName + "." + TableObj.GetColumnName(columnFromThisTable) + " ";
            return this;
        }

        public override string ToString()
        {
            string s = CreateSql();
            foreach (KeyValuePair<string, object> kvp in Values)
            {
                s = s.Replace("@" + kvp.Key, kvp.Value.ToString<object>());
            }
            return s;
        }
    }
}

using System.Collections.Generic;
using Draderel.Common.Database;

namespace Draderel.Wawi
{
    /// <summary>
    /// The query forms the inventory table classes write on the connection and on the select
    /// action: the cached runs of TableObject and a count without a default value.
    /// </summary>
    public static class DatabaseExtensions
    {
        /// <summary>
        /// An aggregate over the table whose result is 0 when the table has no rows.
        /// </summary>
        public static AggregateAction<long> AggregateFunction<T>(this DatabaseConnector databaseConnector) where T : TableObject, new()
        {
            return databaseConnector.AggregateFunction<T>(0L);
        }

        public static List<T> CachedExecute<T>(this DatabaseConnector databaseConnector, SelectAction<T> selectAction) where T : TableObject, new()
        {
            return WawiTable.CachedExecuteOf(databaseConnector, selectAction);
        }

        public static long CachedExecute<T>(this DatabaseConnector databaseConnector, AggregateAction<long> aggregateAction) where T : TableObject, new()
        {
            return WawiTable.CachedExecuteOf<T>(databaseConnector, aggregateAction);
        }

        public static T CachedExecuteFirst<T>(this DatabaseConnector databaseConnector, SelectAction<T> selectAction) where T : TableObject, new()
        {
            return WawiTable.CachedExecuteFirstOf(databaseConnector, selectAction);
        }

        /// <summary>
        /// The select action knows no connection to key a cache by, so it runs the query.
        /// </summary>
        public static List<T> CachedExecute<T>(this SelectAction<T> selectAction) where T : TableObject, new()
        {
            return selectAction.Execute();
        }
    }
}

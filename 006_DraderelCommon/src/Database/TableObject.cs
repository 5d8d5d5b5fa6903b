using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using System.Threading;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Utils;

namespace Draderel.Common.Database
{
    /// <summary>
    /// Table Object is the base class to project a table in the database with all defined columns. For not defined columns, but in the database, there will be a default behavior
    /// </summary>
    [Serializable]
    public abstract class TableObject
    {
        /// <summary>
        /// These caches are shared process-wide by all TableObject types: one MemoryCache per
        /// connector and table type. Every access to this dictionary must hold DatabasesLock.
        /// </summary>
        private static readonly Dictionary<string, MemoryCache> CachedTables = new Dictionary<string, MemoryCache>();
        private static readonly object DatabasesLock = new object();

        /// <summary>
        /// Returns whether the table will use any identity function of MySql and should not increase the id number by one, when inserting
        /// </summary>
        public abstract bool AutoIncrement { get; }

        /// <summary>
        /// will get called before any table is inserted into the database by #databaseConnector
        /// </summary>
        public abstract void PreInsert(DatabaseConnector databaseConnector);

        public abstract string TableName { get; }

        /// <summary>
        /// The columns identifier enumeration
        /// </summary>
        private readonly Type _enumType;

        /// <summary>
        /// All column enum values
        /// </summary>
        private readonly Array _columnKeys;

        /// <summary>
        /// The names of each column in the database
        /// </summary>
        private readonly string[] _columnNames;

        /// <summary>
        /// The values of the columns for this instance of this type
        /// </summary>
        private readonly object[] _columnValues;

        protected abstract void RegisterColumns();

        /// <summary>
        /// An value for the timestamp
        /// </summary>
        public DateTime? TimeStamp { get; set; }

        public virtual bool AllowCaching => true;

        public virtual TimeSpan CacheLifetime => TimeSpan.FromMinutes(10);

        /// <summary>
        /// If the table has a unique identifier, each inserted row in the table will get automatically a new identifier, based on the internal wrapping function of MySql
        /// </summary>
        public virtual bool HasId => true;

        public const int InitialId = -1;

        /// <summary>
        /// The column number of the number id
        /// </summary>
        public virtual int IdNr => 0;
        private const int DefaultNumericValue = 0;

        /// <summary>
        /// Returns the id of this object in this table
        /// </summary>
        public virtual long Id
        {
            // A null id column yields InitialId (-1). DBNull yields 0 instead, through GetValue.
            get
            {
                if (!HasId)
                {
                    Log.ReleaseVerbose("Could not get ID, because {0} has no ID", TableName);
                    throw new NotSupportedException("TableObject has no ID");
                }
                if (this[IdNr] == null)
                {
                    return InitialId;
                }

                return GetValue<long>(IdNr);
            }
            set
            {
                if (!HasId)
                {
                    Log.ReleaseVerbose("Could not set ID, because {0} has no ID", TableName);
                    throw new NotSupportedException("TableObject has no ID");
                }
                this[IdNr] = value;
            }
        }

        public virtual bool UsePkProcedure => true;

        public int ColumnCount { get; }

        /// <summary>
        /// The column arrays are sized from the enum. A column number is the value's position in
        /// Enum.GetValues order, not its numeric value.
        /// </summary>
        protected TableObject(Type enumType)
        {
            _enumType = enumType;

            _columnKeys = Enum.GetValues(enumType);
            ColumnCount = _columnKeys.Length;
            _columnNames = new string[ColumnCount];
            _columnValues = new object[ColumnCount];

            // Id, HasId, IdNr and RegisterColumns are virtual or abstract and are called here,
            // before any derived constructor body runs. Overrides must not depend on fields that
            // the derived constructor sets.
            if (HasId)
            {
                Id = InitialId;
            }

            RegisterColumns();
        }

        public long SelectNextFreeId(DatabaseConnector databaseConnector)
        {
            // Highest id plus one. The aggregate runs without cache so that a stale maximum is not
            // reused.
            return databaseConnector.AggregateFunction(this, default(long)).WithoutCache().Max((Enum)_columnKeys.GetValue(IdNr)).Execute() + 1;
        }

        /// <summary>
        /// Returns the name of the column identified by column
        /// </summary>
        public string GetColumnName(Enum column)
        {
            return GetColumnName(GetColumnNr(column));
        }

        /// <summary>
        /// Returns the name of the column specified by nr
        /// </summary>
        /// <param name="useTableName">true, if the table name should be in front of the column name</param>
        public string GetColumnName(int nr, bool useTableName = false)
        {
            // The name is null if RegisterColumn was never called for nr. With useTableName the
            // result looks like "Tbl.Col".
            if (!useTableName)
            {
                return _columnNames[nr];
            }

            return TableName + "." + _columnNames[nr];
        }

        /// <summary>
        /// Returns the key at nr
        /// </summary>
        public Enum GetColumnKey(int nr)
        {
            return (Enum)_columnKeys.GetValue(nr);
        }

        /// <summary>
        /// Returns the column number of the specified column
        /// </summary>
        public int GetColumnNr(Enum column)
        {
            // Linear search using Enum.Equals, which also compares the enum type. A value of
            // another enum with the same number does not match, and KeyNotFoundException is
            // thrown.
            int i = 0;
            foreach (var k in _columnKeys)
            {
                if (k.Equals(column))
                {
                    return i;
                }
                i++;
            }
            throw new KeyNotFoundException("No column called " + column);
        }

        /// <summary>
        /// Assign the name of this column to the corresponding enum
        /// </summary>
        protected void RegisterColumn(int nr, string columnName)
        {
            _columnNames[nr] = columnName;
        }

        /// <summary>
        /// The column values, translated into a specific enum
        /// </summary>
        public object this[int nr]
        {
            get
            {
                return _columnValues[nr];
            }
            set
            {
                _columnValues[nr] = value;
            }
        }

        public bool IsPk(int number)
        {
            return HasId && IdNr == number;
        }

        /// <summary>
        /// Decodes <see cref="TextUtils.DecodeBool(string,bool)" /> the value in the database with the specified DBName
        /// </summary>
        /// <param name="index">The int which is the databaseField</param>
        protected bool DecodeIntBool(int index)
        {
            return TextUtils.DecodeBool((this[index] ?? 0).ToString());
        }

        /// <summary>
        /// Decodes <see cref="TextUtils.DecodeBool(string,bool)" /> the value in the database with the specified DBName
        /// </summary>
        /// <param name="index">The int which is the databaseField</param>
        protected bool DecodeStringBool(int index)
        {
            return TextUtils.DecodeBool((string)this[index]);
        }

        /// <summary>
        /// Encodes <see cref="TextUtils.EncodeIntBool(bool)" /> the value and saves it to the fields index
        /// </summary>
        /// <param name="index">The int which is the databaseField</param>
        /// <param name="value">The bool which should be saved</param>
        protected void EncodeIntBool(int index, bool value)
        {
            this[index] = TextUtils.EncodeIntBool(value);
        }

        /// <summary>
        /// Encodes <see cref="TextUtils.EncodeStringBool(bool)" /> the value and saves it to the fields index
        /// </summary>
        /// <param name="index">The int which is the databaseField</param>
        /// <param name="value">The bool which should be saved</param>
        protected void EncodeStringBool(int index, bool value)
        {
            this[index] = TextUtils.EncodeStringBool(value);
        }

        /// <summary>
        /// Converts a string into an int. If this fails, the defaultValue will be returned
        /// </summary>
        /// <returns>The integer value of the para value, if valid, or otherwise the default value</returns>
        protected static int DecodeInt(string value, int defaultValue)
        {
            // Null, empty, unparsable or out-of-range text, e.g. "12a" or "99999999999", gives
            // defaultValue. Parsing follows the current culture.
            if (value.IsNullOrEmpty())
            {
                return defaultValue;
            }

            int number;
            return int.TryParse(value, out number) ? number : defaultValue;
        }

        /// <summary>
        /// Converts an database object into the requested type. If the value is missing the default value (0 for numbers, otherwise null / empty string) will be returned
        /// </summary>
        protected T GetValue<T>(int index) where T : IConvertible
        {
            // A null or DBNull value gives 0 converted to T for numeric types, e.g. 0L or 0.0.
            // Other types get default(T), such as null for string and false for bool. Conversion
            // uses the current thread culture, so "1,5" reads differently per culture, and a
            // failed conversion throws.
            if (this[index] == null || this[index] == DBNull.Value)
            {
                return typeof(T) == typeof(byte) || typeof(T) == typeof(sbyte) || typeof(T) == typeof(ushort) || typeof(T) == typeof(uint) ||
                       typeof(T) == typeof(ulong) || typeof(T) == typeof(short) || typeof(T) == typeof(int) || typeof(T) == typeof(long) ||
                       typeof(T) == typeof(decimal) || typeof(T) == typeof(double) || typeof(T) == typeof(float)
                    ? (T)Convert.ChangeType(DefaultNumericValue, typeof(T), Thread.CurrentThread.CurrentCulture)
                    : default(T);
            }
            return (T)Convert.ChangeType(this[index], typeof(T), Thread.CurrentThread.CurrentCulture);
        }

        /// <summary>
        /// Converts an database object into the requested type. If the value is missing, null will be returned
        /// </summary>
        protected T? GetValueOrNull<T>(int index) where T : struct, IConvertible
        {
            // Unlike GetValue, a missing value stays distinguishable from zero.
            if (this[index] == null || this[index] == DBNull.Value)
            {
                return null;
            }
            return GetValue<T>(index);
        }

        protected T GetEnum<T>(int index) where T : struct
        {
            return TextUtils.DecodeEnum(this[index], default(T));
        }

        protected void SetEnum<T>(int index, T t) where T : struct
        {
            // Stores the enum's string form, not its number.
            this[index] = t.ToString();
        }

        public override bool Equals(object obj)
        {
            var otherTable = obj as TableObject;
            // Requires the same runtime type and equal column values; TimeStamp is not compared.
            // The hash includes the mutable column values, so an object must not change while it
            // is a key in a hashed collection.
            var equals = otherTable != null && GetType() == otherTable.GetType() && _columnValues.IsEquals(otherTable._columnValues);
            ExceptionUtils.DoCatched(() => otherTable = null, logLevel:Logging.Log.LogLevel.Warning);
            return equals;
        }

        public override int GetHashCode()
        {
            return (int)HashCode.Of(TableName).AndEach(_columnValues);
        }

        public override string ToString()
        {
            try
            {
                return "[" + TableName + "]";
            }
            catch
            {
                return "unknown";
            }
        }

        #region cache
        /// <summary>
        /// Two connectors whose string forms are equal share one cache.
        /// </summary>
        private static string GetCachedTablesKey<T>(DatabaseConnector databaseConnector) where T : TableObject, new()
        {
            return $"{databaseConnector}::{typeof(T)}";
        }

        /// <summary>
        /// The cache is disposed and removed under the lock, and the next cached read creates a
        /// fresh one.
        /// </summary>
        protected static void ClearCache<T>(DatabaseConnector databaseConnector) where T : TableObject, new()
        {
            string key = GetCachedTablesKey<T>(databaseConnector);

            lock (DatabasesLock)
            {
                if (CachedTables.TryGetValue(key, out var cache))
                {
                    cache.Dispose();
                    CachedTables.Remove(key);
                }
            }
        }

        private static T GetFromCache<T>(MemoryCache cache, SelectAction<T> selectAction) where T : TableObject, new()
        {
            // The key is the action's string form, so two actions share an entry only if they
            // render the same. AddOrGetExisting returns null when this Lazy was newly added and
            // the existing one otherwise, so concurrent callers for one key share one Lazy.
            // PublicationOnly does not cache exceptions, so a failed query is retried on the next
            // access, but a null "not found" result is cached until it expires.
            var key = selectAction.ToString();
            var lifetime = selectAction.TableObj.CacheLifetime;
            var item = new Lazy<T>(selectAction.ExecuteFirst, LazyThreadSafetyMode.PublicationOnly);
            var value = (Lazy<T>) cache.AddOrGetExisting(key, item, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.Add(lifetime) });
            if (value == null)
                value = item;
            return value.Value;
        }

        protected static T CachedExecuteFirst<T>(DatabaseConnector databaseConnector, SelectAction<T> selectAction) where T : TableObject, new()
        {
            if (!selectAction.TableObj.AllowCaching)
                return selectAction.ExecuteFirst();

            var key = GetCachedTablesKey<T>(databaseConnector);
            MemoryCache tableCache;
            lock (DatabasesLock)
            {
                if (!CachedTables.TryGetValue(key, out tableCache))
                {
                    tableCache = new MemoryCache(key);
                    CachedTables.Add(key, tableCache);
                }
            }
            return tableCache == null
                ? selectAction.ExecuteFirst() 
                : GetFromCache(tableCache, selectAction);
        }

        private static List<T> GetListFromCache<T>(MemoryCache cache, SelectAction<T> selectAction) where T : TableObject, new()
        {
            var key = selectAction.ToString();
            var lifetime = selectAction.TableObj.CacheLifetime;
            // Every caller gets the same cached List instance. Changing it changes the result
            // other callers see until the entry expires.
            var item = new Lazy<List<T>>(selectAction.Execute, LazyThreadSafetyMode.PublicationOnly);
            
            var value = (Lazy<List<T>>)cache.AddOrGetExisting(key, item, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.Add(lifetime) });
            if (value == null)
                value = item;
            return value.Value;
        }

        protected static List<T> CachedExecute<T>(DatabaseConnector databaseConnector, SelectAction<T> selectAction) where T : TableObject, new()
        {
            if (!selectAction.TableObj.AllowCaching)
                return selectAction.Execute();

            var key = GetCachedTablesKey<T>(databaseConnector);
            MemoryCache tableCache;
            lock (DatabasesLock)
            {
                if (!CachedTables.TryGetValue(key, out tableCache))
                {
                    tableCache = new MemoryCache(key);
                    CachedTables.Add(key, tableCache);
                }
            }
            return tableCache == null
                ? selectAction.Execute()
                : GetListFromCache(tableCache, selectAction);
        }

        private static long GetLongFromCache(MemoryCache cache, AggregateAction<long> aggregateAction)
        {
            var key = aggregateAction.ToString();
            var lifetime = aggregateAction.TableObj.CacheLifetime;
            var item = new Lazy<long>(aggregateAction.Execute, LazyThreadSafetyMode.PublicationOnly);
            var value = (Lazy<long>)cache.AddOrGetExisting(key, item, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.Add(lifetime) });
            if (value == null)
                value = item;
            return value.Value;
        }

        /// <summary>
        /// T alone chooses the cache, whatever table the aggregate reads, so ClearCache&lt;T&gt;
        /// drops this entry only for that same T.
        /// </summary>
        protected static long CachedExecute<T>(DatabaseConnector databaseConnector, AggregateAction<long> aggregateAction) where T : TableObject, new()
        {
            if (!aggregateAction.TableObj.AllowCaching)
                return aggregateAction.Execute();

            var key = GetCachedTablesKey<T>(databaseConnector);
            MemoryCache tableCache;
            lock (DatabasesLock)
            {
                if (!CachedTables.TryGetValue(key, out tableCache))
                {
                    tableCache = new MemoryCache(key);
                    CachedTables.Add(key, tableCache);
                }
            }
            return tableCache == null
                ? aggregateAction.Execute()
                : GetLongFromCache(tableCache, aggregateAction);
        }
        #endregion

        /// <summary>
        /// Builds a dummy object, which has no basic columns and if this object has an id, this will be specified
        /// </summary>
        /// <typeparam name="T">The table object the base object is based of</typeparam>
        /// <param name="id">The id of this object</param>
        public static T Build<T>(long id) where T : TableObject, new()
        {
            // Only the id is set, and all other columns stay null. For tables without an id, id is
            // ignored.
            var baseObject = new T();
            if (baseObject.HasId)
            {
                baseObject.Id = id;
            }
            return baseObject;
        }

        /// <summary>
        /// Deletes an object, of the specified table, with a specified id
        /// </summary>
        public static bool Delete<T>(DatabaseConnector dbConnector, long id) where T : TableObject, new()
        {
            // Tables without an id return false without touching the database. true only means the
            // delete ran, not that a row matched.
            var obj = Build<T>(id);
            if (!obj.HasId)
            {
                return false;
            }

            dbConnector.Delete(obj).Execute();
            return true;
        }
    }
}

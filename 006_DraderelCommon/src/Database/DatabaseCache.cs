/*
 * Caches query results per database connector and per table in MemoryCache instances, and drops
 * those caches when a statement may change data. DoWithCache sorts each action. Write action
 * types, query text containing a known write keyword and any text that does not start with SELECT
 * all clear the table's cache and run uncached. SELECT actions with WithCache set go through
 * GetOrInsert. The static CachedDatabases dictionary, keyed by connector ToString, holds one
 * DatabaseCacheObject per connector, and each of those holds one MemoryCache per table type.
 * DatabasesLock guards the outer dictionary and the creation of the inner caches.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Caching;
using System.Threading;
using Draderel.Utils;

namespace Draderel.Common.Database
{
  public class DatabaseCache
  {
    /// <summary>
    /// Holds one MemoryCache per table, keyed by the table object's runtime type name, for a single
    /// connector identifier.
    /// </summary>
    private class DatabaseCacheObject
    {
      private readonly Dictionary<string, MemoryCache> _memoryCaches;
      private readonly string _databaseConnectorIdentifier;

      public DatabaseCacheObject(string databaseConnectorIdentifier)
      {
        if (databaseConnectorIdentifier.IsNullOrEmpty())
          throw new ArgumentNullException("databaseConnectorIdentifier");

        _memoryCaches = new Dictionary<string, MemoryCache>();
        _databaseConnectorIdentifier = databaseConnectorIdentifier;
      }

      /// <summary>
      /// Looks up the action's query text in the table's cache. On a miss it stores a Lazy wrapping
      /// onNoCachedObject, expiring at now plus table.CacheLifetime. AddOrGetExisting returns null
      /// when it added the new entry and the existing Lazy otherwise, so concurrent callers for one
      /// query share a single Lazy, and ExecutionAndPublication runs the callback once for it. Any
      /// exception is logged and the callback is then invoked directly, without caching.
      /// </summary>
      public T GetOrInsert<T>(DatabaseAction databaseAction, Func<T> onNoCachedObject)
      {
        if (databaseAction == null) throw new ArgumentNullException("databaseAction");

        var table = databaseAction.TableObj;
        if (table == null) throw new ArgumentNullException("table");

        try
        {
          MemoryCache memoryCache;
          // The static lock serialises the creation of per-table caches with the static
          // ClearCache.
          lock (DatabasesLock)
          {
            memoryCache = GetOrCreateMemoryCache(table);
          }

          // The whole query text is the cache key, so two actions whose text differs at all are
          // stored separately.
          var query = databaseAction.ToString();
          var newLazyValue = new Lazy<T>(onNoCachedObject, LazyThreadSafetyMode.ExecutionAndPublication);
          var oldLazyValue = (Lazy<T>) memoryCache.AddOrGetExisting(query, newLazyValue, new CacheItemPolicy
          {
            AbsoluteExpiration = DateTimeOffset.Now.Add(table.CacheLifetime)
          });
          return ClassUtils.Clone((oldLazyValue ?? newLazyValue).Value);
        }
        catch (Exception e)
        {
          Logging.Log.ReleaseVerbose(e);
        }
        return onNoCachedObject.Invoke();
      }

      private MemoryCache GetMemoryCache(TableObject tableObject)
      {
        // The key uses the table object's type, so all instances of the same table class share one
        // cache.
        var tableName = tableObject.GetType().ToString();
        _memoryCaches.TryGetValue(tableName, out var memoryCache);
        return memoryCache;
      }

      private MemoryCache CreateMemoryCache(TableObject tableObject)
      {
        var tableName = tableObject.GetType().ToString();
        var memoryCache = new MemoryCache(string.Format("{0}.{1}", _databaseConnectorIdentifier, tableObject), null);
        _memoryCaches.Add(tableName, memoryCache);
        return _memoryCaches[tableName];
      }

      private MemoryCache GetOrCreateMemoryCache(TableObject tableObject)
      {
        return GetMemoryCache(tableObject) ??
               CreateMemoryCache(tableObject);
      }

      /// <summary>
      /// With no table, disposes every cache and empties the dictionary. With a table, disposes its
      /// cache and removes its entry; Remove does nothing when the table has no entry.
      /// </summary>
      public void ClearCache(TableObject tableObject = null)
      {
        try
        {
          if (tableObject == null)
          {
            foreach (var cache in _memoryCaches)
            {
              try
              {
                cache.Value?.Dispose();
              }
              catch (Exception e)
              {
                Console.WriteLine(e.Message);
              }
            }
            _memoryCaches.Clear();
          }
          else
          {
            GetMemoryCache(tableObject)?.Dispose();

            var tableName = tableObject.GetType().ToString();
            try
            {
              _memoryCaches.Remove(tableName);
            }
            catch (Exception e)
            {
              Logging.Log.Verbose(e);
            }
          }
        }
        catch (Exception e)
        {
          Logging.Log.ReleaseVerbose(e);
        }
      }
    }

    private const bool USE_DB_CACHE = true;
    private static readonly Type TypeOfUpdateAction = typeof(UpdateAction);
    private static readonly Type TypeOfInsertAction = typeof(InsertAction);
    private static readonly Type TypeOfDeleteAction = typeof(DeleteAction);
    private static readonly Type TypeOfTruncateAction = typeof(TruncateAction);
    private static readonly Type TypeOfExecuteDatabaseAction = typeof(ExecuteDatabaseAction);
    /// <summary>
    /// Matched case-insensitively anywhere in the query text, each with a trailing space. For
    /// example, "SELECT * FROM t WHERE note = 'delete me'" contains "delete " and so clears the
    /// cache and skips it.
    /// </summary>
    private static readonly IReadOnlyList<string> KnownNoCacheWords = new List<string>
      {
        "INSERT ",
        "DELETE ",
        "TRUNCATE ",
        "DROP ",
      }
      .AsReadOnly();

    /// <summary>
    /// Runs onNoCachedObjectCall with or without caching and returns its result; a null connector
    /// throws. The action-type and keyword checks come before the SELECT check, so a SELECT whose
    /// text contains "INSERT " is handled as a write.
    /// </summary>
    public static T DoWithCache<T>(
      DatabaseConnector databaseConnector,
      DatabaseAction databaseAction,
      Func<T> onNoCachedObjectCall)
    {
      if (databaseConnector == null)
        throw new ArgumentNullException("databaseConnector");

      Func<T> call = onNoCachedObjectCall;
      if (databaseAction == null)
        return call.Invoke();
      var tableObject = databaseAction.TableObj;
      if (!tableObject.AllowCaching)
        return call.Invoke();

      var actionType = databaseAction.GetType();
      // The types are compared exactly, so a subclass of these action types is not matched here
      // and falls through to the text checks.
      if (actionType == TypeOfUpdateAction
          || actionType == TypeOfInsertAction
          || actionType == TypeOfDeleteAction
          || actionType == TypeOfTruncateAction
          || actionType == TypeOfExecuteDatabaseAction)
      {
        ClearCache(databaseConnector, tableObject);
        return call.Invoke();
      }

      var query = databaseAction.ToString();
      if (query.ContainsAny(KnownNoCacheWords, StringComparison.OrdinalIgnoreCase))
      {
        ClearCache(databaseConnector, tableObject);
        return call.Invoke();
      }

      // The text is trimmed of leading whitespace and must be followed by a space. So "SELECT*" or
      // a query starting with WITH is not taken as a read and clears the cache below.
      if (query.Trim().StartsWith("SELECT ", StringComparison.OrdinalIgnoreCase))
        return databaseAction.WithCache
          ? GetOrCreateDbCache(databaseConnector).GetOrInsert(databaseAction, call)
          : call.Invoke();

      // Statements that are neither recognised writes nor SELECTs, such as EXEC calls, are treated
      // as possibly changing data.
      ClearCache(databaseConnector, tableObject);
      return call.Invoke();
    }

    /// <summary>
    /// Follows the same decision sequence for actions without a result, with two differences: a
    /// null connector just runs the call, and a SELECT with WithCache throws because there is no
    /// value to cache.
    /// </summary>
    public static void DoWithCache(
      DatabaseConnector databaseConnector,
      DatabaseAction databaseAction,
      Action onNoCachedObjectCall)
    {
      Action call = onNoCachedObjectCall;
      if (databaseConnector == null)
      {
        call.Invoke();
        return;
      }

      if (databaseAction == null)
      {
        call.Invoke();
        return;
      }

      var tableObject = databaseAction.TableObj;
      if (!tableObject.AllowCaching)
      {
        call.Invoke();
        return;
      }

      var actionType = databaseAction.GetType();
      if (actionType == TypeOfUpdateAction
          || actionType == TypeOfInsertAction
          || actionType == TypeOfDeleteAction
          || actionType == TypeOfTruncateAction
          || actionType == TypeOfExecuteDatabaseAction)
      {
        ClearCache(databaseConnector, tableObject);
        call.Invoke();
        return;
      }

      var query = databaseAction.ToString();
      if (query.ContainsAny(KnownNoCacheWords, StringComparison.OrdinalIgnoreCase))
      {
        ClearCache(databaseConnector, tableObject);
        call.Invoke();
        return;
      }

      if (query.Trim().StartsWith("SELECT ", StringComparison.OrdinalIgnoreCase))
      {
        if (databaseAction.WithCache)
          throw new NotImplementedException(string.Format(
            "Select stmts should never be void (and without an returning type!) - stmt was: {0}", databaseAction));
        call.Invoke();
        return;
      }

      ClearCache(databaseConnector, tableObject);
      call.Invoke();
    }

    #region CacheManagement

    /// <summary>
    /// Holds one DatabaseCacheObject per connector, keyed by DatabaseConnector.ToString, and is
    /// read and changed under DatabasesLock.
    /// </summary>
    private static readonly Dictionary<string, DatabaseCacheObject>
      CachedDatabases = new Dictionary<string, DatabaseCacheObject>();
    private static readonly object DatabasesLock = new object();

    /// <summary>
    /// With no connector, clears and drops every database entry. With a connector and a table,
    /// clears only that table's cache. With a connector alone, clears all of its tables and removes
    /// its entry, so the next cached read creates a new one.
    /// </summary>
    public static void ClearCache(DatabaseConnector databaseConnector = null, TableObject tableObject = null)
    {
      lock (DatabasesLock)
      {
        try
        {
          if (databaseConnector == null)
          {
            foreach (var cacheObject in CachedDatabases)
              cacheObject.Value?.ClearCache(null);
            CachedDatabases.Clear();
          }
          else
          {
            var cache = GetDbCache(databaseConnector);
            cache?.ClearCache(tableObject);
            if (tableObject == null)
              CachedDatabases.Remove(databaseConnector.ToString());
          }
        }
        catch (Exception e)
        {
          Logging.Log.ReleaseVerbose(e);
        }
      }
    }

    /// <summary>
    /// Returns null when the connector has no entry yet; both callers hold DatabasesLock.
    /// </summary>
    private static DatabaseCacheObject GetDbCache(DatabaseConnector databaseConnector)
    {
      var key = databaseConnector.ToString();
      CachedDatabases.TryGetValue(key, out var cache);
      return cache;
    }

    private static DatabaseCacheObject CreateDbCache(DatabaseConnector databaseConnector)
    {
      var key = databaseConnector.ToString();
      var databaseCacheObject = new DatabaseCacheObject(key);
      CachedDatabases.Add(key, databaseCacheObject);
      return CachedDatabases[key];
    }

    /// <summary>
    /// Uses the same lock as ClearCache, so creation and removal of a database entry are
    /// serialised with each other.
    /// </summary>
    private static DatabaseCacheObject GetOrCreateDbCache(DatabaseConnector databaseConnector)
    {
      lock (DatabasesLock)
      {
        return GetDbCache(databaseConnector) ?? CreateDbCache(databaseConnector);
      }
    }

    #endregion
  }
}

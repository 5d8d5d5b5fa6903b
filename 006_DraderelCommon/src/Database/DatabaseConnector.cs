/*
 * Runs SQL Server work for objects derived from TableObject. Fluent action objects (select,
 * aggregate, exists, update, delete, truncate, insert) are handed back to the caller and later
 * call the private Execute overloads. Those overloads build a SqlCommand from the action's SQL and
 * bound values and run it through DatabaseCache.DoWithCache. Where-in lists longer than
 * MAXIMUM_WHERE_IN_ELEMENTS are first written to session temp tables that the query joins, and
 * those tables are dropped again after the command, on success and on failure. Stored procedures
 * and raw SQL run directly, retrying on the deadlock error code with a growing pause, and failures
 * of procedures whose name contains "monitor" are swallowed. Static helpers open a connector for
 * one login, run a delegate and dispose it, while static lock objects and a static list of
 * unreadable columns are shared by every instance in the process.
 */
namespace Draderel.Common.Database
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Data;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Data.SqlClient;
    using System.Reflection;

    using Draderel.Common.Logging;
    using Draderel.Utils;
    using Draderel.Common.Interface;
    using Draderel.Common.Utils;
    using Draderel.Common.Database.Unicorn;
    using Draderel.Common.Settings;

    /// <summary>
    /// Each instance owns one DatabaseConnection and is disposable. Callers either use it in a
    /// using block or go through the DoWith helpers, which dispose it for them.
    /// </summary>
    public class DatabaseConnector : IDisposable
    {
        /// <summary>
        /// Every command of this instance is created on this connection, and disposing the instance
        /// disposes it. An asynchronous procedure started by ExecuteProcedureWithoutWaiting is
        /// still ended on this connection in its callback.
        /// </summary>
        private readonly DatabaseConnection _dbConn;

        /// <summary>
        /// One shared login for the Unicorn database, reused by DoWithUnicorn and by the DoWithWawi
        /// overloads that load shop settings themselves.
        /// </summary>
        private static readonly UnicornLogin UnicornLogin = new UnicornLogin();

        /// <summary>
        /// Static, so Save calls on all connectors in the process run one at a time, from the
        /// select through to the insert or update.
        /// </summary>
        static object dbLocker = new object();
        /// <summary>
        /// Serializes ExecuteProcedureWithReturnValue across all instances in the process.
        /// </summary>
        private static readonly object procLocker = new object();
        /// <summary>
        /// Held by every instance around the whole insert path, id selection included. Monitor
        /// locks are reentrant, so the retry calls made inside it on the same thread do not block.
        /// </summary>
        private static readonly object executeInsertLocker = new object();
        /// <summary>
        /// Process-wide list of "Table!Column" keys that SetValues found missing in a result. Once
        /// a key is added, SetValues skips that column for that table on every later read, and
        /// nothing here removes entries.
        /// </summary>
        private static readonly List<string> Ignore = new List<string>();
        /// <summary>
        /// Guards writes to Ignore.
        /// </summary>
        private static readonly object ignoreLocker = new object();
        private static readonly object executeLocker = new object();

        /// <summary>
        /// A where-in list with more elements than this, so 5001 and up, is sent through a temp
        /// table join instead of inline in the SQL. A list of exactly 5000 stays inline.
        /// </summary>
        public const int MAXIMUM_WHERE_IN_ELEMENTS = 5000;
        /// <summary>
        /// Rows per INSERT when filling a where-in temp table. It is also reused as the deadlock
        /// back-off step in milliseconds, so retry n waits n × 100 ms.
        /// </summary>
        public const int BATCH_INSERT_SIZE = 100;

        /// <summary>
        /// Rejects a null login before any connection object is made.
        /// </summary>
        public DatabaseConnector(ILogin login)
        {
            if (login == null)
            {
                throw new ArgumentNullException("login");
            }

            _dbConn = new DatabaseConnection(login);
        }

        /// <summary>
        /// Reads the shop's settings through the caller's connector, then opens a new connector on
        /// the settings' JtlAccess login for the delegate. The caller's connector is not passed to
        /// the delegate and is not disposed here.
        /// </summary>
        [DebuggerStepThrough]
        public static void DoWithWawi(DatabaseConnector unicorn, UShop shop, Action<DatabaseConnector> function)
        {
            var settings = ShopSettings.Load(unicorn, shop);
            DoWith(function, settings.JtlAccess);
        }

        /// <summary>
        /// Opens its own Unicorn connector for the settings lookup. That connector stays open until
        /// the delegate has finished, so two connections are held at once while it runs.
        /// </summary>
        public static void DoWithWawi(UShop shop, Action<DatabaseConnector> function)
        {
            using (var dbConn = new DatabaseConnector(UnicornLogin))
            {
                var settings = ShopSettings.Load(dbConn, shop);
                DoWith(function, settings.JtlAccess);
            }
        }

        /// <summary>
        /// Returning form of the overload above. The delegate's result is passed through while both
        /// connectors are disposed by their using blocks.
        /// </summary>
        public static T DoWithWawi<T>(UShop shop, Func<DatabaseConnector, T> function)
        {
            using (var dbConn = new DatabaseConnector(UnicornLogin))
            {
                var settings = ShopSettings.Load(dbConn, shop);
                return DoWith(function, settings.JtlAccess);
            }
        }

        /// <summary>
        /// Runs the delegate on a fresh connector for the shared Unicorn login.
        /// </summary>
        [DebuggerStepThrough]
        public static void DoWithUnicorn(Action<DatabaseConnector> function)
        {
            DoWith(function, UnicornLogin);
        }


        /// <summary>
        /// The connector is disposed when the delegate returns or throws, so the delegate must not
        /// keep it or hand it to work that outlives the call.
        /// </summary>
        [DebuggerStepThrough]
        public static void DoWith(Action<DatabaseConnector> function, ILogin login)
        {
            using (var dbConn = new DatabaseConnector(login))
            {
                function.Invoke(dbConn);
            }
        }

        /// <summary>
        /// Same as DoWith above, returning the delegate's value.
        /// </summary>
        [DebuggerStepThrough]
        public static T DoWith<T>(Func<DatabaseConnector, T> function, ILogin login)
        {
            using (var dbConn = new DatabaseConnector(login))
            {
                return function.Invoke(dbConn);
            }
        }

        /// <summary>
        /// Disposes only the owned connection; the static locks and the Ignore list are left as
        /// they are.
        /// </summary>
        public void Dispose()
        {
            _dbConn.Dispose();
        }

        public override string ToString()
        {
            return _dbConn.ToString();
        }

        /// <summary>
        /// Reads the schema once and checks only the given types. Each type must derive from
        /// TableObject or CheckConsistency throws ArgumentException.
        /// </summary>
        public Dictionary<Type, List<string>> CheckConsistencyOf(params Type[] types)
        {
            return CheckConsistency(GetTableInfos(), types);
        }

        /// <summary>
        /// Checks every TableObject subclass in the first loaded assembly whose full name contains
        /// "Common,", leaving out the excluded types, which are matched by full type name. A
        /// type-load failure is logged, and the dictionary is then returned empty instead of
        /// throwing.
        /// </summary>
        public Dictionary<Type, List<string>> CheckConsistencyExcept(params Type[] excludedTypes)
        {
            Dictionary<Type, List<string>> ret = new Dictionary<Type, List<string>>();

            try
            {
                var assembly = Array.Exists(AppDomain.CurrentDomain.GetAssemblies(), x => x.FullName.Contains("Common,")) ? Array.Find(AppDomain.CurrentDomain.GetAssemblies(), x => x.FullName.Contains("Common,")) : null; //getting the c# assembly of the dll
                var types = assembly.GetTypes(); //getting the types of this assembly
                var excludedTypeNames = Array.ConvertAll(excludedTypes, x => x.FullName); //cunsructing an array of type names
                var tableObjectType = typeof(TableObject); //type of the class that every type must extend
                // Abstract classes pass this filter; CheckConsistency skips them later.
                Type[] classesToCheck = Array.FindAll(types, x => Array.IndexOf(excludedTypeNames, x.FullName) == -1 && x.IsSubclassOf(tableObjectType)); //Getting all types that should be checked
                ret = CheckConsistency(GetTableInfos(), classesToCheck);
            }
            catch (ReflectionTypeLoadException rtlEx)
            {
                Log.Error(rtlEx);
            }
            catch (TypeLoadException tlEx)
            {
                Log.Error(tlEx);
            }
            catch (InvalidOperationException ioEx)
            {
                Log.Error("Could not check consistency because Common assembly was not found in current AppDomain");
                Log.Error(ioEx);
            }

            return ret;
        }

        /// <summary>
        /// Returns one "table!column" string per column of every user table ('U') and view ('V') in
        /// the current database, for example "Orders!Id". CheckConsistency looks entries up in
        /// exactly this form. A SqlException is wrapped in ReadException together with the command.
        /// </summary>
        public List<string> GetTableInfos()
        {
            List<string> res = new List<string>();
            //Query builder
            StringBuilder query = new StringBuilder();
            query.Append("SELECT dbo.sysobjects.name AS tablename, dbo.syscolumns.name AS columnname FROM dbo.syscolumns ");
            query.Append("INNER JOIN dbo.sysobjects ON dbo.syscolumns.id = dbo.sysobjects.id WHERE (dbo.sysobjects.xtype = 'U' OR dbo.sysobjects.xtype = 'V')");

            using (SqlCommand cmd = _dbConn.CreateCommand(query.ToString()))
            {
                try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string tableName = Draderel.Utils.TextUtils.ToString(reader["tablename"]);
                            string columnName = Draderel.Utils.TextUtils.ToString(reader["columnname"]);
                            res.Add(tableName + "!" + columnName);
                        }

                        return res;
                    }
                }
                catch (SqlException e)
                {
                    throw new ReadException(e, cmd);
                }
            }
        }

        /// <summary>
        /// For each concrete type, creates an instance through its parameterless constructor and
        /// reports every non-empty column name whose "TableName!column" key is absent from
        /// tableInfos. Only types with at least one problem get an entry, so an empty dictionary
        /// means every column was found. Abstract types are skipped without a check.
        /// </summary>
        private Dictionary<Type, List<string>> CheckConsistency(List<string> tableInfos, params Type[] types)
        {
            Dictionary<Type, List<string>> res = new Dictionary<Type, List<string>>();

            foreach (Type type in types)
            {
                if (!type.IsSubclassOf(typeof(TableObject)))
                {
                    throw new ArgumentException("Type " + type.Name + " is no subclass of TableObject");
                }

                if (!type.IsAbstract)
                {
                    List<string> problems = new List<string>();
                    // ReSharper disable once PossibleNullReferenceException
                    TableObject tObj = (TableObject)Activator.CreateInstance(type);
                    for (int colIdx = 0; colIdx < tObj.ColumnCount; ++colIdx)
                    {
                        string colName = tObj.GetColumnName(colIdx);
                        // Empty column names are skipped here, as they are in SetValues.
                        if (Draderel.Utils.TextUtils.HasContent(colName) && !tableInfos.Contains(tObj.TableName + "!" + colName))
                        {
                            problems.Add("Column \"" + colName + "\" not found");
                        }
                    }

                    if (problems.Count > 0)
                    {
                        res[type] = problems;
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Each aggregate helper returns an action bound to Execute&lt;T&gt; with the chosen result
        /// type. The default value is what a NULL or missing scalar yields through GetValue, which
        /// is 0 in this overload.
        /// </summary>
        public AggregateAction<Int64> AggregateFunction<From>() where From : TableObject, new()
        {
            return AggregateFunction<From>(0L);
        }

        public AggregateAction<Int64> AggregateFunction<From>(Int64 defaultValue) where From : TableObject, new()
        {
            return new AggregateAction<Int64>(Execute<Int64>, new From(), defaultValue);
        }

        public AggregateAction<Int64> AggregateFunction(TableObject instance, Int64 defaultValue)
        {
            return new AggregateAction<Int64>(Execute<Int64>, instance, defaultValue);
        }

        public AggregateAction<double> AggregateFunction<From>(double defaultValue) where From : TableObject, new()
        {
            return new AggregateAction<double>(Execute<double>, new From(), defaultValue);
        }

        public AggregateAction<double> AggregateFunction(TableObject instance, double defaultValue)
        {
            return new AggregateAction<double>(Execute<double>, instance, defaultValue);
        }

        public AggregateAction<decimal> AggregateFunction<From>(decimal defaultValue) where From : TableObject, new()
        {
            return new AggregateAction<decimal>(Execute<decimal>, new From(), defaultValue);
        }

        public AggregateAction<decimal> AggregateFunction(TableObject instance, decimal defaultValue)
        {
            return new AggregateAction<decimal>(Execute<decimal>, instance, defaultValue);
        }

        /// <summary>
        /// The exists helpers share the same scalar path with T = bool. Without a given default, a
        /// NULL result reads as false.
        /// </summary>
        public ExistsAction ExistsFunction<From>() where From : TableObject, new()
        {
            return new ExistsAction(Execute<bool>, new From(), false);
        }

        public ExistsAction ExistsFunction(TableObject instance)
        {
            return new ExistsAction(Execute<bool>, instance, false);
        }

        public ExistsAction ExistsFunction<From>(bool defaultValue) where From : TableObject, new()
        {
            return new ExistsAction(Execute<bool>, new From(), defaultValue);
        }

        public ExistsAction ExistsFunction(TableObject instance, bool defaultValue)
        {
            return new ExistsAction(Execute<bool>, instance, defaultValue);
        }

        /// <summary>
        /// The action gets two executors: the list-returning Execute&lt;T&gt; and the streaming
        /// Execute overload that hands each row to a callback.
        /// </summary>
        public SelectAction<T> Select<T>() where T : TableObject, new()
        {
            return new SelectAction<T>(Execute<T>, Execute);
        }

        /// <summary>
        /// Builds an InsertAction with a no-op callback and runs it at once. When AutoIncrement is
        /// set, the table object's Id is filled in from the insert.
        /// </summary>
        public void Insert(TableObject table)
        {
            var insertAction = new InsertAction(x => { }, table, table.AutoIncrement);

            ExecuteInsertInternal(insertAction);
        }

        /// <summary>
        /// Goes through the same InsertAction and ExecuteInsertInternal path as Insert.
        /// </summary>
        public void InsertWithoutTransaction(TableObject table)
        {
            var insertAction = new InsertAction(x => { }, table, table.AutoIncrement);

            ExecuteInsertInternal(insertAction);
        }

        /// <summary>
        /// Returns the update action; nothing runs until the action's Execute is called, as Save
        /// does.
        /// </summary>
        public UpdateAction Update(TableObject table)
        {
            return new UpdateAction(Execute, table);
        }

        /// <summary>
        /// Upserts by primary key: under dbLocker it selects the row matching from, inserts when
        /// none comes back and updates otherwise. Objects without a key are rejected first, because
        /// the lookup needs one. The lock orders Save calls within this process only.
        /// </summary>
        public void Save<From>(From from) where From : TableObject, new()
        {
            if (!from.HasId)
            {
                throw new ArgumentException("Tableobject must have a primary key!");
            }

            lock (dbLocker)
            {
                var result = Select<From>()
                .Where(from)
                .ExecuteFirst();

                if (result == null)
                {
                    var insertAction = new InsertAction(Execute, from, from.AutoIncrement);

                    ExecuteInsertInternal(insertAction);
                }
                else
                {
                    Update(from).Execute();
                }
            }
        }

        public DeleteAction Delete<From>() where From : TableObject, new()
        {
            return new DeleteAction(Execute, new From(), false);
        }

        public DeleteAction Delete(TableObject table)
        {
            return new DeleteAction(Execute, table, true);
        }

        public TruncateAction Truncate<From>() where From : TableObject, new()
        {
            return new TruncateAction(Execute, new From());
        }

        public TruncateAction Truncate(TableObject table)
        {
            return new TruncateAction(Execute, table);
        }

        // Executes stored procedures
        public void ExecuteProcedureWithoutWaiting(string name)
        {
            // Starts the procedure with no parameters, an empty callback and a fresh state object.
            ExecuteProcedureWithoutWaiting(name, new Dictionary<string, object>(), callback => { }, new object());
        }

        /// <summary>
        /// Returns as soon as the command has been started. A deadlock raised while starting is
        /// retried up to MAX_RETRY_COUNT times. Any failure is dropped silently when the name
        /// contains "monitor" in any casing.
        /// </summary>
        public void ExecuteProcedureWithoutWaiting(
            string name, Dictionary<string, object> parameters, AsyncCallback callback, object stateObject, int retryCount = 0)
        {
            DatabaseCache.ClearCache(this);

            // Each parameter key k is written as "@k=@pk" and bound as "@pk". For example,
            // {"kShop": 3} gives "EXECUTE name @kShop=@pkShop" with @pkShop = 3, and a null value
            // is sent as DBNull.
            string paramQuery = (from key in parameters.Keys select "@" + key + "=@p" + key).ToArray().Implode(", ");

            string query = "EXECUTE " + name + " " + paramQuery;

            try
            {
                SqlCommand cmd = _dbConn.CreateCommand(query);
                {
                    foreach (KeyValuePair<string, object> param in parameters)
                    {
                        cmd.Parameters.AddWithValue("@p" + param.Key, param.Value ?? DBNull.Value);
                    }
                    try
                    {
                        // BeginExecuteNonQuery only starts the command. When it has run, the
                        // callback below ends it, which frees the connection for the next command,
                        // then disposes cmd and calls the caller's callback. An error that
                        // happens after the start (a deadlock too) surfaces in EndExecuteNonQuery
                        // and is logged there, unless the procedure is a monitor one.
                        cmd.BeginExecuteNonQuery(result =>
                        {
                            try
                            {
                                cmd.EndExecuteNonQuery(result);
                            }
                            catch (Exception e)
                            {
                                // Errors of monitor procedures are not logged; all others are
                                // logged as warnings and not rethrown.
                                if (!name.ToLower().Contains("monitor"))
                                {
                                    Log.Warning(e);
                                }
                            }
                            finally
                            {
                                cmd.Dispose();
                            }
                            // Runs whether or not EndExecuteNonQuery succeeded, and after cmd has
                            // been disposed.
                            callback?.Invoke(result);
                        }, stateObject);
                    }
                    catch (SqlException e)
                    {
                        // Retry n sleeps n × BATCH_INSERT_SIZE ms: 100 ms, then 200 ms, up to 1000
                        // ms on the tenth, about 5.5 s in all before the error is rethrown.
                        if (e.Number == DEADLOCK_ERROR_CODE && retryCount < MAX_RETRY_COUNT)
                        {
                            retryCount++;
                            Thread.Sleep(retryCount * BATCH_INSERT_SIZE);
                            ExecuteProcedureWithoutWaiting(name, parameters, callback, stateObject, retryCount);
                            return;
                        }

                        throw new ReadException(e, cmd);
                    }
                }
            }
            catch (Exception)
            {
                // Catches everything from building or starting the command, the ReadException
                // above included, and swallows it only for monitor procedures.
                if (name.ToLower().Contains("monitor"))
                {
                    return;
                }
                throw;
            }
        }

        /// <summary>
        /// Runs the procedure with no parameters and waits for it to finish.
        /// </summary>
        public void ExecuteProcedure(string name)
        {
            ExecuteProcedure(name, new Dictionary<string, object>());
        }

        public void ExecuteProcedure(string name, Dictionary<string, object> parameters, int retryCount = 0)
        {
            DatabaseCache.ClearCache(this);
            string paramQuery = (from key in parameters.Keys select "@" + key + "=@p" + key).ToArray().Implode(", ");

            string query = "EXECUTE " + name + " " + paramQuery;

            try
            {
                using (SqlCommand cmd = _dbConn.CreateCommand(query))
                {
                    foreach (KeyValuePair<string, object> param in parameters)
                    {
                        cmd.Parameters.AddWithValue("@p" + param.Key, param.Value ?? DBNull.Value);
                    }

                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (SqlException e)
                    {
                        if (e.Number == DEADLOCK_ERROR_CODE && retryCount < MAX_RETRY_COUNT)
                        {
                            retryCount++;
                            Thread.Sleep(retryCount * BATCH_INSERT_SIZE);
                            ExecuteProcedure(name, parameters, retryCount);
                            return;
                        }
                        throw new ReadException(e, cmd);
                    }
                }
            }
            catch (Exception)
            {
                if (name.ToLower().Contains("monitor"))
                {
                    return;
                }
                throw;
            }
        }

        /// <summary>
        /// Returns ExecuteScalar's first value converted with Convert.ChangeType. For monitor
        /// procedures any failure, conversion included, yields default(T) instead of an exception.
        /// </summary>
        public T ExecuteProcedure<T>(string name, Dictionary<string, object> parameters, int retryCount = 0)
        {
            DatabaseCache.ClearCache(this);
            string paramQuery = (from key in parameters.Keys select "@" + key + "=@p" + key).ToArray().Implode(", ");

            string query = "EXECUTE " + name + " " + paramQuery;

            T returnValue = default(T);

            try
            {
                using (SqlCommand cmd = _dbConn.CreateCommand(query))
                {
                    foreach (KeyValuePair<string, object> param in parameters)
                    {
                        cmd.Parameters.AddWithValue("@p" + param.Key, param.Value ?? DBNull.Value);
                    }

                    try
                    {
                        returnValue = (T)Convert.ChangeType(cmd.ExecuteScalar(), typeof(T));
                        return returnValue;
                    }
                    catch (SqlException e)
                    {
                        if (e.Number == DEADLOCK_ERROR_CODE && retryCount < MAX_RETRY_COUNT)
                        {
                            retryCount++;
                            Thread.Sleep(retryCount * BATCH_INSERT_SIZE);
                            return ExecuteProcedure<T>(name, parameters, retryCount);
                        }

                        throw new ReadException(e, cmd);
                    }
                }
            }
            catch (Exception)
            {
                if (name.ToLower().Contains("monitor"))
                {
                    return returnValue;
                }
                throw;
            }
        }

        /// <summary>
        /// Binds inputs and outputs by name as typed SqlParameters and runs the procedure as
        /// CommandType.StoredProcedure, with a timeout in seconds that defaults to 5. Output values
        /// are copied back into the same Parameter objects after the call, so callers read
        /// outputList afterwards. A parameter that cannot be built is logged and turned into a
        /// ReadException before anything runs.
        /// </summary>
        public void ExecuteProcedure(string name, List<Parameter> inputList, List<Parameter> outputList, int commandTimeout = 5, int retryCount = 0)
        {
            DatabaseCache.ClearCache(this);

            try
            {
                using (SqlCommand cmd = _dbConn.CreateCommand(name))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandTimeout = commandTimeout;

                    // Input parameters
                    if (inputList != null)
                    {
                        foreach (var input in inputList)
                        {
                            try
                            {
                                var p = new SqlParameter("@" + input.Name, input.Type);
                                p.Value = input.Value ?? DBNull.Value;
                                p.Direction = ParameterDirection.Input;
                                // A table-valued parameter needs its SQL type name; for other
                                // types TypeName is left unset.
                                if (input.Type == SqlDbType.Structured && !String.IsNullOrEmpty(input.TypeName))
                                {
                                    p.TypeName = input.TypeName;
                                }
                                cmd.Parameters.Add(p);
                            }
                            catch (Exception ex)
                            {
                                ExceptionUtils.DoCatched(() =>
                                {
                                    Log.ReleaseVerbose($"Error on converting input parameter {input.Name}: {input.Value} for procedure {name}{Environment.NewLine}" +
                                    $"{Environment.NewLine}{ex.Message}");
                                }, false, Log.LogLevel.Warning);
                                throw new ReadException(ex, cmd);
                            }
                        }
                    }

                    // Output parameters
                    if (outputList != null)
                    {
                        foreach (var output in outputList)
                        {
                            try
                            {
                                var p = new SqlParameter("@" + output.Name, output.Type);
                                // Every output parameter gets size 255, which caps variable-length
                                // outputs such as strings at that length.
                                p.Size = 255;
                                p.Direction = ParameterDirection.Output;
                                cmd.Parameters.Add(p);
                            }
                            catch (Exception ex)
                            {
                                ExceptionUtils.DoCatched(() =>
                                {
                                    Log.ReleaseVerbose($"Error on converting output parameter {output.Name}: {output.Value} for procedure {name}{Environment.NewLine}" +
                                    $"{Environment.NewLine}{ex.Message}");
                                }, false, Log.LogLevel.Warning);
                                throw new ReadException(ex, cmd);
                            }
                        }
                    }

                    // Execute the procedure
                    try
                    {
                        cmd.ExecuteNonQuery();

                        // set the output parameters
                        if (outputList != null)
                        {
                            foreach (var output in outputList)
                            {
                                ExceptionUtils.DoCatched(() =>
                                {
                                    output.Value = cmd.Parameters["@" + output.Name].Value;
                                }, false, Log.LogLevel.Warning);
                            }
                        }
                    }
                    catch (SqlException e)
                    {
                        if (e.Number == DEADLOCK_ERROR_CODE && retryCount < MAX_RETRY_COUNT)
                        {
                            retryCount++;
                            Thread.Sleep(retryCount * BATCH_INSERT_SIZE);
                            ExecuteProcedure(name, inputList, outputList, commandTimeout, retryCount);
                            return;
                        }

                        throw new ReadException(e, cmd);
                    }
                    catch (Exception e)
                    {
                        // Log parameters
                        if (inputList != null)
                        {
                            // A non-SQL failure during execution logs every input and output name
                            // and value before it is wrapped in ReadException.
                            foreach (var input in inputList)
                            {
                                ExceptionUtils.DoCatched(() =>
                                {
                                    Log.ReleaseVerbose($"input parameter for procedure {name} was {input.Name}: {input.Value} ");
                                }, false, Log.LogLevel.Warning);
                            }
                        }
                        if (outputList != null)
                        {
                            foreach (var output in outputList)
                            {
                                ExceptionUtils.DoCatched(() =>
                                {
                                    Log.ReleaseVerbose($"output parameter for procedure {name} was {output.Name}: {output.Value} ");
                                }, false, Log.LogLevel.Warning);
                            }
                        }

                        throw new ReadException(e, cmd);
                    }
                }
            }
            catch (Exception)
            {
                if (name.ToLower().Contains("monitor"))
                {
                    return;
                }
                throw;
            }
        }

        /// <summary>
        /// Adds a ReturnValue parameter and hands back the procedure's integer return code.
        /// returnValue stays -1 until the call succeeds, so a swallowed monitor failure also yields
        /// -1.
        /// </summary>
        public void ExecuteProcedure(string name, List<Parameter> inputList, out Int32 returnValue, int commandTimeout = 5, int retryCount = 0)
        {
            DatabaseCache.ClearCache(this);

            returnValue = -1;
            try
            {
                using (SqlCommand cmd = _dbConn.CreateCommand(name))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandTimeout = commandTimeout;

                    // Input parameters
                    if (inputList != null)
                    {
                        foreach (var input in inputList)
                        {
                            var p = new SqlParameter("@" + input.Name, input.Type);
                            p.Value = input.Value ?? DBNull.Value;
                            p.Direction = ParameterDirection.Input;
                            if (input.Type == SqlDbType.Structured && !String.IsNullOrEmpty(input.TypeName))
                            {
                                p.TypeName = input.TypeName;
                            }
                            cmd.Parameters.Add(p);
                        }
                    }

                    // Return valie parameter
                    var rv = new SqlParameter("@ReturnValue", SqlDbType.Int);
                    rv.Direction = ParameterDirection.ReturnValue;
                    cmd.Parameters.Add(rv);

                    try
                    {
                        cmd.ExecuteNonQuery();
                        // A NULL return value also maps to -1.
                        returnValue = (int)(rv.Value ?? -1);
                    }
                    catch (SqlException e)
                    {
                        if (e.Number == DEADLOCK_ERROR_CODE && retryCount < MAX_RETRY_COUNT)
                        {
                            retryCount++;
                            Thread.Sleep(retryCount * BATCH_INSERT_SIZE);
                            ExecuteProcedure(name, inputList, out returnValue, commandTimeout, retryCount);
                            return;
                        }
                        throw new ReadException(e, cmd);
                    }
                }
            }
            catch (Exception)
            {
                if (name.ToLower().Contains("monitor"))
                {
                    return;
                }
                throw;
            }
        }

        /// <summary>
        /// Runs under the static procLocker, so only one such call runs at a time in the process.
        /// With useTransaction, the procedure runs inside a READ UNCOMMITTED transaction that is
        /// committed after success and rolled back when a SqlException is not retried. On success
        /// the list holds one entry, the scalar result; it is empty when a monitor failure is
        /// swallowed.
        /// </summary>
        public List<object> ExecuteProcedureWithReturnValue(string name, bool useTransaction = true, int retryCount = 0)
        {
            DatabaseCache.ClearCache(this);

            lock (procLocker)
            {
                List<object> returnValues = new List<object>();

                try
                {
                    using (SqlCommand cmd = _dbConn.CreateCommand(name))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;

                        if (useTransaction)
                        {
                            // The transaction is begun on the command's own connection and
                            // attached to the command, as SqlClient requires for commands on a
                            // connection with an open transaction.
                            cmd.Transaction = cmd.Connection.BeginTransaction(IsolationLevel.ReadUncommitted);
                        }

                        try
                        {
                            returnValues.Add(cmd.ExecuteScalar());

                            if (useTransaction)
                            {
                                cmd.Transaction.Commit();
                            }
                            return returnValues;
                        }
                        catch (SqlException e)
                        {
                            if (e.Number == DEADLOCK_ERROR_CODE && retryCount < MAX_RETRY_COUNT)
                            {
                                retryCount++;
                                Thread.Sleep(retryCount * BATCH_INSERT_SIZE);
                                return ExecuteProcedureWithReturnValue(name, useTransaction, retryCount);
                            }

                            if (useTransaction)
                            {
                                cmd.Transaction.Rollback();
                            }

                            throw new ReadException(e, cmd);
                        }
                    }
                }
                catch (Exception)
                {
                    if (name.ToLower().Contains("monitor"))
                    {
                        return returnValues;
                    }
                    throw;
                }
            }
        }

        /// <summary>
        /// Wraps the call in IF EXISTS on sys.procedures, so an unknown name runs nothing and still
        /// returns true. The name is compared with sys.procedures.Name, which holds no schema, so a
        /// name like "dbo.x" never matches. False comes back only when the command cannot be built;
        /// execution errors other than retried deadlocks throw ReadException.
        /// </summary>
        public bool TryExecuteProcedureIfExists(
            string name, Dictionary<string, object> parameters, int retryCount = 0)
        {
            DatabaseCache.ClearCache(this);

            string paramQuery = (from key in parameters.Keys select "@" + key + "=@p" + key).ToArray().Implode(", ");

            string query = "IF EXISTS (SELECT 1 FROM sys.procedures WHERE Name = @procName) " +
                "BEGIN " +
                "EXECUTE " + name + " " + paramQuery +
                " END";

            SqlCommand cmd = null;
            try
            {
                cmd = _dbConn.CreateCommand(query);
                cmd.Parameters.AddWithValue("@procName", name ?? string.Empty);

                foreach (KeyValuePair<string, object> param in parameters)
                {
                    cmd.Parameters.AddWithValue("@p" + param.Key, param.Value ?? DBNull.Value);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                if (cmd != null)
                {
                    cmd.Dispose();
                }
                return false;
            }

            try
            {
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (SqlException e)
            {
                if (e.Number == DEADLOCK_ERROR_CODE && retryCount < MAX_RETRY_COUNT)
                {
                    retryCount++;
                    Thread.Sleep(retryCount * BATCH_INSERT_SIZE);
                    return TryExecuteProcedureIfExists(name, parameters, retryCount);
                }

                throw new ReadException(e, cmd);
            }
        }

        /// <summary>
        /// Creates a session-local temp table (the # prefix) with one nvarchar(max) column named
        /// Table_column_guid, so every call gets a fresh name. Values go in with multi-row INSERTs
        /// of up to BATCH_INSERT_SIZE parameters each, so 5001 values take 51 commands. The name is
        /// added to tablesToDrop right after creation, before any insert can fail, and the action
        /// is then told to join against the table.
        /// </summary>
        private void PreparTempTable(
            DatabaseAction action, Enum column, List<object> valueList, List<string> tablesToDrop)
        {
            var columnName = $"{action.TableObj.TableName}_{column}_{Guid.NewGuid().ToString().Replace("-", "")}";
            var tableName = $"#unicorn_whereIn_{columnName}";


            using (var command = _dbConn.CreateCommand($"CREATE TABLE {tableName} ({columnName} nvarchar(max))"))
            {
                command.ExecuteNonQuery();
            }

            tablesToDrop.Add(tableName);

            // Parameter names restart at @value_1 in each batch because each batch is its own
            // command.
            foreach (var values in valueList.Split(BATCH_INSERT_SIZE))
            {
                var queryValues = new List<string>();
                var valueDict = new Dictionary<string, object>();
                int i = 0;
                foreach (var value in values)
                {
                    i++;
                    valueDict.Add($"@value_{i}", value);
                    queryValues.Add($"(@value_{i})");
                }
                var query = $"INSERT INTO {tableName} ({columnName}) VALUES {String.Join(", ", queryValues)}";
                using (var command = _dbConn.CreateCommand(query))
                {
                    foreach (var kvp in valueDict)
                    {
                        command.Parameters.AddWithValue(kvp.Key, kvp.Value);
                    }
                    command.ExecuteNonQuery();
                }
            }
            action.JoinForWhereIn(tableName, columnName, column);
        }

        /// <summary>
        /// Drops each table in its own try, so one failing drop does not stop the rest. All errors
        /// are ignored, so calling this from a catch block never replaces the exception being
        /// rethrown.
        /// </summary>
        private void DropTempTables(IEnumerable<string> tempTables)
        {
            try
            {
                foreach (var table in tempTables)
                {
                    try
                    {
                        using (var command = _dbConn.CreateCommand("DROP TABLE " + table))
                        {
                            command.ExecuteNonQuery();
                        }
                    }
                    catch (Exception) { }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Scalar path for oversized where-in lists. It fills a temp table for every int, long and
        /// string list of the action, not only the oversized ones, then runs the SQL built without
        /// inline where-in clauses and drops the tables. On failure the drop can run twice, once in
        /// the inner catch and once in the outer, and DropTempTables ignores the second round's
        /// errors.
        /// </summary>
        private T ExecuteTWhereInTempTableJoin<T>(DatabaseAction action, T defaultValue)
            where T : IConvertible
        {
            List<string> tablesToDrop = new List<string>();
            try
            {
                foreach (var kvp in action.DictIntWhereIn)
                {
                    // Each list is copied into object form so one PreparTempTable handles int,
                    // long and string values alike.
                    PreparTempTable(action, kvp.Key, kvp.Value.ConvertAll(x => (object)x), tablesToDrop);
                }
                foreach (var kvp in action.DictLongWhereIn)
                {
                    PreparTempTable(action, kvp.Key, kvp.Value.ConvertAll(x => (object)x), tablesToDrop);
                }
                foreach (var kvp in action.DictStringWhereIn)
                {
                    PreparTempTable(action, kvp.Key, kvp.Value.ConvertAll(x => (object)x), tablesToDrop);
                }
                using (SqlCommand cmd = CreatePreparedCommand(action, true, true))
                {
                    T res;
                    try
                    {
                        res = GetValue(cmd.ExecuteScalar(), defaultValue);
                    }
                    catch (SqlException e)
                    {
                        DropTempTables(tablesToDrop);
                        throw new ReadException(e, cmd);
                    }
                    DropTempTables(tablesToDrop);
                    return res;
                }
            }
            catch (Exception)
            {
                DropTempTables(tablesToDrop);
                throw;
            }
        }


        /// <summary>
        /// Insert counterpart of ExecuteTWhereInTempTableJoin, with the same identity and deadlock
        /// retries as ExecuteInsertInternal. Each retry drops the tables first and builds new ones,
        /// since every PreparTempTable call makes a new name.
        /// </summary>
        private void ExecuteInsertInternalWhereInTempTableJoin(
            InsertAction action, bool retryWithIdentityInsert = false, int retryCount = 0)
        {
            List<string> tablesToDrop = new List<string>();

            try
            {
                foreach (var kvp in action.DictIntWhereIn)
                {
                    PreparTempTable(action, kvp.Key, kvp.Value.ConvertAll(x => (object)x), tablesToDrop);
                }
                foreach (var kvp in action.DictLongWhereIn)
                {
                    PreparTempTable(action, kvp.Key, kvp.Value.ConvertAll(x => (object)x), tablesToDrop);
                }
                foreach (var kvp in action.DictStringWhereIn)
                {
                    PreparTempTable(action, kvp.Key, kvp.Value.ConvertAll(x => (object)x), tablesToDrop);
                }

                using (SqlCommand cmd = CreatePreparedCommand(action, action.TableObj.AutoIncrement))
                {
                    try
                    {
                        if (action.TableObj.AutoIncrement)
                        {
                            action.TableObj.Id = GetValue<Int64>(cmd.ExecuteScalar(), -1L);
                        }
                        else
                        {
                            if (retryWithIdentityInsert)
                            {
                                Execute("SET IDENTITY_INSERT " + action.TableObj.TableName + " ON");
                            }

                            cmd.ExecuteNonQuery();
                        }
                    }
                    catch (SqlException e)
                    {
                        // Only the first attempt may switch to the IDENTITY_INSERT retry, and that
                        // retry starts again with a retry count of zero.
                        if (retryCount == 0 && !retryWithIdentityInsert && e.FullMessage().Contains("IDENTITY_INSERT") && e.FullMessage().Contains("OFF"))
                        {
                            DropTempTables(tablesToDrop);
                            ExecuteInsertInternalWhereInTempTableJoin(action, retryWithIdentityInsert: true);
                            return;
                        }
                        else if (e.Number == DEADLOCK_ERROR_CODE && retryCount < MAX_RETRY_COUNT)
                        {
                            retryCount++;
                            Thread.Sleep(retryCount * BATCH_INSERT_SIZE);
                            DropTempTables(tablesToDrop);
                            // A deadlock retry keeps the current retryWithIdentityInsert setting.
                            ExecuteInsertInternalWhereInTempTableJoin(action, retryWithIdentityInsert, retryCount);
                            return;
                        }

                        DropTempTables(tablesToDrop);
                        throw new ReadException(e, cmd);
                    }
                    catch (ThreadAbortException e)
                    {
                        Log.Warning(e);
                        throw;
                    }
                    finally
                    {
                        // The OFF statement runs after success and failure alike when this attempt
                        // turned IDENTITY_INSERT on.
                        if (retryWithIdentityInsert)
                        {
                            Execute($"SET IDENTITY_INSERT " + action.TableObj.TableName + " OFF");
                        }
                    }
                }

                DropTempTables(tablesToDrop);
            }
            catch (Exception)
            {
                DropTempTables(tablesToDrop);
                throw;
            }
        }


        private void ExecuteVoidWhereInTempTableJoin(
            ExecuteDatabaseAction action)
        {
            List<string> tablesToDrop = new List<string>();

            try
            {
                foreach (var kvp in action.DictIntWhereIn)
                {
                    PreparTempTable(action, kvp.Key, kvp.Value.ConvertAll(x => (object)x), tablesToDrop);
                }
                foreach (var kvp in action.DictLongWhereIn)
                {
                    PreparTempTable(action, kvp.Key, kvp.Value.ConvertAll(x => (object)x), tablesToDrop);
                }
                foreach (var kvp in action.DictStringWhereIn)
                {
                    PreparTempTable(action, kvp.Key, kvp.Value.ConvertAll(x => (object)x), tablesToDrop);
                }

                using (SqlCommand cmd = CreatePreparedCommand(action, action.TableObj.AutoIncrement))
                {
                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (SqlException e)
                    {
                        DropTempTables(tablesToDrop);
                        Log.Warning("SqlException in DatabaseConnector.Execute(ExecuteDatabaseAction action):");
                        Log.Warning(e);
                        if (e.Message.HasContent() && e.Message.Contains("abgeschnitten"))
                        {
                            string logStr = string.Empty;
                            foreach (var item in cmd.Parameters)
                            {
                                logStr += $", {((SqlParameter)item).ParameterName}='{((SqlParameter)item).Value}'";
                            }
                            if (logStr.HasContent())
                            {
                                Log.Warning(logStr);
                            }
                        }
                        throw new ReadException(e, cmd);
                    }
                }

                DropTempTables(tablesToDrop);
            }
            catch (Exception)
            {
                DropTempTables(tablesToDrop);
                throw;
            }
        }


        /// <summary>
        /// List-returning select for oversized where-in lists. Rows are read exactly as in
        /// Execute&lt;From&gt;(SelectAction&lt;From&gt;), and the tables are dropped after the
        /// reader is closed.
        /// </summary>
        private List<From> ExecuteFromWhereInTempTableJoin<From>(SelectAction<From> action)
            where From : TableObject, new()
        {
            List<string> tablesToDrop = new List<string>();

            try
            {
                foreach (var kvp in action.DictIntWhereIn)
                {
                    PreparTempTable(action, kvp.Key, kvp.Value.ConvertAll(x => (object)x), tablesToDrop);
                }
                foreach (var kvp in action.DictLongWhereIn)
                {
                    PreparTempTable(action, kvp.Key, kvp.Value.ConvertAll(x => (object)x), tablesToDrop);
                }
                foreach (var kvp in action.DictStringWhereIn)
                {
                    PreparTempTable(action, kvp.Key, kvp.Value.ConvertAll(x => (object)x), tablesToDrop);
                }

                List<From> result = new List<From>();
                using (SqlCommand cmd = CreatePreparedCommand(action, true, true))
                {
                    try
                    {
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            Dictionary<string, int> lookup = new Dictionary<string, int>();
                            int isFirstBuildEntief = 0;
                            // The counter is compared before it is incremented, so at most
                            // MaximumResultCount rows are built. The counter equals 1 only on the
                            // first row, which is when SetValues resolves column ordinals.
                            while (reader.Read() && isFirstBuildEntief++ < action.MaximumResultCount)
                            {
                                From instance = new From
                                {
                                    TimeStamp = DateTimeNowCached
                                };

                                SetValues(instance, reader, action.ColumnNr, isFirstBuildEntief == 1, lookup);
                                result.Add(instance);
                            }
                        }
                    }
                    catch (SqlException e)
                    {
                        DropTempTables(tablesToDrop);
                        throw new ReadException(e, cmd);
                    }
                }

                DropTempTables(tablesToDrop);
                return result;
            }
            catch (Exception)
            {
                DropTempTables(tablesToDrop);
                throw;
            }
        }

        /// <summary>
        /// Scalar executor behind the aggregate and exists actions, run through
        /// DatabaseCache.DoWithCache. If any where-in list holds more than
        /// MAXIMUM_WHERE_IN_ELEMENTS values, the temp-table path answers; otherwise the prepared
        /// SQL runs and GetValue maps NULL to defaultValue.
        /// </summary>
        public T Execute<T>(DatabaseAction action, T defaultValue) where T : IConvertible
        {
            return DatabaseCache.DoWithCache(this, action, () =>
            {
                try
                {
                    // Any exception from this check or from the temp-table path is caught by the
                    // empty catch below, and the query then runs inline with the full lists.
                    if ((action.DictIntWhereIn.Count > 0 && action.DictIntWhereIn.Any(element => element.Value != null && element.Value.Count > MAXIMUM_WHERE_IN_ELEMENTS)) ||
                        (action.DictLongWhereIn.Count > 0 && action.DictLongWhereIn.Any(element => element.Value != null && element.Value.Count > MAXIMUM_WHERE_IN_ELEMENTS)) ||
                        (action.DictStringWhereIn.Count > 0 && action.DictStringWhereIn.Any(element => element.Value != null && element.Value.Count > MAXIMUM_WHERE_IN_ELEMENTS)))
                    {
                        return ExecuteTWhereInTempTableJoin(action, defaultValue);
                    }
                }
                catch (Exception ex) { }


                using (SqlCommand cmd = CreatePreparedCommand(action))
                {
                    try
                    {
                        return GetValue(cmd.ExecuteScalar(), defaultValue);
                    }
                    catch (SqlException e)
                    {
                        throw new ReadException(e, cmd);
                    }
                }
            });
        }

        /// <summary>
        /// Routes an insert to ExecuteInsertInternal; Execute(ExecuteDatabaseAction) calls this for
        /// InsertAction instances.
        /// </summary>
        private void Execute(InsertAction action)
        {
            ExecuteInsertInternal(action);
        }

        /// <summary>
        /// Insert path used by Insert, Save and Execute(ExecuteDatabaseAction). Inside
        /// executeInsertLocker it assigns a computed id where the database does not generate the
        /// key, runs PreInsert (a failure there is only logged), then inserts. For AutoIncrement
        /// tables the command runs as a scalar and its result becomes Id, or -1 when NULL. Every
        /// retry calls this method again from the top, so SelectNextFreeId and PreInsert run again.
        /// </summary>
        private void ExecuteInsertInternal(InsertAction action, bool retryWithIdentityInsert = false, int retryCount = 0)
        {
            DatabaseCache.DoWithCache(this, action, () =>
            {
                // A null action, or an action without a table object, is a no-op.
                if (action?.TableObj == null)
                {
                    return;
                }
                lock (executeInsertLocker)
                {
                // A table with a key that the database does not generate gets its next id from
                // SelectNextFreeId before the insert. This runs under executeInsertLocker
                // together with the insert, so two threads cannot pick the same id.
                if (action.TableObj.HasId && !action.TableObj.AutoIncrement)
                {
                    action.TableObj.Id = action.TableObj.SelectNextFreeId(this);
                }
                try
                {
                    // PreInsert runs after the id is set, so for keys the database does not
                    // generate it sees the final key.
                    action.TableObj.PreInsert(this);
                }
                catch (Exception e)
                {
                    Log.Error(e);
                }
                    try
                    {
                        // As in Execute<T>, an exception from the temp-table insert is caught by
                        // the empty catch below, and the insert then continues on the inline path.
                        if ((action.DictIntWhereIn.Count > 0 && action.DictIntWhereIn.Any(element => element.Value != null && element.Value.Count > MAXIMUM_WHERE_IN_ELEMENTS)) ||
                           (action.DictLongWhereIn.Count > 0 && action.DictLongWhereIn.Any(element => element.Value != null && element.Value.Count > MAXIMUM_WHERE_IN_ELEMENTS)) ||
                           (action.DictStringWhereIn.Count > 0 && action.DictStringWhereIn.Any(element => element.Value != null && element.Value.Count > MAXIMUM_WHERE_IN_ELEMENTS)))
                        {
                            ExecuteInsertInternalWhereInTempTableJoin(action);
                            return;
                        }
                    }
                    catch (Exception ex) { }
                    using (SqlCommand cmd = CreatePreparedCommand(action, action.TableObj.AutoIncrement))
                    {
                        try
                        {
                            if (action.TableObj.AutoIncrement)
                            {
                                action.TableObj.Id = GetValue<Int64>(cmd.ExecuteScalar(), -1L);
                            }
                            else
                            {
                                if (retryWithIdentityInsert)
                                {
                                    Execute("SET IDENTITY_INSERT " + action.TableObj.TableName + " ON");
                                }

                                cmd.ExecuteNonQuery();
                            }
                        }
                        catch (SqlException e)
                        {
                            // SQL Server reports this when an explicit value is sent for an
                            // identity column. The insert is then repeated once with SET
                            // IDENTITY_INSERT ON on this connection.
                            if (retryCount == 0 && !retryWithIdentityInsert && e.FullMessage().Contains("IDENTITY_INSERT") && e.FullMessage().Contains("OFF"))
                            {
                                ExecuteInsertInternal(action, retryWithIdentityInsert: true);
                                return;
                            }
                            else if (e.Number == DEADLOCK_ERROR_CODE && retryCount < MAX_RETRY_COUNT)
                            {
                                // Pre-increment: the first deadlock retry sleeps 100 ms and the
                                // tenth 1000 ms.
                                Thread.Sleep(++retryCount * BATCH_INSERT_SIZE);
                                // Deadlock retries keep the current retryWithIdentityInsert
                                // setting.
                                ExecuteInsertInternal(action, retryWithIdentityInsert, retryCount);
                                return;
                            }

                            throw new ReadException(e, cmd);
                        }
                        catch (ThreadAbortException e)
                        {
                            Log.Warning(e);
                            throw;
                        }
                        finally
                        {
                            // Turns IDENTITY_INSERT back off after success and failure alike. The
                            // setting stays on for the session, and SQL Server allows it on only
                            // one table per session at a time.
                            if (retryWithIdentityInsert)
                            {
                                Execute($"SET IDENTITY_INSERT " + action.TableObj.TableName + " OFF");
                            }
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Runs non-query actions; inserts are redirected to the insert path so they get id
        /// handling. A SqlException is logged, together with the command's parameters when its
        /// message contains "abgeschnitten", and then wrapped in ReadException.
        /// </summary>
        private void Execute(ExecuteDatabaseAction action)
        {
            if (action?.TableObj == null)
            {
                return;
            }
            DatabaseCache.DoWithCache(this, action, () =>
            {
                if (action is InsertAction)
                {
                    Execute((InsertAction)action);
                    return;
                }

                try
                {
                    // An exception from this check or from ExecuteVoidWhereInTempTableJoin is
                    // caught by the empty catch below, and the command then runs inline.
                    if ((action.DictIntWhereIn.Count > 0 && action.DictIntWhereIn.Any(element => element.Value != null && element.Value.Count > MAXIMUM_WHERE_IN_ELEMENTS)) ||
                        (action.DictLongWhereIn.Count > 0 && action.DictLongWhereIn.Any(element => element.Value != null && element.Value.Count > MAXIMUM_WHERE_IN_ELEMENTS)) ||
                        (action.DictStringWhereIn.Count > 0 && action.DictStringWhereIn.Any(element => element.Value != null && element.Value.Count > MAXIMUM_WHERE_IN_ELEMENTS)))
                    {
                        ExecuteVoidWhereInTempTableJoin(action);
                        return;
                    }
                }
                catch (Exception ex) { }

                using (SqlCommand cmd = CreatePreparedCommand(action, action.TableObj.AutoIncrement))
                {
                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (SqlException e)
                    {
                        Log.Warning("SqlException in DatabaseConnector.Execute(ExecuteDatabaseAction action):");
                        Log.Warning(e);
                        if (e.Message.HasContent() && e.Message.Contains("abgeschnitten"))
                        {
                            string logStr = string.Empty;
                            // Builds one line such as ", @cName='x', @cId='5'" from every bound
                            // parameter.
                            foreach (var item in cmd.Parameters)
                            {
                                logStr += $", {((SqlParameter)item).ParameterName}='{((SqlParameter)item).Value}'";
                            }
                            if (logStr.HasContent())
                            {
                                Log.Warning(logStr);
                            }
                        }
                        throw new ReadException(e, cmd);
                    }
                }
            });
        }

        /// <summary>
        /// Last value written by the timer in DateTimeNowCached; null until the first read.
        /// </summary>
        static DateTime? dateTimeNowEverySecond { get; set; }

        /// <summary>
        /// Timestamp stamped on every row a select builds. The first read stores DateTime.Now and
        /// starts a one-second repeating timer that refreshes the field, so later reads return a
        /// value that can be up to about a second old. Any failure falls back to DateTime.Now.
        /// </summary>
        private static DateTime DateTimeNowCached
        {
            get
            {
                try
                {
                    if (dateTimeNowEverySecond == null)
                    {
                        dateTimeNowEverySecond = DateTime.Now;
                        System.Timers.Timer timer = new System.Timers.Timer
                        {
                            Interval = (double)1000,
                            AutoReset = true
                        };
                        timer.Elapsed += (sender, args) =>
                        {
                            dateTimeNowEverySecond = DateTime.Now;
                        };
                        timer.Start();
                        return DateTime.Now;
                    }

                    return dateTimeNowEverySecond ?? DateTime.Now;
                }
                catch (Exception ex)
                {
                    return DateTime.Now;
                }
            }
        }

        /// <summary>
        /// List select run through DatabaseCache.DoWithCache. Column ordinals are resolved on the
        /// first row only and reused through lookup for the rest of this reader.
        /// </summary>
        private List<From> Execute<From>(SelectAction<From> action) where From : TableObject, new()
        {
            return DatabaseCache.DoWithCache(this, action, () =>
            {
                if ((action.DictIntWhereIn.Any(x => x.Value.Count > MAXIMUM_WHERE_IN_ELEMENTS)) ||
                    (action.DictLongWhereIn.Any(x => x.Value.Count > MAXIMUM_WHERE_IN_ELEMENTS)) ||
                    (action.DictStringWhereIn.Any(x => x.Value.Count > MAXIMUM_WHERE_IN_ELEMENTS)))
                {
                    return ExecuteFromWhereInTempTableJoin(action);
                }
                List<From> result = new List<From>();
                using (SqlCommand cmd = CreatePreparedCommand(action))
                {
                    try
                    {
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            Dictionary<string, int> lookup = new Dictionary<string, int>();
                            int isFirstBuildEntief = 0;
                            while (reader.Read() && isFirstBuildEntief++ < action.MaximumResultCount)
                            {
                                From instance = new From
                                {
                                    TimeStamp = DateTimeNowCached
                                };

                                SetValues(instance, reader, action.ColumnNr, isFirstBuildEntief == 1, lookup);
                                result.Add(instance);
                            }
                        }
                    }
                    catch (SqlException e)
                    {
                        throw new ReadException(e, cmd);
                    }
                    return result;
                }
            });
        }

        /// <summary>
        /// Streaming select: each row is built and passed to onItem. Reading stops as soon as
        /// onItem returns false or MaximumResultCount rows have been read. It does not go through
        /// DatabaseCache or the temp-table path, and a SqlException becomes a ReadException.
        /// </summary>
        private void Execute<From>(SelectAction<From> action, Func<From, bool> onItem, Func<Exception, bool> onError) where From : TableObject, new()
        {
            using (SqlCommand cmd = CreatePreparedCommand(action))
            {
                try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        Dictionary<string, int> lookup = new Dictionary<string, int>();
                        bool run = true;
                        int isFirstBuildEntief = 0;
                        while (run && reader.Read() && isFirstBuildEntief++ < action.MaximumResultCount)
                        {
                            From instance = new From
                            {
                                TimeStamp = DateTimeNowCached
                            };

                            SetValues(instance, reader, action.ColumnNr, isFirstBuildEntief == 1, lookup);

                            run = onItem(instance);
                        }
                    }
                }
                catch (SqlException e)
                {
                    throw new ReadException(e, cmd);
                }
            }
        }

        /// <summary>
        /// Copies reader values into instance by column index. An empty what means every column
        /// from 0 to ColumnCount-1; otherwise only the listed indexes are read, so what = {0, 3}
        /// reads columns 0 and 3. On the first row each name is resolved with GetOrdinal and stored
        /// in lookup. A name the reader lacks is added to the static Ignore list and skipped on
        /// this and all later reads of that table, so later rows never look it up in lookup.
        /// </summary>
        private static void SetValues(TableObject instance, SqlDataReader reader, int[] what, bool first, Dictionary<string, int> lookup)
        {
            int i = 0;
            int length = what.Length > 0 ? what.Length : instance.ColumnCount;

            while (i < length)
            {
                int p = what.Length == 0 ? i : what[i];
                string colName = instance.GetColumnName(p);
                string ignoreStr = instance.TableName + "!" + colName;

                if (Ignore.Contains(ignoreStr))
                {
                    i++;
                    continue;
                }
                if (colName.IsNullOrEmpty())
                {
                    i++;
                    continue;
                }

                int ziel;

                if (first)
                {
                    try
                    {
                        ziel = reader.GetOrdinal(colName);
                    }
                    catch (IndexOutOfRangeException)
                    {
                        lock (ignoreLocker)
                        {
                            Ignore.Add(ignoreStr);
                        }

                        i++;
                        continue;
                    }
                    if (ziel < 0)
                    {
                        lock (ignoreLocker)
                        {
                            Ignore.Add(ignoreStr);
                        }

                        i++;
                        continue;
                    }

                    // Keyed by column name, so two indexes that share a name share one ordinal.
                    lookup[colName] = ziel;
                }
                else
                {
                    ziel = lookup[colName];
                }
                try
                {
                    object test = reader[ziel];

                    // DBNull is stored as null.
                    instance[p] = test == DBNull.Value ? null : test;
                }
                catch (IndexOutOfRangeException)
                {
                    lock (ignoreLocker)
                    {
                        Ignore.Add(ignoreStr);
                    }
                    i++;
                    continue;
                }
                i++;
            }
        }

        /// <summary>
        /// Each raw SQL helper clears the cache for this connector first, then runs the text as
        /// given with no parameters, so any values must already be in the SQL.
        /// </summary>
        public void Execute(string query)
        {
            DatabaseCache.ClearCache(this);
            using (SqlCommand cmd = _dbConn.CreateCommand(query))
            {
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (SqlException e)
                {
                    throw new ReadException(e, cmd);
                }
            }
        }

        public T Execute<T>(string query, T fallback) where T : IConvertible
        {
            DatabaseCache.ClearCache(this);
            using (SqlCommand cmd = _dbConn.CreateCommand(query))
            {
                try
                {
                    return GetValue(cmd.ExecuteScalar(), fallback);
                }
                catch (SqlException e)
                {
                    throw new ReadException(e, cmd);
                }
            }
        }

        /// <summary>
        /// Returns null when no row comes back, and an empty string for a NULL value, since
        /// DBNull.Value.ToString() is empty.
        /// </summary>
        public String ExecuteWithReturnValueString(string query)
        {
            DatabaseCache.ClearCache(this);
            using (SqlCommand cmd = _dbConn.CreateCommand(query))
            {
                try
                {
                    return cmd.ExecuteScalar()?.ToString();
                }
                catch (SqlException e)
                {
                    throw new ReadException(e, cmd);
                }
            }
        }

        /// <summary>
        /// Returns the distinct remainders of column % mod over at most maxResults groups, taken
        /// from rows for the shop, type, action and status whose dSuppressUntil is unset or already
        /// past. With mod 4 and ids 5, 9 and 6, the result is 1 and 2. maxResults, mod and shop.Id
        /// are written into the SQL text, while type, action and status are bound parameters,
        /// action and status as their Convert.ToString text. WITH (NOLOCK) reads without waiting on
        /// locks and may see uncommitted rows.
        /// </summary>
        public List<long> SelectModuloIds<T>(Enum column, long mod, string type, UShop shop, ActionValue action, StatusValue status, int maxResults = 10000) where T : TableObject, new()
        {
            T any = Activator.CreateInstance<T>();

            string query =
                $"SELECT TOP {maxResults} {any.GetColumnName(column)} % {mod} AS mod " +
                "FROM " + any.TableName + " WITH (NOLOCK) " +
                $"WHERE kShopId = {shop.Id} AND cType = @type " +
                " AND cAction = @action AND cStatus = @status " +
                " AND (dSuppressUntil IS NULL OR dSuppressUntil <= GETDATE()) " +
                $"GROUP BY {any.GetColumnName(column)} % {mod}";

            List<long> values = new List<long>();

            using (SqlCommand cmd = _dbConn.CreateCommand(query))
            {
                cmd.Parameters.AddWithValue("@type", type ?? string.Empty);
                cmd.Parameters.AddWithValue("@action", Convert.ToString(action));
                cmd.Parameters.AddWithValue("@status", Convert.ToString(status));
                try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            if (!reader.IsDBNull(0))
                            {
                                values.Add(Convert.ToInt64(reader[0]));
                            }
                        }
                    }
                    return values;
                }
                catch (SqlException e)
                {
                    throw new ReadException(e, cmd);
                }
            }
        }

        private SqlCommand CreatePreparedCommand(ExecuteDatabaseAction action, bool autoincrement, bool noLock = true)
        {
            SqlCommand cmd = _dbConn.CreateCommand(action.CreateSql(noLock));
            foreach (KeyValuePair<string, object> pair in action.Values)
            {
                cmd.Parameters.AddWithValue("@" + pair.Key, pair.Value ?? DBNull.Value);
            }

            for (int colIdx = 0; colIdx < action.TableObj.ColumnCount; ++colIdx)
            {
                if (!action.TableObj.IsPk(colIdx) || !autoincrement)
                {
                    cmd.Parameters.AddWithValue("@c" + action.TableObj.GetColumnName(colIdx), action.TableObj[colIdx] ?? DBNull.Value);
                }
            }

            return cmd;
        }

        /// <summary>
        /// Binds only action.Values. withoutWhereIn selects the SQL variant used when the where-in
        /// lists live in temp tables.
        /// </summary>
        private SqlCommand CreatePreparedCommand(DatabaseAction action, bool noLock = true, bool withoutWhereIn = false)
        {
            SqlCommand cmd = _dbConn.CreateCommand(withoutWhereIn ? action.CreateSqlWithoutWhereIn(noLock) : action.CreateSql(noLock));
            foreach (KeyValuePair<string, object> pair in action.Values)
            {
                cmd.Parameters.AddWithValue("@" + pair.Key, pair.Value ?? DBNull.Value);
            }

            return cmd;
        }

        /// <summary>
        /// Maps null and DBNull to fallbackValue and converts anything else with Convert.ChangeType
        /// in the current thread culture. For example, an int 7 from COUNT read as Int64 becomes
        /// 7L. A value that is not IConvertible is cast directly.
        /// </summary>
        private static T GetValue<T>(object obj, T fallbackValue) where T : IConvertible
        {
            return obj == null || obj == DBNull.Value
                ? fallbackValue
                : obj is IConvertible
                    ? (T)Convert.ChangeType(obj, typeof(T), Thread.CurrentThread.CurrentCulture)
                    : (T)obj;
        }

        /// <summary>
        /// SQL Server's error number for a deadlock victim; every retry branch in this class tests
        /// for it.
        /// </summary>
        public const int DEADLOCK_ERROR_CODE = 1205;
        public const int TIMEOUT_ERROR_CODE = -2;
        /// <summary>
        /// Counts retries after the first attempt, so a command that keeps deadlocking runs at most
        /// 11 times.
        /// </summary>
        public const int MAX_RETRY_COUNT = 10;
    }
}

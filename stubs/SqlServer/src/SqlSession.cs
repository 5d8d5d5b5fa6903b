// Stand-in for Microsoft SQL Server: one session's state (current database, SQLite connections, transaction)
// and the running of T-SQL batches, RPC calls and stored procedures.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public sealed partial class SqlSession : IDisposable
    {
        public const string Version = "Microsoft SQL Server 2019 (RTM) - 15.0.2000.5 (stand-in on SQLite)";
        public readonly Server ServerRef;
        public readonly int Id;
        public string Database = "master";
        public long LastRowCount;
        public int LastErrorNumber;
        public string LastError;
        public int TranCount;
        private bool _batchErrored; // an error in dynamic SQL was sent and the batch went on
        private int _tryDepth;
        private int _nextHandle;
        private readonly Dictionary<int, string> _prepared = new Dictionary<int, string>();
        private static readonly bool Trace = Environment.GetEnvironmentVariable("SQLSTANDIN_TRACE") == "1";
        private bool _noCount;
        private readonly Dictionary<string, SqliteConnection> _connections = new Dictionary<string, SqliteConnection>(StringComparer.OrdinalIgnoreCase);

        public SqlSession(Server server, int id)
        {
            ServerRef = server;
            Id = id;
        }

        public static string AttachName(string db) => "db_" + db.ToLowerInvariant();

        public void Dispose()
        {
            foreach (var c in _connections.Values)
            {
                try { c.Dispose(); } catch { }
            }
            _connections.Clear();
        }

        public void Reset(string database)
        {
            Dispose();
            Database = database;
            _noCount = false;
            TranCount = 0;
            LastRowCount = 0;
        }

        /// <summary>Switches the current database; returns an error text when it does not exist.</summary>
        public string Use(string name)
        {
            // Unlike SQL Server, where tempdb is a database of its own, this stub sends USE tempdb
            // to master, so temporary objects share master's file.
            if (name.Equals("tempdb", StringComparison.OrdinalIgnoreCase)) name = "master";
            var stored = ServerRef.FindDatabase(name);
            if (stored == null) return $"Database '{name}' does not exist. Make sure that the name is entered correctly.";
            Database = stored;
            return null;
        }

        public SqliteConnection Conn => Connection(Database);

        /// <summary>True when the current database has tables of the schema (stored as "schema.table") or a CREATE SCHEMA made it.</summary>
        public bool IsUserSchema(string name)
        {
            using (var cmd = Conn.CreateCommand())
            {
                cmd.CommandText = "SELECT 1 FROM sqlite_master WHERE name LIKE $s ESCAPE '\\' LIMIT 1";
                cmd.Parameters.AddWithValue("$s", name.Replace("\\", "\\\\").Replace("_", "\\_").Replace("%", "\\%") + ".%");
                if (cmd.ExecuteScalar() != null) return true;
                cmd.CommandText = "SELECT 1 FROM __userschemas WHERE name = $n";
                cmd.Parameters.AddWithValue("$n", name);
                try { return cmd.ExecuteScalar() != null; }
                catch (SqliteException) { return false; }
            }
        }

        public SqliteConnection Connection(string database)
        {
            if (_connections.TryGetValue(database, out var c)) return c;
            var builder = new SqliteConnectionStringBuilder
            {
                DataSource = ServerRef.DatabaseFile(database),
                Mode = SqliteOpenMode.ReadWrite,
                Pooling = false,
                DefaultTimeout = 60,
            };
            c = new SqliteConnection(builder.ToString());
            c.Open();
            Functions.Register(c, this, database);
            using (var cmd = c.CreateCommand())
            {
                cmd.CommandText = "PRAGMA journal_mode=WAL; PRAGMA busy_timeout=60000; CREATE TABLE IF NOT EXISTS __procedures (name TEXT PRIMARY KEY COLLATE NOCASE, type TEXT, definition TEXT, created TEXT)";
                cmd.ExecuteNonQuery();
            }
            _connections[database] = c;
            return c;
        }

        // ---------------- entry points ----------------

        private sealed class Scope
        {
            public Dictionary<string, object> Vars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            public TokenWriter W;
            public bool InProc;
            public int ReturnStatus;
        }

        private sealed class ReturnSignal : Exception { }
        private sealed class BreakSignal : Exception { }
        private sealed class ContinueSignal : Exception { }

        /// <summary>Runs one SQL batch; writes its results, counts and errors, and the closing DONE.</summary>
        public void RunBatch(string sql, Dictionary<string, object> parameters, TokenWriter w, bool inProc)
        {
            var scope = new Scope { W = w, InProc = inProc };
            if (parameters != null) foreach (var p in parameters) scope.Vars[p.Key] = p.Value;
            bool error = RunScoped(sql, scope);
            if (!inProc) w.Done(0xFD, error ? DoneStatus.Error : DoneStatus.Final, 0xC1, 0);
        }

        private bool RunScoped(string sql, Scope scope)
        {
            LastError = null;
            _batchErrored = false;
            _tryDepth = 0;
            try
            {
                var tokens = Lexer.Lex(sql);
                ExecRange(tokens, 0, tokens.Count, scope);
                return _batchErrored;
            }
            catch (ReturnSignal) { return _batchErrored; }
            catch (Exception e)
            {
                WriteError(scope, e);
                return true;
            }
        }

        private void RestoreDatabase(string database, TokenWriter w)
        {
            if (Database == database) return;
            string old = Database;
            Database = ServerRef.FindDatabase(database) ?? Database;
            if (old != Database) w.EnvChange(1, Database, old);
        }

        /// <summary>Runs dynamic SQL (EXEC('..'), EXEC sp_executesql): as in SQL Server, its error goes to the client and the
        /// outer batch goes on, unless a TRY block takes it.</summary>
        private void ExecDynamic(List<Token> tokens, Scope inner)
        {
            try { ExecRange(tokens, 0, tokens.Count, inner); }
            catch (ReturnSignal) { }
            catch (Exception e) when (_tryDepth == 0 && !(e is BreakSignal) && !(e is ContinueSignal))
            {
                WriteError(inner, e);
                _batchErrored = true;
            }
        }

        private void WriteError(Scope scope, Exception e)
        {
            var err = MapError(e);
            LastErrorNumber = err.Number;
            LastError = err.Message;
            Server.Log($"session {Id} [{Database}] error {err.Number}: {err.Message}");
            scope.W.Message(true, err.Number, 1, err.Severity, err.Message, Server.Name, "", 1);
        }

        public void RunRpc(string procName, List<RpcParameter> parameters, TokenWriter w)
        {
            var scope = new Scope { W = w, InProc = true };
            bool error;
            int at = 0;
            string name = ReadName(Lexer.Lex(procName), ref at, out _);
            if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                string sql = parameters.Count > 0 ? parameters[0].Value as string ?? "" : "";
                foreach (var p in parameters.Skip(2)) scope.Vars[p.Name] = p.Value;
                bool noCount = _noCount;
                string database = Database;
                error = RunScoped(sql, scope);
                _noCount = noCount; // SET options and USE inside dynamic SQL end with it
                RestoreDatabase(database, w);
                WriteOutputs(parameters.Skip(2).ToList(), scope, w);
                w.ReturnStatus(0);
            }
            else if (name.Equals("sp_prepexec", StringComparison.OrdinalIgnoreCase) || name.Equals("sp_prepare", StringComparison.OrdinalIgnoreCase) ||
                     name.Equals("sp_execute", StringComparison.OrdinalIgnoreCase) || name.Equals("sp_unprepare", StringComparison.OrdinalIgnoreCase))
            {
                // SqlCommand.Prepare: sp_prepexec(@handle OUTPUT, @params, @stmt, values..), then sp_execute(@handle, values..)
                error = false;
                string sql = null;
                int first;
                if (name.StartsWith("sp_prep", StringComparison.OrdinalIgnoreCase))
                {
                    int handle = ++_nextHandle;
                    sql = parameters.Count > 2 ? parameters[2].Value as string ?? "" : "";
                    _prepared[handle] = sql;
                    parameters[0].Value = handle;
                    first = 3;
                    if (name.Equals("sp_prepare", StringComparison.OrdinalIgnoreCase)) sql = null;
                }
                else
                {
                    int handle = parameters.Count > 0 && parameters[0].Value != null ? Convert.ToInt32(parameters[0].Value) : -1;
                    if (name.Equals("sp_unprepare", StringComparison.OrdinalIgnoreCase)) _prepared.Remove(handle);
                    else if (!_prepared.TryGetValue(handle, out sql))
                    {
                        WriteError(scope, new SqlError(8179, $"Could not find prepared statement with handle {handle}."));
                        error = true;
                    }
                    first = 1;
                }
                var values = parameters.Skip(first).ToList();
                if (sql != null)
                {
                    foreach (var p in values) scope.Vars[p.Name] = p.Value;
                    bool noCount = _noCount;
                    error = RunScoped(sql, scope);
                    _noCount = noCount;
                    foreach (var p in values) if (p.Output && scope.Vars.TryGetValue(p.Name, out var v)) p.Value = v;
                }
                WriteOutputs(parameters, scope, w, true);
                w.ReturnStatus(0);
            }
            else
            {
                var args = parameters.Select(p => (string.IsNullOrEmpty(p.Name) ? null : p.Name, p.Value, p.Output)).ToList();
                List<object> outs = null;
                try
                {
                    LastError = null;
                    outs = CallProcedure(name, args, scope);
                    error = false;
                }
                catch (Exception e)
                {
                    WriteError(scope, e);
                    error = true;
                }
                if (outs != null)
                    for (int k = 0; k < parameters.Count; k++)
                        if (parameters[k].Output) parameters[k].Value = outs[k];
                WriteOutputs(parameters, scope, w, true);
                w.ReturnStatus(scope.ReturnStatus);
            }
            w.Done(0xFE, error ? DoneStatus.Error : DoneStatus.Final, 0xE0, 0);
        }

        private static void WriteOutputs(List<RpcParameter> parameters, Scope scope, TokenWriter w, bool valuesSet = false)
        {
            ushort ordinal = 0;
            foreach (var p in parameters)
            {
                ordinal++;
                if (!p.Output) continue;
                object value = valuesSet ? p.Value : scope.Vars.TryGetValue(p.Name, out var v) ? v : p.Value;
                w.ReturnValue(ordinal, p.Name, p.Type, value is string s && p.Type.Kind != ColumnKind.NVarChar ? Functions.FromText(s, p.Type.Kind) : value);
            }
        }

        // ---------------- statement structure ----------------

        private static readonly HashSet<string> Starters = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "ALTER", "DROP", "DECLARE", "SET", "IF", "ELSE", "BEGIN", "END",
            "EXEC", "EXECUTE", "USE", "GRANT", "DENY", "REVOKE", "TRUNCATE", "PRINT", "WHILE", "RETURN", "DBCC", "BACKUP",
            "RESTORE", "COMMIT", "ROLLBACK", "RAISERROR", "THROW", "GO", "MERGE", "CHECKPOINT", "SAVE", "BREAK", "CONTINUE",
            "WAITFOR", "OPEN", "FETCH", "CLOSE", "DEALLOCATE"
        };

        private static bool IsBlockBegin(List<Token> t, int i) =>
            t[i].Is("BEGIN") && !(i + 1 < t.Count && (t[i + 1].Is("TRAN") || t[i + 1].Is("TRANSACTION") || t[i + 1].Is("DISTRIBUTED")));

        /// <summary>End (exclusive) of the simple statement starting at start.</summary>
        private static int StatementEnd(List<Token> t, int start, int limit)
        {
            var head = t[start];
            string h = head.Kind == Tk.Word ? head.Upper : "";
            if (h == "CREATE" || h == "ALTER")
            {
                int k = start + 1;
                if (k + 1 < limit && t[k].Is("OR") && t[k + 1].Is("ALTER")) k += 2;
                if (k < limit && (t[k].Is("PROC") || t[k].Is("PROCEDURE") || t[k].Is("FUNCTION") || t[k].Is("TRIGGER") || t[k].Is("VIEW")))
                {
                    for (int g = k; g < limit; g++) if (t[g].Is("GO")) return g;
                    return limit;
                }
            }
            if (h == "BEGIN" || h == "COMMIT" || h == "ROLLBACK" || h == "SAVE")
            {
                // BEGIN TRAN[SACTION] [name] / COMMIT [TRAN] [name]
                int k = start + 1;
                if (k < limit && (t[k].Is("TRAN") || t[k].Is("TRANSACTION") || t[k].Is("DISTRIBUTED") || t[k].Is("WORK"))) k++;
                if (k < limit && (t[k].Is("TRAN") || t[k].Is("TRANSACTION"))) k++;
                if (k < limit && (t[k].Kind == Tk.Variable || (t[k].Kind == Tk.Word && !Starters.Contains(t[k].Text)))) k++;
                return k;
            }
            int depth = 0, caseDepth = 0;
            bool sawValues = false;
            for (int i = start + 1; i < limit; i++)
            {
                var tok = t[i];
                if (tok.IsSym("(")) { depth++; continue; }
                if (tok.IsSym(")")) { depth--; continue; }
                if (depth > 0) continue;
                if (tok.IsSym(";")) return i;
                if (tok.Kind != Tk.Word) continue;
                string u = tok.Upper;
                if (u == "CASE") { caseDepth++; continue; }
                if (u == "END")
                {
                    if (caseDepth > 0) { caseDepth--; continue; }
                    return i;
                }
                if (caseDepth > 0) continue;
                if (u == "VALUES") sawValues = true;
                if (!Starters.Contains(u)) continue;
                var p = t[i - 1];
                string pu = p.Kind == Tk.Word ? p.Upper : p.Text;
                if (pu == "," || pu == "GRANT" || pu == "DENY" || pu == "REVOKE" || pu == "OR") continue;
                if ((pu == "ON" || pu == "FOR" || pu == "AFTER" || pu == "OF") && (u == "INSERT" || u == "UPDATE" || u == "DELETE")) continue;
                if (h == "GRANT" || h == "DENY" || h == "REVOKE" || h == "MERGE") continue;
                switch (u)
                {
                    case "SELECT":
                        if (pu == "UNION" || pu == "ALL" || pu == "EXCEPT" || pu == "INTERSECT" || pu == "AS") continue;
                        if (h == "INSERT" && !sawValues) continue;
                        if (h == "WITH" || h == "DECLARE") continue;
                        break;
                    case "SET":
                        if (h == "UPDATE" || h == "ALTER") continue;
                        if (pu == "DELETE" || pu == "UPDATE") continue;
                        break;
                    case "INSERT": case "UPDATE": case "DELETE": case "EXEC": case "EXECUTE":
                        if (h == "INSERT" && (u == "EXEC" || u == "EXECUTE")) continue;
                        if (h == "WITH" && (u == "INSERT" || u == "UPDATE" || u == "DELETE")) continue;
                        break;
                    case "CREATE": case "ALTER": case "DROP":
                        if (h == "ALTER") continue;
                        break;
                    case "IF":
                        if (h == "DROP" && i - start <= 2) continue;
                        if (h == "CREATE" && i - start <= 2) continue;
                        break;
                }
                return i;
            }
            return limit;
        }

        /// <summary>Index of the END matching the block BEGIN at i.</summary>
        private static int MatchEnd(List<Token> t, int i, int limit)
        {
            int depth = 0;
            for (int k = i; k < limit; k++)
            {
                if (t[k].Kind != Tk.Word) continue;
                if (IsBlockBegin(t, k) || t[k].Is("CASE")) depth++;
                else if (t[k].Is("END")) { depth--; if (depth == 0) return k; }
            }
            throw new SqlError(102, "Incorrect syntax near 'BEGIN': END is missing.");
        }

        /// <summary>End (exclusive) of the condition of IF/WHILE starting at i.</summary>
        private static int ConditionEnd(List<Token> t, int i, int limit)
        {
            int depth = 0, caseDepth = 0;
            for (int k = i; k < limit; k++)
            {
                if (t[k].IsSym("(")) depth++;
                else if (t[k].IsSym(")")) depth--;
                else if (depth == 0 && t[k].Is("CASE")) caseDepth++;
                else if (depth == 0 && t[k].Is("END") && caseDepth > 0) caseDepth--;
                else if (depth == 0 && caseDepth == 0 && t[k].Kind == Tk.Word && Starters.Contains(t[k].Text) && k > i) return k;
            }
            throw new SqlError(102, "Incorrect syntax near the condition.");
        }

        /// <summary>End (exclusive) of the statement (simple, block, IF or WHILE) at i.</summary>
        private static int Extent(List<Token> t, int i, int limit)
        {
            if (IsBlockBegin(t, i))
            {
                int end = MatchEnd(t, i, limit) + 1;
                if (i + 1 < limit && t[i + 1].Is("TRY"))
                {
                    end++; // END TRY
                    if (end < limit && t[end].Is("BEGIN") && end + 1 < limit && t[end + 1].Is("CATCH"))
                        end = MatchEnd(t, end, limit) + 2;
                }
                return end;
            }
            if (t[i].Is("IF"))
            {
                int c = ConditionEnd(t, i + 1, limit);
                int e = Extent(t, c, limit);
                int k = e;
                while (k < limit && t[k].IsSym(";")) k++;
                if (k < limit && t[k].Is("ELSE")) return Extent(t, k + 1, limit);
                return e;
            }
            if (t[i].Is("WHILE"))
            {
                int c = ConditionEnd(t, i + 1, limit);
                return Extent(t, c, limit);
            }
            return StatementEnd(t, i, limit);
        }

        private void ExecRange(List<Token> t, int start, int end, Scope scope)
        {
            int i = start;
            while (i < end)
            {
                if (t[i].IsSym(";") || t[i].Is("GO")) { i++; continue; }
                i = ExecOne(t, i, end, scope);
            }
        }

        private int ExecOne(List<Token> t, int i, int end, Scope scope)
        {
            if (IsBlockBegin(t, i))
            {
                if (i + 1 < end && t[i + 1].Is("TRY"))
                {
                    int tryEnd = MatchEnd(t, i, end);
                    int after = tryEnd + 2;
                    int catchStart = -1, catchEnd = -1;
                    if (after < end && t[after].Is("BEGIN") && after + 1 < end && t[after + 1].Is("CATCH"))
                    {
                        catchStart = after;
                        catchEnd = MatchEnd(t, after, end);
                        after = catchEnd + 2;
                    }
                    bool failed = false;
                    _tryDepth++;
                    try
                    {
                        ExecRange(t, i + 2, tryEnd, scope);
                    }
                    catch (Exception e) when (!(e is ReturnSignal) && !(e is BreakSignal) && !(e is ContinueSignal))
                    {
                        var err = MapError(e);
                        LastErrorNumber = err.Number;
                        LastError = err.Message;
                        failed = true;
                    }
                    finally
                    {
                        _tryDepth--;
                    }
                    if (failed && catchStart >= 0) ExecRange(t, catchStart + 2, catchEnd, scope);
                    return after;
                }
                int blockEnd = MatchEnd(t, i, end);
                ExecRange(t, i + 1, blockEnd, scope);
                return blockEnd + 1;
            }
            if (t[i].Is("IF"))
            {
                int c = ConditionEnd(t, i + 1, end);
                bool cond = Condition(t, i + 1, c, scope);
                int thenEnd = Extent(t, c, end);
                int k = thenEnd;
                while (k < end && t[k].IsSym(";")) k++;
                bool hasElse = k < end && t[k].Is("ELSE");
                int elseEnd = hasElse ? Extent(t, k + 1, end) : thenEnd;
                if (cond) ExecRange(t, c, thenEnd, scope);
                else if (hasElse) ExecRange(t, k + 1, elseEnd, scope);
                return elseEnd;
            }
            if (t[i].Is("WHILE"))
            {
                int c = ConditionEnd(t, i + 1, end);
                int bodyEnd = Extent(t, c, end);
                int guard = 0;
                while (Condition(t, i + 1, c, scope))
                {
                    // SQL Server puts no cap on WHILE iterations; this stub stops a loop after one
                    // million passes with error 50000.
                    if (++guard > 1000000) throw new SqlError(50000, "WHILE loop ran too long in the stand-in.");
                    try { ExecRange(t, c, bodyEnd, scope); }
                    catch (BreakSignal) { break; }
                    catch (ContinueSignal) { }
                }
                return bodyEnd;
            }
            int e2 = StatementEnd(t, i, end);
            if (e2 == i) e2 = i + 1;
            ExecSimple(t.GetRange(i, e2 - i), scope);
            return e2;
        }

        private bool Condition(List<Token> t, int from, int to, Scope scope)
        {
            var tr = new Translator(this, scope.Vars);
            string cond = tr.Translate(t, from, to);
            var value = Scalar("SELECT CASE WHEN " + cond + " THEN 1 ELSE 0 END", tr, scope);
            return Convert.ToInt64(value) == 1;
        }

        // ---------------- running translated SQL ----------------

        private SqliteCommand Command(string sql, Translator tr, Scope scope)
        {
            var conn = Conn;
            foreach (var db in tr.Attach) AttachDatabase(conn, db);
            Catalog.Refresh(this, conn, tr.Catalog);
            var cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            cmd.CommandTimeout = 60;
            if (Trace) Server.Log($"session {Id} [{Database}] sqlite: {sql}");
            foreach (var kv in scope.Vars)
            {
                if (kv.Key.StartsWith("__")) continue;
                if (sql.IndexOf(kv.Key, StringComparison.OrdinalIgnoreCase) < 0) continue;
                cmd.Parameters.AddWithValue(kv.Key, ToSqlite(kv.Value));
            }
            return cmd;
        }

        private void AttachDatabase(SqliteConnection conn, string db)
        {
            var stored = ServerRef.FindDatabase(db);
            if (stored == null) throw new SqlError(911, $"Database '{db}' does not exist. Make sure that the name is entered correctly.");
            string alias = AttachName(stored);
            using (var check = conn.CreateCommand())
            {
                check.CommandText = "SELECT count(*) FROM pragma_database_list WHERE name = $n";
                check.Parameters.AddWithValue("$n", alias);
                if (Convert.ToInt64(check.ExecuteScalar()) > 0) return;
            }
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "ATTACH DATABASE $f AS " + Translator.Quote(alias);
                cmd.Parameters.AddWithValue("$f", ServerRef.DatabaseFile(stored));
                cmd.ExecuteNonQuery();
            }
        }

        public static object ToSqlite(object v)
        {
            switch (v)
            {
                case null: return DBNull.Value;
                case DateTime d: return Functions.FormatDate(d);
                case bool b: return b ? 1L : 0L;
                case Guid g: return g.ToString().ToUpperInvariant();
                // Decimal values become double here, so digits beyond double precision are lost,
                // while SQL Server keeps decimal values exact.
                case decimal m: return (double)m;
                case float f: return (double)f;
                case byte bt: return (long)bt;
                case short s: return (long)s;
                case int n: return (long)n;
                case TimeSpan ts: return ts.ToString();
                default: return v;
            }
        }

        private object Scalar(string sql, Translator tr, Scope scope)
        {
            using (var cmd = Command(sql, tr, scope))
            {
                var v = cmd.ExecuteScalar();
                return v is DBNull ? null : v;
            }
        }

        private int NonQuery(string sql, Translator tr, Scope scope)
        {
            using (var cmd = Command(sql, tr, scope))
                return cmd.ExecuteNonQuery();
        }

        private void Done(Scope scope, bool count, long rows, ushort curCmd = 0xC1)
        {
            ushort status = DoneStatus.More;
            if (count && !_noCount) status |= DoneStatus.Count;
            scope.W.Done(scope.InProc ? (byte)0xFF : (byte)0xFD, status, curCmd, count ? rows : 0);
        }

        /// <summary>TDS command code of a DML statement (the client counts rows only for non-SELECT codes).</summary>
        private static ushort CommandCode(string sql)
        {
            var head = sql.TrimStart().Split(' ', '(')[0].ToUpperInvariant();
            switch (head)
            {
                case "INSERT": return 0xC3;
                case "DELETE": return 0xC4;
                case "UPDATE": return 0xC5;
                case "WITH":
                    int u = sql.LastIndexOf("UPDATE", StringComparison.OrdinalIgnoreCase);
                    int d = sql.LastIndexOf("DELETE", StringComparison.OrdinalIgnoreCase);
                    int i = sql.LastIndexOf("INSERT", StringComparison.OrdinalIgnoreCase);
                    return u > d && u > i ? (ushort)0xC5 : d > i ? (ushort)0xC4 : (ushort)0xC3;
            }
            return 0xC3;
        }

        private void Query(string sql, Translator tr, Scope scope)
        {
            using (var cmd = Command(sql, tr, scope))
            using (var reader = cmd.ExecuteReader())
            {
                var rs = Results.Read(reader);
                scope.W.ColMetadata(rs);
                foreach (var row in rs.Rows) scope.W.Row(rs, row);
                LastRowCount = rs.Rows.Count;
                Done(scope, true, rs.Rows.Count);
            }
        }

        private void Dml(string sql, Translator tr, Scope scope)
        {
            int n = NonQuery(sql, tr, scope);
            LastRowCount = n;
            Done(scope, true, n, CommandCode(sql));
        }

        private void Ddl(string sql, Translator tr, Scope scope)
        {
            NonQuery(sql, tr, scope);
        }

        // ---------------- errors ----------------

        public static SqlError MapError(Exception e)
        {
            if (e is SqlError se) return se;
            if (e is SqliteException x)
            {
                string m = x.Message;
                int at = m.IndexOf("'", StringComparison.Ordinal);
                string detail = at >= 0 ? m.Substring(at + 1).TrimEnd('.', '\'') : m;
                if (detail.Contains("no such table: ")) return new SqlError(208, $"Invalid object name '{After(detail, "no such table: ").Replace("main.", "")}'.");
                if (detail.Contains("no such column: ")) return new SqlError(207, $"Invalid column name '{After(detail, "no such column: ")}'.");
                // Every SQLite UNIQUE failure becomes error 2627, naming a primary key. SQL Server
                // names the actual constraint and uses 2601 for a duplicate in a unique index.
                if (detail.Contains("UNIQUE constraint failed")) return new SqlError(2627, $"Violation of PRIMARY KEY constraint. Cannot insert duplicate key ({After(detail, "failed: ")}).", 14);
                if (detail.Contains("NOT NULL constraint failed"))
                {
                    var col = After(detail, "failed: ");
                    return new SqlError(515, $"Cannot insert the value NULL into column '{col}'; column does not allow nulls. INSERT fails.");
                }
                if (detail.Contains("already exists"))
                {
                    var what = detail.Replace(" already exists", "").Trim();
                    int sp = what.IndexOf(' ');
                    if (sp > 0) what = what.Substring(sp + 1);
                    return new SqlError(2714, $"There is already an object named '{what.Trim('"')}' in the database.");
                }
                if (detail.Contains("no such view: ")) return new SqlError(3701, $"Cannot drop the view '{After(detail, "no such view: ")}', because it does not exist or you do not have permission.", 11);
                if (detail.Contains("no such index: ")) return new SqlError(3701, $"Cannot drop the index '{After(detail, "no such index: ")}', because it does not exist or you do not have permission.", 11);
                // A SQLite busy or locked database is reported as lock timeout 1222, after the
                // 60-second busy timeout set on the connection. SQL Server's default is to wait
                // without a limit.
                if (detail.Contains("database is locked") || detail.Contains("database table is locked")) return new SqlError(1222, "Lock request time out period exceeded.");
                if (detail.Contains("syntax error")) return new SqlError(102, "Incorrect syntax (" + detail + ").", 15);
                if (detail.Contains("no such function")) return new SqlError(195, $"'{After(detail, "no such function: ")}' is not a recognized built-in function name.", 15);
                return new SqlError(50000, detail);
            }
            return new SqlError(50000, e.Message);
        }

        private static string After(string s, string marker)
        {
            int i = s.IndexOf(marker, StringComparison.Ordinal);
            return i < 0 ? s : s.Substring(i + marker.Length);
        }
    }
}

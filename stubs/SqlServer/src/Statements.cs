// Stand-in for Microsoft SQL Server: the T-SQL statements (DDL, DML, variables, EXEC, procedures, transactions).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public sealed partial class SqlSession
    {
        private void ExecSimple(List<Token> s, Scope scope)
        {
            var h = s[0];
            string u = h.Kind == Tk.Word ? h.Upper : h.Text;
            var tr = new Translator(this, scope.Vars);
            switch (u)
            {
                case "SELECT": Select(s, scope); return;
                case "WITH":
                {
                    string sql = tr.Translate(s);
                    bool isSelect = LastVerb(s) == "SELECT";
                    if (isSelect) Query(sql, tr, scope); else Dml(sql, tr, scope);
                    return;
                }
                case "INSERT":
                    if (s.Count > 1 && !s[1].Is("INTO")) s.Insert(1, new Token(Tk.Word, "INTO"));
                    Dml(tr.Translate(s), tr, scope);
                    return;
                case "UPDATE":
                    Dml(tr.Translate(s), tr, scope);
                    return;
                case "DELETE":
                    if (s.Count > 1 && !s[1].Is("FROM") && !s[1].Is("TOP")) s.Insert(1, new Token(Tk.Word, "FROM"));
                    Dml(tr.Translate(s), tr, scope);
                    return;
                case "TRUNCATE":
                {
                    var name = tr.Translate(s, 2, s.Count);
                    Dml("DELETE FROM " + name, tr, scope);
                    try { NonQuery("DELETE FROM sqlite_sequence WHERE name = " + Translator.Literal(Unquote(name)), tr, scope); }
                    catch (SqliteException) { }
                    return;
                }
                case "CREATE": Create(s, scope); return;
                case "ALTER": Alter(s, scope); return;
                case "DROP": Drop(s, scope); return;
                case "DECLARE": Declare(s, scope); return;
                case "SET": Set(s, scope); return;
                case "USE":
                {
                    string name = s[1].Text;
                    string old = Database;
                    var err = Use(name);
                    if (err != null) throw new SqlError(911, err);
                    scope.W.EnvChange(1, Database, old);
                    scope.W.Message(false, 5701, 1, 0, $"Changed database context to '{Database}'.", Server.Name, "", 1);
                    return;
                }
                case "BACKUP":
                case "RESTORE":
                    if (s.Count > 1 && s[1].Is("DATABASE")) { BackupRestore(s, u == "BACKUP", scope); return; }
                    return; // BACKUP/RESTORE LOG: SQLite keeps no log; accepted as done
                case "GRANT": case "DENY": case "REVOKE": case "DBCC": case "CHECKPOINT":
                // WAITFOR returns at once here, while SQL Server blocks until the given delay or
                // time has passed.
                case "WAITFOR": case "SAVE":
                    // No logins, rights, backups or pages in SQLite: accepted as done.
                    return;
                case "EXEC": case "EXECUTE": Exec(s, scope); return;
                case "PRINT":
                {
                    var v = Scalar("SELECT " + tr.Translate(s, 1, s.Count), tr, scope);
                    scope.W.Message(false, 0, 1, 0, Convert.ToString(v, CultureInfo.InvariantCulture) ?? "", Server.Name, "", 1);
                    return;
                }
                case "RETURN":
                    if (s.Count > 1)
                        scope.ReturnStatus = Convert.ToInt32(Scalar("SELECT " + tr.Translate(s, 1, s.Count), tr, scope) ?? 0L);
                    throw new ReturnSignal();
                case "BREAK": throw new BreakSignal();
                case "CONTINUE": throw new ContinueSignal();
                case "BEGIN": BeginTransaction(); return;
                case "COMMIT": Commit(); return;
                // ROLLBACK with a savepoint name still rolls back the whole transaction here,
                // since SAVE is accepted as done. SQL Server rolls back only to the savepoint and
                // leaves @@TRANCOUNT as it was.
                case "ROLLBACK": Rollback(); return;
                case "RAISERROR":
                {
                    int open = s.FindIndex(x => x.IsSym("("));
                    var args = open >= 0 ? Translator.SplitArgs(s, open + 1, Translator.Match(s, open)) : Translator.SplitArgs(s, 1, s.Count);
                    var values = args.Select(a => Scalar("SELECT " + tr.Translate(a), tr, scope)).ToList();
                    string msg = Format(Convert.ToString(values[0], CultureInfo.InvariantCulture) ?? "", values.Skip(3).ToList());
                    // The state argument (the third value) is ignored, and state 1 is always sent.
                    // SQL Server sends the state it was given.
                    int severity = values.Count > 1 ? Convert.ToInt32(values[1]) : 16;
                    // Severities above 18 are lowered to 18 here. SQL Server takes 19 to 25 only
                    // WITH LOG, and from 20 it also closes the connection.
                    if (severity > 10) throw new SqlError(50000, msg, (byte)Math.Min(severity, 18));
                    scope.W.Message(false, 50000, 1, (byte)severity, msg, Server.Name, "", 1);
                    return;
                }
                case "THROW":
                {
                    // THROW without arguments re-raises the last error from anywhere here. SQL
                    // Server accepts it only inside a CATCH block.
                    if (s.Count == 1) throw new SqlError(LastErrorNumber == 0 ? 50000 : LastErrorNumber, LastError ?? "");
                    var args = Translator.SplitArgs(s, 1, s.Count);
                    var values = args.Select(a => Scalar("SELECT " + tr.Translate(a), tr, scope)).ToList();
                    throw new SqlError(Convert.ToInt32(values[0]), Convert.ToString(values[1], CultureInfo.InvariantCulture));
                }
                case "MERGE": case "OPEN": case "FETCH": case "CLOSE": case "DEALLOCATE":
                    throw new SqlError(40000, $"The statement {u} is not served by the SQL Server stand-in.");
            }
            throw new SqlError(102, $"Incorrect syntax near '{h.Text}'.", 15);
        }

        /// <summary>BACKUP DATABASE x TO DISK = 'file' copies the SQLite file there; RESTORE DATABASE x FROM DISK = 'file' copies it back.</summary>
        private void BackupRestore(List<Token> s, bool backup, Scope scope)
        {
            int i = 2;
            string name = ReadName(s, ref i, out _);
            var tr = new Translator(this, scope.Vars);
            int disk = s.FindIndex(x => x.Is("DISK"));
            if (disk < 0) throw new SqlError(3201, "Cannot open backup device: only DISK is served by the SQL Server stand-in.");
            int k = disk + 1;
            if (k < s.Count && s[k].IsSym("=")) k++;
            string path = Convert.ToString(Scalar("SELECT " + tr.Translate(s, k, k + 1), tr, scope), CultureInfo.InvariantCulture);
            var stored = ServerRef.FindDatabase(name);
            if (backup)
            {
                if (stored == null) throw new SqlError(911, $"Database '{name}' does not exist. Make sure that the name is entered correctly.");
                if (System.IO.File.Exists(path)) System.IO.File.Delete(path);
                using (var cmd = Connection(stored).CreateCommand())
                {
                    cmd.CommandText = "VACUUM INTO $p";
                    cmd.Parameters.AddWithValue("$p", path);
                    cmd.ExecuteNonQuery();
                }
                scope.W.Message(false, 3014, 1, 0, $"BACKUP DATABASE successfully processed (database '{stored}' to '{path}').", Server.Name, "", 1);
                return;
            }
            if (!System.IO.File.Exists(path)) throw new SqlError(3201, $"Cannot open backup device '{path}'. Operating system error 2(The system cannot find the file specified.).");
            Dispose();
            if (stored != null) ServerRef.DropDatabase(stored);
            System.IO.File.Copy(path, ServerRef.DatabaseFile(stored ?? name), true);
            Database = ServerRef.FindDatabase(Database) ?? "master";
            scope.W.Message(false, 3014, 1, 0, $"RESTORE DATABASE successfully processed (database '{stored ?? name}' from '{path}').", Server.Name, "", 1);
        }

        private static string LastVerb(List<Token> s)
        {
            int depth = 0;
            string verb = "SELECT";
            foreach (var t in s)
            {
                if (t.IsSym("(")) depth++;
                else if (t.IsSym(")")) depth--;
                else if (depth == 0 && (t.Is("SELECT") || t.Is("INSERT") || t.Is("UPDATE") || t.Is("DELETE"))) verb = t.Upper;
            }
            return verb;
        }

        private static string Unquote(string name)
        {
            var last = name.Split('.').Last().Trim();
            return last.StartsWith("\"") ? last.Substring(1, last.Length - 2).Replace("\"\"", "\"") : last;
        }

        private static string Format(string msg, List<object> args)
        {
            var sb = new StringBuilder();
            int a = 0;
            for (int i = 0; i < msg.Length; i++)
            {
                if (msg[i] == '%' && i + 1 < msg.Length)
                {
                    int j = i + 1;
                    while (j < msg.Length && !char.IsLetter(msg[j])) j++;
                    // Only %s, %d, %i, %u and %x are filled in. SQL Server also fills %o and %X,
                    // which this stub copies through unchanged.
                    if (j < msg.Length && "sdiux".IndexOf(msg[j]) >= 0)
                    {
                        sb.Append(a < args.Count ? Convert.ToString(args[a++], CultureInfo.InvariantCulture) : "(null)");
                        i = j;
                        continue;
                    }
                }
                sb.Append(msg[i]);
            }
            return sb.ToString();
        }

        // ---------------- SELECT ----------------

        private void Select(List<Token> s, Scope scope)
        {
            var tr = new Translator(this, scope.Vars);
            int k = 1;
            if (k < s.Count && (s[k].Is("DISTINCT") || s[k].Is("ALL"))) k++;
            if (k < s.Count && s[k].Is("TOP")) k += s[k + 1].IsSym("(") ? Translator.Match(s, k + 1) - k + 1 : 2;
            // SELECT @a = expr, @b = expr [FROM ...]
            if (k + 1 < s.Count && s[k].Kind == Tk.Variable && !s[k].Text.StartsWith("@@") && s[k + 1].IsSym("="))
            {
                var targets = new List<string>();
                var rewritten = new List<Token>(s.Take(k));
                int depth = 0;
                bool expectTarget = true;
                for (int i = k; i < s.Count; i++)
                {
                    if (s[i].IsSym("(")) depth++;
                    else if (s[i].IsSym(")")) depth--;
                    if (depth == 0 && expectTarget && s[i].Kind == Tk.Variable && i + 1 < s.Count && s[i + 1].IsSym("="))
                    {
                        targets.Add(s[i].Text);
                        i++;
                        expectTarget = false;
                        continue;
                    }
                    if (depth == 0 && s[i].IsSym(",")) expectTarget = true;
                    if (depth == 0 && s[i].Is("FROM")) expectTarget = false;
                    rewritten.Add(s[i]);
                }
                string sql = tr.Translate(rewritten);
                using (var cmd = Command(sql, tr, scope))
                using (var reader = cmd.ExecuteReader())
                {
                    long n = 0;
                    while (reader.Read())
                    {
                        n++;
                        for (int c = 0; c < targets.Count && c < reader.FieldCount; c++)
                            scope.Vars[targets[c]] = reader.IsDBNull(c) ? null : reader.GetValue(c);
                    }
                    LastRowCount = n;
                }
                return;
            }
            // SELECT ... INTO table FROM ...
            int into = -1;
            {
                int depth = 0;
                for (int i = 1; i < s.Count; i++)
                {
                    if (s[i].IsSym("(")) depth++;
                    else if (s[i].IsSym(")")) depth--;
                    else if (depth == 0 && s[i].Is("INTO")) { into = i; break; }
                    else if (depth == 0 && s[i].Is("FROM")) break;
                }
            }
            if (into > 0)
            {
                var target = s[into + 1];
                var rest = new List<Token>(s.Take(into));
                rest.AddRange(s.Skip(into + 2));
                string sql = tr.Translate(rest);
                bool temp = target.Text.StartsWith("#");
                NonQuery("CREATE " + (temp ? "TEMP " : "") + "TABLE " + Translator.Quote(target.Text) + " AS " + sql, tr, scope);
                long n = Convert.ToInt64(Scalar("SELECT count(*) FROM " + TableRef(target.Text), tr, scope));
                LastRowCount = n;
                Done(scope, true, n, 0xC3);
                return;
            }
            Query(tr.Translate(s), tr, scope);
        }

        // ---------------- variables ----------------

        private void Declare(List<Token> s, Scope scope)
        {
            var decls = Translator.SplitArgs(s, 1, s.Count);
            foreach (var d in decls)
            {
                if (d.Count == 0) continue;
                string name = d[0].Text;
                int k = 1;
                if (k < d.Count && d[k].Is("AS")) k++;
                if (k < d.Count && (d[k].Is("CURSOR") || d[k].Is("TABLE")))
                    throw new SqlError(40000, $"DECLARE {d[k].Upper} is not served by the SQL Server stand-in.");
                string type = k < d.Count ? d[k].Text.ToLowerInvariant() : "sql_variant";
                int eq = d.FindIndex(x => x.IsSym("="));
                object value = null;
                if (eq > 0)
                {
                    var tr = new Translator(this, scope.Vars);
                    value = Scalar("SELECT " + tr.Translate(d, eq + 1, d.Count), tr, scope);
                }
                // Type lengths such as varchar(5) are dropped, so a value is never cut to the
                // declared size as SQL Server does. A bit variable is not forced to 0 or 1 either,
                // so 5 stays 5.
                scope.Vars[name] = Coerce(value, type);
                scope.Vars["__type" + name] = type;
            }
        }

        private object Coerce(object value, string type)
        {
            if (value == null) return null;
            switch (type)
            {
                case "nvarchar": case "varchar": case "nchar": case "char": case "sysname": case "ntext": case "text":
                    return value is string ? value : Functions.ToText(value);
                case "int": case "bigint": case "smallint": case "tinyint": case "bit":
                    if (value is string str && long.TryParse(str, NumberStyles.Any, CultureInfo.InvariantCulture, out var l)) return l;
                    if (value is double dbl) return (long)dbl;
                    return value;
                case "datetime": case "date": case "datetime2": case "smalldatetime":
                    return value is DateTime dt ? Functions.FormatDate(dt) : value;
            }
            return value;
        }

        private void Set(List<Token> s, Scope scope)
        {
            if (s.Count >= 3 && s[1].Kind == Tk.Variable)
            {
                string name = s[1].Text;
                if (!scope.Vars.ContainsKey(name)) throw new SqlError(137, $"Must declare the scalar variable \"{name}\".", 15);
                var tr = new Translator(this, scope.Vars);
                string expr = tr.Translate(s, 3, s.Count);
                if (s[2].Text == "+=") expr = name + (scope.Vars[name] is string ? " || " : " + ") + "(" + expr + ")";
                else if (s[2].Text == "-=") expr = name + " - (" + expr + ")";
                var value = Scalar("SELECT " + expr, tr, scope);
                scope.Vars[name] = Coerce(value, scope.Vars.TryGetValue("__type" + name, out var t) ? (string)t : "");
                return;
            }
            if (s.Count >= 3 && s[1].Is("NOCOUNT")) { _noCount = s[2].Is("ON"); return; }
            // ARITHABORT, LANGUAGE, ANSI_NULLS, QUOTED_IDENTIFIER, DATEFORMAT, IDENTITY_INSERT, TRANSACTION
            // ISOLATION LEVEL, XACT_ABORT, LOCK_TIMEOUT, DEADLOCK_PRIORITY ...: session options SQLite has no such thing for.
        }

        // ---------------- transactions ----------------

        public void BeginTransaction()
        {
            if (TranCount == 0)
                using (var cmd = Conn.CreateCommand()) { cmd.CommandText = "BEGIN IMMEDIATE"; cmd.ExecuteNonQuery(); }
            TranCount++;
        }

        public void Commit()
        {
            if (TranCount == 0) throw new SqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            TranCount--;
            if (TranCount == 0)
                using (var cmd = Conn.CreateCommand()) { cmd.CommandText = "COMMIT"; cmd.ExecuteNonQuery(); }
        }

        public void Rollback()
        {
            if (TranCount == 0) throw new SqlError(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            TranCount = 0;
            using (var cmd = Conn.CreateCommand()) { cmd.CommandText = "ROLLBACK"; cmd.ExecuteNonQuery(); }
        }

        // ---------------- names ----------------

        /// <summary>Reads a (multi-part) name at i; returns its last part (the object) and moves i past it.</summary>
        private string ReadName(List<Token> s, ref int i, out string database)
        {
            var parts = new List<string>();
            database = null;
            while (i < s.Count)
            {
                if (s[i].IsName) { parts.Add(s[i].Text); i++; }
                else if (s[i].IsSym(".")) { if (i > 0 && s[i - 1].IsSym(".")) parts.Add(""); i++; continue; }
                else break;
                if (i < s.Count && s[i].IsSym(".")) continue;
                break;
            }
            if (parts.Count >= 3) database = parts[parts.Count - 3];
            if (parts.Count == 0) return "";
            string schema = parts.Count >= 2 ? parts[parts.Count - 2] : "";
            if (schema != "" && !schema.Equals("dbo", StringComparison.OrdinalIgnoreCase) && !schema.Equals("sys", StringComparison.OrdinalIgnoreCase)
                && !(parts.Count == 2 && s.Count > 1 && s[1].Is("INDEX")))
                return schema + "." + parts[parts.Count - 1];
            return parts[parts.Count - 1];
        }

        private static string TableRef(string name) =>
            name.StartsWith("#") ? "temp." + Translator.Quote(name) : Translator.Quote(name);

        // ---------------- CREATE / ALTER / DROP ----------------

        private void Create(List<Token> s, Scope scope)
        {
            int k = 1;
            bool orAlter = false;
            if (s[k].Is("OR") && s[k + 1].Is("ALTER")) { k += 2; orAlter = true; }
            bool unique = false;
            while (s[k].Is("UNIQUE") || s[k].Is("CLUSTERED") || s[k].Is("NONCLUSTERED"))
            {
                if (s[k].Is("UNIQUE")) unique = true;
                k++;
            }
            string what = s[k].Upper;
            var tr = new Translator(this, scope.Vars);
            switch (what)
            {
                case "DATABASE":
                {
                    int i = k + 1;
                    string name = ReadName(s, ref i, out _);
                    if (!ServerRef.EnsureDatabase(name))
                        throw new SqlError(1801, $"Database '{name}' already exists. Choose a different database name.");
                    Server.Log($"session {Id}: created database {name}");
                    return;
                }
                case "TABLE": CreateTable(s, k + 1, scope); return;
                case "INDEX": CreateIndex(s, k + 1, unique, scope); return;
                case "VIEW":
                {
                    int i = k + 1;
                    string name = ReadName(s, ref i, out _);
                    if (s[i].IsSym("(")) i = Translator.Match(s, i) + 1;
                    while (!s[i].Is("AS")) i++;
                    string body = tr.Translate(s, i + 1, s.Count);
                    if (orAlter) NonQuery("DROP VIEW IF EXISTS " + Translator.Quote(name), tr, scope);
                    NonQuery("CREATE VIEW " + Translator.Quote(name) + " AS " + body, tr, scope);
                    return;
                }
                case "PROC": case "PROCEDURE": case "FUNCTION": case "TRIGGER":
                    StoreRoutine(s, k, what, orAlter, scope);
                    return;
                case "LOGIN":
                {
                    int i = k + 1;
                    string name = ReadName(s, ref i, out _);
                    Principal("__logins", name, true, scope);
                    return;
                }
                case "USER":
                {
                    int i = k + 1;
                    string name = ReadName(s, ref i, out _);
                    Principal("__users", name, true, scope);
                    return;
                }
                case "SCHEMA":
                {
                    int i = k + 1;
                    string name = ReadName(s, ref i, out _);
                    Principal("__userschemas", name, true, scope);
                    return;
                }
                default:
                    // ROLE, STATISTICS, TYPE, SYNONYM, FULLTEXT ...: SQLite has no such thing; accepted as done.
                    return;
            }
        }

        private void Principal(string table, string name, bool add, Scope scope)
        {
            var conn = table == "__logins" ? Connection("master") : Conn;
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = $"CREATE TABLE IF NOT EXISTS {table} (name TEXT PRIMARY KEY COLLATE NOCASE, created TEXT); " +
                                  (add ? $"INSERT OR IGNORE INTO {table} VALUES ($n, $d)" : $"DELETE FROM {table} WHERE name = $n");
                cmd.Parameters.AddWithValue("$n", name);
                cmd.Parameters.AddWithValue("$d", Functions.FormatDate(DateTime.Now));
                cmd.ExecuteNonQuery();
            }
        }

        private static bool IsCharType(string type)
        {
            var t = type.ToLowerInvariant();
            return t.Contains("char") || t.Contains("text") || t == "sysname" || t == "xml" || t == "uniqueidentifier";
        }

        private sealed class ColumnDef
        {
            public string Name, Type, Default;
            public bool Identity, NotNull, PrimaryKey, Unique;
        }

        private ColumnDef ParseColumn(List<Token> d, Translator tr)
        {
            var c = new ColumnDef { Name = d[0].Text };
            int i = 1;
            if (i < d.Count && d[i].Is("AS"))
            {
                c.Type = "";
                return c; // computed column: kept as a plain column
            }
            if (i < d.Count && d[i].IsName)
            {
                var type = new StringBuilder(d[i].Text);
                i++;
                if (i < d.Count && d[i].IsSym("."))
                {
                    type.Clear().Append(d[i + 1].Text);
                    i += 2;
                }
                if (i < d.Count && d[i].IsSym("("))
                {
                    int close = Translator.Match(d, i);
                    type.Append("(" + string.Join(",", d.GetRange(i + 1, close - i - 1).Where(x => !x.IsSym(",")).Select(x => x.Text)) + ")");
                    i = close + 1;
                }
                c.Type = Translator.MapType(type.ToString());
            }
            while (i < d.Count)
            {
                var t = d[i];
                if (t.Is("IDENTITY"))
                {
                    c.Identity = true;
                    i++;
                    // The seed and increment of IDENTITY(seed, increment) are skipped, so
                    // numbering follows SQLite AUTOINCREMENT from 1 by 1. SQL Server honours both
                    // values.
                    if (i < d.Count && d[i].IsSym("(")) i = Translator.Match(d, i) + 1;
                    continue;
                }
                if (t.Is("NOT") && i + 1 < d.Count && d[i + 1].Is("NULL")) { c.NotNull = true; i += 2; continue; }
                if (t.Is("NOT") && i + 1 < d.Count && d[i + 1].Is("FOR")) { i += 3; continue; } // NOT FOR REPLICATION
                if (t.Is("PRIMARY")) { c.PrimaryKey = true; i += 2; continue; }
                if (t.Is("UNIQUE")) { c.Unique = true; i++; continue; }
                if (t.Is("CONSTRAINT")) { i += 2; continue; }
                if (t.Is("COLLATE")) { i += 2; continue; }
                if (t.Is("DEFAULT"))
                {
                    i++;
                    int start = i;
                    if (d[i].IsSym("(")) i = Translator.Match(d, i) + 1;
                    else
                    {
                        if (d[i].IsSym("-") || d[i].IsSym("+")) i++;
                        i++;
                        if (i < d.Count && d[i].IsSym("(")) i = Translator.Match(d, i) + 1;
                    }
                    c.Default = DefaultExpression(tr.Translate(d, start, i));
                    continue;
                }
                if ((t.Is("REFERENCES") || t.Is("CHECK") || t.Is("WITH") || t.Is("ON") || t.Is("FOREIGN")))
                {
                    i++;
                    while (i < d.Count && !d[i].IsSym("(") && !d[i].Is("NOT") && !d[i].Is("NULL") && !d[i].Is("DEFAULT") && !d[i].Is("CONSTRAINT")) i++;
                    if (i < d.Count && d[i].IsSym("(")) i = Translator.Match(d, i) + 1;
                    continue;
                }
                i++; // NULL, CLUSTERED, NONCLUSTERED, ROWGUIDCOL, SPARSE, ASC, DESC ...
            }
            return c;
        }

        private static string DefaultExpression(string expr)
        {
            expr = System.Text.RegularExpressions.Regex.Replace(expr, @"(getdate|getutcdate|newid) *\( *\)", "$1()");
            return "(" + expr
                .Replace("getdate()", "strftime('%Y-%m-%d %H:%M:%f','now','localtime')")
                .Replace("getutcdate()", "strftime('%Y-%m-%d %H:%M:%f','now')")
                .Replace("newid()", "upper(substr(hex(randomblob(16)),1,8)||'-'||substr(hex(randomblob(16)),1,4)||'-4'||substr(hex(randomblob(16)),1,3)||'-A'||substr(hex(randomblob(16)),1,3)||'-'||substr(hex(randomblob(16)),1,12))") + ")";
        }

        private static string ColumnSql(ColumnDef c, bool identityKey)
        {
            if (identityKey) return Translator.Quote(c.Name) + " INTEGER PRIMARY KEY AUTOINCREMENT";
            var sb = new StringBuilder(Translator.Quote(c.Name));
            if (!string.IsNullOrEmpty(c.Type)) sb.Append(' ').Append(c.Type);
            if (c.NotNull) sb.Append(" NOT NULL");
            if (c.Default != null) sb.Append(" DEFAULT ").Append(c.Default);
            if (!string.IsNullOrEmpty(c.Type) && IsCharType(c.Type)) sb.Append(" COLLATE NOCASE");
            return sb.ToString();
        }

        private static List<string> KeyColumns(List<Token> d, int from)
        {
            int open = d.FindIndex(from, x => x.IsSym("("));
            if (open < 0) return new List<string>();
            int close = Translator.Match(d, open);
            return Translator.SplitArgs(d, open + 1, close).Where(a => a.Count > 0).Select(a => a[0].Text).ToList();
        }

        private void CreateTable(List<Token> s, int k, Scope scope)
        {
            var tr = new Translator(this, scope.Vars);
            int i = k;
            string name = ReadName(s, ref i, out _);
            bool temp = name.StartsWith("#");
            int open = i;
            if (!s[open].IsSym("(")) throw new SqlError(102, $"Incorrect syntax near '{s[open].Text}'.", 15);
            int close = Translator.Match(s, open);
            var defs = Translator.SplitArgs(s, open + 1, close);
            var columns = new List<ColumnDef>();
            List<string> pk = null;
            var uniques = new List<List<string>>();
            foreach (var d0 in defs)
            {
                var d = d0;
                if (d.Count == 0) continue;
                int j = 0;
                if (d[0].Is("CONSTRAINT")) j = 2;
                if (d[j].Is("PRIMARY")) { pk = KeyColumns(d, j); continue; }
                if (d[j].Is("UNIQUE")) { uniques.Add(KeyColumns(d, j)); continue; }
                // FOREIGN KEY and CHECK constraints are dropped, so they are never enforced,
                // unlike SQL Server.
                if (d[j].Is("FOREIGN") || d[j].Is("CHECK") || d[j].Is("INDEX") || d[j].Is("PERIOD")) continue;
                var c = ParseColumn(d, tr);
                columns.Add(c);
                if (c.PrimaryKey) pk = new List<string> { c.Name };
                if (c.Unique) uniques.Add(new List<string> { c.Name });
            }
            var identity = columns.FirstOrDefault(c => c.Identity);
            var parts = new List<string>();
            foreach (var c in columns) parts.Add(ColumnSql(c, c == identity));
            if (pk != null && pk.Count > 0)
            {
                bool sameAsIdentity = identity != null && pk.Count == 1 && pk[0].Equals(identity.Name, StringComparison.OrdinalIgnoreCase);
                if (!sameAsIdentity)
                    parts.Add((identity != null ? "UNIQUE (" : "PRIMARY KEY (") + string.Join(", ", pk.Select(Translator.Quote)) + ")");
            }
            foreach (var u in uniques) parts.Add("UNIQUE (" + string.Join(", ", u.Select(Translator.Quote)) + ")");
            string sql = "CREATE " + (temp ? "TEMP " : "") + "TABLE " + Translator.Quote(name) + " (" + string.Join(", ", parts) + ")";
            NonQuery(sql, tr, scope);
        }

        private void CreateIndex(List<Token> s, int k, bool unique, Scope scope)
        {
            var tr = new Translator(this, scope.Vars);
            int i = k;
            string index = ReadName(s, ref i, out _);
            if (!s[i].Is("ON")) throw new SqlError(102, "Incorrect syntax near 'INDEX'.", 15);
            i++;
            string table = ReadName(s, ref i, out _);
            var cols = KeyColumns(s, i);
            string sql = "CREATE " + (unique ? "UNIQUE " : "") + "INDEX IF NOT EXISTS " +
                         Translator.Quote(table + "__" + index) + " ON " + Translator.Quote(table) + " (" + string.Join(", ", cols.Select(Translator.Quote)) + ")";
            NonQuery(sql, tr, scope);
        }

        private void Alter(List<Token> s, Scope scope)
        {
            string what = s[1].Upper;
            var tr = new Translator(this, scope.Vars);
            switch (what)
            {
                case "PROC": case "PROCEDURE": case "FUNCTION": case "TRIGGER":
                    StoreRoutine(s, 1, what, true, scope);
                    return;
                case "VIEW":
                {
                    var copy = new List<Token>(s);
                    copy[0] = new Token(Tk.Word, "CREATE");
                    copy.Insert(1, new Token(Tk.Word, "OR"));
                    copy.Insert(2, new Token(Tk.Word, "ALTER"));
                    Create(copy, scope);
                    return;
                }
                case "TABLE":
                    break;
                default:
                    // DATABASE, LOGIN, USER, INDEX, ROLE, AUTHORIZATION ...: accepted as done.
                    return;
            }
            int i = 2;
            string table = ReadName(s, ref i, out _);
            if (i >= s.Count) return;
            if (s[i].Is("WITH")) i++; // WITH CHECK / NOCHECK
            if (s[i].Is("ADD"))
            {
                var defs = Translator.SplitArgs(s, i + 1, s.Count);
                foreach (var d in defs)
                {
                    if (d.Count == 0) continue;
                    if (d[0].Is("CONSTRAINT") || d[0].Is("PRIMARY") || d[0].Is("UNIQUE") || d[0].Is("FOREIGN") || d[0].Is("CHECK") || d[0].Is("DEFAULT"))
                        continue; // constraints: accepted as done
                    if (d[0].Is("COLUMN")) d.RemoveAt(0);
                    var c = ParseColumn(d, tr);
                    string fill = null;
                    if (c.Default != null && c.Default.Contains("("))
                    {
                        // SQLite adds no column with a non-constant default: existing rows get the value once.
                        var probe = c.Default;
                        if (probe.Contains("strftime") || probe.Contains("randomblob"))
                        {
                            if (c.NotNull) fill = probe;
                            c.Default = null;
                        }
                    }
                    // A NOT NULL column with no default is added as nullable here. SQL Server
                    // refuses such a column on a table that already has rows.
                    if (c.NotNull && c.Default == null) c.NotNull = false;
                    c.Identity = false;
                    NonQuery("ALTER TABLE " + TableRef(table) + " ADD COLUMN " + ColumnSql(c, false), tr, scope);
                    if (fill != null) NonQuery("UPDATE " + TableRef(table) + " SET " + Translator.Quote(c.Name) + " = " + fill, tr, scope);
                }
                return;
            }
            if (s[i].Is("DROP"))
            {
                i++;
                if (s[i].Is("CONSTRAINT")) return;
                if (s[i].Is("COLUMN")) i++;
                if (s[i].Is("IF")) i += 2;
                foreach (var col in Translator.SplitArgs(s, i, s.Count))
                    NonQuery("ALTER TABLE " + TableRef(table) + " DROP COLUMN " + Translator.Quote(col[0].Text), tr, scope);
                return;
            }
            // ALTER COLUMN, NOCHECK/CHECK CONSTRAINT, SET (...), ENABLE/DISABLE TRIGGER: SQLite's columns take any
            // value, and it keeps no such settings; accepted as done.
        }

        private void Drop(List<Token> s, Scope scope)
        {
            string what = s[1].Upper;
            var tr = new Translator(this, scope.Vars);
            int i = 2;
            bool ifExists = false;
            if (i + 1 < s.Count && s[i].Is("IF") && s[i + 1].Is("EXISTS")) { ifExists = true; i += 2; }
            var names = new List<(string name, string onTable)>();
            while (i < s.Count)
            {
                string name = ReadName(s, ref i, out _);
                string onTable = null;
                if (i < s.Count && s[i].Is("ON")) { i++; onTable = ReadName(s, ref i, out _); }
                names.Add((name, onTable));
                if (i < s.Count && s[i].IsSym(",")) { i++; continue; }
                break;
            }
            foreach (var (name, onTable) in names)
            {
                switch (what)
                {
                    case "TABLE":
                        NonQuery("DROP TABLE " + (ifExists ? "IF EXISTS " : "") + TableRef(name), tr, scope);
                        break;
                    case "VIEW":
                        NonQuery("DROP VIEW " + (ifExists ? "IF EXISTS " : "") + Translator.Quote(name), tr, scope);
                        break;
                    case "INDEX":
                    {
                        string table = onTable;
                        string index = name;
                        if (table == null)
                        {
                            // DROP INDEX table.index
                            var raw = s.Where(x => x.IsName).Select(x => x.Text).Skip(0).ToList();
                            if (raw.Count >= 2) { table = raw[raw.Count - 2]; index = raw[raw.Count - 1]; }
                        }
                        NonQuery("DROP INDEX " + (ifExists ? "IF EXISTS " : "") + Translator.Quote((table ?? "") + "__" + index), tr, scope);
                        break;
                    }
                    case "PROC": case "PROCEDURE": case "FUNCTION": case "TRIGGER":
                    {
                        using (var cmd = Conn.CreateCommand())
                        {
                            cmd.CommandText = "DELETE FROM __procedures WHERE name = $n";
                            cmd.Parameters.AddWithValue("$n", name);
                            if (cmd.ExecuteNonQuery() == 0 && !ifExists)
                                throw new SqlError(3701, $"Cannot drop the {what.ToLowerInvariant()} '{name}', because it does not exist or you do not have permission.", 11);
                        }
                        break;
                    }
                    case "DATABASE":
                        // Dropping the current database switches this session to master first. SQL
                        // Server refuses to drop a database that is in use.
                        if (name.Equals(Database, StringComparison.OrdinalIgnoreCase)) Reset("master");
                        Dispose();
                        if (!ServerRef.DropDatabase(name) && !ifExists)
                            throw new SqlError(3701, $"Cannot drop the database '{name}', because it does not exist or you do not have permission.", 11);
                        break;
                    case "LOGIN":
                        Principal("__logins", name, false, scope);
                        break;
                    case "USER":
                        Principal("__users", name, false, scope);
                        break;
                }
            }
        }

        // ---------------- procedures ----------------

        private static string Detokenize(List<Token> t, int from, int to)
        {
            var sb = new StringBuilder();
            for (int i = from; i < to; i++)
            {
                var x = t[i];
                if (sb.Length > 0) sb.Append(' ');
                switch (x.Kind)
                {
                    case Tk.String: sb.Append(x.Unicode ? "N'" : "'").Append(x.Text.Replace("'", "''")).Append('\''); break;
                    case Tk.QuotedIdent: sb.Append('[').Append(x.Text.Replace("]", "]]")).Append(']'); break;
                    case Tk.Blob: sb.Append("0x").Append(x.Text); break;
                    default: sb.Append(x.Text); break;
                }
            }
            return sb.ToString();
        }

        private void StoreRoutine(List<Token> s, int k, string what, bool replace, Scope scope)
        {
            int i = k + 1;
            string name = ReadName(s, ref i, out _);
            string type = what == "FUNCTION" ? "FN" : what == "TRIGGER" ? "TR" : "P";
            using (var cmd = Conn.CreateCommand())
            {
                cmd.CommandText = (replace ? "INSERT OR REPLACE" : "INSERT") + " INTO __procedures (name, type, definition, created) VALUES ($n, $t, $d, $c)";
                cmd.Parameters.AddWithValue("$n", name);
                cmd.Parameters.AddWithValue("$t", type);
                cmd.Parameters.AddWithValue("$d", Detokenize(s, 0, s.Count));
                cmd.Parameters.AddWithValue("$c", Functions.FormatDate(DateTime.Now));
                try { cmd.ExecuteNonQuery(); }
                catch (SqliteException) { throw new SqlError(2714, $"There is already an object named '{name}' in the database."); }
            }
        }

        private void Exec(List<Token> s, Scope scope)
        {
            var tr = new Translator(this, scope.Vars);
            int i = 1;
            if (i < s.Count && s[i].IsSym("("))
            {
                // EXEC ('...' + @x)
                int close = Translator.Match(s, i);
                string sql = Convert.ToString(Scalar("SELECT " + tr.Translate(s, i + 1, close), tr, scope), CultureInfo.InvariantCulture) ?? "";
                var inner = new Scope { W = scope.W, InProc = scope.InProc };
                var tokens = Lexer.Lex(sql);
                bool noCount = _noCount;
                string database = Database;
                try { ExecDynamic(tokens, inner); }
                finally { _noCount = noCount; RestoreDatabase(database, scope.W); }
                return;
            }
            string statusVar = null;
            if (i + 1 < s.Count && s[i].Kind == Tk.Variable && s[i + 1].IsSym("=")) { statusVar = s[i].Text; i += 2; }
            if (i < s.Count && s[i].Kind == Tk.Variable)
            {
                // EXEC @procName / EXEC @sql
                var v = scope.Vars.TryGetValue(s[i].Text, out var val) ? val as string : null;
                s[i] = new Token(Tk.Word, v ?? "");
            }
            string name = ReadName(s, ref i, out _);
            var args = new List<(string Name, object Value, bool Output)>();
            var outTargets = new List<string>();
            foreach (var a in Translator.SplitArgs(s, i, s.Count))
            {
                if (a.Count == 0) continue;
                string pname = null;
                int j = 0;
                if (a.Count > 1 && a[0].Kind == Tk.Variable && a[1].IsSym("=")) { pname = a[0].Text; j = 2; }
                int end = a.Count;
                bool output = false;
                if (a[end - 1].Is("OUTPUT") || a[end - 1].Is("OUT")) { output = true; end--; }
                object value;
                if (end - j == 1 && a[j].Is("DEFAULT")) continue;
                if (end - j == 1 && a[j].Kind == Tk.Variable && !a[j].Text.StartsWith("@@"))
                {
                    if (!scope.Vars.TryGetValue(a[j].Text, out value))
                        throw new SqlError(137, $"Must declare the scalar variable \"{a[j].Text}\".", 15);
                }
                else if (end - j == 1 && a[j].Kind == Tk.String) value = a[j].Text;
                else value = Scalar("SELECT " + tr.Translate(a, j, end), tr, scope);
                args.Add((pname, value, output));
                outTargets.Add(output && a[j].Kind == Tk.Variable ? a[j].Text : null);
            }
            if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                var inner = new Scope { W = scope.W, InProc = scope.InProc };
                // The parameter declaration string (the second argument) is ignored, so values
                // keep the type they came with and names not declared there are still bound. SQL
                // Server types and checks the values against that declaration.
                for (int n = 2; n < args.Count; n++) if (args[n].Name != null) inner.Vars[args[n].Name] = args[n].Value;
                var tokens = Lexer.Lex(args.Count > 0 ? Convert.ToString(args[0].Value, CultureInfo.InvariantCulture) : "");
                bool noCount = _noCount;
                string database = Database;
                try { ExecDynamic(tokens, inner); }
                finally { _noCount = noCount; RestoreDatabase(database, scope.W); }
                for (int n = 2; n < args.Count; n++)
                    if (args[n].Output && outTargets[n] != null && args[n].Name != null && inner.Vars.TryGetValue(args[n].Name, out var ov))
                        scope.Vars[outTargets[n]] = ov;
                return;
            }
            var callScope = new Scope { W = scope.W, InProc = true };
            var outs = CallProcedure(name, args, callScope);
            for (int n = 0; n < args.Count; n++)
                if (outTargets[n] != null) scope.Vars[outTargets[n]] = outs[n];
            if (statusVar != null) scope.Vars[statusVar] = (long)callScope.ReturnStatus;
        }

        /// <summary>Runs a stored procedure kept in __procedures with the given arguments; returns the output values.</summary>
        private List<object> CallProcedure(string name, List<(string Name, object Value, bool Output)> args, Scope scope)
        {
            string definition = null;
            using (var cmd = Conn.CreateCommand())
            {
                cmd.CommandText = "SELECT definition FROM __procedures WHERE name = $n AND type = 'P'";
                cmd.Parameters.AddWithValue("$n", name);
                definition = cmd.ExecuteScalar() as string;
            }
            var outs = args.Select(a => (object)null).ToList();
            if (definition == null)
            {
                if (name.Equals("sp_rename", StringComparison.OrdinalIgnoreCase) && args.Count >= 2)
                {
                    string from = Convert.ToString(args[0].Value), to = Convert.ToString(args[1].Value);
                    var tr = new Translator(this, scope.Vars);
                    bool column = args.Count > 2 && string.Equals(Convert.ToString(args[2].Value), "COLUMN", StringComparison.OrdinalIgnoreCase);
                    var parts = from.Replace("[", "").Replace("]", "").Split('.');
                    if (column)
                        NonQuery($"ALTER TABLE {Translator.Quote(parts[parts.Length - 2])} RENAME COLUMN {Translator.Quote(parts[parts.Length - 1])} TO {Translator.Quote(to)}", tr, scope);
                    else
                        NonQuery($"ALTER TABLE {Translator.Quote(parts[parts.Length - 1])} RENAME TO {Translator.Quote(to)}", tr, scope);
                    return outs;
                }
                // Any procedure named sp_ or xp_ that is not stored here succeeds silently. SQL
                // Server raises error 2812 for a procedure that does not exist.
                if (name.StartsWith("sp_", StringComparison.OrdinalIgnoreCase) || name.StartsWith("xp_", StringComparison.OrdinalIgnoreCase))
                {
                    // System procedures (rights, roles, options, statistics ...): SQLite has no such thing; accepted as done.
                    Server.Log($"session {Id}: system procedure {name} accepted as done");
                    return outs;
                }
                throw new SqlError(2812, $"Could not find stored procedure '{name}'.");
            }
            var t = Lexer.Lex(definition);
            int i = 0;
            while (i < t.Count && !(t[i].Is("PROC") || t[i].Is("PROCEDURE"))) i++;
            i++;
            ReadName(t, ref i, out _);
            bool paren = i < t.Count && t[i].IsSym("(");
            int asAt;
            {
                int depth = 0;
                asAt = i;
                while (asAt < t.Count && !(depth == 0 && t[asAt].Is("AS"))) { if (t[asAt].IsSym("(")) depth++; else if (t[asAt].IsSym(")")) depth--; asAt++; }
            }
            int paramsEnd = asAt;
            int k = i;
            if (paren) { k++; paramsEnd = Translator.Match(t, i); }
            // WITH RECOMPILE / EXECUTE AS ... before AS
            int with = t.FindIndex(k, Math.Max(0, paramsEnd - k), x => x.Is("WITH"));
            if (with >= 0 && !paren) paramsEnd = with;
            var declared = new List<(string Name, string Type, List<Token> Default, bool Output)>();
            foreach (var p in Translator.SplitArgs(t, k, paramsEnd))
            {
                if (p.Count == 0 || p[0].Kind != Tk.Variable) continue;
                int j = 1;
                if (j < p.Count && p[j].Is("AS")) j++;
                string type = j < p.Count ? p[j].Text.ToLowerInvariant() : "";
                int eq = p.FindIndex(x => x.IsSym("="));
                bool output = p.Any(x => x.Is("OUTPUT") || x.Is("OUT"));
                List<Token> def = null;
                if (eq > 0)
                {
                    int e = p.Count;
                    while (e > eq + 1 && (p[e - 1].Is("OUTPUT") || p[e - 1].Is("OUT") || p[e - 1].Is("READONLY"))) e--;
                    def = p.GetRange(eq + 1, e - eq - 1);
                }
                declared.Add((p[0].Text, type, def, output));
            }
            var body = new Scope { W = scope.W, InProc = true };
            var bound = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            for (int n = 0; n < args.Count; n++)
            {
                string pn = args[n].Name ?? (n < declared.Count ? declared[n].Name : null);
                if (pn == null) throw new SqlError(8144, $"Procedure or function {name} has too many arguments specified.");
                if (!declared.Any(x => x.Name.Equals(pn, StringComparison.OrdinalIgnoreCase)))
                    throw new SqlError(8145, $"{pn} is not a parameter for procedure {name}.");
                bound[pn] = n;
            }
            foreach (var p in declared)
            {
                if (bound.TryGetValue(p.Name, out var n)) body.Vars[p.Name] = Coerce(args[n].Value, p.Type);
                else if (p.Default != null)
                {
                    var tr = new Translator(this, body.Vars);
                    body.Vars[p.Name] = Scalar("SELECT " + tr.Translate(p.Default), tr, body);
                }
                else throw new SqlError(201, $"Procedure or function '{name}' expects parameter '{p.Name}', which was not supplied.");
                body.Vars["__type" + p.Name] = p.Type;
            }
            bool noCount = _noCount;
            try { ExecRange(t, asAt + 1, t.Count, body); }
            catch (ReturnSignal) { }
            finally { _noCount = noCount; } // SET options inside a procedure end with it
            scope.ReturnStatus = body.ReturnStatus;
            foreach (var kv in bound)
                if (args[kv.Value].Output) outs[kv.Value] = body.Vars.TryGetValue(kv.Key, out var v) ? v : null;
            return outs;
        }
    }
}

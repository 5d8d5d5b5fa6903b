// Stand-in for Microsoft SQL Server: rewrites the T-SQL forms the programs send into SQL that SQLite runs
// (brackets, N'..', TOP, table hints, ISNULL, CONVERT/CAST, date functions, string +, catalog views, names).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    public sealed class Translator
    {
        private readonly SqlSession _session;
        private readonly Dictionary<string, object> _vars;
        /// <summary>Catalog tables the statement reads (filled while translating; made before it runs).</summary>
        public readonly HashSet<string> Catalog = new HashSet<string>();
        /// <summary>Databases the statement names besides the current one (attached before it runs).</summary>
        public readonly HashSet<string> Attach = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        private static readonly HashSet<string> TableHints = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "NOLOCK", "READUNCOMMITTED", "ROWLOCK", "UPDLOCK", "HOLDLOCK", "READPAST", "TABLOCK", "TABLOCKX", "PAGLOCK",
            "XLOCK", "NOWAIT", "SERIALIZABLE", "REPEATABLEREAD", "READCOMMITTED", "INDEX", "FORCESEEK", "NOEXPAND"
        };

        // catalog view name (after dropping database and dbo) -> temp table made by Catalog.cs
        private static readonly Dictionary<string, string> CatalogNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["sysobjects"] = "__sysobjects", ["sys.objects"] = "__sysobjects", ["sys.all_objects"] = "__sysobjects",
            ["sys.tables"] = "(SELECT * FROM __sysobjects WHERE type = 'U' AND name NOT LIKE '#%')",
            ["sys.views"] = "(SELECT * FROM __sysobjects WHERE type = 'V')",
            ["sys.procedures"] = "(SELECT * FROM __sysobjects WHERE type = 'P')",
            ["sys.triggers"] = "(SELECT * FROM __sysobjects WHERE type = 'TR')",
            ["syscolumns"] = "__syscolumns", ["sys.columns"] = "__syscolumns", ["sys.all_columns"] = "__syscolumns",
            ["sysdatabases"] = "__sysdatabases", ["sys.databases"] = "__sysdatabases", ["sys.sysdatabases"] = "__sysdatabases",
            ["sysindexes"] = "__sysindexes", ["sys.indexes"] = "__sysindexes",
            ["sys.master_files"] = "__master_files", ["sysaltfiles"] = "__master_files",
            ["sys.server_principals"] = "__server_principals", ["syslogins"] = "__server_principals", ["sys.syslogins"] = "__server_principals", ["sys.sql_logins"] = "__server_principals",
            ["sys.database_principals"] = "__database_principals", ["sysusers"] = "__database_principals", ["sys.sysusers"] = "__database_principals",
            ["sys.schemas"] = "__schemas",
            ["INFORMATION_SCHEMA.TABLES"] = "__is_tables", ["INFORMATION_SCHEMA.COLUMNS"] = "__is_columns",
            ["INFORMATION_SCHEMA.ROUTINES"] = "__is_routines", ["INFORMATION_SCHEMA.VIEWS"] = "(SELECT * FROM __is_tables WHERE TABLE_TYPE = 'VIEW')",
        };

        public Translator(SqlSession session, Dictionary<string, object> vars)
        {
            _session = session;
            _vars = vars;
        }

        public static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";
        public static string Literal(string s) => "'" + s.Replace("'", "''") + "'";

        public static int Match(List<Token> t, int open)
        {
            int depth = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].IsSym("(")) depth++;
                else if (t[i].IsSym(")")) { depth--; if (depth == 0) return i; }
            }
            throw new SqlError(102, "Incorrect syntax near '('.");
        }

        /// <summary>Splits tokens between open and close (exclusive) at commas of depth 0.</summary>
        public static List<List<Token>> SplitArgs(List<Token> t, int from, int to)
        {
            var args = new List<List<Token>>();
            var cur = new List<Token>();
            int depth = 0;
            for (int i = from; i < to; i++)
            {
                if (t[i].IsSym("(")) depth++;
                else if (t[i].IsSym(")")) depth--;
                if (depth == 0 && t[i].IsSym(",")) { args.Add(cur); cur = new List<Token>(); continue; }
                cur.Add(t[i]);
            }
            if (cur.Count > 0 || args.Count > 0) args.Add(cur);
            return args;
        }

        public string Translate(List<Token> t) => Translate(t, 0, t.Count);

        private static readonly HashSet<string> StringFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "LEFT", "RIGHT", "SUBSTRING", "REPLACE", "UPPER", "LOWER", "LTRIM", "RTRIM", "TRIM", "REVERSE", "REPLICATE", "STUFF",
            "SPACE", "FORMAT", "CONCAT", "NEWID", "DB_NAME", "QUOTENAME", "STR", "CHAR", "NCHAR", "SUSER_SNAME", "HOST_NAME", "APP_NAME"
        };

        private HashSet<Token> _stringCloses = new HashSet<Token>();

        /// <summary>Marks the ')' of calls that give text (LEFT(..), CAST(.. AS nvarchar), ...), so that a + beside them joins text.</summary>
        private void MarkStringCalls(List<Token> t, int from, int to)
        {
            for (int i = from; i + 1 < to; i++)
            {
                if (t[i].Kind != Tk.Word || !t[i + 1].IsSym("(")) continue;
                bool text = StringFunctions.Contains(t[i].Text);
                int close;
                try { close = Match(t, i + 1); } catch (SqlError) { continue; }
                if (!text && (t[i].Is("CAST") || t[i].Is("CONVERT") || t[i].Is("TRY_CAST") || t[i].Is("TRY_CONVERT") || t[i].Is("ISNULL")))
                {
                    var inner = t.GetRange(i + 2, close - i - 2);
                    text = t[i].Is("ISNULL")
                        ? inner.Any(x => x.Kind == Tk.String)
                        : inner.Any(x => x.Kind == Tk.Word && (x.Text.IndexOf("char", StringComparison.OrdinalIgnoreCase) >= 0 || x.Text.IndexOf("text", StringComparison.OrdinalIgnoreCase) >= 0));
                }
                if (text) _stringCloses.Add(t[close]);
            }
        }

        private bool IsStringCallStart(List<Token> t, int i) =>
            i + 1 < t.Count && t[i].Kind == Tk.Word && t[i + 1].IsSym("(") && i + 1 < t.Count && _stringCloses.Contains(t[Match(t, i + 1)]);

        public string Translate(List<Token> t, int from, int to)
        {
            MarkStringCalls(t, from, to);
            var sb = new StringBuilder();
            // per paren depth: LIMIT to write when that depth closes (from SELECT TOP n)
            var limits = new Stack<string>();
            limits.Push(null);
            string statementHead = from < to && t[from].Kind == Tk.Word ? t[from].Upper : "";
            for (int i = from; i < to; i++)
            {
                var tok = t[i];
                var prev = i > from ? t[i - 1] : null;
                var next = i + 1 < to ? t[i + 1] : null;
                switch (tok.Kind)
                {
                    case Tk.String:
                        Emit(sb, Literal(tok.Text));
                        continue;
                    case Tk.Number:
                        Emit(sb, tok.Text);
                        continue;
                    case Tk.Blob:
                        Emit(sb, "X'" + (tok.Text.Length % 2 == 1 ? "0" : "") + tok.Text + "'");
                        continue;
                    case Tk.Variable:
                        Emit(sb, GlobalVariable(tok.Text));
                        continue;
                    case Tk.Symbol:
                        if (tok.Text == "(")
                        {
                            // table hint without WITH: name (NOLOCK)
                            if (next != null && next.Kind == Tk.Word && TableHints.Contains(next.Text) && prev != null && prev.IsName)
                            {
                                i = Match(t, i);
                                continue;
                            }
                            limits.Push(null);
                            Emit(sb, "(");
                            continue;
                        }
                        if (tok.Text == ")")
                        {
                            var lim = limits.Count > 1 ? limits.Pop() : null;
                            if (lim != null) Emit(sb, " LIMIT " + lim);
                            Emit(sb, ")");
                            continue;
                        }
                        // + becomes || only next to a string literal, a variable holding a string,
                        // or a call marked as giving text. SQL Server chooses by the operands'
                        // types, so two text columns joined with + are added as numbers here.
                        if (tok.Text == "+" && (IsStringy(prev) || IsStringy(next) || (prev != null && _stringCloses.Contains(prev)) || (next != null && IsStringCallStart(t, i + 1))))
                        {
                            Emit(sb, "||");
                            continue;
                        }
                        if (tok.Text == "+=" || tok.Text == "-=")
                        {
                            // SET col += x  ->  col = col + x
                            var target = prev != null ? prev.Text : "";
                            Emit(sb, "= " + (prev != null && prev.Kind == Tk.QuotedIdent ? Quote(target) : target) + " " + tok.Text[0]);
                            continue;
                        }
                        Emit(sb, tok.Text);
                        continue;
                    case Tk.QuotedIdent:
                    case Tk.Word:
                        break;
                }

                // words and names
                if (tok.Kind == Tk.Word)
                {
                    string u = tok.Upper;
                    if (u == "WITH" && next != null && next.IsSym("(") && i + 2 < to && t[i + 2].Kind == Tk.Word && TableHints.Contains(t[i + 2].Text))
                    {
                        i = Match(t, i + 1);
                        continue;
                    }
                    if (u == "OPTION" && next != null && next.IsSym("("))
                    {
                        i = Match(t, i + 1);
                        continue;
                    }
                    if (u == "TOP" && prev != null && (prev.Is("SELECT") || prev.Is("DISTINCT") || prev.Is("ALL") || prev.Is("UPDATE") || prev.Is("DELETE") || prev.Is("INSERT")))
                    {
                        string count;
                        if (next != null && next.IsSym("("))
                        {
                            int close = Match(t, i + 1);
                            count = "(" + new Translator(_session, _vars).Translate(t, i + 2, close) + ")";
                            i = close;
                        }
                        else
                        {
                            count = next.Kind == Tk.Variable ? GlobalVariable(next.Text) : next.Text;
                            i++;
                        }
                        bool percent = false;
                        if (i + 1 < to && t[i + 1].Is("PERCENT")) { i++; percent = true; }
                        // WITH TIES is skipped, so rows tied with the last one are not added as
                        // SQL Server adds them.
                        if (i + 2 < to && t[i + 1].Is("WITH") && t[i + 2].Is("TIES")) i += 2;
                        // Only SELECT TOP n becomes a LIMIT. TOP with PERCENT, and TOP on UPDATE,
                        // DELETE or INSERT, are dropped, so every row is read or changed, unlike
                        // in SQL Server.
                        if (!percent && (prev.Is("SELECT") || prev.Is("DISTINCT") || prev.Is("ALL")))
                        {
                            limits.Pop();
                            limits.Push(count);
                        }
                        continue;
                    }
                    if (u == "CURRENT_TIMESTAMP") { Emit(sb, "getdate()"); continue; }
                    // Only case sensitivity is kept: any collation without _CI compares as BINARY,
                    // whereas SQL Server also applies the accent, width and sort rules of the
                    // named collation.
                    if (u == "COLLATE" && next != null && next.IsName)
                    {
                        // SQL Server collations: *_CI_* compare without case
                        Emit(sb, next.Text.IndexOf("_CI", StringComparison.OrdinalIgnoreCase) >= 0 ? "COLLATE NOCASE" : "COLLATE BINARY");
                        i++;
                        continue;
                    }
                    if (u == "OFFSET" && next != null && i + 2 < to && (t[i + 2].Is("ROWS") || t[i + 2].Is("ROW")))
                    {
                        // ORDER BY .. OFFSET n ROWS [FETCH NEXT m ROWS ONLY] -> LIMIT m OFFSET n
                        string offset = next.Kind == Tk.Variable ? next.Text : next.Text;
                        i += 2;
                        string fetch = "-1";
                        if (i + 5 < to + 1 && i + 1 < to && t[i + 1].Is("FETCH"))
                        {
                            fetch = t[i + 3].Kind == Tk.Variable ? t[i + 3].Text : t[i + 3].Text;
                            i += 5;
                        }
                        Emit(sb, "LIMIT " + fetch + " OFFSET " + offset);
                        continue;
                    }
                    if (next != null && next.IsSym("(") && TryFunction(t, ref i, to, sb)) continue;
                }

                // (multi-part) names
                int j = i;
                var parts = new List<Token> { tok };
                while (j + 2 < to + 1 && j + 1 < to && t[j + 1].IsSym("."))
                {
                    if (j + 2 < to && t[j + 2].IsName) { parts.Add(t[j + 2]); j += 2; }
                    else if (j + 2 < to && t[j + 2].IsSym(".")) { parts.Add(new Token(Tk.Word, "")); j += 1; }
                    else break;
                }
                if (parts.Count > 1 && statementHead == "UPDATE" && limits.Count == 1 && prev != null && (prev.Is("SET") || prev.IsSym(",")) &&
                    j + 1 < to && (t[j + 1].IsSym("=") || t[j + 1].IsSym("+=") || t[j + 1].IsSym("-=")))
                {
                    // UPDATE t SET t.col = ..: SQLite names the target column without its table
                    Emit(sb, Quote(parts[parts.Count - 1].Text));
                    i = j;
                    continue;
                }
                if (parts.Count > 1 && j + 1 < to && t[j + 1].IsSym("(") && !(prev != null && prev.Is("INTO")) && parts.All(x => x.Kind == Tk.Word || x.Kind == Tk.QuotedIdent))
                {
                    // master.dbo.fn_x(...) / dbo.fn_x(...): a function; SQLite names functions without schema
                    // (INSERT INTO Verkauf.tAuftrag (..) names a table)
                    Emit(sb, parts[parts.Count - 1].Text);
                    i = j;
                    continue;
                }
                Emit(sb, Name(parts, statementHead));
                i = j;
            }
            while (limits.Count > 0)
            {
                var lim = limits.Pop();
                if (lim != null) Emit(sb, " LIMIT " + lim);
            }
            return sb.ToString();
        }

        private bool IsStringy(Token t)
        {
            if (t == null) return false;
            if (t.Kind == Tk.String) return true;
            if (t.Kind == Tk.Variable && _vars != null && _vars.TryGetValue(t.Text, out var v) && v is string) return true;
            return false;
        }

        private static void Emit(StringBuilder sb, string s)
        {
            if (sb.Length > 0 && s != ")" && s != "," && s != "." && sb[sb.Length - 1] != '(' && sb[sb.Length - 1] != '.') sb.Append(' ');
            else if (sb.Length > 0 && s == "." ) { }
            sb.Append(s);
        }

        private string GlobalVariable(string name)
        {
            switch (name.ToUpperInvariant())
            {
                case "@@IDENTITY": return "last_insert_rowid()";
                // @@ROWCOUNT is fixed into the SQL text at translation, not read when the
                // statement runs as in SQL Server.
                case "@@ROWCOUNT": return _session.LastRowCount.ToString(CultureInfo.InvariantCulture);
                case "@@VERSION": return Literal(SqlSession.Version);
                case "@@SPID": return _session.Id.ToString(CultureInfo.InvariantCulture);
                case "@@TRANCOUNT": return _session.TranCount.ToString(CultureInfo.InvariantCulture);
                case "@@ERROR": return _session.LastErrorNumber.ToString(CultureInfo.InvariantCulture);
                case "@@SERVERNAME": return Literal(Server.Name);
                case "@@SERVICENAME": return Literal("MSSQLSERVER");
                case "@@LANGUAGE": return Literal("us_english");
                case "@@DATEFIRST": return "7";
                // @@FETCH_STATUS is always -1 here, as if every fetch failed, whereas SQL Server
                // reports how the last FETCH went.
                case "@@FETCH_STATUS": return "-1";
                case "@@MAX_CONNECTIONS": return "32767";
            }
            // Unknown @@ names give NULL here, whereas SQL Server rejects them as undeclared
            // variables.
            if (name.StartsWith("@@")) return "NULL";
            if (_vars == null || !_vars.ContainsKey(name))
                throw new SqlError(137, $"Must declare the scalar variable \"{name}\".", 15);
            return name;
        }

        private string Name(List<Token> parts, string head)
        {
            var names = parts.Select(p => p.Text).ToList();
            // database.schema.object
            if (names.Count >= 3 && (names[1] == "" || IsSchema(names[1])) && IsDatabase(names[0]))
            {
                string db = names[0];
                names.RemoveAt(0);
                if (names[0] == "" || names[0].Equals("dbo", StringComparison.OrdinalIgnoreCase)) names.RemoveAt(0);
                var catalogName = CatalogName(names);
                if (catalogName != null) return catalogName;
                if (names.Count >= 2 && !IsSchema(names[0]) && _session.IsUserSchema(names[0]))
                {
                    names[1] = names[0] + "." + names[1];
                    names.RemoveAt(0);
                }
                if (!db.Equals(_session.Database, StringComparison.OrdinalIgnoreCase))
                {
                    Attach.Add(db);
                    return Quote(SqlSession.AttachName(db)) + "." + string.Join(".", names.Select(QuoteIfNeeded));
                }
                return string.Join(".", names.Select(QuoteIfNeeded));
            }
            if (names.Count >= 2 && (names[0] == "" || names[0].Equals("dbo", StringComparison.OrdinalIgnoreCase)))
                names.RemoveAt(0);
            var cat = CatalogName(names);
            if (cat != null) return cat;
            if (names.Count >= 2 && !IsSchema(names[0]) && _session.IsUserSchema(names[0]))
            {
                // tables of other schemas (Verkauf.tAuftrag) are kept as one SQLite name "Verkauf.tAuftrag"
                names[1] = names[0] + "." + names[1];
                names.RemoveAt(0);
                return string.Join(".", names.Select(QuoteIfNeeded));
            }
            if (names.Count == 1 && parts.Count == 1 && parts[0].Kind == Tk.Word && !names[0].StartsWith("#"))
                return names[0];
            return string.Join(".", names.Select(QuoteIfNeeded));
        }

        private string CatalogName(List<string> names)
        {
            string key = null;
            int used = 0;
            if (names.Count >= 2 && (IsSchema(names[0]) && !names[0].Equals("dbo", StringComparison.OrdinalIgnoreCase)))
            {
                key = names[0] + "." + names[1];
                used = 2;
            }
            else if (names.Count >= 1)
            {
                key = names[0];
                used = 1;
            }
            if (key == null || !CatalogNames.TryGetValue(key, out var table)) return null;
            Catalog.Add(table.StartsWith("(") ? table.Substring(table.IndexOf("FROM ", StringComparison.Ordinal) + 5).Split(' ')[0] : table);
            var rest = names.Skip(used).ToList();
            if (rest.Count == 0) return table;
            return (table.StartsWith("(") ? table : table) + "." + string.Join(".", rest.Select(QuoteIfNeeded));
        }

        private static bool IsSchema(string s) =>
            s.Equals("dbo", StringComparison.OrdinalIgnoreCase) || s.Equals("sys", StringComparison.OrdinalIgnoreCase) ||
            s.Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase);

        private bool IsDatabase(string s) =>
            s.Equals("master", StringComparison.OrdinalIgnoreCase) || s.Equals("tempdb", StringComparison.OrdinalIgnoreCase) ||
            _session.ServerRef.FindDatabase(s) != null;

        private static string QuoteIfNeeded(string s)
        {
            if (s == "*") return s;
            return Quote(s);
        }

        // ---- functions ----

        private string Arg(List<Token> a) => new Translator(_session, _vars) { _stringCloses = _stringCloses }.TranslateInto(a, this);

        private string TranslateInto(List<Token> a, Translator parent)
        {
            var s = Translate(a);
            parent.Catalog.UnionWith(Catalog);
            parent.Attach.UnionWith(Attach);
            return s;
        }

        private bool TryFunction(List<Token> t, ref int i, int to, StringBuilder sb)
        {
            string name = t[i].Upper;
            switch (name)
            {
                case "ISNULL": Emit(sb, "IFNULL"); return true;
                case "LEN": Emit(sb, "tsql_len"); return true;
                case "DATALENGTH": Emit(sb, "tsql_datalength"); return true;
                case "CHARINDEX": Emit(sb, "tsql_charindex"); return true;
                case "LEFT": Emit(sb, "tsql_left"); return true;
                case "RIGHT": Emit(sb, "tsql_right"); return true;
                case "COUNT_BIG": Emit(sb, "count"); return true;
                case "SUBSTRING": Emit(sb, "substr"); return true;
                case "CONCAT": Emit(sb, "tsql_concat"); return true;
                case "GETDATE": case "SYSDATETIME": case "CURRENT_TIMESTAMP": Emit(sb, "getdate"); return true;
                case "GETUTCDATE": case "SYSUTCDATETIME": Emit(sb, "getutcdate"); return true;
                case "SCOPE_IDENTITY":
                {
                    int close = Match(t, i + 1);
                    // SCOPE_IDENTITY and @@IDENTITY both give SQLite's last rowid here, whereas in
                    // SQL Server SCOPE_IDENTITY leaves out identities made by triggers.
                    Emit(sb, "last_insert_rowid()");
                    i = close;
                    return true;
                }
                case "IDENT_CURRENT":
                {
                    int close = Match(t, i + 1);
                    var a = SplitArgs(t, i + 2, close);
                    Emit(sb, "(SELECT seq FROM sqlite_sequence WHERE name = tsql_objname(" + Arg(a[0]) + "))");
                    i = close;
                    return true;
                }
                case "OBJECT_ID":
                {
                    int close = Match(t, i + 1);
                    var a = SplitArgs(t, i + 2, close);
                    Catalog.Add("__sysobjects");
                    string type = a.Count > 1 ? " AND type = trim(" + Arg(a[1]) + ")" : "";
                    Emit(sb, "(SELECT id FROM __sysobjects WHERE name = tsql_objname(" + Arg(a[0]) + ")" + type + " LIMIT 1)");
                    i = close;
                    return true;
                }
                case "COL_LENGTH":
                {
                    int close = Match(t, i + 1);
                    var a = SplitArgs(t, i + 2, close);
                    Catalog.Add("__syscolumns");
                    Emit(sb, "(SELECT max_length FROM __syscolumns WHERE id = tsql_objid(tsql_objname(" + Arg(a[0]) + ")) AND name = " + Arg(a[1]) + " LIMIT 1)");
                    i = close;
                    return true;
                }
                case "DB_NAME":
                {
                    int close = Match(t, i + 1);
                    Emit(sb, close == i + 2 ? Literal(_session.Database) : "tsql_dbname(" + Arg(t.GetRange(i + 2, close - i - 2)) + ")");
                    i = close;
                    return true;
                }
                case "CONVERT":
                case "TRY_CONVERT":
                {
                    int close = Match(t, i + 1);
                    var a = SplitArgs(t, i + 2, close);
                    string type = string.Join("", a[0].Select(x => x.Text)).ToLowerInvariant();
                    string value = Arg(a[1]);
                    if (a.Count > 2)
                        Emit(sb, "tsql_convert(" + Literal(type) + ", " + value + ", " + Arg(a[2]) + ")");
                    else
                        Emit(sb, Cast(value, type));
                    i = close;
                    return true;
                }
                case "CAST":
                case "TRY_CAST":
                {
                    int close = Match(t, i + 1);
                    int asAt = -1, depth = 0;
                    for (int k = i + 2; k < close; k++)
                    {
                        if (t[k].IsSym("(")) depth++;
                        else if (t[k].IsSym(")")) depth--;
                        else if (depth == 0 && t[k].Is("AS")) asAt = k;
                    }
                    if (asAt < 0) return false;
                    string value = Arg(t.GetRange(i + 2, asAt - i - 2));
                    string type = string.Join("", t.GetRange(asAt + 1, close - asAt - 1).Select(x => x.Text)).ToLowerInvariant();
                    Emit(sb, Cast(value, type));
                    i = close;
                    return true;
                }
                case "DATEADD":
                case "DATEDIFF":
                case "DATEPART":
                case "DATENAME":
                case "DATEDIFF_BIG":
                {
                    int close = Match(t, i + 1);
                    var a = SplitArgs(t, i + 2, close);
                    var parts = new List<string> { Literal(a[0][0].Text.ToLowerInvariant()) };
                    for (int k = 1; k < a.Count; k++) parts.Add(Arg(a[k]));
                    Emit(sb, "tsql_" + name.ToLowerInvariant().Replace("_big", "") + "(" + string.Join(", ", parts) + ")");
                    i = close;
                    return true;
                }
            }
            return false;
        }

        public static string MapType(string type)
        {
            type = type.ToLowerInvariant().Replace(" ", "");
            if (type.EndsWith("(max)")) type = type.Substring(0, type.Length - 5);
            return type;
        }

        private static string Cast(string value, string type)
        {
            type = MapType(type);
            string bare = type.Split('(')[0];
            switch (bare)
            {
                case "date": return "tsql_date(" + value + ")";
                case "datetime": case "datetime2": case "smalldatetime": return "tsql_datetime(" + value + ")";
                case "int": case "bigint": case "smallint": case "tinyint": return "CAST(" + value + " AS INTEGER)";
                case "bit": return "tsql_bit(" + value + ")";
                case "float": case "real": return "CAST(" + value + " AS REAL)";
                // The precision and scale of decimal types are dropped, so values are not rounded
                // to the declared scale as SQL Server rounds them.
                case "decimal": case "numeric": case "money": case "smallmoney": return "CAST(" + value + " AS NUMERIC)";
                // Only the value reaches tsql_string, so a declared length such as varchar(3)
                // cannot cut the text as SQL Server's CAST does.
                case "varchar": case "nvarchar": case "char": case "nchar": case "text": case "ntext": case "sysname": case "xml":
                    return "tsql_string(" + value + ")";
                case "uniqueidentifier": return "upper(" + value + ")";
                case "varbinary": case "binary": case "image": return "CAST(" + value + " AS BLOB)";
            }
            return "CAST(" + value + " AS " + type + ")";
        }
    }
}

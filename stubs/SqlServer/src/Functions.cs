// Stand-in for Microsoft SQL Server: T-SQL built-in functions that SQLite lacks, registered on each connection.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public static class Functions
    {
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        private static readonly string[] ParseFormats =
        {
            "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.FFFFFFF",
            "yyyy-MM-ddTHH:mm:ss", "yyyyMMdd", "yyyyMMdd HH:mm:ss", "dd.MM.yyyy", "dd.MM.yyyy HH:mm:ss", "dd.MM.yyyy HH:mm",
            "yyyy-MM-ddTHH:mm:ss.FFFFFFFK", "MM/dd/yyyy", "MM/dd/yyyy HH:mm:ss", "dd/MM/yyyy", "yyyy.MM.dd"
        };

        public static string FormatDate(DateTime d) => d.ToString(DateFormat, CultureInfo.InvariantCulture);

        public static bool TryDate(object v, out DateTime d)
        {
            d = default;
            if (v is DateTime dt) { d = dt; return true; }
            if (v is string s)
                return DateTime.TryParseExact(s.Trim(), ParseFormats, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out d);
            return false;
        }

        private static bool IsNull(object v) => v == null || v is DBNull;

        public static string ToText(object v)
        {
            switch (v)
            {
                case null: return null;
                case DBNull _: return null;
                case string s: return s;
                case double d: return d.ToString("0.##############", CultureInfo.InvariantCulture);
                case byte[] b: return Encoding.UTF8.GetString(b);
                case DateTime dt: return FormatDate(dt);
                default: return Convert.ToString(v, CultureInfo.InvariantCulture);
            }
        }

        public static object FromText(string s, ColumnKind kind)
        {
            switch (kind)
            {
                case ColumnKind.DateTime: return TryDate(s, out var d) ? d : (object)null;
                case ColumnKind.Guid: return Guid.TryParse(s, out var g) ? g : (object)null;
                case ColumnKind.Bit: return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
                case ColumnKind.Float: return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : (object)null;
                case ColumnKind.Decimal: return decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var m) ? m : (object)null;
                case ColumnKind.TinyInt: case ColumnKind.SmallInt: case ColumnKind.Int: case ColumnKind.BigInt:
                    return long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var l) ? l : (object)null;
            }
            return s;
        }

        /// <summary>Stable object id of a name (SQL Server's object_id) for the catalog views.</summary>
        public static long ObjectId(string name)
        {
            uint h = 2166136261;
            foreach (char c in (name ?? "").ToLowerInvariant()) { h ^= c; h *= 16777619; }
            return (h & 0x3FFFFFFF) + 1000;
        }

        public static string ObjectName(string s)
        {
            if (s == null) return null;
            var parts = s.Split('.');
            var last = parts[parts.Length - 1].Trim();
            if (last.StartsWith("[") && last.EndsWith("]")) last = last.Substring(1, last.Length - 2);
            if (last.StartsWith("\"") && last.EndsWith("\"")) last = last.Substring(1, last.Length - 2);
            return last;
        }

        private static double Ms(string part)
        {
            switch (part.ToLowerInvariant())
            {
                case "hour": case "hh": return 3600000;
                case "minute": case "mi": case "n": return 60000;
                case "second": case "ss": case "s": return 1000;
                case "millisecond": case "ms": return 1;
                case "week": case "wk": case "ww": return 7 * 86400000.0;
                default: return 86400000; // day, dd, d, dayofyear, dy, y, weekday, dw
            }
        }

        private static object DateAdd(string part, object n, object d)
        {
            if (IsNull(n) || !TryDate(d, out var dt)) return null;
            double num = Convert.ToDouble(n, CultureInfo.InvariantCulture);
            switch (part.ToLowerInvariant())
            {
                case "year": case "yy": case "yyyy": dt = dt.AddYears((int)num); break;
                case "quarter": case "qq": case "q": dt = dt.AddMonths(3 * (int)num); break;
                case "month": case "mm": case "m": dt = dt.AddMonths((int)num); break;
                default: dt = dt.AddMilliseconds(Math.Truncate(num) * Ms(part)); break;
            }
            return FormatDate(dt);
        }

        private static object DateDiff(string part, object a, object b)
        {
            if (!TryDate(a, out var x) || !TryDate(b, out var y)) return null;
            switch (part.ToLowerInvariant())
            {
                case "year": case "yy": case "yyyy": return (long)(y.Year - x.Year);
                case "quarter": case "qq": case "q": return (long)((y.Year * 4 + (y.Month - 1) / 3) - (x.Year * 4 + (x.Month - 1) / 3));
                case "month": case "mm": case "m": return (long)((y.Year * 12 + y.Month) - (x.Year * 12 + x.Month));
                case "hour": case "hh": return (long)Math.Floor((Trunc(y, 3600000) - Trunc(x, 3600000)) / 3600000);
                case "minute": case "mi": case "n": return (long)Math.Floor((Trunc(y, 60000) - Trunc(x, 60000)) / 60000);
                case "second": case "ss": case "s": return (long)Math.Floor((Trunc(y, 1000) - Trunc(x, 1000)) / 1000);
                case "millisecond": case "ms": return (long)(y - x).TotalMilliseconds;
                // Counts whole seven-day spans; SQL Server counts Sunday boundaries crossed, so
                // Saturday to the next Sunday gives 0 here and 1 there.
                case "week": case "wk": case "ww": return (long)Math.Floor((y.Date - x.Date).TotalDays / 7);
                default: return (long)(y.Date - x.Date).TotalDays;
            }
        }

        private static double Trunc(DateTime d, double unit) => Math.Floor((d - DateTime.MinValue).TotalMilliseconds / unit) * unit;

        private static object DatePart(string part, object d)
        {
            if (!TryDate(d, out var dt)) return null;
            switch (part.ToLowerInvariant())
            {
                case "year": case "yy": case "yyyy": return (long)dt.Year;
                case "quarter": case "qq": case "q": return (long)((dt.Month - 1) / 3 + 1);
                case "month": case "mm": case "m": return (long)dt.Month;
                case "dayofyear": case "dy": case "y": return (long)dt.DayOfYear;
                case "day": case "dd": case "d": return (long)dt.Day;
                case "week": case "wk": case "ww": return (long)CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(dt, CalendarWeekRule.FirstDay, DayOfWeek.Sunday);
                case "iso_week": case "isowk": case "isoww": return (long)ISOWeek.GetWeekOfYear(dt);
                case "weekday": case "dw": return (long)dt.DayOfWeek + 1;
                case "hour": case "hh": return (long)dt.Hour;
                case "minute": case "mi": case "n": return (long)dt.Minute;
                case "second": case "ss": case "s": return (long)dt.Second;
                case "millisecond": case "ms": return (long)dt.Millisecond;
            }
            return null;
        }

        private static object ConvertStyled(string type, object v, object style)
        {
            if (IsNull(v)) return null;
            int st = IsNull(style) ? 0 : Convert.ToInt32(style, CultureInfo.InvariantCulture);
            string bare = type.Split('(')[0];
            string fmt = st switch
            {
                101 => "MM/dd/yyyy", 102 => "yyyy.MM.dd", 103 => "dd/MM/yyyy", 104 => "dd.MM.yyyy", 105 => "dd-MM-yyyy",
                108 => "HH:mm:ss", 110 => "MM-dd-yyyy", 111 => "yyyy/MM/dd", 112 => "yyyyMMdd", 120 => "yyyy-MM-dd HH:mm:ss",
                20 => "yyyy-MM-dd HH:mm:ss", 121 => "yyyy-MM-dd HH:mm:ss.fff", 21 => "yyyy-MM-dd HH:mm:ss.fff", 23 => "yyyy-MM-dd",
                126 => "yyyy-MM-ddTHH:mm:ss.fff", 127 => "yyyy-MM-ddTHH:mm:ss.fff", _ => null
            };
            if (bare.Contains("char") || bare.Contains("text"))
            {
                string text = fmt != null && TryDate(v, out var d) && !(v is long) ? d.ToString(fmt, CultureInfo.InvariantCulture) : ToText(v);
                int open = type.IndexOf('(');
                if (open > 0 && int.TryParse(type.Substring(open + 1).TrimEnd(')'), out var len) && text.Length > len) text = text.Substring(0, len);
                return text;
            }
            if (bare.StartsWith("date") || bare == "smalldatetime")
            {
                if (v is string s && fmt != null && DateTime.TryParseExact(s, fmt, CultureInfo.InvariantCulture, DateTimeStyles.None, out var p))
                    return bare == "date" ? p.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : FormatDate(p);
                return TryDate(v, out var q) ? (bare == "date" ? q.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : FormatDate(q)) : null;
            }
            return v;
        }

        public static void Register(SqliteConnection c, SqlSession session, string database)
        {
            c.CreateFunction("getdate", () => FormatDate(DateTime.Now), false);
            c.CreateFunction("getutcdate", () => FormatDate(DateTime.UtcNow), false);
            c.CreateFunction("newid", () => Guid.NewGuid().ToString().ToUpperInvariant(), false);
            c.CreateFunction("tsql_len", (object s) => IsNull(s) ? null : (object)(long)ToText(s).TrimEnd(' ').Length, true);
            // Strings count two bytes per character and other non-binary values eight; SQL Server
            // counts one byte per character for varchar and four for int.
            c.CreateFunction("tsql_datalength", (object s) => IsNull(s) ? null : s is byte[] b ? b.Length : s is string str ? (object)(long)(str.Length * 2) : 8L, true);
            c.CreateFunction("tsql_charindex", (object find, object s) => IsNull(find) || IsNull(s) ? null : (object)(long)(ToText(s).IndexOf(ToText(find), StringComparison.OrdinalIgnoreCase) + 1), true);
            c.CreateFunction("tsql_charindex", (object find, object s, object start) =>
            {
                if (IsNull(find) || IsNull(s)) return null;
                string str = ToText(s);
                int from = Math.Max(0, Convert.ToInt32(start) - 1);
                return from > str.Length ? 0L : (object)(long)(str.IndexOf(ToText(find), from, StringComparison.OrdinalIgnoreCase) + 1);
            }, true);
            c.CreateFunction("tsql_left", (object s, object n) =>
            {
                if (IsNull(s) || IsNull(n)) return null;
                string str = ToText(s);
                // A negative length gives an empty string here and in tsql_right; SQL Server
                // raises an error.
                int len = Math.Max(0, Convert.ToInt32(n));
                return len >= str.Length ? str : str.Substring(0, len);
            }, true);
            c.CreateFunction("tsql_right", (object s, object n) =>
            {
                if (IsNull(s) || IsNull(n)) return null;
                string str = ToText(s);
                int len = Math.Max(0, Convert.ToInt32(n));
                return len >= str.Length ? str : str.Substring(str.Length - len);
            }, true);
            c.CreateFunction("tsql_concat", (object[] args) => string.Concat(args.Select(a => IsNull(a) ? "" : ToText(a))), true);
            c.CreateFunction("tsql_objid", (string name) => name == null ? null : (object)ObjectId(name), true);
            c.CreateFunction("tsql_objname", (string name) => ObjectName(name), true);
            c.CreateFunction("tsql_dbname", (object id) =>
            {
                var dbs = session.ServerRef.Databases();
                int i = IsNull(id) ? -1 : Convert.ToInt32(id) - 1;
                return i >= 0 && i < dbs.Count ? dbs[i] : null;
            }, false);
            c.CreateFunction("db_id", () => (long)(session.ServerRef.Databases().FindIndex(x => x.Equals(database, StringComparison.OrdinalIgnoreCase)) + 1), false);
            c.CreateFunction("db_id", (string name) =>
            {
                int i = session.ServerRef.Databases().FindIndex(x => x.Equals(name, StringComparison.OrdinalIgnoreCase));
                return i < 0 ? null : (object)(long)(i + 1);
            }, false);
            c.CreateFunction("tsql_dateadd", (string part, object n, object d) => DateAdd(part, n, d), true);
            c.CreateFunction("tsql_datediff", (string part, object a, object b) => DateDiff(part, a, b), true);
            c.CreateFunction("tsql_datepart", (string part, object d) => DatePart(part, d), true);
            c.CreateFunction("tsql_datename", (string part, object d) =>
            {
                if (!TryDate(d, out var dt)) return null;
                var p = part.ToLowerInvariant();
                if (p == "month" || p == "mm" || p == "m") return dt.ToString("MMMM", CultureInfo.InvariantCulture);
                if (p == "weekday" || p == "dw") return dt.DayOfWeek.ToString();
                return ToText(DatePart(part, d));
            }, true);
            c.CreateFunction("tsql_date", (object v) => TryDate(v, out var d) ? d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : IsNull(v) ? null : ToText(v), true);
            c.CreateFunction("tsql_datetime", (object v) => TryDate(v, out var d) ? FormatDate(d) : IsNull(v) ? null : ToText(v), true);
            c.CreateFunction("tsql_bit", (object v) =>
            {
                if (IsNull(v)) return null;
                if (v is string s) return s.Equals("true", StringComparison.OrdinalIgnoreCase) || (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var x) && x != 0) ? 1L : 0L;
                return Convert.ToDouble(v, CultureInfo.InvariantCulture) != 0 ? 1L : (object)0L;
            }, true);
            c.CreateFunction("tsql_string", (object v) => ToText(v), true);
            c.CreateFunction("tsql_convert", (string type, object v, object style) => ConvertStyled(type, v, style), true);
            c.CreateFunction("year", (object d) => TryDate(d, out var dt) ? (object)(long)dt.Year : null, true);
            c.CreateFunction("month", (object d) => TryDate(d, out var dt) ? (object)(long)dt.Month : null, true);
            c.CreateFunction("day", (object d) => TryDate(d, out var dt) ? (object)(long)dt.Day : null, true);
            // Only invariant number syntax passes; SQL Server also gives 1 for forms such as '$'.
            c.CreateFunction("isnumeric", (object v) => v is long || v is double || (v is string s && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out _)) ? 1L : 0L, true);
            c.CreateFunction("error_message", () => session.LastError, false);
            c.CreateFunction("error_number", () => (long)session.LastErrorNumber, false);
            // Fixed values; SQL Server reports the severity, state and line of the caught error.
            c.CreateFunction("error_severity", () => 16L, false);
            c.CreateFunction("error_state", () => 1L, false);
            c.CreateFunction("error_line", () => 1L, false);
            c.CreateFunction("error_procedure", () => (string)null, false);
            c.CreateFunction("suser_sname", () => "sa", true);
            c.CreateFunction("suser_name", () => "sa", true);
            c.CreateFunction("user_name", () => "dbo", true);
            c.CreateFunction("schema_name", () => "dbo", true);
            c.CreateFunction("host_name", () => Environment.MachineName, true);
            c.CreateFunction("app_name", () => "", true);
            c.CreateFunction("serverproperty", (string name) =>
            {
                switch ((name ?? "").ToLowerInvariant())
                {
                    case "productversion": return "15.0.2000.5";
                    case "productlevel": return "RTM";
                    case "edition": return "Express Edition (64-bit)";
                    case "engineedition": return (object)4L;
                    case "machinename": case "servername": return Server.Name;
                    case "collation": return "Latin1_General_CI_AS";
                    case "isintegratedsecurityonly": return 0L;
                }
                return null;
            }, true);
            // A negative count gives an empty string here and in space; SQL Server returns NULL
            // for both.
            c.CreateFunction("replicate", (object s, object n) => IsNull(s) || IsNull(n) ? null : string.Concat(Enumerable.Repeat(ToText(s), Math.Max(0, Convert.ToInt32(n)))), true);
            c.CreateFunction("space", (object n) => IsNull(n) ? null : new string(' ', Math.Max(0, Convert.ToInt32(n))), true);
            c.CreateFunction("reverse", (object s) => IsNull(s) ? null : new string(ToText(s).Reverse().ToArray()), true);
            c.CreateFunction("stuff", (object s, object start, object len, object ins) =>
            {
                if (IsNull(s) || IsNull(start) || IsNull(len)) return null;
                string str = ToText(s);
                int st = Convert.ToInt32(start) - 1, l = Convert.ToInt32(len);
                // A start one past the end appends; SQL Server returns NULL whenever start exceeds
                // the length.
                if (st < 0 || st > str.Length) return null;
                l = Math.Min(l, str.Length - st);
                return str.Substring(0, st) + (IsNull(ins) ? "" : ToText(ins)) + str.Substring(st + l);
            }, true);
            c.CreateFunction("floor", (object v) => IsNull(v) ? null : v is long ? v : (object)Math.Floor(Convert.ToDouble(v, CultureInfo.InvariantCulture)), true);
            c.CreateFunction("ceiling", (object v) => IsNull(v) ? null : v is long ? v : (object)Math.Ceiling(Convert.ToDouble(v, CultureInfo.InvariantCulture)), true);
            // Always a double; SQL Server keeps the type of the first argument, so POWER(2, -2)
            // gives 0 there and 0.25 here.
            c.CreateFunction("power", (object a, object b) => IsNull(a) || IsNull(b) ? null : (object)Math.Pow(Convert.ToDouble(a, CultureInfo.InvariantCulture), Convert.ToDouble(b, CultureInfo.InvariantCulture)), true);
            c.CreateFunction("square", (object a) => IsNull(a) ? null : (object)Math.Pow(Convert.ToDouble(a, CultureInfo.InvariantCulture), 2), true);
            c.CreateFunction("sqrt", (object a) => IsNull(a) ? null : (object)Math.Sqrt(Convert.ToDouble(a, CultureInfo.InvariantCulture)), true);
            c.CreateFunction("hashbytes", (string algorithm, object data) =>
            {
                if (IsNull(data)) return null;
                // Text is hashed as Latin-1 bytes; SQL Server hashes nvarchar input as UTF-16, so
                // Unicode strings give other digests.
                byte[] bytes = data is byte[] b ? b : Encoding.Latin1.GetBytes(ToText(data));
                switch ((algorithm ?? "").ToUpperInvariant())
                {
                    case "MD5": return System.Security.Cryptography.MD5.HashData(bytes);
                    case "SHA1": return System.Security.Cryptography.SHA1.HashData(bytes);
                    case "SHA2_256": return System.Security.Cryptography.SHA256.HashData(bytes);
                    case "SHA2_512": return System.Security.Cryptography.SHA512.HashData(bytes);
                }
                return null;
            }, true);
            c.CreateFunction("fn_varbintohexsubstring", (object prefix, object data, object start, object length) =>
            {
                if (IsNull(data)) return null;
                byte[] bytes = data is byte[] b ? b : Encoding.Latin1.GetBytes(ToText(data));
                int from = Math.Max(0, Convert.ToInt32(start) - 1);
                int len = Convert.ToInt32(length);
                if (len <= 0 || from + len > bytes.Length) len = bytes.Length - from;
                string hex = Convert.ToHexString(bytes, from, Math.Max(0, len)).ToLowerInvariant();
                return Convert.ToInt32(prefix) == 1 ? "0x" + hex : hex;
            }, true);
            c.CreateFunction("format", (object v, string fmt) =>
            {
                if (IsNull(v)) return null;
                var culture = CultureInfo.InvariantCulture;
                if (TryDate(v, out var d) && v is string) return d.ToString(fmt, culture);
                if (v is long l) return l.ToString(fmt, culture);
                if (v is double x) return x.ToString(fmt, culture);
                return ToText(v);
            }, true);
        }
    }
}

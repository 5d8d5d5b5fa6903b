// Stand-in for Microsoft SQL Server: reads a SQLite result and gives each column the SQL Server type its
// declared type names (int, bigint, bit, datetime, decimal, nvarchar ...), or the type its values have.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public static class Results
    {
        private static readonly Regex DateLike = new Regex(@"^\d{4}-\d{2}-\d{2}( \d{2}:\d{2}(:\d{2}(\.\d+)?)?)?$", RegexOptions.Compiled);
        private static readonly Regex PlainName = new Regex(@"^[\w@#$ ]+$", RegexOptions.Compiled);

        public static ResultSet Read(SqliteDataReader reader)
        {
            var rs = new ResultSet();
            int n = reader.FieldCount;
            var declared = new string[n];
            bool first = true;
            while (reader.Read())
            {
                if (first)
                {
                    for (int i = 0; i < n; i++) declared[i] = reader.GetDataTypeName(i);
                    first = false;
                }
                var row = new object[n];
                for (int i = 0; i < n; i++) row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                rs.Rows.Add(row);
            }
            if (first)
            {
                // no rows: the declared types come from the schema table
                try
                {
                    var schema = reader.GetSchemaTable();
                    for (int i = 0; i < n && schema != null && i < schema.Rows.Count; i++)
                        declared[i] = schema.Rows[i]["DataTypeName"] as string;
                }
                catch (Exception) { }
            }
            for (int i = 0; i < n; i++)
            {
                string name = reader.GetName(i);
                // Names with other characters, or starting with a digit, are blanked; SQL Server
                // keeps any alias given in brackets.
                if (!PlainName.IsMatch(name) || char.IsDigit(name[0])) name = "";
                var col = new ResultColumn { Name = name, Kind = Kind(declared[i], rs.Rows.Select(r => r[i])) };
                Convert(rs, i, col);
                rs.Columns.Add(col);
            }
            return rs;
        }

        private static ColumnKind Kind(string declared, IEnumerable<object> values)
        {
            var d = (declared ?? "").Trim();
            if (d == "INTEGER" || d == "REAL" || d == "TEXT" || d == "BLOB" || d == "")
                return Infer(values.Where(v => v != null).ToList());
            switch (d.ToLowerInvariant().Split('(')[0].Trim())
            {
                case "int": case "integer": return Fits(values) ? ColumnKind.Int : ColumnKind.BigInt;
                case "bigint": return ColumnKind.BigInt;
                case "smallint": return ColumnKind.SmallInt;
                case "tinyint": return ColumnKind.TinyInt;
                case "bit": return ColumnKind.Bit;
                case "float": case "real": case "double": return ColumnKind.Float;
                case "decimal": case "numeric": case "money": case "smallmoney": return ColumnKind.Decimal;
                case "datetime": case "datetime2": case "smalldatetime": case "date": case "datetimeoffset": return ColumnKind.DateTime;
                case "uniqueidentifier": return ColumnKind.Guid;
                case "varbinary": case "binary": case "image": case "timestamp": case "rowversion": return ColumnKind.VarBinary;
            }
            return ColumnKind.NVarChar;
        }

        private static bool Fits(IEnumerable<object> values) =>
            values.All(v => !(v is long l) || (l >= int.MinValue && l <= int.MaxValue));

        private static ColumnKind Infer(List<object> values)
        {
            if (values.Count == 0) return ColumnKind.NVarChar;
            if (values.All(v => v is long)) return Fits(values) ? ColumnKind.Int : ColumnKind.BigInt;
            if (values.All(v => v is long || v is double)) return ColumnKind.Float;
            if (values.All(v => v is string s && DateLike.IsMatch(s))) return ColumnKind.DateTime;
            if (values.All(v => v is byte[])) return ColumnKind.VarBinary;
            return ColumnKind.NVarChar;
        }

        private static void Convert(ResultSet rs, int i, ResultColumn col)
        {
            int scale = 0;
            foreach (var row in rs.Rows)
            {
                var v = row[i];
                if (v == null) continue;
                switch (col.Kind)
                {
                    case ColumnKind.TinyInt: case ColumnKind.SmallInt: case ColumnKind.Int: case ColumnKind.BigInt: case ColumnKind.Bit:
                        if (v is double dv) row[i] = (long)Math.Round(dv);
                        else if (v is string s) row[i] = Functions.FromText(s, col.Kind) is object o ? (col.Kind == ColumnKind.Bit && o is bool b ? (b ? 1L : 0L) : o) : null;
                        else if (v is byte[]) row[i] = null;
                        break;
                    case ColumnKind.Float:
                        if (v is string fs) row[i] = Functions.FromText(fs, col.Kind);
                        else if (v is byte[]) row[i] = null;
                        break;
                    case ColumnKind.Decimal:
                    {
                        decimal m;
                        if (v is long l) m = l;
                        else if (v is double x) m = (decimal)x;
                        else if (v is string ds && decimal.TryParse(ds, NumberStyles.Float, CultureInfo.InvariantCulture, out var p)) m = p;
                        else { row[i] = null; break; }
                        row[i] = m;
                        // Scale is the largest seen among the values, at most 14; SQL Server
                        // reports the declared scale of the column, up to 38.
                        int sc = (decimal.GetBits(m / 1.000000000000000000000000000000000m)[3] >> 16) & 0xFF;
                        scale = Math.Max(scale, Math.Min(sc, 14));
                        break;
                    }
                    case ColumnKind.DateTime:
                        row[i] = v is string t && Functions.TryDate(t, out var dt) ? dt : (object)null;
                        break;
                    case ColumnKind.Guid:
                        row[i] = v is string g && Guid.TryParse(g, out var guid) ? guid : v is byte[] gb && gb.Length == 16 ? new Guid(gb) : (object)null;
                        break;
                    case ColumnKind.VarBinary:
                        if (v is string bs) row[i] = System.Text.Encoding.UTF8.GetBytes(bs);
                        else if (!(v is byte[])) row[i] = System.Text.Encoding.UTF8.GetBytes(Functions.ToText(v));
                        break;
                    default:
                        if (!(v is string)) row[i] = Functions.ToText(v);
                        break;
                }
            }
            col.Scale = (byte)scale;
        }
    }
}

// Stand-in for Microsoft SQL Server: writes the TDS response tokens (result sets, counts, errors, environment changes).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    public enum ColumnKind { TinyInt, SmallInt, Int, BigInt, Bit, Float, Decimal, DateTime, Guid, NVarChar, VarBinary }

    public sealed class ResultColumn
    {
        public string Name;
        public ColumnKind Kind;
        public byte Scale;
    }

    public sealed class ResultSet
    {
        public List<ResultColumn> Columns = new List<ResultColumn>();
        public List<object[]> Rows = new List<object[]>();
    }

    public static class DoneStatus
    {
        public const ushort Final = 0x00;
        public const ushort More = 0x01;
        public const ushort Error = 0x02;
        public const ushort Count = 0x10;
        public const ushort Attention = 0x20;
    }

    public sealed class TokenWriter
    {
        private readonly MemoryStream _ms = new MemoryStream();
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        public byte[] ToArray() => _ms.ToArray();
        public long Length => _ms.Length;

        public void Byte(byte b) => _ms.WriteByte(b);
        public void UShort(int v) { _ms.WriteByte((byte)v); _ms.WriteByte((byte)(v >> 8)); }
        public void Int(int v) { UShort(v & 0xFFFF); UShort((v >> 16) & 0xFFFF); }
        public void Long(long v) { Int((int)v); Int((int)(v >> 32)); }
        public void Bytes(byte[] b) => _ms.Write(b, 0, b.Length);

        public void BVarChar(string s)
        {
            s = s ?? string.Empty;
            if (s.Length > 255) s = s.Substring(0, 255);
            Byte((byte)s.Length);
            Bytes(Encoding.Unicode.GetBytes(s));
        }

        public void USVarChar(string s)
        {
            s = s ?? string.Empty;
            if (s.Length > 32000) s = s.Substring(0, 32000);
            UShort(s.Length);
            Bytes(Encoding.Unicode.GetBytes(s));
        }

        /// <summary>Writes a token whose body is built by the action, with its 2-byte length before it.</summary>
        private void Sized(byte token, Action<TokenWriter> body)
        {
            var inner = new TokenWriter();
            body(inner);
            var bytes = inner.ToArray();
            Byte(token);
            UShort(bytes.Length);
            Bytes(bytes);
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            Sized(0xE3, w => { w.Byte(type); w.BVarChar(newValue); w.BVarChar(oldValue); });
        }

        public void EnvChangeBytes(byte type, byte[] newValue, byte[] oldValue)
        {
            Sized(0xE3, w =>
            {
                w.Byte(type);
                w.Byte((byte)newValue.Length); w.Bytes(newValue);
                w.Byte((byte)oldValue.Length); w.Bytes(oldValue);
            });
        }

        public void LoginAck(uint tdsVersion)
        {
            Sized(0xAD, w =>
            {
                w.Byte(1);
                w.Byte((byte)(tdsVersion >> 24)); w.Byte((byte)(tdsVersion >> 16)); w.Byte((byte)(tdsVersion >> 8)); w.Byte((byte)tdsVersion);
                w.BVarChar("Microsoft SQL Server");
                // The version in the acknowledgement is fixed here, whereas SQL Server sends the
                // build it is running.
                w.Byte(15); w.Byte(0); w.Byte(0x07); w.Byte(0xD0);
            });
        }

        public void Message(bool error, int number, byte state, byte severity, string text, string server, string proc, int line)
        {
            Sized(error ? (byte)0xAA : (byte)0xAB, w =>
            {
                w.Int(number); w.Byte(state); w.Byte(severity);
                w.USVarChar(text); w.BVarChar(server); w.BVarChar(proc); w.Int(line);
            });
        }

        public void Done(byte token, ushort status, ushort curCmd, long rowCount)
        {
            Byte(token); UShort(status); UShort(curCmd); Long(rowCount);
        }

        public void ReturnStatus(int value) { Byte(0x79); Int(value); }

        public void ReturnValue(ushort ordinal, string name, ResultColumn column, object value)
        {
            Byte(0xAC);
            UShort(ordinal);
            BVarChar(name);
            Byte(0x01); // output parameter
            Int(0);     // user type
            UShort(0);  // flags
            TypeInfo(column);
            Value(column, value);
        }

        public void ColMetadata(ResultSet rs)
        {
            Byte(0x81);
            UShort(rs.Columns.Count);
            foreach (var c in rs.Columns)
            {
                Int(0);
                // Every column is flagged nullable with user type 0 in this stub, whereas SQL
                // Server sends each column's own nullability.
                UShort(0x0001 | 0x0008); // nullable, updateable unknown
                TypeInfo(c);
                BVarChar(c.Name ?? string.Empty);
            }
        }

        private void TypeInfo(ResultColumn c)
        {
            switch (c.Kind)
            {
                case ColumnKind.TinyInt: Byte(0x26); Byte(1); break;
                case ColumnKind.SmallInt: Byte(0x26); Byte(2); break;
                case ColumnKind.Int: Byte(0x26); Byte(4); break;
                case ColumnKind.BigInt: Byte(0x26); Byte(8); break;
                case ColumnKind.Bit: Byte(0x68); Byte(1); break;
                case ColumnKind.Float: Byte(0x6D); Byte(8); break;
                // Precision is always 38 with a 17-byte value here, whereas SQL Server sends the
                // column's declared precision and a value length to match it.
                case ColumnKind.Decimal: Byte(0x6A); Byte(17); Byte(38); Byte(c.Scale); break;
                case ColumnKind.DateTime: Byte(0x6F); Byte(8); break;
                case ColumnKind.Guid: Byte(0x24); Byte(16); break;
                case ColumnKind.VarBinary: Byte(0xA5); UShort(0xFFFF); break;
                // Text columns are always described as nvarchar(max) with one fixed collation,
                // unlike SQL Server, which sends each column's declared type and collation.
                default: Byte(0xE7); UShort(0xFFFF); Bytes(Collation); break;
            }
        }

        public void Row(ResultSet rs, object[] row)
        {
            Byte(0xD1);
            for (int i = 0; i < rs.Columns.Count; i++) Value(rs.Columns[i], row[i]);
        }

        private void Value(ResultColumn c, object v)
        {
            bool isNull = v == null || v is DBNull;
            switch (c.Kind)
            {
                case ColumnKind.TinyInt:
                case ColumnKind.SmallInt:
                case ColumnKind.Int:
                case ColumnKind.BigInt:
                {
                    int size = c.Kind == ColumnKind.TinyInt ? 1 : c.Kind == ColumnKind.SmallInt ? 2 : c.Kind == ColumnKind.Int ? 4 : 8;
                    if (isNull) { Byte(0); return; }
                    long l = Convert.ToInt64(v, CultureInfo.InvariantCulture);
                    Byte((byte)size);
                    for (int i = 0; i < size; i++) Byte((byte)(l >> (8 * i)));
                    return;
                }
                case ColumnKind.Bit:
                    if (isNull) { Byte(0); return; }
                    Byte(1); Byte((byte)(Convert.ToInt64(v, CultureInfo.InvariantCulture) != 0 ? 1 : 0));
                    return;
                case ColumnKind.Float:
                    if (isNull) { Byte(0); return; }
                    Byte(8); Long(BitConverter.DoubleToInt64Bits(Convert.ToDouble(v, CultureInfo.InvariantCulture)));
                    return;
                case ColumnKind.Decimal:
                {
                    if (isNull) { Byte(0); return; }
                    decimal d = Convert.ToDecimal(v, CultureInfo.InvariantCulture);
                    var scaled = new BigInteger(Math.Round(d * Pow10(c.Scale)));
                    bool positive = scaled.Sign >= 0;
                    var bytes = BigInteger.Abs(scaled).ToByteArray();
                    Byte(17); Byte((byte)(positive ? 1 : 0));
                    for (int i = 0; i < 16; i++) Byte(i < bytes.Length ? bytes[i] : (byte)0);
                    return;
                }
                case ColumnKind.DateTime:
                {
                    if (isNull) { Byte(0); return; }
                    var dt = (DateTime)v;
                    var baseDate = new DateTime(1900, 1, 1);
                    int days = (int)(dt.Date - baseDate).TotalDays;
                    long ticks = (long)Math.Round((dt - dt.Date).TotalMilliseconds * 0.3);
                    if (ticks >= 25920000) { ticks = 0; days++; }
                    Byte(8); Int(days); Int((int)ticks);
                    return;
                }
                case ColumnKind.Guid:
                    if (isNull) { Byte(0); return; }
                    Byte(16); Bytes(((Guid)v).ToByteArray());
                    return;
                case ColumnKind.VarBinary:
                    if (isNull) { Long(-1); return; }
                    Plp((byte[])v);
                    return;
                default:
                    if (isNull) { Long(-1); return; }
                    Plp(Encoding.Unicode.GetBytes(v as string ?? Convert.ToString(v, CultureInfo.InvariantCulture)));
                    return;
            }
        }

        private void Plp(byte[] data)
        {
            Long(data.Length);
            if (data.Length > 0) { Int(data.Length); Bytes(data); }
            Int(0);
        }

        private static decimal Pow10(int n)
        {
            decimal r = 1;
            for (int i = 0; i < n; i++) r *= 10;
            return r;
        }
    }
}

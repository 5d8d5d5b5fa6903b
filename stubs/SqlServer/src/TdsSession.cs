// Stand-in for Microsoft SQL Server: one client connection (pre-login, login7, SQL batch, RPC, transactions, attention).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    public sealed class RpcParameter
    {
        public string Name;
        public bool Output;
        public object Value;
        public ResultColumn Type;
    }

    public sealed class TdsSession
    {
        private readonly TcpClient _client;
        private readonly TdsStream _tds;
        private readonly Server _server;
        private uint _tdsVersion = 0x74000004;
        private string _loginDatabase = "master";
        public readonly int Id;
        public readonly SqlSession Sql;

        public TdsSession(Server server, TcpClient client, int id)
        {
            _server = server;
            _client = client;
            Id = id;
            _tds = new TdsStream(client.GetStream());
            Sql = new SqlSession(server, id);
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    var msg = _tds.ReadMessage();
                    if (msg == null) break;
                    if ((msg.Status & 0x08) != 0 || (msg.Status & 0x10) != 0)
                        Sql.Reset(_loginDatabase);
                    switch (msg.Type)
                    {
                        case PacketType.PreLogin: PreLogin(); break;
                        case PacketType.Login7: Login(msg.Data); break;
                        case PacketType.SqlBatch: Batch(msg); break;
                        case PacketType.Rpc: Rpc(msg); break;
                        case PacketType.TransactionManager: Transaction(msg); break;
                        case PacketType.Attention:
                        {
                            var w = new TokenWriter();
                            w.Done(0xFD, DoneStatus.Attention, 0, 0);
                            _tds.WriteMessage(PacketType.TabularResult, w.ToArray());
                            break;
                        }
                        // Any other packet type, bulk load among them, ends the session without a
                        // reply, while SQL Server serves bulk load.
                        default:
                            Server.Log($"session {Id}: packet type {msg.Type} not served");
                            return;
                    }
                }
            }
            catch (IOException) { }
            catch (Exception e) { Server.Log($"session {Id}: {e}"); }
            finally
            {
                Sql.Dispose();
                _client.Close();
            }
        }

        private void PreLogin()
        {
            // Options: VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS (off).
            var options = new List<(byte, byte[])>
            {
                (0x00, new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }),
                (0x01, new byte[] { 0x02 }),
                (0x02, new byte[] { 0x00 }),
                (0x03, new byte[0]),
                (0x04, new byte[] { 0x00 }),
            };
            var ms = new MemoryStream();
            int offset = options.Count * 5 + 1;
            foreach (var (token, data) in options)
            {
                ms.WriteByte(token);
                ms.WriteByte((byte)(offset >> 8)); ms.WriteByte((byte)offset);
                ms.WriteByte((byte)(data.Length >> 8)); ms.WriteByte((byte)data.Length);
                offset += data.Length;
            }
            ms.WriteByte(0xFF);
            foreach (var (_, data) in options) ms.Write(data, 0, data.Length);
            _tds.WriteMessage(PacketType.TabularResult, ms.ToArray());
        }

        private static string LoginString(byte[] d, int at)
        {
            int ib = d[at] | (d[at + 1] << 8);
            int cch = d[at + 2] | (d[at + 3] << 8);
            if (cch == 0 || ib + cch * 2 > d.Length) return string.Empty;
            return Encoding.Unicode.GetString(d, ib, cch * 2);
        }

        private void Login(byte[] d)
        {
            uint clientVersion = BitConverter.ToUInt32(d, 4);
            int packetSize = BitConverter.ToInt32(d, 8);
            // Client versions are little-endian 0x74000004 (7.4), 0x730B0003 / 0x730A0003 (7.3), 0x72090002 (7.2).
            if (clientVersion >= 0x74000004) _tdsVersion = 0x74000004;
            else if (clientVersion >= 0x730B0003) _tdsVersion = 0x730B0003;
            else if (clientVersion >= 0x730A0003) _tdsVersion = 0x730A0003;
            else _tdsVersion = 0x72090002;
            // The password is never read, so any user name logs in; SQL Server checks the
            // credentials and refuses a wrong password with error 18456.
            string user = LoginString(d, 40);
            string app = LoginString(d, 48);
            string database = LoginString(d, 68);
            if (string.IsNullOrEmpty(database)) database = "master";
            var w = new TokenWriter();
            string error = Sql.Use(database);
            if (error != null)
            {
                w.Message(true, 4060, 1, 11, $"Cannot open database \"{database}\" requested by the login. The login failed.", Server.Name, "", 1);
                w.Message(true, 18456, 1, 14, $"Login failed for user '{user}'.", Server.Name, "", 1);
                w.Done(0xFD, DoneStatus.Error, 0, 0);
                _tds.WriteMessage(PacketType.TabularResult, w.ToArray());
                return;
            }
            _loginDatabase = Sql.Database;
            Server.Log($"session {Id}: login '{user}' ({app}) to {Sql.Database}");
            w.EnvChange(1, Sql.Database, "master");
            w.Message(false, 5701, 2, 0, $"Changed database context to '{Sql.Database}'.", Server.Name, "", 1);
            w.EnvChangeBytes(7, TokenWriter.Collation, new byte[0]);
            w.EnvChange(2, "us_english", "");
            w.Message(false, 5703, 1, 0, "Changed language setting to us_english.", Server.Name, "", 1);
            w.LoginAck(_tdsVersion);
            if (packetSize < 512 || packetSize > 32767) packetSize = 4096;
            w.EnvChange(4, packetSize.ToString(CultureInfo.InvariantCulture), "4096");
            w.Done(0xFD, DoneStatus.Final, 0, 0);
            _tds.WriteMessage(PacketType.TabularResult, w.ToArray());
            _tds.PacketSize = packetSize;
        }

        private static int SkipAllHeaders(byte[] d)
        {
            if (d.Length < 4) return 0;
            int total = BitConverter.ToInt32(d, 0);
            // ALL_HEADERS is present from TDS 7.2 on; its total length counts itself.
            return total >= 4 && total <= d.Length ? total : 0;
        }

        private void Batch(TdsMessage msg)
        {
            int at = SkipAllHeaders(msg.Data);
            string sql = Encoding.Unicode.GetString(msg.Data, at, msg.Data.Length - at);
            var w = new TokenWriter();
            Sql.RunBatch(sql, null, w, false);
            _tds.WriteMessage(PacketType.TabularResult, w.ToArray());
        }

        private void Transaction(TdsMessage msg)
        {
            int at = SkipAllHeaders(msg.Data);
            int request = BitConverter.ToUInt16(msg.Data, at);
            var w = new TokenWriter();
            byte[] descriptor = BitConverter.GetBytes((long)Id + 1);
            try
            {
                TransactionRequest(request, descriptor, w);
            }
            catch (Exception e)
            {
                var err = SqlSession.MapError(e);
                w.Message(true, err.Number, 1, err.Severity, err.Message, Server.Name, "", 1);
                w.Done(0xFD, DoneStatus.Error, 0, 0);
                _tds.WriteMessage(PacketType.TabularResult, w.ToArray());
                return;
            }
            w.Done(0xFD, DoneStatus.Final, 0, 0);
            _tds.WriteMessage(PacketType.TabularResult, w.ToArray());
        }

        private void TransactionRequest(int request, byte[] descriptor, TokenWriter w)
        {
            switch (request)
            {
                case 5: // begin
                    Sql.BeginTransaction();
                    w.EnvChangeBytes(8, descriptor, new byte[0]);
                    break;
                case 7: // commit
                    Sql.Commit();
                    w.EnvChangeBytes(9, new byte[0], descriptor);
                    break;
                case 8: // rollback
                    Sql.Rollback();
                    w.EnvChangeBytes(10, new byte[0], descriptor);
                    break;
                // Save-point and distributed-transaction requests end up here and fail with 40000,
                // while SQL Server serves them.
                default:
                    throw new SqlError(40000, "This transaction request is not served by the stand-in.");
            }
        }

        private void Rpc(TdsMessage msg)
        {
            var d = msg.Data;
            int at = SkipAllHeaders(d);
            var w = new TokenWriter();
            while (at < d.Length)
            {
                string procName;
                int nameLength = BitConverter.ToUInt16(d, at); at += 2;
                if (nameLength == 0xFFFF)
                {
                    int procId = BitConverter.ToUInt16(d, at); at += 2;
                    procName = procId == 10 ? "sp_executesql" : procId == 11 ? "sp_prepare" : procId == 12 ? "sp_execute" : procId == 13 ? "sp_prepexec" : procId == 15 ? "sp_unprepare" : "proc#" + procId;
                }
                else
                {
                    procName = Encoding.Unicode.GetString(d, at, nameLength * 2);
                    at += nameLength * 2;
                }
                at += 2; // option flags
                var parameters = new List<RpcParameter>();
                try
                {
                    while (at < d.Length && d[at] != 0x80 && d[at] != 0xFF && d[at] != 0xFE)
                        parameters.Add(ReadParameter(d, ref at));
                }
                catch (Exception e)
                {
                    // a parameter type the stand-in does not read: the call fails, the session goes on
                    w.Message(true, 8016, 1, 16, $"The incoming RPC request for {procName} could not be read: {e.Message}", Server.Name, "", 1);
                    w.Done(0xFE, DoneStatus.Error, 0xE0, 0);
                    break;
                }
                Sql.RunRpc(procName, parameters, w);
                if (at < d.Length) at++; // batch separator
            }
            _tds.WriteMessage(PacketType.TabularResult, w.ToArray());
        }

        private static RpcParameter ReadParameter(byte[] d, ref int at)
        {
            var p = new RpcParameter();
            int nameLength = d[at++];
            p.Name = Encoding.Unicode.GetString(d, at, nameLength * 2);
            at += nameLength * 2;
            p.Output = (d[at++] & 0x01) != 0;
            byte type = d[at++];
            p.Type = new ResultColumn { Name = p.Name, Kind = ColumnKind.NVarChar };
            switch (type)
            {
                case 0x26: // INTN
                {
                    int max = d[at++];
                    p.Type.Kind = max == 1 ? ColumnKind.TinyInt : max == 2 ? ColumnKind.SmallInt : max == 4 ? ColumnKind.Int : ColumnKind.BigInt;
                    int len = d[at++];
                    p.Value = len == 0 ? null : len == 1 ? d[at] : len == 2 ? BitConverter.ToInt16(d, at) : len == 4 ? BitConverter.ToInt32(d, at) : (object)BitConverter.ToInt64(d, at);
                    at += len;
                    break;
                }
                case 0x30: p.Type.Kind = ColumnKind.TinyInt; p.Value = d[at]; at += 1; break;
                case 0x34: p.Type.Kind = ColumnKind.SmallInt; p.Value = BitConverter.ToInt16(d, at); at += 2; break;
                case 0x38: p.Type.Kind = ColumnKind.Int; p.Value = BitConverter.ToInt32(d, at); at += 4; break;
                case 0x7F: p.Type.Kind = ColumnKind.BigInt; p.Value = BitConverter.ToInt64(d, at); at += 8; break;
                case 0x32: p.Type.Kind = ColumnKind.Bit; p.Value = d[at] != 0; at += 1; break;
                case 0x68: // BITN
                {
                    at++;
                    p.Type.Kind = ColumnKind.Bit;
                    int len = d[at++];
                    p.Value = len == 0 ? null : (object)(d[at] != 0);
                    at += len;
                    break;
                }
                case 0x6D: // FLTN
                {
                    at++;
                    p.Type.Kind = ColumnKind.Float;
                    int len = d[at++];
                    p.Value = len == 0 ? null : len == 4 ? BitConverter.ToSingle(d, at) : (object)BitConverter.ToDouble(d, at);
                    at += len;
                    break;
                }
                case 0x3B: p.Type.Kind = ColumnKind.Float; p.Value = (double)BitConverter.ToSingle(d, at); at += 4; break;
                case 0x3E: p.Type.Kind = ColumnKind.Float; p.Value = BitConverter.ToDouble(d, at); at += 8; break;
                case 0x6E: // MONEYN
                {
                    at++;
                    p.Type.Kind = ColumnKind.Decimal; p.Type.Scale = 4;
                    int len = d[at++];
                    if (len == 4) p.Value = BitConverter.ToInt32(d, at) / 10000m;
                    else if (len == 8) p.Value = (((long)BitConverter.ToInt32(d, at) << 32) | BitConverter.ToUInt32(d, at + 4)) / 10000m;
                    at += len;
                    break;
                }
                case 0x6A:
                case 0x6C: // DECIMALN / NUMERICN
                {
                    at++;
                    at++; // precision
                    byte scale = d[at++];
                    p.Type.Kind = ColumnKind.Decimal; p.Type.Scale = scale;
                    int len = d[at++];
                    if (len > 0)
                    {
                        bool positive = d[at] == 1;
                        var magnitude = new byte[len];
                        Array.Copy(d, at + 1, magnitude, 0, len - 1);
                        var big = new BigInteger(magnitude);
                        decimal value = (decimal)big;
                        for (int i = 0; i < scale; i++) value /= 10;
                        p.Value = positive ? value : -value;
                    }
                    at += len;
                    break;
                }
                case 0x6F: // DATETIMN
                {
                    at++;
                    p.Type.Kind = ColumnKind.DateTime;
                    int len = d[at++];
                    if (len == 8)
                        p.Value = new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(d, at)).AddMilliseconds(BitConverter.ToUInt32(d, at + 4) / 0.3);
                    else if (len == 4)
                        p.Value = new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(d, at)).AddMinutes(BitConverter.ToUInt16(d, at + 2));
                    at += len;
                    break;
                }
                case 0x3D: p.Type.Kind = ColumnKind.DateTime; p.Value = new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(d, at)).AddMilliseconds(BitConverter.ToUInt32(d, at + 4) / 0.3); at += 8; break;
                case 0x28: // DATEN
                {
                    p.Type.Kind = ColumnKind.DateTime;
                    int len = d[at++];
                    if (len == 3) p.Value = new DateTime(1, 1, 1).AddDays(d[at] | (d[at + 1] << 8) | (d[at + 2] << 16));
                    at += len;
                    break;
                }
                case 0x29: // TIMEN
                case 0x2A: // DATETIME2N
                case 0x2B: // DATETIMEOFFSETN
                {
                    byte scale = d[at++];
                    int len = d[at++];
                    if (len > 0)
                    {
                        int timeLen = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                        long units = 0;
                        for (int i = 0; i < timeLen; i++) units |= (long)d[at + i] << (8 * i);
                        long ticks = units;
                        for (int i = scale; i < 7; i++) ticks *= 10;
                        var time = new TimeSpan(ticks);
                        if (type == 0x29) { p.Value = time.ToString(); }
                        else
                        {
                            int days = d[at + timeLen] | (d[at + timeLen + 1] << 8) | (d[at + timeLen + 2] << 16);
                            var dt = new DateTime(1, 1, 1).AddDays(days).Add(time);
                            if (type == 0x2B) dt = dt.AddMinutes(BitConverter.ToInt16(d, at + timeLen + 3)).ToLocalTime();
                            p.Value = dt;
                            p.Type.Kind = ColumnKind.DateTime;
                        }
                    }
                    at += len;
                    break;
                }
                case 0x24: // GUIDN
                {
                    at++;
                    p.Type.Kind = ColumnKind.Guid;
                    int len = d[at++];
                    if (len == 16) { var g = new byte[16]; Array.Copy(d, at, g, 0, 16); p.Value = new Guid(g); }
                    at += len;
                    break;
                }
                case 0xE7: case 0xA7: case 0xEF: case 0xAF: // NVARCHAR, VARCHAR, NCHAR, CHAR
                {
                    bool unicode = type == 0xE7 || type == 0xEF;
                    int max = BitConverter.ToUInt16(d, at); at += 2;
                    at += 5; // collation
                    byte[] bytes = max == 0xFFFF ? ReadPlp(d, ref at) : ReadShortLength(d, ref at);
                    p.Value = bytes == null ? null : unicode ? Encoding.Unicode.GetString(bytes) : Encoding.Latin1.GetString(bytes);
                    break;
                }
                case 0xA5: case 0xAD: // VARBINARY, BINARY
                {
                    p.Type.Kind = ColumnKind.VarBinary;
                    int max = BitConverter.ToUInt16(d, at); at += 2;
                    p.Value = max == 0xFFFF ? ReadPlp(d, ref at) : ReadShortLength(d, ref at);
                    break;
                }
                case 0x63: case 0x23: case 0x22: // NTEXT, TEXT, IMAGE
                {
                    at += 4; // max length
                    if (type != 0x22) at += 5; // collation
                    int len = BitConverter.ToInt32(d, at); at += 4;
                    if (len >= 0)
                    {
                        var bytes = new byte[len];
                        Array.Copy(d, at, bytes, 0, len);
                        at += len;
                        p.Value = type == 0x63 ? Encoding.Unicode.GetString(bytes) : type == 0x23 ? Encoding.Latin1.GetString(bytes) : (object)bytes;
                    }
                    if (type == 0x22) p.Type.Kind = ColumnKind.VarBinary;
                    break;
                }
                case 0x1F: break; // NULL type
                // XML, sql_variant, table-valued, fixed MONEY, SMALLMONEY and SMALLDATETIME
                // parameters land here and fail the call with 8016, though SQL Server accepts
                // them.
                default:
                    throw new NotSupportedException($"RPC parameter type 0x{type:X2} is not served by the stand-in");
            }
            return p;
        }

        private static byte[] ReadShortLength(byte[] d, ref int at)
        {
            int len = BitConverter.ToUInt16(d, at); at += 2;
            if (len == 0xFFFF) return null;
            var bytes = new byte[len];
            Array.Copy(d, at, bytes, 0, len);
            at += len;
            return bytes;
        }

        private static byte[] ReadPlp(byte[] d, ref int at)
        {
            ulong total = BitConverter.ToUInt64(d, at); at += 8;
            if (total == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            while (true)
            {
                int chunk = BitConverter.ToInt32(d, at); at += 4;
                if (chunk == 0) break;
                ms.Write(d, at, chunk);
                at += chunk;
            }
            return ms.ToArray();
        }
    }
}

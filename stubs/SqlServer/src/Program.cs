// Stand-in for Microsoft SQL Server (the ERP's database server and the product's own databases on it).
// These machines have no SQL Server, so this small program listens for TDS on 127.0.0.1, lets any login in,
// and runs each SQL batch and RPC (sp_executesql with parameters, stored procedures) against SQLite, one
// SQLite file per database name in the data folder. It rewrites only the T-SQL forms the programs send and
// accepts as done what SQLite has no such thing for (logins, users, grants, backups, server options).
// It also answers the SQL Browser's instance look-up (UDP 1434) so that "host\INSTANCE" names reach it.
//
//   dotnet stubs/SqlServer/bin/SqlServer.dll DATAFOLDER [PORT]
//
// A schema file NAME.sql beside the program is run into database NAME when that database does not exist yet.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    public sealed class SqlError : Exception
    {
        public readonly int Number;
        public readonly byte Severity;

        public SqlError(int number, string message, byte severity = 16) : base(message)
        {
            Number = number;
            Severity = severity;
        }
    }

    public sealed class Server
    {
        public const string Name = "SQLSTANDIN";
        public readonly string DataFolder;
        public readonly int Port;
        private readonly object _dbLock = new object();
        private int _nextSession = 51;
        private static readonly object LogLock = new object();

        public Server(string dataFolder, int port)
        {
            DataFolder = Path.GetFullPath(dataFolder);
            Port = port;
            Directory.CreateDirectory(DataFolder);
        }

        public static void Log(string text)
        {
            lock (LogLock) Console.WriteLine($"{DateTime.Now:HH:mm:ss.fff} {text}");
        }

        public static int Main(string[] args)
        {
            if (args.Length < 1 || args[0] == "-h" || args[0] == "--help")
            {
                Console.WriteLine("usage: SqlServer DATAFOLDER [PORT]   (default port 1433)");
                return 2;
            }
            int port = args.Length > 1 ? int.Parse(args[1]) : 1433;
            var server = new Server(args[0], port);
            server.Start();
            return 0;
        }

        public void Start()
        {
            SQLitePCL.Batteries_V2.Init();
            EnsureDatabase("master");
            ApplySchemaFiles();
            var browser = new Thread(Browser) { IsBackground = true };
            browser.Start();
            var listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Start();
            Log($"SQL Server stand-in listening on 127.0.0.1:{Port}, data in {DataFolder}");
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                int id = Interlocked.Increment(ref _nextSession);
                var session = new TdsSession(this, client, id);
                new Thread(session.Run) { IsBackground = true }.Start();
            }
        }

        /// <summary>Answers SQL Browser requests (SSRP on UDP 1434) with this server's TCP port for any instance name.</summary>
        private void Browser()
        {
            UdpClient udp;
            try { udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 1434)); }
            catch (Exception e) { Log("SQL Browser port 1434 not taken: " + e.Message); return; }
            while (true)
            {
                try
                {
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    var request = udp.Receive(ref from);
                    if (request.Length == 0) continue;
                    string instance = request.Length > 1 ? Encoding.ASCII.GetString(request, 1, request.Length - 1).TrimEnd('\0') : "MSSQLSERVER";
                    if (request[0] != 0x04 && request[0] != 0x03 && request[0] != 0x02) continue;
                    string text = $"ServerName;{Name};InstanceName;{(request[0] == 0x04 ? instance : "MSSQLSERVER")};IsClustered;No;Version;15.0.2000.5;tcp;{Port};;";
                    var body = Encoding.ASCII.GetBytes(text);
                    var reply = new byte[3 + body.Length];
                    reply[0] = 0x05;
                    reply[1] = (byte)body.Length;
                    reply[2] = (byte)(body.Length >> 8);
                    Array.Copy(body, 0, reply, 3, body.Length);
                    udp.Send(reply, reply.Length, from);
                }
                catch (Exception e) { Log("SQL Browser: " + e.Message); }
            }
        }

        private void ApplySchemaFiles()
        {
            string folder = AppContext.BaseDirectory;
            foreach (var file in Directory.GetFiles(folder, "*.sql"))
            {
                string db = Path.GetFileNameWithoutExtension(file);
                if (FindDatabase(db) != null) continue;
                EnsureDatabase(db);
                using (var s = new SqlSession(this, 0))
                {
                    s.Use(db);
                    var w = new TokenWriter();
                    s.RunBatch(File.ReadAllText(file), null, w, false);
                    if (s.LastError != null)
                        Log($"schema {Path.GetFileName(file)}: {s.LastError}");
                    else
                        Log($"schema {Path.GetFileName(file)} run into database {db}");
                }
            }
        }

        public string DatabaseFile(string name) => Path.Combine(DataFolder, name + ".sqlite");

        /// <summary>The stored name of a database (names compare without case), or null.</summary>
        public string FindDatabase(string name)
        {
            lock (_dbLock)
            {
                foreach (var f in Directory.GetFiles(DataFolder, "*.sqlite"))
                {
                    var n = Path.GetFileNameWithoutExtension(f);
                    if (string.Equals(n, name, StringComparison.OrdinalIgnoreCase)) return n;
                }
                return null;
            }
        }

        public List<string> Databases()
        {
            lock (_dbLock)
            {
                var list = Directory.GetFiles(DataFolder, "*.sqlite").Select(Path.GetFileNameWithoutExtension).ToList();
                list.Sort(StringComparer.OrdinalIgnoreCase);
                list.Remove("master");
                list.Insert(0, "master");
                return list;
            }
        }

        /// <summary>Creates the database's file; false when it exists already.</summary>
        public bool EnsureDatabase(string name)
        {
            lock (_dbLock)
            {
                if (FindDatabase(name) != null) return false;
                using (var c = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + DatabaseFile(name)))
                {
                    c.Open();
                    using (var cmd = c.CreateCommand())
                    {
                        cmd.CommandText = "PRAGMA journal_mode=WAL; CREATE TABLE IF NOT EXISTS __procedures (name TEXT PRIMARY KEY COLLATE NOCASE, type TEXT, definition TEXT, created TEXT)";
                        cmd.ExecuteNonQuery();
                    }
                }
                return true;
            }
        }

        public bool DropDatabase(string name)
        {
            lock (_dbLock)
            {
                var stored = FindDatabase(name);
                if (stored == null) return false;
                Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
                foreach (var suffix in new[] { "", "-wal", "-shm" })
                    if (File.Exists(DatabaseFile(stored) + suffix)) File.Delete(DatabaseFile(stored) + suffix);
                return true;
            }
        }
    }
}

/*
 * Sets up and maintains a SQL Server database over one SqlConnection: it opens the connection from
 * login data, runs a CREATE DATABASE script, creates a login and user with grants, and backs up or
 * restores the database or its log in the server's data folder. Most public operations bracket
 * their work with the shared detector's Enter and Leave. Every statement goes through Execute or
 * ExecuteAs on the same connection, so Connect must succeed before anything else is called. Names
 * and text put into SQL are escaped by QuoteIdentifier and QuoteLiteral, and each backup or
 * restore reads the data folder from the server again.
 */
namespace Draderel.Common.Database
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Draderel.Common.Logging;
    using Draderel.Common.Reflection;
    using Draderel.Common.Utils;
    using Draderel.Utils;

    public class DatabaseConfigurator : IDisposable
    {
        /// <summary>
        /// Shared by the operations below: each calls Enter at the start and Leave on the way out,
        /// and some pass their result or exception through Leave.
        /// </summary>
        private readonly ConcurrentAccessDetector detector = new ConcurrentAccessDetector();
        /// <summary>
        /// Starts as an unopened connection so Connected reads false before Connect; Connect
        /// replaces it and Dispose sets it to null.
        /// </summary>
        private SqlConnection connection = new SqlConnection();
        /// <summary>
        /// {0} is the user name as an escaped literal for the existence check, {1} the escaped
        /// password and {2} the bracketed login name; the login is created only if no server
        /// principal has that name.
        /// </summary>
        private const string CreateUserLoginQuery = " IF NOT EXISTS (SELECT name FROM master.sys.server_principals WHERE name = '{0}') BEGIN CREATE LOGIN {2} WITH PASSWORD = '{1}', DEFAULT_DATABASE = DRADEREL, DEFAULT_LANGUAGE = English, CHECK_EXPIRATION = OFF, CHECK_POLICY = ON END";
        /// <summary>
        /// Switches to database {1}; the user is created and mapped to the same-named login only if
        /// that database has no principal named {0}.
        /// </summary>
        private const string CreateUserQuery = " USE {1}; IF NOT EXISTS (SELECT name FROM sys.database_principals WHERE name = '{0}') BEGIN CREATE USER {2} FOR LOGIN {2} END";
        private const string GrandUserPermissionsQuery = " GRANT CREATE TABLE TO {0}; GRANT CREATE TABLE TO {0}; GRANT DELETE TO {0}; GRANT EXECUTE TO {0}; GRANT INSERT TO {0}; GRANT SELECT TO {0}; GRANT UPDATE TO {0};";
        /// <summary>
        /// Reads the path of master's primary data file and keeps the part before master.mdf, so
        /// C:\Data\master.mdf yields C:\Data\, the folder backups go to.
        /// </summary>
        private const string DataPathQuery = "SELECT SUBSTRING(physical_name, 1, CHARINDEX(N'master.mdf', LOWER(physical_name)) - 1) FROM master.sys.master_files WHERE database_id = 1 AND file_id = 1";

        /// <summary>
        /// Logs the password as one star per character, so abc shows as ***, and uses a nine-second
        /// connect timeout.
        /// </summary>
        public void Connect(ILogin login)
        {
            Log.Verbose("Connecting to {0}@{1} as {2}/{3} ", login.Database, login.Instance, login.User, Regex.Replace(login.Password, ".", "*"));
            this.Connect(login, 9);
        }

        public void Connect(ILogin login, int timeout)
        {
            this.detector.Enter();
            // Connect on an already open connection is refused with an exception rather than
            // replacing it.
            if (!this.Connected)
            {
                var b = new System.Text.StringBuilder();
                b.AppendLine("Invalid login data:");
                // Remembers the header length so that any added text shows an empty field; all
                // empty fields are reported together in one exception.
                int l = b.Length;
                if (!login.Instance.HasContent())
                    b.AppendLine("Instance name must not be empty!");
                if (!login.Database.HasContent())
                    b.AppendLine("Database name must not be empty!");
                if (!login.User.HasContent())
                    b.AppendLine("User name must not be empty!");
                if (!login.Password.HasContent())
                    b.AppendLine("Password must not be empty!");
                if (b.Length > l)
                    throw new ConnectException(b.ToString());
                // SQL Server authentication with the login's user and password; integrated Windows
                // security is off.
                var connectionString = new SqlConnectionStringBuilder
                {
                    UserID = login.User,
                    Password = login.Password,
                    DataSource = login.Instance,
                    IntegratedSecurity = false,
                    InitialCatalog = login.Database,
                    ConnectTimeout = timeout
                }.ConnectionString;
                this.connection = new SqlConnection(connectionString);
                try
                {
                    this.connection.Open();
                }
                catch (SqlException e)
                {
                    // Rewraps the failure with the connection settings in the message, password
                    // masked, and keeps the SqlException as the inner exception.
                    throw new ConnectException(String.Format("user id={0};password={1};server={2};Trusted_Connection=no;database={3};connection timeout={4}", login.User, Regex.Replace(login.Password, ".", "*"), login.Instance, login.Database, timeout), e);
                }
                this.detector.Leave();
            }
            else
            {
                throw this.detector.Leave(new Exception("Already connected"));
            }           
        }

        /// <summary>
        /// True only while the current connection is open; a closed or broken connection reads
        /// false.
        /// </summary>
        public bool Connected => this.connection.State == ConnectionState.Open;

        public void Disconnect()
        {
            this.detector.Enter();
            try
            {
                // A SqlException while closing is ignored, so Disconnect does not throw it.
                this.connection.Close();
            }
            catch (SqlException)
            {
            }
            this.detector.Leave();
        }

        public void CreateDatabase(Database database)
        {
            this.detector.Enter();
            // Sends the whole statement built by Database.ToString as one batch.
            this.Execute(database.ToString());
            this.detector.Leave();
        }

        public void CreateUser(ILogin login)
        {
            this.CreateUser(login.User, login.Password, login.Database);
        }

        public void CreateUser(string user, string password, string database)
        {
            this.detector.Enter();
            // Three batches in this order: the login must exist before the user is mapped to it,
            // and the user before permissions are granted to it.
            this.Execute(String.Format(CreateUserLoginQuery, QuoteLiteral(user), QuoteLiteral(password), QuoteIdentifier(user)));
            this.Execute(String.Format(CreateUserQuery, QuoteLiteral(user), QuoteIdentifier(database), QuoteIdentifier(user)));
            this.Execute(String.Format(GrandUserPermissionsQuery, QuoteIdentifier(user)));
            this.detector.Leave();
        }

        public string GetDataPath()
        {
            this.detector.Enter();
            // Yields the folder string from DataPathQuery, or null when the scalar is not a
            // string.
            return this.detector.Leave(this.ExecuteAs<string>(DataPathQuery));
        }

        /// <summary>
        /// Without a timestamp the name is the database name plus .bak; with one, a 17-character
        /// local-time stamp in yy-MM-dd_HH-mm-ss form is inserted, so all stamped names of one
        /// database have the same length.
        /// </summary>
        public string GetBackupFileName(ILogin login, bool useTimestamp = false)
        {
            if (!useTimestamp)
                return login.Database + ".bak";
            return login.Database + DateTime.Now.ToString("yy-MM-dd_HH-mm-ss") + ".bak";
        }

        /// <summary>
        /// Same naming as GetBackupFileName but with the .trn extension used for log backups.
        /// </summary>
        public string GetBackupLogFileName(ILogin login, bool useTimestamp = false)
        {
            if (!useTimestamp)
                return login.Database + ".trn";
            return login.Database + DateTime.Now.ToString("yy-MM-dd_HH-mm-ss") + ".trn";
        }

        /// <summary>
        /// Builds the path Backup(login) writes to and Restore(login) reads from, without running a
        /// backup.
        /// </summary>
        public string GetBackupFilePath(ILogin login)
        {
            string dataPath = GetDataPath();
            string fileName = GetBackupFileName(login);

            return Path.Combine(dataPath, fileName);
        }

        public string Backup(ILogin login)
        {
            string dataPath = GetDataPath();
            string fileName = GetBackupFileName(login);

            string backupFullPath = Path.Combine(dataPath, fileName);
            return Backup(login, backupFullPath);
        }


        /// <summary>
        /// Any failure, in the backup itself or while pruning, is logged as a warning and yields an
        /// empty string instead of the path.
        /// </summary>
        public string Backup(ILogin login, bool useTimestamp, bool deleteOldBackups = false)
        {
            try
            {
                string fileName = GetBackupFileName(login, useTimestamp);
                string dataPath = GetDataPath();

                string backupFullPath = Path.Combine(dataPath, fileName);
                string result = Backup(login, backupFullPath);
                // Old backups are pruned only for stamped names; with a fixed name no other file
                // could match.
                if (useTimestamp & deleteOldBackups)
                {
                    string[] existsBackups =
                        Directory.GetFiles(GetDataPath(), "*.bak")
                            .Select(filePath => Path.GetFileName(filePath))
                            .ToArray();

                    foreach (string file in existsBackups)
                    {
                        // A file counts as an older backup of this database when it starts with
                        // the name, ignoring case, has the same length as the new name and is not
                        // the new file; for database Shop every stamped name is 25 characters, so
                        // Shop.bak (8) is kept.
                        if (file.StartsWith(login.Database, StringComparison.OrdinalIgnoreCase) && (file.Length == fileName.Length) && (file.ToLower().Contains(".bak")) && (file != fileName))
                        {
                            ExceptionUtils.DoCatched(() =>
                            {
                                File.Delete(Path.Combine(dataPath, file));
                            }, false, Log.LogLevel.Warning);
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Mirrors the database Backup overload for log backups, pruning older stamped .trn files
        /// of the same database.
        /// </summary>
        public string BackupLog(ILogin login, bool useTimestamp, bool deleteOldBackups = false)
        {
            try
            {
                string fileName = GetBackupLogFileName(login, useTimestamp);
                string dataPath = GetDataPath();

                string backupFullPath = Path.Combine(dataPath, fileName);
                string result = BackupLog(login, backupFullPath);
                if (useTimestamp & deleteOldBackups)
                {
                    string[] existsBackups =
                        Directory.GetFiles(GetDataPath(), "*.trn")
                            .Select(filePath => Path.GetFileName(filePath))
                            .ToArray();

                    foreach (string file in existsBackups)
                    {
                        if (file.StartsWith(login.Database, StringComparison.OrdinalIgnoreCase) && (file.Length == fileName.Length) && (file.ToLower().Contains(".trn")) && (file != fileName))
                        {
                            ExceptionUtils.DoCatched(() =>
                            {
                                File.Delete(Path.Combine(dataPath, file));
                            }, false, Log.LogLevel.Warning);
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// The database name is bracket-quoted and the path escaped as a literal; the 3600-second
        /// command timeout keeps long backups from being cut off at the default.
        /// </summary>
        public string Backup(ILogin login, string path)
        {
            string query = String.Format("BACKUP DATABASE {0} TO DISK='{1}'", QuoteIdentifier(login.Database), QuoteLiteral(path));
            this.Execute(query, 3600);
            return path;
        }

        /// <summary>
        /// Like Backup(login, path) but writes the transaction log with BACKUP LOG.
        /// </summary>
        public string BackupLog(ILogin login, string path)
        {
            string query = String.Format("BACKUP LOG {0} TO DISK='{1}'", QuoteIdentifier(login.Database), QuoteLiteral(path));
            this.Execute(query, 3600);
            return path;
        }

        /// <summary>
        /// Restores from the same default file in the server data folder that Backup(login) writes.
        /// </summary>
        public void Restore(ILogin login)
        {
            string dataPath = GetDataPath();
            string fileName = GetBackupFileName(login);
            string backupFullPath = Path.Combine(dataPath, fileName);
            this.Restore(login, backupFullPath);
        }

        public void Restore(ILogin login, string path)
        {
            // If no file exists at path it is taken as a folder and the default name is added, so
            // C:\Backups becomes C:\Backups\Shop.bak.
            string backupFullPath = (File.Exists(path)) ? (path) : (Path.Combine(path, GetBackupFileName(login)));
            string query = String.Format("RESTORE DATABASE {0} FROM DISK='{1}'", QuoteIdentifier(login.Database), QuoteLiteral(backupFullPath));
            this.Execute(query, 3600);
        }

        public void Execute(string query, int commandTimeout = -1)
        {
            this.detector.Enter();
            SqlCommand command = new SqlCommand(query, this.connection);
            // A negative timeout, the default, leaves SqlCommand's own 30-second default in place;
            // zero means no limit.
            if (commandTimeout >= 0)
            {
                command.CommandTimeout = commandTimeout;
            }
            command.ExecuteNonQuery();
            ExceptionUtils.DoCatched(() => command.Dispose(), false, Log.LogLevel.Warning);
            ExceptionUtils.DoCatched(() => command = null, false, Log.LogLevel.Warning);
            this.detector.Leave();
        }

        public T ExecuteAs<T>(string query) where T : class
        {
            this.detector.Enter();
            SqlCommand command = new SqlCommand(query, this.connection);
            // ExecuteScalar returns the first column of the first row, and the as cast turns
            // DBNull, a missing row or another type into null.
            return this.detector.Leave(command.ExecuteScalar() as T);
        }

        public void Dispose()
        {
            // Checks for null so a second Dispose does nothing; errors from Close are ignored
            // before the connection is disposed.
            if (this.connection != null)
            {
                try
                {
                    this.connection.Close();
                }
                catch
                {
                }

                this.connection.Dispose();
                this.connection = null;
            }
        }

        private static string QuoteIdentifier(string name)
        {
            // Wraps the name in brackets and doubles each closing bracket, so a]b becomes [a]]b];
            // null gives [].
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        private static string QuoteLiteral(string value)
        {
            // Doubles single quotes for use inside a quoted literal the caller supplies, so it's
            // becomes it''s; null gives an empty string.
            return (value ?? string.Empty).Replace("'", "''");
        }
    }
}

/*
 * Stores log entries in two tables. ULogMessage keeps each message text in tLogMessage, found by a
 * hash. A ULog row in tLog holds only the kId of its message in its integer Message column
 * (kMessage). The upload path reads up to 250 ULog rows not yet marked uploaded and splits them
 * into batches. Each row becomes a LogUploadBatchEntity by loading its text with
 * ULogMessage.GetById, and DeleteRaw removes given rows by id. ULog.Clear purges tLog and by
 * default then calls ULogMessage.Clear, which drops messages no tLog row still refers to. Both
 * Clear methods fall back to TRUNCATE when their DELETE fails with a timeout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Logging;
using Draderel.Common.Upload;
using Draderel.Utils;

namespace Draderel.Common.Database.Unicorn
{
    /// <summary>
    /// Represents an entry in the Log Message Table
    /// </summary>
    [Serializable()]
    public class ULogMessage : UnicornTable
    {
        #region Constructors & Destructors

        public ULogMessage() : base(typeof (Columns))
        {
        }

        #endregion

        #region Properties

        public override string TableName
        {
            get { return CsTableName; }
        }


        private const string CsTableName = "tLogMessage";

        public string Message
        {
            get { return (string)this[(int)Columns.Message]; }
            set { this[(int)Columns.Message] = value; }
        }

        public string Hash
        {
            get { return (string)this[(int)Columns.Hash]; }
            set { this[(int)Columns.Hash] = value; }
        }

        #endregion

        #region Methods

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kId");
            RegisterColumn((int)Columns.Message, "cMessage");
            RegisterColumn((int)Columns.Hash, "cHash");
        }
        #endregion

        #region Methods: Static

        /// <summary>
        /// Selects the message row whose kId equals id. It runs the query through the inherited
        /// CachedExecuteFirst, rather than calling ExecuteFirst directly as GetOrCreate does.
        /// </summary>
        public static ULogMessage GetById(DatabaseConnector unicorn, long id)
        {
            SelectAction<ULogMessage> action = unicorn.Select<ULogMessage>().Where(Columns.ID, id);
            return CachedExecuteFirst(unicorn, action);
        }

        /// <summary>
        /// A static lock, so within this process only one thread at a time runs the
        /// lookup-then-save in GetOrCreate. Without it, two threads logging the same hash could
        /// both miss the lookup and both insert.
        /// </summary>
        private static readonly object MessageLocker = new object();
        /// <summary>
        /// Returns null without touching the database when messageHash is null or empty. Otherwise
        /// it returns the existing row for that hash, or a new row saved with the given text. The
        /// hash is used as passed and is never compared with message.
        /// </summary>
        public static ULogMessage GetOrCreate(DatabaseConnector unicorn, string message, string messageHash)
        {
            ULogMessage result = null;
            if (messageHash.IsNullOrEmpty())
            {
                return result;
            }
            // Only the stored text is cut to 8000 characters. Lookup is by messageHash alone, so
            // any two calls with the same hash share one row, whatever their text.
            const int maxLength = 8000;
            try
            {
                lock (MessageLocker)
                {
                    string safeMessage = TextUtils.Cut(message, maxLength);
                    result = unicorn.Select<ULogMessage>().Where(Columns.Hash, messageHash)
                        .ExecuteFirst();
                    if (result == null)
                    {
                        result = new ULogMessage {Message = safeMessage, Hash = messageHash};
                        unicorn.Save(result);
                    }
                }
            }
            catch (Exception)
            {
                // On any exception, DeleteByMessage gets the uncut message. The method then
                // returns what result held when the exception occurred: null if the select threw,
                // or the new, unsaved instance if Save threw.
                DeleteByMessage(unicorn, message);
            }

            return result;
        }

        /// <summary>
        /// Computes its own hash from the message cut to 8000 characters using CalculateMd5Hash,
        /// then deletes the tLogMessage rows with that cHash. Every exception is swallowed, so this
        /// cleanup never reaches GetOrCreate's caller.
        /// </summary>
        private static void DeleteByMessage(DatabaseConnector unicorn, string message)
        {
            try
            {
                const int maxLength = 8000;
                string hash = message.Cut(maxLength).CalculateMd5Hash();
                unicorn.Execute($"DELETE FROM tLogMessage WHERE cHash = '{hash}';");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Needs no connector argument. It builds a MasterLogin from a new UnicornLogin (database
        /// and instance) plus the LicenceLogin password, and runs on its own connection through
        /// DatabaseConnector.DoWith. If building the login throws, it only logs a warning and does
        /// nothing more.
        /// </summary>
        public static void Clear()
        {
            MasterLogin login = null;
            try
            {
                UnicornLogin unicornLogin = new UnicornLogin();
                Common.Database.Licence.LicenceLogin licence = new Common.Database.Licence.LicenceLogin();
                login = new MasterLogin
                {
                    Password = licence.Password,
                    Database = unicornLogin.Database,
                    Instance = unicornLogin.Instance
                };
            }
            catch (Exception e)
            {
                Draderel.Common.Logging.Log.Warning(e);
            }

            if (login != null)
            {
                try
                {
                    // Deletes every message that no tLog row points to through kMessage. The tLog
                    // table name is taken from a throwaway ULog instance.
                    string cleanQuery = $"DELETE FROM tLogMessage WHERE kId NOT IN " +
                                        $"(SELECT DISTINCT kMessage FROM {new ULog().TableName})";
                    DatabaseConnector.DoWith(
                        unicorn =>
                        {
                            unicorn.Execute(cleanQuery);
                        }, login);
                }
                catch (Exception e)
                {
                    // A failure whose message contains "timeout" (in any case) is logged through
                    // ReleaseVerbose and answered with TRUNCATE. That empties tLogMessage
                    // entirely, referenced rows included. Any other failure is only logged as a
                    // warning.
                    if (e.Message.HasContent() && e.Message.Contains("timeout", StringComparison.OrdinalIgnoreCase))
                    {
                        Log.ReleaseVerbose(e);
                        try
                        {
                            string cleanQuery = "TRUNCATE TABLE tLogMessage";
                            DatabaseConnector.DoWith(
                                unicorn =>
                                {
                                    unicorn.Execute(cleanQuery);
                                }, login);
                        }
                        catch (Exception e2)
                        {
                            Log.Warning(e2);
                        }
                    }
                    else
                    {
                        Draderel.Common.Logging.Log.Warning(e);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Member order gives the slot indexes that RegisterColumns and the properties share.
        /// </summary>
        private enum Columns
        {
            ID,
            Message,
            Hash
        }
    }

    /// <summary>
    /// Represents an entry in the Log Table
    /// </summary>
    [Serializable()]
    public class ULog : UnicornTable
    {
        #region Constructors & Destructors

        public ULog() : base(typeof (Columns))
        {
        }

        #endregion

        #region Properties

        public override string TableName
        {
            get { return CsTableName; }
        }


        private const string CsTableName = "tLog";

        /// <summary>
        /// Stored as a short in kLogType. The getter reads it with GetValue&lt;short&gt; and casts
        /// it to Log.LogLevel, and the setter narrows the level to short, so level values must fit
        /// in a short.
        /// </summary>
        public Log.LogLevel LogType
        {
            get { return (Log.LogLevel)GetValue<short>((int)Columns.LogType); }
            set { this[(int)Columns.LogType] = (short)value; }
        }

        public DateTime Occurred
        {
            get { return (DateTime)this[(int)Columns.Occurred]; }
            set { this[(int)Columns.Occurred] = value; }
        }

        /// <summary>
        /// Holds the kId of a tLogMessage row, not the text itself. ToLogUploadBatchEntity resolves
        /// it through ULogMessage.GetById.
        /// </summary>
        public int Message
        {
            get { return GetValue<int>((int)Columns.Message); }
            set { this[(int)Columns.Message] = value; }
        }

        public int MarketplaceId
        {
            get { return GetValue<int>((int)Columns.MarketplaceId); }
            set { this[(int) Columns.MarketplaceId] = value; }
        }

        public int ShopId
        {
            get { return GetValue<int>((int) Columns.ShopId); }
            set { this[(int) Columns.ShopId] = value; }
        }

        public string ShopName
        {
            get { return (string) this[(int) Columns.ShopName]; }
            set { this[(int) Columns.ShopName] = value; }
        }

        /// <summary>
        /// Reads false when the stored value is null or not a bool, so a row with no bUploaded
        /// value counts as not uploaded.
        /// </summary>
        public bool Uploaded
        {
            get { return this[(int) Columns.Uploaded] as bool? ?? false; }
            set { this[(int) Columns.Uploaded] = value; }
        }

        #endregion

        #region Methods

        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.ID, "kId");
            RegisterColumn((int) Columns.LogType, "kLogType");
            RegisterColumn((int) Columns.Occurred, "dOccurred");
            RegisterColumn((int) Columns.Message, "kMessage");
            RegisterColumn((int) Columns.MarketplaceId, "kMarketplaceId");
            RegisterColumn((int) Columns.ShopId, "kShopId");
            RegisterColumn((int) Columns.ShopName, "cShopName");
            RegisterColumn((int) Columns.Uploaded, "bUploaded");
        }

        #endregion

        #region Methods: Static

        /// <summary>
        /// Gets the top 250 logs and splits them into batches of 25 logs for upload
        /// We chunk the 250 items to avoid upload problems lasting more than 30s.
        /// </summary>
        /// <param name="unicorn">Unicorn database connector</param>
        /// <returns>A List of log batches.</returns>
        public static List<List<ULog>> GetTop250NotUploadedIn25Batches(DatabaseConnector unicorn)
        {
            // WithoutCache makes every call query the database. No ordering is requested, so which
            // 250 unsent rows come back is left to the database.
            List<ULog> toUploadLogs =
                unicorn.Select<ULog>().WithoutCache().Top(250).Where(Columns.Uploaded, false).Execute();
            return toUploadLogs.Split(25);
        }

        #endregion

        #region Methods: Public

        /// <summary>
        /// Convert the table object to a LogUploadBatchEntity which can be send to the upload server
        /// </summary>
        /// <param name="unicorn">Unicorn database Connector</param>
        public LogUploadBatchEntity ToLogUploadBatchEntity(DatabaseConnector unicorn)
        {
            // Returns null when the referenced message row is missing or when any step throws. A
            // null result therefore means this row produced nothing to send.
            try
            {
                ULogMessage uLogMessage = ULogMessage.GetById(unicorn, Message);
                if (uLogMessage == null)
                {
                    return null;
                }
                // ShopName falls back to "unknown" when it is empty. Occurred is written in
                // 24-hour form with seconds and no time zone.
                return new LogUploadBatchEntity
                {
                    ShopId = ShopId,
                    LogType = (int)LogType,
                    Marketplace = this.MarketplaceId,
                    Message = uLogMessage.Message,
                    ShopName = (ShopName.HasContent()) ? ShopName : "unknown",
                    Occurred = Occurred.ToString("yyyy-MM-dd HH:mm:ss")
                };
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The parameterless form always clears the message table too.
        /// </summary>
        public static void Clear()
        {
            Clear(true);
        }
        /// <summary>
        /// Builds its login the same way ULogMessage.Clear does. The message cleanup runs last,
        /// even if the tLog purge failed. It runs last because messages are removed only when no
        /// remaining tLog row refers to them, so purging tLog first frees more of them.
        /// </summary>
        public static void Clear(bool alsoClearLogMessage)
        {
            MasterLogin login = null;
            try
            {
                UnicornLogin unicornLogin = new UnicornLogin();
                Common.Database.Licence.LicenceLogin licence = new Common.Database.Licence.LicenceLogin();
                login = new MasterLogin
                {
                    Password = licence.Password,
                    Database = unicornLogin.Database,
                    Instance = unicornLogin.Instance
                };
            }
            catch (Exception e)
            {
                Draderel.Common.Logging.Log.Warning(e);
            }

            if (login != null)
            {
                try
                {
                    // Removes rows already uploaded, plus any row older than one day by the server
                    // clock, whether it was sent or not.
                    string cleanQuery = "DELETE FROM tLog WHERE bUploaded = 1 OR dOccurred < DATEADD(day,-1, GETDATE())";
                    DatabaseConnector.DoWith(
                        unicorn =>
                        {
                            unicorn.Execute(cleanQuery);
                        }, login);
                }
                catch (Exception e)
                {
                    // On a timeout, TRUNCATE empties tLog completely, including recent rows that
                    // have not been uploaded. Other errors are only logged.
                    if (e.Message.HasContent() && e.Message.Contains("timeout", StringComparison.OrdinalIgnoreCase))
                    {
                        Log.ReleaseVerbose(e);
                        try
                        {
                            string cleanQuery = "TRUNCATE TABLE tLog";
                            DatabaseConnector.DoWith(
                                unicorn =>
                                {
                                    unicorn.Execute(cleanQuery);
                                }, login);
                        }
                        catch (Exception e2)
                        {
                            Log.Warning(e2);
                        }
                    }
                    else
                    {
                        Draderel.Common.Logging.Log.Warning(e);
                    }
                }
            }

            if (alsoClearLogMessage)
            {
                ULogMessage.Clear();
            }
        }

        /// <summary>
        /// Deletes a given list of logs from the database
        /// Only the id gets read from the logs so all other object attributes is irrelevant
        /// </summary>
        /// <param name="unicorn">Unicorn Database Connector</param>
        /// <param name="uLogs">List of logs that should be sucessfully uploaded</param>
        public static bool DeleteRaw(DatabaseConnector unicorn, List<ULog> uLogs)
        {
            // Only Id is read. For example, logs with ids 4, 9 and 12 give "4,9,12" and the
            // statement DELETE FROM tLog WHERE kId IN (4,9,12). An empty list gives "IN ()", which
            // SQL Server rejects, so the warning is logged and false is returned.
            string ids = string.Join(",", uLogs.Select(x => x.Id));
            try
            {
                unicorn.Execute("DELETE FROM tLog WHERE kId IN (" + ids + ")");
                return true;
            }
            catch (Exception e)
            {
                Log.Warning(e);
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Slot order for ULog. It is independent of ULogMessage's Columns enum of the same name.
        /// </summary>
        private enum Columns
        {
            ID,
            LogType,
            Occurred,
            Message,
            MarketplaceId,
            ShopId,
            ShopName,
            Uploaded
        }
    }
}

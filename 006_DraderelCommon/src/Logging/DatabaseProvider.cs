/*
 * Stores log messages in the database in two ways. Update-level messages go straight into
 * tLastError through a new SqlConnection for each message. Any message at Warning or above has
 * StringsToHide removed and is hashed with MD5. Unless that hash is already cached, it becomes a
 * ULog row that points at the ULogMessage row for its text. The static cache, lock and connector
 * are shared by every instance, and OnHandle returns the passed message unchanged on every path.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Caching;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Utils;

namespace Draderel.Common.Logging
{
	public class DatabaseProvider : LogProvider
	{
		/// <summary>
		/// Keyed by the MD5 of the cleaned text, with the new ULog id as the value. Absolute expiry
		/// after CacheLifeTime means the same text is stored about once a minute at most in this
		/// process.
		/// </summary>
		private static readonly MemoryCache DatabaseProviderCache = new MemoryCache("LogProvider.DatabaseProvider");
		private static readonly TimeSpan CacheLifeTime = TimeSpan.FromMinutes(1);
		/// <summary>
		/// Held across the cache check, both inserts and the cache add, so two threads with the
		/// same text cannot both pass Contains before either has added its hash.
		/// </summary>
		private static readonly object Locker = new object();
		/// <summary>
		/// Made on first use, so that Log's type initializer (which creates this provider and must
		/// never throw) does not fail where the database login is not configured yet; until it is,
		/// storing fails inside OnHandle's catch and is tried again on the next message.
		/// </summary>
		private static readonly Lazy<DatabaseConnector> UnicornConnectorLazy = new Lazy<DatabaseConnector>(() => new DatabaseConnector(new UnicornLogin()), System.Threading.LazyThreadSafetyMode.PublicationOnly);
		private static DatabaseConnector UnicornConnector => UnicornConnectorLazy.Value;

		public DatabaseProvider() : base(false)
		{
		}

		protected override LogMessage OnHandle(LogMessage logMessage, bool writeLive = false)
		{
			if (logMessage.Message.IsNullOrEmpty()) return logMessage;
			if (logMessage.Message.ContainsAny(ExclusionContainingMessages, StringComparison.InvariantCultureIgnoreCase)) return logMessage;
			if (logMessage.Message.EqualsAny(ExclusionExactMessages, StringComparison.InvariantCultureIgnoreCase)) return logMessage;

			// The login is read again for each Update message. Values go in as parameters, so the
			// message text is never spliced into the SQL.
			if (logMessage.Level == Log.LogLevel.Update)
			{
				ILogin login = new UnicornLogin();
				var connectionstring =
					"user id=" + login.User + ";" +
					"password=" + login.Password + ";" +
					"server=" + login.Instance + ";" +
					"Trusted_Connection=no;" +
					"database=" + login.Database + ";" +
					"connection timeout=30;";
				using (var connection = new SqlConnection(connectionstring))
				using (var command = connection.CreateCommand())
				{
					command.CommandText = "INSERT INTO tLastError (dDateTime, kType, cMessage) VALUES (@dDateTime, @kType, @cMessage)";
					command.Parameters.AddWithValue("@dDateTime", logMessage.TimeStamp);
					command.Parameters.AddWithValue("@kType", logMessage.Level);
					command.Parameters.AddWithValue("@cMessage", logMessage.Message);
					try
					{
						command.Connection.Open();
						command.ExecuteNonQuery();
						command.Connection.Close();
					}
					catch (SqlException exe)
					{
						MyLogger.Error("Could add logentry to tLastError");
						MyLogger.Error(exe);
					}
				}
			}

			if (logMessage.Level < Log.LogLevel.Warning) return logMessage;

			try
			{
				lock (Locker)
				{
					// remove unnecessary chars like line breaks and worker, etc.
					var msg = logMessage.Message;
					// Stripping before hashing lets messages that differ only in these parts share
					// one hash, one cache entry and one ULogMessage row.
					foreach (var rep in StringsToHide)
						msg = msg.Replace(rep, string.Empty);
					if (msg.IsNullOrEmpty()) return logMessage;

					var hash = HashUtils.CalculateMd5Hash(msg);
					if (hash.IsNullOrEmpty()) return logMessage;

					if (DatabaseProviderCache.Contains(hash)) return logMessage;

					var dbMessage = ULogMessage.GetOrCreate(UnicornConnector, msg, hash);

					if (dbMessage != null)
					{
						var dbLog = new ULog
						{
							LogType = logMessage.Level,
							Occurred = logMessage.TimeStamp,
							Message = (int)dbMessage.Id,
							MarketplaceId = (int)logMessage.MarketplaceId,
							ShopId = (int)logMessage.ShopId,
							ShopName = logMessage.ShopName,
							Uploaded = false
						};
						UnicornConnector.Insert(dbLog);
						// The hash is cached only after Insert has returned. If the insert fails,
						// no entry is left and the same text is tried again the next time it
						// occurs.
						DatabaseProviderCache.Add(hash, dbLog.Id, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.Add(CacheLifeTime) });
					}
				}
			}
			catch (Exception)
			{
			}
			return logMessage;
		}
	}
}

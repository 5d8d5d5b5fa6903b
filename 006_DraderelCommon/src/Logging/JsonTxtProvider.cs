/*
 * Keeps log files of JSON objects, one file per day and source: Core, Updater, UserInterface,
 * Unknown or Live. OnHandle filters and cleans each message, then queues it. Warning and above go
 * to a static queue that a timer flushes into the day's source file every 60 seconds. With
 * writeLive, messages also go to a live queue flushed every second, which rewrites the live file
 * from queued entries plus today's existing ones, capped per level. Files hold comma-terminated
 * objects without brackets. Read rebuilds a JSON array from them, while MyRead parses the objects
 * one after another.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Timers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Utils;
using Draderel.Utils;

namespace Draderel.Common.Logging
{
	public sealed class JsonTxtProvider : LogProvider
	{
		#region Singleton

		/// <summary>
		/// Set once DoWork has started its timer. DoWork returns straight after that, so IsBusy
		/// turns false again, and these flags are what stop a second handler and a second start.
		/// </summary>
		private static volatile bool _workerStaticRunning = false;
		private static volatile bool _workerLiveRunning = false;
		private static readonly Lazy<JsonTxtProvider> Lazy = new Lazy<JsonTxtProvider>(() => new JsonTxtProvider());

		#endregion

		#region Constants

		private const string CORE = "Core";
		private const string UPDATER = "Updater";
		private const string UI = "UserInterface";
		private const string UNKNOWN = "Unknown";
		private const string LIVE = "Live";

		#endregion

		#region Settings

		private const Log.LogLevel MinStaticLevel = Log.LogLevel.Warning;
		/// <summary>
		/// Applied per level in PrepareLive. Because the check is Count &lt;= MaxLiveMessages, each
		/// level can hold up to 101 entries.
		/// </summary>
		public const int MaxLiveMessages = 100;
		/// <summary>
		/// Any exception while queuing sets this to false, which stops both live and static
		/// writing. Nothing in this class sets it back to true.
		/// </summary>
		private static bool _activated = true;

		#endregion

		#region Static

		private static readonly object QueueStaticLocker = new object();
		private static readonly List<LogMessage> QueueStatic = new List<LogMessage>();

		private static volatile BackgroundWorker _workerStatic = new BackgroundWorker();
		private static readonly object WorkerStaticLocker = new object();

		private static readonly object QueueLiveLocker = new object();
		private static readonly List<LogMessage> QueueLive = new List<LogMessage>();

		private static volatile BackgroundWorker _workerLive = new BackgroundWorker();
		private static readonly object WorkerLiveLocker = new object();

		#endregion

		public static JsonTxtProvider Instance => Lazy.Value;

		private JsonTxtProvider() : base(false)
		{
		}

		/// <summary>
		/// Serialises PrepareLive's grouping and the file appends in Flush across both timers.
		/// </summary>
		private static readonly object QueueLocker = new object();
		private static readonly List<string> Sources = new List<string> { CORE, UPDATER, UI, UNKNOWN };
		private static string _instanceBase;

		/// <summary>
		/// An empty message yields null rather than the message. Messages mentioning abort, in the
		/// text or the method name, are dropped. StringsToHide are removed from the passed object
		/// itself, not a copy.
		/// </summary>
		protected override LogMessage OnHandle(LogMessage logMessage, bool writeLive = false)
		{
			if (!writeLive && logMessage.Level < Log.LogLevel.Warning) return logMessage;
			if (logMessage.Message.IsNullOrEmpty()) return null;
			if (logMessage.Message.ContainsAny(ExclusionContainingMessages, StringComparison.InvariantCultureIgnoreCase)) return logMessage;
			if (logMessage.Message.ContainsAny(new[] { "abort", "abgebrochen" }, StringComparison.InvariantCultureIgnoreCase)) return logMessage;
			if (logMessage.Message.EqualsAny(ExclusionExactMessages, StringComparison.InvariantCultureIgnoreCase)) return logMessage;
			if (logMessage.Method.HasContent() && logMessage.Method.Contains("abort", StringComparison.InvariantCultureIgnoreCase)) return logMessage;

			foreach (var rep in StringsToHide)
				logMessage.Message = logMessage.Message.Replace(rep, string.Empty);

			if (writeLive) WriteLive(logMessage);
			return WriteStatic(logMessage);
		}

		/// <summary>
		/// The name comes from the entry assembly's file name. When there is no entry assembly, the
		/// null name falls to the default and gives Unknown.
		/// </summary>
		private static string Source
		{
			get
			{
				switch (Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly()?.Location))
				{
					case "Core":
						return CORE;
					case "Updater":
					case "UpdateService":
						return UPDATER;
					case "Draderel":
					case "LogViewer":
						return UI;
					default:
						return UNKNOWN;
				}
			}
		}

		public static string FileNameBase => Path.Combine(InstanceBase, "Log");

		/// <summary>
		/// Computed once and then cached. It starts from CommonApplicationData, is replaced by
		/// LogPath from the database settings when loading succeeds, and is otherwise left as is
		/// after a verbose log. Two fixed folder names and the instance name are then appended.
		/// </summary>
		public static string InstanceBase
		{
			get
			{
				if (!string.IsNullOrEmpty(_instanceBase)) return _instanceBase;

				var commonAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
				try
				{
					using (var db = new DatabaseConnector(new UnicornLogin()))
						commonAppDataPath = SettingsConnector.LoadSettings(db).LogPath;
				}
				catch (Exception ex)
				{
					Log.Verbose(ex);
				}

				_instanceBase = Path.Combine(commonAppDataPath, "telmevik software", "unicorn 2", UnicornInstance.GetInstanceNameOrElse(UnicornEnvironment.LocalFolder));
				return _instanceBase;
			}
		}

		/// <summary>
		/// Day 7 of month 3 in year Y gives Y\03\07, so each day becomes a file-name prefix inside
		/// its month folder.
		/// </summary>
		public static string GetDatePath(DateTime date)
		{
			return Path.Combine(GetMonthPath(date), date.Day.ToString("00"));
		}

		public static string GetMonthPath(DateTime date)
		{
			return Path.Combine(date.Year.ToString(), date.Month.ToString("00"));
		}

		/// <summary>
		/// Has no extension; Insert and DeleteFile append "-{source}.log", giving for example
		/// Log\Y\03\07-Core.log.
		/// </summary>
		private static string Filename => Path.Combine(FileNameBase, GetDatePath(DateTime.Now));

		/// <summary>
		/// The handler starts a one-shot 1-second timer that restarts itself after each flush
		/// unless cancellation is pending. Because it is one-shot, a slow flush never overlaps the
		/// next one.
		/// </summary>
		private void WriteLive(LogMessage logMessage)
		{
			if (!_activated) return;
			try
			{
				lock (QueueLiveLocker)
					QueueLive.Add(logMessage);

				lock (WorkerLiveLocker)
				{
					// Worker already running
					if (_workerLive.IsBusy || _workerLiveRunning) return;
					// A handler is attached only while no worker is running, so exactly one timer
					// loop runs for the live queue.
					_workerLive.DoWork += (sender, args) =>
					{
						var timer = new Timer(1000) { AutoReset = false };
						timer.Elapsed += (s, a) =>
						{
							lock (QueueLiveLocker)
							{
								Flush(QueueLive, LIVE, true);
							}
							var sTimer = (Timer)s;
							if (_workerLive.CancellationPending)
								sTimer.Stop();
							else
								sTimer.Start();
						};
						timer.Start();
						_workerLiveRunning = true;
					};
					_workerLive.RunWorkerAsync();
				}
			}
			catch (Exception)
			{
				_activated = false;
			}
		}

		/// <summary>
		/// Works like WriteLive, but only for Warning and above, with a 60-second timer, and
		/// flushes into the file named after Source.
		/// </summary>
		private LogMessage WriteStatic(LogMessage message)
		{
			if (!_activated) return message;
			if (message.Level < Log.LogLevel.Warning) return message;

			try
			{
				lock (QueueStaticLocker)
					QueueStatic.Add(message);

				lock (WorkerStaticLocker)
				{
					// Worker already running
					if (_workerStatic.IsBusy || _workerStaticRunning) return message;
					_workerStatic.DoWork += (sender, args) =>
					{
						var timer = new Timer(60 * 1000) { AutoReset = false };
						timer.Elapsed += (s, a) =>
						{
							lock (QueueStaticLocker)
							{
								Flush(QueueStatic, Source);
							}
							var sTimer = (Timer)s;
							if (_workerStatic.CancellationPending)
								sTimer.Stop();
							else
								sTimer.Start();
						};
						timer.Start();
						_workerStaticRunning = true;
					};
					_workerStatic.RunWorkerAsync();
				}
			}
			catch (Exception)
			{
				_activated = false;
			}

			return message;
		}

		/// <summary>
		/// Groups the queued messages by level, then fills each level with today's live-file
		/// entries up to the cap, so new messages take precedence over old ones. For example, 30
		/// queued errors and 90 stored ones give 30 plus 71 old. The result is sorted by TimeStamp
		/// and becomes the whole new live file.
		/// </summary>
		private List<LogMessage> PrepareLive(List<LogMessage> queue, string source)
		{
			var messages = new Dictionary<Log.LogLevel, List<LogMessage>>();

			try
			{
				lock (QueueLocker)
				{
					// Sort out messages
					foreach (var msg in queue)
					{
						if (!messages.ContainsKey(msg.Level))
							messages.Add(msg.Level, new List<LogMessage>());
						if (messages[msg.Level].Count <= MaxLiveMessages)
							messages[msg.Level].Add(msg);
					}
				}
			}
			catch (Exception)
			{
			}

			// Read existing messages
			var oldMessages = Read(DateTime.Today, source);

			try
			{
				// Check for old messages to add
				foreach (var msg in oldMessages)
				{
					if (msg == null) continue;
					if (!messages.ContainsKey(msg.Level))
						messages.Add(msg.Level, new List<LogMessage>());
					if (messages[msg.Level].Count <= MaxLiveMessages)
						messages[msg.Level].Add(msg);
				}
			}
			catch (Exception)
			{
			}

			try
			{
				// Rebuild queue
				queue.Clear();
				foreach (var msgs in messages)
				foreach (var msg in msgs.Value)
					queue.Add(msg);

				// Sort
				queue.Sort((x, y) => x.TimeStamp.CompareTo(y.TimeStamp));
			}
			catch (Exception)
			{
			}

			// Clean up
			ExceptionUtils.DoCatched(() =>
			{
				messages.Clear();
			});
			ExceptionUtils.DoCatched(() =>
			{
				messages = null;
			});
			ExceptionUtils.DoCatched(() =>
			{
				oldMessages.Clear();
			});
			ExceptionUtils.DoCatched(() =>
			{
				oldMessages = null;
			});

			return queue;
		}

		/// <summary>
		/// Callers hold the queue's lock for the whole call, so nothing is added between the copy
		/// here and the Clear at the end, and no queued message is skipped. For live flushes,
		/// today's entries are read back before the file is deleted, so every tick rewrites the
		/// file even when nothing new was queued.
		/// </summary>
		private void Flush(List<LogMessage> externalQueue, string source, bool live = false)
		{
			var queue = new List<LogMessage>(externalQueue);
			// Only add stack traces for lives
			if (live)
			{
				queue = PrepareLive(queue, source);
				// and delete all existing entries
				DeleteFile(source);
			}

			lock (QueueLocker)
			{
				if (!queue.Any()) return;
				try
				{
					Insert(queue, source);
				}
				catch (Exception)
				{
				}
				ExceptionUtils.DoCatched(() =>
				{
					queue.Clear();
				});
				ExceptionUtils.DoCatched(() =>
				{
					queue = null;
				});
				ExceptionUtils.DoCatched(() =>
				{
					externalQueue.Clear();
				});
			}
		}

		/// <summary>
		/// Builds the same path as Insert so the live file can be rewritten. Delete errors are
		/// ignored.
		/// </summary>
		private void DeleteFile(string source, string filename = null)
		{
			var filePath = $@"{filename ?? Filename}-{source}.log";
			var folder = Path.GetDirectoryName(filePath);

			if (folder == null) return;

			if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);

			try
			{
				if (File.Exists(filePath)) File.Delete(filePath);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Each message is written as indented JSON followed by a comma, with no enclosing
		/// brackets, so the file only becomes a JSON array through Read. FileShare.ReadWrite lets
		/// readers open the file while it is appended.
		/// </summary>
		private void Insert(List<LogMessage> messages, string source, string filename = null)
		{
			var filePath = $@"{filename ?? Filename}-{source}.log";
			var folder = Path.GetDirectoryName(filePath);

			if (folder == null) return;

			if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);

			try
			{
				using (var fstream = new FileStream(filePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
				using (var fwriter = new StreamWriter(fstream))
				{
					foreach (var message in messages)
					{
						fwriter.Write(JsonConvert.SerializeObject(message, Formatting.Indented) + ",");
						fwriter.Flush();
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// The path has no extension; the file written is "{path}-Export.log".
		/// </summary>
		public void Write(string path, List<LogMessage> messages)
		{
			Insert(messages, "Export", path);
		}

		/// <summary>
		/// First tries to parse an array. On failure, it splits the text at every '}', keeps the
		/// pieces that contain '{', closes the array and collapses doubled separators into "},{".
		/// It then parses once more with dontCatch set, so only one repair pass runs. Trailing
		/// whitespace is trimmed from each Message.
		/// </summary>
		private static List<LogMessage> ReadFromJsonMessage(string jsonMessage, bool dontCatch = false)
		{
			var logMessages = new List<LogMessage>();
			try
			{
				logMessages = JsonConvert.DeserializeObject<List<LogMessage>>(jsonMessage);
			}
			catch (Exception)
			{
				logMessages.Clear();
				if (dontCatch) return logMessages;
				try
				{
					var sb = new StringBuilder();
					foreach (var item in jsonMessage.Split('}').Where(l => l.Contains("{") && l.HasContent()))
						sb.AppendLine($"{item}}}");
					var filtered = sb.ToString().Trim();
					// An empty result throws here, is caught by the outer catch and returns an
					// empty list.
					if (filtered[filtered.Length - 1].Equals('}'))
						filtered += "]";
					filtered = filtered.Replace(Environment.NewLine, string.Empty);
					filtered = filtered.Replace("},{{", "},{");
					filtered = filtered.Replace("},{,", "},{");
					filtered = filtered.Replace("}},{", "},{");
					filtered = filtered.Replace(",},{", "},{");
					filtered = filtered.Replace("},,{", "},{");
					filtered = filtered.Replace("},,{{", "},{");
					filtered = filtered.Replace("},,{,", "},{");
					filtered = filtered.Replace("}},,{", "},{");
					filtered = filtered.Replace(",},,{", "},{");
					return ReadFromJsonMessage(filtered, true);
				}
				catch (Exception)
				{
				}
			}

			foreach (var message in logMessages)
				try
				{
					if (message.Message.HasContent())
						message.Message = message.Message.TrimEnd();
				}
				catch (Exception)
				{
				}

			return logMessages;
		}

		/// <summary>
		/// Wraps the file in "[" ... "]" after cutting at the last comma. For example, {a},{b},
		/// becomes [{a},{b}]. A missing file or a read error gives an empty list.
		/// </summary>
		public List<LogMessage> Read(string filename)
		{
			var folder = Path.GetDirectoryName(filename);

			if (folder == null || !Directory.Exists(folder) || !File.Exists(filename)) return new List<LogMessage>();

			var logFile = new StringBuilder();
			logFile.AppendLine("[");

			try
			{
				using (var fstream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				using (var reader = new StreamReader(fstream))
					logFile.Append(reader.ReadToEnd());
			}
			catch (Exception)
			{
				return new List<LogMessage>();
			}

			var logFileContent = logFile.ToString();
			return ReadFromJsonMessage((logFileContent.Contains(",")
				? logFileContent.Substring(0, logFileContent.LastIndexOf(",", StringComparison.Ordinal))
				: logFileContent) + "]");
		}

		private List<LogMessage> Read(DateTime date, string source)
		{
			return Read(Path.Combine(FileNameBase, GetDatePath(date) + "-" + source + ".log"));
		}

		/// <summary>
		/// Live reads only the Live file for each day that EachDay yields. Otherwise the four
		/// source files are read in the order of Sources. Results are concatenated, not sorted.
		/// </summary>
		public List<LogMessage> Read(DateTime startDate, DateTime endDate, bool live = false)
		{
			var returnLogs = new List<LogMessage>();
			foreach (var date in startDate.EachDay(endDate))
			{
				if (live)
				{
					returnLogs.AddRange(Read(date, LIVE));
					continue;
				}

				foreach (var token in Sources)
				{
					returnLogs.AddRange(Read(date, token));
				}
			}

			return returnLogs;
		}

		/// <summary>
		/// Uses the same comma-terminated format as Insert, with a line break after each object.
		/// Returns false only when GetDirectoryName gives null.
		/// </summary>
		public static bool MyWrite(string sPath, IEnumerable<LogMessage> messages)
		{
			var path = $"{sPath}-Export.log";
			var folder = Path.GetDirectoryName(path);

			if (folder == null) return false;

			if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);

			File.AppendAllLines(path, messages.Select(msg => JsonConvert.SerializeObject(msg, Formatting.Indented) + ","));
			return true;
		}

		public static List<LogMessage> MyRead(DateTime dtStart, DateTime dtEnd, bool live = false)
		{
			var returnLogs = new List<LogMessage>();
			if (live)
			{
				for (var date = dtStart; date <= dtEnd; date = date.AddDays(1))
				{
					var path = Path.Combine(FileNameBase, GetDatePath(date) + "-Live.log");
					returnLogs.AddRange(MyRead(path));
				}
			}
			else
			{
				for (var date = dtStart; date <= dtEnd; date = date.AddDays(1))
				{
					foreach (var token in Sources)
					{
						var path = Path.Combine(FileNameBase, GetDatePath(date) + "-" + token + ".log");

						returnLogs.AddRange(MyRead(path));
					}
				}
			}

			return returnLogs;
		}

		/// <summary>
		/// Reads consecutive top-level objects with SupportMultipleContent. Unlike Read, parse and
		/// IO errors are not caught here.
		/// </summary>
		public static List<LogMessage> MyRead(string sFullFileName)
		{
			if (!File.Exists(sFullFileName))
			{
				return new List<LogMessage>();
			}

			var logMessages = new List<LogMessage>();

			using (var fstream = new FileStream(sFullFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			using (var sr = new StreamReader(fstream))
			using (var reader = new JsonTextReader(sr))
			{
				reader.SupportMultipleContent = true;
				while (reader.Read())
				{
					var msg = JsonConvert.DeserializeObject<LogMessage>(JObject.Load(reader).ToString());
					logMessages.Add(msg);
				}
			}

			return logMessages;
		}
	}
}

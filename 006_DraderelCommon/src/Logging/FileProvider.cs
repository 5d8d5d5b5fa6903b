/*
 * Writes messages as fixed-width text lines to a file that is opened in append mode on first use.
 * While the file cannot be opened, lines collect in a buffer capped at 4096 characters, which is
 * written ahead of the next line once the file opens. A write failure disposes the writer, so the
 * next message reopens the file.
 */
using System;
using System.IO;
using System.Text;

namespace Draderel.Common.Logging
{
	public class FileProvider : LogProvider
	{
		private static readonly object Locker = new object();

		private StreamWriter _writer;

		private readonly string _logfile;

		private readonly StringBuilder _builder = new StringBuilder();

		public FileProvider(string logFile) : base(false)
		{
			_logfile = logFile;
		}

		public string LogFile
		{
			set
			{
				lock (Locker)
				{
					try
					{
						var folder = Path.GetDirectoryName(value);
						if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
							Directory.CreateDirectory(folder);
						_writer = new StreamWriter(new FileStream(value, FileMode.Append));
						MyLogger.Verbose($"Opened log file {value}");
					}
					catch (Exception ex)
					{
						MyLogger.Error("Could not open log file {0}", value);
						MyLogger.Error(ex);
					}
				}
			}
		}

		protected override LogMessage OnHandle(LogMessage logMessage, bool writeLive = false)
		{
			// With writeLive, any level from Info up passes; without it, only Warning and above
			// pass.
			if (!writeLive && logMessage.Level < Log.LogLevel.Warning) return logMessage;
			if (logMessage.Level < Log.LogLevel.Info) return logMessage;
			if (logMessage.Message.Contains("threadabortexception", StringComparison.OrdinalIgnoreCase)) return logMessage;

			// Level names need at least three characters for Substring(0, 3).
			var msg = string.Format("{0} {1,-20} {2,-15} {3,-25} [{4}] {5}\r\n", logMessage.Level.ToString().Substring(0, 3), logMessage.Class, logMessage.Method, logMessage.Thread, logMessage.TimeStamp, logMessage.Message);
			foreach (var rep in StringsToHide)
				msg = msg.Replace(rep, string.Empty);

			lock (Locker)
			{
				if (_writer == null)
					LogFile = _logfile;
				if (_writer != null)
				{
					try
					{
						if (_builder.Length > 0)
						{
							_writer.Write(_builder);
							_writer.Flush();
							_builder.Clear();
						}
						_writer.Write(msg);
						_writer.Flush();
					}
					catch (Exception ex)
					{
						try
						{
							_writer.Dispose();
						}
						catch
						{
							// ignored
						}
						_writer = null;
						MyLogger.Error("Could not write to log file");
						MyLogger.Error(ex);
					}
				}
				else
				{
					// The buffer keeps its oldest text: 4000 buffered characters plus a
					// 200-character line make 4200, which is cut back to the first 4096.
					_builder.Append(msg);
					if (_builder.Length <= 4096) return logMessage;
					var s = _builder.ToString().Substring(0, 4096);
					_builder.Clear();
					_builder.Append(s);
				}
			}
			return logMessage;
		}

		public void Dispose()
		{
			if (_writer == null) return;
			try
			{
				_writer.Close();
			}
			catch
			{
				// ignored
			}
			finally
			{
				try
				{
					_writer?.Dispose();
				}
				catch (Exception)
				{
				}
			}
		}
	}
}

/*
 * Turns level-specific calls into LogMessage objects and passes each one to a single LogProvider,
 * together with a fixed writeLive flag and a source object stamped on every message. The overloads
 * funnel into the Array methods, which format the text, attach marketplace, shop and exception
 * data (zeros and an empty name when absent), and call CreateLogMessage. At Warning and above,
 * CreateLogMessage walks the stack to record the calling class and method. FormatType expands
 * exception arguments into a multi-line block with a call trace, message, source, target site,
 * stack trace and any inner exceptions.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using Draderel.Common.Utils;
using Draderel.Utils;

namespace Draderel.Common.Logging
{
    public class Logger
    {
        // Fields
        private readonly LogProvider _provider;
        /// <summary>
        /// Stamped as Source on every message. LogProvider.Handle uses it to skip messages a
        /// provider produced itself, and to decide whether to report its own failures.
        /// </summary>
        private readonly object _source;
        private readonly bool _writeLive;

        public Logger(LogProvider provider, object source, bool writeLive = false)
        {
            this._provider = provider;
            this._source = source;
            this._writeLive = writeLive;
        }

        public void Identity(string app)
        {
            // An empty argument array makes Format return the identity text as is, so any braces
            // in it are never parsed.
            this.Info(global::Draderel.Utils.AdminUtils.GetIdentityInfo(app), new object[0]);
        }

        // <summary>
        /// dummy as in interface implementation - Use Logger.Verbose to disable need to remove log-lines
        /// </summary>
        public void MethodArray(object[] args) { }

        /// <summary>
        /// Transaction(Exception) and Verbose(Exception) put the exception only into the format
        /// arguments, so the message carries no separate exception object. The exception-only
        /// Warning, Error, Exception and Wtf forms pass it both ways.
        /// </summary>
        public void Transaction(Exception e)
        {
            this.Transaction("Unhandled Exception {0}", new object[] { e });
        }

        public void Transaction(string message, params object[] args)
        {
            this.TransactionArray(message, args);
        }

        public void TransactionArray(string message, object[] args)
        {
            LogMessage logMessage = this.CreateLogMessage(Log.LogLevel.Transaction, Format(message, args), null);
            this._provider.Handle(logMessage, this._writeLive);
        }

        public void Verbose(Exception e)
        {
            this.Verbose("Unhandled Exception {0}", new object[] { e });
        }

        public void Verbose(string message, params object[] args)
        {
            this.VerboseArray(message, args);
        }

        public void VerboseArray(string message, object[] args)
        {
            LogMessage logMessage = this.CreateLogMessage(Log.LogLevel.Verbose, Format(message, args), null);
            this._provider.Handle(logMessage, this._writeLive);
        }

        public void Update(string message, params object[] args)
        {
            this.UpdateArray(message, args);
        }

        public void UpdateArray(string message, object[] args)
        {
            LogMessage logMessage = this.CreateLogMessage(Log.LogLevel.Update, Format(message, args), null);
            this._provider.Handle(logMessage, this._writeLive);
        }

        public void Info(string message, params object[] args)
        {
            this.InfoArray(message, args);
        }

        public void InfoArray(string message, object[] args)
        {
            LogMessage logMessage = this.CreateLogMessage(Log.LogLevel.Info, Format(message, args), null);
            this._provider.Handle(logMessage, this._writeLive);
        }

        public void Warning(Exception e)
        {
            this.Warning(e, "Unhandled Exception {0}", new object[] { e });
        }

        public void Warning(Exception e, int marketplaceId, int shopId, string shopName)
        {
            this.WarningArray(e, marketplaceId, shopId, shopName, "Unhandled Exception {0}", new object[] { e });
        }

        public void Warning(string message, params object[] args)
        {
            this.WarningArray(message, args);
        }

        public void Warning(Exception e, string message, params object[] args)
        {
            this.WarningArray(e, message, args);
        }

        public void WarningArray(string message, object[] args)
        {
            // Messages without shop context get marketplace 0, shop 0 and an empty shop name.
            WarningArray(0, 0, string.Empty, message, args);
        }

        public void WarningArray(Exception e, string message, object[] args)
        {
            WarningArray(e, 0, 0, string.Empty, message, args);
        }

        public void WarningArray(int marketplaceId, int shopId, string shopName, string message, object[] args)
        {
            LogMessage logMessage = this.CreateLogMessage(Log.LogLevel.Warning, Format(message, args), marketplaceId, shopId, shopName, null);
            this._provider.Handle(logMessage, this._writeLive);
        }

        public void WarningArray(Exception e, int marketplaceId, int shopId, string shopName, string message, object[] args)
        {
            LogMessage logMessage = this.CreateLogMessage(Log.LogLevel.Warning, Format(message, args), marketplaceId, shopId, shopName, e);
            this._provider.Handle(logMessage, this._writeLive);
        }

        public void Error(Exception e)
        {
            this.Error(e, "Unhandled Exception {0}", new object[] { e });
        }

        public void Error(Exception e, int marketplaceId, int shopId, string shopName)
        {
            this.ErrorArray(e, marketplaceId, shopId, shopName, "Unhandled Exception {0}", new object[] { e });
        }

        public void Error(string message, params object[] args)
        {
            this.ErrorArray(message, args);
        }

        public void Error(Exception e, string message, params object[] args)
        {
            this.ErrorArray(e, message, args);
        }

        public void Error(string message, int marketplaceId, int shopId, string shopName, params object[] args)
        {
            this.ErrorArray(marketplaceId, shopId, shopName, message, args);
        }

        public void ErrorArray(string message, object[] args)
        {
            ErrorArray(0, 0, string.Empty, message, args);
        }

        public void ErrorArray(Exception e, string message, object[] args)
        {
            ErrorArray(e, 0, 0, string.Empty, message, args);
        }

        public void ErrorArray(int marketplaceId, int shopId, string shopName, string message, object[] args)
        {
            LogMessage logMessage = this.CreateLogMessage(Log.LogLevel.Error, Format(message, args), marketplaceId, shopId, shopName, null);
            this._provider.Handle(logMessage, this._writeLive);
        }

        public void ErrorArray(Exception e, int marketplaceId, int shopId, string shopName, string message, object[] args)
        {
            LogMessage logMessage = this.CreateLogMessage(Log.LogLevel.Error, Format(message, args), marketplaceId, shopId, shopName, e);
            this._provider.Handle(logMessage, this._writeLive);
        }

        /// <summary>
        /// Goes through the marketplace overload with zeros, so, like the other exception-only
        /// forms, it is logged as Unhandled Exception followed by the expanded exception text.
        /// </summary>
        public void Exception(Exception e)
        {
            this.Exception(e, 0, 0, string.Empty);
        }

        public void Exception(Exception e, int marketplaceId, int shopId, string shopName)
        {
            this.ExceptionArray(e, marketplaceId, shopId, shopName, "Unhandled Exception {0}", new object[] { e });
        }

        public void Exception(string message, params object[] args)
        {
            this.ExceptionArray(message, args);
        }

        public void Exception(Exception e, string message, params object[] args)
        {
            this.ExceptionArray(e, message, args);
        }

        public void ExceptionArray(string message, object[] args)
        {
            ExceptionArray(0, 0, string.Empty, message, args);
        }

        public void ExceptionArray(Exception e, string message, object[] args)
        {
            ExceptionArray(e, 0, 0, string.Empty, message, args);
        }

        public void ExceptionArray(int marketplaceId, int shopId, string shopName, string message, object[] args)
        {
            LogMessage logMessage = this.CreateLogMessage(Log.LogLevel.Exception, Format(message, args), marketplaceId, shopId, shopName, null);
            this._provider.Handle(logMessage, this._writeLive);
        }

        public void ExceptionArray(Exception e, int marketplaceId, int shopId, string shopName, string message, object[] args)
        {
            LogMessage logMessage = this.CreateLogMessage(Log.LogLevel.Exception, Format(message, args), marketplaceId, shopId, shopName, e);
            this._provider.Handle(logMessage, this._writeLive);
        }

        public void Wtf(Exception e)
        {
            this.Wtf(e, "Unhandled Exception {0}", new object[] { e });
        }

        public void Wtf(Exception e, int marketplaceId, int shopId, string shopName)
        {
            this.WtfArray(e, marketplaceId, shopId, shopName, "Unhandled Exception {0}", new object[] { e });
        }

        public void Wtf(string message, params object[] args)
        {
            this.WtfArray(message, args);
        }

        public void Wtf(Exception e, string message, params object[] args)
        {
            this.WtfArray(e, 0, 0, string.Empty, message, args);
        }

        public void WtfArray(string message, object[] args)
        {
            WtfArray(0, 0, string.Empty, message, args);
        }

        public void WtfArray(int marketplaceId, int shopId, string shopName, string message, object[] args)
        {
            LogMessage logMessage = this.CreateLogMessage(Log.LogLevel.Wtf, Format(message, args), marketplaceId, shopId, shopName, null);
            this._provider.Handle(logMessage, this._writeLive);
        }

        public void WtfArray(Exception e, int marketplaceId, int shopId, string shopName, string message, object[] args)
        {
            LogMessage logMessage = this.CreateLogMessage(Log.LogLevel.Wtf, Format(message, args), marketplaceId, shopId, shopName, e);
            this._provider.Handle(logMessage, this._writeLive);
        }

        // Methods
        private LogMessage CreateLogMessage(Log.LogLevel level, string message, Exception ex) => CreateLogMessage(level, message, 0, 0, string.Empty, ex);
        /// <summary>
        /// Stack inspection happens only at levels numerically at or above Warning. Below that, and
        /// whenever message is null, class and method are recorded as the text null. The method
        /// text is the method name followed by its parameter list joined with commas. An unnamed
        /// thread is recorded as null, and the timestamp is local time.
        /// </summary>
        private LogMessage CreateLogMessage(Log.LogLevel level, string message, int marketplaceId, int shopId, string shopName, Exception ex = null)
        {
            MethodBase methodBase = null;
            if (level >= Log.LogLevel.Warning)
            {
                methodBase = FindMethod();
            }

            string str = "null";
            string text = "null";
            if (message != null && methodBase != null)
            {
                str = methodBase.DeclaringType?.Name ?? "Unknown Class";
                text = methodBase.Name + "(" + methodBase.GetParameters().Implode(",") + ")";
            }
            string name = Thread.CurrentThread.Name ?? "null";
            return new LogMessage(DateTime.Now, level, str, text, name, message, this._source, marketplaceId, shopId, shopName, ex);
        }

        /// <summary>
        /// Looks at frames 0 to 5 at most and returns the first method whose declaring type is
        /// neither Logger nor Log; frame 0 is this method itself, so the walk starts inside Logger.
        /// If none of the six frames qualifies, frame 3 is returned whatever its type.
        /// </summary>
        private static MethodBase FindMethod()
        {
            int maxStackCrawl = 6;
            MethodBase method;
            for (int i = 0; i < maxStackCrawl; i++)
            {
                method = new StackFrame(i).GetMethod();
                if (method != null && method.DeclaringType != null && method.DeclaringType != typeof(Logger) && method.DeclaringType != typeof(Log))
                {
                    return method;
                }
            }
            method = new StackFrame(3).GetMethod();
            return method;
        }

        /// <summary>
        /// A null or empty argument array returns the message untouched, so braces in it are never
        /// parsed. A lone null passed through params arrives as a null array, so placeholders such
        /// as {0} stay in the text. Otherwise each argument is first turned into a string by
        /// FormatType, then string.Format fills the placeholders. Example: Format("Shop {0}", 12)
        /// gives Shop 12.
        /// </summary>
        private static string Format(string message, params object[] args)
        {
            if (args == null)
            {
                return message;
            }
            int count = args.Length;
            if (count == 0)
            {
                return message;
            }
            object[] formattedArgs = new object[count];
            for (int i = 0; i < count; i++)
            {
                formattedArgs[i] = FormatType(args[i]);
            }
            return string.Format(message, formattedArgs);
        }

        /// <summary>
        /// Checked in this order: null becomes the text null, strings pass through, value types use
        /// ToString, exceptions get the expanded block below, and anything else goes to
        /// TextUtils.ToString.
        /// </summary>
        private static string FormatType(object obj)
        {
            string result;
            if (obj == null)
            {
                return "null";
            }
            if (obj is string text)
            {
                return text;
            }
            if (obj.GetType().IsValueType)
            {
                return obj.ToString();
            }
            if (obj is Exception e)
            {
                result = string.Empty;
                // Inner exceptions go through FormatType recursively, so a chain of them nests one
                // ---Inner: section per level. If building the block leaves result empty, the
                // exception falls through to TextUtils.ToString.
                ExceptionUtils.DoCatched(() =>
                {
                    result = CreateCallTrace(e) + ": " + e.GetType().Name + "\r\n|--Message: " + e.Message + "\r\n" + "|--Source: " + e.Source + " \r\n" + "|--TargetSite: " + TextUtils.ToString(e.TargetSite) + "\r\n" + "|\r\n\\--StackTrace: " + e.StackTrace + "\r\n\r\n";
                    if (e.InnerException != null)
                    {
                        ExceptionUtils.DoCatched(() =>
                        {
                            result += "---Inner:\r\n\r\n" + FormatType(e.InnerException) + "\r\n";
                        });
                    }
                });
                if (!string.IsNullOrEmpty(result))
                {
                    return result;
                }
            }
            return TextUtils.ToString(obj);
        }

        /// <summary>
        /// Builds Type::Method() ==&gt; Type::Method() from the method two frames above this one
        /// and the exception's TargetSite. Any failure yields an empty string, so the block then
        /// starts directly with the colon and the exception type name.
        /// </summary>
        private static string CreateCallTrace(Exception e)
        {
            try
            {
                MethodBase previous = new StackFrame(2).GetMethod();
                string previous_string = CreateMethodTrace(previous);
                MethodBase current = e.TargetSite;
                string current_string = CreateMethodTrace(current);
                return previous_string + " ==> " + current_string;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// No caller here passes args, so params supplies an empty array and the join still yields
        /// (). A null method or type becomes Unknown Method or Unknown Type.
        /// </summary>
        private static string CreateMethodTrace(MethodBase method, params object[] args)
        {
            string m = method?.Name ?? "Unknown Method";
            string t = method?.DeclaringType?.Name ?? "Unknown Type";
            string a;
            if (args == null)
            {
                a = "()";
            }
            else
            {
                a = "(" + string.Join(", ", args) + ")";
            }
            return t + "::" + m + a;
        }
    }
}

/*
 * Static logging facade: its static constructor decides installer mode and live logging from the
 * entry assembly name and the application settings. It then builds one LoggerGroup that passes
 * each message to console and JSON text providers, plus a database provider outside installers.
 * Every public wrapper forwards to the single Logger held in MyLogger, which turns calls into
 * LogMessage objects for that group. Warning and Error wrappers drop ThreadInterruptedException,
 * and shop-aware overloads flatten a UShop or marketplace into numeric ids and a name. Transaction
 * and Verbose are deliberate no-ops, and the same constructor hooks the AppDomain
 * unhandled-exception event so unhandled exceptions also go through this path.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Utils;

namespace Draderel.Common.Logging
{
    public static class Log
    {
        /// <summary>
        /// StringEnumConverter writes the EnumMember value where one is given, so Transaction
        /// serialises as TRACE and Wtf as FATAL; Update, Exception, Class and ReleaseVerbose have
        /// none and are written by their member names.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum LogLevel
        {
            /// <summary>
            /// Values rise from 0 in declaration order, and callers compare them numerically:
            /// Logger collects caller class and method only at Warning or above, and RaygunProvider
            /// sends only at Exception or above. Class and ReleaseVerbose sit after Wtf, so they
            /// pass both thresholds.
            /// </summary>
            [EnumMember(Value = "TRACE")]
            Transaction = 0,
            [EnumMember(Value = "DEBUG")]
            Verbose,
            Update,
            [EnumMember(Value = "INFO")]
            Info,
            [EnumMember(Value = "WARN")]
            Warning,
            [EnumMember(Value = "ERROR")]
            Error,
            Exception,
            [EnumMember(Value = "FATAL")]
            Wtf,
            // Levels the ERP tables (024) name.
            Class,
            ReleaseVerbose
        }

        #region logger

        /// <summary>
        /// The one Logger behind every wrapper below; it has a null source, so LogProvider.Handle
        /// reports provider failures that occur while handling its messages.
        /// </summary>
        private static readonly Logger MyLogger;

        /// <summary>
        /// The LoggerGroup built in the static constructor; LogProvider's constructor reads this
        /// field when it gives each provider its own internal Logger.
        /// </summary>
        public static readonly LogProvider Provider;

        #endregion

        #region ctor

        /// <summary>
        /// Runs once, before Log is first used. The order of steps matters: the provider list
        /// exists before Provider and MyLogger are assigned, and the event hook comes last, so the
        /// handler only runs once MyLogger has been assigned.
        /// </summary>
        static Log()
        {
            string entryAssembly;
            try
            {
                // If there is no entry assembly, or reading it throws, a marker name is used
                // instead, so the installer check below always gets a non-null string.
                entryAssembly = Assembly.GetEntryAssembly()?.GetName().Name ?? "wtf_GetEntryAssembly_returned_null";
            }
            catch
            {
                entryAssembly = "wtf_GetEntryAssembly_failed";
            }
            // Any entry assembly whose name contains Installer, in any letter case, skips loading
            // settings, gets no database provider, and runs with live logging off.
            bool installer = entryAssembly.Contains("Installer", StringComparison.InvariantCultureIgnoreCase);
            bool liveLogging;
            string logPath;
            if (!installer)
            {
                try
                {
                    var appSettings = ApplicationSettings.Load();
                    liveLogging = appSettings.LiveLogging;
                    logPath = appSettings.LogPath;
                }
                catch (Exception)
                {
                    // If loading the settings fails, live logging is switched on and the common
                    // application-data folder is used instead.
                    liveLogging = true;
                    logPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                }
            }
            else
            {
                liveLogging = false;
                logPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            }

            // LoggerGroup calls providers in list order: console first, then the shared
            // JsonTxtProvider instance, then the database provider when it is present.
            var providers = new List<LogProvider>
            {
                new ConsoleProvider(),
                JsonTxtProvider.Instance
            };
            if (!installer)
            {
                providers.Add(new DatabaseProvider());
            }
            
            var provider = new LoggerGroup(providers);

            Provider = provider;
            // MyLogger has no source object, and its writeLive flag is the one chosen above.
            MyLogger = new Logger(provider, null, liveLogging);

            // Removing the handler before adding it keeps at most one subscription of this handler
            // on the current AppDomain.
            AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
        }

        #endregion

        #region Unhandled Exceptions
        /// <summary>
        /// Only a SocketException is treated as non-fatal: the ping helper's result goes to a
        /// Warning call, and the method returns before any Raygun.Send or error entry. Every other
        /// Exception is sent with Raygun.Send and logged at Error twice, first as the exception and
        /// then as a fixed line. A non-Exception object is logged at Error, and the event-args text
        /// at Wtf.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs ue)
        {
            if (ue.ExceptionObject is Exception e)
            {
                //Log the addition details of a SocketException and otherwise handle it as usual
                if (e is SocketException se)
                {
                    string warning = ExceptionUtils.UnhandledExceptionHelper.TryPingGoogle(se);
                    MyLogger.Warning("Log", warning);
                    return;
                }

                Raygun.Send(e, false);
                MyLogger.Error(e);
                MyLogger.Error("Unhandled Exception in AppDomain");
            }
            else
            {
                MyLogger.Error("Unhandled Exception in AppDomain");
                MyLogger.Wtf(ue.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Writes one Info line per loaded assembly, between two marker lines. Assemblies whose
        /// simple name contains Microsoft, System, mscorlib or vshost are skipped; this check is
        /// case-sensitive. If reading an assembly's name or version fails, only that assembly is
        /// skipped.
        /// </summary>
        public static void LogAssemblies()
        {
            Info("-----Loaded Assemblies-----");
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                try
                {
                    var name = assembly.GetName();
                    var nameString = name.Name;
                    if (nameString.Contains("Microsoft"))
                    {
                        continue;
                    }
                    if (nameString.Contains("System"))
                    {
                        continue;
                    }
                    if (nameString.Contains("mscorlib"))
                    {
                        continue;
                    }
                    if (nameString.Contains("vshost"))
                    {
                        continue;
                    }
                    var version = name.Version;
                    // The build date treats the Build part as a count of days and the Revision
                    // part as a count of two-second steps, both from the fixed base date. Example:
                    // Build 100 and Revision 21600 add 100 days and 43200 seconds, giving noon on
                    // the hundred-and-first day counted from the base.
                    var buildDate = new DateTime(2000, 1, 1)
                        .Add(new TimeSpan(
                            TimeSpan.TicksPerDay * version.Build +   // days since 1 January 2000
                            TimeSpan.TicksPerSecond * 2 * version.Revision)); // seconds since midnight, (multiply by 2 to get original)
                    Info("{0} build on {1:yyyy.MM.dd-HH.mm.ss}", nameString, buildDate);
                }
                catch
                {
                    continue;
                }
            }
            Info("-----Loaded Assemblies-----");
        }

        #region identity

        /// <summary>
        /// Logs the identity text for the given app at Info level through Logger.Identity; any
        /// exception raised on the way is swallowed here.
        /// </summary>
        public static void Identity(string app)
        {
            try
            {
                MyLogger.Identity(app);
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region interface methods

        /// <summary>
        /// dummy as in interface implementation - Use Log.Verbose to remove log-lines that are accidently not removed
        /// </summary>
        /// <param name="args"></param>
        public static void Method(params object[] args) { }

        /// <summary>
        /// Transaction and both Verbose overloads have empty bodies, so such calls reach no
        /// provider. ReleaseVerbose is the variant that actually writes, at Verbose level.
        /// </summary>
        public static void Transaction(string message, params object[] args) { }
        public static void Verbose(Exception e) { }
        public static void Verbose(string message, params object[] args) { }
        public static void ReleaseVerbose(Exception e) => ExceptionUtils.DoCatched(() => MyLogger.Verbose(e));
        public static void ReleaseVerbose(string message, params object[] args) => ExceptionUtils.DoCatched(() => MyLogger.Verbose(message, args));
        public static void Update(string message, params object[] args) => ExceptionUtils.DoCatched(() => MyLogger.Update(message, args));
        #endregion

        #region static wrapper functions

        #region Info
        public static void Info(string message, params object[] args) => ExceptionUtils.DoCatched(() => MyLogger.Info(message, args));
        #endregion
        #region Warning
        /// <summary>
        /// A ThreadInterruptedException is dropped before any formatting, as in every Warning and
        /// Error overload that takes an exception; the Exception and Wtf overloads log it.
        /// </summary>
        public static void Warning(Exception e)
        {
            if (e is ThreadInterruptedException) { return; }
            ExceptionUtils.DoCatched(() => MyLogger.Warning(e));
        }
        /// <summary>
        /// The marketplace enum is cast to int and the long shop id is narrowed to int before they
        /// reach Logger.
        /// </summary>
        public static void Warning(Exception e, Marketplaces marketplace, long shopId, string shopName)
        {
            if (e is ThreadInterruptedException) { return; }
            ExceptionUtils.DoCatched(() => MyLogger.Warning(e, (int)marketplace, (int)shopId, shopName));
        }
        /// <summary>
        /// A null shop becomes Marketplaces.All, shop id 0 and an empty name, so callers need not
        /// check for null.
        /// </summary>
        public static void Warning(Exception e, UShop shop)
        {
            if (e is ThreadInterruptedException) { return; }
            ExceptionUtils.DoCatched(() => MyLogger.Warning(e, (int)(shop?.Marketplace ?? Marketplaces.All), (int)(shop?.Id ?? 0), shop?.Name ?? string.Empty));
        }
        public static void Warning(string message, params object[] args) => ExceptionUtils.DoCatched(() => MyLogger.Warning(message, args));
        /// <summary>
        /// Shop context goes to WarningArray, which takes the ids and name before the message.
        /// </summary>
        public static void Warning(string message, Marketplaces marketplace, long shopId, string shopName, params object[] args) => ExceptionUtils.DoCatched(() => MyLogger.WarningArray((int)marketplace, (int)shopId, shopName, message, args));
        public static void Warning(string message, UShop shop, params object[] args) => ExceptionUtils.DoCatched(() => MyLogger.WarningArray((int)(shop?.Marketplace ?? Marketplaces.All), (int)(shop?.Id ?? 0), shop?.Name ?? string.Empty, message, args));
        #endregion
        #region Error
        public static void Error(Exception e)
        {
            if (e is ThreadInterruptedException) { return; }
            ExceptionUtils.DoCatched(() => MyLogger.Error(e));
        }
        public static void Error(Exception e, Marketplaces marketplace, long shopId, string shopName)
        {
            if (e is ThreadInterruptedException) { return; }
            ExceptionUtils.DoCatched(() => MyLogger.Error(e, (int)marketplace, (int)shopId, shopName));
        }
        public static void Error(Exception e, UShop shop)
        {
            if (e is ThreadInterruptedException) { return; }
            ExceptionUtils.DoCatched(() => MyLogger.Error(e, (int)(shop?.Marketplace ?? Marketplaces.All), (int)(shop?.Id ?? 0), shop?.Name ?? string.Empty));
        }
        public static void Error(string message, params object[] args) => ExceptionUtils.DoCatched(() => MyLogger.Error(message, args));
        /// <summary>
        /// Routes to Logger.Error(message, marketplaceId, shopId, shopName, args), which reorders
        /// the arguments for ErrorArray.
        /// </summary>
        public static void Error(string message, Marketplaces marketplace, long shopId, string shopName, params object[] args) => ExceptionUtils.DoCatched(() => MyLogger.Error(message, (int)marketplace, (int)shopId, shopName, args));
        public static void Error(string message, UShop shop, params object[] args) => ExceptionUtils.DoCatched(() => MyLogger.Error(message, (int)(shop?.Marketplace ?? Marketplaces.All), (int)(shop?.Id ?? 0), shop?.Name ?? string.Empty, args));
        #endregion
        #region Exception
        /// <summary>
        /// Unlike Warning and Error, the Exception and Wtf overloads do not filter out
        /// ThreadInterruptedException.
        /// </summary>
        public static void Exception(Exception e) => ExceptionUtils.DoCatched(() => MyLogger.Exception(e));
        public static void Exception(Exception e, Marketplaces marketplace, long shopId, string shopName) => ExceptionUtils.DoCatched(() => MyLogger.Exception(e, (int)marketplace, (int)shopId, shopName));
        public static void Exception(Exception e, UShop shop) => ExceptionUtils.DoCatched(() => MyLogger.Exception(e, (int)(shop?.Marketplace ?? Marketplaces.All), (int)(shop?.Id ?? 0), shop?.Name ?? string.Empty));
        public static void Exception(string message, params object[] args) => ExceptionUtils.DoCatched(() => MyLogger.Exception(message, args));
        public static void Exception(string message, Marketplaces marketplace, long shopId, string shopName, params object[] args) => ExceptionUtils.DoCatched(() => MyLogger.ExceptionArray((int)marketplace, (int)shopId, shopName, message, args));
        public static void Exception(string message, UShop shop, params object[] args) => ExceptionUtils.DoCatched(() => MyLogger.ExceptionArray((int)(shop?.Marketplace ?? Marketplaces.All), (int)(shop?.Id ?? 0), shop?.Name ?? string.Empty, message, args));
        #endregion
        #region Wtf
        public static void Wtf(Exception e) => ExceptionUtils.DoCatched(() => MyLogger.Wtf(e));
        public static void Wtf(Exception e, Marketplaces marketplace, long shopId, string shopName) => ExceptionUtils.DoCatched(() => MyLogger.Wtf(e, (int)marketplace, (int)shopId, shopName));
        public static void Wtf(Exception e, UShop shop) => ExceptionUtils.DoCatched(() => MyLogger.Wtf(e, (int)(shop?.Marketplace ?? Marketplaces.All), (int)(shop?.Id ?? 0), shop?.Name ?? string.Empty));
        public static void Wtf(string message, params object[] args) => ExceptionUtils.DoCatched(() => MyLogger.Wtf(message, args));
        public static void Wtf(string message, Marketplaces marketplace, long shopId, string shopName, params object[] args) => ExceptionUtils.DoCatched(() => MyLogger.WtfArray((int)marketplace, (int)shopId, shopName, message, args));
        public static void Wtf(string message, UShop shop, params object[] args) => ExceptionUtils.DoCatched(() => MyLogger.WtfArray((int)(shop?.Marketplace ?? Marketplaces.All), (int)(shop?.Id ?? 0), shop?.Name ?? string.Empty, message, args));
        #endregion

        #endregion

        #region provider
        /// <summary>
        /// Provider that loggs in all other Providers
        /// </summary>
        private class LoggerGroup : LogProvider
        {
            private readonly IReadOnlyList<LogProvider> _providers;

            /// <summary>
            /// base(false) keeps the group's own internal Logger from writing live. A null list is
            /// rejected. AsReadOnly wraps the caller's List without copying it, so that List stays
            /// the backing store.
            /// </summary>
            public LoggerGroup(List<LogProvider> providers) : base(false)
            {
                if (providers == null)
                {
                    throw new ArgumentNullException(nameof(providers));
                }
                _providers = providers.AsReadOnly();
            }

            /// <summary>
            /// Each provider receives the original logMessage. What a provider returns only decides
            /// whether the loop goes on (null stops all later providers) and becomes the group's
            /// result. A provider that throws is skipped, and the previous result is kept. Example:
            /// if the second of three providers returns null, the third is never called and the
            /// group returns null.
            /// </summary>
            protected override LogMessage OnHandle(LogMessage logMessage, bool writeLive = false)
            {
                var msg = logMessage;
                foreach (var provider in _providers)
                {
                    if (msg == null)
                    {
                        break;
                    }
                    try
                    {
                        msg = provider.Handle(logMessage, writeLive);
                    }
                    catch
                    {
                        continue;
                    }
                }

                return msg;
            }
        }
        #endregion
    }
}

/*
 * Mirrors the settings that CoreParameter resolves, as nullable values where null means the
 * built-in default applies. It reads and writes them as JSON in the directory of the assembly that
 * holds this code. Load returns null when parameters.json is absent or cannot be read or
 * deserialized, and CoreParameter turns that null into an empty instance. Save serializes a
 * CoreParameter rather than this class, and DeleteDump removes dump.json from the same directory.
 * Failures inside their try blocks are logged as warnings instead of being thrown.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common
{
    public class CoreParameterFile
    {
        /// <summary>
        /// CoreParameter uses interval values unchanged, so they are milliseconds like its
        /// defaults.
        /// </summary>
        public int? QuickPrioIntervall { get; set; }
        public int? QuickIntervall { get; set; }
        public int? LazyIntervall { get; set; }
        public int? BestellungQuickIntervall { get; set; }
        public int? BestellungSlowIntervall { get; set; }
        public int? CheckSettingsIntervall { get; set; }
        public int? DetectUntrackedIntervall { get; set; }
        public int? DetectDeletionsIntervall { get; set; }
        public int? DetectCacheIntervall { get; set; }
        public int? DetectCacheSlowIntervall { get; set; }
        public int? DetectStatusIntervall { get; set; }
        public int? UploadEanIntervall { get; set; }
        public int? AsyncUploadResult { get; set; }
        public int? DetectGhostsIntervall { get; set; }
        public int? LizenzIntervall { get; set; }
        public int? BackupIntervall { get; set; }
        public int? ResourcesIntervall { get; set; }
        public int? LogistikerIntervall { get; set; }
        public int? CollectorIntervall { get; set; }
        public int? SearchNewArtiklesCheckIntervall { get; set; }
        public int? SMSIntervall { get; set; }
        public int? EANPortalUploadIntervall { get; set; }
        public int? ErrorIntervall { get; set; }
        public int? TruncateLogFilesIntervall { get; set; }
        public int? RescheduleOldArtikelIntervall { get; set; }
        public int? SendReportIntervall { get; set; }

        public bool? Dump { get; set; }
        public bool? NoShutdown { get; set; }
        public bool? SlaveCore { get; set; }
        public int? MinThreadCount { get; set; }
        public int? MaxThreadCount { get; set; }
        public int? WatchdogIntervall { get; set; }
        public int? MonitorIntervall { get; set; }
        public int? UploadLogIntervall { get; set; }
        public int? CompleteUpdateIntervall { get; set; }
        public int? CheckCredentials { get; set; }
        public int? CheckVersion { get; set; }
        public int? CheckWawiUpdates { get; set; }
        public int? InactiveScheduleIntervall { get; set; }
        public int? ShopBackgroundWorkerCheckIntervall { get; set; }
        public int? ServicesRestartIntervall { get; set; }
        public int? ClearOldEntriesIntervall { get; set; }
        public int? CleanupOldUpdateFilesIntervall { get; set; }
        public int? WawiShopDeactivationIntervall { get; set; }
        public int? WawiShopReactivationIntervall { get; set; }
        public int? CheckMarkeplaceOfflineIntervall { get; set; }
        public int? HeartbeatIntervall { get; set; }
        public int? CustomQueryIntervall { get; set; }
        public int? SystemSpecsIntervall { get; set; }
        public int? RamUsageIntervall { get; set; }
        public int? FeedDownloadIntervall { get; set; }

        /// <summary>
        /// The section that applies to all marketplaces; when it is null, CoreParameter's
        /// constructor defaults apply instead.
        /// </summary>
        public MarketplaceParameterFile Global { get; set; }
        /// <summary>
        /// Per-marketplace sections keyed by the enum. A section's unset fields fall back to
        /// Global, except for MeinPaket, whose unset fields fall back to its own defaults as
        /// overridden by Global.
        /// </summary>
        public Dictionary<Marketplaces, MarketplaceParameterFile> Marketplace { get; set; }

        /// <summary>
        /// GetExecutingAssembly is the assembly containing this code, so the files live next to
        /// this library rather than necessarily next to the launched program.
        /// </summary>
        public static string GetAssemblyDir()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        public static CoreParameterFile Load()
        {
            var assemblyDir = GetAssemblyDir();

            var filePath = Path.Combine(assemblyDir, "parameters.json");
            // A missing file is not treated as an error and is not logged.
            if (!File.Exists(filePath))
                return null;

            try
            {
                // Malformed JSON lands in the catch below and also yields null, so callers cannot
                // tell it apart from a missing file.
                using (var reader = new StreamReader(filePath))
                    return Serializer.Deserialize<CoreParameterFile>(reader.ReadToEnd());
            }
            catch (System.Exception e)
            {
                Log.Warning("Could not load parameter file: {0}", e.Message);
                Log.Warning(e);
                return null;
            }
        }

        /// <summary>
        /// The file name is relative to the assembly directory, and any existing file with that
        /// name is overwritten.
        /// </summary>
        public static bool Save(CoreParameter parameters, string fileName = "parameters.json")
        {
            var assemblyDir = GetAssemblyDir();

            var filePath = Path.Combine(assemblyDir, fileName);
            try
            {
                var json = Serializer.Serialize(parameters);
                // True is returned from inside the using, but disposal, which flushes the writer,
                // still runs within the try. A failure during disposal is therefore caught and
                // turns the result into false.
                using (var writer = new StreamWriter(filePath))
                {
                    writer.Write(json);
                    return true;
                }
            }
            catch (System.Exception e)
            {
                Log.Warning("Could not save parameter file {0}: {1}", fileName, e.Message);
                Log.Warning(e);
                return false;
            }
        }

        public static void DeleteDump()
        {
            var assemblyDir = GetAssemblyDir();

            var filePath = Path.Combine(assemblyDir, "dump.json");
            try
            {
                // A missing dump file is a no-op. Any other failure is logged and swallowed, so
                // callers get no signal.
                if (File.Exists(filePath))
                    File.Delete(filePath);
            }
            catch (System.Exception e)
            {
                Log.Warning("Could not delete parameter file: {0}", e.Message);
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Each of the three figures is optional on its own.
        /// </summary>
        public class MarketplaceParameterFile
        {
            public double? QuickPrioArtikelPerTask { get; set; }
            public double? QuickArtikelPerTask { get; set; }
            public double? LazyArtikelPerTask { get; set; }
        }
    }
}

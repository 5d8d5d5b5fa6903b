/*
 * Resolves the core's runtime settings from an optional CoreParameterFile. Each property returns
 * the file's value when it is set, and otherwise a built-in default, with intervals expressed as
 * milliseconds through the Seconds to Weeks helpers. The constructor also builds per-marketplace
 * article-per-task figures in three layers: constructor defaults, then the file's Global section,
 * then each marketplace's own section. It stores the result in the Marketplace dictionary, and the
 * indexer hands out entries from it. Interval and flag properties read the wrapped file on every
 * access, while the marketplace figures are fixed once the constructor finishes.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Interface;
using Draderel.Utils;

namespace Draderel.Common
{
    public class CoreParameter
    {
        /// <summary>
        /// Filled once in the constructor; the field is readonly, but callers can still change the
        /// dictionary's contents.
        /// </summary>
        public readonly Dictionary<Marketplaces, MarketplaceParameter> Marketplace = new Dictionary<Marketplaces, MarketplaceParameter>();
        /// <summary>
        /// Built from the file's Global section over the defaults of 140 quick, 80 lazy and 20
        /// prio. It is also the parent for every marketplace except MeinPaket.
        /// </summary>
        public readonly MarketplaceParameter Global;

        private readonly CoreParameterFile _file;

        /// <summary>
        /// Intervals are int milliseconds, so the default Seconds(15) is 15000. A file value is
        /// taken unchanged, so it must be in milliseconds too.
        /// </summary>
        public int QuickPrioIntervall => _file.QuickPrioIntervall ?? Seconds(15);
        public int QuickIntervall => _file.QuickIntervall ?? Seconds(45);
        public int LazyIntervall => _file.LazyIntervall ?? Seconds(90);
        public int BestellungQuickIntervall => _file.BestellungQuickIntervall ?? Minutes(10);
        public int BestellungSlowIntervall => _file.BestellungSlowIntervall ?? Minutes(15);
        public int CheckSettingsIntervall => _file.CheckSettingsIntervall ?? Minutes(5);
        public int DetectUntrackedIntervall => _file.DetectUntrackedIntervall ?? Minutes(30);
        public int DetectDeletionsIntervall => _file.DetectDeletionsIntervall ?? Seconds(30);
        public int DetectCacheIntervall => _file.DetectCacheIntervall ?? Seconds(15);
        public int DetectCacheSlowIntervall => _file.DetectCacheSlowIntervall ?? Minutes(1);
        public int DetectStatusIntervall => _file.DetectStatusIntervall ?? Minutes(15);
        public int UploadEanIntervall => _file.UploadEanIntervall ?? Minutes(30);
        public int AsyncUploadResult => _file.AsyncUploadResult ?? Minutes(30);
        public int DetectGhostsIntervall => _file.DetectGhostsIntervall ?? Minutes(30);
        public int LizenzIntervall => _file.LizenzIntervall ?? Minutes(15);
        public int BackupIntervall => _file.BackupIntervall ?? Minutes(30);
        public int ResourcesIntervall => _file.ResourcesIntervall ?? Seconds(5);
        public int LogistikerIntervall => _file.LogistikerIntervall ?? Seconds(1);
        public int CollectorIntervall => _file.CollectorIntervall ?? Minutes(30);
        public int SearchNewArtiklesCheckIntervall => _file.SearchNewArtiklesCheckIntervall ?? Minutes(30);
        public int SMSIntervall => _file.SMSIntervall ?? Minutes(30);
        public int EANPortalUploadIntervall => _file.EANPortalUploadIntervall ?? Minutes(30);
        public int ErrorIntervall => _file.ErrorIntervall ?? Minutes(30);
        public int TruncateLogFilesIntervall => _file.TruncateLogFilesIntervall ?? Days(1);
        public int RescheduleOldArtikelIntervall => _file.RescheduleOldArtikelIntervall ?? Days(1);
        public int SendReportIntervall => _file.SendReportIntervall ?? Hours(6);

        /// <summary>
        /// Flags default to false when the file leaves them null.
        /// </summary>
        public bool Dump => _file.Dump ?? false;
        public bool NoShutdown => _file.NoShutdown ?? false;
        public bool SlaveCore => _file.SlaveCore ?? false;
        /// <summary>
        /// Thread bounds fall back to CoreServiceProxy's static fields as they are at the moment of
        /// each read, which are 6 and 50 unless something changed them.
        /// </summary>
        public int MinThreadCount => _file.MinThreadCount ?? CoreServiceProxy.MinThreadCount;
        public int MaxThreadCount => _file.MaxThreadCount ?? CoreServiceProxy.MaxThreadCount;
        public int WatchdogIntervall => _file.WatchdogIntervall ?? Minutes(5);
        public int MonitorIntervall => _file.MonitorIntervall ?? Minutes(5);
        public int UploadLogIntervall => _file.UploadLogIntervall ?? Minutes(1);
        public int CompleteUpdateIntervall => _file.CompleteUpdateIntervall ?? Days(7);
        public int CheckCredentials => _file.CheckCredentials ?? Minutes(30);
        public int CheckVersion => _file.CheckVersion ?? Minutes(30);
        public int CheckWawiUpdates => _file.CheckWawiUpdates ?? Minutes(15);
        public int InactiveScheduleIntervall => _file.InactiveScheduleIntervall ?? Minutes(30);
        public int ShopBackgroundWorkerCheckIntervall => _file.ShopBackgroundWorkerCheckIntervall ?? Minutes(15);
        /// <summary>
        /// The default adds up to 3,600,000 + 480,000 + 18,000 = 4,098,000 ms, that is 1 h 8 min 18
        /// s.
        /// </summary>
        public int ServicesRestartIntervall => _file.ServicesRestartIntervall ?? Hours(1) + Minutes(8) + Seconds(18);
        public int ClearOldEntriesIntervall => _file.ClearOldEntriesIntervall ?? Minutes(15);
        public int CleanupOldUpdateFilesIntervall => _file.CleanupOldUpdateFilesIntervall ?? Minutes(30);
        public int WawiShopDeactivationIntervall => _file.WawiShopDeactivationIntervall ?? Minutes(5);
        public int WawiShopReactivationIntervall => _file.WawiShopReactivationIntervall ?? Minutes(30);
        public int CheckMarkeplaceOfflineIntervall => _file.CheckMarkeplaceOfflineIntervall ?? Days(1);
        public int HeartbeatIntervall => _file.HeartbeatIntervall ?? Minutes(5);
        public int CustomQueryIntervall => _file.CustomQueryIntervall ?? Minutes(10);
        public int SystemSpecsIntervall => _file.SystemSpecsIntervall ?? Minutes(15);
        public int RamUsageIntervall => _file.RamUsageIntervall ?? Minutes(5);
        public int FeedDownloadIntervall => _file.FeedDownloadIntervall ?? Minutes(30);

        /// <summary>
        /// After construction the dictionary holds only the marketplaces named in the file plus
        /// MeinPaket. For any other marketplace, Global is what reaches Get as its second argument.
        /// </summary>
        public MarketplaceParameter this[Marketplaces marketplace] => Marketplace.Get(marketplace, Global);

        public CoreParameter(CoreParameterFile parameterFile)
        {
            // A null file, which is what Load returns when parameters.json is missing or
            // unreadable, is replaced by an empty one, so every property falls back to its
            // default.
            _file = parameterFile ?? new CoreParameterFile();
            Global = new MarketplaceParameter(_file.Global);

            // Without a Marketplace section, only MeinPaket gets an entry, and it comes from the
            // loop further down.
            if (_file.Marketplace != null)
            {
                foreach (var parameter in _file.Marketplace)
                {
                    var key = parameter.Key;
                    var marketplaceFile = _file.Marketplace.Get(key);
                    var parent = Global;

                    // MeinPaket does not inherit from Global. Its parent uses its own defaults of
                    // 400 quick, 80 lazy and 600 prio, and the file's Global section can still
                    // override each of them.
                    if (key == Marketplaces.MeinPaket)
                    {
                        parent = new MarketplaceParameter(_file.Global, 400, 80, 600);
                    }

                    // Each figure comes from the marketplace's own section if set, and otherwise
                    // from the parent. Example: Global sets quick to 200 and the marketplace sets
                    // lazy to 50, giving quick 200, lazy 50 and prio 20.
                    Marketplace[key] = new MarketplaceParameter(marketplaceFile, parent.QuickArtikelPerTask, parent.LazyArtikelPerTask, parent.QuickPrioArtikelPerTask);
                }
            }

            // Guarantees a MeinPaket entry even when the file names none; any other missing
            // marketplace stays absent from the dictionary.
            foreach (var marketplace in Enum.GetValues(typeof(Marketplaces)))
            {
                if (!Marketplace.ContainsKey((Marketplaces)marketplace))
                {
                    if ((Marketplaces)marketplace == Marketplaces.MeinPaket)
                    {
                        // A MeinPaket entry made this way uses the same defaults (400 quick, 80 lazy,
                        // 600 prio, each still overridable by the file's Global section) as above.
                        var parent = new MarketplaceParameter(_file.Global, 400, 80, 600);
                        // Passing null skips the own-section layer, so this entry holds exactly
                        // the parent's figures.
                        Marketplace[(Marketplaces)marketplace] = new MarketplaceParameter(null, parent.QuickArtikelPerTask, parent.LazyArtikelPerTask, parent.QuickPrioArtikelPerTask);
                    }
                }
            }
        }

        /// <summary>
        /// Converts to milliseconds in int arithmetic, the unit that every interval property uses.
        /// </summary>
        public static int Seconds(int count)
        {
            return count * 1000;
        }

        public static int Minutes(int count)
        {
            return count * 60 * 1000;
        }

        public static int Hours(int count)
        {
            return count * Minutes(60);
        }

        /// <summary>
        /// Days(24) is 2,073,600,000 ms. From Days(25) on, and likewise from Weeks(4), the product
        /// no longer fits in an int.
        /// </summary>
        public static int Days(int count)
        {
            return count * Hours(24);
        }

        public static int Weeks(int count)
        {
            return count * Days(7);
        }

        /// <summary>
        /// Holds the three article-per-task figures for one marketplace; they cannot change after
        /// construction.
        /// </summary>
        public class MarketplaceParameter
        {
            public double QuickArtikelPerTask { get; }
            public double LazyArtikelPerTask { get; }
            public double QuickPrioArtikelPerTask { get; }

            public MarketplaceParameter(CoreParameterFile.MarketplaceParameterFile file = null, double quickArtikelPerTask = 140D, double lazyArtikelPerTask = 80, double quickPrioArtikelPerTask = 20D)
            {
                // Each field of the section falls back to its matching argument separately, so a
                // section may set any subset of the three.
                if (file != null)
                {
                    QuickArtikelPerTask = file.QuickArtikelPerTask ?? quickArtikelPerTask;
                    LazyArtikelPerTask = file.LazyArtikelPerTask ?? lazyArtikelPerTask;
                    QuickPrioArtikelPerTask = file.QuickPrioArtikelPerTask ?? quickPrioArtikelPerTask;
                }
                else
                {
                    QuickArtikelPerTask = quickArtikelPerTask;
                    LazyArtikelPerTask = lazyArtikelPerTask;
                    QuickPrioArtikelPerTask = quickPrioArtikelPerTask;
                }
            }
        }
    }
}

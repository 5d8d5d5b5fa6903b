using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Utils;
using Draderel.Utils;

namespace Draderel.Common.Settings
{
    /// <summary>
    /// Settings of the whole installation (group "Settings" of tEinstellungen): the limits and
    /// state the services share, the update channel, the backup and the defaults for all shops.
    /// Loaded through <see cref="SettingsConnector"/>, which keeps one cached instance per process;
    /// values not stored yet give their defaults.
    /// </summary>
    public partial class ApplicationSettings : SettingsBase
    {
        /// <summary>
        /// Where the automatic backup is written.
        /// </summary>
        public enum AutoBackupLocations
        {
            Local,
            Ftp
        }

        /// <summary>
        /// Change a copy rather than the loaded instance, which SettingsConnector keeps cached for
        /// the whole process.
        /// </summary>
        public ApplicationSettings GetCopy()
        {
            return ClassUtils.Clone(this);
        }

        #region Load / Save

        /// <summary>
        /// Loads the settings through a connection of its own.
        /// </summary>
        public static ApplicationSettings Load()
        {
            // Opens and closes a connection of its own. Inside an open connection, use
            // Load(DatabaseConnector) instead.
            return DatabaseConnector.DoWith(Load, new UnicornLogin());
        }

        /// <summary>
        /// Hands back the instance SettingsConnector caches. To change values, work on GetCopy
        /// rather than on this instance.
        /// </summary>
        public static ApplicationSettings Load(DatabaseConnector unicorn)
        {
            return SettingsConnector.LoadSettings(unicorn);
        }

        /// <summary>
        /// Saves the settings through a connection of its own; user names the writer in the log of
        /// changes.
        /// </summary>
        public static void Save(ApplicationSettings settings, string user, bool forceRefresh = false)
        {
            DatabaseConnector.DoWith(unicorn => Save(unicorn, settings, user, forceRefresh), new UnicornLogin());
        }

        public static void Save(DatabaseConnector unicorn, ApplicationSettings settings, string user, bool forceRefresh = false)
        {
            SettingsConnector.SaveSettingsWithoutDelete(unicorn, user, settings, forceRefresh);
        }

        /// <summary>
        /// Leaves a message for the user interface, shown there at its next start.
        /// </summary>
        public static void SetGuiNotification(string text)
        {
            DatabaseConnector.DoWith(unicorn =>
            {
                // Working on a copy leaves the cached instance unchanged if the save fails.
                var settings = Load(unicorn).GetCopy();
                settings.GuiNotification = text;
                // "GuiNotification" stands as the writer in the log of changes.
                Save(unicorn, settings, "GuiNotification", true);
            }, new UnicornLogin());
        }

        #endregion

        /// <summary>
        /// The proxy for web requests, or null when no proxy host is set. Built from the Proxy*
        /// settings, so it is left out of the settings' hash.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public WebProxy Proxy
        {
            // Each read builds a new proxy from the current settings.
            get
            {
                // Without a host, the port and the login are ignored.
                if (!ProxyHost.HasContent())
                {
                    return null;
                }
                // With no port, the host text is taken as the whole address, so it may carry its
                // own port, e.g. "proxy.local:8080".
                var proxy = ProxyPort > 0 ? new WebProxy(ProxyHost, (int)ProxyPort) : new WebProxy(ProxyHost);
                if (ProxyUser.HasContent())
                {
                    // A password without a user is never used.
                    proxy.Credentials = new NetworkCredential(ProxyUser, ProxyPass);
                }
                return proxy;
            }
        }

        private Version GetVersionSetting(string key)
        {
            var value = GetSetting(key);
            // An empty or unparsable value gives null instead of throwing: "1.4.2" gives 1.4.2,
            // while "abc" gives null.
            return value.HasContent() ? TextUtils.CatchParseErrors(value, Version.Parse, null) : null;
        }

        public string MailWarningMail
        {
            get => GetSetting("MailWarningMail", string.Empty);
            set => SetSetting("MailWarningMail", value);
        }

        public bool MailWarningActive
        {
            get => GetBoolSetting("MailWarningActive", false);
            set => SetSetting("MailWarningActive", value);
        }

        public long MailWarningTreshold
        {
            // The stored key is spelled "Treshold" as well. Renaming the key would leave values
            // already stored unread.
            get => GetIntSetting("MailWarningTreshold", 10);
            set => SetSetting("MailWarningTreshold", value);
        }

        public DateTime MailLastSent
        {
            // DateTime.MinValue until first stored. The other time stamps below follow the same
            // rule.
            get => GetDateTimeSettings("MailLastSent", DateTime.MinValue);
            set => SetSetting("MailLastSent", value);
        }

        public long OrderSyncActive
        {
            get => GetIntSetting("OrderSyncActive", 0);
            set => SetSetting("OrderSyncActive", value);
        }

        public long ArticleSyncActive
        {
            get => GetIntSetting("ArticleSyncActive", 0);
            set => SetSetting("ArticleSyncActive", value);
        }

        public bool CoreAllowedToRun
        {
            get => GetBoolSetting("CoreAllowedToRun", true);
            set => SetSetting("CoreAllowedToRun", value);
        }

        public bool OtherServicesAllowedToRun
        {
            get => GetBoolSetting("OtherServicesAllowedToRun", true);
            set => SetSetting("OtherServicesAllowedToRun", value);
        }

        public DateTime LastRessourcesCheck
        {
            get => GetDateTimeSettings("LastRessourcesCheck", DateTime.MinValue);
            set => SetSetting("LastRessourcesCheck", value);
        }

        public DateTime LastSystemSpecsCheck
        {
            get => GetDateTimeSettings("LastSystemSpecsCheck", DateTime.MinValue);
            set => SetSetting("LastSystemSpecsCheck", value);
        }

        public long CheckProcessIntervallInSeconds
        {
            // 15 seconds when nothing is stored.
            get => GetIntSetting("CheckProcessIntervallInSeconds", 15);
            set => SetSetting("CheckProcessIntervallInSeconds", value);
        }

        public long AutoRestartCoreIntervall
        {
            get => GetIntSetting("AutoRestartCoreIntervall", 0);
            set => SetSetting("AutoRestartCoreIntervall", value);
        }

        public bool CheckForDuplicateApplications
        {
            get => GetBoolSetting("CheckForDuplicateApplications", true);
            set => SetSetting("CheckForDuplicateApplications", value);
        }

        public long ThreadCount
        {
            get => GetIntSetting("ThreadCount", 8);
            set => SetSetting("ThreadCount", value);
        }

        public long UploadThreadCount
        {
            get => GetIntSetting("UploadThreadCount", 3);
            set => SetSetting("UploadThreadCount", value);
        }

        public long ManualThreadCount
        {
            get => GetIntSetting("ManualThreadCount", 0);
            set => SetSetting("ManualThreadCount", value);
        }

        public ThrottleType ThrottleAction
        {
            get => GetEnumSetting<ThrottleType>("ThrottleAction");
            set => SetSetting("ThrottleAction", value);
        }

        public long MaxCpuUsagePercentAllowed
        {
            // The CPU defaults rise from 80 here to 90 for
            // MaxCpuUsagePercentAllowedDecreaseThreads.
            get => GetIntSetting("MaxCpuUsagePercentAllowed", 80);
            set => SetSetting("MaxCpuUsagePercentAllowed", value);
        }

        public long MaxCpuUsagePercentAllowedDecreaseThreads
        {
            get => GetIntSetting("MaxCpuUsagePercentAllowedDecreaseThreads", 90);
            set => SetSetting("MaxCpuUsagePercentAllowedDecreaseThreads", value);
        }

        public long MinRamUsagePercentShould
        {
            // The RAM defaults rise in steps: 60 here, 80 for MaxRamUsagePercentAllowed and 95 for
            // ShutdownRamUsagePercent.
            get => GetIntSetting("MinRamUsagePercentShould", 60);
            set => SetSetting("MinRamUsagePercentShould", value);
        }

        public long MaxRamUsagePercentAllowed
        {
            get => GetIntSetting("MaxRamUsagePercentAllowed", 80);
            set => SetSetting("MaxRamUsagePercentAllowed", value);
        }

        public long ShutdownRamUsagePercent
        {
            get => GetIntSetting("ShutdownRamUsagePercent", 95);
            set => SetSetting("ShutdownRamUsagePercent", value);
        }

        public long ShutdownRamUsageAbsolut
        {
            get => GetIntSetting("ShutdownRamUsageAbsolut", 1500);
            set => SetSetting("ShutdownRamUsageAbsolut", value);
        }

        public long IncreaseThreadCountRequestLimit
        {
            get => GetIntSetting("IncreaseThreadCountRequestLimit", 5);
            set => SetSetting("IncreaseThreadCountRequestLimit", value);
        }

        public long IncreaseUploadThreadCountRequestLimit
        {
            get => GetIntSetting("IncreaseUploadThreadCountRequestLimit", 5);
            set => SetSetting("IncreaseUploadThreadCountRequestLimit", value);
        }

        public long CoreShutdownCounter
        {
            get => GetIntSetting("CoreShutdownCounter", 0);
            set => SetSetting("CoreShutdownCounter", value);
        }

        public DateTime LastCoreShutdown
        {
            get => GetDateTimeSettings("LastCoreShutdown", DateTime.MinValue);
            set => SetSetting("LastCoreShutdown", value);
        }

        public long PingProblemCounter
        {
            get => GetIntSetting("PingProblemCounter", 0);
            set => SetSetting("PingProblemCounter", value);
        }

        public long FirewallProblemCounter
        {
            get => GetIntSetting("FirewallProblemCounter", 0);
            set => SetSetting("FirewallProblemCounter", value);
        }

        public long ClrProblemCounter
        {
            get => GetIntSetting("ClrProblemCounter", 0);
            set => SetSetting("ClrProblemCounter", value);
        }

        public long WaitingTaskDetectFromMs
        {
            get => GetIntSetting("WaitingTaskDetectFromMs", 1000);
            set => SetSetting("WaitingTaskDetectFromMs", value);
        }

        public long WaitingTaskNormalTo
        {
            // The four waiting-task levels have rising defaults. "To" takes 5, 10, 20 and 40, and
            // the cooldowns take 0, 100, 500 and 2000.
            get => GetIntSetting("WaitingTaskNormalTo", 5);
            set => SetSetting("WaitingTaskNormalTo", value);
        }

        public long WaitingTaskNormalCooldown
        {
            get => GetIntSetting("WaitingTaskNormalCooldown", 0);
            set => SetSetting("WaitingTaskNormalCooldown", value);
        }

        public long WaitingTaskAboveTo
        {
            get => GetIntSetting("WaitingTaskAboveTo", 10);
            set => SetSetting("WaitingTaskAboveTo", value);
        }

        public long WaitingTaskAboveCooldown
        {
            get => GetIntSetting("WaitingTaskAboveCooldown", 100);
            set => SetSetting("WaitingTaskAboveCooldown", value);
        }

        public long WaitingTaskHighTo
        {
            get => GetIntSetting("WaitingTaskHighTo", 20);
            set => SetSetting("WaitingTaskHighTo", value);
        }

        public long WaitingTaskHighCooldown
        {
            get => GetIntSetting("WaitingTaskHighCooldown", 500);
            set => SetSetting("WaitingTaskHighCooldown", value);
        }

        public long WaitingTaskCriticalTo
        {
            get => GetIntSetting("WaitingTaskCriticalTo", 40);
            set => SetSetting("WaitingTaskCriticalTo", value);
        }

        public long WaitingTaskCriticalCooldown
        {
            get => GetIntSetting("WaitingTaskCriticalCooldown", 2000);
            set => SetSetting("WaitingTaskCriticalCooldown", value);
        }

        public Dictionary<string, long> HostWaitTime
        {
            // Maps a string key to a whole number.
            get => GetSiMapping("HostWaitTime");
            set => SetMapping("HostWaitTime", value);
        }

        public long DbRecoveryMode
        {
            get => GetIntSetting("DbRecoveryMode", 0);
            set => SetSetting("DbRecoveryMode", value);
        }

        public long LogTruncationLimit
        {
            get => GetIntSetting("LogTruncationLimit", 30);
            set => SetSetting("LogTruncationLimit", value);
        }

        public bool LiveLogging
        {
            get => GetBoolSetting("LiveLogging", false);
            set => SetSetting("LiveLogging", value);
        }

        public string LogPath
        {
            get => GetSetting("LogPath");
            set => SetSetting("LogPath", value);
        }

        public bool UseShopInsteadOfTrigger
        {
            get => GetBoolSetting("UseShopInsteadOfTrigger", false);
            set => SetSetting("UseShopInsteadOfTrigger", value);
        }

        public bool AllowShopRepair
        {
            get => GetBoolSetting("AllowShopRepair", true);
            set => SetSetting("AllowShopRepair", value);
        }

        public bool AllowShopInactiveOnWrongCredentials
        {
            get => GetBoolSetting("AllowShopInactiveOnWrongCredentials", true);
            set => SetSetting("AllowShopInactiveOnWrongCredentials", value);
        }

        public long ShopDeactivationLimit
        {
            get => GetIntSetting("ShopDeactivationLimit", 1);
            set => SetSetting("ShopDeactivationLimit", value);
        }

        public long ShopActivationLimit
        {
            get => GetIntSetting("ShopActivationLimit", 1);
            set => SetSetting("ShopActivationLimit", value);
        }

        public bool RelocatedInterface
        {
            get => GetBoolSetting("RelocatedInterface", false);
            set => SetSetting("RelocatedInterface", value);
        }

        public bool FixPlattformTyp
        {
            get => GetBoolSetting("FixPlattformTyp", true);
            set => SetSetting("FixPlattformTyp", value);
        }

        public string DefaultWawiDatabase
        {
            // The Wawi database name used when nothing is stored.
            get => GetSetting("DefaultWawiDatabase", "eazybusiness");
            set => SetSetting("DefaultWawiDatabase", value);
        }

        public long CommandTimeout
        {
            get => GetIntSetting("CommandTimeout", 60);
            set => SetSetting("CommandTimeout", value);
        }

        public Version HighestWawiVersion
        {
            // All Version settings read null when not stored or not parsable, so callers must
            // handle null.
            get => GetVersionSetting("HighestWawiVersion");
            set => SetSetting("HighestWawiVersion", value);
        }

        public Version MinWawiVersion
        {
            get => GetVersionSetting("MinWawiVersion");
            set => SetSetting("MinWawiVersion", value);
        }

        public Version MaxWawiVersion
        {
            get => GetVersionSetting("MaxWawiVersion");
            set => SetSetting("MaxWawiVersion", value);
        }

        public Version ExceedingWawiVersion
        {
            get => GetVersionSetting("ExceedingWawiVersion");
            set => SetSetting("ExceedingWawiVersion", value);
        }

        public long GlobalPuffer
        {
            get => GetIntSetting("GlobalPuffer", 0);
            set => SetSetting("GlobalPuffer", value);
        }

        public Dictionary<string, long> Lieferzeit
        {
            get => GetSiMapping("Lieferzeit");
            set => SetMapping("Lieferzeit", value);
        }

        public bool IncreaseDeliveryTimeOnLowStock
        {
            get => GetBoolSetting("IncreaseDeliveryTimeOnLowStock", false);
            set => SetSetting("IncreaseDeliveryTimeOnLowStock", value);
        }

        public long LowStockIncreaseThreshold
        {
            get => GetIntSetting("LowStockIncreaseThreshold", 0);
            set => SetSetting("LowStockIncreaseThreshold", value);
        }

        public bool CheckArticleReleaseDate
        {
            get => GetBoolSetting("CheckArticleReleaseDate", false);
            set => SetSetting("CheckArticleReleaseDate", value);
        }

        public bool SortImages
        {
            get => GetBoolSetting("SortImages", false);
            set => SetSetting("SortImages", value);
        }

        public bool RemoveTransparency
        {
            get => GetBoolSetting("RemoveTransparency", true);
            set => SetSetting("RemoveTransparency", value);
        }

        public bool NoSimpleVariantAllowedAnymore
        {
            get => GetBoolSetting("NoSimpleVariantAllowedAnymore", false);
            set => SetSetting("NoSimpleVariantAllowedAnymore", value);
        }

        public bool SlowUpstream
        {
            get => GetBoolSetting("SlowUpstream", false);
            set => SetSetting("SlowUpstream", value);
        }

        public long UpSpeed
        {
            get => GetIntSetting("UpSpeed", 0);
            set => SetSetting("UpSpeed", value);
        }

        public bool BestandsstaffelungActive
        {
            get => GetBoolSetting("BestandsstaffelungActive", false);
            set => SetSetting("BestandsstaffelungActive", value);
        }

        public List<BestandsstaffelungStep> BestandsstaffelungSteps
        {
            // When nothing is stored, a new empty list comes back. Adding to that list stores
            // nothing until it is assigned back through the setter.
            get => GetCustomSetting<List<BestandsstaffelungStep>>("BestandsstaffelungSteps") ?? new List<BestandsstaffelungStep>();
            set => SetCustomSetting("BestandsstaffelungSteps", value);
        }

        public long Timeout
        {
            get => GetIntSetting("Timeout", 100000);
            set => SetSetting("Timeout", value);
        }

        public long ParallelConnection
        {
            get => GetIntSetting("ParallelConnection", 10);
            set => SetSetting("ParallelConnection", value);
        }

        public bool UseNagleAlgorithm
        {
            get => GetBoolSetting("UseNagleAlgorithm", false);
            set => SetSetting("UseNagleAlgorithm", value);
        }

        public bool Expect100Continue
        {
            get => GetBoolSetting("Expect100Continue", false);
            set => SetSetting("Expect100Continue", value);
        }

        public string ProxyHost
        {
            get => GetSetting("ProxyHost");
            set => SetSetting("ProxyHost", value);
        }

        public long ProxyPort
        {
            get => GetIntSetting("ProxyPort", 0);
            set => SetSetting("ProxyPort", value);
        }

        public string ProxyUser
        {
            get => GetSetting("ProxyUser");
            set => SetSetting("ProxyUser", value);
        }

        public string ProxyPass
        {
            get => GetSetting("ProxyPass", true);
            set => SetSetting("ProxyPass", value, true);
        }

        public string RestartUser
        {
            get => GetSetting("RestartUser");
            set => SetSetting("RestartUser", value);
        }

        public string RestartPass
        {
            get => GetSetting("RestartPass", true);
            set => SetSetting("RestartPass", value, true);
        }

        public bool AutoBackupAktiv
        {
            get => GetBoolSetting("AutoBackupAktiv", false);
            set => SetSetting("AutoBackupAktiv", value);
        }

        public long AutoBackupInterval
        {
            get => GetIntSetting("AutoBackupInterval", 24);
            set => SetSetting("AutoBackupInterval", value);
        }

        public DateTime LastAutoBackup
        {
            get => GetDateTimeSettings("LastAutoBackup", DateTime.MinValue);
            set => SetSetting("LastAutoBackup", value);
        }

        public AutoBackupLocations AutoBackupLocation
        {
            get => GetEnumSetting<AutoBackupLocations>("AutoBackupLocation");
            set => SetSetting("AutoBackupLocation", value);
        }

        public string AutoBackupPath
        {
            get => GetSetting("AutoBackupPath");
            set => SetSetting("AutoBackupPath", value);
        }

        public string FtpBackupUrl
        {
            get => GetSetting("FtpBackupUrl");
            set => SetSetting("FtpBackupUrl", value);
        }

        public string FtpBackupUser
        {
            get => GetSetting("FtpBackupUser");
            set => SetSetting("FtpBackupUser", value);
        }

        public string FtpBackupPass
        {
            get => GetSetting("FtpBackupPass", true);
            set => SetSetting("FtpBackupPass", value, true);
        }

        public int FtpBackupPort
        {
            // Read through the long getter and cast to int. Defaults to 21.
            get => (int)GetIntSetting("FtpBackupPort", 21);
            set => SetSetting("FtpBackupPort", value);
        }

        public bool FtpBackupUsePassiv
        {
            get => GetBoolSetting("FtpBackupUsePassiv", true);
            set => SetSetting("FtpBackupUsePassiv", value);
        }

        public string Token
        {
            get => GetSetting("Token");
            set => SetSetting("Token", value);
        }

        public Version Version
        {
            get => GetVersionSetting("Version");
            set => SetSetting("Version", value);
        }

        public List<Version> UpdatesToSkip
        {
            // Stored as a list of strings. Unparsable entries are dropped on read, so a read
            // followed by a write removes them: ["2.1.0", "x"] reads as [2.1.0].
            get => (GetCustomSetting<List<string>>("UpdatesToSkip") ?? new List<string>()).Select(v => TextUtils.CatchParseErrors(v, Version.Parse, null)).Where(v => v != null).ToList();
            // Null entries are left out. The list itself must not be null, since Where is called
            // on it.
            set => SetCustomSetting("UpdatesToSkip", value.Where(v => v != null).Select(v => v.ToString()).ToList());
        }

        public bool UpdateAvailable
        {
            get => GetBoolSetting("UpdateAvailable", false);
            set => SetSetting("UpdateAvailable", value);
        }

        public bool StartRemoteUpdate
        {
            get => GetBoolSetting("StartRemoteUpdate", false);
            set => SetSetting("StartRemoteUpdate", value);
        }

        public DateTime SuppressUpdateUntil
        {
            get => GetDateTimeSettings("SuppressUpdateUntil", DateTime.MinValue);
            set => SetSetting("SuppressUpdateUntil", value);
        }

        public DateTime LastUpdateSearch
        {
            get => GetDateTimeSettings("LastUpdateSearch", DateTime.MinValue);
            set => SetSetting("LastUpdateSearch", value);
        }

        public bool InitialUpdateDone
        {
            get => GetBoolSetting("InitialUpdateDone", false);
            set => SetSetting("InitialUpdateDone", value);
        }

        public bool UpdateChannelMajor
        {
            // Of the three channels, only the major one is on by default.
            get => GetBoolSetting("UpdateChannelMajor", true);
            set => SetSetting("UpdateChannelMajor", value);
        }

        public bool UpdateChannelMinor
        {
            get => GetBoolSetting("UpdateChannelMinor", false);
            set => SetSetting("UpdateChannelMinor", value);
        }

        public bool UpdateChannelNightlyBuild
        {
            get => GetBoolSetting("UpdateChannelNightlyBuild", false);
            set => SetSetting("UpdateChannelNightlyBuild", value);
        }

        public long MaxUpdateRollupPoints
        {
            get => GetIntSetting("MaxUpdateRollupPoints", 3);
            set => SetSetting("MaxUpdateRollupPoints", value);
        }

        public bool ReSheduleOnUpdate
        {
            get => GetBoolSetting("ReSheduleOnUpdate", true);
            set => SetSetting("ReSheduleOnUpdate", value);
        }

        public List<string> FinishedVersionQueriesUnicorn
        {
            // A new empty list when nothing is stored. Changes count only once the list is
            // assigned back through the setter; the same holds for the two lists below.
            get => GetCustomSetting<List<string>>("FinishedVersionQueriesUnicorn") ?? new List<string>();
            set => SetCustomSetting("FinishedVersionQueriesUnicorn", value);
        }

        public List<string> FinishedVersionQueriesWawi
        {
            get => GetCustomSetting<List<string>>("FinishedVersionQueriesWawi") ?? new List<string>();
            set => SetCustomSetting("FinishedVersionQueriesWawi", value);
        }

        public List<string> FinishedVersionSchedules
        {
            get => GetCustomSetting<List<string>>("FinishedVersionSchedules") ?? new List<string>();
            set => SetCustomSetting("FinishedVersionSchedules", value);
        }

        /// <summary>
        /// Web address of the media storage the upload tasks post files to.
        /// </summary>
        public string MediaStorageUrl
        {
            get => GetSetting("MediaStorageUrl");
            set => SetSetting("MediaStorageUrl", value);
        }

        public bool PriorityChange
        {
            get => GetBoolSetting("PriorityChange", true);
            set => SetSetting("PriorityChange", value);
        }

        public string GuiNotification
        {
            // Usually set through SetGuiNotification, which saves it at once.
            get => GetSetting("GuiNotification");
            set => SetSetting("GuiNotification", value);
        }
    }
}

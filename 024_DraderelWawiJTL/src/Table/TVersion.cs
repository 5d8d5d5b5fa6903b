/*
 * Reads the version string stored in tversion, checks it against the version limits in
 * ApplicationSettings, and caches the parsed version per shop id in a static dictionary.
 * GetVersion and IsOld go through that cache under one lock. If the query fails, the version falls
 * back to the configured minimum, and to a fixed version if that cannot be loaded either. A
 * missing or unparsable value also becomes the fixed version. CheckWawiVersion reads the table
 * directly and logs a German message for each rejection.
 */
using System;
using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Logging;
using Draderel.Common.Settings;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TVersion : WawiTable
    {
        /// <summary>
        /// Guards DictShopIdVersions. The check-then-Add sequence in GetVersion must not
        /// interleave, or a second Add for the same shop id would throw.
        /// </summary>
        private static readonly object VersionLocker = new object();

        /// <summary>
        /// Entries are added once per shop id and never removed, so a shop keeps the version first
        /// read for it for the life of the process.
        /// </summary>
        private static readonly Dictionary<long, Version> DictShopIdVersions = new Dictionary<long, Version>();

        /// <summary>
        /// Never returns null. Text that Version.TryParse rejects, including null, is logged and
        /// replaced by a fixed fallback version.
        /// </summary>
        private static Version ParseVersion(string input)
        {
            if (Version.TryParse(input, out var output))
                return output;

            Log.Warning("Could not parse Version " + input + " !");
            return new Version("0.9.9923");
        }

        public Version Version => ParseVersion(this[(int) Columns.Version] as string);

        private enum Columns
        {
            Version = 0x00
        }

        public TVersion() : base(typeof(Columns))
        {
        }

        public override string TableName => "tversion";

        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.Version, "cVersion");
        }

        private static TVersion GetFirst(DatabaseConnector wawi)
        {
            return TableObject.CachedExecuteFirst<TVersion>(wawi, wawi.Select<TVersion>());
        }

        /// <summary>
        /// True when the version for the shop, possibly taken from the cache, is below
        /// JtlConnector.MinVersion.
        /// </summary>
        public static bool IsOld(DatabaseConnector wawi, long? shopId)
        {
            return GetVersion(wawi, shopId) < JtlConnector.MinVersion;
        }

        public static Version GetVersion(DatabaseConnector wawi, UShop shop = null)
        {
            return GetVersion(wawi, shop?.Id);
        }

        /// <summary>
        /// Calls without a shop id skip the cache and query every time. The whole lookup, including
        /// the database read, runs inside the lock, so concurrent callers wait for one another.
        /// </summary>
        private static Version GetVersion(DatabaseConnector wawi, long? shopId)
        {
            lock (VersionLocker)
            {
                if (shopId != null)
                {
                    if (DictShopIdVersions.TryGetValue(shopId.Value, out Version version))
                        return version;
                }

                Version wawiVersion;
                try
                {
                    var result = GetFirst(wawi);
                    if (result != null)
                    {
                        wawiVersion = result.Version;
                    }
                    else
                    {
                        wawiVersion = new Version("0.9.9923");
                    }
                }
                catch (Exception exIndex) // eine alte wawi hat diese Tabelle noch nicht
                {
                    Log.Error("Error on getting wawiversion from table tversion");
                    Log.Error(exIndex);
                    try
                    {
                        wawiVersion = ApplicationSettings.Load().MinWawiVersion;
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Error on getting MinWawiVersion from ApplicationSettings");
                        Log.Warning(ex);
                        wawiVersion = new Version("0.9.9923");
                    }
                }

                if (shopId != null)
                {
                    DictShopIdVersions.Add(shopId.Value, wawiVersion);
                }

                return wawiVersion;
            }
        }

        /// <summary>
        /// Returns false only for a rejected version. Any exception is logged as a warning and the
        /// method returns true. A version equal to ExceedingWawiVersion skips both bounds. Example:
        /// with a MinWawiVersion of 2.0, a read version of 1.9 is rejected. A missing row gives
        /// null, which is rejected as well.
        /// </summary>
        public static bool CheckWawiVersion(DatabaseConnector wawi)
        {
            try
            {
                var applicationSettings = ApplicationSettings.Load();
                var wawiVersion = GetFirst(wawi)?.Version;
                string wvStr = wawiVersion is null ? "null" : wawiVersion.ToString(3);
                Version exceedingWawiVersion = applicationSettings.ExceedingWawiVersion;
                if (wawiVersion != null && wawiVersion == exceedingWawiVersion)
                {
                    // beliebige Version zulässig
                }
                else
                {
                    Version minWawiVersion = applicationSettings.MinWawiVersion;
                    if (wawiVersion == null || wawiVersion < minWawiVersion)
                    {
                        Log.Error("Die Wawi Version " + wvStr + " des ausgewählten Mandanten ist zu niedrig." +
                            "\r\n\r\nBitte updaten Sie die entsprechende Wawi, bzw. den Mandanten mindestens auf Version " +
                            minWawiVersion.ToString(3) + ",\r\nbzw. wählen Sie einen anderen Mandanten mit der entsprechenden Version (oder höher) aus.");
                        return false;
                    }

                    Version maxWawiVersion = applicationSettings.MaxWawiVersion;
                    if (wawiVersion > maxWawiVersion)
                    {
                        Log.Error("Die Wawi Version " + wvStr + " des ausgewählten Mandanten ist zu hoch." +
                            "\r\n\r\nunicorn 2 ist derzeit maximal bis Version " + maxWawiVersion.ToString(3) +
                            " freigegeben,\r\nbitte wählen Sie einen anderen Mandanten mit der entsprechenden Version (oder niedriger) aus.");
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
            return true;
        }
    }
}

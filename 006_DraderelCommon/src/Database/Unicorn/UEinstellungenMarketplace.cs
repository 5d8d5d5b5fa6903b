/*
 * Reads and writes per-marketplace settings rows, each holding a group, a key and a string value,
 * and serves them as a group → key → value dictionary. GetMappings loads all rows of one
 * marketplace whose group and key are not null, and keeps the result in a static cache for one
 * minute. SetMappings compares that cached state with a wanted state, saves or deletes rows, then
 * reloads from the database and replaces the cache entry. Both methods hold the same static lock,
 * so within one process, cache reads, writes and rebuilds for all marketplaces run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Database.Unicorn
{
    [Serializable]
    public sealed class UEinstellungenMarketplace : UnicornTable
    {
        public enum Columns
        {
            ID = 0,
            MarketplaceId = 1,
            Group = 2,
            Key = 3,
            Value = 4
        }

        #region spaltenzuordnung

        /// <summary>
        /// Has no getter; the shown code sets it only when SetMappings creates a new row, and
        /// filters on the column through Where instead.
        /// </summary>
        private int MarketplaceId
        {
            set => this[(int)Columns.MarketplaceId] = value;
        }

        private string Group
        {
            get => (string)this[(int)Columns.Group];
            set => this[(int)Columns.Group] = value;
        }

        private string Key
        {
            get => (string)this[(int)Columns.Key];
            set => this[(int)Columns.Key] = value;
        }

        private string Value
        {
            get => (string)this[(int)Columns.Value];
            set => this[(int)Columns.Value] = value;
        }

        /// <summary>
        /// Binds each Columns index to its database column name; the indices must match the enum
        /// values used by the properties and the query filters.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kId");
            RegisterColumn((int)Columns.MarketplaceId, "kMarketplaceId");
            RegisterColumn((int)Columns.Group, "cGroup");
            RegisterColumn((int)Columns.Key, "cKey");
            RegisterColumn((int)Columns.Value, "cValue");
        }

        #endregion

        /// <summary>
        /// One entry per marketplace, holding the built dictionary and its expiry; shared by all
        /// threads and touched only under CacheLocker.
        /// </summary>
        private static readonly Dictionary<Marketplaces, UEinstellungenMarketplaceCache> Cache = new Dictionary<Marketplaces, UEinstellungenMarketplaceCache>();
        private static readonly object CacheLocker = new object();

        public UEinstellungenMarketplace() : base(typeof(Columns))
        {
        }

        public override string TableName => "tEinstellungenMarketplace";

        /// <summary>
        /// The cached dictionary instance itself is returned, so a caller that changes it also
        /// changes what later cache hits return.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> GetMappings(DatabaseConnector unicorn, Marketplaces marketplace, bool forceRefresh = false)
        {
            lock (CacheLocker)
            {
                if (!forceRefresh && Cache.ContainsKey(marketplace))
                {
                    var cache = Cache[marketplace];
                    // A null entry or null Mappings counts as expired, since the lifted comparison
                    // with a null cache yields false; the stale entry is removed before reloading.
                    if (cache?.LifeTime > DateTime.Now && cache.Mappings != null)
                    {
                        return cache.Mappings;
                    }
                    else
                    {
                        Cache.Remove(marketplace);
                    }
                }

                var mappings = new Dictionary<string, Dictionary<string, string>>();

                try
                {
                    var settings = unicorn.Select<UEinstellungenMarketplace>()
                        .Where(Columns.MarketplaceId, (int)marketplace)
                        .WhereRaw(Columns.Group, "is not null")
                        .WhereRaw(Columns.Key, "is not null")
                        .Execute();

                    // With no rows, the empty dictionary is returned without being cached, so the
                    // next call queries the database again.
                    if (settings.Count == 0)
                    {
                        return mappings;
                    }

                    foreach (var setting in settings)
                    {
                        try
                        {
                            var group = setting.Group;
                            var key = setting.Key;
                            var value = setting.Value;

                            // Only the first row read for a group/key pair is kept; for rows
                            // (A,x,1) then (A,x,2) the result is A → x → 1.
                            if (!mappings.ContainsKey(group))
                            {
                                mappings.Set(group, key, value);
                            }
                            else if (!mappings[group].ContainsKey(key))
                            {
                                mappings.Set(group, key, value);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failing row is logged and skipped so the remaining rows still
                            // load.
                            Log.Warning(ex);
                        }
                    }

                    if (!Cache.ContainsKey(marketplace))
                    {
                        Cache.Add(marketplace, new UEinstellungenMarketplaceCache());
                    }

                    Cache[marketplace].LifeTime = DateTime.Now.AddMinutes(1);
                    Cache[marketplace].Mappings = mappings;
                }
                catch (InvalidOperationException ex)
                {
                    // On failure, the partly filled dictionary is returned but not cached, because
                    // the cache is written only after the loop.
                    Log.Warning(ex);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }

                return mappings;
            }
        }

        /// <summary>
        /// Compares the current state from GetMappings with the given mappings. The first callback
        /// saves each changed value and the second deletes rows by group and key. No exception from
        /// the queries or the delete is caught here.
        /// </summary>
        public static void SetMappings(DatabaseConnector unicorn, string user, Marketplaces marketplace, Dictionary<string, Dictionary<string, string>> mappings, bool forceRefresh = false)
        {
            // The lock is re-entrant on the same thread, so the nested lock inside GetMappings
            // does not block.
            lock (CacheLocker)
            {
                GetMappings(unicorn, marketplace, forceRefresh).ForEachChangedValue(mappings, (group, key, oldValue, newValue) =>
                {
                    // All rows for this group and key are selected, so duplicates all receive the
                    // same new value.
                    var settings = unicorn.Select<UEinstellungenMarketplace>()
                        .Where(Columns.MarketplaceId, (int)marketplace)
                        .Where(Columns.Group, group)
                        .Where(Columns.Key, key)
                        .Execute();

                    // With no stored row, a new one carrying marketplace, group and key is built;
                    // its Value is set in the loop below before Save.
                    if (settings.Count == 0)
                    {
                        settings.Add(new UEinstellungenMarketplace
                        {
                            MarketplaceId = (int)marketplace,
                            Group = group,
                            Key = key
                        });
                    }

                    foreach (var setting in settings)
                    {
                        setting.Value = newValue;

                        // Each save is tried on its own; a failing row is logged and the other
                        // rows are still saved.
                        try
                        {
                            unicorn.Save(setting);
                            Log.Verbose("User {0}, {1}: Set {2} from {3} to {4}", user, marketplace, key, oldValue, newValue);
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex);
                        }
                    }
                }, (group, key) =>
                {
                    unicorn.Delete<UEinstellungenMarketplace>()
                        .Where(Columns.MarketplaceId, (int)marketplace)
                        .Where(Columns.Group, group)
                        .Where(Columns.Key, key).Execute();

                    Log.Verbose("User {0}, {1}: Delete {2}", user, marketplace, key);
                });

                // Reassigning the parameter leaves the caller's dictionary unchanged; the cache is
                // rebuilt from the rows now stored, keeping the first row per group and key.
                mappings = new Dictionary<string, Dictionary<string, string>>();
                var updateMappings = unicorn.Select<UEinstellungenMarketplace>()
                    .Where(Columns.MarketplaceId, (int)marketplace)
                    .WhereRaw(Columns.Group, "is not null")
                    .WhereRaw(Columns.Key, "is not null")
                    .Execute();

                foreach (var mapping in updateMappings)
                {
                    var group = mapping.Group ?? "Other";
                    if (mappings.ContainsKey(group))
                    {
                        if (!mappings[group].ContainsKey(mapping.Key))
                        {
                            mappings.Set(group, mapping.Key, mapping.Value);
                        }
                    }
                    else
                    {
                        mappings.Set(group, mapping.Key, mapping.Value);
                    }
                }

                // The old entry is replaced by a fresh one that is valid for one minute, so the
                // next GetMappings returns it without a query.
                if (Cache.ContainsKey(marketplace))
                {
                    Cache.Remove(marketplace);
                }

                Cache.Add(marketplace, new UEinstellungenMarketplaceCache
                {
                    LifeTime = DateTime.Now.AddMinutes(1),
                    Mappings = mappings
                });
            }
        }

        private class UEinstellungenMarketplaceCache
        {
            public DateTime LifeTime { get; set; }
            public Dictionary<string, Dictionary<string, string>> Mappings { get; set; }
        }
    }
}

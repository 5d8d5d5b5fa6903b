/*
 * Handles per-shop settings rows (shop id, group, key, string value) and serves them as a group →
 * key → value dictionary through a one-minute static cache keyed by the UShop object. GetMappings
 * loads the rows whose group and key are not null, replaces values that fail HasContent with empty
 * strings, and stamps Settings/ValidatorChecksum with the shop id. SetMappings writes the
 * differences against that state, deletes stored keys only when allowDelete is set, then rebuilds
 * the cache from the database. DeleteDuplicates removes repeated identical rows with one SQL
 * statement. All cache access runs under one static lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Database.Unicorn
{
    [Serializable]
    public sealed class UEinstellungenShop : UnicornTable
    {
        public enum Columns
        {
            ID = 0,
            ShopId = 1,
            Group = 2,
            Key = 3,
            Value = 4
        }

        #region spaltenzuordnung

        private int ShopId
        {
            get => (int)this[(int)Columns.ShopId];
            set => this[(int)Columns.ShopId] = value;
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

        public string Value
        {
            get => (string)this[(int)Columns.Value];
            set => this[(int)Columns.Value] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kId");
            RegisterColumn((int)Columns.ShopId, "kShopId");
            RegisterColumn((int)Columns.Group, "cGroup");
            RegisterColumn((int)Columns.Key, "cKey");
            RegisterColumn((int)Columns.Value, "cValue");
        }

        #endregion

        /// <summary>
        /// Entries are found by UShop key equality; shared by all threads and touched only under
        /// CacheLocker.
        /// </summary>
        private static readonly Dictionary<UShop, UEinstellungenShopCache> Cache = new Dictionary<UShop, UEinstellungenShopCache>();
        private static readonly object CacheLocker = new object();

        /// <summary>
        /// Override of the base-class setting; the static mapping cache in this class does not read
        /// it and uses its own one-minute expiry.
        /// </summary>
        public override TimeSpan CacheLifetime => TimeSpan.FromSeconds(30);

        public UEinstellungenShop() : base(typeof(Columns))
        {
        }

        public override string TableName => "tEinstellungenShop";

        /// <summary>
        /// Returns the cached dictionary instance while it is under a minute old, unless
        /// forceRefresh is set; a null entry or null Mappings counts as expired and is dropped. An
        /// empty result is returned uncached, and on failure the partial dictionary is returned
        /// without being cached.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> GetMappings(DatabaseConnector unicorn, UShop shop, bool forceRefresh = false)
        {
            lock (CacheLocker)
            {
                if (!forceRefresh && Cache.ContainsKey(shop))
                {
                    var cache = Cache[shop];
                    if (cache?.LifeTime > DateTime.Now && cache.Mappings != null)
                    {
                        return cache.Mappings;
                    }
                    else
                    {
                        Cache.Remove(shop);
                    }
                }

                var mappings = new Dictionary<string, Dictionary<string, string>>();

                try
                {
                    var settings = unicorn.Select<UEinstellungenShop>()
                        .Where(Columns.ShopId, shop.Id)
                        .WhereRaw(Columns.Group, "is not null")
                        .WhereRaw(Columns.Key, "is not null")
                        .Execute();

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
                            // Values that fail HasContent are put in the dictionary as
                            // string.Empty instead of the stored value.
                            var value = setting.Value.HasContent() ? setting.Value : string.Empty;

                            // The first row read for a group/key pair wins; later duplicate rows
                            // are ignored.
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
                            Log.Warning(ex);
                        }
                    }

                    // Only when a Settings group was loaded, its ValidatorChecksum entry is set to
                    // the shop id as text, replacing any stored value; for shop id 42 it becomes
                    // "42". This entry exists only in the dictionary and is not written to the
                    // database here.
                    if (mappings.ContainsKey("Settings"))
                    {
                        mappings["Settings"]["ValidatorChecksum"] = shop.Id.ToString();
                    }

                    if (!Cache.ContainsKey(shop))
                    {
                        Cache.Add(shop, new UEinstellungenShopCache());
                    }

                    // Cached for one minute of local time, matching the DateTime.Now check above.
                    Cache[shop].LifeTime = DateTime.Now.AddMinutes(1);
                    Cache[shop].Mappings = mappings;
                }
                catch (InvalidOperationException ex)
                {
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
        /// Setzen von shopspezifischen Einstellungen
        /// </summary>
        /// <param name="unicorn"></param>
        /// <param name="user"></param>
        /// <param name="shop"></param>
        /// <param name="mappings"></param>
        /// <param name="allowDelete">Keys die in DB vorhanden aber unser Mapping nicht, löschen ?</param>
        /// <param name="forceRefresh"></param>
        public static void SetMappings(DatabaseConnector unicorn, string user, UShop shop, Dictionary<string, Dictionary<string, string>> mappings, bool allowDelete, bool forceRefresh = false)
        {
            // Both try blocks log and swallow every failure, so the caller gets no error and the
            // cache entry may stay as it was.
            try
            {
                lock (CacheLocker)
                {
                    try
                    {
                        // GetMappings takes the same lock again on this thread, which is allowed;
                        // its result, fresh if forceRefresh is set, is the old state compared
                        // against mappings.
                        GetMappings(unicorn, shop, forceRefresh).ForEachChangedValue(mappings, (group, key, oldValue, newValue) =>
                        {
                            var settings = new List<UEinstellungenShop>();

                            foreach (var setting in unicorn.Select<UEinstellungenShop>()
                                .Where(Columns.ShopId, shop.Id)
                                .Where(Columns.Group, group)
                                .Where(Columns.Key, key)
                                .Execute())
                            {
                                // The query result is narrowed again with string.Equals, an
                                // ordinal case-sensitive comparison, so only rows whose group and
                                // key match exactly receive the new value.
                                if (setting.Group.Equals(group) && setting.Key.Equals(key))
                                {
                                    settings.Add(setting);
                                }
                            }

                            // With no exact match, a new row with shop id, group and key is
                            // created, and it is saved with the new value below.
                            if (settings.Count == 0)
                            {
                                settings.Add(new UEinstellungenShop
                                {
                                    ShopId = (int)shop.Id,
                                    Group = group,
                                    Key = key
                                });
                            }

                            foreach (var setting in settings)
                            {
                                setting.Value = newValue;

                                // Each save is tried on its own; a failing row is logged and the
                                // loop goes on.
                                try
                                {
                                    unicorn.Save(setting);
                                    Log.Verbose("User {0}, {1}({2}): Set {3} from {4} to {5}", user, shop.Marketplace, shop.Name, key, oldValue, newValue);
                                }
                                catch (Exception ex)
                                {
                                    Log.Warning(ex);
                                }
                            }
                        }, (group, key) =>
                        {
                            // With allowDelete false, keys missing from the wanted mappings stay
                            // in the database and so reappear in the rebuilt cache.
                            if (allowDelete)
                            {
                                unicorn.Delete<UEinstellungenShop>()
                                    .Where(Columns.ShopId, shop.Id)
                                    .Where(Columns.Group, group)
                                    .Where(Columns.Key, key).Execute();

                                Log.Verbose("User {0}, {1}({2}): Delete {3}", user, shop.Marketplace, shop.Name, key);
                            }
                        });

                        // The cache is rebuilt from the rows now stored, keeping the first row per
                        // group and key. Unlike GetMappings, values are kept as read, without the
                        // empty-string substitution or the ValidatorChecksum entry, until the
                        // entry expires or is refreshed.
                        var updateMappings = unicorn.Select<UEinstellungenShop>()
                            .Where(Columns.ShopId, shop.Id)
                            .WhereRaw(Columns.Group, "is not null")
                            .WhereRaw(Columns.Key, "is not null")
                            .Execute();

                        mappings = new Dictionary<string, Dictionary<string, string>>();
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

                        // The old entry is replaced by a fresh one that is valid for one minute.
                        if (Cache.ContainsKey(shop))
                        {
                            Cache.Remove(shop);
                        }

                        Cache.Add(shop, new UEinstellungenShopCache
                        {
                            LifeTime = DateTime.Now.AddMinutes(1),
                            Mappings = mappings
                        });
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex);
                    }
                }
            }
            catch (InvalidOperationException ex)
            {
                Log.Warning(ex);
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Deletes every row for which a row with a lower kId has the same shop, group, key and
        /// value, so the lowest kId of each identical set survives: of rows 5, 9 and 12 that are
        /// alike, 9 and 12 go. Rows that share a key but differ in value all stay. SQL equality
        /// with NULL is never true, so rows with a NULL in any compared column are kept. The static
        /// cache is not touched, and failures are logged, not thrown.
        /// </summary>
        public static void DeleteDuplicates(DatabaseConnector unicorn)
        {
            try
            {
                unicorn.Execute(@"DELETE FROM tEinstellungenShop WHERE kId IN (
SELECT T1.kId FROM tEinstellungenShop T1, tEinstellungenShop T2 WHERE 
T1.kShopId = T2.kShopId AND 
T1.cGroup = T2.cGroup AND 
T1.cKey = T2.cKey AND 
CAST(T1.cValue AS VARCHAR(MAX)) = CAST(T2.cValue AS VARCHAR(MAX)) AND 
T1.kId > T2.kId )");
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        private class UEinstellungenShopCache
        {
            public DateTime LifeTime { get; set; }
            public Dictionary<string, Dictionary<string, string>> Mappings { get; set; }
        }
    }
}

using System;
using System.Collections.Concurrent;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;

namespace Draderel.Marketplace
{
    /// <summary>
    /// What the marketplace holds of an article, per shop and ERP id, as the connectors last saw it: set after an
    /// upload, removed after a delete, filled by a lookup. A lookup is asked of the marketplace only when nothing is
    /// cached (or only "not there" and the caller wants a fresh look) or the entry is older than Lifetime.
    /// </summary>
    public static class MarketplaceCache
    {
        public static TimeSpan Lifetime { get; set; } = TimeSpan.FromMinutes(60);

        private sealed class Entry
        {
            public Artikel Artikel;
            public DateTime Time;
        }

        private static readonly ConcurrentDictionary<Tuple<long, long>, Entry> Cache = new ConcurrentDictionary<Tuple<long, long>, Entry>();

        private static Tuple<long, long> Key(UShop shop, Artikel artikel)
        {
            return Tuple.Create(shop?.Id ?? 0, artikel?.WawiId ?? 0);
        }

        public static void AddOrUpdateArtikelToCache(UShop shop, Artikel artikel)
        {
            if (artikel == null)
                return;
            Cache[Key(shop, artikel)] = new Entry { Artikel = artikel, Time = DateTime.Now };
        }

        public static void DeleteArtikelFromCache(UShop shop, Artikel artikel)
        {
            if (artikel == null)
                return;
            Cache.TryRemove(Key(shop, artikel), out _);
        }

        /// <summary>
        /// The cached article, else the one getArtikel returns (cached, also when it is null: "not there"). With
        /// callFunctionIfArtikelIsNull a cached "not there" is asked again.
        /// </summary>
        public static Artikel GetArtikelWithCache(Func<Artikel> getArtikel, UShop shop, Artikel artikel, bool callFunctionIfArtikelIsNull = false)
        {
            var key = Key(shop, artikel);
            if (Cache.TryGetValue(key, out var entry) && DateTime.Now - entry.Time < Lifetime
                && (entry.Artikel != null || !callFunctionIfArtikelIsNull))
            {
                return entry.Artikel;
            }

            var result = getArtikel();
            Cache[key] = new Entry { Artikel = result, Time = DateTime.Now };
            return result;
        }
    }
}

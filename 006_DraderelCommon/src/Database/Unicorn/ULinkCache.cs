/*
 * Remembers, per URL, whether it was last seen online, its JtlShop flag and until when that answer
 * counts, in tLinkCache plus a process-wide in-memory bag. AddUrl records a check result: it
 * creates a row, or updates an existing one only when the state changed or the expiry date
 * qualifies for a refresh. IsOnline and IsJtlShop return the stored answer while it is unexpired,
 * and null otherwise. All three go through Find, which searches the bag before the database.
 * Objects in the bag are shared and are changed in place by later AddUrl calls.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Database.Unicorn
{
    /// <summary>
    /// `unicorn`.`tLinkCache`
    /// 
    /// </summary>
    [Serializable]
    public class ULinkCache : UnicornTable
    {
        #region Models

        /// <summary>
        /// `unicorn`.`tLinkCache`
        /// </summary>
        public enum Columns
        {
            ID,
            Url,
            Online,
            ValidTill,
            JtlShop
        }

        public ULinkCache() : base(typeof(Columns))
        {
        }

        /// <summary>
        /// Set by Find when the object came from the in-memory bag. AddUrl checks it so that an
        /// object already in the bag is not added again.
        /// </summary>
        private bool GotFromCache;

        #endregion Models
        public override string TableName => "tLinkCache";
        public override TimeSpan CacheLifetime => TimeSpan.FromMinutes(60);

        public string Url { get => (string)this[Columns.Url]; set => this[Columns.Url] = value; }
        public bool Online { get => (this[Columns.Online] as bool?) ?? default; set => this[Columns.Online] = value; }
        public DateTime ValidTill { get => (DateTime)this[Columns.ValidTill]; set => this[Columns.ValidTill] = value; }
        public bool JtlShop { get => (this[Columns.JtlShop] as bool?) ?? default; set => this[Columns.JtlShop] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn(Columns.ID, "kId");
            RegisterColumn(Columns.Url, "cUrl");
            RegisterColumn(Columns.Online, "bOnline");
            RegisterColumn(Columns.ValidTill, "dValidTill");
            RegisterColumn(Columns.JtlShop, "bJtlShop");
        }


        #region Static Methods

        /// <summary>
        /// Validity periods in days: an online result counts for 30 days, an offline one for 1.
        /// </summary>
        static int additionDaysOnOnline = 30;
        static int additionDaysOnOffline = 1;



        /// <summary>
        /// Process-wide cache. Entries are only ever added here, never removed, and lookups scan it
        /// linearly by exact Url.
        /// </summary>
        private static readonly ConcurrentBag<ULinkCache> uLinkCacheBag = new ConcurrentBag<ULinkCache>();

        /// <summary>
        /// Returns null for an empty url. A bag hit is flagged and returned as is, without any
        /// expiry check. On a miss, unless alsoSearchOnDatabase is false, the first row with this
        /// exact Url is loaded through the base class's CachedExecuteFirst.
        /// </summary>
        private static ULinkCache Find(DatabaseConnector unicorn, string url, bool alsoSearchOnDatabase = true)
        {
            if (url.IsNullOrEmpty())
                return null;

            var cachedValue = uLinkCacheBag.FirstOrDefault(x => x.Url == url);
            if (cachedValue != null)
            {
                cachedValue.GotFromCache = true;
                return cachedValue;
            }

            if (!alsoSearchOnDatabase)
                return null;

            var selectAction = unicorn.Select<ULinkCache>()
                                              .Where(Columns.Url, url);

            var result = CachedExecuteFirst(unicorn, selectAction);
            return result;
        }

        public static void AddUrl(string url, bool online)
        {
            // Opens a connection for this call only and disposes it afterwards.
            using (var unicorn = new DatabaseConnector(new UnicornLogin()))
            {
                AddUrl(unicorn, url, online);
            }
        }

        /// <summary>
        /// Ignores empty URLs and URLs that HtmlUtils.validateURL rejects. A new URL gets a row and
        /// a bag entry with the online or offline validity, and a null isJtlShop stores false. For
        /// a known URL, the row is written only when something changed; a null isJtlShop leaves the
        /// stored flag as it is.
        /// </summary>
        public static void AddUrl(DatabaseConnector unicorn, string url, bool online, bool? isJtlShop = null)
        {
            if (url.IsNullOrEmpty())
                return;

            if (!HtmlUtils.validateURL(url))
                return;

            try
            {
                var stored = Find(unicorn, url);
                if (stored != null)
                {
                    var update = false;
                    if (stored.Online != online)
                    {
                        update = true;
                        stored.Online = online;
                    }

                    if (isJtlShop != null && stored.JtlShop != isJtlShop.Value)
                    {
                        update = true;
                        stored.JtlShop = isJtlShop.Value;
                    }

                    // The validity the current result would earn: now plus 30 days when online,
                    // now plus 1 day when offline.
                    var newValidTill = DateTime.Now.AddDays(online ? additionDaysOnOnline : additionDaysOnOffline);
                    if (update)
                    {
                        // There was a change in Online .. change ValidTill for everything
                        stored.ValidTill = newValidTill;
                    }
                    else if (online)
                    {
                        // As written, the second clause holds whenever the new date is before the
                        // stored date plus 15 days. Example: a stored date of now+30 with a new
                        // date of now+30 gives true and refreshes the row. A stored date of now+10
                        // with a new date of now+30 fails both clauses and leaves the row.
                        if (newValidTill < stored.ValidTill.AddDays(-15) || stored.ValidTill.AddDays(15) > newValidTill)
                        {
                            // When the newly calculated ValidTill value is 15 days away from the previous value, update it
                            update = true;
                            stored.ValidTill = newValidTill;
                        }
                    }
                    // if The url is offline, but was reached again 12 hours later, extend the ValidTill
                    else if (newValidTill < stored.ValidTill.AddHours(-12) || stored.ValidTill.AddHours(12) > newValidTill)
                    {
                        // Reached for an unchanged offline result, where the new date is now plus
                        // one day. A stored date that is also now plus one day passes the second
                        // clause and is rewritten.
                        update = true;
                        stored.ValidTill = newValidTill;
                    }

                    if (update)
                    {
                        // Objects taken from the bag were changed in place above, so only an
                        // object loaded from the database needs to be added to the bag after its
                        // update.
                        unicorn.Update(stored).Execute();
                        try
                        {
                            if (!stored.GotFromCache)
                                uLinkCacheBag.Add(stored);
                        }
                        catch (Exception)
                        {
                        }
                    }

                }
                else
                {
                    // New link
                    var newLink = new ULinkCache
                    {
                        Url = url,
                        Online = online,
                        ValidTill = DateTime.Now.AddDays(online ? additionDaysOnOnline : additionDaysOnOffline),
                        JtlShop = isJtlShop ?? false
                    };

                    stored = newLink;

                    // The insert runs before the bag add, so a failed insert goes to the outer
                    // catch and leaves the bag unchanged.
                    unicorn.Insert(newLink);
                    try
                    {
                        uLinkCacheBag.Add(newLink);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        public static bool? IsOnline(string url)
        {
            using (var unicorn = new DatabaseConnector(new UnicornLogin()))
            {
                return IsOnline(unicorn, url);
            }
        }

        /// <summary>
        /// Returns the stored Online flag only while ValidTill is now or later. An empty or invalid
        /// URL, no entry, an expired entry or any exception gives null, meaning unknown. For
        /// example, a URL stored as offline at 09:00 today keeps answering false until 09:00
        /// tomorrow.
        /// </summary>
        public static bool? IsOnline(DatabaseConnector unicorn, string url)
        {
            if (url.IsNullOrEmpty())
                return null;

            if (!HtmlUtils.validateURL(url))
                return null;

            try
            {
                var stored = Find(unicorn, url);
                if (stored != null && stored.ValidTill >= DateTime.Now)
                    return stored.Online;
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            return null;
        }

        /// <summary>
        /// Follows the same rules as IsOnline but returns the JtlShop flag; the stored online state
        /// has no influence on the result.
        /// </summary>
        public static bool? IsJtlShop(DatabaseConnector unicorn, string url)
        {
            if (url.IsNullOrEmpty())
                return null;

            if (!HtmlUtils.validateURL(url))
                return null;

            try
            {
                var stored = Find(unicorn, url);
                if (stored != null && stored.ValidTill >= DateTime.Now)
                    return stored.JtlShop;
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            return null;
        }

        #endregion Static Methods
    }
}

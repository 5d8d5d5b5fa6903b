/*
 * Maps content hashes, and optionally a picture id with a size, to an uploaded file's link and its
 * expiry date, in tStorage plus a process-wide in-memory bag. AddUrl derives a type from the
 * extension, updates the rows FindAll returns and then inserts a new row, adding objects to the
 * bag. GetUrl looks a link up by hash, or by picture id and size, and returns it only while
 * unexpired, otherwise an empty string. Every lookup tries the bag before the database.
 * DeleteDuplicates keeps one row per hash and then swaps in an empty bag.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Database.Unicorn
{

    /// <summary>
    /// `unicorn`.`tStorage`
    /// 
    /// </summary>
    [Serializable]
    public class UStorage : UnicornTable
    {
        #region Models

        /// <summary>
        /// `unicorn`.`tStorage`
        /// </summary>
        public enum Columns
        {
            ID,
            Hash,
            Link,
            Type,
            ValidTill,
            WawiPicId,
            Size
        }

        public UStorage() : base(typeof(Columns))
        {
        }

        /// <summary>
        /// Set on objects taken from the bag by either Find overload or FindAll; AddUrl checks it
        /// after updating a row.
        /// </summary>
        private bool _gotFromCache;

        #endregion Models
        public override string TableName => "tStorage";
        public string Hash { get => (string)this[Columns.Hash]; set => this[Columns.Hash] = value; }
        public string Link { get => (string)this[Columns.Link]; set => this[Columns.Link] = value; }
        public string Type { get => (string)this[Columns.Type]; set => this[Columns.Type] = value; }
        /// <summary>
        /// Nullable: a missing expiry date makes GetUrl treat the link as unusable.
        /// </summary>
        public DateTime? ValidTill { get => (DateTime?)this[Columns.ValidTill]; set => this[Columns.ValidTill] = value; }
        public long WawiPicId { get => GetValue<long>(Columns.WawiPicId); set => this[Columns.WawiPicId] = value; }
        public long Size { get => GetValue<long>(Columns.Size); set => this[Columns.Size] = value; }


        protected override void RegisterColumns()
        {
            RegisterColumn(Columns.ID, "kId");
            RegisterColumn(Columns.Hash, "cHash");
            RegisterColumn(Columns.Link, "cLink");
            RegisterColumn(Columns.Type, "cType");
            RegisterColumn(Columns.ValidTill, "dValidTill");
            RegisterColumn(Columns.WawiPicId, "kWawiPicId");
            RegisterColumn(Columns.Size, "kSize");
        }

		/// <summary>
		/// The subquery picks every row that has another row with the same cHash and a smaller kId,
		/// so the row with the lowest kId per hash survives. For kIds 4, 7 and 9 sharing one hash,
		/// 7 and 9 are removed. Rows with a null cHash never compare equal and are kept. The bag is
		/// cleared even when the delete fails.
		/// </summary>
		public static void DeleteDuplicates(DatabaseConnector unicorn)
		{
            try
            {
                unicorn.Execute(@"DELETE FROM tStorage WHERE kId IN
(
    SELECT T1.kId FROM tStorage T1, tStorage T2
    WHERE T1.cHash = T2.cHash AND T1.kId > T2.kId
) ");
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            ClearCacheBag();
        }


		#region Static Methods

		private static void ClearCacheBag()
        {
            // Replaces the whole bag atomically rather than emptying it in place; a thread already
            // enumerating the old bag finishes on that instance.
            Interlocked.Exchange(ref _uStorageCacheBag, new ConcurrentBag<UStorage>());
        }
		/// <summary>
		/// Only AddUrl adds to this bag and only ClearCacheBag resets it; lookups scan it linearly.
		/// </summary>
		private static ConcurrentBag<UStorage> _uStorageCacheBag = new ConcurrentBag<UStorage>();
        /// <summary>
        /// A bag hit by Hash is returned flagged and without an expiry check. Otherwise only Link
        /// and ValidTill are loaded from the first row with this hash, so the other properties of
        /// the result are not filled from that row.
        /// </summary>
        private static UStorage Find(DatabaseConnector unicorn, string hash, bool alsoSearchOnDatabase = true)
        {
            if (hash.IsNullOrEmpty())
                return null;

            var cachedValue = _uStorageCacheBag.FirstOrDefault(x => x.Hash == hash);
            if (cachedValue != null)
            {
                cachedValue._gotFromCache = true;
                return cachedValue;
            }

            if (!alsoSearchOnDatabase)
                return null;

            var selectAction = unicorn.Select<UStorage>()
                                              .ExplicitColumns(Columns.Link, Columns.ValidTill)
                                              .Where(Columns.Hash, hash);

            var result = CachedExecuteFirst(unicorn, selectAction);
            return result;
        }

        /// <summary>
        /// Works like the hash lookup but is keyed on picture id and size together. If either is
        /// zero or negative, it returns null before any lookup; for example, picture 12 with size 0
        /// finds nothing.
        /// </summary>
        private static UStorage Find(DatabaseConnector unicorn, long wawiPicId, long size, bool alsoSearchOnDatabase = true)
        {
            if (wawiPicId <= 0 || size <= 0)
                return null;

            var cachedValue = _uStorageCacheBag.FirstOrDefault(x => x.WawiPicId == wawiPicId && x.Size == size);
            if (cachedValue != null)
            {
                cachedValue._gotFromCache = true;
                return cachedValue;
            }

            if (!alsoSearchOnDatabase)
                return null;

            var selectAction = unicorn.Select<UStorage>()
                                              .ExplicitColumns(Columns.Link, Columns.ValidTill)
                                              .Where(Columns.WawiPicId, wawiPicId)
                                              .Where(Columns.Size, size);

            var result = CachedExecuteFirst(unicorn, selectAction);
            return result;
        }

        /// <summary>
        /// Returns every object whose hash and type equal the template's, also requiring equal
        /// picture id and size where the template's values are positive. If the bag holds any
        /// match, only those are returned and the database is not queried, so rows that exist only
        /// in the database are left out. Otherwise the same filters go to the database via
        /// CachedExecute. A null template, or a bag miss with alsoSearchOnDatabase false, returns
        /// null.
        /// </summary>
        private static List<UStorage> FindAll(DatabaseConnector unicorn, UStorage uStorage, bool alsoSearchOnDatabase = true)
        {
            if (uStorage == null)
                return null;

            Func<UStorage, bool> matching = candidate =>
            {

                if (candidate.Hash != uStorage.Hash) return false;
                if (candidate.Type != uStorage.Type) return false;

                if (uStorage.WawiPicId > 0 && candidate.WawiPicId != uStorage.WawiPicId)
                    return false;

                if (uStorage.Size > 0 && candidate.Size != uStorage.Size)
                    return false;

                return true;
            };
            var cachedValues = _uStorageCacheBag.Where(matching).ToList();
            if (cachedValues.Count > 0)
            {
                foreach (UStorage x in cachedValues)
                    x._gotFromCache = true;

                return cachedValues;
            }

            if (!alsoSearchOnDatabase)
                return null;


            var selectAction = unicorn.Select<UStorage>()
                                      .Where(Columns.Hash, uStorage.Hash)
                                      .Where(Columns.Type, uStorage.Type);


            if (uStorage.WawiPicId > 0)
                selectAction.Where(Columns.WawiPicId, uStorage.WawiPicId);

            if (uStorage.Size > 0)
                selectAction.Where(Columns.Size, uStorage.Size);

            var result = CachedExecute(unicorn, selectAction);
            return result;
        }

        /// <summary>
        /// An empty string, never null, stands for no usable link: an empty hash, no entry, an
        /// empty link, a missing ValidTill or a ValidTill already past. For example, a link stored
        /// with ValidTill yesterday returns empty.
        /// </summary>
        public static string GetUrl(DatabaseConnector unicorn, string hash)
        {
            if (hash.IsNullOrEmpty())
                return string.Empty;

            var stored = Find(unicorn, hash);
            if (stored == null)
                return string.Empty;

            if (stored.Link.IsNullOrEmpty())
                return string.Empty;
            if (!stored.ValidTill.HasValue || stored.ValidTill.Value < DateTime.Now)
                return string.Empty;

            return stored.Link;
        }

        /// <summary>
        /// Same result rules, keyed on picture id and size; both must be positive.
        /// </summary>
        public static string GetUrl(DatabaseConnector unicorn, long wawiPicId, long size)
        {
            if (wawiPicId <= 0 || size <= 0)
                return string.Empty;

            var stored = Find(unicorn, wawiPicId, size);
            if (stored == null)
                return string.Empty;

            if (stored.Link.IsNullOrEmpty())
                return string.Empty;
            if (!stored.ValidTill.HasValue || stored.ValidTill.Value < DateTime.Now)
                return string.Empty;

            return stored.Link;
        }
        /// <summary>
        /// Months of validity given to each link written by AddUrl, counted from the moment of the
        /// call.
        /// </summary>
        private const int VALIDMONTHS = 3;


        /// <summary>
        /// Adds an Url to the cache
        /// </summary>
        /// <param name="unicorn">Database connector</param>
        /// <param name="url">The url that should be cached (upload destination)</param>
        /// <param name="hash">The hash identifying the content</param>
        /// <param name="extension">The extension of the ressource (with or without .)</param>
        /// <param name="wawiPicId">The object this url belongs to (e.g.: Picture in wawi with id xyz)</param>
        /// <param name="size">Size of the file</param>
        public static void AddUrl(DatabaseConnector unicorn, string url, string hash, string extension, long wawiPicId = 0, long size = 0)
        {
            // An empty url or hash returns without writing anything.
            if (url.IsNullOrEmpty())
                return;

            if (hash.IsNullOrEmpty())
                return;

            // Without an extension the type stays image.
            var type = "image";
            if (extension.HasContent())
            {
                // Matching is exact and case-sensitive, so ".JPG" or "pdf" reach the default
                // branch and become image. The type is part of FindAll's key, so the same hash
                // stored once as csv and once as xml gives separate rows.
                switch (extension)
                {
                    case ".jpg":
                    case ".jpeg":
                    case ".png":
                    case ".gif":
                    case ".bmp":
                    case ".tiff":
                    case ".tif":
                    case "jpg":
                    case "jpeg":
                    case "png":
                    case "gif":
                    case "bmp":
                    case "tiff":
                    case "tif":
                        type = "image";
                        break;

                    case ".csv":
                    case "csv":
                        type = "csv";
                        break;

                    case ".txt":
                    case "txt":
                        type = "txt";
                        break;
                    
                    case ".xml":
                    case "xml":
                        type = "xml";
                        break;
                    
                    case ".html":
                    case "html":
                    case ".htm":
                    case "htm":
                        // HTML files are stored with the type errorreport.
                        type = "errorreport";
                        break;
                    default:
                        type = "image";
                        break;
                }
            }

            var validTill = DateTime.Now.AddMonths(VALIDMONTHS);

            // Serves both as the FindAll template and as the row to insert. Picture id and size
            // are set only when positive, so FindAll filters on them only in that case.
            var uStorage = new UStorage
            {
                Link = url.Trim(),
                Hash = hash,
                Type = type,
                ValidTill = validTill
            };

            if (wawiPicId > 0)
                uStorage.WawiPicId = wawiPicId;
            if (size > 0)
                uStorage.Size = size;

            var stored = FindAll(unicorn, uStorage);
            if (stored != null && stored.Count > 0)
            {
                foreach (var existing in stored)
                {
                    // Each matching row gets the new link and the fresh expiry date.
                    existing.Link = url.Trim();
                    existing.ValidTill = validTill;

                    if (wawiPicId > 0)
                        existing.WawiPicId = wawiPicId;
                    if (size > 0)
                        existing.Size = size;

                    try
                    {
                        // Each row is updated on its own; a failure is logged and the loop
                        // continues with the next row.
                        unicorn.Update(existing).Execute();
                        if (!existing._gotFromCache)
                            _uStorageCacheBag.Add(uStorage);
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }
                }
            }

            // This insert runs whether or not rows were updated above, so repeated calls for one
            // hash add rows that DeleteDuplicates reduces to the lowest kId. The bag add follows
            // the insert, so a failed insert leaves the bag unchanged.
            try
            {
                unicorn.Insert(uStorage);
                _uStorageCacheBag.Add(uStorage);
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        #endregion Static Methods
    }
}

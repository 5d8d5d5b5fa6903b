/*
 * Records, per shop, article and variant ids with a deletion time in the tDeletedObjects table,
 * and answers whether such a record is younger than one day. InsertManually writes or refreshes
 * the row for an article, WasUploadedOnLastDay looks it up within a 24-hour window,
 * ClearOldEntries removes rows past that window, and GetAllIdsByShop lists a shop's id pairs. The
 * lookups and the insert share one static lock, so inside one process a check cannot run between
 * another thread's select and save. Every method except GetAllIdsByShop catches exceptions, logs a
 * warning and returns a neutral value.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Logging;

namespace Draderel.Common.Database.Unicorn
{
    /// <summary>
    /// `unicorn`.`tDeletedObjects`
    /// 
    /// </summary>
    [Serializable]
    public class UDeletedObjects : UnicornTable
    {
        /// <summary>
        /// Text stored in cType to tell article rows from variant rows; the lookups and the insert
        /// filter on it, so a row written with one type never answers a query for the other.
        /// </summary>
        private const string TYPE_ARTIKEL = "Artikel";
        private const string TYPE_VAKOARTIKEL = "VakoArtikel";
        #region Models

        /// <summary>
        /// `unicorn`.`tDeletedObjects`
        /// </summary>
        public override string TableName => "tDeletedObjects";

        /// <summary>
        /// Logical column keys: RegisterColumns binds each one to its database column name, and the
        /// property accessors index the row by them.
        /// </summary>
        private enum Columns
        {
            ID,
            ShopId,
            Playground,
            Type,
            WawiArtId,
            SubWawiArtId,
            SubSubWawiArtId,
            DeletionDate
        }

        public UDeletedObjects() : base(typeof(Columns))
        {
        }

        public long ShopId { get => GetValue<long>(Columns.ShopId); set => this[Columns.ShopId] = value; }
        /// <summary>
        /// A null or non-boolean stored value reads as false rather than throwing.
        /// </summary>
        public bool Playground { get => (this[Columns.Playground] as bool?) ?? default; set => this[Columns.Playground] = value; }
        public string Type { get => (string)this[Columns.Type]; set => this[Columns.Type] = value; }
        public long WawiArtId { get => GetValue<long>(Columns.WawiArtId); set => this[Columns.WawiArtId] = value; }
        public long SubWawiArtId { get => GetValue<long>(Columns.SubWawiArtId); set => this[Columns.SubWawiArtId] = value; }
        public long SubSubWawiArtId { get => GetValue<long>(Columns.SubSubWawiArtId); set => this[Columns.SubSubWawiArtId] = value; }
        public DateTime DeletionDate { get => (DateTime)this[Columns.DeletionDate]; set => this[Columns.DeletionDate] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn(Columns.ID, "kId");
            RegisterColumn(Columns.ShopId, "kShopId");
            RegisterColumn(Columns.Playground, "bPlayground");
            RegisterColumn(Columns.Type, "cType");
            RegisterColumn(Columns.WawiArtId, "kWawiArtId");
            RegisterColumn(Columns.SubWawiArtId, "kSubWawiArtId");
            RegisterColumn(Columns.SubSubWawiArtId, "kSubSubWawiArtId");
            RegisterColumn(Columns.DeletionDate, "dDeletionDate");
        }

        #endregion Models


        #region Methods

        /// <summary>
        /// Removes every row whose deletion date is more than 24 hours before the database server's
        /// current time. Because the cutoff uses GETDATE on the server, it follows the server
        /// clock. A failure is only logged.
        /// </summary>
        public static void ClearOldEntries(DatabaseConnector unicorn)
        {
            try
            {
                unicorn.Execute($"DELETE FROM {new UDeletedObjects().TableName} WHERE dDeletionDate < DATEADD(day, -1, GETDATE())");
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Shared by both WasUploadedOnLastDay overloads and InsertManually. Being static, it
        /// serialises these calls across all instances, but only within this process and not across
        /// processes.
        /// </summary>
        private static readonly object locker = new object();

        /// <summary>
        /// True when a row of type Artikel exists for this shop, article id and sub id whose
        /// deletion date is later than 24 hours before the server's current time. For example, a
        /// row stamped at 10:00 yesterday is found until 10:00 today by server time. Any exception
        /// yields false, the same answer as finding no row.
        /// </summary>
        public static bool WasUploadedOnLastDay(DatabaseConnector unicorn, UShop uShop, UArtikel uArtikel)
        {
            try
            {
                lock (locker)
                {
                    UDeletedObjects stored = unicorn.Select<UDeletedObjects>()
                                                    .Where(Columns.ShopId, uShop.Id)
                                                    .Where(Columns.Type, TYPE_ARTIKEL)
                                                    .Where(Columns.WawiArtId, uArtikel.WawiArtId)
                                                    .Where(Columns.SubWawiArtId, uArtikel.SubWawiArtId)
                                                    .WhereRaw(Columns.DeletionDate, "> DATEADD(day, -1, GETDATE())")
                                                    .ExecuteFirst();
                    return stored != null;
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                return false;
            }
        }

        /// <summary>
        /// Same check for variants. It uses the variant type text and adds the sub-sub id as a
        /// further filter, so an article row with the same two ids never matches.
        /// </summary>
        public static bool WasUploadedOnLastDay(DatabaseConnector unicorn, UShop uShop, UVariant uVariant)
        {
            try
            {
                lock (locker)
                {
                    UDeletedObjects stored = unicorn.Select<UDeletedObjects>()
                                                    .Where(Columns.ShopId, uShop.Id)
                                                    .Where(Columns.Type, TYPE_VAKOARTIKEL)
                                                    .Where(Columns.WawiArtId, uVariant.WawiArtId)
                                                    .Where(Columns.SubWawiArtId, uVariant.SubWawiArtId)
                                                    .Where(Columns.SubSubWawiArtId, uVariant.SubSubWawiArtId)
                                                    .WhereRaw(Columns.DeletionDate, "> DATEADD(day, -1, GETDATE())")
                                                    .ExecuteFirst();
                    return stored != null;
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                return false;
            }
        }

        /// <summary>
        /// Upsert keyed by shop, type Artikel, article id and sub id. The first matching row is
        /// reused, otherwise a new one is built; either way its deletion date is set to now and
        /// saved. The date comes from the application's clock, while the age checks compare against
        /// the database server's GETDATE. Playground is not set here.
        /// </summary>
        public static void InsertManually(DatabaseConnector unicorn, UShop uShop, UArtikel uArtikel)
        {
            try
            {
                lock (locker)
                {
                    UDeletedObjects storage = unicorn.Select<UDeletedObjects>()
                                                 .Where(Columns.ShopId, uShop.Id)
                                                 .Where(Columns.Type, TYPE_ARTIKEL)
                                                 .Where(Columns.WawiArtId, uArtikel.WawiArtId)
                                                 .Where(Columns.SubWawiArtId, uArtikel.SubWawiArtId)
                                                 .ExecuteFirst()
                                             ?? new UDeletedObjects
                                             {
                                                 ShopId = uShop.Id,
                                                 Type = TYPE_ARTIKEL,
                                                 WawiArtId = uArtikel.WawiArtId,
                                                 SubWawiArtId = uArtikel.SubWawiArtId,
                                             };
                    // Refreshing the date on an existing row restarts its one-day window in
                    // WasUploadedOnLastDay and delays its removal by ClearOldEntries.
                    storage.DeletionDate = DateTime.Now;

                    unicorn.Save(storage);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Returns the article and sub id pairs of every row for the shop, with no type or age
        /// filter, so variant rows appear too, without their sub-sub id. Only the two id columns
        /// are loaded. It takes no lock and has no try/catch, so database errors reach the caller.
        /// </summary>
        public static List<(long WawiArtId, long SubWawiArtId)> GetAllIdsByShop(DatabaseConnector uniDb, long shopId)
        {
            return uniDb.Select<UDeletedObjects>()
                        .ExplicitColumns(Columns.WawiArtId, Columns.SubWawiArtId)
                        .Where(Columns.ShopId, shopId)
                        .Execute()
                        .ConvertAll(x => (x.WawiArtId, x.SubWawiArtId));
        }

        #endregion Methods
    }
}

/*
 * Keeps a per-shop queue of pending article and variant deletions in tDeletionQueue; each row
 * carries the marketplace article id and two option texts copied from the article or variant.
 * InsertManually adds or refreshes a row keyed by shop, type text and two ids, DeleteManually
 * removes all rows for such a key, Delete removes rows by kId, Get reads a shop's queue, and
 * CleanUp drops rows added before midnight seven days ago. The keyed insert and delete methods
 * share one static lock so their steps don't interleave within one process. Every method but Get
 * logs failures as warnings instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Logging;

namespace Draderel.Common.Database.Unicorn
{
    /// <summary>
    /// `unicorn`.`tDeletionQueue`
    /// 
    /// </summary>
    [Serializable]
    public class UDeletionQueue : UnicornTable
    {
        /// <summary>
        /// Each keyed operation filters on one of these texts, so article and variant rows with
        /// equal ids stay separate entries.
        /// </summary>
        private const string TYPE_ARTIKEL = "Artikel";
        private const string TYPE_VAKOARTIKEL = "VakoArtikel";
        #region Models

        /// <summary>
        /// `unicorn`.`tDeletionQueue`
        /// </summary>
        public override string TableName => "tDeletionQueue";
        public override bool AllowCaching => false;

        private enum Columns
        {
            ID,
            UnicornShopId,
            Type,
            WawiId,
            SubWawiId,
            MarketplaceShopId,
            Option1,
            Option2,
            AddedToQueue
        }

        public UDeletionQueue() : base(typeof(Columns))
        {
        }


        /// <summary>
        /// Holds UShop.Id in kShopId and is set only inside this class. It is distinct from
        /// MarketplaceShopId, which maps cShopId and receives the article's ShopArtId.
        /// </summary>
        private long UnicornShopId { get => GetValue<long>(Columns.UnicornShopId); set => this[Columns.UnicornShopId] = value; }
        public string Type { get => (string)this[Columns.Type]; set => this[Columns.Type] = value; }
        public long WawiId { get => GetValue<long>(Columns.WawiId); set => this[Columns.WawiId] = value; }
        public long SubWawiId { get => GetValue<long>(Columns.SubWawiId); set => this[Columns.SubWawiId] = value; }
        public string MarketplaceShopId { get => (string)this[Columns.MarketplaceShopId]; set => this[Columns.MarketplaceShopId] = value; }
        public string Option1 { get => (string)this[Columns.Option1]; set => this[Columns.Option1] = value; }
        public string Option2 { get => (string)this[Columns.Option2]; set => this[Columns.Option2] = value; }
        public DateTime AddedToQueue { get => (DateTime)this[Columns.AddedToQueue]; set => this[Columns.AddedToQueue] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn(Columns.ID, "kId");
            RegisterColumn(Columns.UnicornShopId, "kShopId");
            RegisterColumn(Columns.Type, "cType");
            RegisterColumn(Columns.WawiId, "kWawiId");
            RegisterColumn(Columns.SubWawiId, "kSubWawiId");
            RegisterColumn(Columns.MarketplaceShopId, "cShopId");
            RegisterColumn(Columns.Option1, "cOption1");
            RegisterColumn(Columns.Option2, "cOption2");
            RegisterColumn(Columns.AddedToQueue, "dAddedToQueue");
        }

        #endregion Models


        #region Methods

        /// <summary>
        /// Returns the rows whose kShopId equals the shop's Id. An iTop above zero limits the count
        /// through Top, while zero or a negative value returns all rows. No ordering is requested
        /// here, and exceptions propagate to the caller.
        /// </summary>
        public static List<UDeletionQueue> Get(DatabaseConnector unicorn, UShop uShop, int iTop = 0)
        {
            var select = unicorn.Select<UDeletionQueue>().Where(Columns.UnicornShopId, uShop.Id);
            if (iTop > 0)
                select.Top(iTop);
            return select.Execute();
        }

        public static void CleanUp(DatabaseConnector unicorn)
        {
            try
            {
                // datediff(day,7,GETDATE()) counts the days from the date that the integer 7
                // converts to up to today, and dateadd(day,n,0) adds them to the date for 0; the
                // result is today's midnight minus seven days. For example, run at 15:00 on the
                // 20th, the cutoff is 00:00 on the 13th: a row added at 23:00 on the 12th is
                // deleted, and one from 01:00 on the 13th stays.
                unicorn.Execute($"DELETE FROM {new UDeletionQueue().TableName} WHERE dAddedToQueue < dateadd(day,datediff(day,7,GETDATE()),0)");
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Wenn ein Artikel in der Löschwarteschlange auf synchron gesetzt wird, diesen Löschvorgang löschen
        /// </summary>
        public static void Delete(DatabaseConnector unicorn, long kId)
        {
            try
            {
                // Deletes by kId only, ignoring shop and type. An id that matches no row changes
                // nothing.
                unicorn.Delete<UDeletionQueue>().Where(Columns.ID, kId).Execute();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Shared by both InsertManually and both DeleteManually overloads. Being static, it
        /// serialises them per process only; Delete and CleanUp don't take it.
        /// </summary>
        private static readonly object Locker = new object();

        /// <summary>
        /// Upsert keyed by shop, type Artikel and the two ids: an existing row is reused, otherwise
        /// a new one carrying the key fields is built. Either way the marketplace id, both options
        /// and the timestamp are overwritten from the article. A repeated call therefore refreshes
        /// the single row and resets its age for CleanUp instead of adding a second entry.
        /// </summary>
        public static void InsertManually(DatabaseConnector unicorn, UShop uShop, UArtikel uArtikel)
        {
            try
            {
                lock (Locker)
                {
                    UDeletionQueue deletionQueue = unicorn.Select<UDeletionQueue>()
                                                 .Where(Columns.UnicornShopId, uShop.Id)
                                                 .Where(Columns.Type, TYPE_ARTIKEL)
                                                 .Where(Columns.WawiId, uArtikel.WawiArtId)
                                                 .Where(Columns.SubWawiId, uArtikel.SubWawiArtId)
                                                 .ExecuteFirst()
                                             ?? new UDeletionQueue
                                             {
                                                 UnicornShopId = uShop.Id,
                                                 Type = TYPE_ARTIKEL,
                                                 WawiId = uArtikel.WawiArtId,
                                                 SubWawiId = uArtikel.SubWawiArtId,
                                             };
                    deletionQueue.MarketplaceShopId = uArtikel.ShopArtId;
                    deletionQueue.Option1 = uArtikel.Option1;
                    deletionQueue.Option2 = uArtikel.Option2;
                    // Taken from the application's clock, while CleanUp compares this value with
                    // the database server's GETDATE.
                    deletionQueue.AddedToQueue = DateTime.Now;

                    unicorn.Save(deletionQueue);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Variant overload. It writes the variant type text with the same two ids, so it keeps a
        /// row apart from the article overload's row for a given article and sub id.
        /// </summary>
        public static void InsertManually(DatabaseConnector unicorn, UShop uShop, UVariant uVariant)
        {
            try
            {
                lock (Locker)
                {
                    UDeletionQueue deletionQueue = unicorn.Select<UDeletionQueue>()
                                                 .Where(Columns.UnicornShopId, uShop.Id)
                                                 .Where(Columns.Type, TYPE_VAKOARTIKEL)
                                                 .Where(Columns.WawiId, uVariant.WawiArtId)
                                                 .Where(Columns.SubWawiId, uVariant.SubWawiArtId)
                                                 .ExecuteFirst()
                                             ?? new UDeletionQueue
                                             {
                                                 UnicornShopId = uShop.Id,
                                                 Type = TYPE_VAKOARTIKEL,
                                                 WawiId = uVariant.WawiArtId,
                                                 SubWawiId = uVariant.SubWawiArtId,
                                             };
                    deletionQueue.MarketplaceShopId = uVariant.ShopArtId;
                    deletionQueue.Option1 = uVariant.Option1;
                    deletionQueue.Option2 = uVariant.Option2;
                    deletionQueue.AddedToQueue = DateTime.Now;

                    unicorn.Save(deletionQueue);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Removes every queued row for this shop, type Artikel and both ids. If none match,
        /// nothing changes, and variant rows with the same ids are left alone.
        /// </summary>
        public static void DeleteManually(DatabaseConnector unicorn, UShop uShop, UArtikel uArtikel)
        {
            try
            {
                lock (Locker)
                {
                    unicorn.Delete<UDeletionQueue>()
                           .Where(Columns.UnicornShopId, uShop.Id)
                           .Where(Columns.Type, TYPE_ARTIKEL)
                           .Where(Columns.WawiId, uArtikel.WawiArtId)
                           .Where(Columns.SubWawiId, uArtikel.SubWawiArtId)
                           .Execute();
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Variant counterpart: it uses the same filters with the variant type text and ignores any
        /// sub-sub id, so it removes the row written by the variant InsertManually.
        /// </summary>
        public static void DeleteManually(DatabaseConnector unicorn, UShop uShop, UVariant uVariant)
        {
            try
            {
                lock (Locker)
                {
                    unicorn.Delete<UDeletionQueue>()
                           .Where(Columns.UnicornShopId, uShop.Id)
                           .Where(Columns.Type, TYPE_VAKOARTIKEL)
                           .Where(Columns.WawiId, uVariant.WawiArtId)
                           .Where(Columns.SubWawiId, uVariant.SubWawiArtId)
                           .Execute();
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        #endregion Methods
    }
}

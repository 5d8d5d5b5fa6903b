/*
 * Records which Wawi ids belong to a shop in tRetoure, one row per kShopId and kWawiId pair.
 * Insert adds a pair only when a lookup, made under a class-wide lock, finds none.
 * GetForUnicornShopId returns the Wawi ids stored for a shop. Both methods log failures as
 * warnings instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Logging;

namespace Draderel.Common.Database.Unicorn
{
    [Serializable()]
    public class URetoure : UnicornTable
    {
        public URetoure() : base(typeof(Columns))
        {
        }

        public override string TableName { get { return "tRetoure"; } }

        private static readonly object Locker = new object();

        /// <summary>
        /// Private, and set only by Insert. Callers see just WawiId.
        /// </summary>
        long ShopId
        {
            get { return GetValue<long>((int) Columns.ShopId); }
            set { this[(int) Columns.ShopId] = value; }
        }

        public long WawiId
        {
            get { return GetValue<long>((int)Columns.WawiId); }
            set { this[(int)Columns.WawiId] = value; }
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.ID, "kId");
            RegisterColumn((int)Columns.ShopId, "kShopId");
            RegisterColumn((int)Columns.WawiId, "kWawiId");
        }


        public static List<long> GetForUnicornShopId(DatabaseConnector unicorn, long unicornShopId)
        {
            try
            {
                // ExplicitColumns limits the select to kWawiId, so the loaded objects carry only
                // WawiId. On error an empty list is returned, the same as for a shop with no rows.
                return unicorn.Select<URetoure>().ExplicitColumns(Columns.WawiId).Where(Columns.ShopId, unicornShopId).Execute().Select(x => x.WawiId).ToList();
            }
            catch (Exception e)
            {
                Log.Warning(e);
                return new List<long>();
            }
        }

        public static void Insert(DatabaseConnector unicorn, long unicornShopId, long wawiId)
        {
            try
            {
                // Within this process, only one thread at a time can run the lookup-then-save.
                // This keeps concurrent calls for the same pair from both inserting it.
                lock (Locker)
                {
                    URetoure uRetoure = unicorn.Select<URetoure>().Where(Columns.ShopId, unicornShopId)
                        .Where(Columns.WawiId, wawiId).ExecuteFirst();
                    if (uRetoure == null)
                    {
                        uRetoure = new URetoure
                        {
                            ShopId = unicornShopId,
                            WawiId = wawiId
                        };
                        unicorn.Save(uRetoure);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        private enum Columns
        {
            ID,
            ShopId,
            WawiId
        }
    }
}

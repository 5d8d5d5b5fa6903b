/*
 * Maps the keyless tAttributShop link table, which pairs an attribute key with a shop key, and
 * offers lookups over it. Exists and GetOrCreate both go through Get, which filters on both keys
 * and reads through the base class cache. GetOrCreate inserts a newly built row only when that
 * lookup returns null. GetByAttributIds loads all rows for a set of attribute keys in one WhereIn
 * query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TAttributShop : WawiTable
    {
        public enum Columns
        {
            Attribut = 0,
            Shop
        }

        public TAttributShop() : base(typeof(Columns))
        {
        }

        public override string TableName => "tAttributShop";
        /// <summary>
        /// The table has no id column of its own, so a row is identified only by its attribute/shop
        /// pair.
        /// </summary>
        public override bool HasId => false;

        public int Attribut
        {
            get => GetValue<int>((int) Columns.Attribut);
            set => this[(int) Columns.Attribut] = value;
        }

        public int Shop
        {
            get => GetValue<int>((int) Columns.Shop);
            set => this[(int) Columns.Shop] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((byte) Columns.Attribut, "kAttribut");
            RegisterColumn((byte) Columns.Shop, "kShop");
        }

        private static TAttributShop Build(long attributId, long shopId)
        {
            return new TAttributShop
            {
                Attribut = (int) attributId,
                Shop = (int) shopId
            };
        }

        private static TAttributShop Get(DatabaseConnector wawi, long attributId, long shopId)
        {
            SelectAction<TAttributShop> selectAction = wawi.Select<TAttributShop>()
                .Where(Columns.Attribut, attributId)
                .Where(Columns.Shop, shopId);

            // Returns the first row matching both keys, or null when there is none; Exists and
            // GetOrCreate both test for that null.
            return CachedExecuteFirst(wawi, selectAction);
        }

        private static void Insert(DatabaseConnector wawi, TAttributShop tAttributShop)
        {
            wawi.Insert(tAttributShop);
        }

        public static bool Exists(DatabaseConnector wawi, long attributId, long shopId)
        {
            return Get(wawi, attributId, shopId) != null;
        }

        public static TAttributShop GetOrCreate(DatabaseConnector wawi, long attributId, long shopId)
        {
            TAttributShop tAttributShop = Get(wawi, attributId, shopId);
            // Only a missing pair is inserted; an existing row is returned unchanged, so repeated
            // calls with the same keys do not add rows.
            if (tAttributShop == null)
            {
                tAttributShop = Build(attributId, shopId);
                Insert(wawi, tAttributShop);
            }

            return tAttributShop;
        }

        public static List<TAttributShop> GetByAttributIds(DatabaseConnector wawi, IEnumerable<long> attributIds)
        {
            // A null or empty key set returns an empty list without querying, which also avoids
            // building an empty IN clause.
            if (attributIds == null || !attributIds.Any())
                return new List<TAttributShop>();

            SelectAction<TAttributShop> selectAction = wawi.Select<TAttributShop>()
                .WhereIn(Columns.Attribut, attributIds);

            return CachedExecute(wawi, selectAction);
        }
    }
}

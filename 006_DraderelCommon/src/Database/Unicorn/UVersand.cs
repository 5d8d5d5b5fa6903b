/*
 * Maps rows of table tVersand, where each row ties a shop to a Wawi order id, a marketplace order
 * id and a Wawi shipment id. Columns gives each field an integer index. RegisterColumns binds that
 * index to a column name, and the properties use it to read and write values through the base
 * class. Add and Contains both build on GetFromWawiId: Add reuses a matching row or fills a new
 * one, then saves it.
 */
using System;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;

namespace Draderel.Common.Database.Unicorn
{
    [Serializable]
    public sealed class UVersand : UnicornTable
    {
        #region Constructors

        public UVersand() : base(typeof(Columns)) { }

        #endregion

        #region Properties
        
        public override string TableName { get { return "tVersand"; } }
        
        public int ShopId
        {
            get { return GetValue<int>((int) Columns.ShopId); }
            private set { this[(int) Columns.ShopId] = value; }
        }
        
        public long WawiOrderId
        {
            get { return GetValue<long>((int) Columns.WawiOrderId); }
            private set { this[(int) Columns.WawiOrderId] = value; }
        }
        
        public string MarketplaceOrderId
        {
            // A plain cast: a null value gives null, while a stored non-string value throws
            // InvalidCastException.
            get { return (string) this[(int) Columns.MarketplaceOrderId]; }
            private set { this[(int) Columns.MarketplaceOrderId] = value; }
        }
        
        public long WawiVersandId
        {
            get { return GetValue<long>((int) Columns.WawiVersandId); }
            private set { this[(int) Columns.WawiVersandId] = value; }
        }
        
        #endregion

        #region Spalten

        /// <summary>
        /// Each member's integer value is the index that RegisterColumns and the properties use, so
        /// a new column needs both a member here and a RegisterColumn call.
        /// </summary>
        public enum Columns
        {
            ID,
            ShopId,
            WawiOrderId,
            MarketplaceOrderId,
            WawiVersandId,
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.ID, "kId");
            RegisterColumn((int) Columns.ShopId, "kShopId");
            RegisterColumn((int) Columns.WawiOrderId, "cWawiOrderId");
            RegisterColumn((int) Columns.MarketplaceOrderId, "cMarketplaceOrderId");
            RegisterColumn((int) Columns.WawiVersandId, "cWawiVersandId");
        }

        #endregion

        public static void Add(DatabaseConnector unicorn, UShop shop, Bestellung bestellung, VersandInfo info)
        {
            UVersand entry = GetFromWawiId(unicorn, shop, bestellung, info);
            if(entry == null)
            {
                entry = new UVersand();
                entry.ShopId = (int)shop.Id;
                entry.WawiOrderId = bestellung.WawiId;
                // MarketplaceOrderId is filled from the order's ShopId, not from shop.Id.
                entry.MarketplaceOrderId = bestellung.ShopId;
                entry.WawiVersandId = info.WawiId;
            }
            // Save runs for a found entry as well as a new one; a found entry is saved with its
            // values unchanged.
            unicorn.Save(entry);
        }

        public static bool Contains(DatabaseConnector unicorn, UShop shop, Bestellung bestellung, VersandInfo info)
        {
            return GetFromWawiId(unicorn, shop, bestellung, info) != null;
        }

        public static UVersand GetFromWawiId(DatabaseConnector unicorn, UShop shop, Bestellung bestellung, VersandInfo info)
        {
            SelectAction<UVersand> query = unicorn.Select<UVersand>().WithoutCache().Where(Columns.ShopId, shop.Id).Where(Columns.WawiOrderId, bestellung.WawiId).Where(Columns.WawiVersandId, info.WawiId);

            // Only a non-empty marketplace id narrows the match; without one, rows with any
            // MarketplaceOrderId for the same shop, order and shipment qualify.
            if(bestellung.ShopId.HasContent())
            {
                query.Where(Columns.MarketplaceOrderId, bestellung.ShopId);
            }

            return query.ExecuteFirst();
        }
    }
}

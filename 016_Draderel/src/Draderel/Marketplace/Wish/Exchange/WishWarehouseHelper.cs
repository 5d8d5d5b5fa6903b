using System;
using System.Collections.Generic;
using Draderel.Common.Settings.Shops;

namespace Draderel.Marketplace.Wish.Exchange
{
    public static class WishWarehouseHelper
    {
        /// <summary>
        /// The marketplace's warehouses as settings entries: id and name taken over, an express
        /// warehouse marked as such; activity, share and minimum stock stay at their defaults for
        /// the user to set.
        /// </summary>
        public static List<WishWarehouse> ConvertWarehouses(WishWarehouses warehouses)
        {
            var result = new List<WishWarehouse>();
            if (warehouses?.Data == null)
                return result;

            foreach (var data in warehouses.Data)
            {
                if (data?.Warehouse == null)
                    continue;
                result.Add(new WishWarehouse
                {
                    Id = data.Warehouse.Id ?? string.Empty,
                    WarehouseName = data.Warehouse.Name ?? string.Empty,
                    Type = string.Equals(data.Warehouse.Type, "EXPRESS", StringComparison.OrdinalIgnoreCase)
                        ? WishWarehouse.WishWarehouseType.Express
                        : WishWarehouse.WishWarehouseType.Standard,
                });
            }
            return result;
        }
    }
}

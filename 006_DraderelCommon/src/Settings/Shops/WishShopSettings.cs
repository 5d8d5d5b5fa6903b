/*
 * Keeps warehouse definitions and shipping, EAN, currency, language, throttling and image options
 * for a shop. Warehouses are loaded once through GetCustomSetting under the key WishWarehouses and
 * cached in _warehouses; later reads return that same list, and the setter writes the store and
 * replaces the cache. WishWarehouse is the plain data type held in that list.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Interface;

namespace Draderel.Common.Settings.Shops
{
    public class WishShopSettings : ShopSettings
    {
        /// <summary>
        /// Cache for Warehouses; null means not loaded yet.
        /// </summary>
        private List<WishWarehouse> _warehouses = null;
        public List<WishWarehouse> Warehouses
        {
            get 
            {
                if (_warehouses == null)
                {
                    _warehouses = GetCustomSetting<List<WishWarehouse>>("WishWarehouses");

                    if (_warehouses == null) _warehouses = new List<WishWarehouse>();

                    // A lone warehouse with Percent 0 is made active with Percent 100, on the
                    // loaded list and without a SetCustomSetting call.
                    if ((_warehouses.Count == 1) && (_warehouses[0].Percent == 0)) { _warehouses[0].IsActive = true; _warehouses[0].Percent = 100;}
                }
                return _warehouses;
            }
            set 
            {
                // Reference comparison: assigning back the instance returned by the getter writes
                // nothing, so in-place edits are not stored this way.
                if (_warehouses != value)
                {
                    SetCustomSetting<List<WishWarehouse>>("WishWarehouses", value);
                    _warehouses = value;
                }
            }
        }
        public long PrioVersandart
        {
            get { return GetIntSetting("PrioVersandart", 0); }
            set { SetSetting("PrioVersandart", value, false); }
        }
        public bool SubmitEan
        {
            get { return GetBoolSetting("SubmitEan"); }
            set { SetSetting("SubmitEan", value, false); }
        }
        public bool UseEurInsteadUsd
        {
            get { return GetBoolSetting("UseEurInsteadUsd"); }
            set { SetSetting("UseEurInsteadUsd", value, false); }
        }
        public Sprache ShopLanguage
        {
            get { return GetCustomSetting<Sprache>("ShopLanguage") ?? Sprache.Deutsch; }
            set { SetCustomSetting<Sprache>("ShopLanguage", value); }
        }
        public int MinDurationBetweenAllCals
        {
            // The stored long is narrowed to int by a cast; the fallback is 1000.
            get { return (int)GetIntSetting("MinDurationBetweenAllCals", 1000); }
            set { SetSetting("MinDurationBetweenAllCals", value, false); }
        }
        public bool FirstImageIsClean
        {
            get { return GetBoolSetting("FirstImageIsClean"); }
            set { SetSetting("FirstImageIsClean", value, false); }
        }
    }
    public class WishWarehouse
    {
        public enum WishWarehouseType
        {
            Standard = 0,
            Express = 1
        }

        /// <summary>
        /// Derived from Type; it has no backing field of its own.
        /// </summary>
        public bool IsExpress { get { return Type == WishWarehouseType.Express; } }
        public WishWarehouseType Type = WishWarehouseType.Standard;
        public bool IsActive = false;
        public int MinWawiBestand = 0;
        public int Percent = 0;
        public List<string> DestinationCountries = new List<string>();
        public string Id = string.Empty;
        public string WarehouseName = string.Empty;
    }
}

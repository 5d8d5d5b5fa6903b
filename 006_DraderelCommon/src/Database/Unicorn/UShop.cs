using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database.Licence;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Utils;

namespace Draderel.Common.Database.Unicorn
{
    /// <summary>
    /// Represents a Record from the table tShop: one shop (account of a marketplace or of a
    /// logistics service) of the product's own database. Its settings are kept apart, in
    /// tEinstellungenShop (<see cref="ShopSettings"/>).
    /// </summary>
    [Serializable()]
    public sealed partial class UShop : UnicornTable
    {
        /// <summary>
        /// Default pause after an upload to the marketplace, the same as a marketplace connector
        /// without its own value.
        /// </summary>
        private const int DefaultSuppressMinutes = 90;

        public enum Columns
        {
            ID,
            MarketplaceId,
            Name
        }

        public UShop() : base(typeof(Columns))
        {
        }

        public override string TableName => "tShop";

        /// <summary>
        /// The marketplace of this shop, stored as its number in kMarketplaceId.
        /// </summary>
        public Marketplaces Marketplace
        {
            get => (Marketplaces)GetValue<int>(Columns.MarketplaceId);
            set => this[Columns.MarketplaceId] = (int)value;
        }

        public string Name
        {
            get => (string)this[Columns.Name];
            set => this[Columns.Name] = value;
        }

        /// <summary>
        /// True for the shops of a logistics service (handled by the Logistican), not of a
        /// marketplace.
        /// </summary>
        public bool IsLogistican => Marketplace.IsLogistican();

        /// <summary>
        /// Minutes an object is held back after an upload to this shop's marketplace. Not stored in
        /// the table; the marketplace connector of the shop may set its own value.
        /// </summary>
        public int SuppressMinutes { get; set; } = DefaultSuppressMinutes;

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kId");
            RegisterColumn((int)Columns.MarketplaceId, "kMarketplaceId");
            RegisterColumn((int)Columns.Name, "cName");
        }

        /// <summary>
        /// The shop as the plain value carried by orders and mappings.
        /// </summary>
        public ShopBase Convert()
        {
            return new ShopBase(Id, Marketplace, Name);
        }

        public override string ToString()
        {
            return $"{Name} ({Id},{Marketplace})";
        }

        /// <summary>
        /// Returns the shop with this id, or null.
        /// </summary>
        public static UShop GetShop(DatabaseConnector unicorn, long id)
        {
            return unicorn.Select<UShop>().Where(Columns.ID, id).ExecuteFirst();
        }

        /// <summary>
        /// Returns the marketplace shops ordered by id. With forceAll the shops of logistics services
        /// are returned as well. With fetchLicenced only the shops the licence covers are returned
        /// (its marketplace, and only the first shop without the multishop option).
        /// </summary>
        public static List<UShop> GetShops(DatabaseConnector unicorn, bool forceAll = false, bool fetchLicenced = true)
        {
            var shops = unicorn.Select<UShop>().OrderBy(Columns.ID).Execute();
            if (!forceAll)
            {
                shops = shops.Where(shop => !shop.IsLogistican).ToList();
            }
            return fetchLicenced ? FilterLicenced(shops) : shops;
        }

        /// <summary>
        /// Returns the licenced shops of one marketplace.
        /// </summary>
        public static List<UShop> GetShops(DatabaseConnector unicorn, Marketplaces marketplace)
        {
            return GetShops(unicorn, true).Where(shop => shop.Marketplace == marketplace).ToList();
        }

        /// <summary>
        /// Returns the shops whose settings mark them active.
        /// </summary>
        public static List<UShop> GetActiveShops(DatabaseConnector unicorn, bool forceAll = false, bool fetchLicenced = true)
        {
            return GetShops(unicorn, forceAll, fetchLicenced).Where(shop => IsActive(unicorn, shop)).ToList();
        }

        /// <summary>
        /// Returns all shops of logistics services.
        /// </summary>
        public static List<UShop> GetLogistican(DatabaseConnector unicorn)
        {
            return GetShops(unicorn, true, false).Where(shop => shop.IsLogistican).ToList();
        }

        /// <summary>
        /// Returns the active shops of logistics services.
        /// </summary>
        public static List<UShop> GetActiveLogistican(DatabaseConnector unicorn)
        {
            return GetLogistican(unicorn).Where(shop => IsActive(unicorn, shop)).ToList();
        }

        /// <summary>
        /// Returns the settings of every shop, logistics services included.
        /// </summary>
        public static List<ShopSettings> GetAllShopSettings(DatabaseConnector unicorn)
        {
            return GetShops(unicorn, true, false).Select(shop => ShopSettings.Load(unicorn, shop)).Where(settings => settings != null).ToList();
        }

        /// <summary>
        /// Returns each merchandise-system database the shops use once.
        /// </summary>
        public static List<JTLAccess> GetDistinctJtlAccesses(DatabaseConnector unicorn, bool forceAll = false)
        {
            var accesses = new List<JTLAccess>();
            foreach (var shop in GetShops(unicorn, forceAll, false))
            {
                var access = ShopSettings.Load(unicorn, shop)?.JtlAccess;
                if (access != null && !accesses.Contains(access))
                {
                    accesses.Add(access);
                }
            }
            return accesses;
        }

        private static bool IsActive(DatabaseConnector unicorn, UShop shop)
        {
            var settings = ShopSettings.Load(unicorn, shop);
            return settings != null && settings.ShopAktiv;
        }

        /// <summary>
        /// Keeps the shops the licence of the licence database covers. Without a readable, active
        /// licence no shop is returned.
        /// </summary>
        private static List<UShop> FilterLicenced(List<UShop> shops)
        {
            ULicence licence;
            try
            {
                licence = DatabaseConnector.DoWith(db => db.Select<ULicence>().ExecuteFirst(), new LicenceLogin());
            }
            catch (Exception e)
            {
                Log.Warning("UShop.GetShops: licence could not be read");
                Log.Warning(e);
                return new List<UShop>();
            }

            if (licence == null || Crypter.Decrypt(licence.Active ?? string.Empty) != "Y")
            {
                return new List<UShop>();
            }

            var marketplace = Marketplaces.All;
            Enum.TryParse(Crypter.Decrypt(licence.Marktplace ?? string.Empty), out marketplace);
            var licenced = shops.Where(shop => marketplace == Marketplaces.All || shop.IsLogistican || shop.Marketplace == marketplace).ToList();
            if (Crypter.Decrypt(licence.Multishop ?? string.Empty) != "Y")
            {
                licenced = licenced.Where(shop => shop.IsLogistican).Concat(licenced.Where(shop => !shop.IsLogistican).Take(1)).OrderBy(shop => shop.Id).ToList();
            }
            return licenced;
        }
    }
}

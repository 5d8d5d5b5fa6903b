using System;
using Draderel.Common.Interface;

namespace Draderel.Common.Database.Unicorn
{
    /// <summary>
    /// Represents a Record from the table tMapping: the article number a shop keeps for an article
    /// of the merchandise system.
    /// </summary>
    [Serializable()]
    public sealed partial class UMapping : UnicornTable
    {
        public enum Columns
        {
            ID,
            ShopId,
            ArtId,
            ArtNr
        }

        public UMapping() : base(typeof(Columns))
        {
        }

        public override string TableName => "tMapping";

        public long ShopId
        {
            get => GetValue<long>(Columns.ShopId);
            set => this[Columns.ShopId] = value;
        }

        public long ArtId
        {
            get => GetValue<long>(Columns.ArtId);
            set => this[Columns.ArtId] = value;
        }

        public string ArtNr
        {
            get => (string)this[Columns.ArtNr];
            set => this[Columns.ArtNr] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kId");
            RegisterColumn((int)Columns.ShopId, "kShopId");
            RegisterColumn((int)Columns.ArtId, "kArtId");
            RegisterColumn((int)Columns.ArtNr, "cArtNr");
        }

        /// <summary>
        /// The article number the shop keeps for the article, or the article's own number when
        /// there is no mapping.
        /// </summary>
        public static string GetMapping(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            var mapping = unicorn.Select<UMapping>()
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.ArtId, artikel.WawiId)
                .ExecuteFirst();
            return mapping?.ArtNr ?? artikel.ArtikelNummer;
        }

        public static void DeleteMapping(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            unicorn.Delete<UMapping>()
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.ArtId, artikel.WawiId)
                .Execute();
        }

        /// <summary>
        /// Deletes all mappings of the shop.
        /// </summary>
        public static void Purge(DatabaseConnector unicorn, UShop shop)
        {
            unicorn.Delete<UMapping>()
                .Where(Columns.ShopId, shop.Id)
                .Execute();
        }
    }
}

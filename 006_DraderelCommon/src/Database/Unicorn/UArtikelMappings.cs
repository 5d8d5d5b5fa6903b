/*
 * Maps one row of the tArtikelMappings table onto typed properties. The constructor hands the
 * Columns enum type to the UnicornTable base, and RegisterColumns binds each enum slot to its
 * database column name. Each property reads or writes its slot through the base indexer and casts
 * the stored object to the property's type. Because of that cast, an int getter throws if the
 * indexer yields null, while the string and DateTime? getters pass a null through.
 */
using System;

namespace Draderel.Common.Database.Unicorn
{
    /// <summary>
    /// Represents the article mappings.
    /// </summary>
    [Serializable()]
    public class UArtikelMappings : UnicornTable
    {
        /// <summary>
        /// The position of each member is its slot index, and both the properties and
        /// RegisterColumns use it. Inserting a member in the middle shifts every later index.
        /// </summary>
        public enum Columns
        {
            Id,
            Type,
            ShopId,
            WawiArtId,
            SubWawiArtId,
            ShopArtId,
            ShopSubArtId,
            ShopArtSku,
            ShopSubArtSku,
            DeletionDate,
            Option1,
            Option2,
            Ean
        }

        #region Constructors & Destructors

        public UArtikelMappings() : base(typeof(Columns))
        {
        }

        #endregion

        #region Properties

        public override string TableName
        {
            get { return "tArtikelMappings"; }
        }

        public int Id { get => (int)this[(int)Columns.Id];
            set => this[(int)Columns.Id] = value;
        }

        public string Type { get => (string)this[(int)Columns.Type];
            set => this[(int)Columns.Type] = value;
        }

        public int ShopId { get => (int)this[(int)Columns.ShopId];
            set => this[(int)Columns.ShopId] = value;
        }

        /// <summary>
        /// WawiId and SubWawiId are backed by the WawiArtId and SubWawiArtId slots, so these
        /// property names differ from the enum members they use.
        /// </summary>
        public int WawiId { get => (int)this[(int)Columns.WawiArtId];
            set => this[(int)Columns.WawiArtId] = value;
        }

        public int SubWawiId { get => (int)this[(int)Columns.SubWawiArtId];
            set => this[(int)Columns.SubWawiArtId] = value;
        }

        public string ShopArtId { get => (string)this[(int)Columns.ShopArtId];
            set => this[(int)Columns.ShopArtId] = value;
        }

        public string ShopSubArtId { get => (string)this[(int)Columns.ShopSubArtId];
            set => this[(int)Columns.ShopSubArtId] = value;
        }

        public string ShopArtSku { get => (string)this[(int)Columns.ShopArtSku];
            set => this[(int)Columns.ShopArtSku] = value;
        }

        public string ShopSubArtSku { get => (string)this[(int)Columns.ShopSubArtSku];
            set => this[(int)Columns.ShopSubArtSku] = value;
        }

        /// <summary>
        /// The type is nullable, so a row with no deletion date reads as null instead of failing
        /// the cast.
        /// </summary>
        public DateTime? DeletionDate { get => (DateTime?)this[(int)Columns.DeletionDate];
            set => this[(int)Columns.DeletionDate] = value;
        }

        public string Option1 { get => (string)this[(int)Columns.Option1];
            set => this[(int)Columns.Option1] = value;
        }

        public string Option2 { get => (string)this[(int)Columns.Option2];
            set => this[(int)Columns.Option2] = value;
        }

        public string Ean { get => (string)this[(int)Columns.Ean];
            set => this[(int)Columns.Ean] = value;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Every Columns member gets exactly one column. The prefixes match the property types in
        /// this class: k names back the int properties, c names the strings, and dDeletionDate the
        /// DateTime?.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Id, "kId");
            RegisterColumn((int)Columns.Type, "cType");
            RegisterColumn((int)Columns.ShopId, "kShopId");
            RegisterColumn((int)Columns.WawiArtId, "kWawiArtId");
            RegisterColumn((int)Columns.SubWawiArtId, "kSubWawiArtId");
            RegisterColumn((int)Columns.ShopArtId, "cShopArtId");
            RegisterColumn((int)Columns.ShopSubArtId, "cShopSubArtId");
            RegisterColumn((int)Columns.ShopArtSku, "cShopArtSku");
            RegisterColumn((int)Columns.ShopSubArtSku, "cShopSubArtSku");
            RegisterColumn((int)Columns.DeletionDate, "dDeletionDate");
            RegisterColumn((int)Columns.Option1, "cOption1");
            RegisterColumn((int)Columns.Option2, "cOption2");
            RegisterColumn((int)Columns.Ean, "cEan");
        }
        #endregion
    }
}

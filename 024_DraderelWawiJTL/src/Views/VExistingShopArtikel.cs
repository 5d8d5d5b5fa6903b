using System;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Procedures;
using Draderel.Wawi.JTL.Table;
using Draderel.Common.Logging;
using System.Data.SqlTypes;

namespace Draderel
{
    //Manual

    namespace Wawi.JTL.Views
    {
        /// <summary>
        /// Lists article ids together with the shop they already exist in.
        /// </summary>
        [Serializable]
        public class VExistingShopArtikel : WawiTable
        {
            /// <summary>
            /// Feldtypen
            /// </summary>
            public enum Columns
            {
                ID = 0,
                Shop = 1
            }

            /// <summary>
            /// Datenbankfelder registrieren
            /// </summary>
            public VExistingShopArtikel() : base(typeof(VExistingShopArtikel.Columns))
            {
            }

            /// <summary>
            /// Results may be up to one minute old.
            /// </summary>
            public override TimeSpan CacheLifetime
            {
                get
                {
                    return TimeSpan.FromMinutes(1);
                }
            }

            public override String TableName
            {
                get
                {
                    return "draderel_vExistingShopArtikel";
                }
            }

            /// <summary>
            /// Shop
            /// </summary>
            public long Shop
            {
                get
                {
                    return GetValue<long>(Columns.Shop);
                }
                set
                {
                    base[(int)Columns.Shop] = value;
                }
            }

            /// <summary>
            /// Datenbankfelder registrieren
            /// </summary>
            protected override void RegisterColumns()
            {
                // The ID column maps to kWawiId, so Id holds the article's merchandise-management
                // id and not a row key.
                this.RegisterColumn((int)Columns.ID, "kWawiId");
                this.RegisterColumn((int)Columns.Shop, "kShop");
            }
        }
    }
}

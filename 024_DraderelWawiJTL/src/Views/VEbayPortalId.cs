/*
 * Maps rows of the view draderel_vEbayPortalId to typed properties: marketplace and EAN as strings
 * and two portal ids as integers. The private Columns enum is passed to the WawiTable base
 * constructor, RegisterColumns binds indices 0 to 3 to the database column names, and each
 * property reads and writes the base indexer by the same literal index.
 */
using System;
using System.Data;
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
    //Automatic

    namespace Wawi.JTL.Views
    {
        /// <summary>
        /// Marketplace id lookup by marketplace and EAN. Unlike the string ids in VAmazonPortalId,
        /// the ids here are read as numbers.
        /// </summary>
        [Serializable]
        public class VEbayPortalId : WawiTable
        {
            /// <summary>
            /// These values must match the literal indices in the property accessors and in
            /// RegisterColumns, or a property would read another column.
            /// </summary>
            private enum Columns
            {
                Marketplace = 0,
                Ean = 1,
                PortalId1 = 2,
                PortalId2 = 3
            }
            public VEbayPortalId() : base(typeof(VEbayPortalId.Columns))
            {
            }
            public override string TableName
            {
                get
                {
                    return "draderel_vEbayPortalId";
                }
            }
            public string Marketplace
            {
                get
                {
                    // A direct cast: a stored value that is not a string throws
                    // InvalidCastException, while a null reference comes back as null.
                    return (string)base[0];
                }
                set
                {
                    base[0] = value;
                }
            }
            public string Ean
            {
                get
                {
                    return (string)base[1];
                }
                set
                {
                    base[1] = value;
                }
            }
            public int PortalId1
            {
                get
                {
                    // GetValue is used for the first id, while the second id uses GetValueOrNull,
                    // so only PortalId2 can come back as null.
                    return base.GetValue<int>(2);
                }
                set
                {
                    base[2] = value;
                }
            }
            public int? PortalId2
            {
                get
                {
                    return base.GetValueOrNull<int>(3);
                }
                set
                {
                    // A null int? is boxed to a null reference, so the indexer receives null for
                    // this column.
                    base[3] = value;
                }
            }
            protected override void RegisterColumns()
            {
                // The first argument is the index the properties use, and the second is the column
                // name in the view.
                base.RegisterColumn(0, "cMarketplace");
                base.RegisterColumn(1, "cEan");
                base.RegisterColumn(2, "cPortalId1");
                base.RegisterColumn(3, "cPortalId2");
            }
        }
    }
}

/*
 * Maps rows of the draderel_vAmazonPortalId view to three string properties, each reading and
 * writing one slot of the base table's indexed value store. The enum values, the property indexes
 * and the RegisterColumn calls must stay in step: slot 0 is cMarketplace, 1 is cEan and 2 is
 * cPortalId1.
 */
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
    //Automatic

    namespace Wawi.JTL.Views
    {
        [Serializable]
        public class VAmazonPortalId : WawiTable
        {
            public enum Columns
            {
                Marketplace = 0,
                Ean = 1,
                PortalId1 = 2
            }
            public VAmazonPortalId() : base(typeof(VAmazonPortalId.Columns))
            {
            }
            public override string TableName
            {
                get
                {
                    return "draderel_vAmazonPortalId";
                }
            }
            public string Marketplace
            {
                get
                {
                    // A direct string cast returns a stored null as null, and throws
                    // InvalidCastException on any value that isn't a string.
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
            public string PortalId1
            {
                get
                {
                    return (string)base[2];
                }
                set
                {
                    base[2] = value;
                }
            }
            /// <summary>
            /// The names registered here are the view's field names. Changing an index without also
            /// changing the enum and the property that reads it makes that property read another
            /// column.
            /// </summary>
            protected override void RegisterColumns()
            {
                base.RegisterColumn(0, "cMarketplace");
                base.RegisterColumn(1, "cEan");
                base.RegisterColumn(2, "cPortalId1");
            }
        }
    }
}

/*
 * Read model for the draderel_vExistingArtikel view with a single column, index 0, filled from
 * kWawiId. There is no typed property, so callers read it through the base class. Results may be
 * cached, but for at most one minute.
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
    //Manual

    namespace Wawi.JTL.Views
    {
        [Serializable]
        public class VExistingArtikel : WawiTable
        {
            /// <summary>
            /// Feldtypen
            /// </summary>
            public enum Columns
            {
                ID = 0
            }

            /// <summary>
            /// Datenbankfelder registrieren
            /// </summary>
            public VExistingArtikel() : base(typeof(VExistingArtikel.Columns))
            {
            }

            public override TimeSpan CacheLifetime
            {
                get
                {
                    // With this lifetime, a cached list of existing articles is at most one minute
                    // stale.
                    return TimeSpan.FromMinutes(1);
                }
            }

            public override String TableName
            {
                get
                {
                    return "draderel_vExistingArtikel";
                }
            }

            /// <summary>
            /// Datenbankfelder registrieren
            /// </summary>
            protected override void RegisterColumns()
            {
                // The enum member is ID but the view field is kWawiId; the two must stay paired.
                this.RegisterColumn((int)Columns.ID, "kWawiId");
           }
        }
    }
}

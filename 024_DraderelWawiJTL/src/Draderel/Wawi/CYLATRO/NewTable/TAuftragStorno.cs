/*
 * Wraps the Verkauf.tAuftragStorno table as a WawiTable record and fetches the row that belongs to
 * one order.
 */
using System;
using Draderel.Common.Database;
using Draderel.Common.Logging;

namespace Draderel.Wawi.CYLATRO.NewTable
{
    /// <inheritdoc />
    /// <summary>
    /// Auftragsstornierung [Tabelle: Verkauf.tAuftragStorno]
    /// </summary>
    [Serializable]
    public sealed class TAuftragStorno : WawiTable
    {
        /// <summary>
        /// The ID slot is bound to kAuftrag in RegisterColumns, so the record's key is the order's
        /// key and GetFromAuftrag filters on it.
        /// </summary>
        private enum Columns
        {
            ID = 0,
            Benutzer = 1,
            AuftragStornoGrund = 2,
            Storniert = 3,
            Kommentar = 4
        }

        public TAuftragStorno() : base(typeof(Columns))
        {
        }

        #region Properties

        public override string TableName => "Verkauf.tAuftragStorno";

        public int Benutzer
        {
            get => GetValue<int>((int)Columns.Benutzer);
            set => this[(int)Columns.Benutzer] = value;
        }

        public int AuftragStornoGrund
        {
            get => GetValue<int>((int)Columns.AuftragStornoGrund);
            set => this[(int)Columns.AuftragStornoGrund] = value;
        }

        /// <summary>
        /// Cast straight from the indexer, so a null value comes back as null.
        /// </summary>
        public DateTime? Storniert
        {
            get => (DateTime?)this[(int)Columns.Storniert];
            set => this[(int)Columns.Storniert] = value;
        }

        public string Kommentar
        {
            get => (string)this[(int)Columns.Kommentar];
            set => this[(int)Columns.Kommentar] = value;
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kAuftrag");
            RegisterColumn((int)Columns.Benutzer, "kBenutzer");
            // AuftragStornoGrund holds a key of Verkauf.tAuftragStornogrund;
            // TAuftragStornogrund.GetById loads that row.
            RegisterColumn((int)Columns.AuftragStornoGrund, "kAuftragStornogrund");
            RegisterColumn((int)Columns.Storniert, "dStorniert");
            RegisterColumn((int)Columns.Kommentar, "cKommentar");
        }

        /// <summary>
        /// Ids of 0 or below return null without a query. Otherwise the first row with a matching
        /// kAuftrag is returned, and a failing query is logged as a warning and gives null.
        /// </summary>
        public static TAuftragStorno GetFromAuftrag(DatabaseConnector wawi, long auftragId)
        {
            if (auftragId <= 0)
            {
                return null;
            }

            try
            {
                return wawi.Select<TAuftragStorno>()
                    .Where(Columns.ID, auftragId)
                    .ExecuteFirst();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            return null;
        }

        #endregion
    }
}

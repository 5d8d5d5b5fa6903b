/*
 * Maps rows of the order summary table, one per order keyed by kAuftrag, to typed properties.
 * RegisterColumns binds each Columns member to a database column name, and the property accessors
 * read and write through the base indexer using that member. GetById loads one row, optionally
 * skipping the cache, and Update writes a changed instance back. AllowCaching is false for this
 * table.
 */
namespace Draderel.Wawi.JTL.NewTable
{
    using System;

    using Draderel.Common.Database;

    /// <inheritdoc />
    [Serializable]
    public sealed class TAuftragEckdaten : WawiTable
    {
        /// <summary>
        /// Each member's implicit int value is the index that RegisterColumns binds to a column
        /// name, so any new member needs a matching RegisterColumn call.
        /// </summary>
        private enum Columns
        {
            ID,

            /// <summary>
            /// Brutto Wert (Belegende - Mandanten-Währung)
            /// </summary>
            Wert,

            Zahlung,

            /// <summary>
            /// Bezahlt? (internes Flag)
            /// </summary>
            Bezahlt,
        }

        /// <inheritdoc />
        public TAuftragEckdaten()
            : base(typeof(Columns))
        {
        }

        /// <inheritdoc />
        public override bool AllowCaching => false;

        /// <inheritdoc />
        public override string TableName => "Verkauf.tAuftragEckdaten";

        /// <summary>
        /// Brutto Wert (Belegende - Mandanten-Währung)
        /// </summary>
        public decimal Wert
        {
            get => GetValue<decimal>(Columns.Wert);
            set => this[Columns.Wert] = value;
        }

        public decimal Zahlung
        {
            get => GetValue<decimal>(Columns.Zahlung);
            set => this[Columns.Zahlung] = value;
        }

        /// <summary>
        /// Bezahlt? (internes Flag)
        /// </summary>
        public DateTime? Bezahlt
        {
            // Casts the raw indexer value instead of using GetValue, so a null stored value comes
            // back as null.
            get => (DateTime?)this[Columns.Bezahlt];
            set => this[Columns.Bezahlt] = value;
        }

        /// <inheritdoc />
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kAuftrag");
            RegisterColumn((int)Columns.Wert, "fWertBrutto");
            RegisterColumn((int)Columns.Zahlung, "fZahlung");
            RegisterColumn((int)Columns.Bezahlt, "dBezahlt");
        }

        /// <summary>
        /// Auftragseckdaten anhand der Wawi-Id abrufen
        /// </summary>
        public static TAuftragEckdaten GetById(DatabaseConnector wawi, long id, bool bWithoutCache = false)
        {
            // An id of zero or below returns null without querying.
            if (id <= 0)
                return null;
            var sel = wawi
                .Select<TAuftragEckdaten>()
                .Where(Columns.ID, id);
            if (bWithoutCache)
                sel.WithoutCache();
            
            TAuftragEckdaten auftragEckdaten = sel.ExecuteFirst();

            return auftragEckdaten;
        }

        public static void Update(DatabaseConnector wawi, TAuftragEckdaten tAuftragEckdaten)
        {
            // Builds the update from the given instance and runs it at once via Execute.
            wawi.Update(tAuftragEckdaten).Execute();
        }
    }
}

/*
 * Maps rows of Verkauf.tAuftragAttribut onto a WawiTable record that pairs an order key with an
 * attribute key, both read as long. The properties and RegisterColumns share the Columns slot
 * numbers: the properties use them with the base indexer, and RegisterColumns binds them to
 * database column names.
 */
using System;
using Draderel.Common.Database;

namespace Draderel.Wawi.CYLATRO.NewTable
{
    /// <inheritdoc />
    /// <summary>
    /// Auftrag Attribut [Tabelle: Verkauf.tAuftragAttribut]
    /// </summary>
    [Serializable]
    public sealed class TAuftragAttribut : WawiTable
    {
        /// <summary>
        /// ID has no property and is only registered. Adding a column needs a member here plus a
        /// matching RegisterColumn call.
        /// </summary>
        private enum Columns
        {
            ID = 0,
            Auftrag = 1,
            Attribut = 2
        }

        public override string TableName => "Verkauf.tAuftragAttribut";

        #region Properties

        /// <summary>
        /// Konstruktor
        /// </summary>
        public TAuftragAttribut() : base(typeof(Columns))
        {
        }

        public long Auftrag
        {
            get => GetValue<long>((int)Columns.Auftrag);
            set => this[(int)Columns.Auftrag] = value;
        }

        public long Attribut
        {
            get => GetValue<long>((int)Columns.Attribut);
            set => this[(int)Columns.Attribut] = value;
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kAuftragAttribut");
            RegisterColumn((int)Columns.Auftrag, "kAuftrag");
            RegisterColumn((int)Columns.Attribut, "kAttribut");
        }

        #endregion
    }
}

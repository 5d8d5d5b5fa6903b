/*
 * Maps Verkauf.tAuftragPositionEigenschaft rows onto a WawiTable record with three int keys
 * (EigenschaftWert, AuftragPosition, Eigenschaft), the decimals AufpreisNetto and Zusatzgewicht,
 * and the texts Wert and Name. Each property reads and writes a Columns slot through the base
 * indexer, and RegisterColumns binds those slots to the database column names.
 */
using System;
using Draderel.Common.Database;

namespace Draderel.Wawi.CYLATRO.NewTable
{
    /// <inheritdoc />
    /// <summary>
    /// Auftrag Position Eigenschaft [Tabelle: Verkauf.tAuftragPositionEigenschaft]
    /// </summary>
    [Serializable]
    public sealed class TAuftragPositionEigenschaft : WawiTable
    {
        /// <summary>
        /// Slots run from 0 to 7. ID has no property and is only registered as
        /// kAuftragPositionEigenschaft, so a new column needs a member here and a RegisterColumn
        /// call.
        /// </summary>
        private enum Columns
        {
            ID = 0,
            EigenschaftWert = 1,
            AuftragPosition = 2,
            Eigenschaft = 3,
            AufpreisNetto = 4,
            Zusatzgewicht = 5,
            Wert = 6,
            Name = 7
        }

        public TAuftragPositionEigenschaft() : base(typeof(Columns))
        {
        }

        #region Properties

        public override string TableName => "Verkauf.tAuftragPositionEigenschaft";

        public int EigenschaftWert
        {
            get => GetValue<int>((int)Columns.EigenschaftWert);
            set => this[(int)Columns.EigenschaftWert] = value;
        }

        public int AuftragPosition
        {
            get => GetValue<int>((int)Columns.AuftragPosition);
            set => this[(int)Columns.AuftragPosition] = value;
        }

        public int Eigenschaft
        {
            get => GetValue<int>((int)Columns.Eigenschaft);
            set => this[(int)Columns.Eigenschaft] = value;
        }

        /// <summary>
        /// Value types go through GetValue&lt;T&gt;, while the string properties below cast the
        /// indexer value directly, so a null string stays null.
        /// </summary>
        public decimal AufpreisNetto
        {
            get => GetValue<decimal>((int)Columns.AufpreisNetto);
            set => this[(int)Columns.AufpreisNetto] = value;
        }

        public decimal Zusatzgewicht
        {
            get => GetValue<decimal>((int)Columns.Zusatzgewicht);
            set => this[(int)Columns.Zusatzgewicht] = value;
        }

        public string Wert
        {
            get => (string)this[(int)Columns.Wert];
            set => this[(int)Columns.Wert] = value;
        }

        public string Name
        {
            get => (string)this[(int)Columns.Name];
            set => this[(int)Columns.Name] = value;
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        protected override void RegisterColumns()
        {
            // The key slots are bound to k-prefixed columns, the decimals to f-prefixed names and
            // the texts to c-prefixed names.
            RegisterColumn((int)Columns.ID, "kAuftragPositionEigenschaft");
            RegisterColumn((int)Columns.EigenschaftWert, "kEigenschaftWert");
            RegisterColumn((int)Columns.AuftragPosition, "kAuftragPosition");
            RegisterColumn((int)Columns.Eigenschaft, "kEigenschaft");
            RegisterColumn((int)Columns.AufpreisNetto, "fAufpreisNetto");
            RegisterColumn((int)Columns.Zusatzgewicht, "fZusatzgewicht");
            RegisterColumn((int)Columns.Wert, "cWert");
            RegisterColumn((int)Columns.Name, "cName");
        }

        #endregion
    }
}

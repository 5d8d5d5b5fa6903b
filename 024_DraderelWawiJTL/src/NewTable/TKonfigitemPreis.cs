/*
 * Maps tkonfigitempreis rows, a Preis for a configuration item per customer group, alongside tax
 * class, shop and type columns, and looks up one price for an item and customer group. The table
 * has no single id column, so HasId is false and rows are found by their key fields.
 */
namespace Draderel.Wawi.JTL.NewTable
{
    using System;
    using Draderel.Common.Settings;
    using Draderel.Common.Database;
    [Serializable]
    public sealed class TKonfigitempreis : WawiTable
    {
        #region Enums

        private enum Columns
        {
            /// <summary>
            /// Order is the column index bound in RegisterColumns.
            /// </summary>
            Konfigitem, Kundengruppe, Steuerklasse, Preis, Shop, Typ
        }

        #endregion Enums

        #region Constructors

        public TKonfigitempreis()
            : base(typeof(Columns))
        { }

        #endregion Constructors

        #region Table

        public override string TableName => "tkonfigitempreis";
        public override bool HasId => false;

        #endregion Table

        #region Properties

        public int Konfigitem
        {
            get => this.GetValue<int>((int)Columns.Konfigitem);
            set => this[(int)Columns.Konfigitem] = value;
        }
        public int Kundengruppe
        {
            get => this.GetValue<int>((int)Columns.Kundengruppe);
            set => this[(int)Columns.Kundengruppe] = value;
        }
        public int Steuerklasse
        {
            get => this.GetValue<int>((int)Columns.Steuerklasse);
            set => this[(int)Columns.Steuerklasse] = value;
        }
        /// <summary>
        /// Decimal read through GetValue.
        /// </summary>
        public decimal Preis
        {
            get => this.GetValue<decimal>((int)Columns.Preis);
            set => this[(int)Columns.Preis] = value;
        }
        public int Shop
        {
            get => this.GetValue<int>((int)Columns.Shop);
            set => this[(int)Columns.Shop] = value;
        }
        public byte Typ
        {
            get => this.GetValue<byte>((int)Columns.Typ);
            set => this[(int)Columns.Typ] = value;
        }        

        #endregion Properties

        #region Methods

        protected override void RegisterColumns()
        {
            this.RegisterColumn((int)Columns.Konfigitem, "kKonfigitem");
            this.RegisterColumn((int)Columns.Kundengruppe, "kKundengruppe");
            this.RegisterColumn((int)Columns.Steuerklasse, "kSteuerklasse");
            this.RegisterColumn((int)Columns.Preis, "fPreis");
            this.RegisterColumn((int)Columns.Shop, "kShop");
            this.RegisterColumn((int)Columns.Typ, "nTyp");
        }

        #endregion Methods

        #region Statics

        /// <summary>
        /// Filters only on item and customer group; Shop, Steuerklasse and Typ play no part in the
        /// filter, so where several rows match, the first one the query returns is used. Each call
        /// queries the database through ExecuteFirst.
        /// </summary>
        public static TKonfigitempreis GetFirstByIds(DatabaseConnector wawi, long konfigitemId, long kundengruppeId)
        {
            return wawi.Select<TKonfigitempreis>()
                .Where(Columns.Konfigitem, konfigitemId)
                .Where(Columns.Kundengruppe, kundengruppeId)
                .ExecuteFirst();
        }

        #endregion Statics
    }
}

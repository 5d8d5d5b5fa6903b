using System;

namespace Draderel.Wawi.JTL.Table
{
    /// <summary>
    /// die Tabelle tSteuerklasse der Wawi, welche Informationen enthält wie man zum Beispiel
    /// als Händler seine Versandkosten in Rechnungen ausweist.
    /// </summary>
    [Serializable]
    public sealed class TSteuerklasse : WawiTable
    {
        #region Enums

        /// <summary>
        /// die vordefinierten Spalten der Tabelle
        /// </summary>
        public enum Columns
        {
            /// <summary>
            /// The enum order is the column index order for kSteuerklasse, cName and nStandard.
            /// </summary>
            ID,
            Name,
            Standard
        }

        #endregion

        #region Constructors

        /// <summary>
        /// initialisiert eine neue Instanz der TSteuerklasse-Klasse
        /// </summary>
        public TSteuerklasse()
            : base(typeof(Columns))
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// The table name is written in lower case, as it stands.
        /// </summary>
        public override string TableName => "tsteuerklasse";

        /// <summary>
        /// Gibt die Bezeichnung der Steuerklasse an.
        /// </summary>
        public string Name
        {
            get { return (string)this[(int)Columns.Name]; }
            set { this[(int)Columns.Name] = value; }
        }

        /// <summary>
        /// Gibt an, ob es sich bei der Steuerklasse um den Standard handelt (Spalte nStandard)
        /// </summary>
        public bool KomplettAusgeliefert
        {
            // nStandard is stored as an integer and converted to bool by DecodeIntBool and
            // EncodeIntBool.
            get { return DecodeIntBool((int)Columns.Standard); }
            set { EncodeIntBool((int)Columns.Standard, value); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// registriert alle in diese Klasse vorhandenen Spalten
        /// </summary>
        protected override void RegisterColumns()
        {
            // ID is registered as a column but has no public property; the base class reads it by
            // its index.
            RegisterColumn((int)Columns.ID, "kSteuerklasse");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Standard, "nStandard");
        }
        #endregion
    }
}

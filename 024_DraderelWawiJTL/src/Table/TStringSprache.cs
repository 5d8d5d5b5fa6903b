using System;

namespace Draderel.Wawi.JTL.Table
{
    /// <summary>
    /// Die Tabelle tStringSprache der JTL-Wawi
    /// </summary>
    [Serializable]
    public sealed class TStringSprache : WawiTable
    {
        #region Enums

        /// <summary>
        /// die vordefinierten Spalten der Tabelle
        /// </summary>
        public enum Columns
        {
            /// <summary>
            /// The enum order gives the column indexes for kString, kSprache and cValue.
            /// </summary>
            String,
            Sprache,
            Value
        }

        #endregion

        #region Constructors

        /// <summary>
        /// initialisiert eine neue Instanz der TStringSprache-Klasse
        /// </summary>
        public TStringSprache()
            : base(typeof(Columns))
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gibt den Namen der Tabelle an
        /// </summary>
        public override string TableName => "tStringSprache";

        /// <summary>
        /// bestimmt, ob die Tabelle als Spalten ein ID Feld hat
        /// </summary>
        public override bool HasId => false;

        /// <summary>
        /// Die ID ds Strings
        /// </summary>
        public int TextAttr
        {
            // The property is named TextAttr but maps to the kString column.
            get { return GetValue<int>((int)Columns.String); }
            set { this[(int)Columns.String] = value; }
        }

        /// <summary>
        /// Die ID der Sprache
        /// </summary>
        public int Sprache
        {
            get { return GetValue<int>((int)Columns.Sprache); }
            set { this[(int)Columns.Sprache] = value; }
        }

        /// <summary>
        /// Der Wert
        /// </summary>
        public string Value
        {
            // cValue may be NULL; the direct cast then returns null.
            get { return (string)this[(int)Columns.Value]; }
            set { this[(int)Columns.Value] = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// registriert alle in diese Klasse vorhandenen Spalten
        /// </summary>
        protected override void RegisterColumns()
        {
            // The table has no single ID column; kString and kSprache together identify a row.
            RegisterColumn((int)Columns.String, "kString");
            RegisterColumn((int)Columns.Sprache, "kSprache");
            RegisterColumn((int)Columns.Value, "cValue");
        }
        #endregion
    }
}

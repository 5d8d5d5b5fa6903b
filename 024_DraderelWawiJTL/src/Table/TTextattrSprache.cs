using System;

namespace Draderel.Wawi.JTL.Table
{
    /// <summary>
    /// Die Tabelle ttextattrSprache der Wawi
    /// </summary>
    [Serializable]
    public sealed class TTextattrSprache : WawiTable
    {
        #region Enums

        /// <summary>
        /// die vordefinierten Spalten der Tabelle
        /// </summary>
        public enum Columns
        {
            /// <summary>
            /// The enum order gives the column indexes for kTextAttr, kSprache and cValue.
            /// </summary>
            TextAttr,
            Sprache,
            Value
        }

        #endregion

        #region Constructors

        /// <summary>
        /// initialisiert eine neue Instanz der TTextattrSprache-Klasse
        /// </summary>
        public TTextattrSprache()
            : base(typeof(Columns))
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gibt den Namen der Tabelle an
        /// </summary>
        public override string TableName => "ttextattrSprache";

        /// <summary>
        /// bestimmt, ob die Tabelle als Spalten ein ID Feld hat
        /// </summary>
        public override bool HasId => false;

        /// <summary>
        /// Die ID des Textattributs
        /// </summary>
        public int TextAttr
        {
            // kTextAttr is read as int through GetValue.
            get { return GetValue<int>((int)Columns.TextAttr); }
            set { this[(int)Columns.TextAttr] = value; }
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
        /// Der Wert der Textes
        /// </summary>
        public string Value
        {
            // The text may be NULL; the direct cast then returns null.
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
            // The table has no ID column; kTextAttr and kSprache together identify a row.
            RegisterColumn((int)Columns.TextAttr, "kTextAttr");
            RegisterColumn((int)Columns.Sprache, "kSprache");
            RegisterColumn((int)Columns.Value, "cValue");
        }
        #endregion
    }
}

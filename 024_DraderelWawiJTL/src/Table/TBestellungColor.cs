using Draderel.Common.Logging;
using Draderel.Common.Database.Unicorn;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Wawi.JTL.Table
{
    /// <summary>
    /// die Tabelle tBestellungColor der Wawi
    /// </summary>
    [System.Serializable]
    public sealed class TBestellungColor : WawiTable
    {
        #region Enums

        /// <summary>
        /// die vordefinierten Spalten der Tabelle
        /// </summary>
        public enum Columns
        {
            /// <summary>
            /// The enum order gives the column indexes used by RegisterColumns and the properties,
            /// so the two must stay in step.
            /// </summary>
            Color,
            Name,
        }

        #endregion

        #region Constructor

        /// <summary>
        /// initialisiert eine neue Instanz der TBestellungColor-Klasse
        /// </summary>
        public TBestellungColor()
            : base(typeof(Columns))
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// bestimmt, ob die Tabelle als Spalten ein ID Feld hat
        /// </summary>
        public override bool HasId => false;

        /// <summary>
        /// Gibt an ob zum Einfuegen in DB ein freier Datensatz-Index
        /// vom eigenen Prozedersystem zu benutzen ist - oder nicht.
        /// </summary>
        public override bool UsePkProcedure => false;

        /// <summary>
        /// Gibt den Namen der Tabelle an
        /// </summary>
        public override string TableName => "tBestellungColor";

        /// <summary>
        /// Zeigt das Feld kColor, welches die Farb-ID angibt
        /// </summary>
        public long Color
        {
            // GetValue<long> is used for the key, while Name below casts the raw cell directly.
            get { return GetValue<long>((int)Columns.Color); }
            set { this[(int)Columns.Color] = value; }
        }

        /// <summary>
        /// Zeigt den Farbnamen
        /// </summary>
        public string Name
        {
            get { return (string)this[(int)Columns.Name]; }
            set { this[(int)Columns.Name] = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// registriert alle in diese Klasse vorhandenen Spalten
        /// </summary>
        protected override void RegisterColumns()
        {
            // These map to kColor and cName; the table has no separate ID column (HasId is false).
            RegisterColumn((int)Columns.Color, "kColor");
            RegisterColumn((int)Columns.Name, "cName");
        }

        #endregion

        #region static methods

        /// <summary>
        /// Liefert den Bestellungs Color anhand der Farbe der Bestellung, ansonsten wird einer neu angelegt mit der Farbe in Ini wenn so eingestellt
        /// </summary>
        /// <param name="wawi">DatabaseConnection</param>
        /// <param name="orderColor">ID des Color aus JTL-Wawi</param>
        /// <param name="shop">Shop</param>
        /// <returns>ID of JTL tBestellungColor</returns>
        public static long GetOrCreateColog(global::Draderel.Common.Database.DatabaseConnector wawi, long orderColor, UShop shop)
        {
            // The passed colour ID is the fallback: if the lookup below throws, the caller gets
            // back exactly the ID it passed in.
            var result = orderColor;
            //Validieren wenn man Farbe Color in Ini eingegeben hat, ansonsten bestehenden Color verwenden
            try
            {
                // Any exception from the colour lookup is logged as a warning for this shop and
                // never reaches the caller.
                result = TFarbe.GetOrCreateColor(wawi, result, shop);
            }
            catch (System.Exception e)
            {
                Log.Warning(e, shop);
            }

            // This returns either the ID from TFarbe.GetOrCreateColor or the unchanged orderColor.
            return result;
        }

        #endregion
    }
}

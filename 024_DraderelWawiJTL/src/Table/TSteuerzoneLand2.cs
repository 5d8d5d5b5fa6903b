using System;
using Draderel.Common.Database;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.Table
{
    /// <summary>
    /// Tabelle tsteuerzoneland der JTL-Wawi
    /// </summary>
    [Serializable]
    public sealed class TSteuerzoneLand2 : WawiTable
    {
        #region Enums

        /// <summary>
        /// die vordefinierten Spalten der Tabelle
        /// </summary>
        private enum Columns
        {
            /// <summary>
            /// The enum is private, so query filters on these columns are only possible inside this
            /// class.
            /// </summary>
            Steuerzone,
            Iso
        }

        #endregion

        #region Constructors

        /// <summary>
        /// initialisiert eine neue Instanz der TSteuerzoneLand2-Klasse
        /// </summary>
        public TSteuerzoneLand2()
            : base(typeof(Columns))
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gibt den Namen der Tabelle an
        /// </summary>
        public override string TableName => "tsteuerzoneland";

        /// <summary>
        /// Die eindeutige Steuerzone
        /// </summary>
        public int Steuerzone
        {
            // kSteuerzone is read as int, while GetSteuerzone returns long.
            get { return GetValue<int>((int)Columns.Steuerzone); }
            set { this[(int)Columns.Steuerzone] = value; }
        }

        /// <summary>
        /// Das ISO des Landes der Steuerzone
        /// </summary>
        public string Iso
        {
            get { return (string)this[(int)Columns.Iso]; }
            set { this[(int)Columns.Iso] = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// registriert alle in diese Klasse vorhandenen Spalten
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Steuerzone, "kSteuerzone");
            RegisterColumn((int)Columns.Iso, "cISO");
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// The result goes through the cache, so repeated lookups for the same ISO code may not go
        /// back to the database.
        /// </summary>
        private static long? GetFirstIdByIso(DatabaseConnector wawi, string sIso2)
        {
            var where = wawi.Select<TSteuerzoneLand2>()
                            .Where(Columns.Iso, sIso2);
            // Returns null when no row has this ISO code; with several matches, only the first one
            // counts.
            return CachedExecuteFirst(wawi, where)?.Id;
        }

        /// <summary>
        /// Returns -1 when the country's ISO2 code has no tax zone, so callers must check for -1
        /// rather than null.
        /// </summary>
        public static long GetSteuerzone(DatabaseConnector wawi, Land land)
        {
            var steuerzoneId = GetFirstIdByIso(wawi, land.Iso2);
            if (steuerzoneId == null)
                return -1;
            return steuerzoneId.Value;
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using DatabaseConnector = Draderel.Common.Database.DatabaseConnector;
using Artikel = Draderel.Common.Artikel;
using Land = Draderel.Common.Interface.Land;
using Draderel.Common.Utils;
using Draderel.Common.Logging;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.Table
{
    /// <summary>
    /// Die View vLagerbestandProLager der Wawi
    /// </summary>
    [Serializable]
    public class VLagerbestandProLager : WawiTable
    {
        #region Enums

        /// <summary>
        /// die vordefinierten Spalten der Tabelle
        /// </summary>
        public enum Columns
        {
            /// <summary>
            /// The enum order is the column index order that RegisterColumns uses.
            /// </summary>
            Artikel,
            Bestand,
            Warenlager
        }

        #endregion

        #region Constructors

        /// <summary>
        /// initialisiert eine neue Instanz der VLagerbestandProLager-Klasse
        /// </summary>
        public VLagerbestandProLager()
            : base(typeof(Columns))
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gibt den Namen der Tabelle an
        /// </summary>
        public override string TableName => "vLagerbestandProLager";

        /// <summary>
        /// Die ID des Artikels
        /// </summary>
        private long Artikel
        {
            // These properties are private, so callers only get stock figures through the static
            // methods below.
            get { return GetValue<long>((int)Columns.Artikel); }
            set { this[(int)Columns.Artikel] = value; }
        }

        /// <summary>
        /// Der Bestand
        /// </summary>
        private decimal Bestand
        {
            get { return GetValue<decimal>((int)Columns.Bestand); }
            set { this[(int)Columns.Bestand] = value; }
        }

        /// <summary>
        /// Die ID der Warenlagers
        /// </summary>
        private long Warenlager
        {
            get { return GetValue<long>((int)Columns.Warenlager); }
            set { this[(int)Columns.Warenlager] = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// registriert alle in diese Klasse vorhandenen Spalten
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Bestand, "fBestand");
            RegisterColumn((int)Columns.Warenlager, "kWarenlager");
        }

        #endregion

        #region static methods

        /// <summary>
        /// Funktion zum holen des Lagebestand aus einem spezielle Lager
        /// </summary>
        /// <param name="wawi">Datenbankverbindung</param>
        /// <param name="artikel">Artikel dar geholt werden soll</param>
        /// <param name="warenlager">Lager von Artikel</param>
        /// <returns>Bestand</returns>
        public static decimal GetLagerbestand(DatabaseConnector wawi, Artikel artikel, long warenlager)
        {
            // Only fBestand is read. If the article has no row for this warehouse, the result is 0
            // rather than null.
            return wawi.Select<VLagerbestandProLager>().ExplicitColumns(Columns.Bestand)
                .Where(Columns.Artikel, artikel.WawiId).Where(Columns.Warenlager, warenlager)
                .ExecuteFirst()?.Bestand ?? 0;
        }

        /// <summary>
        /// Gets Stock per Country
        /// </summary>
        /// <param name="wawi">Datenbankverbindung</param>
        /// <param name="artikel">Artikel von dem man bestand wissen möchte</param>
        public static Dictionary<Land, decimal> GetLagerbestandByLand(DatabaseConnector wawi, Artikel artikel)
        {
            // The dictionary starts empty, so a failure inside DoCatched returns an empty result
            // instead of throwing.
            var bestandDict = new Dictionary<Land, decimal>();
            ExceptionUtils.DoCatched(() =>
            {
                // Warehouses are grouped by country; each country's stock is the sum over all of
                // its warehouses.
                var lagerByLand = TWarenLager.GetWarenLagerByLand(wawi);

                // Example: if DE has warehouses 1 and 2 holding 3 and 4.5 units, DE maps to 7.5. A
                // country with no matching rows gets the default 0m.
                bestandDict = lagerByLand.ToDictionary(x => x.Key,
                    // ReSharper disable once AccessToModifiedClosure
                    v => wawi
                        .AggregateFunction<VLagerbestandProLager>(0m)
                        .Sum(Columns.Bestand)
                        .Where(Columns.Artikel, artikel.WawiId)
                        .WhereIn(Columns.Warenlager, v.Value.Select(x => x.WawiId)).Execute());
            }, logLevel: Log.LogLevel.Warning);
            // Any exception is logged at Warn level; the caller cannot tell "no stock" apart from
            // "query failed".
            return bestandDict;
        }

        #endregion
    }
}

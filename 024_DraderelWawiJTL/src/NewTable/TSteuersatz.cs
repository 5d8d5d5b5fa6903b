/*
 * Maps rows of the tSteuersatz table, where each row ties a tax zone and tax class to a rate and
 * four tax key columns. The lookups filter by class and optionally zone and take the first row
 * from a cached query. GetSteuersatz returns a caller-supplied fallback when no row is found.
 * GetSteuerschlüssel picks one of the four key columns from three flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Logging;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TSteuersatz : WawiTable
    {
        /// <summary>
        /// Enum values are the indexes registered in RegisterColumns; Id maps to kSteuersatz.
        /// </summary>
        private enum Columns
        {
            Id = 0, Steuerzone, Steuerklasse, Steuersatz, Prio, 
            StSchl, StSchlIGL, StSchlUStIGL, StSchlReverse
        }

        public TSteuersatz() : base(typeof(Columns)) { }
        override public string TableName { get { return "tSteuersatz"; } }

        public int Steuerzone { get { return GetValue<int>(Columns.Steuerzone); } set { this[Columns.Steuerzone] = value; } }
        public int Steuerklasse { get { return GetValue<int>(Columns.Steuerklasse); } set { this[Columns.Steuerklasse] = value; } }
        public decimal Steuersatz { get { return GetValue<decimal>(Columns.Steuersatz); } set { this[Columns.Steuersatz] = value; } }
        public byte Prio { get { return GetValue<byte>(Columns.Prio); } set { this[Columns.Prio] = value; } }
        public int StSchl { get { return GetValue<int>(Columns.StSchl); } set { this[Columns.StSchl] = value; } }
        public int StSchlIGL { get { return GetValue<int>(Columns.StSchlIGL); } set { this[Columns.StSchlIGL] = value; } }
        public int StSchlUStIGL { get { return GetValue<int>(Columns.StSchlUStIGL); } set { this[Columns.StSchlUStIGL] = value; } }
        public int? StSchlReverse { get { return GetValue<int>(Columns.StSchlReverse); } set { this[Columns.StSchlReverse] = value; } }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Id, "kSteuersatz");
            RegisterColumn((int)Columns.Steuerzone, "kSteuerzone");
            RegisterColumn((int)Columns.Steuerklasse, "kSteuerklasse");
            RegisterColumn((int)Columns.Steuersatz, "fSteuersatz");
            RegisterColumn((int)Columns.Prio, "nPrio");
            RegisterColumn((int)Columns.StSchl, "kStSchl");
            RegisterColumn((int)Columns.StSchlIGL, "kStSchlIGL");
            RegisterColumn((int)Columns.StSchlUStIGL, "kStSchlUStIGL");
            RegisterColumn((int)Columns.StSchlReverse, "kStSchlReverse");
        }


        /// <summary>
        /// Loads the full row, all columns included, because GetSteuerschlüssel reads the key
        /// columns from it. It returns null when no row matches both zone and class.
        /// </summary>
        private static TSteuersatz GetByZoneKlasse(DatabaseConnector wawi, long steuerzone, long steuerklasse)
        {
            var steuersaetze = wawi.Select<TSteuersatz>()
                .Where(Columns.Steuerklasse, steuerklasse)
                .Where(Columns.Steuerzone, steuerzone)
                ;

            return TableObject.CachedExecuteFirst(wawi, steuersaetze);
        }

        /// <summary>
        /// Loads only the Steuersatz column. The zone filter is applied only when steuerzone has a
        /// value; with null, the first rate of the class in any zone is returned. It returns null
        /// when nothing matches.
        /// </summary>
        private static decimal? GetSatzByZoneKlasse(DatabaseConnector wawi, int? steuerzone, int steuerklasse)
        {
            var steuersaetze = wawi.Select<TSteuersatz>()
                .ExplicitColumns(Columns.Steuersatz)
                .Where(Columns.Steuerklasse, steuerklasse);

            if(steuerzone.HasValue)
                steuersaetze.Where(Columns.Steuerzone, steuerzone.Value);


            return TableObject.CachedExecuteFirst(wawi, steuersaetze)?.Steuersatz;
        }

        /// <summary>
        /// Dieser Suchtyp wird verwendet, wenn die Zone nicht eindeutig bestimmt werden kann<br />
        /// Beispiel: Errechnete Zone war 1 (== Deutschland). Allerdings ist der Kunde in Düsseldorf und seine USt-Id vom Finanzamt Bochum-Herne geprüft<br />
        /// Dann wird diese Funktion den Fallback verwenden und den Steuersatz der Steuerklasse egal in welcher Zone nutzen, Hauptsache es ist deutschland mit 19%
        /// </summary>
        /// <param name="wawi"></param>
        /// <param name="steuerklasseId"></param>
        /// <returns></returns>
        public static decimal? GetFirstSteuersatzBySteuerklasse(DatabaseConnector wawi, int steuerklasseId)
        {
            // Filters on the class alone and sets no ordering, so when several zones hold the
            // class, the rate comes from whichever row the query returns first.
            var steuersaetze = wawi.Select<TSteuersatz>()
                .ExplicitColumns(Columns.Steuersatz)
                .Where(Columns.Steuerklasse, steuerklasseId);

            return TableObject.CachedExecuteFirst(wawi, steuersaetze)?.Steuersatz;
        }



        /// <summary>
        /// Liefert den Steuersatz für Steuerzone und Steuerklasse, sonst den Fallback
        /// </summary>
        /// <param name="wawi"></param>
        /// <param name="steuerzone"></param>
        /// <param name="steuerklasse"></param>
        /// <param name="fallback"></param>
        /// <returns></returns>
        public static decimal GetSteuersatz(DatabaseConnector wawi, long steuerzone, long steuerklasse, decimal fallback = 19)
        {
            // Both ids are narrowed to int, and the zone is always passed with a value, so the
            // zone filter always applies.
            var ret = GetSatzByZoneKlasse(wawi, (int)steuerzone, (int)steuerklasse);
            // Only a missing row gives the fallback; a stored rate of 0 is returned as 0. For
            // example, with no row for zone 5 and class 1 the result is 19, the default fallback.
            return ret == null ? fallback : ret.GetValueOrDefault();
        }



        /// <summary>
        /// Holt den passenden Steuerschlüssel aus der Wawi
        /// </summary>
        /// <param name="wawi"></param>
        /// <param name="steuerzone"></param>
        /// <param name="steuerklasse"></param>
        /// <param name="istIgl"></param>
        /// <param name="istUstIgl"></param>
        /// <param name="istReverseChargeVerfahren"></param>
        /// <returns></returns>
        public static int? GetSteuerschlüssel(DatabaseConnector wawi, long steuerzone, long steuerklasse, bool istIgl = false, bool istUstIgl = false, bool istReverseChargeVerfahren = false)
        {
            try
            {
                //Sind steuerklasse und steuerzone valide?
                var steuersatz = GetByZoneKlasse(wawi, steuerzone, steuerklasse);
                if (steuersatz == null)
                    return null;

                // With no flag set, the plain StSchl is returned. Otherwise the flags are tested
                // in order: Igl before UstIgl before reverse charge. With both istUstIgl and
                // istReverseChargeVerfahren true, StSchlUStIGL is returned.
                if (!istIgl && !istUstIgl && !istReverseChargeVerfahren)
                {
                    return steuersatz.StSchl;
                }
                else if (istIgl)
                {
                    return steuersatz.StSchlIGL;
                }
                else if (istUstIgl)
                {
                    return steuersatz.StSchlUStIGL;
                }
                else if (istReverseChargeVerfahren)
                {
                    return steuersatz.StSchlReverse;
                }

                //leider kein passender Steuerschlüssel gefunden
                return null;
            }
            catch (Exception ex)
            {
                // Query or read failures are logged as warnings and the method returns null, the
                // same result as when no row matches.
                Log.Warning(ex);
            }
            return null;
        }
    }
}

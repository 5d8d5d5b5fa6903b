/*
 * Maps rows of the tLieferscheinPos table, each linking a delivery note to an order line with a
 * shipped quantity, and offers static lookups on them. Each Columns member is an index that
 * RegisterColumns binds to a database column name, and the properties read and write values
 * through that index. The id-based lookups skip the query for ids of zero or less and can bypass
 * the cache when bWithoutCache is true. The two methods at the end restrict rows to one order
 * through a subquery on tLieferschein.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TLieferscheinPos : WawiTable
    {
        public override string TableName { get { return "tLieferscheinPos"; } }

        /// <summary>
        /// These values are the indexes passed to the indexer, GetValue and RegisterColumn, so each
        /// property and its RegisterColumns entry must use the same member; the enum is private, so
        /// only this class can build filters on these columns.
        /// </summary>
        private enum Columns : int
        {
            ID = 0,
            Lieferschein = 1,
            BestellPos = 2,
            Anzahl = 3
        }

        public TLieferscheinPos() : base(typeof(Columns)) { }

        public int Lieferschein
        {
            get { return (int)GetValue<int>((int)Columns.Lieferschein); }
            set { this[(int)Columns.Lieferschein] = value; }
        }

        public int BestellPos
        {
            get { return (int)GetValue<int>((int)Columns.BestellPos); }
            set { this[(int)Columns.BestellPos] = value; }
        }

        public decimal Anzahl
        {
            get { return (decimal)GetValue<decimal>((int)Columns.Anzahl); }
            set { this[(int)Columns.Anzahl] = value; }
        }

        protected override void RegisterColumns()
        {
            this.RegisterColumn((int)Columns.ID, "kLieferscheinPos");
            this.RegisterColumn((int)Columns.Lieferschein, "kLieferschein");
            this.RegisterColumn((int)Columns.BestellPos, "kBestellPos");
            this.RegisterColumn((int)Columns.Anzahl, "fAnzahl");
        }

        /// <summary>
        /// For id &lt;= 0 it returns null without querying; otherwise it returns the first row
        /// whose kLieferscheinPos equals id.
        /// </summary>
        public static TLieferscheinPos GetById( DatabaseConnector wawi, int id, bool bWithoutCache = false )
        {
            if ( id <= 0 )
            {
                return null;
            }

            var action = wawi.Select<TLieferscheinPos>().Where(Columns.ID, id, false);
            if ( bWithoutCache )
            {
                action.WithoutCache();
            }
            return action.ExecuteFirst();
        }

        /// <summary>
        /// Only kBestellPos is loaded, so the row's other properties are not filled from the
        /// database. Null comes back for id &lt;= 0 and, through ?., when no row matches.
        /// </summary>
        public static int? GetBestellPosIdById( DatabaseConnector wawi, int id, bool bWithoutCache = false )
        {
            if ( id <= 0 )
            {
                return null;
            }

            var action = wawi.Select<TLieferscheinPos>().ExplicitColumns( Columns.BestellPos ).Where( Columns.ID, id, false );
            if ( bWithoutCache )
            {
                action.WithoutCache();
            }
            return action.ExecuteFirst()?.BestellPos;
        }

        /// <summary>
        /// Returns an empty list, not null, when lieferscheinId &lt;= 0, so callers can iterate
        /// without a null check; for example 0 gives an empty list and no query is run.
        /// </summary>
        public static List<TLieferscheinPos> GetByLieferscheinId( DatabaseConnector wawi, long lieferscheinId, bool bWithoutCache = false )
        {
            if ( lieferscheinId <= 0 )
            {
                return new List<TLieferscheinPos>();
            }

            var action = wawi.Select<TLieferscheinPos>().Where( Columns.Lieferschein, lieferscheinId, false );
            if ( bWithoutCache )
            {
                action.WithoutCache();
            }
            return action.Execute();
        }

        /// <summary>
        /// Sums the quantity shipped for one order line, counting only delivery notes of the given
        /// order. bestellungId is placed into the SQL text itself, not passed as a parameter. The
        /// 0m sets the result type to decimal, so fractional quantities are kept in this result.
        /// </summary>
        public static decimal GetAnzahlHack1( DatabaseConnector wawi, long bestellPosId, long bestellungId )
        {
            return wawi.AggregateFunction<TLieferscheinPos>( 0m ).Sum( Columns.Anzahl ).Where( Columns.BestellPos, "=", bestellPosId, $" AND kLieferschein IN (SELECT kLieferschein FROM tLieferschein WHERE kBestellung = {bestellungId})", false ).Execute();
        }

        public static List<int> GetListBestellPosHack1( DatabaseConnector wawi, long bestellPosId, long bestellungId )
        {
            return wawi.Select<TLieferscheinPos>().ExplicitColumns( Columns.BestellPos ).Where( Columns.BestellPos, "=", bestellPosId, $" AND kLieferschein IN (SELECT kLieferschein FROM tLieferschein WHERE kBestellung = {bestellungId})", false ).Execute().Select( x => x.BestellPos ).ToList();
        }
    }
}

/*
 * Reads stock figures per article from the vLagerbestandEx view. It can return the available stock
 * for one article, own stock minus reservations for one article, or the available stock for all
 * articles as a dictionary. Each query selects only the columns it reads, and the row properties
 * are private, so the view is used only through these static methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Common.Logging;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public class VLagerbestandEx : WawiTable
    {
        public enum Columns
        {
            Artikel,
            Verfuegbar,
            Reserviert,
            EigenerBestand
        }

        public VLagerbestandEx() : base(typeof(Columns))
        {

        }

        public override string TableName => "vLagerbestandEx";

        private long Artikel => GetValue<long>((int)Columns.Artikel);
        private decimal Verfuegbar => GetValue<decimal>((int)Columns.Verfuegbar);
        private decimal Reserviert => GetValue<decimal>((int)Columns.Reserviert);
        private decimal EigenerBestand => GetValue<decimal>((int)Columns.EigenerBestand);

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Verfuegbar, "fVerfuegbar");
            RegisterColumn((int)Columns.Reserviert, "fReserviert");
            RegisterColumn((int)Columns.EigenerBestand, "fEigenerBestand");
        }

        /// <summary>
        /// Only fVerfuegbar is requested. An article with no row in the view yields zero.
        /// </summary>
        public static decimal GetLagerbestand(DatabaseConnector wawi, Draderel.Common.Artikel artikel)
        {
            var lagerbestand = wawi.Select<VLagerbestandEx>()
                .ExplicitColumns(Columns.Verfuegbar)
                .Where(Columns.Artikel, artikel.WawiId)
                .ExecuteFirst();
            return lagerbestand?.Verfuegbar ?? decimal.Zero;
        }

        /// <summary>
        /// Returns fEigenerBestand minus fReserviert from the first row; for example, 10 own and 3
        /// reserved give 7. The result goes negative when reservations exceed own stock, and no row
        /// gives zero.
        /// </summary>
        public static decimal GetLokalerBestand(DatabaseConnector wawi, Draderel.Common.Artikel artikel)
        {
            var lagerbestand = wawi.Select<VLagerbestandEx>()
                .ExplicitColumns(Columns.EigenerBestand, Columns.Reserviert)
                .Where(Columns.Artikel, artikel.WawiId)
                .ExecuteFirst();
            if(lagerbestand != null)
                return lagerbestand.EigenerBestand - lagerbestand.Reserviert;
            return decimal.Zero;
        }

        /// <summary>
        /// Any exception is logged and an empty dictionary is returned; this includes the one
        /// ToDictionary throws when a kArtikel repeats. The assignment happens only after
        /// ToDictionary finishes, so a failure never leaves a partial map.
        /// </summary>
        public static Dictionary<long, decimal> GetLagerbestaende(DatabaseConnector wawi)
        {
            var result = new Dictionary<long, decimal>();
            try
            {
                result = wawi.Select<VLagerbestandEx>()
                    .ExplicitColumns(Columns.Artikel, Columns.Verfuegbar)
                    .Execute()
                    .ToDictionary(k => k.Artikel, v => v.Verfuegbar);
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
            return result;
        }
    }
}

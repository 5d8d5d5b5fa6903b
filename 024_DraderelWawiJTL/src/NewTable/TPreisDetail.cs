using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// The amounts of a price row (tPreisDetail): one net price from a quantity on (nAnzahlAb),
    /// so one price row can carry a price scale.
    /// </summary>
    [Serializable]
    public sealed class TPreisDetail : WawiTable
    {
        public enum Columns
        {
            Preis,
            AnzahlAb,
            NettoPreis
        }

        public TPreisDetail() : base(typeof(Columns))
        {
        }

        public override string TableName => "tPreisDetail";

        public override bool HasId => false;

        public int Preis
        {
            get => GetValue<int>((int)Columns.Preis);
            set => this[(int)Columns.Preis] = value;
        }

        public int AnzahlAb
        {
            get => GetValue<int>((int)Columns.AnzahlAb);
            set => this[(int)Columns.AnzahlAb] = value;
        }

        public decimal NettoPreis
        {
            get => GetValue<decimal>((int)Columns.NettoPreis);
            set => this[(int)Columns.NettoPreis] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Preis, "kPreis");
            RegisterColumn((int)Columns.AnzahlAb, "nAnzahlAb");
            RegisterColumn((int)Columns.NettoPreis, "fNettoPreis");
        }

        /// <summary>
        /// The net price of the smallest quantity; null when the price row has no amounts.
        /// </summary>
        public static decimal? GetNettoPreisByPreisId(DatabaseConnector wawi, long preisId)
        {
            return wawi.Select<TPreisDetail>()
                .Where(Columns.Preis, preisId)
                .OrderBy(Columns.AnzahlAb)
                .ExecuteFirst()?.NettoPreis;
        }

        /// <summary>
        /// The price scale: net price by quantity from which it applies; null when the price row
        /// has no amounts.
        /// </summary>
        public static Dictionary<int, decimal> GetNettoPreise(DatabaseConnector wawi, long preisId)
        {
            var details = wawi.Select<TPreisDetail>().Where(Columns.Preis, preisId).Execute();
            if (details.Count == 0)
                return null;

            return details.GroupBy(x => x.AnzahlAb).ToDictionary(x => x.Key, x => x.First().NettoPreis);
        }
    }
}

using System;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// A special price of an article (tArtikelSonderpreis). It may be bound to a date range
    /// (nIstDatum, dStart to dEnde, both days included) and to stock (nIstAnzahl: it holds while
    /// the stock is above nAnzahl). The amounts per shop and customer group are in tSonderpreise.
    /// </summary>
    [Serializable]
    public sealed class TArtikelSonderpreis : WawiTable
    {
        public enum Columns
        {
            ID,
            Artikel,
            Aktiv,
            Start,
            Anzahl,
            IstAnzahl,
            IstDatum,
            Ende
        }

        public TArtikelSonderpreis() : base(typeof(Columns))
        {
        }

        public override string TableName => "tArtikelSonderpreis";

        public int Artikel
        {
            get => GetValue<int>((int)Columns.Artikel);
            set => this[(int)Columns.Artikel] = value;
        }

        public bool Aktiv
        {
            get => DecodeStringBool((int)Columns.Aktiv);
            set => EncodeStringBool((int)Columns.Aktiv, value);
        }

        public DateTime? Start
        {
            get => GetValueOrNull<DateTime>((int)Columns.Start);
            set => this[(int)Columns.Start] = value;
        }

        public decimal Anzahl
        {
            get => GetValue<decimal>((int)Columns.Anzahl);
            set => this[(int)Columns.Anzahl] = value;
        }

        public bool IstAnzahl
        {
            get => DecodeIntBool((int)Columns.IstAnzahl);
            set => EncodeIntBool((int)Columns.IstAnzahl, value);
        }

        public bool IstDatum
        {
            get => DecodeIntBool((int)Columns.IstDatum);
            set => EncodeIntBool((int)Columns.IstDatum, value);
        }

        public DateTime? Ende
        {
            get => GetValueOrNull<DateTime>((int)Columns.Ende);
            set => this[(int)Columns.Ende] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kArtikelSonderpreis");
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Aktiv, "cAktiv");
            RegisterColumn((int)Columns.Start, "dStart");
            RegisterColumn((int)Columns.Anzahl, "nAnzahl");
            RegisterColumn((int)Columns.IstAnzahl, "nIstAnzahl");
            RegisterColumn((int)Columns.IstDatum, "nIstDatum");
            RegisterColumn((int)Columns.Ende, "dEnde");
        }

        /// <summary>
        /// Whether the special price holds today for this stock.
        /// </summary>
        public bool IsValid(DateTime heute, decimal lagerbestand)
        {
            if (!Aktiv)
                return false;
            if (IstDatum && (Start?.Date > heute.Date || Ende?.Date < heute.Date))
                return false;
            return !IstAnzahl || lagerbestand > Anzahl;
        }

        /// <summary>
        /// The article's special price that holds today for this stock and has an amount for the
        /// shop and customer group; null when there is none.
        /// </summary>
        public static TArtikelSonderpreis GetValidByArtikelIdLagerbestand(DatabaseConnector wawi, long artikelId, decimal lagerbestand, long shopId, long kundenGruppeId)
        {
            var heute = DateTime.Now;
            return wawi.Select<TArtikelSonderpreis>()
                .Where(Columns.Artikel, artikelId)
                .Where(Columns.Aktiv, "Y")
                .Execute()
                .Where(x => x.IsValid(heute, lagerbestand))
                .FirstOrDefault(x => TSonderpreise.GetNetttoPreis(wawi, x.Id, shopId, kundenGruppeId) != null);
        }
    }
}

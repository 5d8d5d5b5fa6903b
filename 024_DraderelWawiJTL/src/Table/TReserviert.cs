/*
 * Maps reserved quantities of an article, keyed by article, a key and a platform, and adds to them
 * per order position.
 */
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.Table {
    [System.Serializable]
    public sealed class TReserviert : WawiTable {
        public TReserviert() : base(typeof(Columns)) { }
        public override string TableName => "tReserviert";
        /// <summary>
        /// There is no ID column, so rows are picked only by their three key columns, as
        /// AddReserviert does.
        /// </summary>
        public override bool HasId => false; 
        public int Artikel { get => GetValue<int>((int)Columns.Artikel); set => this[(int)Columns.Artikel] = value; }
        public float Anzahl { get => GetValue<float>((int)Columns.Anzahl); set => this[(int)Columns.Anzahl] = value; }
        public int Key { get => GetValue<int>((int)Columns.Key); set => this[(int)Columns.Key] = value; }
        public int Platform { get => GetValue<int>((int)Columns.Platform); set => this[(int)Columns.Platform] = value; }


        protected override void RegisterColumns() {
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Anzahl, "fAnzahl");
            RegisterColumn((int)Columns.Key, "kKey");
            RegisterColumn((int)Columns.Platform, "kPlattform");
        }

        /// <summary>
        /// Finds the row for this article, the order position's Id as key and the fixed platform
        /// constant, or builds a new one. It then adds the article's Menge to Anzahl and writes the
        /// row through Update, filtered on the same three values. Repeated calls add up: Anzahl 2
        /// plus Menge 3 gives 5.
        /// </summary>
        public static void AddReserviert(DatabaseConnector wawi, Artikel artikel, TBestellpos tBestellpos) {
            TReserviert tReserviert = wawi.Select<TReserviert>()
                .Where(Columns.Artikel, artikel.WawiId)
                .Where(Columns.Key, (int)tBestellpos.Id)
                .Where(Columns.Platform, JtlConnector.PlatformDraderel)
                .ExecuteFirst();
            if (tReserviert == null) {
                tReserviert = new() {
                    Artikel = (int)artikel.WawiId,
                    Key = (int)tBestellpos.Id,
                    Platform = JtlConnector.PlatformDraderel
                };
            }
            // Menge is cast to float, the type Anzahl is held in.
            tReserviert.Anzahl += (float)artikel.Menge;
            wawi.Update(tReserviert)
                .Where(Columns.Artikel, artikel.WawiId)
                .Where(Columns.Key, (int)tBestellpos.Id)
                .Where(Columns.Platform, JtlConnector.PlatformDraderel)
                .Execute();
        }

        public enum Columns {
            Artikel,
            Anzahl,
            Key,
            Platform
        }
    }
}

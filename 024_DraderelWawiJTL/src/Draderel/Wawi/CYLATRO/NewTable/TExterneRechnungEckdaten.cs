/*
 * Maps the totals row of Verkauf.tExterneRechnungEckdaten, with gross and net sums and a position
 * count, and declares the input row for the SQL type Rechnung.TYPE_spRechnungEckdatenBerechnen,
 * built from a TRechnung.
 */
namespace Draderel.Wawi.CYLATRO.NewTable {
    using System;
    using static Draderel.Common.Database.CustomTypeGeneration;
    using Draderel.Wawi.JTL.NewTable;
    
    [Serializable()]
    public sealed class TExterneRechnungEckdaten : WawiTable {
        
        public TExterneRechnungEckdaten() : 
                base(typeof(Columns)) {
        }
        
        public override string TableName {
            get {
                return "Verkauf.tExterneRechnungEckdaten";
            }
        }
        
        public decimal SummeBrutto {
            get {
                return this.GetValue<decimal>(((int)(Columns.SummeBrutto)));
            }
            set {
                this[((int)(Columns.SummeBrutto))] = value;
            }
        }
        
        public decimal SummeNetto {
            get {
                return this.GetValue<decimal>(((int)(Columns.SummeNetto)));
            }
            set {
                this[((int)(Columns.SummeNetto))] = value;
            }
        }
        
        public int AnzahlPositionen {
            get {
                return this.GetValue<int>(((int)(Columns.AnzahlPositionen)));
            }
            set {
                this[((int)(Columns.AnzahlPositionen))] = value;
            }
        }
        
        protected override void RegisterColumns() {
            // The ID slot is bound to kExterneRechnung, so a totals row is identified by the
            // external invoice's own key rather than by a key column of its own.
            this.RegisterColumn(((int)(Columns.ID)), "kExterneRechnung");
            this.RegisterColumn(((int)(Columns.SummeBrutto)), "fSummeBrutto");
            this.RegisterColumn(((int)(Columns.SummeNetto)), "fSummeNetto");
            this.RegisterColumn(((int)(Columns.AnzahlPositionen)), "nAnzahlPositionen");
        }
        
        public enum Columns {
            ID,
            SummeBrutto,
            SummeNetto,
            AnzahlPositionen,
        }
    }
    
    [SqlType("Rechnung.TYPE_spRechnungEckdatenBerechnen", "Rechnungen")]
    public class CylatroDbType_spRechnungEckdatenBerechnen_Input {
        /// <summary>
        /// Copies only the invoice key, narrowing tRechnung.Id with an int cast, so the parameter
        /// row holds kRechnung and nothing else.
        /// </summary>
        public CylatroDbType_spRechnungEckdatenBerechnen_Input(TRechnung tRechnung) {
            kRechnung = (int)tRechnung.Id;
        }
        
        public int kRechnung { get; set; }
    }
}

/*
 * Maps Verkauf.tExterneRechnungZusatzdaten, an extra row with an int kFarbe and a free-text
 * cAnmerkung, keyed by kExterneRechnung.
 */
namespace Draderel.Wawi.CYLATRO.NewTable {
    using System;
    
    [Serializable()]
    public sealed class TExterneRechnungZusatzdaten : WawiTable {
        
        public TExterneRechnungZusatzdaten() : 
                base(typeof(Columns)) {
        }
        
        public override string TableName {
            get {
                return "Verkauf.tExterneRechnungZusatzdaten";
            }
        }
        
        public int Farbe {
            get {
                return this.GetValue<int>(((int)(Columns.Farbe)));
            }
            set {
                // Farbe is written as given; no range check is made in this class.
                this[((int)(Columns.Farbe))] = value;
            }
        }
        
        public string Anmerkung {
            get {
                return ((string)(this[((int)(Columns.Anmerkung))]));
            }
            set {
                this[((int)(Columns.Anmerkung))] = value;
            }
        }
        
        protected override void RegisterColumns() {
            // The key column is kExterneRechnung, the same name TExterneRechnungEckdaten uses, so
            // both tables are identified by the external invoice key.
            this.RegisterColumn(((int)(Columns.ID)), "kExterneRechnung");
            this.RegisterColumn(((int)(Columns.Farbe)), "kFarbe");
            this.RegisterColumn(((int)(Columns.Anmerkung)), "cAnmerkung");
        }
        
        public enum Columns {
            ID,
            Farbe,
            Anmerkung,
        }
    }
}

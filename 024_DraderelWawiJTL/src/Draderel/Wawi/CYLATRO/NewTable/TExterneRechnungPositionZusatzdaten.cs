/*
 * Maps Verkauf.tExterneRechnungPositionZusatzdaten, an extra row holding a free-text cAnmerkung,
 * keyed by kExterneRechnungPosition, the same column name TExterneRechnungPosition uses as its
 * key.
 */
namespace Draderel.Wawi.CYLATRO.NewTable {
    using System;
    
    [Serializable()]
    public sealed class TExterneRechnungPositionZusatzdaten : WawiTable {
        
        public TExterneRechnungPositionZusatzdaten() : 
                base(typeof(Columns)) {
        }
        
        public override string TableName {
            get {
                return "Verkauf.tExterneRechnungPositionZusatzdaten";
            }
        }
        
        public string Anmerkung {
            get {
                return ((string)(this[((int)(Columns.Anmerkung))]));
            }
            set {
                // Anmerkung is stored as given, with no length limit or null replacement.
                this[((int)(Columns.Anmerkung))] = value;
            }
        }
        
        protected override void RegisterColumns() {
            this.RegisterColumn(((int)(Columns.ID)), "kExterneRechnungPosition");
            this.RegisterColumn(((int)(Columns.Anmerkung)), "cAnmerkung");
        }
        
        public enum Columns {
            ID,
            Anmerkung,
        }
    }
}

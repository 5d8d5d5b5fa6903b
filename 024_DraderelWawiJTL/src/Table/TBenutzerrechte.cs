/*
 * Maps a rights row: its own key kBenutzerRechte, the user key and the rights number. TBenutzer
 * inserts one such row with a fixed rights value for the user it creates.
 */
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.Table {
    [System.Serializable]
    public sealed class TBenutzerrechte : WawiTable {
        public TBenutzerrechte() : base(typeof(Columns)) { }
        public override string TableName => "tbenutzerrechte";
        public long Benutzer { get => GetValue<long>((int)Columns.Benutzer); set => this[(int)Columns.Benutzer] = value; }
        /// <summary>
        /// Both fields are long here, while TBenutzerFirma holds the user key as int.
        /// </summary>
        public long Rechte { get => GetValue<long>((int)Columns.Rechte); set => this[(int)Columns.Rechte] = value; }


        protected override void RegisterColumns() {
            RegisterColumn((int)Columns.ID, "kBenutzerRechte");
            RegisterColumn((int)Columns.Benutzer, "kBenutzer");
            RegisterColumn((int)Columns.Rechte, "nRechte");
        }

        public enum Columns {
            ID,
            Benutzer,
            Rechte
        }
    }
}

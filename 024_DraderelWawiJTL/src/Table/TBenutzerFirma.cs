/*
 * Maps the table that links a user to a company and a mandant. GetOrCreateUnicornBenutzer in
 * TBenutzer writes one such row per mandant when it creates its user.
 */
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.Table {
    [System.Serializable]
    public sealed class TBenutzerFirma : WawiTable {
        public TBenutzerFirma() : base(typeof(Columns)) { }
        public override string TableName => "tBenutzerFirma";
        /// <summary>
        /// Columns has no ID member, which matches HasId being false. All three fields are foreign
        /// keys held as int.
        /// </summary>
        public override bool HasId => false;
        public int Benutzer { get => GetValue<int>((int)Columns.Benutzer); set => this[(int)Columns.Benutzer] = value; }
        public int Firma { get => GetValue<int>((int)Columns.Firma); set => this[(int)Columns.Firma] = value; }
        public int Mandant { get => GetValue<int>((int)Columns.Mandant); set => this[(int)Columns.Mandant] = value; }


        protected override void RegisterColumns() {
            RegisterColumn((int)Columns.Benutzer, "kBenutzer");
            RegisterColumn((int)Columns.Firma, "kFirma");
            RegisterColumn((int)Columns.Mandant, "kMandant");
        }

        public enum Columns {
            Benutzer,
            Firma,
            Mandant
        }
    }
}

/*
 * Maps rows of tWaehrung and offers two cached lookups: the row marked as standard, and the factor
 * for a given Waehrung. The Columns enum is private, so code outside this class cannot build
 * conditions on these columns and has to go through these helpers.
 */
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using System;

namespace Draderel.Wawi.JTL.Table {
    [System.Serializable]
    public sealed class TWaehrung : WawiTable {
        public TWaehrung() : base(typeof(Columns)) { }
        public override string TableName => "tWaehrung";
        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }
        public string NameHTML { get => (string)this[(int)Columns.NameHTML]; set => this[(int)Columns.NameHTML] = value; }
        public double Faktor { get => GetValue<double>((int)Columns.Faktor); set => this[(int)Columns.Faktor] = value; }

        public string EAMapping { get => (string)this[(int)Columns.EAMapping]; set => this[(int)Columns.EAMapping] = value; }
        /// <summary>
        /// Standard and VorBetrag are read as byte; GetDefault selects on Standard being 1.
        /// </summary>
        public byte Standard { get => GetValue<byte>((int)Columns.Standard); set => this[(int)Columns.Standard] = value; }
        public byte VorBetrag { get => GetValue<byte>((int)Columns.VorBetrag); set => this[(int)Columns.VorBetrag] = value; }
        public string TrennzeichenCent { get => (string)this[(int)Columns.TrennzeichenCent]; set => this[(int)Columns.TrennzeichenCent] = value; }
        public string TrennzeichenTausend { get => (string)this[(int)Columns.TrennzeichenTausend]; set => this[(int)Columns.TrennzeichenTausend] = value; }
        /// <summary>
        /// Aktualisiert is cast straight to DateTime?, while TPk reads its date through
        /// GetValueOrNull.
        /// </summary>
        public DateTime?  Aktualisiert { get => (DateTime?)this[(int)Columns.Aktualisiert]; set => this[(int)Columns.Aktualisiert] = value; }


        protected override void RegisterColumns() {
            RegisterColumn((int)Columns.ID, "kWaehrung");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.NameHTML, "cNameHTML");
            RegisterColumn((int)Columns.Faktor, "fFaktor");
            RegisterColumn((int)Columns.EAMapping, "cEAMapping");
            RegisterColumn((int)Columns.Standard, "nStandard");
            RegisterColumn((int)Columns.VorBetrag, "nVorBetrag");
            RegisterColumn((int)Columns.TrennzeichenCent, "cTrennzeichenCent");
            RegisterColumn((int)Columns.TrennzeichenTausend, "cTrennzeichenTausend");
            RegisterColumn((int)Columns.Aktualisiert, "dAktualisiert");
        }

        /// <summary>
        /// Returns the first row whose nStandard equals 1, read through the base CachedExecuteFirst
        /// helper.
        /// </summary>
        public static TWaehrung GetDefault(DatabaseConnector wawi) {
            return CachedExecuteFirst<TWaehrung>(wawi, wawi.Select<TWaehrung>().Where(Columns.Standard, 1));
        }

        /// <summary>
        /// Selects only fFaktor, for the row whose cEAMapping equals the text that
        /// WaehrungsUtil.ToIso returns. When no such row exists, the result is 1. Since only that
        /// column is read, the row object holds no other values.
        /// </summary>
        public static double GetKurs(DatabaseConnector wawi, Waehrung waehrung) {
            return CachedExecuteFirst<TWaehrung>(
                wawi, wawi.Select<TWaehrung>()
                    .ExplicitColumns(Columns.Faktor)
                    .Where(Columns.EAMapping, WaehrungsUtil.ToIso(waehrung))
            )?.Faktor ?? 1;
        }

        private enum Columns {
            ID,
            Name,
            NameHTML,
            Faktor,
            EAMapping,
            Standard,
            VorBetrag,
            TrennzeichenCent,
            TrennzeichenTausend,
            Aktualisiert
        }
    }
}

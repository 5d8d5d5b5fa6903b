/*
 * Maps rows of tsteuersatz and has no methods of its own. Its properties read and write the base
 * indexer slot numbered by their Columns member, which RegisterColumns binds to the column names.
 */
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.Table {
    [System.Serializable]
    public sealed class TSteuersatz : WawiTable {
        public TSteuersatz() : base(typeof(Columns)) { }
        public override string TableName => "tsteuersatz";
        /// <summary>
        /// The four key fields are int, Steuersatz is float and Prio is byte, and each is read
        /// through GetValue with that type.
        /// </summary>
        public int Steuerzone { get => GetValue<int>((int)Columns.Steuerzone); set => this[(int)Columns.Steuerzone] = value; }
        public int Steuerklasse { get => GetValue<int>((int)Columns.Steuerklasse); set => this[(int)Columns.Steuerklasse] = value; }
        public float Steuersatz { get => GetValue<float>((int)Columns.Steuersatz); set => this[(int)Columns.Steuersatz] = value; }
        public byte Prio { get => GetValue<byte>((int)Columns.Prio); set => this[(int)Columns.Prio] = value; }
        public int Steuerschluessel { get => GetValue<int>((int)Columns.Steuerschluessel); set => this[(int)Columns.Steuerschluessel] = value; }
        public int StSchlIGL { get => GetValue<int>((int)Columns.StSchlIGL); set => this[(int)Columns.StSchlIGL] = value; }
        public int StSchlUStIGL { get => GetValue<int>((int)Columns.StSchlUStIGL); set => this[(int)Columns.StSchlUStIGL] = value; }


        /// <summary>
        /// ID maps to kSteuersatz and has no property of its own here.
        /// </summary>
        protected override void RegisterColumns() {
            RegisterColumn((int)Columns.ID, "kSteuersatz");
            RegisterColumn((int)Columns.Steuerzone, "kSteuerzone");
            RegisterColumn((int)Columns.Steuerklasse, "kSteuerklasse");
            RegisterColumn((int)Columns.Steuersatz, "fSteuersatz");
            RegisterColumn((int)Columns.Prio, "nPrio");
            RegisterColumn((int)Columns.Steuerschluessel, "kSteuerschluessel");
            RegisterColumn((int)Columns.StSchlIGL, "kStSchlIGL");
            RegisterColumn((int)Columns.StSchlUStIGL, "kStSchlUStIGL");
        }

        /// <summary>
        /// Member order fixes the slot indices, which RegisterColumns and the properties refer to
        /// only by name.
        /// </summary>
        public enum Columns {
            ID,
            Steuerzone,
            Steuerklasse,
            Steuersatz,
            Prio,
            Steuerschluessel,
            StSchlIGL,
            StSchlUStIGL
        }
    }
}

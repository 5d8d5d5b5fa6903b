/*
 * Maps a row of the tpk table, which pairs a table name with a number and a change time. It has no
 * own key, and caching is off.
 */
using Draderel.Common;
using Draderel.Common.Database;
using System;

namespace Draderel.Wawi.JTL.Table {
    [System.Serializable]
    public sealed class TPk : WawiTable {
        public TPk() : base(typeof(Columns)) { }
        /// <summary>
        /// Builds the row from a table object: its table name, its Id plus one, and the current
        /// time. For example, Id 41 gives Nummer 42.
        /// </summary>
        public TPk(TableObject tableObject) : base(typeof(Columns)) {
            Name = tableObject.TableName;
            Nummer = tableObject.Id + 1;
            Changed = DateTime.Now;
        }
        public override bool AllowCaching => false;
        public override string TableName => "tpk";
        public override bool HasId => false;
        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }
        public long Nummer { get => GetValue<long>((int)Columns.Nummer); set => this[(int)Columns.Nummer] = value; }
        public DateTime? Changed { get => GetValueOrNull<DateTime>((int)Columns.Changed); set => this[(int)Columns.Changed] = value; }


        /// <summary>
        /// Overridden with an empty body, so whatever the base PreInsert does is skipped for these
        /// rows.
        /// </summary>
        public override void PreInsert(DatabaseConnector databaseConnector) { }

        protected override void RegisterColumns() {
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Nummer, "nummer");
            RegisterColumn((int)Columns.Changed, "dChanged");
        }

        private enum Columns {
            Name,
            Nummer,
            Changed
        }
    }
}

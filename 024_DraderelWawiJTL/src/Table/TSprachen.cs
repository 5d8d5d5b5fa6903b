/*
 * Maps the language table and converts a row into the shared Sprache object through
 * ITransformable.
 */
using Draderel.Common.Database;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using System;

namespace Draderel.Wawi.JTL.Table {
    [System.Serializable]
    public sealed class TSprachen : WawiTable, ITransformable<Sprache> {
        public TSprachen() : base(typeof(Columns)) { }
        public override string TableName => "tSprachen";
        public string NameEng { get => (string)this[(int)Columns.NameEng]; set => this[(int)Columns.NameEng] = value; }
        public string NameDeu { get => (string)this[(int)Columns.NameDeu]; set => this[(int)Columns.NameDeu] = value; }
        public string ISO { get => (string)this[(int)Columns.ISO]; set => this[(int)Columns.ISO] = value; }


        protected override void RegisterColumns() {
            // ID maps to kSprache and supplies the Id that Convert passes on.
            RegisterColumn((int)Columns.ID, "kSprache");
            RegisterColumn((int)Columns.NameEng, "cNameEng");
            RegisterColumn((int)Columns.NameDeu, "cNameDeu");
            RegisterColumn((int)Columns.ISO, "cISO");
        }

        /// <summary>
        /// Passes the row's Id on as WawiId, NameDeu as Name and ISO as Iso. NameEng is read from
        /// cNameEng but is not carried over.
        /// </summary>
        public Sprache Convert() {
            return new Sprache {
                WawiId = Id,
                Name = NameDeu,
                Iso = ISO
            };
        }

        public enum Columns {
            ID,
            NameEng,
            NameDeu,
            ISO
        }
    }
}

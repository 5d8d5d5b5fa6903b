/*
 * Maps rows of the tVersandLabel table, which store a label, an export document and a COD document
 * as byte arrays together with a hash and a timestamp. It has no queries of its own, and callers
 * load and save it through the shared table machinery.
 */
using System;
using Draderel.Common.Database;
using Draderel.Common.Logging;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TVersandLabel : WawiTable
    {
        public TVersandLabel() : base(typeof(Columns)) { }
        public override string TableName { get { return "tVersandLabel"; } }

        /// <summary>
        /// Public, unlike the Columns enums of the other tables here, so code outside the class can
        /// name these columns in queries.
        /// </summary>
        public enum Columns
        {
            ID = 0, Label, Hash, Zeitstempel, ExportDoc, CodDoc
        }

        public byte[] Label   { get { return (byte[])     this[Columns.Label];}   set { this[Columns.Label] = value; } }
        public string Hash    { get { return (string)     this[Columns.Hash];}    set { this[Columns.Hash] = value; } }
        /// <summary>
        /// Zeitstempel is cast to DateTime?, so it can hold no value; the byte-array and string
        /// columns are cast directly.
        /// </summary>
        public DateTime? Zeitstempel { get { return (DateTime?) this[Columns.Zeitstempel];}   set { this[Columns.Zeitstempel] = value; } }
        public byte[] ExportDoc { get { return (byte[])     this[Columns.ExportDoc]; }  set { this[Columns.ExportDoc] = value; } }
        public byte[] CodDoc    { get { return (byte[])     this[Columns.CodDoc]; }     set { this[Columns.CodDoc] = value; } }

        /// <summary>
        /// All six enum members are registered; ID maps to the key column kVersandLabel.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID,         "kVersandLabel");
            RegisterColumn((int)Columns.Label,      "bLabel");
            RegisterColumn((int)Columns.Hash,       "cHash");
            RegisterColumn((int)Columns.Zeitstempel,"dZeitstempel");

            RegisterColumn((int)Columns.ExportDoc,  "bExportDoc");
            RegisterColumn((int)Columns.CodDoc,     "bCodDoc");
        }
    }
}

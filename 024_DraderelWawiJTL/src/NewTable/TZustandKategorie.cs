/*
 * Maps rows of tZustandKategorie, each linking a condition key (kZustand) to a category key
 * (kKategorie) with an nIstMarkiert flag. It uses the same pattern of enum-ordinal indexes
 * registered to SQL column names in RegisterColumns.
 */
using System;
using System.Data;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TZustandKategorie : WawiTable
    {
        public TZustandKategorie()
            : base(typeof(Columns))
        {
        }

        public enum Columns
        {
            ID,
            Zustand,
            Kategorie,
            IstMarkiert,
        }

        public override string TableName => "tZustandKategorie";

        public int Zustand
        {
            get { return this.GetValue<int>(1); }
            set { this[1] = value; }
        }

        public int Kategorie
        {
            get { return this.GetValue<int>(2); }
            set { this[2] = value; }
        }

        /// <summary>
        /// The flag is stored as a number at index 3 and converted through
        /// DecodeIntBool/EncodeIntBool rather than cast directly.
        /// </summary>
        public bool IstMarkiert
        {
            get { return DecodeIntBool(3); }
            set { EncodeIntBool(3, value); }
        }

        protected override void RegisterColumns()
        {
            this.RegisterColumn((int)Columns.ID, "kZustandKategorie");
            this.RegisterColumn((int)Columns.Zustand, "kZustand");
            this.RegisterColumn((int)Columns.Kategorie, "kKategorie");
            this.RegisterColumn((int)Columns.IstMarkiert, "nIstMarkiert");
        }
    }
}

/*
 * Maps rows of tMerkmal (sort order, name, global flag and type) and converts a row into a
 * Common.ArtikelAttribut. Convert carries over only the row Id, as WawiId, and Name, as Titel;
 * Sort, Global and Typ are not passed on.
 */
using System;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exchange;
using Draderel.Common.Settings;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TMerkmal : WawiTable, ITransformable<Common.ArtikelAttribut>
    {
        public override string TableName { get { return "tMerkmal"; } }

        /// <summary>
        /// Public here, unlike in some other tables, so code outside this class can name these
        /// indexes.
        /// </summary>
        public enum Columns : int
        {
            ID = 0,
            Sort = 1,
            Name = 2,
            Global = 3,
            Typ = 4
        }

        public TMerkmal() : base(typeof(Columns)) { }

        public int Sort
        {
            get { return (int)GetValue<int>((int)Columns.Sort); }
            set { this[(int)Columns.Sort] = value; }
        }

        public string Name
        {
            get { return (string)this[(int)Columns.Name]; }
            set { this[(int)Columns.Name] = value; }
        }

        public byte Global
        {
            get { return (byte)GetValue<byte>((int)Columns.Global); }
            set { this[(int)Columns.Global] = value; }
        }

        public string Typ
        {
            get { return (string)this[(int)Columns.Typ]; }
            set { this[(int)Columns.Typ] = value; }
        }

        protected override void RegisterColumns()
        {
            this.RegisterColumn((int)Columns.ID, "kMerkmal");
            this.RegisterColumn((int)Columns.Sort, "nSort");
            this.RegisterColumn((int)Columns.Name, "cName");
            this.RegisterColumn((int)Columns.Global, "nGlobal");
            this.RegisterColumn((int)Columns.Typ, "cTyp");
        }

        /// <summary>
        /// Creates a new attribute on each call, so changing the returned object does not affect
        /// this row.
        /// </summary>
        public Common.ArtikelAttribut Convert()
        {
            var attribut = new Common.ArtikelAttribut();
            attribut.WawiId = this.Id;

            attribut.Titel = Name;
            return attribut;
        }
    }
}

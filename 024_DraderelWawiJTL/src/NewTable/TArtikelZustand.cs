/*
 * Maps rows of the tArtikelZustand table onto typed int properties, linking a main article key to
 * a condition article key. The Columns enum values serve both as indices into the base row storage
 * and as the ids passed to RegisterColumn.
 */
using System;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TArtikelZustand : WawiTable
    {
        /// <summary>
        /// The ordinal positions must match the RegisterColumn calls below.
        /// </summary>
        private enum Columns
        {
            Id = 0,
            Hauptartikel,
            ZustandArtikel
        }

        public TArtikelZustand() : base(typeof(Columns))
        {
        }

        public override string TableName => "tArtikelZustand";

        public int Hauptartikel
        {
            get => GetValue<int>((int) Columns.Hauptartikel);
            set => this[(int) Columns.Hauptartikel] = value;
        }

        public int ZustandArtikel
        {
            get => GetValue<int>((int) Columns.ZustandArtikel);
            set => this[(int) Columns.ZustandArtikel] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((byte) Columns.Id, "kArtikelZustand");
            RegisterColumn((byte) Columns.Hauptartikel, "kHauptartikel");
            RegisterColumn((byte) Columns.ZustandArtikel, "kZustandArtikel");
        }
    }
}

/*
 * Maps rows of vArtikelAttributSprachePlattform, exposing four integer keys for attribute,
 * article, shop and article attribute. HasId is overridden to false, since the mapping has no
 * identifier column.
 */
using System;
using System.Data;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// Namen und Werte bestehend aus Übersetzungen eines Artikels merkmale in einer View angeben.
    /// </summary>
    [Serializable]
    public sealed class VArtikelAttributSprachePlattform : WawiTable
    {
        public VArtikelAttributSprachePlattform()
            :
            base(typeof(Columns))
        { }

        /// <summary>
        /// Unlike the tables, index 0 here is a data column (Attribut) rather than ID, so the
        /// properties use indexes 0 to 3.
        /// </summary>
        public enum Columns
        {
            Attribut,
            Artikel,
            Shop,
            ArtikelAttribut
        }

        public override string TableName => "vArtikelAttributSprachePlattform";

        /// <summary>
        /// Overridden to false, matching the Columns enum, which has no ID member.
        /// </summary>
        public override bool HasId => false;

        public int Attribut
        {
            get { return this.GetValue<int>(0); }
            set { this[0] = value; }
        }

        public int Artikel
        {
            get { return this.GetValue<int>(1); }
            set { this[1] = value; }
        }

        public int Shop
        {
            get { return this.GetValue<int>(2); }
            set { this[2] = value; }
        }

        public int ArtikelAttribut
        {
            get { return this.GetValue<int>(3); }
            set { this[3] = value; }
        }

        protected override void RegisterColumns()
        {
            this.RegisterColumn((int)Columns.Attribut, "kAttribut");
            this.RegisterColumn((int)Columns.Artikel, "kArtikel");
            this.RegisterColumn((int)Columns.Shop, "kShop");
            this.RegisterColumn((int)Columns.ArtikelAttribut, "kArtikelAttribut");
        }
    }
}

/*
 * Maps tMedienDateiShop, which links media files to shops and carries the cInet and cDelInet text
 * flags. TMedienDatei.AddMedienDateien filters this table on kShop, on cInet "y" and on the loaded
 * file ids.
 */
using System;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TMedienDateiShop : WawiTable
    {
        public TMedienDateiShop() : base(typeof(Columns)) { }

        /// <summary>
        /// Columns is public so that other classes can name its members in Where and WhereIn
        /// filters. The member positions are the indexes used in RegisterColumns.
        /// </summary>
        public enum Columns { MedienDatei, Shop, Inet, DelInet }

        public override string TableName { get => "tMedienDateiShop"; }

        /// <summary>
        /// No ID member or key column is registered, so HasId reports false and a row is described
        /// by its file and shop columns.
        /// </summary>
        public override bool HasId { get => false; }

        public int MedienDatei
        {
            get => GetValue<int>((int) Columns.MedienDatei);
            set => this[(int) Columns.MedienDatei] = value;
        }

        public int Shop
        {
            get => GetValue<int>((int) Columns.Shop);
            set => this[(int) Columns.Shop] = value;
        }

        public string Inet
        {
            get => (string) this[(int) Columns.Inet];
            set => this[(int) Columns.Inet] = value;
        }

        public string DelInet
        {
            get => (string) this[(int) Columns.DelInet];
            set => this[(int) Columns.DelInet] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.MedienDatei, "kMedienDatei");
            RegisterColumn((int) Columns.Shop, "kShop");
            RegisterColumn((int) Columns.Inet, "cInet");
            RegisterColumn((int) Columns.DelInet, "cDelInet");
        }
    }
}

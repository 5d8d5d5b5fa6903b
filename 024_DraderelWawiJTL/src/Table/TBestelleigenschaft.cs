/*
 * Maps the tbestelleigenschaft table, where each row attaches a property and its value to an order
 * position and an article, together with a net price and name and value texts. Only the column
 * mapping is defined here, so all reads and writes go through the base WawiTable.
 */
using System;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TBestelleigenschaft : WawiTable
    {
        public TBestelleigenschaft() : base(typeof(Columns)) { }

        /// <summary>
        /// The position of each member is the column index passed to RegisterColumn and to the
        /// indexer, so reordering members without updating RegisterColumns would put each property
        /// onto a different column. ID has no property here; it is registered as
        /// kBestellEigenschaft and handled by the base class.
        /// </summary>
        public enum Columns : int { ID, EigenschaftWert, BestellPos, Artikel, NettoPreis, Wert, Name, Eigenschaft }

        public override string TableName { get => "tbestelleigenschaft"; }

        public long EigenschaftWert
        {
            get => GetValue<long>((int) Columns.EigenschaftWert);
            set => this[(int) Columns.EigenschaftWert] = value;
        }

        public long BestellPos
        {
            get => GetValue<long>((int) Columns.BestellPos);
            set => this[(int) Columns.BestellPos] = value;
        }

        public long Artikel
        {
            get => GetValue<long>((int) Columns.Artikel);
            set => this[(int) Columns.Artikel] = value;
        }

        /// <summary>
        /// Read through GetValue&lt;float&gt;, so the net price is held in single precision.
        /// </summary>
        public float NettoPreis
        {
            get => GetValue<float>((int) Columns.NettoPreis);
            set => this[(int) Columns.NettoPreis] = value;
        }

        /// <summary>
        /// The string columns are read by casting the raw indexer value directly, while the numeric
        /// columns go through GetValue.
        /// </summary>
        public string Wert
        {
            get => (string) this[(int) Columns.Wert];
            set => this[(int) Columns.Wert] = value;
        }

        public string Name
        {
            get => (string) this[(int) Columns.Name];
            set => this[(int) Columns.Name] = value;
        }

        public long Eigenschaft
        {
            get => GetValue<long>((int) Columns.Eigenschaft);
            set => this[(int) Columns.Eigenschaft] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.ID, "kBestellEigenschaft");
            RegisterColumn((int) Columns.EigenschaftWert, "kEigenschaftWert");
            RegisterColumn((int) Columns.BestellPos, "kBestellPos");
            RegisterColumn((int) Columns.Artikel, "kArtikel");
            RegisterColumn((int) Columns.NettoPreis, "fNettoPreis");
            RegisterColumn((int) Columns.Wert, "cWert");
            RegisterColumn((int) Columns.Name, "cName");
            RegisterColumn((int) Columns.Eigenschaft, "kEigenschaft");
        }
    }
}

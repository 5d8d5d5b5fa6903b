using System;
using System.Collections.Generic;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// One property value of a variation combination (tEigenschaftKombiWert): a child article's
    /// kEigenschaftKombi lists the value it has for each property.
    /// </summary>
    [Serializable]
    public sealed class TEigenschaftKombiWert : WawiTable
    {
        public enum Columns
        {
            EigenschaftKombi,
            Eigenschaft,
            EigenschaftWert
        }

        public TEigenschaftKombiWert() : base(typeof(Columns))
        {
        }

        public override string TableName => "tEigenschaftKombiWert";

        /// <summary>
        /// No id column. A row is a combination, a property and the value it has for that property.
        /// </summary>
        public override bool HasId => false;

        public int EigenschaftKombi
        {
            get => GetValue<int>((int)Columns.EigenschaftKombi);
            set => this[(int)Columns.EigenschaftKombi] = value;
        }

        public int Eigenschaft
        {
            get => GetValue<int>((int)Columns.Eigenschaft);
            set => this[(int)Columns.Eigenschaft] = value;
        }

        public int EigenschaftWert
        {
            get => GetValue<int>((int)Columns.EigenschaftWert);
            set => this[(int)Columns.EigenschaftWert] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.EigenschaftKombi, "kEigenschaftKombi");
            RegisterColumn((int)Columns.Eigenschaft, "kEigenschaft");
            RegisterColumn((int)Columns.EigenschaftWert, "kEigenschaftWert");
        }

        /// <summary>
        /// A combination with three properties gives three rows, one value per property.
        /// </summary>
        public static List<TEigenschaftKombiWert> GetByEigenschaftKombiId(DatabaseConnector wawi, long eigenschaftKombiId)
        {
            return wawi.Select<TEigenschaftKombiWert>().Where(Columns.EigenschaftKombi, eigenschaftKombiId).Execute();
        }
    }
}

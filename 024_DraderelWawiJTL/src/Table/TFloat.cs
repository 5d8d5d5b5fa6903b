using System;

namespace Draderel.Wawi.JTL.Table
{
    /// <summary>
    /// A number table keyed by id and holding a single decimal value; attributes
    /// (tattribut.kFloat) point to it.
    /// </summary>
    [Serializable]
    public sealed class TFloat : WawiTable
    {
        public override string TableName { get { return "tfloat"; } }

        public enum Columns : int
        {
            ID = 0,
            Value = 1
        };

        public TFloat() : base(typeof(Columns)) { }

        public decimal Value
        {
            get { return GetValue<decimal>((int)Columns.Value); }
            set { this[(int)Columns.Value] = value; }
        }

        protected override void RegisterColumns()
        {
            this.RegisterColumn((int)Columns.ID, "kFloat");
            this.RegisterColumn((int)Columns.Value, "fValue");
        }
    }
}

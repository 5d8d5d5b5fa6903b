using System;

namespace Draderel.Wawi.JTL.Table
{
    /// <summary>
    /// An integer table keyed by id and holding a single number; attributes (tattribut.kInt)
    /// point to it.
    /// </summary>
    [Serializable]
    public sealed class TInt : WawiTable
    {
        public override string TableName { get { return "tint"; } }

        public enum Columns : int
        {
            ID = 0,
            Value = 1
        };

        public TInt() : base(typeof(Columns)) { }

        public int Value
        {
            get { return GetValue<int>((int)Columns.Value); }
            set { this[(int)Columns.Value] = value; }
        }

        protected override void RegisterColumns()
        {
            this.RegisterColumn((int)Columns.ID, "kInt");
            this.RegisterColumn((int)Columns.Value, "nValue");
        }
    }
}

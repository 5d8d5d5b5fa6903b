/*
 * Maps tstring rows, each a kString key with one cValue text that is exposed through the Value
 * property.
 */
using System;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TString : WawiTable
    {
        public override string TableName { get { return "tstring"; } }

        public enum Columns : int
        {
            ID = 0,
            Value = 1
        };

        public TString() : base(typeof(Columns)) { }

        public string Value
        {
            get { return (string)this[(int)Columns.Value]; }
            set { this[(int)Columns.Value] = value; }
        }

        protected override void RegisterColumns()
        {
            this.RegisterColumn((int)Columns.ID, "kString");
            this.RegisterColumn((int)Columns.Value, "cValue");
        }
    }
}

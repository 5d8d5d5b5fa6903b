/*
 * Maps tZustandWarengruppe rows, each linking a condition key (kZustand) to a product group key
 * (kWarengruppe) under its own kZustandWarengruppe id. Property indexes 1 and 2 follow the order
 * of the Columns enum registered in RegisterColumns.
 */
using System;
using System.Data;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TZustandWarengruppe : WawiTable
    {
        public TZustandWarengruppe()
            : base(typeof(Columns))
        {
        }

        public enum Columns
        {
            ID,
            Zustand,
            Warengruppe
        }

        public override string TableName => "tZustandWarengruppe";

        public int Zustand
        {
            get { return this.GetValue<int>(1); }
            set { this[1] = value; }
        }

        public int Warengruppe
        {
            get { return this.GetValue<int>(2); }
            set { this[2] = value; }
        }

        protected override void RegisterColumns()
        {
            this.RegisterColumn((int)Columns.ID, "kZustandWarengruppe");
            this.RegisterColumn((int)Columns.Zustand, "kZustand");
            this.RegisterColumn((int)Columns.Warengruppe, "kWarengruppe");
        }
    }
}

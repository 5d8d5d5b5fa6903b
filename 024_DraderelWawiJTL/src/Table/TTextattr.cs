/*
 * Maps the ttextattr table to an id slot and a single string Value, with RegisterColumns binding
 * slot 0 to kTextAttr and slot 1 to cValue; the class defines no queries of its own.
 */
using System;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TTextattr : WawiTable
    {
        public enum Columns
        {
            ID = 0,
            Value = 1,
        }

        #region Properties

        public override string TableName
        {
            get { return "ttextattr"; }
        }

        public string Value
        {
            get { return this[(int)Columns.Value] as string; }
            set { this[(int)Columns.Value] = value; }
        }

        #endregion
        
        #region ctor

        public TTextattr()
            : base(typeof(Columns))
        {
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kTextAttr");
            RegisterColumn((int)Columns.Value, "cValue");
        }

        #endregion Constructors
    }
}

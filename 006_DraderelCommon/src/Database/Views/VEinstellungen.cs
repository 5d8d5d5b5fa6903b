using System;
using Draderel.Common.Database.Unicorn;

namespace Draderel.Common.Database.Views
{
    /// <summary>
    /// Row of the view draderel_vEinstellungen: the rows of tEinstellungen with a group and a key
    /// (see UEinstellungen, which creates the view).
    /// </summary>
    [Serializable]
    public sealed class VEinstellungen : UnicornTable
    {
        private enum Columns
        {
            ID,
            Group,
            Key,
            Value
        }

        public VEinstellungen() : base(typeof(Columns))
        {
        }

        public override string TableName => "draderel_vEinstellungen";

        public override bool AllowCaching => false;

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kId");
            RegisterColumn((int)Columns.Group, "cGroup");
            RegisterColumn((int)Columns.Key, "cKey");
            RegisterColumn((int)Columns.Value, "cValue");
        }

        /// <summary>
        /// The row as a row of tEinstellungen.
        /// </summary>
        public UEinstellungen ToUEinstellungen()
        {
            return new UEinstellungen
            {
                Id = Id,
                Group = (string)this[Columns.Group],
                Key = (string)this[Columns.Key],
                Value = (string)this[Columns.Value]
            };
        }
    }
}

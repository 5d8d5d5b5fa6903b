/*
 * Maps tZustandSprache, the localized name of a condition per language, and offers a lookup of one
 * name by condition key and language key. TZustand uses this lookup as the last step of its
 * condition mapping.
 */
using System;
using System.Data;
using System.Linq;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TZustandSprache : WawiTable
    {
        private enum Columns
        {
            ID,
            Sprache,
            Name
        }

        public override string TableName => "tZustandSprache";

        public TZustandSprache()
            : base(typeof(Columns))
        { }

        public int Sprache
        {
            get { return this.GetValue<int>(1); }
            set { this[1] = value; }
        }


        public string Name
        {
            get { return (string)this[2]; }
            set { this[2] = value; }
        }

        protected override void RegisterColumns()
        {
            // ID is registered to kZustand, so it holds the condition key rather than a key of its
            // own; Get therefore filters on kZustand and kSprache together to pick one row.
            this.RegisterColumn((int)Columns.ID, "kZustand");
            this.RegisterColumn((int)Columns.Sprache, "kSprache");
            this.RegisterColumn((int)Columns.Name, "cName");
        }

        /// <summary>
        /// Get the TZustandSprache represented by the given primary key identifiers.
        /// </summary>
        public static TZustandSprache Get(DatabaseConnector wawi, long tZustandId, long spracheId)
        {
            return CachedExecuteFirst<TZustandSprache>(wawi, wawi.Select<TZustandSprache>()
                    .Where(Columns.ID, tZustandId)
                    .Where(Columns.Sprache, spracheId));
        }
    }
}

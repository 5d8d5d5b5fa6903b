/*
 * Maps the tHersteller table of manufacturers and turns its rows into the exchange type
 * Hersteller. The two public GetHersteller overloads look up a row by id or by name through cached
 * single-row queries and pass the result to Convert. Convert copies the id, name, description and
 * homepage. A missing row yields a placeholder object instead of null.
 */
using System;
using Draderel.Common.Database;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed partial class THersteller : WawiTable, ITransformable<Hersteller>
    {
        /// <summary>
        /// Member order must match the slot indices used by the properties and by RegisterColumns,
        /// since the Where filters below pass these members.
        /// </summary>
        private enum Columns
        {
            ID = 0,
            Name,
            Homepage,
            Sort,
            MetaTitle,
            MetaKeywords,
            MetaDescription,
            Beschreibung
        }
    
        public THersteller() : base(typeof(Columns)) { }
    
        public override string TableName => "tHersteller";

        public string Name { get => (string)this[1]; set => this[1] = value; }
        public string Homepage { get => (string)this[2]; set => this[2] = value; }
        public int Sort { get => GetValue<int>(3); set => this[3] = value; }
        public string MetaTitle { get => (string)this[4]; set => this[4] = value; }
        public string MetaKeywords { get => (string)this[5]; set => this[5] = value; }
        public string MetaDescription { get => (string)this[6]; set => this[6] = value; }
        public string Beschreibung { get => (string)this[7]; set => this[7] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn(0, "kHersteller");
            RegisterColumn(1, "cName");
            RegisterColumn(2, "cHomepage");
            RegisterColumn(3, "nSort");
            RegisterColumn(4, "cMetaTitle");
            RegisterColumn(5, "cMetaKeywords");
            RegisterColumn(6, "cMetaDescription");
            RegisterColumn(7, "cBeschreibung");
        }
        private static THersteller GetById(DatabaseConnector wawi, long id)
        {
            return CachedExecuteFirst(wawi, wawi
                .Select<THersteller>()
                .Where(Columns.ID, id));
        }
        private static THersteller GetByName(DatabaseConnector wawi, string name)
        {
            return CachedExecuteFirst(wawi, wawi
                .Select<THersteller>()
                .Where(Columns.Name, name));
        }
        public static Hersteller GetHersteller(DatabaseConnector wawi, int id)
        {
            var tHersteller = GetById(wawi, id);
            // An unknown id returns a default Hersteller rather than null, so callers need no null
            // check.
            if (tHersteller == null) return new Hersteller();

            return tHersteller.Convert();
        }
        public static Hersteller GetHersteller(DatabaseConnector wawi, string name)
        {
            var tHersteller = GetByName(wawi, name);
            // An unknown name still carries that name and gets WawiId -1, unlike the id overload,
            // which leaves every field at its default.
            if (tHersteller == null) return new Hersteller {WawiId = -1, Name = name};

            return tHersteller.Convert();
        }

        /// <summary>
        /// Sort and the three meta fields are not copied, so they are dropped when a row becomes a
        /// Hersteller.
        /// </summary>
        public Hersteller Convert()
        {
            return new Hersteller
            {
                WawiId = Id,
                Name = Name,
                Beschreibung = Beschreibung,
                Homepage = Homepage
            };
        }
    }
}

/*
 * Maps the languages in tSpracheUsed and converts them to Sprache objects. The standard language
 * is the row whose nStandard is 1, and the Standard property reads and writes that column as a
 * bool through DecodeIntBool and EncodeIntBool. Lookups by standard flag or ISO code go through
 * TableObject.CachedExecuteFirst. The public methods return an id or a converted Sprache, or null
 * when no row matches.
 */
using System;
using Draderel.Common.Database;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TSpracheUsed : WawiTable, ITransformable<Sprache>
    {
        public enum Columns : int
        {
            ID = 0,
            NameEng = 1,
            NameDeu = 2,
            ISO = 3,
            Standard = 4
        }

        public override string TableName { get { return "tSpracheUsed"; } }

        public TSpracheUsed() : base(typeof(Columns)) { }

        public string NameEng
        {
            get { return (string)this[(int)Columns.NameEng]; }
            set { this[(int)Columns.NameEng] = value; }
        }

        public string NameDeu
        {
            get { return (string)this[(int)Columns.NameDeu]; }
            set { this[(int)Columns.NameDeu] = value; }
        }

        public string ISO
        {
            get { return (string)this[(int)Columns.ISO]; }
            set { this[(int)Columns.ISO] = value; }
        }

        public bool Standard
        {
            get { return (bool)DecodeIntBool( (int)Columns.Standard ); }
            set { EncodeIntBool( (int)Columns.Standard, value ); }
        }

        protected override void RegisterColumns()
        {
            this.RegisterColumn((int)Columns.ID, "kSprache");
            this.RegisterColumn((int)Columns.NameEng, "cNameEng");
            this.RegisterColumn((int)Columns.NameDeu, "cNameDeu");
            this.RegisterColumn((int)Columns.ISO, "cISO");
            this.RegisterColumn((int)Columns.Standard, "nStandard");
        }

        private static TSpracheUsed GetStandard( DatabaseConnector wawi )
        {
            return TableObject.CachedExecuteFirst<TSpracheUsed>( wawi, wawi.Select<TSpracheUsed>().Where( Columns.Standard, 1, false ) );
        }

        private static TSpracheUsed GetByIso( DatabaseConnector wawi, string iso )
        {
            return TableObject.CachedExecuteFirst<TSpracheUsed>( wawi, wawi.Select<TSpracheUsed>().Where( Columns.ISO, iso, false ) );
        }

        /// <summary>
        /// Same filter as GetStandard, but only kSprache is loaded because just the id is needed.
        /// </summary>
        public static long? GetIdStandard( DatabaseConnector wawi )
        {
            return TableObject.CachedExecuteFirst<TSpracheUsed>( wawi, wawi.Select<TSpracheUsed>().ExplicitColumns( Columns.ID ).Where( Columns.Standard, 1, false ) )?.Id;
        }

        public static long? GetIdByIso( DatabaseConnector wawi, string iso )
        {
            return GetByIso( wawi, iso )?.Id;
        }

        public static Sprache GetSpracheStandard( DatabaseConnector wawi )
        {
            return GetStandard( wawi )?.Convert();
        }

        /// <summary>
        /// sprache must not be null, because its Iso is read before the query. The match is on
        /// cISO.
        /// </summary>
        public static Sprache GetSpracheByIso( DatabaseConnector wawi, Sprache sprache )
        {
            return GetByIso( wawi, sprache.Iso )?.Convert( sprache );
        }

        /// <summary>
        /// Sets Iso and Iso2 to the fixed values "ger" and "de" rather than taking them from the
        /// cISO column. GetSpracheStandard returns this form.
        /// </summary>
        public Sprache Convert()
        {
            var spr = new Sprache();
            spr.WawiId = this.Id;
            spr.Name = this.NameDeu;
            spr.Standard = this.Standard;
            spr.Iso = "ger";
            spr.Iso2 = "de";
            return spr;
        }

        /// <summary>
        /// Takes Iso and Iso2 from the given sprache, so GetSpracheByIso returns the caller's codes
        /// together with this row's id, German name and standard flag.
        /// </summary>
        public Sprache Convert( Sprache sprache )
        {
            var spr = new Sprache();
            spr.WawiId = this.Id;
            spr.Name = this.NameDeu;
            spr.Standard = this.Standard;
            spr.Iso = sprache.Iso;
            spr.Iso2 = sprache.Iso2;
            return spr;
        }
    }
}

/*
 * Maps tkonfigitem rows, each tied to a Konfiggruppe and an Artikel, and loads them either singly
 * by id or as a whole group in sort order. Each field's Columns index is bound to its database
 * column in RegisterColumns, and the properties read and write through that index. The ID column
 * has no property of its own and is used here only for filtering in GetById. Two columns, Name and
 * Preis, are exposed as bool through DecodeIntBool and EncodeIntBool, while the other b-prefixed
 * columns stay raw bytes.
 */
namespace Draderel.Wawi.JTL.NewTable
{
    using System;
    using System.Collections.Generic;
    using Draderel.Common.Database;

    [Serializable]
    public sealed class TKonfigitem : WawiTable
    {
        #region Enums

        /// <summary>
        /// ID comes first and so takes index 0; moving members shifts every index used by the
        /// properties and RegisterColumns.
        /// </summary>
        private enum Columns
        {
            ID,
            Konfiggruppe,
            Artikel,
            PosTyp,
            Selektiert,
            Empfohlen,
            Name,           
            Preis,         
            Sort,          
            Rabatt,        
            Zuschlag,      
            Min,           
            Max,           
            Initial,       
            Standardpreis, 
            IgnoreMultiplier
        }

        #endregion Enums

        #region Constructors

        public TKonfigitem()
            : base(typeof(Columns))
        { }

        #endregion Constructors

        #region Table
        public override string TableName => "tkonfigitem";
        #endregion Table

        #region Properties

        public int Konfiggruppe
        {
            get => this.GetValue<int>((int)Columns.Konfiggruppe);
            set => this[(int)Columns.Konfiggruppe] = value;
        }
        public int Artikel
        {
            get => this.GetValue<int>((int)Columns.Artikel);
            set => this[(int)Columns.Artikel] = value;
        }
        public int PosTyp
        {
            get => this.GetValue<int>((int)Columns.PosTyp);
            set => this[(int)Columns.PosTyp] = value;
        }
        /// <summary>
        /// Raw byte value: unlike Name and Preis, it is not converted to bool, so callers compare
        /// against numbers themselves.
        /// </summary>
        public byte Selektiert
        {
            get => this.GetValue<byte>((int)Columns.Selektiert);
            set => this[(int)Columns.Selektiert] = value;
        }
        public byte Empfohlen
        {
            get => this.GetValue<byte>((int)Columns.Empfohlen);
            set => this[(int)Columns.Empfohlen] = value;
        }
        /// <summary>
        /// A bool, not text: DecodeIntBool converts the stored integer on read, and EncodeIntBool
        /// writes it back.
        /// </summary>
        public bool Name
        {
            get => this.DecodeIntBool((int)Columns.Name);
            set => this.EncodeIntBool((int)Columns.Name, value);
        }
        public bool Preis
        {
            get => this.DecodeIntBool((int)Columns.Preis);
            set => this.EncodeIntBool((int)Columns.Preis, value);
        }
        public int Sort
        {
            get => this.GetValue<int>((int)Columns.Sort);
            set => this[(int)Columns.Sort] = value;
        }
        public byte Rabatt
        {
            get => this.GetValue<byte>((int)Columns.Rabatt);
            set => this[(int)Columns.Rabatt] = value;
        }
        public byte Zuschlag
        {
            get => this.GetValue<byte>((int)Columns.Zuschlag);
            set => this[(int)Columns.Zuschlag] = value;
        }
        /// <summary>
        /// Min, Max, Initial and Standardpreis are decimals read through GetValue.
        /// </summary>
        public decimal Min
        {
            get => this.GetValue<decimal>((int)Columns.Min);
            set => this[(int)Columns.Min] = value;
        }
        public decimal Max
        {
            get => this.GetValue<decimal>((int)Columns.Max);
            set => this[(int)Columns.Max] = value;
        }
        public decimal Initial
        {
            get => this.GetValue<decimal>((int)Columns.Initial);
            set => this[(int)Columns.Initial] = value;
        }
        public decimal Standardpreis
        {
            get => this.GetValue<decimal>((int)Columns.Standardpreis);
            set => this[(int)Columns.Standardpreis] = value;
        }
        public byte IgnoreMultiplier
        {
            get => this.GetValue<byte>((int)Columns.IgnoreMultiplier);
            set => this[(int)Columns.IgnoreMultiplier] = value;
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Binds each of the sixteen enum indexes, ID included, to its column name.
        /// </summary>
        protected override void RegisterColumns()
        {
            this.RegisterColumn((int)Columns.ID, "kKonfigitem");
            this.RegisterColumn((int)Columns.Konfiggruppe, "kKonfiggruppe");
            this.RegisterColumn((int)Columns.Artikel, "kArtikel");
            this.RegisterColumn((int)Columns.PosTyp, "nPosTyp");
            this.RegisterColumn((int)Columns.Selektiert, "bSelektiert");
            this.RegisterColumn((int)Columns.Empfohlen, "bEmpfohlen");
            this.RegisterColumn((int)Columns.Name, "bName");
            this.RegisterColumn((int)Columns.Preis, "bPreis");
            this.RegisterColumn((int)Columns.Sort, "nSort");            
            this.RegisterColumn((int)Columns.Rabatt, "bRabatt");          
            this.RegisterColumn((int)Columns.Zuschlag, "bZuschlag");       
            this.RegisterColumn((int)Columns.Min, "fMin");           
            this.RegisterColumn((int)Columns.Max, "fMax");           
            this.RegisterColumn((int)Columns.Initial, "fInitial");       
            this.RegisterColumn((int)Columns.Standardpreis, "fStandardpreis");  
            this.RegisterColumn((int)Columns.IgnoreMultiplier, "bIgnoreMultiplier"); 
        }

        #endregion Methods

        #region Statics

        /// <summary>
        /// Runs ExecuteFirst directly on each call rather than going through the cached helpers
        /// used by the other tables.
        /// </summary>
        public static TKonfigitem GetById(DatabaseConnector wawi, long id)
        {
            return wawi.Select<TKonfigitem>().Where(Columns.ID, id).ExecuteFirst();
        }

        /// <summary>
        /// Returns the group's items ordered by Sort, so callers get them in that order without
        /// sorting again.
        /// </summary>
        public static IEnumerable<TKonfigitem> GetByKonfiggruppenId(DatabaseConnector wawi, int konfiggruppeId)
        {
            return wawi.Select<TKonfigitem>().Where(Columns.Konfiggruppe, konfiggruppeId).OrderBy(Columns.Sort).Execute();
        }

        #endregion Statics
    }
}

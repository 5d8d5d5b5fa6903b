/*
 * Maps tKategorieAttributSprache rows, each holding a category-attribute link's value for one
 * Sprache in separate text, integer, decimal and date columns, and loads them for a set of link
 * ids. The table has no single id column, so HasId is false and rows are found by link id instead.
 */
namespace Draderel.Wawi.JTL.NewTable
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Draderel.Common.Database;
    #region Columns
    [Serializable]
    public sealed class TKategorieAttributSprache : WawiTable
    {
        #region Enums

        /// <summary>
        /// Public, so callers can build their own queries against it; member order is the column
        /// index bound in RegisterColumns.
        /// </summary>
        public enum Columns
        {
            KategorieAttribut,
            Sprache,
            WertVarchar,
            WertInt,
            WertDecimal,
            WertDateTime
        }

        #endregion Enums        
        
        #region Constructors

        public TKategorieAttributSprache()
            : base(typeof(Columns))
        { }

        #endregion Constructors

        #region Table

        public override string TableName => "tKategorieAttributSprache";

        public override bool HasId => false;

        #endregion Table

        #region Properties

        public int KategorieAttribut
        {
            get => this.GetValue<int>((int)Columns.KategorieAttribut);
            set => this[(int)Columns.KategorieAttribut] = value;
        }
        public int Sprache
        {
            get => this.GetValue<int>((int)Columns.Sprache);
            set => this[(int)Columns.Sprache] = value;
        }
        /// <summary>
        /// Unlike the integer and decimal columns, the text and date values are read by a direct
        /// cast rather than through GetValue.
        /// </summary>
        public string WertVarchar
        {
            get => (string)this[(int)Columns.WertVarchar];
            set => this[(int)Columns.WertVarchar] = value;
        }
        public int WertInt
        {
            get => this.GetValue<int>((int)Columns.WertInt);
            set => this[(int)Columns.WertInt] = value;
        }
        public decimal WertDecimal
        {
            get => this.GetValue<decimal>((int)Columns.WertDecimal);
            set => this[(int)Columns.WertDecimal] = value;
        }
        /// <summary>
        /// Nullable, so a row without a date value is represented as null.
        /// </summary>
        public DateTime? WertDateTime
        {
            get => (DateTime?)this[(int)Columns.WertDateTime];
            set => this[(int)Columns.WertDateTime] = value;
        }

        #endregion Properties

        #region Methods

        protected override void RegisterColumns()
        {
            this.RegisterColumn((int)Columns.KategorieAttribut, "kKategorieAttribut");
            this.RegisterColumn((int)Columns.Sprache, "kSprache");
            this.RegisterColumn((int)Columns.WertVarchar, "cWertVarchar");
            this.RegisterColumn((int)Columns.WertInt, "nWertInt");
            this.RegisterColumn((int)Columns.WertDecimal, "fWertDecimal");
            this.RegisterColumn((int)Columns.WertDateTime, "dWertDateTime");
        }

        #endregion Methods

        #region Statics

        /// <summary>
        /// Null or empty input returns an empty list without querying. Otherwise every row whose
        /// link id is in the list comes back, all languages included, which is why GetAttributes
        /// takes the first match per link.
        /// </summary>
        public static List<TKategorieAttributSprache> GetById(DatabaseConnector wawi, IEnumerable<long> tKategorieAttributIdList)
        {
            if (tKategorieAttributIdList == null || !tKategorieAttributIdList.Any())
            {
                return new List<TKategorieAttributSprache>();
            }
            return TableObject.CachedExecute(wawi, wawi.Select<TKategorieAttributSprache>()
                .WhereIn(Columns.KategorieAttribut, tKategorieAttributIdList));
        }
        #endregion Statics
    }
    #endregion Columns
}

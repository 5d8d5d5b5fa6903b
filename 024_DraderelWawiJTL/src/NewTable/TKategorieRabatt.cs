/*
 * Maps tKategorieRabatt rows, a discount keyed by category, customer group and shop, and finds the
 * largest discount that applies to a set of categories. The table has no single id column, so
 * HasId is false and rows are found by their key fields.
 */
namespace Draderel.Wawi.JTL.NewTable
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Draderel.Common.Database;
    using Draderel.Common.Interface;
    #region Columns
    [Serializable]
    public sealed class TKategorieRabatt : WawiTable
    {
        #region Enums

        public enum Columns
        {
            /// <summary>
            /// Order is the column index bound in RegisterColumns.
            /// </summary>
            Kategorie, KundenGruppe, Shop, Rabatt
        }

        #endregion Enums

        #region Constructors

        public TKategorieRabatt()
            : base(typeof(Columns))
        { }

        #endregion Constructors

        #region Table

        public override string TableName => "tKategorieRabatt";

        public override bool HasId => false;

        #endregion Table

        #region Properties

        public int Kategorie
        {
            get => this.GetValue<int>((int)Columns.Kategorie);
            set => this[(int)Columns.Kategorie] = value;
        }
        public int KundenGruppe
        {
            get => this.GetValue<int>((int)Columns.KundenGruppe);
            set => this[(int)Columns.KundenGruppe] = value;
        }
        public int Shop
        {
            get => this.GetValue<int>((int)Columns.Shop);
            set => this[(int)Columns.Shop] = value;
        }
        public decimal Rabatt
        {
            get => this.GetValue<decimal>((int)Columns.Rabatt);
            set => this[(int)Columns.Rabatt] = value;
        }

        #endregion Properties

        #region Methods

        protected override void RegisterColumns()
        {
            this.RegisterColumn((int)Columns.Kategorie, "kKategorie");
            this.RegisterColumn((int)Columns.KundenGruppe, "kKundenGruppe");
            this.RegisterColumn((int)Columns.Shop, "kShop");
            this.RegisterColumn((int)Columns.Rabatt, "fRabatt");
        }

        #endregion Methods

        #region Statics

        /// <summary>
        /// Categories with a WawiId of zero or less are ignored, and if none remain, 0 is returned
        /// without a query.
        /// </summary>
        public static decimal GetRabatt(DatabaseConnector wawi, List<Kategorie> kategorien, long kundenGruppeId, int shopId)
        {
            var result = 0.0M;

            var wawiIdList = kategorien.Where(x => x.WawiId > 0).Select(x => x.WawiId).ToList();
            if (wawiIdList.Count > 0)
            {
                // Only the Rabatt column is loaded and the largest value wins: discounts of 5 and
                // 10 on two of the categories give 10, and no matching row gives 0 through
                // DefaultIfEmpty. If every match is negative, say -3, the result is -3, not 0.
                // Each call runs Execute directly rather than TableObject.CachedExecute.
                result = wawi.Select<TKategorieRabatt>()
                    .ExplicitColumns(Columns.Rabatt)
                    .WhereIn(Columns.Kategorie, wawiIdList)
                    .Where(Columns.Shop, shopId)
                    .Where(Columns.KundenGruppe, kundenGruppeId)
                    .Execute().Select(x => x.Rabatt).DefaultIfEmpty(0.0M).Max();
            }
            return result;
        }

        #endregion Statics
    }
    #endregion Columns
}

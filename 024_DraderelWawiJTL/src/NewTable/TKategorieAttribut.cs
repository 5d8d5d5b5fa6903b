/*
 * Maps rows of the tKategorieAttribut table, which ties a Kategorie to an Attribut and a Shop, to
 * typed properties, and builds a per-marketplace key/value map from one category's attributes. The
 * Columns enum gives each field an index, RegisterColumns binds each index to its database column
 * name, and the properties read and write through those indexes. GetAttributes chains four
 * lookups: link rows, attribute ids, attribute name rows, then link-row values. It returns an
 * empty dictionary as soon as any of those lookups yields nothing.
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
    public sealed class TKategorieAttribut : WawiTable
    {
        #region Enums

        /// <summary>
        /// Enum order is the column index used by both the properties and RegisterColumns, so a new
        /// member has to be registered there as well.
        /// </summary>
        private enum Columns
        {
            KategorieAttribut,
            Kategorie,
            Attribut,
            Shop
        }

        #endregion Enums

        #region Constructors
        public TKategorieAttribut()
            : base(typeof(Columns))
        { }
        #endregion Constructors

        #region Table

        public override string TableName => "tKategorieAttribut";

        #endregion Table

        #region Properties

        public int KategorieAttribut
        {
            get => this.GetValue<int>((int)Columns.KategorieAttribut);
            set => this[(int)Columns.KategorieAttribut] = value;
        }
        public int Kategorie
        {
            get => this.GetValue<int>((int)Columns.Kategorie);
            set => this[(int)Columns.Kategorie] = value;
        }
        public int Attribut
        {
            get => this.GetValue<int>((int)Columns.Attribut);
            set => this[(int)Columns.Attribut] = value;
        }
        public int Shop
        {
            get => this.GetValue<int>((int)Columns.Shop);
            set => this[(int)Columns.Shop] = value;
        }

        #endregion Properties

        #region Methods

        protected override void RegisterColumns()
        {
            this.RegisterColumn((int)Columns.KategorieAttribut, "kKategorieAttribut");
            this.RegisterColumn((int)Columns.Kategorie, "kKategorie");
            this.RegisterColumn((int)Columns.Attribut, "kAttribut");
            this.RegisterColumn((int)Columns.Shop, "kShop");
        }

        #endregion Methods

        #region Statics

        /// <summary>
        /// Returns lowercased key/value pairs for one marketplace. An attribute counts only if its
        /// name splits on '|' into exactly three non-empty parts, with an accepted first part and a
        /// second part equal to the marketplace name. For example, a name of '&lt;prefix&gt; |
        /// &lt;marketplace&gt; | Size' with a value text of ' XL ' gives the entry size → xl.
        /// </summary>
        public static Dictionary<string, string> GetAttributes(DatabaseConnector wawi, Marketplaces marketplace, TKategorie tKategorie)
        {
            var tKategorieAttributList = TableObject.CachedExecute(wawi, wawi.Select<TKategorieAttribut>()
                .Where(Columns.Kategorie, tKategorie.Id));
            if (tKategorieAttributList.Count == 0)
            {
                return new();
            }

            var tAttributIdList = TAttribut.GetIdsByIds(wawi, tKategorieAttributList.Select(x => x.Attribut));
            if (tAttributIdList.Count == 0)
            {
                return new();
            }

            var tAttributSpracheList = TAttributSprache.GetAllByAttributIds(wawi, tAttributIdList);
            if (tAttributSpracheList.Count == 0)
            {
                return new();
            }
            var tKategorieAttributSpracheList = TKategorieAttributSprache.GetById(wawi, tKategorieAttributList.Select(x => x.Id));
            if (tKategorieAttributSpracheList.Count == 0)
            {
                return new();
            }
            var result = new Dictionary<string, string>();
            foreach (var tKategorieAttribut in tKategorieAttributList)
            {
                var attributId = tKategorieAttribut.Attribut;
                // Attribute ids that GetIdsByIds did not return are dropped here.
                if (!tAttributIdList.Contains(attributId))
                {
                    continue;
                }
                // Takes the first name row for the attribute in whatever language it comes. The
                // quick substring test on the name skips rows that cannot match before the
                // stricter split below.
                var attribute = tAttributSpracheList.FirstOrDefault(x => x.Attribut == attributId);
                if (attribute == null || attribute.Name.IsNullOrEmpty() || (!attribute.Name.Contains("unicorn", StringComparison.OrdinalIgnoreCase) && !attribute.Name.Contains("draderel", StringComparison.OrdinalIgnoreCase)))
                {
                    continue;
                }
                var kategorieAttribute = tKategorieAttributSpracheList.FirstOrDefault(x => x.KategorieAttribut == tKategorieAttribut.Id);
                if (kategorieAttribute == null)
                {
                    continue;
                }
                // RemoveEmptyEntries turns 'a||b|c' into three parts, while 'a|b|c|d' has four and
                // is skipped.
                var value = attribute.Name.ToLower().Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                if (value.Length != 3)
                {
                    continue;
                }
                if (!value[0].Trim().ToLower().Equals("unicorn") && !value[0].Trim().ToLower().Equals("draderel") && !value[0].Trim().ToLower().Equals("unicorn 2"))
                {
                    continue;
                }
                if (!value[1].Trim().ToLower().Equals(marketplace.ToString().ToLower()))
                {
                    continue;
                }
                var key = value[2].Trim().ToLower();
                var attributValue = (kategorieAttribute.WertVarchar ?? string.Empty).Trim().ToLower();
                // A null text value becomes an empty string, and when two attributes give the same
                // key, the later row overwrites the earlier one.
                result[key] = attributValue;
            }
            return result;
        }
        #endregion Statics
    }
    #endregion Columns
}

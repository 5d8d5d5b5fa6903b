/*
 * Links category strings to marketplace attributes or attribute values, stored as rows in which
 * one of the two ids is set. Inserting avoids duplicate links by looking them up through the query
 * cache, and clears both this cache and the attribute cache of the shop whenever a new link is
 * saved. The readers return the non-empty categories for one attribute id or one value id, and
 * give an empty list for invalid ids or after an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Interface;
using Draderel.Utils;
using Protocol = Draderel.Common.Logging.Log;

namespace Draderel.Common.Database.Unicorn
{
    [Serializable]
    public class UMarketplaceAttributeCategory : UnicornTable
    {
        public UMarketplaceAttributeCategory() : base(typeof(Columns)) { }

        public enum Columns
        {
            ID,
            AttributeId,
            ValueId,
            Category
        }

        public override string TableName { get { return "tMarketplaceAttributeCategory"; } }
        /// <summary>
        /// Both ids can be null because a link row belongs either to an attribute or to a value.
        /// </summary>
        public long? AttributeId { get => GetValueOrNull<long>((int)Columns.AttributeId); set => this[(int)Columns.AttributeId] = value; }
        public long? ValueId { get => GetValueOrNull<long>((int)Columns.ValueId); set => this[(int)Columns.ValueId] = value; }
        public string Category { get => (string)this[(int)Columns.Category]; set => this[(int)Columns.Category] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kId");
            RegisterColumn((int)Columns.AttributeId, "kMarketplaceAttributeId");
            RegisterColumn((int)Columns.ValueId, "kMarketplaceAttributeValueId");
            RegisterColumn((int)Columns.Category, "cCategory");
        }

        #region static methods
        /// <summary>
        /// Creates the link between an attribute and a category unless it already exists. It
        /// returns true when the link is present afterwards. The shop id is used only to clear that
        /// shop's attribute cache.
        /// </summary>
        public static bool InsertAttributeCategory(DatabaseConnector unicorn, long shopId, long uMarketplaceAttributeId, string category)
        {
            try
            {
                if (unicorn == null) { return false; }
                if (shopId <= 0) { return false; }
                if (uMarketplaceAttributeId <= 0)
                {
                    Protocol.Warning("Could not insert marketplace attribute category, because uMarketplaceAttribute.Id was <= 0");
                    return false;
                }
                if (category.IsNullOrEmpty())
                {
                    Protocol.Warning("Could not insert marketplace attribute category, because it is null or empty");
                    return false;
                }

                // The category is cut with Cut(255) both here and when stored, so a longer
                // category still finds the link saved for it.
                UMarketplaceAttributeCategory umarketplace = UMarketplaceAttributeCategory.CachedExecuteFirst<UMarketplaceAttributeCategory>(unicorn,
                     unicorn.Select<UMarketplaceAttributeCategory>()
                     .Where(Columns.AttributeId, uMarketplaceAttributeId)
                     .Where(Columns.Category, category.Cut(255))
                     );

                if (umarketplace == null)
                {
                    // The attribute list cached for the shop includes these categories, so it is
                    // dropped together with the link cache before the new row is saved.
                    UMarketplaceAttributeCategory.ClearCache(unicorn, shopId);
                    umarketplace = new UMarketplaceAttributeCategory();
                    umarketplace.AttributeId = uMarketplaceAttributeId;
                    umarketplace.Category = category.Cut(255);
                    unicorn.Save(umarketplace);
                }
                // An id of 0 or less after Save means the link was not stored, so false is
                // returned.
                if (umarketplace.Id <= 0)
                {
                    Protocol.Warning("Could not insert marketplace attribute category, because uMarketplaceAttributeCategory.Id was <= 0");
                    return false;
                }

                return true;
            }
            catch (Exception ex) { Protocol.Warning(ex); return false; }
        }

        /// <summary>
        /// Returns the categories linked to one attribute, dropping empty ones. An id of 0 or less
        /// gives an empty list without a query.
        /// </summary>
        public static List<string> GetAllCategoriesForAttributeId(DatabaseConnector unicorn, long attributeId)
        {
            List<string> ret = new List<string>();
            try
            {
                if (attributeId <= 0)
                {
                    return ret;
                }

                List<UMarketplaceAttributeCategory> uMarketplaceAttributeCategories = UMarketplaceAttributeCategory.CachedExecute<UMarketplaceAttributeCategory>(unicorn, unicorn.Select<UMarketplaceAttributeCategory>()
                    .Where(Columns.AttributeId, attributeId));

                ret.AddRange(uMarketplaceAttributeCategories.Where(x => x.Category.HasContent()).Select(x => x.Category));
            }
            catch (Exception ex) { Protocol.Warning(ex); }
            return ret;
        }

        /// <summary>
        /// Works like GetAllCategoriesForAttributeId but matches on the value id, and filters with
        /// IsNullOrEmpty instead of HasContent.
        /// </summary>
        public static List<string> GetAllCategoriesForValueId(DatabaseConnector unicorn, long valueId)
        {
            List<string> ret = new List<string>();
            try
            {
                if (valueId <= 0)
                {
                    return ret;
                }

                List<UMarketplaceAttributeCategory> uMarketplaceAttributeCategories = UMarketplaceAttributeCategory.CachedExecute<UMarketplaceAttributeCategory>(unicorn, unicorn.Select<UMarketplaceAttributeCategory>()
                    .Where(Columns.ValueId, valueId));

                foreach (UMarketplaceAttributeCategory cat in uMarketplaceAttributeCategories)
                {
                    if (!cat.Category.IsNullOrEmpty())
                    {
                        ret.Add(cat.Category);
                    }
                }
            }
            catch (Exception ex) { Protocol.Warning(ex); }
            return ret;
        }

        /// <summary>
        /// Clears this table's query cache and the attribute cache of the shop in two separate
        /// steps, so a failure in the first still lets the second run.
        /// </summary>
        private static void ClearCache(DatabaseConnector unicorn, long shopId)
        {
            try { UMarketplaceAttributeCategory.ClearCache<UMarketplaceAttributeCategory>(unicorn); }
            catch (Exception ex) { Protocol.Warning(ex); }

            try { UMarketplaceAttribute.ClearCache(unicorn, shopId); }
            catch (Exception ex) { Protocol.Warning(ex); }

        }
        #endregion
    }
}

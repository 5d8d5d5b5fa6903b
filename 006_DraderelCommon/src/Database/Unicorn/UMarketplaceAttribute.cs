/*
 * Stores marketplace attributes per shop, with one row per attribute API name and portal id, and
 * rebuilds them as MarketplaceAttribute objects. When saving, one row is written for each allowed
 * category, and each row is linked to all the categories. An attribute without categories is
 * stored under a "-1" portal id, which reading filters out again. Reading fills in names,
 * synonyms, values and categories from the related tables, and caches the result per shop until
 * ClearCache drops it. Any change that creates a row calls ClearCache before saving, so later
 * reads load again.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using System.Threading;
using Draderel.Common.Interface;
using Draderel.Utils;
using Protocol = Draderel.Common.Logging.Log;

namespace Draderel.Common.Database.Unicorn
{
    [Serializable]
    public class UMarketplaceAttribute : UnicornTable
    {
        public UMarketplaceAttribute() : base(typeof(Columns)) { }

        public enum Columns
        {
            ID,
            ShopId,
            ApiName,
            ApiId,
            IsRequired,
            Type,
            Description,
            PortalId,
            AllowMultiValue,
            Priority
        }

        /// <summary>
        /// Stands in for "no category" both as a portal id on attribute rows and as a category
        /// link. It is added on insert and removed again on read.
        /// </summary>
        private const string NO_PORTALID_FALLBACK = "-1";

        public override string TableName { get { return "tMarketplaceAttribute"; } }
        public long ShopId { get => GetValue<long>((int)Columns.ShopId); set => this[(int)Columns.ShopId] = value; }
        public string ApiName { get => (string)this[(int)Columns.ApiName]; set => this[(int)Columns.ApiName] = value; }
        public string ApiId { get => (string)this[(int)Columns.ApiId]; set => this[(int)Columns.ApiId] = value; }
        public bool IsRequired { get => (this[(int)Columns.IsRequired] as bool?).GetValueOrDefault(); set => this[(int)Columns.IsRequired] = value; }
        public MarketplaceAttributeType Type { get => (MarketplaceAttributeType)GetEnum<MarketplaceAttributeType>((int)Columns.Type); set => SetEnum<MarketplaceAttributeType>((int)Columns.Type, value); }
        public string Description { get => (string)this[(int)Columns.Description]; set => this[(int)Columns.Description] = value; }
        public string PortalId { get => (string)this[(int)Columns.PortalId]; set => this[(int)Columns.PortalId] = value; }
        public bool AllowMultiValue { get => (this[(int)Columns.AllowMultiValue] as bool?).GetValueOrDefault(); set => this[(int)Columns.AllowMultiValue] = value; }
        public short Priority { get => GetValue<short>((int)Columns.Priority); set => this[(int)Columns.Priority] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kId");
            RegisterColumn((int)Columns.ShopId, "kShopId");
            RegisterColumn((int)Columns.ApiName, "cApiName");
            RegisterColumn((int)Columns.ApiId, "cApiId");
            RegisterColumn((int)Columns.IsRequired, "bIsRequired");
            RegisterColumn((int)Columns.Type, "cType");
            RegisterColumn((int)Columns.Description, "cDescription");
            RegisterColumn((int)Columns.PortalId, "cPortalId");
            RegisterColumn((int)Columns.AllowMultiValue, "bAllowMultiValue");
            RegisterColumn((int)Columns.Priority, "kPriority");
        }

        #region static methods

        /// <summary>
        /// Holds one lazily built attribute list per shop id. Entries stay until ClearCache removes
        /// them for that shop.
        /// </summary>
        private static readonly ConcurrentDictionary<long, Lazy<List<MarketplaceAttribute>>> marketplaceAttributeCacheConcurrent = new ConcurrentDictionary<long, Lazy<List<MarketplaceAttribute>>>();

        /// <summary>
        /// Every caller for a shop receives the same cached list instance, so changing the returned
        /// list or its attributes changes what later callers see. A shop id of 0 or less gives a
        /// new empty list and adds nothing to the cache.
        /// </summary>
        public static List<MarketplaceAttribute> GetAllMarketplaceAttributeForShop(DatabaseConnector unicorn, long shopId)
        {
            try
            {
                if (shopId <= 0)
                {
                    return new List<MarketplaceAttribute>();
                }

                // With PublicationOnly, threads that race on a missing shop may each run the
                // loading code, but only the first result stored is kept. An exception is not
                // cached, so the next call tries again.
                var valueFactory = new Lazy<List<MarketplaceAttribute>>(() =>
                {
                    List<MarketplaceAttribute> ret = new List<MarketplaceAttribute>();
                    List<UMarketplaceAttribute> uMarketplaceAttributes = UMarketplaceAttribute.CachedExecute<UMarketplaceAttribute>(unicorn, unicorn.Select<UMarketplaceAttribute>().Where(Columns.ShopId, shopId));
                    foreach (UMarketplaceAttribute umarketplaceAttribute in uMarketplaceAttributes)
                    {
                        // Each stored row becomes its own entry. An attribute saved for three
                        // portal ids therefore appears three times, each entry starting with its
                        // own portal id.
                        MarketplaceAttribute marketplaceAttribute = umarketplaceAttribute.Convert();
                        if (marketplaceAttribute != null)
                        {
                            List<string> allowedCategories = UMarketplaceAttributeCategory.GetAllCategoriesForAttributeId(unicorn, umarketplaceAttribute.Id);
                            // Linked categories are added except the "-1" placeholder and any
                            // already present, such as the row's own portal id. Distinct removes
                            // repeats among the rest.
                            marketplaceAttribute.AllowedCategories.AddRange(allowedCategories.Where(c => c != NO_PORTALID_FALLBACK && !marketplaceAttribute.AllowedCategories.Contains(c)).Distinct().ToList());

                            Dictionary<Sprache, string> names = UMarketplaceAttributeName.GetNames(unicorn, umarketplaceAttribute.Id);
                            marketplaceAttribute.Names.Merge(names, true);

                            Dictionary<Sprache, List<string>> nameSynonymes = UMarketplaceAttributeSynonym.GetSynonymNames(unicorn, umarketplaceAttribute.Id);
                            marketplaceAttribute.NameSynonymes.Merge(nameSynonymes, true);

                            Dictionary<Sprache, List<MarketplaceAttributeValue>> values = UMarketplaceAttributeValue.GetValues(unicorn, umarketplaceAttribute.Id);
                            marketplaceAttribute.Values.Merge(values, true);

                            ret.Add(marketplaceAttribute);
                        }
                    }
                    return ret;
                }, LazyThreadSafetyMode.PublicationOnly);

                // The returned list is the stored one. When another thread has already added a
                // Lazy for this shop, that Lazy's value is used and this factory is never run.
                return (marketplaceAttributeCacheConcurrent.GetOrAdd(shopId, valueFactory) ?? valueFactory).Value;
            }
            catch (Exception ex) { Protocol.Warning(ex); }
            // Reached only after an exception. The empty list returned here is not cached.
            return new List<MarketplaceAttribute>();
        }

        /// <summary>
        /// Returns false when the connector, shop id or attribute is missing, when the API name is
        /// empty, or when a row could not get an id. Rows saved before a failure stay in the
        /// database.
        /// </summary>
        public static bool InsertMarketplaceAttribute(DatabaseConnector unicorn, long shopId, MarketplaceAttribute marketplaceAttribute)
        {
            try
            {
                if (unicorn == null) { return false; }
                if (shopId <= 0) { return false; }
                if (marketplaceAttribute == null) { return false; }

                if (marketplaceAttribute.ApiName.IsNullOrEmpty())
                {
                    Protocol.Warning("Could not insert marketplace attribute, because api name was null or empty (not allowed, because it is the identifier)");
                    return false;
                }

                // The caller's attribute is changed here: an empty or null category list is
                // replaced with a list holding only "-1".
                if (marketplaceAttribute.AllowedCategories == null || marketplaceAttribute.AllowedCategories.Count == 0)
                {
                    marketplaceAttribute.AllowedCategories = new List<string>();
                    marketplaceAttribute.AllowedCategories.Add(NO_PORTALID_FALLBACK);
                }

                // For categories A and B this looks up or creates the rows (A, name) and (B,
                // name). Each of them is then linked to both A and B, which makes four calls to
                // InsertAttributeCategory.
                foreach (string portalId in marketplaceAttribute.AllowedCategories)
                {
                    // The lookup goes through the query cache, so the cache must be cleared
                    // whenever a row is added, or later lookups would miss it.
                    UMarketplaceAttribute umarketplace = UMarketplaceAttribute.CachedExecuteFirst<UMarketplaceAttribute>(unicorn,
                         unicorn.Select<UMarketplaceAttribute>()
                             .Where(Columns.ShopId, shopId)
                             .Where(Columns.PortalId, portalId.Cut(50))
                             .Where(Columns.ApiName, marketplaceAttribute.ApiName.Cut(255))
                         );
                    if (umarketplace == null)
                    {
                        // The cache is cleared before the save, so the next lookup for this shop
                        // reads the new row from the database.
                        UMarketplaceAttribute.ClearCache(unicorn, shopId);
                        umarketplace = new UMarketplaceAttribute();
                        umarketplace.ShopId = shopId;
                        umarketplace.ApiName = marketplaceAttribute.ApiName.Cut(255);
                        umarketplace.ApiId = marketplaceAttribute.ApiId.Cut(255);
                        umarketplace.IsRequired = marketplaceAttribute.IsRequired;
                        umarketplace.Type = marketplaceAttribute.Type;
                        umarketplace.Description = marketplaceAttribute.Description.Cut(8000);
                        // The portal id is cut to 50 characters on insert, the same as the lookup
                        // above, so a longer id still matches its stored row.
                        umarketplace.PortalId = portalId.Cut(50);
                        umarketplace.AllowMultiValue = marketplaceAttribute.AllowMultiValue;
                        umarketplace.Priority = marketplaceAttribute.Priority;
                        unicorn.Save(umarketplace);
                    }
                    // An id of 0 or less after Save means the row was not stored. Category links
                    // need a real attribute id, so the method stops here.
                    if (umarketplace.Id <= 0)
                    {
                        Protocol.Warning("Could not insert marketplace attribute, because uMarketplaceAttribute.Id was <= 0");
                        return false;
                    }

                    if (marketplaceAttribute.AllowedCategories != null)
                    {
                        // Each category, including the "-1" placeholder, is linked to the current
                        // row. InsertAttributeCategory itself skips links that already exist.
                        foreach (string cat in marketplaceAttribute.AllowedCategories)
                        {
                            UMarketplaceAttributeCategory.InsertAttributeCategory(unicorn, shopId, umarketplace.Id, cat);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex) { Protocol.Warning(ex); return false; }
        }

        /// <summary>
        /// Clears the query cache for all attribute rows as well as the built list of one shop.
        /// Each step logs its own failure, so one failing step does not skip the other.
        /// </summary>
        public static void ClearCache(DatabaseConnector unicorn, long shopId)
        {
            try { UMarketplaceAttribute.ClearCache<UMarketplaceAttribute>(unicorn); }
            catch (Exception ex) { Protocol.Warning(ex); }

            try
            {
                marketplaceAttributeCacheConcurrent.TryRemove(shopId, out _);
            }
            catch (Exception ex) { Protocol.Warning(ex); }
        }
        #endregion

        /// <summary>
        /// Builds an attribute from this row alone, with empty name, synonym and value collections.
        /// GetAllMarketplaceAttributeForShop fills them from the related tables.
        /// </summary>
        private MarketplaceAttribute Convert()
        {
            MarketplaceAttribute ma = new MarketplaceAttribute()
            {
                ApiName = this.ApiName,
                ApiId = this.ApiId,
                IsRequired = this.IsRequired,
                Type = this.Type,
                Description = this.Description,
                AllowMultiValue = this.AllowMultiValue,
                Priority = this.Priority,
                AllowedCategories = new List<string>(),
                Names = new Dictionary<Sprache, string>(),
                NameSynonymes = new Dictionary<Sprache, List<string>>(),
                Values = new Dictionary<Sprache, List<MarketplaceAttributeValue>>()
            };

            // A row stored under the "-1" placeholder gets no category of its own.
            if (!PortalId.Equals(NO_PORTALID_FALLBACK))
            {
                ma.AllowedCategories.Add(PortalId);
            }

            return ma;
        }
    }
}

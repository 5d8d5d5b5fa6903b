using System;
using System.Collections.Generic;
using System.Diagnostics;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Database.Unicorn
{
    /// <summary>
    /// Represents a Record from the table tMarketplaceAttributeValue
    /// </summary>
#if !DEBUG
    [DebuggerNonUserCode()]
#endif
    [Serializable()]
    public class UMarketplaceAttributeValue : UnicornTable
    {
        public UMarketplaceAttributeValue() : base(typeof(Columns))
        {
        }

        public override string TableName => "tMarketplaceAttributeValue";

        /// <summary>
        /// FK to tMarketplaceAttribute, type=int size(10)
        /// </summary>
        public long AttributeId
        {
            get => this.GetValue<long>(Columns.AttributeId);
            set => this[Columns.AttributeId] = value;
        }

        /// <summary>
        /// size(6)
        /// </summary>
        public string Sprache
        {
            get => (string)this[Columns.Sprache];
            set => this[Columns.Sprache] = value;
        }

        /// <summary>
        /// size=512
        /// </summary>
        public string ApiValue
        {
            get => (string)this[Columns.ApiValue];
            set => this[Columns.ApiValue] = value;
        }

        /// <summary>
        /// size=512
        /// </summary>
        public string ApiId
        {
            get => (string)this[Columns.ApiId];
            set => this[Columns.ApiId] = value;
        }

        /// <summary>
        /// size=512
        /// </summary>
        public string Value
        {
            get => (string)this[Columns.Value];
            set => this[Columns.Value] = value;
        }

        /// <summary>
        /// type=tinyint size(3)
        /// </summary>
        public bool IsDefault
        {
            get => this[Columns.IsDefault] as bool? ?? false;
            set => this[Columns.IsDefault] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kId");
            RegisterColumn((int)Columns.AttributeId, "kMarketplaceAttributeId");
            RegisterColumn((int)Columns.Sprache, "cSprache");
            RegisterColumn((int)Columns.ApiValue, "cApiValue");
            RegisterColumn((int)Columns.ApiId, "cApiId");
            RegisterColumn((int)Columns.Value, "cValue");
            RegisterColumn((int)Columns.IsDefault, "bIsDefault");
        }

        public static Dictionary<Sprache, List<MarketplaceAttributeValue>> GetValues(DatabaseConnector unicorn, long attributeId)
        {
            var dictionary = new Dictionary<Sprache, List<MarketplaceAttributeValue>>();
            try
            {
                if (attributeId <= 0)
                {
                    return dictionary;
                }

                var cachedExecute = TableObject.CachedExecute<UMarketplaceAttributeValue>(unicorn, unicorn.Select<UMarketplaceAttributeValue>().Where(Columns.AttributeId, attributeId, false));
                foreach (var attributeValue in cachedExecute)
                {
                    if (attributeValue.Sprache.IsNullOrEmpty(false) || attributeValue.Value.IsNullOrEmpty(false))
                    {
                        continue;
                    }

                    var language = Interface.Sprache.Find(attributeValue.Sprache);
                    if (language == null)
                    {
                        continue;
                    }

                    var convertedAttributeValue = attributeValue.Convert();

                    var categories = UMarketplaceAttributeCategory.GetAllCategoriesForValueId(unicorn, attributeValue.Id);
                    convertedAttributeValue.AllowedCategories.AddRange(categories);

                    var synonametValue = UMarketplaceAttributeSynonym.GetSynonymValues(unicorn, attributeValue.Id);
                    convertedAttributeValue.ValueSynonymes.Merge(synonametValue, true);

                    if (!dictionary.ContainsKey(language))
                    {
                        dictionary.Add(language, new List<MarketplaceAttributeValue>());
                    }

                    dictionary[language].Add(convertedAttributeValue);
                }
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }

            return dictionary;
        }

        private MarketplaceAttributeValue Convert()
        {
            return new MarketplaceAttributeValue(Value, false, null)
            {
                ApiValue = ApiValue,
                ApiId = ApiId,
                IsDefault = IsDefault,
                AllowedCategories = new List<string>(),
                ValueSynonymes = new Dictionary<Sprache, List<string>>()
            };
        }

        public enum Columns
        {
            ID,
            AttributeId,
            Sprache,
            ApiValue,
            ApiId,
            Value,
            IsDefault
        }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using Draderel.Common.Interface;
using Draderel.Common.Logging;

namespace Draderel.Common.Database.Unicorn
{
    /// <summary>
    /// Represents a Record from the table tMarketplaceAttributeName
    /// </summary>
#if !DEBUG
    [DebuggerNonUserCode()]
#endif
    [Serializable()]
    public class UMarketplaceAttributeName : UnicornTable
    {
        public UMarketplaceAttributeName() : base(typeof(Columns))
        {
        }

        public override string TableName => "tMarketplaceAttributeName";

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
        /// size(64)
        /// </summary>
        public string Value
        {
            get => (string)this[Columns.Value];
            set => this[Columns.Value] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kId");
            RegisterColumn((int)Columns.AttributeId, "kMarketplaceAttributeId");
            RegisterColumn((int)Columns.Sprache, "cSprache");
            RegisterColumn((int)Columns.Value, "cValue");
        }

        public static Dictionary<Sprache, string> GetNames(DatabaseConnector unicorn, long attributeId)
        {
            var dictionary = new Dictionary<Sprache, string>();
            try
            {
                if (attributeId <= 0)
                {
                    return dictionary;
                }

                var cachedExecute = TableObject.CachedExecute<UMarketplaceAttributeName>(unicorn, unicorn.Select<UMarketplaceAttributeName>().Where(Columns.AttributeId, attributeId, false));
                foreach (var attributeName in cachedExecute)
                {
                    if (attributeName.Sprache.IsNullOrEmpty(false) || attributeName.Value.IsNullOrEmpty(false))
                    {
                        continue;
                    }

                    var language = Interface.Sprache.Find(attributeName.Sprache);
                    if (language == null)
                    {
                        continue;
                    }

                    if (!dictionary.ContainsKey(language))
                    {
                        dictionary.Add(language, attributeName.Value);
                    }
                }
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }

            return dictionary;
        }

        public enum Columns
        {
            ID,
            AttributeId,
            Sprache,
            Value
        }
    }
}

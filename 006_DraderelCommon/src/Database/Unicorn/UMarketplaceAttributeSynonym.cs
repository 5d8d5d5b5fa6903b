using System;
using System.Collections.Generic;
using System.Diagnostics;
using Draderel.Common.Logging;

namespace Draderel.Common.Database.Unicorn
{
    /// <summary>
    /// Represents a Record from the table tMarketplaceAttributeSynonym
    /// </summary>
#if !DEBUG
    [DebuggerNonUserCode()]
#endif
    [Serializable()]
    public class UMarketplaceAttributeSynonym : UnicornTable
    {
        public UMarketplaceAttributeSynonym() : base(typeof(Columns))
        {
        }

        public override string TableName => "tMarketplaceAttributeSynonym";

        /// <summary>
        /// size(6)
        /// </summary>
        public string Sprache
        {
            get => (string)this[Columns.Sprache];
            set => this[Columns.Sprache] = value;
        }

        /// <summary>
        /// type=int size(10)
        /// </summary>
        public long NameId
        {
            get => this.GetValue<long>(Columns.NameId);
            set => this[Columns.NameId] = value;
        }

        /// <summary>
        /// type=int size(10)
        /// </summary>
        public long ValueId
        {
            get => this.GetValue<long>(Columns.ValueId);
            set => this[Columns.ValueId] = value;
        }

        /// <summary>
        /// size(48)
        /// </summary>
        public string Value
        {
            get => (string)this[Columns.Value];
            set => this[Columns.Value] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kId");
            RegisterColumn((int)Columns.Sprache, "cSprache");
            RegisterColumn((int)Columns.NameId, "kMarketplaceAttributeNameId");
            RegisterColumn((int)Columns.ValueId, "kMarketplaceAttributeValueId");
            RegisterColumn((int)Columns.Value, "cValue");
        }

        public static Dictionary<Interface.Sprache, List<string>> GetSynonymNames(DatabaseConnector unicorn, long attributeId)
        {
            var dictionary = new Dictionary<Interface.Sprache, List<string>>();
            try
            {
                if (attributeId <= 0)
                {
                    return dictionary;
                }

                var cachedExecute = TableObject.CachedExecute<UMarketplaceAttributeSynonym>(unicorn, unicorn.Select<UMarketplaceAttributeSynonym>().Where(Columns.NameId, attributeId, false));
                foreach (var synonymName in cachedExecute)
                {
                    if (synonymName.Sprache.IsNullOrEmpty(false) || synonymName.Value.IsNullOrEmpty(false))
                    {
                        continue;
                    }

                    var language = Interface.Sprache.Find(synonymName.Sprache);
                    if (language == null)
                    {
                        continue;
                    }

                    if (!dictionary.ContainsKey(language))
                    {
                        dictionary.Add(language, new List<string>());
                    }

                    dictionary[language].Add(synonymName.Value);
                }
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }

            return dictionary;
        }

        public static Dictionary<Interface.Sprache, List<string>> GetSynonymValues(DatabaseConnector wawi, long valueId)
        {
            var dictionary = new Dictionary<Interface.Sprache, List<string>>();
            try
            {
                if (valueId <= 0)
                {
                    return dictionary;
                }

                var cachedExecute = TableObject.CachedExecute<UMarketplaceAttributeSynonym>(wawi, wawi.Select<UMarketplaceAttributeSynonym>().Where(Columns.ValueId, valueId, false));
                foreach (var synonymValue in cachedExecute)
                {
                    if (synonymValue.Sprache.IsNullOrEmpty(false) || synonymValue.Value.IsNullOrEmpty(false))
                    {
                        continue;
                    }

                    var language = Interface.Sprache.Find(synonymValue.Sprache);
                    if (language == null)
                    {
                        continue;
                    }

                    if (!dictionary.ContainsKey(language))
                    {
                        dictionary.Add(language, new List<string>());
                    }

                    dictionary[language].Add(synonymValue.Value);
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
            Sprache,
            NameId,
            ValueId,
            Value
        }
    }
}

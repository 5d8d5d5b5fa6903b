/*
 * Maps rows of the tTemplate table to and from the Template exchange object. Each row holds one
 * named template per shop. GetTemplate returns the shop's first active template and keeps the
 * result in a static per-shop cache guarded by a lock. Save and Delete write through the
 * DatabaseConnector and then drop that shop's cache entry, so the next GetTemplate call reloads
 * it. GetTemplates reads every row for the shop and never touches the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Logging;
using Draderel.Common.Exchange;

namespace Draderel.Common.Database.Unicorn
{
    [Serializable]
    public sealed class UTemplate : UnicornTable
    {
        /// <summary>
        /// Guards every read and write of TemplateCache, since the dictionary is static and shared
        /// by all callers.
        /// </summary>
        private static readonly object TemplateCacheLocker = new object();

        /// <summary>
        /// Keyed by shop id. An entry lives until Save or Delete removes it; nothing else in this
        /// class expires it.
        /// </summary>
        private static readonly Dictionary<long, Template> TemplateCache = new Dictionary<long, Template>();

        public UTemplate() : base(typeof(Columns))
        {
        }

        public override TimeSpan CacheLifetime => TimeSpan.FromHours(1);

        public override string TableName => "tTemplate";

        /// <summary>
        /// The number passed to the indexer must equal the matching Columns value, because
        /// RegisterColumns registers each column by that enum position.
        /// </summary>
        private int ShopId
        {
            set => this[1] = value;
        }

        private bool Active
        {
            // A null or non-bool value in the column reads as false.
            get => (this[2] as bool?) == true;
            set => this[2] = value;
        }

        private string TemplateName
        {
            get => (string)this[3];
            set => this[3] = value;
        }

        private string TemplateCode
        {
            get => (string)this[4];
            set => this[4] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kId");
            RegisterColumn((int)Columns.ShopId, "kShopId");
            RegisterColumn((int)Columns.Active, "bActive");
            RegisterColumn((int)Columns.TemplateName, "cTemplateName");
            RegisterColumn((int)Columns.TemplateCode, "cTemplateCode");
        }


        /// <summary>
        /// Convert.ToInt32 throws OverflowException when the shop id is outside the int range.
        /// </summary>
        public UTemplate(UShop shop, Template template) : base(typeof(Columns))
        {
            Id = template.Id;
            ShopId = Convert.ToInt32(shop.Id);
            Active = template.Active;
            TemplateName = template.Name;
            TemplateCode = template.Code;
        }

        /// <summary>
        /// A null shop skips the lookup and the query and gets the default template, which is not
        /// cached. When the shop has no active row, the default with Active false is cached, so
        /// later calls return it without querying until Save or Delete clears it.
        /// </summary>
        public static Template GetTemplate(DatabaseConnector unicorn, UShop shop)
        {
            if (shop != null)
            {
                lock (TemplateCacheLocker)
                {
                    if (TemplateCache.ContainsKey(shop.Id))
                    {
                        return TemplateCache[shop.Id];
                    }
                }
            }

            // Default result, also returned (but not cached) when loading throws.
            var rTemplate = new Template
            {
                Active = false
            };
            var loadFailed = false;
            try
            {
                UTemplate template = null;
                if (shop != null)
                {
                    // When several rows are active, only the first one the query returns is used.
                    template = unicorn.Select<UTemplate>().Where(Columns.ShopId, shop.Id)
                        .Where(Columns.Active, true)
                        .ExecuteFirst();
                }

                if (template != null)
                {
                    rTemplate.Allowed = true;
                    rTemplate.Active = template.Active;
                    rTemplate.Id = (int)template.Id;
                    rTemplate.Name = template.TemplateName;
                    rTemplate.Code = template.TemplateCode;
                    rTemplate.TemplateVars = UTemplateVars.Load(unicorn, shop);
                    // Body is built only after Code and TemplateVars are set on the object.
                    rTemplate.Body = rTemplate.GetBody();
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed; a failed load is not cached, so it is retried
                // on the next call.
                Log.Warning(ex);
                loadFailed = true;
            }


            // The cache is checked again under the lock because another caller may have loaded and
            // added the same shop in the meantime. In that case the first entry is kept and this
            // call returns its own copy.
            if (shop != null && !loadFailed)
            {
                lock (TemplateCacheLocker)
                {
                    if (!TemplateCache.ContainsKey(shop.Id))
                    {
                        TemplateCache.Add(shop.Id, rTemplate);
                    }
                }
            }

            return rTemplate;
        }

        public static List<Template> GetTemplates(DatabaseConnector unicorn, UShop shop)
        {
            var rTemplates = new List<Template>();
            // Reads active and inactive rows alike. Body is left unset, and the shop's variables
            // are queried again for every row.
            var templates = unicorn.Select<UTemplate>().Where(Columns.ShopId, shop.Id).Execute();
            foreach (var template in templates)
            {
                Template rTemplate = new Template
                {
                    Allowed = true,
                    Active = template.Active,
                    Id = (int)template.Id,
                    Name = template.TemplateName,
                    Code = template.TemplateCode,
                    TemplateVars = UTemplateVars.Load(unicorn, shop)
                };
                rTemplates.Add(rTemplate);
            }

            return rTemplates;
        }

        /// <summary>
        /// Saving removes the shop's TemplateCache entry, so GetTemplate reloads it on the next call.
        /// </summary>
        public static void Save(DatabaseConnector unicorn, UShop shop, Template template)
        {
            var uTemplate = new UTemplate(shop, template);
            unicorn.Save(uTemplate);
            lock (TemplateCacheLocker)
            {
                TemplateCache.Remove(shop.Id);
            }
        }

        public static void Delete(DatabaseConnector unicorn, UShop shop, Template template)
        {
            // Removes the database row and the shop's cached entry.
            unicorn.Delete((TableObject)new UTemplate(shop, template))
                .Execute();
            lock (TemplateCacheLocker)
            {
                TemplateCache.Remove(shop.Id);
            }
        }

        /// <summary>
        /// The order of these members gives the indexer positions 0 to 4 used by the properties
        /// above, so reordering them remaps the columns.
        /// </summary>
        public enum Columns
        {
            ID,
            ShopId,
            Active,
            TemplateName,
            TemplateCode
        }
    }
}

/*
 * Holds how a Wawi item maps to a shop listing, along with its status, message, action, position
 * and parent article. ShopId falls back to a name built from the runtime type and WawiId when none
 * is stored, while HasShopId and IsShopIdFilledFromMarketplace inspect only the stored field. The
 * static Assert overloads add an error to the caller's list when a check fails instead of
 * stopping. Derived classes can therefore run many checks and collect every failure in one pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Exceptions;
using Newtonsoft.Json;

namespace Draderel.Common.Interface
{
    [Serializable]
    public class MappingObject : WawiObject, Initializable<MappingObject>, IPropertyObject
    {
        protected string shopId = null;
        protected string shopSku;

        /// <summary>
        /// With no stored ID, a type named Foo with WawiId 42 reports "Foo-42"; assigning null
        /// brings this fallback back.
        /// </summary>
        public virtual string ShopId { get { return shopId ?? string.Format("{0}-{1}", GetType().Name, WawiId); } set { this.shopId = value; } }
        public virtual string ShopSku { get { return shopSku; } set { shopSku = value; } }

        /// <summary>
        /// True only for an explicitly stored ID, even though ShopId always returns a value.
        /// </summary>
        public bool HasShopId { get { return shopId != null; } }
        /// <summary>
        /// A stored ID counts as coming from the marketplace only if it contains none of these four
        /// markers. The generated fallback never counts, because HasShopId is false for it.
        /// </summary>
        public bool IsShopIdFilledFromMarketplace => HasShopId &&
                                                   !shopId.Contains("Artikel-") &&
                                                   !shopId.Contains("Uni2Raw-") &&
                                                   !shopId.Contains("Emulated-") &&
                                                   !shopId.Contains("emulatedVakoChilds");
        public ShopBase Shop { get; set; }
        public StatusValue Status { get; set; }
        public string Message { get; set; }
        public ActionValue Action { get; set; }
        public long Position { get; set; }
        /// <summary>
        /// Parent is skipped by JSON and its field by binary serialization, so a deserialized
        /// object has no parent until one is set again.
        /// </summary>
        [JsonIgnore]
        public Artikel Parent { get { return _parent; } set { _parent = value; } }
        [NonSerialized]
        private Artikel _parent = null;

        /// <summary>
        /// Copies the raw shop ID from the backing field, so a missing source ID stays missing
        /// and HasShopId stays false.
        /// </summary>
        public void Init(MappingObject mappingObject)
        {
            base.Init(mappingObject);
            // Only ShopId, Shop, Status and Message are copied. A null source resets the last
            // three and leaves ShopId, ShopSku, Action, Position and Parent as they were.
            if (mappingObject != null)
            {
                this.ShopId = mappingObject.shopId;
                Shop = mappingObject.Shop;
                Status = mappingObject.Status;
                Message = mappingObject.Message;
            }
            else
            {
                Shop = default(ShopBase);
                Status = StatusValue.Invalid;
                Message = string.Empty;
            }
        }

        public override string ToString()
        {
            return $"{GetType().Name}({WawiId}, {ShopId})";
        }

        public string ToString(Enum property)
        {
            // Reads the public property whose name equals the enum member's name; an unknown name
            // or a null value gives an empty string.
            return (GetType().GetProperty(property.ToString())?.GetValue(this, null) ?? string.Empty).ToString();
        }

        protected static void Assert(List<ItemError> errors, ItemError error, bool val)
        {
            if (!val)
            {
                errors.Add(error);
            }
        }

        protected static void Assert(List<ItemError> errors, ItemError error, long val)
        {
            if (val <= 0)
            {
                errors.Add(error);
            }
        }

        protected static void Assert(List<ItemError> errors, ItemError error, double val)
        {
            if (val <= 0)
            {
                errors.Add(error);
            }
        }

        /// <summary>
        /// Fails only when both values are zero or negative, so 0 and 2.5 passes.
        /// </summary>
        protected static void Assert(List<ItemError> errors, ItemError error, double val1, double val2)
        {
            if (val1 <= 0 && val2 <= 0)
            {
                errors.Add(error);
            }
        }

        protected static void Assert(List<ItemError> errors, ItemError error, decimal val)
        {
            if (val <= decimal.Zero)
            {
                errors.Add(error);
            }
        }

        protected static void Assert(List<ItemError> errors, ItemError error, string text)
        {
            if (text.IsNullOrEmpty())
            {
                errors.Add(error);
            }
        }

        protected static void Assert(List<ItemError> errors, ItemError error, object obj)
        {
            if (obj == null)
            {
                errors.Add(error);
            }
        }

        protected static void Assert<T>(List<ItemError> errors, ItemError error, List<T> list)
        {
            if (list.Count == 0)
            {
                errors.Add(error);
            }
        }

        /// <summary>
        /// Skips inactive categories entirely and counts only the active direct children of each
        /// listed category. With max 3, an active category with four active and two inactive
        /// children gets one error.
        /// </summary>
        protected static void Assert(List<ItemError> errors, List<Kategorie> list, int max)
        {
            if (list.Count == 0)
            {
                errors.Add(ItemError.Artikel.Allgemeines.AtLeastOneShopCategoryIsNeeded);
                return;
            }

            foreach (var kategorie in list)
            {
                if (kategorie.Aktiv)
                {
                    if (kategorie.SubCategories != null)
                    {
                        if (kategorie.SubCategories.Count(kat => kat.Aktiv) > max)
                        {
                            if (kategorie.OberKategorie == null)
                            {
                                errors.Add(new ItemError(ItemError.Artikel.Allgemeines.ArticleHasToManyKats.Code, $"{kategorie} is a root category and shop has more than {max} root categories (this is not allowed by marketplace)"));
                            }
                            else
                            {
                                errors.Add(new ItemError(ItemError.Artikel.Allgemeines.ArticleHasToManyKats.Code, $"{kategorie} has more than {max} chilcategories"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the other overloads, this one adds a plain message of the form "X has count 0" to
        /// a list of strings rather than an ItemError.
        /// </summary>
        protected static void Assert<TKey, TValue>(List<string> errors, string field, Dictionary<TKey,TValue> dict)
        {
            if (dict.Count == 0)
            {
                errors.Add($"{field} has count 0");
            }
        }
    }
}

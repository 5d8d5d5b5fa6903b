/*
 * Models a shop category that links to its parent through OberKategorie, and most derived members
 * here walk up that chain. Name, description and meta texts sit in MultiValue wrappers. The active
 * flag and the portal fields get callbacks that read function attributes through LookUp, which
 * falls back to the parents when a key is absent. Hash, Pfad, Struktur, OberkatCount and the
 * portal finders recurse or loop up the same chain. Static helpers detach a root from an article's
 * categories and sort categories by depth.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Interface
{
    [Serializable()]
    public class Kategorie : MappingObject
    {


        /// <summary>
        /// Used for the fallback shop id: WawiId 42 with no shop value gives ShopId "Kategorie-42".
        /// </summary>
        public const string Prefix = "Kategorie";
        /// <summary>
        /// Stays null until OberkatCount is first read; later changes to OberKategorie do not
        /// refresh it.
        /// </summary>
        private Int32? _oberkatCount;
        /// <summary>
        /// A negative value means KategoriePosition reports WawiId instead.
        /// </summary>
        private int _position;

        /// <summary>
        /// With an empty attribute dictionary, LookUp on this category only answers from its
        /// parents.
        /// </summary>
        public Kategorie()
            : this(new Dictionary<string, string>())
        {
            
        }
  
        /// <summary>
        /// The dictionary is stored by reference, so later changes the caller makes to it are seen
        /// by LookUp.
        /// </summary>
        public Kategorie(Dictionary<string, string> funktionsAttribute)
        {
            // Passes true and a callback reading "aktiv" through LookUpBool, so an ancestor's
            // attribute can apply when this category has none.
            MultiAktiv = new MultiStructValue<bool>(true, () => LookUpBool("aktiv"));
            MultiShopId = new MultiValue<string>();
            MultiName = new MultiValue<string>();
            MultiBeschreibung = new MultiValue<string>();
            MultiMetaTitle = new MultiValue<string>();
            MultiMetaDesc = new MultiValue<string>();
            MultiMetaKeywords = new MultiValue<string>();
            // Id and name both read the same "portal" attribute.
            MultiPortalId = new MultiValue<string>(() => LookUp("portal"));
            MultiPortalName = new MultiValue<string>(() => LookUp("portal"));
            FunktionsAttribute = funktionsAttribute;
            // -1 marks that no explicit position has been set.
            KategoriePosition = -1;
            MappingShopkategorieName = string.Empty;
        }

        public static Kategorie Build(long wawiId)
        {
            return new Kategorie() { WawiId = wawiId };
        }

        /// <summary>
        /// Builds one category per id, in list order; a duplicate id yields a separate instance.
        /// </summary>
        public static List<Kategorie> Build(List<int> wawiIds)
        {
            if (wawiIds == null)
            {
                throw new ArgumentNullException(nameof(wawiIds));
            }

            return wawiIds.Select(wawiId => Build(wawiId)).ToList();
        }
        
        public bool Aktiv
        {
            get => MultiAktiv.Value;   
        }
        
        public MultiStructValue<bool> MultiAktiv { get; }
        
        /// <summary>
        /// Falls back to Prefix plus WawiId when the MultiValue gives null. The setter writes both
        /// the wawi slot and the inherited shopId field.
        /// </summary>
        public override string ShopId
        {
            get => MultiShopId.Value ?? $"{Prefix}-{WawiId}";
            set
            {
                MultiShopId.ValueWawi = value;
                shopId = value;
            }
        }
        
        public MultiValue<string> MultiShopId { get; }
        
        public string Name
        {
            get => MultiName.Value;
        }
        
        public MultiValue<string> MultiName { get; }
        
        public string Beschreibung
        {
            get => MultiBeschreibung.Value;
        }
        
        public MultiValue<string> MultiBeschreibung { get; }
        
        public string MetaTitle
        {
            get => MultiMetaTitle.Value;
        }
        
        public MultiValue<string> MultiMetaTitle { get; }
        
        public string MetaDesc
        {
            get => MultiMetaDesc.Value;
        }
        
        public MultiValue<string> MultiMetaDesc { get; }
        
        public string MetaKeywords
        {
            get => MultiMetaKeywords.Value;
        }
        
        public MultiValue<string> MultiMetaKeywords { get; }

        public string Portalkategorie
        {
            get => MultiPortalId.Value;
        }
        
        public MultiValue<string> MultiPortalId { get; }
        
        public string PortalkategorieName
        { 
            get => MultiPortalName.Value;
        }
        
        public MultiValue<string> MultiPortalName { get; }
        
        public string Hash
        {
            // Any change to the inputs of HashString changes this value.
            get { return HashUtils.CalculateUnicornHash(HashString); }
        }
        
        public string HashString
        {
            get
            {
                // A top-level category contributes parent id 0; the temporary Kategorie only
                // supplies that 0. With no explicit position, the WawiId appears as the position.
                var values = new[]
                {
                    Name,
                    Beschreibung,
                    KategoriePosition.ToString(),
                    MetaTitle,
                    (OberKategorie ?? new Kategorie() { WawiId = 0 }).WawiId.ToString()
                };
                return values.Implode();
            }
        }

        public Kategorie OberKategorie { get; set; }

        /// <summary>
        /// Ancestor count: a category with a parent and a grandparent gives 2, a top-level one
        /// gives 0.
        /// </summary>
        public Int32 OberkatCount
        {
            get
            {
                if (_oberkatCount == null)
                {
                    _oberkatCount = GetOberkatCount(this);
                }
                return _oberkatCount.GetValueOrDefault();
            }
        }
        
        private static int GetOberkatCount(Kategorie kategorie, int count = 0)
        {
            // ++count passes the raised count up a level: for child, parent, root the calls get 0,
            // 1 and 2, and the root returns 2.
            return kategorie.OberKategorie == null ? count : GetOberkatCount(kategorie.OberKategorie, ++count);
        }

        public int KategoriePosition
        {
            // Convert.ToInt32 throws OverflowException for a WawiId outside the int range.
            get => _position < 0 ? Convert.ToInt32(WawiId) : _position;
            set => _position = value;
        }

        public string MappingShopkategorieName { get; set; }

        public Dictionary<string, string> FunktionsAttribute { get; private set; }

        

        public PortalCategory Portal { get; set; }

        public string ParentPortalcategory
        {
            get { return FindParentPortalcategory(this); }
        }

        public virtual bool? LookUpBool(string key)
        {
            // Goes through LookUp, so a parent's value applies when this category lacks the key.
            return LookUp(key).DecodeBool();
        }

        [JsonIgnore]
        public List<Kategorie> SubCategories { get; set; }

        public long SubCategoryCount { get; set; }

        [JsonIgnore]
        public string InaktivGrund { get; set; }

        /// <summary>
        /// A key present here but mapped to null does not hide the parent's value. Returns null
        /// when no category in the chain has the key.
        /// </summary>
        public string LookUp(String key)
        {
            string ret;
            if (FunktionsAttribute.TryGetValue(key, out ret)
                && ret != null)
            {
                return ret;
            }
            return OberKategorie?.LookUp(key);
        }

        /// <summary>
        /// The category itself counts whatever its own Aktiv. With onlyActive, the walk ends with
        /// null at the first inactive parent.
        /// </summary>
        public string FindPortalId(Boolean onlyActive = false)
        {
            if (Portalkategorie.HasContent())
            {
                return Portalkategorie;
            }
            if (OberKategorie != null && (!onlyActive || OberKategorie.Aktiv))
            {
                return OberKategorie.FindPortalId(onlyActive);
            }
            return null;
        }

        /// <summary>
        /// Same walk as FindPortalId. At the match it gives the name, or the id when the name is
        /// null.
        /// </summary>
        public string FindPortalName(Boolean onlyActive = false)
        {
            if (Portalkategorie.HasContent())
            {
                return PortalkategorieName ?? Portalkategorie;
            }
            if (OberKategorie != null && (!onlyActive || OberKategorie.Aktiv))
            {
                return OberKategorie.FindPortalName(onlyActive);
            }
            return null;
        }

        /// <summary>
        /// Unlike the finders, this tests PortalkategorieName and ignores Aktiv. It stops at a
        /// parent whose WawiId is 0 and returns an empty string rather than null.
        /// </summary>
        private static string FindParentPortalcategory(Kategorie k)
        {
            if (k.PortalkategorieName.HasContent())
            {
                return k.PortalkategorieName;
            }
            for (var oberkat = k.OberKategorie; oberkat != null && oberkat.WawiId != 0; oberkat = oberkat.OberKategorie)
            {
                if (oberkat.PortalkategorieName.HasContent())
                {
                    return oberkat.PortalkategorieName;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// True when root equals this category or any ancestor. Only the matching category gets
        /// InaktivGrund and, when allowed, its wawi active value set to false; categories below it
        /// stay unchanged.
        /// </summary>
        public bool CheckRoot(Kategorie root, bool allowAktiveStateChanging = true)
        {
            if (Equals(root))
            {
                InaktivGrund = "Kategorie Zeile 214";
                if (allowAktiveStateChanging)
                {
                    MultiAktiv.ValueWawi = false;
                }
                return true;
            }
            // Recursion into parents passes on whether the caller allows changing the state.
            return OberKategorie is { } &&
                OberKategorie.CheckRoot(root, allowAktiveStateChanging);
        }

        /// <summary>
        /// First drops categories with root's WawiId, then cuts root out of each remaining chain.
        /// Matches are collected before removal because the list cannot change while it is being
        /// enumerated.
        /// </summary>
        public static void RemoveRoot(Artikel artikel, Kategorie root)
        {
            artikel.Kategorien.RemoveAll(x => x.WawiId == root.WawiId);
            var removals = new List<long>();
            foreach (var kat in artikel.Kategorien)
            {
                if (RemoveRoot(kat, root))
                {
                    removals.Add(kat.WawiId);
                }
            }
            foreach (var removal in removals)
            {
                artikel.Kategorien.RemoveAll(x => x.WawiId == removal);
            }
        }

        /// <summary>
        /// Recurses to the top first. On the way back it nulls the link of the category whose
        /// direct parent equals root. For A→B→root, B's parent is cleared and the call returns
        /// false, so A keeps B. The objects themselves change, so every holder of B sees the cut.
        /// </summary>
        public static bool RemoveRoot(Kategorie subject, Kategorie root)
        {
            if (subject.OberKategorie != null && RemoveRoot(subject.OberKategorie, root))
            {
                subject.OberKategorie = null;
            }
            return Equals(subject, root);
        }

        /// <summary>
        /// Keeps the first of equal categories. A null entry or a failing depth count is only
        /// logged and left out. The deepest categories come first.
        /// </summary>
        public static List<Kategorie> OrderByDepthDesc(List<Kategorie> kategorien)
        {
            var result = new Dictionary<Kategorie, Int32>();
            foreach (var kategorie in kategorien)
            {
                try
                {
                    if (!result.ContainsKey(kategorie)) result.Add(kategorie, kategorie.OberkatCount);
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }
            }
            return result.OrderByDescending(kat => kat.Value).Select(kategorie => kategorie.Key).ToList();
        }

        public string Struktur()
        {
            // Uses ToString, which is Name: root R with child C gives "R / C".
            return (OberKategorie != null ? OberKategorie.Struktur() + " / " : string.Empty) + this;
        }

        public override string ToString()
        {
            return Name;
        }

        public string Pfad
        {
            // Unlike Struktur, a parent with an empty name ends the prefix: R > C when R has a
            // name, otherwise just C.
            get { return OberKategorie != null && OberKategorie.Name.HasContent() ? OberKategorie.Pfad + " > " + Name : Name; }
        }

        /// <summary>
        /// Only Name and Beschreibung are checked; other field values add nothing, and a duplicate
        /// entry repeats its check.
        /// </summary>
        public List<ItemError> Assert(List<KategorieFields> fields)
        {
            var errors = new List<ItemError>();
            foreach (var field in fields)
            {
                switch (field)
                {
                    case KategorieFields.Name:
                        Assert(errors, ItemError.Kategorien.CategoryNameIsMissing, Name);
                        break;
                    case KategorieFields.Beschreibung:
                        Assert(errors, ItemError.Kategorien.CategoryDescriptionIsMissing, Beschreibung);
                        break;
                }
            }
            return errors;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Draderel.Utils;
using Draderel.Interface.Exceptions;

// ReSharper disable once CheckNamespace
namespace Draderel.Interface
{
    /// <summary>
    ///     Container für Haupt- und Unterkategorien
    /// </summary>
    /// <remarks>
    /// Getter:
    /// - Die Funktion Multitype.Value gibt entweder den Wert zurück, oder, falls er nicht gesetzt ist,
    /// den Wert eines Vorgängers. Dieser Default-Wert sorgt z.B. dafür, dass vergessene Kategorieattribute
    /// vom Parent berücksichtigt werden.
    /// 
    /// Setter:
    /// - Die property der Wawi'seitig gesetzt wird, hat auf den Wert DB.Source <=> WAWI
    /// - Die property von einem Connector gesetzt wird, hat auf den Wert  DB.Source <=> SHOP
    /// </remarks>
    [Serializable]
    public class Kategorie : MappingObject
    {
        /// <summary>
        ///     Shopkategorie
        /// </summary>
        private readonly MultiStructValue<bool> aktiv;

        private readonly MultiValue<string> multiShopId;
        private readonly MultiValue<string> name;
        private readonly MultiValue<string> beschreibung;
        private readonly MultiValue<string> metaTitle;
        private readonly MultiValue<string> metaDesc;
        private readonly MultiValue<string> metaKeywords;

        private readonly MultiValue<string> portalId;

        private readonly MultiValue<string> portalName;

        private int? oberkatCount;
        private int position;

        public Kategorie() : this(new Dictionary<string,string>())
        {
            // The parameterless constructor chains to the dictionary constructor, which already
            // builds every field; these assignments then replace them with equal fresh instances,
            // and position, name mapping and attributes keep the values set there.
            aktiv = new MultiStructValue<bool>(true, () => LookUpBool("aktiv"));
            multiShopId = new MultiValue<string>();
            name = new MultiValue<string>();
            beschreibung = new MultiValue<string>();
            metaTitle = new MultiValue<string>();
            metaDesc = new MultiValue<string>();
            metaKeywords = new MultiValue<string>();
            // Both the portal id and the portal name fall back to the same "portal" attribute, so
            // with no own value they resolve to the same string.
            portalId = new MultiValue<string>(() => LookUp("portal"));
            portalName = new MultiValue<string>(() => LookUp("portal"));
        }

        public Kategorie(Dictionary<string, string> funktionsAttribute)
        {
            // Aktiv defaults to true; a "portal"-like lookup of "aktiv" is consulted through
            // LookUpBool, which walks up the parent chain via LookUp.
            aktiv = new MultiStructValue<bool>(true, () => LookUpBool("aktiv"));
            multiShopId = new MultiValue<string>();
            name = new MultiValue<string>();
            beschreibung = new MultiValue<string>();
            metaTitle = new MultiValue<string>();
            metaDesc = new MultiValue<string>();
            metaKeywords = new MultiValue<string>();
            portalId = new MultiValue<string>(() => LookUp("portal"));
            portalName = new MultiValue<string>(() => LookUp("portal"));

            FunktionsAttribute = funktionsAttribute;
            // A negative position means unset, so KategoriePosition falls back to WawiId; for
            // example WawiId 42 with position -1 yields 42.
            KategoriePosition = -1;
            MappingShopkategorieName = string.Empty;
        }

        /// <summary>
        /// Soll beim Shopsytemmapping aktiv sein oder nicht
        /// </summary>
        public bool Aktiv => MultiAktiv.Value;

        public MultiStructValue<bool> MultiAktiv => aktiv;

        /// <remarks>
        /// Getter- siehe auch MultiValue.Value
        /// </remarks>
        public override string ShopId
        {
            // Without an own shop id a synthetic one is built from the runtime type name and
            // WawiId, e.g. "Kategorie-42"; the getter never returns null.
            get { return MultiShopId.Value ?? (string.Format("{0}-{1}", GetType().Name, WawiId)); }
            set
            {
                // The setter writes both the wawi-side value of MultiShopId and the base field, so
                // both sources agree after assignment.
                MultiShopId.ValueWawi = value;
                shopId = value;
            }
        }

        public MultiValue<string> MultiShopId => multiShopId;

        /// <summary>
        ///     Vers. 1.1.0
        /// </summary>
        public string Name => MultiName.Value;

        public MultiValue<string> MultiName => name;

        /// <summary>
        /// Vers. 1.1.0
        /// </summary>
        public string Beschreibung => MultiBeschreibung.Value;

        public MultiValue<string> MultiBeschreibung => beschreibung;

        /// <summary>
        ///     Vers. 1.1.0
        /// </summary>
        public string MetaTitle => MultiMetaTitle.Value;

        public MultiValue<string> MultiMetaTitle => metaTitle;

        /// <summary>
        ///     Vers. 1.1.0
        /// </summary>
        public string MetaDesc => MultiMetaDesc.Value;

        public MultiValue<string> MultiMetaDesc => metaDesc;

        /// <summary>
        ///     Vers. 1.1.0
        /// </summary>
        public string MetaKeywords => MultiMetaKeywords.Value;

        public MultiValue<string> MultiMetaKeywords => metaKeywords;

        /// <summary>
        ///     Vers. 1.1.0
        ///     Die Id der mit welchem in den Kategorie verlinkt wurde.
        /// </summary>
        public string Portalkategorie => MultiPortalId.Value;
        public MultiValue<string> MultiPortalId => portalId;


        /// <summary>
        ///     Vers. 1.1.0
        ///     Der Name der mit welchem in den Kategorie verlinkt wurde.
        /// </summary>
        public string PortalkategorieName => MultiPortalName.Value;

        public MultiValue<string> MultiPortalName => portalName;


        /// <summary>
        /// Ungefährer Unterschied zur Beschreibung: Die Attribute, die werkmäßig noch angereichert wurden,
        /// werden hier in die Hash-Kalkulation mit einbezogen. Wenn z.B. in der Datenbank des Shops die
        /// Beschreibung von Ebay aktualisiert wird, wird dabei NICHT der Hash aktualisiert- bei der hier
        /// implementierten Hash-Kalkulation schon.
        /// </summary>
        public string Hash => HashUtils.CalculateUnicornHash(HashString);

        /// <summary>
        /// Parents are represented only by their WawiId, so renaming a parent does not change this
        /// hash; no parent contributes "0". Changing the field order changes every stored hash.
        /// </summary>
        public string HashString => new[] {
            Name, Beschreibung, KategoriePosition.ToString(),
            MetaTitle, ((OberKategorie ?? new Kategorie {WawiId = 0}).WawiId.ToString())
        }.Implode();

        public Kategorie OberKategorie { get; set; }

        public int OberkatCount
        {
            get
            {
                // The depth is cached on first read and never recomputed, so changing
                // OberKategorie afterwards leaves a stale count.
                if( !oberkatCount.HasValue)
                    oberkatCount = getOberkatCount(this);
                return oberkatCount ?? 0;
            }
        }

        /// <summary>
        /// Counts the steps up to the root: a root yields 0, its child 1. A cycle in OberKategorie
        /// would recurse without end.
        /// </summary>
        private static int getOberkatCount(Kategorie kategorie, int count = 0)
        {
            if (kategorie.OberKategorie == null)
                return count;
            return getOberkatCount(kategorie.OberKategorie, count + 1);
        }

        /// <summary>
        /// Kategorie, deren Benennung/ Sortierung/ etc innerhalb von Unicorn gesteuert</summary>
        public int KategoriePosition
        {
            // Convert.ToInt32 throws OverflowException if WawiId exceeds the int range while no
            // position is set.
            get { return position >= 0 ? position : Convert.ToInt32(WawiId); }
            set { position = value; }
        }

        /// <remarks>
        ///     Setter<br/>---<br/>
        ///     Wird in wawiKategorie minderwertig mit der Id von root gesetzt.<br/>
        ///     Overridet <see cref="WawiObject.ShopKategorie"/> und <see cref="MappingShopkategorieName"/></remarks>
        public string MappingShopkategorieName { get; set; }

        /// <summary>
        /// Der Name des Sortiment im Shop oder die Id z.B. Portal A/B/C, also A, C,...
        /// </summary>
        public Dictionary<string, string> FunktionsAttribute { get; private set; }

        /// <summary>
        ///     Setter<br/>---<br/>
        ///     Wird in WawiKategorie gesetzt
        /// </summary>
        public PortalCategory Portal { get; set; }

        public string ParentPortalcategory =>
            FindParentPortalcategory(this); // Das ist recht rudimentär und sollte eher nicht so genutzt werden

        public virtual bool? LookUpBool( string key )
        {
            return LookUp(key).DecodeBool();
        }

        /// <summary>
        /// Vers. 1.1.0
        /// </summary>
        public List<Kategorie> SubCategories { get; set; }

        /// <summary>
        /// Vers. 1.1.0
        /// </summary>
        public long SubCategoryCount { get; set; }

        /// <summary>
        ///     Info-Feld, warum gilt Kategorie unter Umständen als nicht aktiv
        /// </summary>
        [JsonIgnore]
        public string InaktivGrund { get; set; }

        #region Statics

        public string LookUp(string key)
        {
            string buf;
            // A key present with a null value counts as missing, so the lookup continues at the
            // parent; the first non-null value up the chain wins.
            if (FunktionsAttribute.ContainsKey(key) && null != (buf = FunktionsAttribute[key]))
                return buf;

            if (OberKategorie != null) // kann ein Portal sein, das auch einfach Kategorie ist
                return OberKategorie.LookUp(key);

            return null;
        }

        /// <summary>
        ///     Vers. 1.1.0
        /// </summary>
        public string FindPortalId(bool onlyActive = false)
        {
            // Only an own portal id with content stops the search; with onlyActive an inactive
            // parent ends it with null instead of looking further up.
            if (Portalkategorie.HasContent(false))
                return Portalkategorie;

            if (OberKategorie == null || (onlyActive && !OberKategorie.Aktiv))
                return null;

            return OberKategorie.FindPortalId(onlyActive);
        }

        /// <summary>
        ///     Vers. 1.1.0
        /// </summary>
        public string FindPortalName(bool onlyActive = false)
        {
            // An own portal id with content yields its name, or the id itself when no name is
            // available.
            if (Portalkategorie.HasContent(false))
                return PortalkategorieName ?? Portalkategorie;

            if (OberKategorie == null || (onlyActive && !OberKategorie.Aktiv))
                return null;

            return OberKategorie.FindPortalName(onlyActive);
        }

        private string FindParentPortalcategory(Kategorie k)
        {
            var pcat = string.Empty;
            // The search stops at a parent whose WawiId is 0; such a parent and anything above it
            // are not consulted, and an empty string is returned when nothing is found.
            if (k.PortalkategorieName.HasContent(false))
            {
                pcat = k.PortalkategorieName;
            }
            else if (k.OberKategorie != null && k.OberKategorie.WawiId != 0)
            {
                pcat = FindParentPortalcategory(k.OberKategorie);
            }
            return pcat;
        }

        /// <summary>
        ///     Prüfen, ob dieses Kategorie- oder ein Oberkategorie-Objekt <c>root</c> entspricht<br/>
        ///     ACHTUNG: Hat eine signifikante Auswirkung, der aktiv Zustand wird gesetzt!
        /// </summary>
        /// <param name="root">Bezugsobjekt, kombiniert im Sinne von <c>word adjacency</c></param>
        /// <returns>nur <c>false</c> wenn root nie gefunden wurde</returns>
        public bool CheckRoot( Kategorie root, bool allowAktiveStateChanging = true )
        {
            // Side effect: on a match this category is marked inactive and given a reason. The
            // recursive call forwards allowAktiveStateChanging, so a match found on a parent
            // changes that parent's state only when allowed.
            if( Equals(this, root) ) {
                InaktivGrund = "Kategorie Zeile 266";
                if(allowAktiveStateChanging)
                    MultiAktiv.ValueWawi = false;
                return true;
            }
            return OberKategorie != null && OberKategorie.CheckRoot(root, allowAktiveStateChanging);
        }

        /// <summary>Für evtl Aktualisierungen im Artikel die Root-Node-Kategorie entfernen </summary>
        /// <param name="artikel"></param>
        /// <param name="root"></param>
        public static void RemoveRoot(Artikel artikel, Kategorie root)
        {
            // Categories equal by WawiId to root are dropped first; then each remaining one is
            // detached from root in its parent chain and collected if it equals root itself.
            artikel.Kategorien.RemoveAll(x => (x.WawiId == root.WawiId));
            List<long> removables = new List<long>();
            foreach (var kategorie in artikel.Kategorien)
            {
                if( RemoveRoot(kategorie, root)) removables.Add(kategorie.WawiId);
            }
            // Removal happens after the loop because List.RemoveAll during the foreach would
            // invalidate the enumerator.
            foreach (var removal in removables)
            {
                artikel.Kategorien.RemoveAll(x => (x.WawiId == removal));
            }
        }

        /// <summary>Für evtl Aktualisierungen in Kategorien die Root-Node-Kategorie entfernen </summary>
        /// <param name="subject"></param>
        /// <param name="root"></param>
        /// <returns></returns>
        public static bool RemoveRoot(Kategorie subject, Kategorie root)
        {
            // Recursion runs to the top first, so the link directly below root is cut; the chain
            // above the cut is discarded from this category's view.
            if ((subject.OberKategorie != null) && RemoveRoot(subject.OberKategorie, root))
            {
                subject.OberKategorie = null;
            }
            if (subject.Equals(root))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sortiert die (ungleichen) Kategorien nach der Tiefe. D.h. die tiefsten Kategorien zuerst, danach die weniger tiefen und ganz am Schluß die Root-Kategorien.
        /// </summary>
        public static List<Kategorie> OrderByDepthDesc(List<Kategorie> kategorien)
        {
            // ToDictionary throws ArgumentException on duplicate entries, so the list must hold
            // distinct categories; that is why the summary demands unequal ones. Ties in depth
            // keep no guaranteed order.
            return kategorien.Select(kategorie => kategorie)
                .ToDictionary(kategorie => kategorie, kategorie => kategorie.OberkatCount)
                .OrderByDescending(kat => kat.Value)
                .Select(kategorie => kategorie.Key)
                .ToList();
        }

        #endregion

        public string Struktur()
        {
            // Builds the path from root to this category, e.g. "Root / Sub / Leaf", using
            // ToString, which is the Name.
            return (OberKategorie != null ? OberKategorie.Struktur() + " / " : string.Empty) + this;
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Prüft, ob die übergebenen Felder die Mindestvorraussetzungen erfüllen, um übertragen zu werden.
        /// </summary>
        /// <param name="fields">Liste an Feldern, die erfüllt sein müssen</param>
        /// <returns>Fehlerliste</returns>
        public List<ItemError> Assert( List<Fields> fields )
        {
            List<ItemError> errorList = new List<ItemError>();

            foreach (var field in fields)
            {
                switch (field)
                {
                    case Fields.Name:
                        // Each requested field adds at most one error; fields not handled by the
                        // switch are ignored, and an empty list yields no errors.
                        Assert(errorList, ItemError.Kategorien.CategoryNameIsMissing, Name);
                        break;
                    case Fields.Beschreibung:
                        Assert(errorList, ItemError.Kategorien.CategoryDescriptionIsMissing, Beschreibung);
                        break;
                }
            }

            return errorList;
        }

        public enum Fields
        {
            Name,
            Beschreibung
        }
    }
}

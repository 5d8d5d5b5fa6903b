/*
 * Models a sellable article with its attributes, categories, variants, stock and order-line data,
 * and works out values that are not stored directly by searching several sources in a fixed order.
 * Most searches go through FindAttribute, which tries ArtikelAttribute, ArtikelMerkmale and
 * EigeneFelder, then FunktionsAttribute, then LookUp. LookUp in turn walks the base values, the
 * categories from deepest to shallowest, and finally the Parent article. The age ratings and the
 * depth-sorted category list are computed on first read and cached on the instance. Init either
 * copies another article or sets defaults, and the constructor calls it after setting up the
 * portal delegates.
 */
using AutoMapper;
using Mindscape.Raygun4Net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Utils;

namespace Draderel.Common
{
    /// <summary>
    /// Members marked JsonIgnore, including the private rating caches, are left out when
    /// Newtonsoft.Json serializes the article. The class meets Initializable&lt;Artikel&gt; through
    /// Init.
    /// </summary>
    [Serializable]
    public class Artikel : ArtikelBase, Interface.Initializable<Artikel>
    {
        #region member
        public const int QuickPrioLimit = 5;
        [JsonIgnore]
        public virtual List<CrossSelling> ArtikelQuerverkaufe { get; set; }
        [JsonIgnore]
        public string RequestHash { get; set; }
        /// <summary>
        /// ArtikelAttribute is searched first by every title search in this class. It is also the
        /// only list from which image attributes are removed once they have been turned into
        /// pictures.
        /// </summary>
        public virtual List<ArtikelAttribut> ArtikelAttribute { get; set; }
        public virtual List<ArtikelAttribut> EigeneFelder { get; set; }
        /// <summary>
        /// ArtikelMerkmale is searched second and EigeneFelder third. FindAttribute null-checks
        /// both, but FindInAttributeThenMerkmaleThenEigeneFelder null-checks only EigeneFelder, so
        /// ArtikelMerkmale must be non-null there.
        /// </summary>
        public virtual List<ArtikelAttribut> ArtikelMerkmale { get; set; }
        /// <summary>
        /// Starts as an empty list because KategorienSortedbyDepthDesc, Assert and CheckRoot read
        /// Count or iterate it without a null check.
        /// </summary>
        public List<Kategorie> Kategorien { get; set; } = new List<Kategorie>();
        [JsonIgnore]
        public List<Artikel> Stücklistenkinder { get; } = new List<Artikel>();
        /// <summary>
        /// Readonly, so Init clears and refills this same dictionary instead of assigning a new
        /// one.
        /// </summary>
        public readonly Dictionary<WarenLager, decimal> WarenLaeger = new Dictionary<WarenLager, decimal>();
        [JsonIgnore]
        public List<Kategorie> KategorienSortedbyDepthDesc
        {
            get
            {
                // An empty Kategorien list is returned as it is and never touches the cache.
                if (Kategorien.Count == 0) return Kategorien;
                // The cache is rebuilt only when it is missing or holds fewer entries than
                // Kategorien. A change that keeps the count, or lowers it, therefore returns the
                // ordering that was built earlier.
                if (_kategorienSortedbyDepthDesc == null || _kategorienSortedbyDepthDesc.Count < Kategorien.Count)
                    _kategorienSortedbyDepthDesc = Kategorie.OrderByDepthDesc( Kategorien );
                return _kategorienSortedbyDepthDesc;
            }
        }
        public virtual List<Kundengruppe> KundenGruppen { get; set; }
        public decimal Menge { get; set; }
        public decimal GesamtPreis { get; set; }
        public virtual Hersteller Hersteller { get; set; }
        /// <summary>
        /// Never null: the result is empty when there is no manufacturer or the manufacturer has no
        /// name.
        /// </summary>
        public virtual string HerstellerName
        {
            get
            {
                return Hersteller == null ? String.Empty : (Hersteller.Name ?? String.Empty);
            }
        }
        /// <summary>
        /// A bool read from the bestandsverwaltung function attribute takes precedence; only when
        /// LookUpBool gives null does StockPolicyWawi decide.
        /// </summary>
        public virtual bool StockPolicy
        {
            get
            {
                return StockPolicyFunktion ?? StockPolicyWawi;
            }
        }
        private bool _stockPolicywawi;
        public virtual bool StockPolicyWawi
        {
            get => _stockPolicywawi;
            set => _stockPolicywawi = value;
        }
        public virtual bool? StockPolicyFunktion
        {
            get
            {
                return LookUpBool( "bestandsverwaltung" );
            }
        }
        public double MindestBestellMenge { get; set; }
        public double Staffelung { get; set; }
        public bool Homepage { get; set; }
        public virtual string Beschreibung { get; set; }
        public virtual string BeschreibungOriginal { get; set; }
        public virtual Dictionary<Sprache, string> Beschreibungen { get; set; }
        public virtual string KurzBeschreibung { get; set; }
        public virtual Dictionary<Sprache, string> KurzBeschreibungen { get; set; }
        public virtual Dictionary<Sprache, string> Bezeichnungen { get; set; }
        [JsonIgnore]
        public virtual string Anmerkung { get; set; }
        [JsonIgnore]
        public virtual string WawiAnmerkung { get; set; }
        public float ArtikelGewicht { get; set; }
        public float VersandGewicht { get; set; }
        public float Breite { get; set; }
        public float Hoehe { get; set; }
        public float Laenge { get; set; }
        public virtual string Suchbegriffe { get; set; }
        public virtual string EAMapping { get; set; }
        /// <summary>
        /// A missing unverkaeuflich value counts as sellable.
        /// </summary>
        virtual public bool Unverkaeuflich
        {
            get
            {
                return LookUpBool( "unverkaeuflich" ) ?? false;
            }
        }
        [JsonIgnore]
        public virtual DateTime? ErscheinungsDatum { get; set; }
        [JsonIgnore]
        public virtual DateTime? ErwartetesZustelldatum { get; set; }
        public bool Reserviert { get; set; }
        public bool Storniert { get; set; }
        public bool Versendet { get; set; }
        public bool Retourniert { get; set; }
        public string OrderItemId { get; set; }
        public string Hinweis { get; set; }
        public bool HatDropshippingLieferant { get; set; }
        public virtual List<int> Lager { get; set; }
        public virtual Dictionary<Land, decimal> LagerbestandByLand { get; set; }
        public virtual decimal EkNetto { get; set; }
        public bool PicturesChanged { get; set; }
        public bool IsUploaded { get; set; }
        public BestellposType ArtikelType { get; set; } = BestellposType.Artikel;
        public List<VakoArtikel> VakoArtikel { get; set; } = new List<VakoArtikel>();
        public List<EigenschaftBase> EigenschaftenNamen { get; set; } = new List<EigenschaftBase>();
        /// <summary>
        /// These condition inputs have private getters, so outside code can only set them. The
        /// Condition getter is their only reader in this class.
        /// </summary>
        public string ZustandStringDe { private get; set; }
        public string ZustandStringEn { private get; set; }
        public string ZustandSuffix { private get; set; }
        public Condition ZustandAmazon { private get; set; }
        public Condition ZustandEbay { private get; set; }
        public Condition ZustandGoogle { private get; set; }
        public object Option1 { get; set; }
        public object Option2 { get; set; }
        public object Option3 { get; set; }
        public object Option4 { get; set; }
        /// <summary>
        /// True for every VakoArtikel instance and for any article that has a Parent, whatever its
        /// own data.
        /// </summary>
        public bool Emulated => this is VakoArtikel || this.Parent != null;
        /// <summary>
        /// These markers build the generated ShopId. ShopIdSeemsValid rejects any id that contains
        /// one of them, so a real shop id must not contain these substrings.
        /// </summary>
        public const string RawPrefix = "Uni2Raw-";
        public const string ArticlePrefix = "Artikel-";
        public const string EmulatedVakoChilds = "emulatedVakoChilds";
        public const string EmulatedPrefix = "Emulated-";
        private const string ArtikelBildAttributPrefix = "Artikelbild_";
        /// <summary>
        /// Returned by GetLieferzeitBisAddition when neither source gives a number or when a lookup
        /// throws.
        /// </summary>
        private const byte DefaultLieferzeitBisAddition = 3;
        private List<Kategorie> _kategorienSortedbyDepthDesc;
        /// <summary>
        /// Rating caches. Null means not computed yet and -1 means no rating was found. The getters
        /// store -1 before searching, so when Fsk and Usk call each other, the second call returns
        /// the stored value and the recursion ends.
        /// </summary>
        [JsonIgnore]
        private int? _fsk;
        [JsonIgnore]
        private int? _usk;
        [JsonIgnore]
        private int? _pegi;
        [JsonIgnore]
        public List<string> ArtikelUrls { get; set; }
        /// <summary>
        /// Reads the value of the named attribute and rounds the first number in it up to the next
        /// step of 0, 6, 12, 16 or 18. For example, 17 gives 18, 13 gives 16, 7 gives 12, 3 gives 6
        /// and 0 stays 0, while numbers above 18 leave -1. Without a usable number, the wording
        /// decides: nicht erforderlich, lehr or info give 0, any other text containing erforderlich
        /// gives 18, and anything else gives -1. Usk uses this helper as well.
        /// </summary>
        private int GetFskFromAttribute(string attribute)
        {
            int fsk = -1;
            attribute = FindAttribute(attribute);
            if (string.IsNullOrWhiteSpace(attribute))
                return fsk;
            // Only the first run of digits counts, so "ab 16 Jahren" yields 16 and "12/16" yields
            // 12.
            string aaa = Regex.Match(attribute, "\\d+").Value;
            if (!aaa.IsNullOrEmpty() && int.TryParse(aaa, out int fsk2))
            {
                // The checks run from the largest step down, and each smaller step that matches
                // overwrites the one before, so the tightest step wins.
                if (fsk2 <= 18) fsk = 18;
                if (fsk2 <= 16) fsk = 16;
                if (fsk2 <= 12) fsk = 12;
                if (fsk2 <= 6) fsk = 6;
                if (fsk2 == 0) fsk = 0;
            }
            // The nicht erforderlich test comes before the plain erforderlich test, because the
            // longer phrase also contains erforderlich.
            if (fsk < 0 && attribute.ContainsAny(new[] { "nicht erforderlich", "lehr", "info" }, StringComparison.OrdinalIgnoreCase))
                fsk = 0;
            if (fsk < 0 && attribute.Contains("erforderlich", StringComparison.OrdinalIgnoreCase)) 
                fsk = 18;
            return fsk;
        }
        /// <summary>
        /// Tries, in order, a yes-like value in an "FSK 18" flag attribute, then attributes named
        /// FSK, FSK/USK and FSK / USK, then syncs with Usk and Pegi. With only "USK 12" present,
        /// the FSK lookups give -1; Usk computes 12 and copies it into _fsk, so Fsk returns 12.
        /// With only "PEGI 7" present, Pegi sets both caches to 18 and Fsk returns 18.
        /// </summary>
        [JsonIgnore]
        public int Fsk { 
            get
            {                
                if (_fsk != null)
                    return _fsk.Value;
                _fsk = -1;                
                // The flag value is lowercased and stripped of spaces before it is compared, so "
                // Ja " becomes "ja" and matches Jaas.
                var attribute = FindAttribute("FSK 18");
                if (attribute.HasContent())
                {
                    attribute = attribute.ToLower().Replace( " ", String.Empty);
                    if (attribute.EqualsAny(Jaas))
                    {
                        _fsk = 18;
                        return _fsk.Value;
                    }
                }
                _fsk = GetFskFromAttribute("FSK");
                if (_fsk < 0)
                    _fsk = GetFskFromAttribute("FSK/USK");
                if (_fsk < 0)
                    _fsk = GetFskFromAttribute("FSK / USK");
                // Usk is called only after _fsk holds a non-null value, so if Usk reads Fsk again
                // it gets that provisional value instead of starting a new search.
                if (_fsk >= 0 && Usk < 0)
                    _usk = _fsk;
                if (_fsk < 0 && Usk > 0)
                    _fsk = Usk;// nur usk angegeben -> fsk auf usk
                // Reads the raw _usk field, which the Usk call above may have filled.
                if (_fsk < 0 && _usk < 0 && Pegi >= 0)
                    _fsk = _usk = 18;// fsk und usk nicht angegeben, aber pegi angegeben 
                return _fsk ?? -1;
            } 
        }
        /// <summary>
        /// Rounds up to the PEGI steps 0, 3, 7, 12, 16 and 18 the same way, so 5 gives 7 and 10
        /// gives 12. Unlike the FSK helper, the nicht erforderlich, lehr or info wording sets 0
        /// even when a number was found, so "PEGI 12 Info" yields 0.
        /// </summary>
        private int GetPegiFromAttribute(string attribute)
        {
            int pegi = -1;
            attribute = FindAttribute(attribute);
            if (string.IsNullOrWhiteSpace(attribute))
                return pegi;
            string aaa = Regex.Match(attribute, "\\d+").Value;
            if (!aaa.IsNullOrEmpty() && int.TryParse(aaa, out int pegi2))
            {
                if (pegi2 <= 18) pegi = 18;
                if (pegi2 <= 16) pegi = 16;
                if (pegi2 <= 12) pegi = 12;
                if (pegi2 <= 7) pegi = 7;
                if (pegi2 <= 3) pegi = 3;
                if (pegi2 == 0) pegi = 0;
            }
            if (attribute.ContainsAny(new[] { "nicht erforderlich","lehr","info" }, StringComparison.OrdinalIgnoreCase))
                pegi = 0;
            if (pegi < 0 && attribute.Contains("erforderlich", StringComparison.OrdinalIgnoreCase)) 
                pegi = 18;
            return pegi;
        }
        /// <summary>
        /// Answers that count as yes in the 18 flag attributes. Because erforderlich is in the
        /// list, a flag value of "erforderlich" also counts as yes.
        /// </summary>
        [JsonIgnore]
        private static readonly string[] Jaas = { "ja", "yes", "j", "y", "true", "x", "erforderlich", "necessary" };
        [JsonIgnore]
        public int Usk
        {
            get
            {                
                if (_usk != null)
                    return _usk.Value;

                _usk = -1;
                var attribute = FindAttribute("USK 18");
                if (attribute.HasContent())
                {
                    attribute = attribute.ToLower().Replace(" ", String.Empty);
                    if (attribute.EqualsAny(Jaas))
                    {
                        _usk = 18;
                        return _usk.Value;
                    }
                }
                _usk = GetFskFromAttribute("USK");
                if (_usk < 0)
                    _usk = GetFskFromAttribute("USK/FSK");
                if (_usk < 0)
                    _usk = GetFskFromAttribute("USK / FSK");
                if (_usk >= 0 && Fsk < 0)
                    _fsk = _usk;
                if (_usk < 0 && Fsk > 0)
                    _usk = Fsk;// nur FSK angegeben -> USK auf FSK
                if (_usk < 0 && _fsk < 0 && Pegi >= 0)
                {
                    _usk = 18;// USK und FSK nicht angegeben, aber PEGI -> auto18
                    _fsk = 18;
                }
                return _usk ?? -1;
            }
        }
        /// <summary>
        /// Reads only PEGI attributes. When a PEGI rating exists and neither FSK nor USK is found,
        /// both of those caches are forced to 18, even when the PEGI value is lower.
        /// </summary>
        [JsonIgnore]
        public int Pegi
        {
            get
            {
                if (_pegi != null)
                    return _pegi.Value;

                _pegi = -1;
                var attribute = FindAttribute("PEGI 18");
                if (attribute.HasContent())
                {
                    attribute = attribute.ToLower().Replace(" ", String.Empty);
                    if (attribute.EqualsAny(Jaas))
                    {
                        _pegi = 18;
                        return _pegi.Value;
                    }
                }
                _pegi = GetPegiFromAttribute("PEGI");
                if (_pegi >= 0 && Fsk < 0 && Usk < 0)
                {
                    _fsk = 18;
                    _usk = 18;
                }
                return _pegi ?? -1;
            }
        }
        [JsonIgnore]
        public string ConditionText => Condition.GetDescription();
        /// <summary>
        /// When set, it overrides every derived source in Condition.
        /// </summary>
        public Condition? ManualCondition { get; set; }
        /// <summary>
        /// The order is ManualCondition, then the first of ZustandAmazon, ZustandEbay and
        /// ZustandGoogle that is not k_A, then the German, English and suffix strings. After those
        /// come the function attributes zustand, artikelzustand and condition, and then attributes
        /// titled Zustand, Artikelzustand or Condition. Text that is not recognised yields the
        /// enum's default value through GetValueOrDefault.
        /// </summary>
        public Condition Condition {
            get {
                if (ManualCondition != null)
                    return ManualCondition ?? Condition.wieNeu;
                // A value of k_A makes the getter move on to the next source.
                if (ZustandAmazon != Condition.k_A)
                    return ZustandAmazon;
                if (ZustandEbay != Condition.k_A)
                    return ZustandEbay;
                if (ZustandGoogle != Condition.k_A)
                    return ZustandGoogle;

                // Each string is parsed, and an unrecognised one falls through to the next source
                // instead of ending the search.
                if (ZustandStringDe.HasContent())
                {
                    var condition = GetConditionFromString(ZustandStringDe);
                    if (condition != null)
                        return condition.Value;
                }
                if (ZustandStringEn.HasContent())
                {
                    var condition = GetConditionFromString(ZustandStringEn);
                    if (condition != null)
                        return condition.Value;
                }
                if (ZustandSuffix.HasContent())
                {
                    var condition = GetConditionFromString(ZustandSuffix);
                    if (condition != null)
                        return condition.Value;
                }

                // The nested Get defaults give zustand priority over artikelzustand, and
                // artikelzustand over condition, with an empty string when none of them is set.
                string zustand = FunktionsAttribute.Get("zustand", FunktionsAttribute.Get("artikelzustand", FunktionsAttribute.Get("condition", string.Empty)));
                if (zustand.IsNullOrEmpty())
                    zustand = FindAttribute("Zustand") ?? FindAttribute("Artikelzustand") ?? FindAttribute("Condition");
                return GetConditionFromString(zustand).GetValueOrDefault();
            } 
        }

        /// <summary>
        /// Lowercases the value and removes its spaces before matching, so "Gebraucht - Sehr Gut"
        /// becomes "gebraucht-sehrgut" and maps to sehrGut. Returns null for empty or unknown text,
        /// so callers can try their next source.
        /// </summary>
        public static Condition? GetConditionFromString(string value)
        {
            if (value.IsNullOrEmpty())
                return null;
            switch (value.ToLower().Replace( " ", string.Empty))
            {
                // ebay:          https://developer.ebay.com/devzone/merchandising/docs/Concepts/itemconditionvalues.html
                // google:        https://support.google.com/merchants/answer/7656880?hl=de
                // shopify:       https://help.shopify.com/en/manual/online-store/products/product-condition
                // wordpress/wix  no pre-defined list, maybe deleted when using product condition plugin
                // shopware       https://forum.shopware.com/discussion/78236/atributzustand-aus-wawi-ubertragen-moglich

                // https://developer.ebay.com/devzone/merchandising/docs/CallRef/setFulfillment.html#Request.Items.Item.ConditionDescription
                // Used - Good: The item shows every sign of having been previously used and has become worn, but the fabric or component is still in a good, usable condition.
                // Used - Fair: The item shows every sign of have been used extensively and may be defective.
                // New - With Tags: A brand new item, with original tags attached.
                // New - Without Tags: A brand new item with his original labels removed.

                case "new" :
                case "neu":
                // Numeric codes map in steps: 1 or 100 to neu, 2 or 200 to wieNeu, and so on up to
                // 5 or 500 for akzeptabel.
                case "100" :
                case "1":
                case "standard":
                    return Condition.neu;

                // A plain used or gebraucht is treated as wieNeu, the same as an explicit as-new
                // text.
                case "used":
                case "gebraucht":
                case "gebraucht-wieneu":
                case "gebrauchtwieneu":
                case "gebraucht,wieneu":
                case "used-asnew":
                case "usedasnew":
                case "asnew":
                case "wieneu":
                case "200":
                case "2":
                    return Condition.wieNeu;

                case "gebraucht-sehrgut":
                case "gebrauchtsehrgut":
                case "gebraucht,sehrgut":
                case "used-verygood":
                case "usedverygood":
                case "verygood":
                case "sehrgut":
                case "300":
                case "3":
                    return Condition.sehrGut;

                case "gebraucht-gut":
                case "gebrauchtgut":
                case "gebraucht,gut":
                case "used-good":
                case "usedgood":
                case "good":
                case "gut":
                case "400":
                case "4":
                    return Condition.gut;

                case "gebraucht-akzeptabel":
                case "gebrauchtakzeptabel":
                case "gebraucht,akzeptabel":
                case "used-acceptable":
                case "usedacceptable":
                case "acceptable":
                case "akzeptabel":
                case "500":
                case "5":
                    return Condition.akzeptabel;

                case "antik":
                case "ancient":
                case "antique":
                case "antiquely":
                    return Condition.antik;

                case "defekt":
                case "kaputt":
                case "bastler":
                case "fürbastler":
                case "fuerbastler":
                case "nurfürbastler":
                case "nurfuerbastler":
                case "damaged":
                    return Condition.defekt;

                case "refurbished":
                case "generalüberholt":
                case "überholt":
                case "generalueberholt":
                case "ueberholt":
                case "general-überholt":
                case "general-ueberholt":
                    return Condition.überholt;

                case "gebraucht-b-ware":
                case "gebrauchtb-ware":
                case "gebraucht-bware":
                case "gebrauchtbware":
                case "gebraucht,b-ware":
                case "gebraucht,bware":
                case "b-ware":
                case "b ware":
                case "b -ware":
                case "b- ware":
                case "b - ware":
                case "bware":
                case "b-wahre":
                case "b wahre":
                case "b -wahre":
                case "b- wahre":
                case "b - wahre":
                case "bwahre":
                    return Condition.bWare;

                // Spellings with and without umlauts, and with and without a hyphen, are all
                // listed, because matching is exact once the spaces have been removed.
                case "verpackungsschäden":
                case "verpackung":
                case "verpackungsschaden":
                case "schaden":
                case "schaeden":
                case "verpackungsschaeden":
                case "verpackungs-schaden":
                case "verpackungs-schaeden":
                    return Condition.verpackungschaden;

                case "demo":
                case "demoware":
                case "demo-ware":
                case "demogerät":
                case "demo-gerät":
                case "demogeraet":
                case "demo-geraet":
                case "vorführ":
                case "vorfür":
                case "vorfuehr":
                case "vorfuer":
                case "vorführgerät":
                case "vorfürgerät":
                case "vorführ-gerät":
                case "vorfür-gerät":
                case "vorfuehrgerät":
                case "vorfuergerät":
                case "vorfuehr-gerät":
                case "vorfuer-gerät":
                case "vorführgeraet":
                case "vorfürgeraet":
                case "vorführ-geraet":
                case "vorfür-geraet":
                case "vorfuehrgeraet":
                case "vorfuergeraet":
                case "vorfuehr-geraet":
                case "vorfuer-geraet":
                    return Condition.demoWare;

                // gemäßBeschreibung is matched through the ß, ss and ae spellings, and also
                // through the bare word beschreibung.
                case "gemäßbeschreibung":
                case "gemässbeschreibung":
                case "gemäß-beschreibung":
                case "gemäss-beschreibung":
                case "gemaeßbeschreibung":
                case "gemaessbeschreibung":
                case "gemaeß-beschreibung":
                case "gemaess-beschreibung":
                case "beschreibung":
                case "siehebeschreibung":
                case "siehe-beschreibung":
                    return Condition.gemäßBeschreibung;

                case "unvollständig":
                case "unvollstaendig":
                case "nichtvorhanden":
                case "incomplete":
                    return Condition.unvollständig;
            }
            // Reached for any text not listed above, including close variants that use other
            // punctuation.
            return null;
        }
        public decimal Rabatt { get; set; }
        [JsonIgnore]
        public bool PicturesLoaded { get; set; }
        [JsonIgnore]
        public bool VakoDetailsLoaded { get; set; }
        public bool IsKonfiguratorartikel { get; set; }
        public virtual long Bearbeitungszeit { get; set; }
        public virtual long Beschaffungszeit { get; set; }
        #endregion

        #region constructor
        /// <summary>
        /// The portal values are handed to MultiValue as delegates rather than computed here. Each
        /// delegate prefers LookUp("portal") and otherwise searches active categories. Init(null)
        /// then sets the default collections.
        /// </summary>
        public Artikel()
        {
            MultiPortalId = new MultiValue<string>(() => LookUp("portal") ?? FindPortalId( true ));
            MultiPortalName = new MultiValue<string>(() => LookUp("portal") ?? FindPortalName( true ));
            Init(null);
        }
        #endregion

        #region public Methodes
        public long AuftragsPositionId { get; set; }
        public string PortalFallbackId { private get; set; }
        /// <summary>
        /// Tries this article's MultiPortalId, then the Parent's, then PortalFallbackId, then the
        /// Parent's PortalFallbackId. The result is null when every step yields null.
        /// </summary>
        public string PortalId
        {
            get => MultiPortalId.Value ?? (this.Parent?.MultiPortalId.Value ?? PortalFallbackId) ?? Parent?.PortalFallbackId;
        }
        public MultiValue<string> MultiPortalId { get; }
        /// <summary>
        /// Unlike PortalId, no fallback id is used here; only this article's and the Parent's
        /// MultiPortalName are read.
        /// </summary>
        public string PortalName
        {
            get => MultiPortalName.Value ?? Parent?.MultiPortalName.Value;
        }
        public MultiValue<string> MultiPortalName { get; }
        public string DisplayName
        {
            get => GetArtikelName();
        }

        public bool IsGlättung { get; set; }


        /// <summary>
        /// Without an explicit shopId, the id is generated from the prefixes: WawiId 42 gives
        /// "Uni2Raw-Artikel-42", which ShopIdSeemsValid rejects.
        /// </summary>
        public override string ShopId
        {
            get => shopId ?? RawPrefix + ArticlePrefix + WawiId;
            set => shopId = value;
        }
        /// <summary>
        /// Chains WithFallback from ShopId through ArtikelNummer, Ean and Mpn, and ends with
        /// WithFallbackStringEmpty.
        /// </summary>
        public string IdentifierForBestellPosition
        {
            get
            {
                return this.ShopId.WithFallback(ArtikelNummer).WithFallback(Ean).WithFallback(Mpn).WithFallbackStringEmpty();                    
            }
        }
        /// <summary>
        /// True when the article's own regular or reduced price is above zero, or when any variant
        /// child has a price. An article with zero prices and no children has none.
        /// </summary>
        public bool HasPrice
        {
            get
            {
                if (Preis > 0 || PreisReduziert > 0)
                    return true;
                return VakoArtikel.Exists(x => x.HasPrice);
            }
        }
        /// <summary>
        /// With a source article, copies its data: most lists and dictionaries get new containers
        /// holding the same elements, while Hersteller, Lager, ArtikelUrls, ErrorMessages and the
        /// Option values are assigned directly. Without a source, sets empty collections and
        /// default values. Fields that the chosen branch does not name keep their current values.
        /// </summary>
        public void Init(Artikel artikel)
        {
            base.Init(artikel);
            if (artikel != null)
            {
                this.FunktionsAttribute = new Dictionary<string, string>(artikel.FunktionsAttribute);
                this.FunktionsAttributeMultiLanguage = new Dictionary<Sprache, Dictionary<string, string>>(artikel.FunktionsAttributeMultiLanguage);
                this.ArtikelQuerverkaufe = new List<CrossSelling>(artikel.ArtikelQuerverkaufe);
                this.ArtikelAttribute = new List<ArtikelAttribut>(artikel.ArtikelAttribute);
                this.EigeneFelder = new List<ArtikelAttribut>(artikel.EigeneFelder);
                this.ArtikelMerkmale = new List<ArtikelAttribut>(artikel.ArtikelMerkmale);
                this.Kategorien = new List<Kategorie>(artikel.Kategorien);
                this.KundenGruppen = new List<Kundengruppe>(artikel.KundenGruppen);
                this.Menge = artikel.Menge;
                // GesamtPreis is recalculated from the source's Menge and Preis instead of copied;
                // for example, 3 × 9.99 gives 29.97.
                this.GesamtPreis = artikel.Menge * artikel.Preis;
                this.Hersteller = artikel.Hersteller;
                this.StockPolicyWawi = artikel.StockPolicyWawi;
                // The source's Lagerbestand, not its LagerbestandWawi, becomes this article's
                // LagerbestandWawi.
                this.LagerbestandWawi = artikel.Lagerbestand;
                this.MindestBestellMenge = artikel.MindestBestellMenge;
                this.Staffelung = artikel.Staffelung;
                this.MwSt = artikel.MwSt;
                this.Homepage = artikel.Homepage;
                this.Beschreibung = artikel.Beschreibung;
                this.KurzBeschreibung = artikel.KurzBeschreibung;
                this.Anmerkung = artikel.Anmerkung;
                this.ArtikelGewicht = artikel.ArtikelGewicht;
                this.VersandGewicht = artikel.VersandGewicht;
                this.Suchbegriffe = artikel.Suchbegriffe;
                this.EAMapping = artikel.EAMapping;
                this.OrderItemId = artikel.OrderItemId;                
                this.Hinweis = artikel.Hinweis;
                this.ErrorMessages = artikel.ErrorMessages;
                this.HatDropshippingLieferant = artikel.HatDropshippingLieferant;
                this.EkNetto = artikel.EkNetto;
                this.Lager = artikel.Lager;
                this.IsKonfiguratorartikel = artikel.IsKonfiguratorartikel;
                this.Rabatt = artikel.Rabatt;        
                this.Bearbeitungszeit = artikel.Bearbeitungszeit;                    
                // Only the FSK and USK caches are carried over. Pegi is recomputed from this
                // article's attributes on its first read.
                this._fsk = artikel._fsk;                
                this._usk = artikel._usk;
                this.shopSku = artikel.ShopSku;
                this.Option1 = artikel.Option1;
                this.Option2 = artikel.Option2;
                this.Option3 = artikel.Option3;
                this.Option4 = artikel.Option4;         
                this.ArtikelUrls = artikel.ArtikelUrls;
                // Cleared first so that only the source's warehouses remain in the readonly
                // dictionary.
                this.WarenLaeger.Clear();
                this.WarenLaeger.AddRange( artikel.WarenLaeger );
                this.AuftragsPositionId = artikel.AuftragsPositionId;

            }           
            else
            {
                this.StockPolicyWawi = false;
                this.MwSt = Steuer.Undefined;
                // The manufacturer placeholder has WawiId -1 and no name, so HerstellerName
                // returns an empty string until a name is set.
                this.Hersteller = new Hersteller { WawiId = -1 };
                this.Beschreibung = Constants.BeschreibungFolgt();
                this.Beschreibungen = new Dictionary<Sprache, string>();
                this.KurzBeschreibung = Constants.KurzBeschreibungFolgt();
                this.KurzBeschreibungen = new Dictionary<Sprache, string>();
                this.Bezeichnungen = new Dictionary<Sprache, string>();
                this.FunktionsAttribute = new Dictionary<string, string>();
                this.FunktionsAttributeMultiLanguage = new Dictionary<Sprache, Dictionary<string, string>>();
                this.ArtikelQuerverkaufe = new List<CrossSelling>();
                this.ArtikelAttribute = new List<ArtikelAttribut>();
                this.EigeneFelder = new List<ArtikelAttribut>();
                this.ArtikelMerkmale = new List<ArtikelAttribut>();
                this.KundenGruppen = new List<Kundengruppe>();
                this.Hinweis = String.Empty;
                this.Suchbegriffe = String.Empty;
                this.IsKonfiguratorartikel = false;      
                this.Bearbeitungszeit = 0;                    
                // Null caches make Fsk and Usk compute again on their next read.
                this._fsk = null;                
                this._usk = null;   
                this.ArtikelUrls = new List<string>();
                this.WarenLaeger.Clear();
                this.AuftragsPositionId = -1;
            }
        }
        /// <summary>
        /// Searches the categories from deepest to shallowest. With onlyActive set, it first asks
        /// the active categories for active portal ids, then asks all categories without that
        /// filter, and only then the Parent. Returns null when nothing is found anywhere up the
        /// parent chain.
        /// </summary>
        public string FindPortalId(bool onlyActive = false)
        {
            var katlist = KategorienSortedbyDepthDesc;
            // When onlyActive is false, the Where clause lets every category through.
            foreach (var kat in katlist.Where(x => !onlyActive || x.Aktiv))
            {
                var id = kat.FindPortalId(onlyActive);
                if (id.HasContent())
                    return id;
            }
            if (onlyActive)
                foreach (var kat in katlist)
                {
                    var id = kat.FindPortalId(false);
                    if (id.HasContent())
                        return id;
                }
            return Parent?.FindPortalId(onlyActive);
        }
        /// <summary>
        /// Uses the same two-pass search as FindPortalId but stops at this article's categories and
        /// never asks the Parent; PortalName adds the parent fallback itself.
        /// </summary>
        private string FindPortalName(bool onlyActive = false)
        {
            foreach (var kat in KategorienSortedbyDepthDesc.Where(x => !onlyActive || x.Aktiv))
            {
                var name = kat.FindPortalName(onlyActive);
                if (name.HasContent())
                    return name;
            }
            if (onlyActive)
                foreach (var kat in KategorienSortedbyDepthDesc)
                {
                    var name = kat.FindPortalName(false);
                    if (name.HasContent())
                        return name;
                }
            return null;
        }
        /// <summary>
        /// Rejects null, empty, and any id that contains a generated marker anywhere, such as
        /// "Vako-12" or "x-Variant-3"; every other id passes.
        /// </summary>
        public static bool ShopIdSeemsValid( string shopId ) // I.e. not only the plugin generated artificial ids
        {
            if( shopId.IsNullOrEmpty() )
                return false;
            if( shopId.Contains( Artikel.RawPrefix ) )
                return false;
            if( shopId.Contains( Artikel.ArticlePrefix ) )
                return false;
            if (shopId.Contains( EmulatedPrefix ))
                return false;
            if( shopId.Contains( Artikel.EmulatedVakoChilds ) )
                return false;
            if( shopId.Contains( "Vako-" ) )
                return false;
            if( shopId.Contains( "Variant-" ) )
                return false;
            return true;
        }
        // https://www.channelpilot.de/KB/articles/shopware-produktattribute
        public List<ItemError> Assert( List<ArtikelFields> fields )
        {
            // Collects errors for each requested field; fields without a case here are ignored.
            // Each error's message is written to InactiveReason in turn, so the last error's
            // message is the one that remains.
            List<ItemError> errors = new List<ItemError>();
            foreach( var field in fields )
            {
                switch( field )
                {
                    case ArtikelFields.Beschreibung:
                        MappingObject.Assert( errors, ItemError.Artikel.Allgemeines.ArticleHasNoDescription, Beschreibung );
                        break;
                    case ArtikelFields.KategorienMax30:
                        // Variant children may have no categories, while other articles need at
                        // least one. Otherwise the category list is passed to MappingObject.Assert
                        // with the limit 30.
                        if( !IsVakoChild && Kategorien.Count == 0 )
                            errors.Add( ItemError.Artikel.Allgemeines.AtLeastOneShopCategoryIsNeeded );
                        else
                            MappingObject.Assert( errors, Kategorien, 30 );
                        break;
                    case ArtikelFields.PortalId:
                        MappingObject.Assert( errors, ItemError.Artikel.Allgemeines.ArticleHasNoPortalKat, PortalId );
                        break;
                    case ArtikelFields.Gewicht:
                        MappingObject.Assert( errors, ItemError.Artikel.Allgemeines.ArticleHasNoWeight, ArtikelGewicht, VersandGewicht );
                        break;
                }
            }
            foreach( var error in errors )
            {
                InactiveReason = error.Message;
            }
            return errors;
        }
        /// <summary>
        /// For a variant with two property names this gives, for example, "Artikel Shirt(42, A-1,
        /// Uni2Raw-Artikel-42){Größe; Farbe}". A non-variant article ends after the closing
        /// parenthesis.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append( "Artikel " );
            sb.Append( Name );
            sb.Append( "(" );
            sb.Append( WawiId );
            sb.Append( ", " );
            sb.Append( ArtikelNummer );
            sb.Append( ", " );
            sb.Append( this.ShopId );
            sb.Append( ")" );
            if( IsVako )
            {
                bool first = true;
                sb.Append("{");
                foreach( var name in EigenschaftenNamen )
                {
                    if( first )
                        first = false;
                    else
                        sb.Append( "; " );
                    sb.Append( name.Name ?? "" );
                }
                sb.Append( "}" );
            }
            return sb.ToString();
        }
        /// <summary>
        /// Builds a sample article with fixed name, prices, pictures, links, attributes,
        /// cross-selling entries, property names and a category, all set in memory.
        /// </summary>
        public static Artikel CreateDummyArtikel()
        {
            Artikel artikel = new Artikel()
            {
                Name = "Testartikel",
                ArtikelNummer = "0123-AB_0001"
            };
            artikel.Hersteller = new Hersteller() { Name = "Testhersteller", Homepage = "http://www.testhersteller.de", Beschreibung = "Perfekter Hersteller von 1A Testartikeln!" };
            artikel.Mpn = "TH-Test-0001";
            artikel.Ean = "1234567890123";
            artikel.Isbn = "123-4-5678-9012-3";
            artikel.Preis = Convert.ToDecimal( 99.99 );
            artikel.PreisReduziert = Convert.ToDecimal( 74.99 );
            artikel.PreisUvp = Convert.ToDecimal( 114.99 );
            artikel.MwSt = Steuer.MwSt19;
            artikel.Grundpreis = Grundpreis.Create( "ml", 400, 100 );
            artikel.MindestBestellMenge = 2;
            artikel.Anmerkung = "Das ist nur ein Testartikel - ein Verkauf oder Versand findet nicht statt.";
            artikel.ArtikelGewicht = 0.62f;
            artikel.KurzBeschreibung = "Testartikel für Template Vorschau";
            artikel.Lieferzeit = 3;
            artikel.Suchbegriffe = "Testen Vorschau Template Dummy";
            artikel.Beschreibung = "Ich bin ein <b>super</b> Testartikel.<br>Bisher <i>mochten mich</i> noch alle Testk&auml;ufer!";
            ArtikelBild bild1 = new ArtikelBild()
            {
                Url = "http://download.telmevik-software.example/sonstiges/Testartikel_1.jpg",
                Beschreibung = "Artikel als Qualle."
            };
            ArtikelBild bild2 = new ArtikelBild()
            {
                Url = "http://download.telmevik-software.example/sonstiges/Testartikel_2.jpg",
                Beschreibung = "Artikel als Tulpe."
            };

            ArtikelBild bild3 = new ArtikelBild()
            {
                Url = "http://download.telmevik-software.example/sonstiges/Testartikel_3.jpg",
                Beschreibung = "Artikel als Pinguin."
            };

            ArtikelBild bild4 = new ArtikelBild()
            {
                Url = "http://download.telmevik-software.example/sonstiges/Testartikel_4.jpg",
                Beschreibung = "Artikel als Hortensie."
            };

            ArtikelBild bild5 = new ArtikelBild()
            {
                Url = "http://download.telmevik-software.example/sonstiges/Testartikel_5.jpg",
                Beschreibung = "Artikel als Koala."
            };
            artikel.ArtikelBilder = new List<ArtikelBild> { bild1, bild2, bild3, bild4, bild5 };


            ArtikelLink link1 = new ArtikelLink() { Url = "http://www.google.de", Name = "Testlink 1 (Google)" };
            ArtikelLink link2 = new ArtikelLink() { Url = "http://www.telmevik-software.example", Name = "Testlink 2 (telmevik software)" };
            ArtikelLink link3 = new ArtikelLink() { Url = "http://www.jtl-software.de", Name = "Testlink 3 (JTL-Software)" };
            ArtikelLink link4 = new ArtikelLink() { Url = "http://www.facebook.com", Name = "Testlink 4 (Facebook)" };
            ArtikelLink link5 = new ArtikelLink() { Url = "http://www.youtube.com", Name = "Testlink 5 (Youtube)" };
            artikel.ArtikelLinks = new List<ArtikelLink> { link1, link2, link3, link4, link5 };

            ArtikelAttribut at1 = new ArtikelAttribut() { Titel = "Konsistenz", Wert = "knackig" };
            ArtikelAttribut at2 = new ArtikelAttribut() { Titel = "Frische", Wert = "max. 1 Woche" };
            ArtikelAttribut at3 = new ArtikelAttribut() { Titel = "Allergene", Wert = "nein" };
            ArtikelAttribut at4 = new ArtikelAttribut() { Titel = "Geschmack", Wert = "süßlich" };
            ArtikelAttribut at5 = new ArtikelAttribut() { Titel = "Herkunft", Wert = "Südafrika" };
            artikel.ArtikelMerkmale = new List<ArtikelAttribut> { at1, at2, at3, at4, at5 };
            CrossSelling x1 = new CrossSelling() { ArtikelNummer = "Xsell:0001" };
            CrossSelling x2 = new CrossSelling() { ArtikelNummer = "Xsell:0002" };
            CrossSelling x3 = new CrossSelling() { ArtikelNummer = "Xsell:0003" };
            CrossSelling x4 = new CrossSelling() { ArtikelNummer = "Xsell:0004" };
            CrossSelling x5 = new CrossSelling() { ArtikelNummer = "Xsell:0005" };
            artikel.ArtikelQuerverkaufe = new List<CrossSelling> { x1, x2, x3, x4, x5 };

            EigenschaftBase e1 = new EigenschaftBase() { Name = "Größe" };
            EigenschaftBase e2 = new EigenschaftBase() { Name = "Farbe" };
            EigenschaftBase e3 = new EigenschaftBase() { Name = "Gewicht" };
            EigenschaftBase e4 = new EigenschaftBase() { Name = "Volumen" };
            EigenschaftBase e5 = new EigenschaftBase() { Name = "Verpackung" };
            artikel.EigenschaftenNamen = new List<EigenschaftBase> { e1, e2, e3, e4, e5 };


            // Only k3 is assigned to the article; through OberKategorie it sits under k2 and k1,
            // giving a three-level path.
            Kategorie k1 = new Kategorie() { ShopId = "kat-0-1" };
            k1.MultiName.ValueWawi = "Kategorie 0 - 1";
            k1.OberKategorie = null;
            Kategorie k2 = new Kategorie() { ShopId = "kat-1-1" };
            k2.MultiName.ValueWawi = "Kategorie 1 - 1";
            k2.OberKategorie = k1;
            Kategorie k3 = new Kategorie() { ShopId = "kat-2-1" };
            k3.MultiName.ValueWawi = "Kategorie 2 - 1";
            k3.OberKategorie = k2;
            Kategorie k4 = new Kategorie() { ShopId = "kat-0-2" };
            k4.OberKategorie = null;
            k4.MultiName.ValueWawi = "Kategorie 0 - 2";
            Kategorie k5 = new Kategorie() { ShopId = "kat-0-3" };
            k5.MultiName.ValueWawi = "Kategorie 0 - 3";
            k5.OberKategorie = null;
            Kategorie k6 = new Kategorie() { ShopId = "kat-1-3" };
            k6.MultiName.ValueWawi = "Kategorie 1 - 3";
            k6.OberKategorie = k5;

            artikel.Kategorien = new List<Kategorie> { k3 };
            return artikel;
        }
        /// <summary>
        /// Joins the name, article number, Ean, manufacturer, ShopId and ShopSku through the Append
        /// helper and skips empty parts. The name is passed with " " as its separator and the
        /// others with ", ".
        /// </summary>
        public virtual string GetArtikelName()
        {
            string returnVal = string.Empty;
            string artikelKurzname = Name.WithFallbackStringEmpty();
            string artnr = ArtikelNummer.HasContent() ? "ArtNr: " + ArtikelNummer : "";
            string isbn = Ean.HasContent() ? "Ean: " + Ean : "";
            // Hersteller may be null, which gives null here; the IsNullOrEmpty check below then
            // skips it.
            string hersteller = Hersteller?.Name.WithFallbackStringEmpty();
            string sku = ShopSku.HasContent() ? "ShopSku: " + ShopSku : "";
            string shopId = this.ShopId.HasContent() ? "ShopId: " + this.ShopId : "";

            if (!string.IsNullOrEmpty(artikelKurzname))
                returnVal = returnVal.Append(artikelKurzname, " ");
            if (!string.IsNullOrEmpty(artnr))
                returnVal = returnVal.Append(artnr, ", ");
            if (!string.IsNullOrEmpty(isbn))
                returnVal = returnVal.Append(isbn, ", ");
            if (!string.IsNullOrEmpty(hersteller))
                returnVal = returnVal.Append(hersteller, ", ");
            if (!string.IsNullOrEmpty(shopId))
                returnVal = returnVal.Append(shopId, ", ");
            if (!string.IsNullOrEmpty(sku))
                returnVal = returnVal.Append(sku, ", ");
            return returnVal;
        }
        /// <summary>
        /// Returns the VersandkostenGroup of the resolved settings. When no settings come back or
        /// anything throws, it returns an empty dictionary, and errors are only logged.
        /// </summary>
        public Dictionary<string, double> GetVersandkosten(DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings, MarketplaceSettings marketplaceSettings)
        {
            try
            {
                ArtikelSettings artikelSettings = GetArtikelSettingsForVersandkosten(unicorn, shop, shopSettings, marketplaceSettings);
                return artikelSettings != null ? artikelSettings.VersandkostenGroup : new Dictionary<string, double>();
            }
            catch(Exception e)
            {
                Log.Warning(e);
            }
            return new Dictionary<string, double>();
        }
        /// <summary>
        /// Takes the deliverydaytoaddition function attribute first, then the mapping for
        /// VersandKlasse, and clamps each to the range 0 to 7, so "12" gives 7 and "-2" gives 0. A
        /// non-numeric attribute falls through to the mapping, and when nothing is found the result
        /// is 3.
        /// </summary>
        public long GetLieferzeitBisAddition(ShopSettings shopSettings)
        {
            // This check sits before the try, so a missing settings object throws instead of being
            // logged.
            if (shopSettings == null)
                throw new ArgumentNullException(nameof(shopSettings));
            try
            {
                if (FunktionsAttribute.TryGetValue("deliverydaytoaddition", out string sta) && Int64.TryParse(sta, out long attr))
                {
                    if (attr < 0) attr = 0;
                    if (attr > 7) attr = 7;
                    return attr;
                }
                if (shopSettings.VersandklassenLieferzeitBisAdditionMapping.TryGetValue(VersandKlasse, out long erg))
                {
                    if (erg < 0) erg = 0;
                    if (erg > 7) erg = 7;
                    return erg;
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
            return DefaultLieferzeitBisAddition;
        }
        /// <summary>
        /// Looks up VersandKlasse in the settings mapping; a missing class or a lookup that throws
        /// gives false.
        /// </summary>
        public bool IsSpeditionsVersandklasse(ShopSettings shopSettings)
        {
            if(shopSettings == null)
                throw new ArgumentNullException(nameof(shopSettings));
            try
            {
                if(shopSettings.VersandklassenSpeditionMapping.TryGetValue(VersandKlasse, out bool erg))
                {
                    return erg;
                }
            }
            catch(Exception e)
            {
                Log.Warning(e);
            }
            return false;
        }
        public ArtikelSettings GetArtikelSettingsForVersandkosten(DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings, MarketplaceSettings marketplaceSettings)
        {
            try
            {
                // Loads the settings for this article, or for Parent when this is a VakoArtikel,
                // and returns them as they are if they already contain a shipping cost group.
                ArtikelSettings settings = ArtikelSettings.Load(unicorn, shop, this is VakoArtikel ? this.Parent : this);
                if (settings.VersandkostenGroup.Count > 0)
                    return settings;
                // Otherwise picks a group name from the versandgruppe function attribute, then
                // versandkostengruppe, then the shop mappings and the marketplace mappings by
                // VersandKlasse, with "6" as the last default in the nested Get chain.
                string s = FunktionsAttribute.Get("versandgruppe", FunktionsAttribute.Get("versandkostengruppe",
                    shopSettings.VersandKlassenVersandkostenMapping.Get(VersandKlasse,
                    shopSettings.VersandKlassenMapping.Get(VersandKlasse,
                    marketplaceSettings.VersandKlassenVersandkostenMapping.Get(VersandKlasse,
                    marketplaceSettings.VersandKlassenMapping.Get(VersandKlasse, "6"))))));
                // A numeric group name is negated into the WawiId of a temporary article, so "4"
                // gives WawiId -4, and the settings are loaded for that article. A non-numeric
                // name leaves -1. The local named WawiId hides the property only inside this
                // method.
                int vsk;
                int WawiId = -1;
                if (Int32.TryParse(s, out vsk))
                    WawiId = -vsk;
                return ArtikelSettings.Load(unicorn, shop, new Artikel { WawiId = WawiId });
            }
            catch (Exception e)
            {
                // Failures are logged and null is returned; GetVersandkosten turns that null into
                // an empty dictionary.
                Log.Warning(e);
            }
            return null;
        }
        /// <summary>
        /// WawiId must match. Name, ShopId and ArtikelNummer are compared only when both sides have
        /// content, so an unnamed article can equal a named one when the other fields agree. Any
        /// exception counts as not equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            try
            {
                Artikel art = obj as Artikel;
                if (art == null)
                    return false;

                if (WawiId != art.WawiId)
                    return false;
                if (Name.HasContent() && art.Name.HasContent() && Name != art.Name)
                    return false;
                if (ShopId.HasContent() && art.ShopId.HasContent() && ShopId != art.ShopId)
                    return false;
                if (ArtikelNummer.HasContent() && art.ArtikelNummer.HasContent() && ArtikelNummer != art.ArtikelNummer)
                    return false;

                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Marks each category that does not lie under root as inactive and records a reason. If
        /// none of the article's own categories passes and a Parent exists, the Parent's categories
        /// get the same check. If still none passes, the article is deactivated and the method
        /// returns early; otherwise Kategorie.RemoveRoot runs for this article.
        /// </summary>
        public void CheckRoot(Kategorie root)
        {
            bool shopActive = false;
            foreach (var cat in Kategorien)
            {
                if (cat.CheckRoot(root, true))
                    shopActive = true;
                else
                {
                    cat.InaktivGrund = $"Artikel CheckRoot (Artikel: {this.Name} (kArtikel {this.WawiId}, Artikelnummer: {this.ArtikelNummer}), Kategorie: {cat.Name} (kKategorie: {cat.WawiId}))";
                    cat.MultiAktiv.ValueWawi = false;
                }
            }
            if (Parent != null && !shopActive)
            {
                foreach (var cat in Parent.Kategorien)
                {
                    if (cat.CheckRoot(root, true))
                        shopActive = true;
                    else
                    {
                        cat.InaktivGrund = $"Artikel CheckRoot 2";
                        cat.MultiAktiv.ValueWawi = false;
                    }
                }
            }
            if (!shopActive)
            {
                MultiAktiv.ValueWawi = false;
                InactiveReason = "Artikel außerhalb Wurzelkategorie";
                return;
            }
            Kategorie.RemoveRoot(this, root);
        }
        /// <summary>
        /// True for a variant parent, meaning it has property names or children, and for a child
        /// whose Parent has a positive WawiId.
        /// </summary>
        public bool IsVako => EigenschaftenNamen.Count > 0 || VakoArtikel.Count > 0 || Parent?.WawiId > 0;      
        /// <summary>
        /// Needs variant data and no real parent: either Parent is missing, Parent has no positive
        /// WawiId, or Parent has this article's own WawiId.
        /// </summary>
        public bool IsVakoParent => (EigenschaftenNamen.Count > 0 || VakoArtikel.Count > 0) && (Parent == null || Parent.WawiId <= 0 || Parent.WawiId == WawiId);       
        /// <summary>
        /// Depends only on the runtime type, not on Parent.
        /// </summary>
        public bool IsVakoChild => this is VakoArtikel;
        /// <summary>
        /// Passes the property names, each followed by "!", as an array in list order to the hash.
        /// Returns null when the article has no property names.
        /// </summary>
        public string VariantDefinitionHash
        {
            get
            {
                string vakohash = null;
                if (EigenschaftenNamen.Count > 0)
                    vakohash = HashUtils.CalculateUnicornHash(EigenschaftenNamen.Select(x => x.Name + "!").ToArray());
                return vakohash;
            }
        }
        /// <summary>
        /// Does nothing for write-protected articles. Descriptions from function attributes are
        /// applied to the current pictures first. If attribute pictures are found afterwards, they
        /// replace the whole picture list, so those descriptions are dropped with the old pictures.
        /// </summary>
        public void ApplyArtikelBildAttributes()
        {
            if (Schreibschutz)
                return;
            DoBildBeschreibungFromFunktionsattribute();
            DoBilderWithBeschreibungFromAttribute();
        }
        /// <summary>
        /// Turns attributes titled Artikelbild_... into pictures. Candidates come from
        /// ArtikelAttribute and ArtikelMerkmale with a non-empty title and value, sorted by title,
        /// so Artikelbild_1, Artikelbild_10 and Artikelbild_2 come in that order. Each URL that is
        /// online becomes a picture. Exceptions are logged.
        /// </summary>
        private void DoBilderWithBeschreibungFromAttribute()
        {
            try
            {
                var newArtikelBildList = new List<ArtikelBild>();
                bool defaultImage = true;
                int sort = 1;
                // The whole scan runs inside one DoWithUnicorn callback, which supplies the
                // connection used for the link cache.
                DatabaseConnector.DoWithUnicorn(unicorn =>
                {
                    foreach (var atr in (ArtikelAttribute ?? new List<ArtikelAttribut>()).Concat(ArtikelMerkmale ?? new List<ArtikelAttribut>()).Where(atr => atr != null && atr.Titel != null && atr.Titel.HasContent() && atr.Wert != null && atr.Wert.HasContent()).OrderBy(atr => atr.Titel))
                    {
                        var title = atr.Titel;
                        var value = atr.Wert;
                        // Matching ignores case and surrounding spaces, so " ARTIKELBILD_3"
                        // qualifies.
                        if (title.ToLower().Trim().StartsWith(ArtikelBildAttributPrefix.ToLower()))
                        {
                            var urlRaw = string.Empty;
                            var desc = string.Empty;
                            // The value is either a bare URL or a URL followed by a semicolon and
                            // a description, where further semicolons stay in the description. For
                            // example, the elements "a.jpg", "Front" and "Back" give the
                            // description "Front;Back" once the trailing ";" is removed.
                            if (!value.Contains(";"))
                                urlRaw = value;
                            else
                            {
                                string[] elements = value.SplitByFirst(StringSplitOptions.RemoveEmptyEntries, ";");

                                if (elements.Length > 0)
                                {
                                    if (elements.Length == 1)
                                    {
                                        urlRaw = elements[0];
                                    }
                                    else if (elements.Length == 2)
                                    {
                                        urlRaw = elements[0];
                                        desc = elements[1];
                                    }
                                    else
                                    {
                                        urlRaw = elements[0];
                                        for (int i = 1; i < elements.Length;i++)
                                            desc += elements[i] + ";";
                                    }
                                }
                                // Removes only the final ";", whether the join loop added it or it
                                // came from the input.
                                if (desc.HasContent() && desc.EndsWith(";"))
                                    desc = desc.Remove(desc.LastIndexOf(';'));
                                if (desc.HasContent())
                                    desc = desc.Trim();
                            }
                            // The link cache is asked first. Only a URL the cache does not know is
                            // checked live, and the result is stored, so a URL recorded as offline
                            // is skipped on later runs without a new check.
                            var isUrlOnline = ULinkCache.IsOnline(unicorn, urlRaw);
                            if (isUrlOnline == null)
                            {
                                var online = urlRaw.checkURL(true);
                                isUrlOnline = online;
                                ULinkCache.AddUrl(unicorn, urlRaw, online);
                            }
                            if (isUrlOnline.Value)
                            {
                                // Attribute pictures get fixed metadata values. The first online
                                // picture becomes the default image, and Sort counts 1, 2, 3 over
                                // online pictures only, so an offline URL leaves no gap in the
                                // numbering.
                                var bild = new ArtikelBild
                                {
                                    AddedByAttribute = true,
                                    Beschreibung = desc,
                                    Url = urlRaw,
                                    AlreadyUploaded = true,
                                    ArtikelWawiId = -99,
                                    AutoVisible = true,
                                    DefaultImage = defaultImage,
                                    Source = ArtikelBildSource.Artikel,
                                    Breite = 3000,
                                    Hoehe = 3000,
                                    TimeStamp = DateTime.Now,
                                    Size = 500,
                                    Sort = sort++,
                                };
                                newArtikelBildList.Add(bild);
                                defaultImage = false;
                            }
                        }
                    }
                    // Existing pictures are replaced only when at least one attribute picture is
                    // online. The image attributes are then removed from ArtikelAttribute, and
                    // entries with empty titles are dropped with them, while ArtikelMerkmale keeps
                    // its image entries.
                    if (newArtikelBildList.Count > 0)
                    {
                        this.ArtikelBilder.Clear();
                        this.ArtikelBilder.AddRange(newArtikelBildList);
                        ArtikelAttribute = this.ArtikelAttribute.Where(atr => atr != null && atr.Titel != null && atr.Titel.HasContent() && !atr.Titel.ToLower().Trim().StartsWith(ArtikelBildAttributPrefix.ToLower())).ToList();
                    }
                });
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }
        /// <summary>
        /// Two sources set picture descriptions. The bildname value numbers every picture from 1,
        /// so "Shirt" gives "Shirt 1", "Shirt 2" and so on. After that, keys such as
        /// artikelbild2anmerkung set one picture by zero-based index, so that key targets the third
        /// picture and overrides its numbered text.
        /// </summary>
        private void DoBildBeschreibungFromFunktionsattribute()
        {
            try
            {
                int count = ArtikelBilder.Count;
                if (count == 0)
                    return;
                if (FunktionsAttribute.TryGetValue("bildname", out string bildname))
                {
                    // The loop increments i inside the interpolation, so index 0 gets the number
                    // 1.
                    for(int i = 0; i < count; )
                    {
                        ArtikelBilder.ElementAt(i).Beschreibung = $"{bildname} {++i}";
                    }
                }
                foreach (var attr in FunktionsAttribute)
                {
                    // idx must be above 0, so keys that begin with bild, such as bildname, are
                    // ignored. The text between bild and anmerkung must parse as an integer; for
                    // example, artikelbild2anmerkung yields 2.
                    int idx = attr.Key.IndexOf("bild");
                    if (idx > 0)
                    {
                        int end = attr.Key.IndexOf("anmerkung");
                        if (end > idx)
                        {
                            if (Int32.TryParse(attr.Key.Substring(idx + 4, end - (idx + 4)), out int pos))
                            {
                                // Indexes outside the picture list are skipped without an error.
                                if (pos >= 0 && pos < count)
                                    ArtikelBilder.ElementAt(pos).Beschreibung = attr.Value;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Extends the base lookup: the base value first, then each category from deepest to
        /// shallowest, then the Parent's LookUp, which repeats the same chain upward. Exceptions
        /// from a category are swallowed, so the search continues with the next one.
        /// </summary>
        public override string LookUp( string key )
        {
            string value = base.LookUp( key );
            if( value != null )
                return value;

            if (KategorienSortedbyDepthDesc != null)
                foreach (var kategorie in KategorienSortedbyDepthDesc )
                {
                    try
                    {
                        value = kategorie.LookUp( key );
                        if( value != null )
                            return value;
                    }
                    catch( Exception )
                    {
                    }
                }
            if( Parent != null )
                return Parent.LookUp( key );
            return null;
        }
        public string FindAttributeFirstOrDefault( IEnumerable<string> needles, Sprache sprache = null )
        {
            // Tries each needle in turn: Artikelattribute, Artikelmerkmale and EigeneFelder whose title contains it (not case sensitive, items with no value are skipped), then FunktionsAttribute, Kategorien and Parent.
            string value = null;
            // When sprache is given, the attribute's value in that language wins; otherwise Wert
            // is used. If no needle yields anything, including when needles is empty, the method
            // returns null.
            foreach (string needle in needles)
            {
                var attribut = FindInAttributeThenMerkmaleThenEigeneFelder( needle );
                // A needle with spaces is retried without them, so "FSK 18" also matches titles
                // that contain "FSK18".
                if( attribut == null && needle.Contains(' ') )
                    attribut = FindInAttributeThenMerkmaleThenEigeneFelder( needle.Replace(" ", String.Empty ));
                if( attribut != null )
                {
                    if( sprache != null )
                    {
                        if( attribut.Werte != null && attribut.Werte.TryGetValue( sprache, out value ) )
                            return value;
                    }
                    if( attribut.Wert.HasContent() )
                        return attribut.Wert;
                }
                value = base.LookUp( needle );
                if( value != null )
                    return value;
                if( KategorienSortedbyDepthDesc != null )
                    foreach( var kategorie in KategorienSortedbyDepthDesc )
                    {
                        try
                        {
                            value = kategorie.LookUp( needle );
                            if( value != null )
                                return value;
                        }
                        catch( Exception )
                        {
                        }
                    }
                if( this.Parent != null )
                {
                    value = this.Parent.LookUp( needle );
                    if( value != null )
                        return value;
                }
            }
            return value;
        }
        /// <summary>
        /// Matches when the title contains the needle, unlike the exact match in FindAttribute, so
        /// the needle "FSK" also hits "FSK/USK". ArtikelAttribute and ArtikelMerkmale must be
        /// non-null here; EigeneFelder may be null.
        /// </summary>
        ArtikelAttribut FindInAttributeThenMerkmaleThenEigeneFelder( string needle, StringComparison stringComparison = StringComparison.OrdinalIgnoreCase )
        {
            ArtikelAttribut attribut = ArtikelAttribute.Find( a => a.Titel != null && a.Titel.Contains( needle, stringComparison ) );
            if( attribut != null )
                return attribut;
            attribut = ArtikelMerkmale.Find( a => a.Titel != null && a.Titel.Contains( needle, stringComparison ) );
            if( attribut != null )
                return attribut;
            if( EigeneFelder != null )
            {
                attribut = EigeneFelder.Find( a => a.Titel != null && a.Titel.Contains( needle, stringComparison ) );
                if( attribut != null )
                    return attribut;
            }
            return null;
        }

        /// <summary>
        /// Looks for a title equal to the key, ignoring case, across ArtikelAttribute,
        /// ArtikelMerkmale and EigeneFelder. With sprache, titles in that language are tried first,
        /// then German, then English, then the plain Titel. A key with spaces is retried with the
        /// spaces removed on both sides, so "FSK 18" matches "fsk18" and "F SK18". If no attribute
        /// yields a value, FunktionsAttribute is checked by the exact key and by the key without
        /// spaces, and then LookUp is called.
        /// </summary>
        public string FindAttribute( string key, Sprache sprache = null )
        {
            if (key == null)
                throw new ArgumentNullException("key");
            // Stays empty for keys without spaces, which turns off both the second search pass and
            // the second FunktionsAttribute check.
            string keyNoSpace = string.Empty;
            if (key.Contains(" "))
                keyNoSpace = key.Replace(" ", String.Empty );
            ArtikelAttribut attribut = null;
            ExceptionUtils.DoCatched(() =>
            {
                if (sprache == null)
                {
                    attribut = this.ArtikelAttribute.Find(x => x.Titel != null && x.Titel.Equals(key, StringComparison.OrdinalIgnoreCase)) ??
                        this.ArtikelMerkmale?.Find(x => x.Titel != null && x.Titel.Equals(key, StringComparison.OrdinalIgnoreCase)) ??
                        this.EigeneFelder?.Find(x => x.Titel != null && x.Titel.Equals(key, StringComparison.OrdinalIgnoreCase));
                }
                else
                {
                    attribut = this.ArtikelAttribute.Find(x => x.Titels != null && x.Titels.ContainsKey(sprache) && x.Titels[sprache] != null && x.Titels[sprache].Equals(key, StringComparison.OrdinalIgnoreCase)) ??
                        this.ArtikelMerkmale?.Find(x => x.Titels != null && x.Titels.ContainsKey(sprache) && x.Titels[sprache] != null && x.Titels[sprache].Equals(key, StringComparison.OrdinalIgnoreCase)) ??
                        this.EigeneFelder?.Find(x => x.Titels != null && x.Titels.ContainsKey(sprache) && x.Titels[sprache] != null && x.Titels[sprache].Equals(key, StringComparison.OrdinalIgnoreCase)) ??
                        // Default German - if the needed language is missing there
                        this.ArtikelAttribute.Find(x => x.Titels != null && x.Titels.ContainsKey(Sprache.Deutsch) && x.Titels[Sprache.Deutsch] != null && x.Titels[Sprache.Deutsch].Equals(key, StringComparison.OrdinalIgnoreCase)) ??
                        this.ArtikelMerkmale?.Find(x => x.Titels != null && x.Titels.ContainsKey(Sprache.Deutsch) && x.Titels[Sprache.Deutsch] != null && x.Titels[Sprache.Deutsch].Equals(key, StringComparison.OrdinalIgnoreCase)) ??
                        this.EigeneFelder?.Find(x => x.Titels != null && x.Titels.ContainsKey(Sprache.Deutsch) && x.Titels[Sprache.Deutsch] != null && x.Titels[Sprache.Deutsch].Equals(key, StringComparison.OrdinalIgnoreCase)) ??
                        // Fallback English - because the fallback is English
                        this.ArtikelAttribute.Find(x => x.Titels != null && x.Titels.ContainsKey(Sprache.Englisch) && x.Titels[Sprache.Englisch] != null && x.Titels[Sprache.Englisch].Equals(key, StringComparison.OrdinalIgnoreCase)) ??
                        this.ArtikelMerkmale?.Find(x => x.Titels != null && x.Titels.ContainsKey(Sprache.Englisch) && x.Titels[Sprache.Englisch] != null && x.Titels[Sprache.Englisch].Equals(key, StringComparison.OrdinalIgnoreCase)) ??
                        this.EigeneFelder?.Find(x => x.Titels != null && x.Titels.ContainsKey(Sprache.Englisch) && x.Titels[Sprache.Englisch] != null && x.Titels[Sprache.Englisch].Equals(key, StringComparison.OrdinalIgnoreCase)) ??
                        // No language
                        this.ArtikelAttribute.Find(x => x.Titel != null && x.Titel.Equals(key, StringComparison.OrdinalIgnoreCase)) ??
                        this.ArtikelMerkmale?.Find(x => x.Titel != null && x.Titel.Equals(key, StringComparison.OrdinalIgnoreCase)) ??
                        this.EigeneFelder?.Find(x => x.Titel != null && x.Titel.Equals(key, StringComparison.OrdinalIgnoreCase));
                }
                if (attribut == null && keyNoSpace.HasContent())
                {
                    if (sprache == null)
                    {
                        attribut = this.ArtikelAttribute.Find(x => x.Titel != null && x.Titel.Replace(" ", String.Empty).Equals(keyNoSpace, StringComparison.OrdinalIgnoreCase)) ??
                            this.ArtikelMerkmale?.Find(x => x.Titel != null && x.Titel.Replace(" ", String.Empty).Equals(keyNoSpace, StringComparison.OrdinalIgnoreCase)) ??
                            this.EigeneFelder?.Find(x => x.Titel != null && x.Titel.Replace(" ", String.Empty).Equals(keyNoSpace, StringComparison.OrdinalIgnoreCase));
                    }
                    else
                    {
                        attribut = this.ArtikelAttribute.Find(x => x.Titels != null && x.Titels.ContainsKey(sprache) && x.Titels[sprache] != null && x.Titels[sprache].Replace(" ", String.Empty).Equals(keyNoSpace, StringComparison.OrdinalIgnoreCase)) ??
                            this.ArtikelMerkmale?.Find(x => x.Titels != null && x.Titels.ContainsKey(sprache) && x.Titels[sprache] != null && x.Titels[sprache].Replace(" ", String.Empty).Equals(keyNoSpace, StringComparison.OrdinalIgnoreCase)) ??
                            this.EigeneFelder?.Find(x => x.Titels != null && x.Titels.ContainsKey(sprache) && x.Titels[sprache] != null && x.Titels[sprache].Replace(" ", String.Empty).Equals(keyNoSpace, StringComparison.OrdinalIgnoreCase)) ??
                            // Default German - if the needed language is missing there
                            this.ArtikelAttribute.Find(x => x.Titels != null && x.Titels.ContainsKey(Sprache.Deutsch) && x.Titels[Sprache.Deutsch] != null && x.Titels[Sprache.Deutsch].Replace(" ", String.Empty).Equals(keyNoSpace, StringComparison.OrdinalIgnoreCase)) ??
                            this.ArtikelMerkmale?.Find(x => x.Titels != null && x.Titels.ContainsKey(Sprache.Deutsch) && x.Titels[Sprache.Deutsch] != null && x.Titels[Sprache.Deutsch].Replace(" ", String.Empty).Equals(keyNoSpace, StringComparison.OrdinalIgnoreCase)) ??
                            this.EigeneFelder?.Find(x => x.Titels != null && x.Titels.ContainsKey(Sprache.Deutsch) && x.Titels[Sprache.Deutsch] != null && x.Titels[Sprache.Deutsch].Replace(" ", String.Empty).Equals(keyNoSpace, StringComparison.OrdinalIgnoreCase)) ??
                            // Fallback English - because the fallback is English
                            this.ArtikelAttribute.Find(x => x.Titels != null && x.Titels.ContainsKey(Sprache.Englisch) && x.Titels[Sprache.Englisch] != null && x.Titels[Sprache.Englisch].Replace(" ", String.Empty).Equals(keyNoSpace, StringComparison.OrdinalIgnoreCase)) ??
                            this.ArtikelMerkmale?.Find(x => x.Titels != null && x.Titels.ContainsKey(Sprache.Englisch) && x.Titels[Sprache.Englisch] != null && x.Titels[Sprache.Englisch].Replace(" ", String.Empty).Equals(keyNoSpace, StringComparison.OrdinalIgnoreCase)) ??
                            this.EigeneFelder?.Find(x => x.Titels != null && x.Titels.ContainsKey(Sprache.Englisch) && x.Titels[Sprache.Englisch] != null && x.Titels[Sprache.Englisch].Replace(" ", String.Empty).Equals(keyNoSpace, StringComparison.OrdinalIgnoreCase)) ??
                            // No language
                            this.ArtikelAttribute.Find(x => x.Titel != null && x.Titel.Replace(" ", String.Empty).Equals(keyNoSpace, StringComparison.OrdinalIgnoreCase)) ??
                            this.ArtikelMerkmale?.Find(x => x.Titel != null && x.Titel.Replace(" ", String.Empty).Equals(keyNoSpace, StringComparison.OrdinalIgnoreCase)) ??
                            this.EigeneFelder?.Find(x => x.Titel != null && x.Titel.Replace(" ", String.Empty).Equals(keyNoSpace, StringComparison.OrdinalIgnoreCase));
                    }
                }
            });
            // For a found attribute, the value comes from the requested language, then Wert, then
            // the German value. If all of these are empty, the function attributes are still
            // checked.
            if (attribut != null)
            {
                string value;
                if (sprache != null && attribut.Werte != null && attribut.Werte.TryGetValue(sprache, out value))
                    return value;
                if (attribut.Wert.HasContent())
                    return attribut.Wert;
                if (attribut.Werte != null && attribut.Werte.TryGetValue(Sprache.Deutsch, out value))
                    return value;
            }
            if (this.FunktionsAttribute.TryGetValue(key, out string aaa) && aaa.HasContent())
                return aaa;
            if (keyNoSpace.HasContent() && this.FunktionsAttribute.TryGetValue(keyNoSpace, out aaa) && aaa.HasContent())
                return aaa;
            // LookUp searches the base values, the categories and the Parent, and may return null.
            return this.LookUp(key);
        }

        /// <summary>
        /// Searches a single list: first for a title equal to the key, then with the spaces removed
        /// from both sides. A null key or list throws ArgumentNullException, so
        /// FindEigeneFelderFast throws when EigeneFelder is null.
        /// </summary>
        static ArtikelAttribut FindFast(string sKey, List<ArtikelAttribut> lstAttribute, StringComparison comparisonType)
        {
            if (sKey == null)
                throw new ArgumentNullException(nameof(sKey));
            if (lstAttribute == null)
                throw new ArgumentNullException(nameof(lstAttribute));

            ArtikelAttribut attribut = lstAttribute.Find(x => x.Titel != null && x.Titel.Equals(sKey, comparisonType));
            if (attribut != null)
                return attribut;
            if (sKey.Contains(" "))
            {
                sKey = sKey.Replace(" ",String.Empty);
                attribut = lstAttribute.Find(x => x.Titel != null && x.Titel.Replace(" ",String.Empty).Equals(sKey, comparisonType));
                if (attribut != null)
                    return attribut;
            }
            return null;
        }
        /// <summary>
        /// Tries the keys in order, skipping null ones, and returns the first match whose Wert has
        /// content. Because Select is lazy, later keys are not searched once one matches. Only
        /// ArtikelAttribute is searched.
        /// </summary>
        public ArtikelAttribut FindAttributeFast(IEnumerable<string> keys)
        {
            return keys.Where(x => x != null).Select(key => FindFast(key, ArtikelAttribute, StringComparison.OrdinalIgnoreCase)).FirstOrDefault(x => x != null && x.Wert.HasContent());
        }
        /// <summary>
        /// Unlike the overload above, this returns a match even when its Wert is empty.
        /// </summary>
        public ArtikelAttribut FindAttributeFast(string key)
        {
            return FindFast(key, ArtikelAttribute, StringComparison.OrdinalIgnoreCase);
        }
        public ArtikelAttribut FindEigeneFelderFast(string key)
        {
            return FindFast(key, EigeneFelder, StringComparison.OrdinalIgnoreCase);
        }
        #endregion
    }
}

/*
 * Models a sales article and derives shop-facing values from its own data, its categories and its
 * parent article. Portal, rating and condition lookups share one fallback chain: the article's own
 * value (base LookUp or attribute lists), then its categories ordered deepest first, then Parent,
 * which repeats the same chain. Init either copies another Artikel or sets defaults, and the
 * constructor calls it after creating the portal delegates. The age ratings Fsk, Usk and Pegi are
 * parsed from attributes on first read and cached in nullable fields, and the three getters also
 * write into each other's caches. Condition, required-field checks and the sample article for
 * previews build on the same attribute search.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using Draderel.Interface.Exceptions;
using Draderel.Utils;
using System.Linq;
using System.Text.RegularExpressions;

namespace Draderel.Interface
{

    /// <summary>
    /// Article entity that implements Initializable&lt;Artikel&gt; through Init. On top of
    /// ArtikelBase it adds portal resolution, age ratings, condition parsing, variant data and
    /// required-field checks.
    /// </summary>
    [Serializable]
    public class Artikel : ArtikelBase, Initializable<Artikel>
    {
        public static readonly int QuickPrioLimit = 5;
        /// <summary>
        /// Combined with ArticlePrefix it forms the fallback ShopId: with no explicit shopId and
        /// WawiId 42, ShopId reads "Uni2Raw-Artikel-42".
        /// </summary>
        public static readonly string RawPrefix = "Uni2Raw-";
        public static readonly string ArticlePrefix = "Artikel-";
        public static readonly string EmulatedVakoChilds = "emulatedVakoChilds";
        public static readonly string EmulatedPrefix = "Emulated-";

        #region Konstruktor
        /// <summary>
        /// The portal delegates are created before Init(null) sets the defaults. The lambdas read
        /// LookUp and the categories only when they are invoked, so they see categories assigned
        /// after construction. Both try the "portal" key first, so a single lookup value serves as
        /// both id and name; only after that do they search the active categories.
        /// </summary>
        public Artikel()
        {
            portalId = new MultiValue<string>(() => LookUp("portal") ?? FindPortalId(true));
            portalName = new MultiValue<string>(() => LookUp("portal") ?? FindPortalName(true));
            Init(null);
        }

        #endregion

        #region Portal

        private readonly MultiValue<string> portalId;
        private readonly MultiValue<string> portalName;

        /// <summary>
        /// Last-resort portal id. PortalId uses it only when neither this article nor its parent
        /// yields a value through MultiPortalId.
        /// </summary>
        public string PortalFallbackId;

        /// <summary>
        /// Resolution order is: own MultiPortalId value, parent's MultiPortalId value, own
        /// PortalFallbackId, parent's PortalFallbackId. The first non-null value wins, so an empty
        /// string from an earlier source still ends the chain.
        /// </summary>
        public string PortalId
        {
            get { return MultiPortalId.Value ?? (Parent != null ? Parent.MultiPortalId.Value : null) ?? PortalFallbackId ?? (Parent != null ? Parent.PortalFallbackId : null); }
        }

        public MultiValue<string> MultiPortalId
        {
            // Falls back to the parent's portalId only when this article's own field is null. The
            // constructor always assigns that field, so the article's own instance is normally
            // returned.
            get { return portalId ?? (Parent != null ? Parent.portalId : null); }
        }

        public string PortalName
        {
            // Unlike PortalId there is no fallback field: the result is the own MultiPortalName
            // value, else the parent's, else null.
            get { return MultiPortalName.Value ?? (Parent != null ? Parent.MultiPortalName.Value : null); }
        }

        public MultiValue<string> MultiPortalName
        {
            get { return portalName ?? (Parent != null ? Parent.portalName : null); }
        }

        /// <summary>
        /// Searches the categories deepest first. With onlyActive set, a first pass skips inactive
        /// categories and asks each remaining one with onlyActive. If that finds nothing, a second
        /// pass asks every category, inactive ones included, without the filter. Only after both
        /// passes does it recurse into Parent with the same flag. It returns the first value with
        /// content, else null.
        /// </summary>
        public string FindPortalId(bool onlyActive = false)
        {
            // Kategorie mit PortalId in Attribut/Eigene Felder
            foreach (Kategorie kategorie in KategorienSortedbyDepthDesc)
            {
                if (onlyActive && !kategorie.Aktiv)
                    continue;
                string portalId = kategorie.FindPortalId(onlyActive);
                if (TextUtils.HasContent(portalId)) return portalId;
            }

            // Kategorie mit PortalId in System Attribut
            if (onlyActive)
            {
                // This second pass is the fallback for onlyActive callers: categories are queried
                // unfiltered, so an id held by an inactive category still wins over the parent's
                // id.
                foreach (Kategorie kategorie in KategorienSortedbyDepthDesc)
                {
                    string portalId = kategorie.FindPortalId(false);
                    if (TextUtils.HasContent(portalId)) return portalId;
                }
            }

            // Vaterartikel
            if (Parent != null) return Parent.FindPortalId(onlyActive);
            return null;
        }

        /// <summary>
        /// Uses the same two-pass category search as FindPortalId but never recurses into Parent.
        /// PortalName covers the parent through its own fallback instead.
        /// </summary>
        private string FindPortalName(bool onlyActive = false)
        {
            foreach (Kategorie kategorie in KategorienSortedbyDepthDesc)
            {
                if (onlyActive && !kategorie.Aktiv)
                    continue;
                string portalName = kategorie.FindPortalName(onlyActive);
                if (TextUtils.HasContent(portalName)) return portalName;
            }
            // Kategorie mit PortalName in System Attribut
            if (onlyActive)
            {
                foreach (Kategorie kategorie in KategorienSortedbyDepthDesc)
                {
                    string portalName = kategorie.FindPortalName(false);
                    if (TextUtils.HasContent(portalName)) return portalName;
                }
            }
            return null;
        }

        public override string ShopId
        {
            // Returns the assigned shopId, or a value built from the two prefixes and WawiId when
            // none was set. Assigning null brings back the generated value.
            get { return shopId ?? RawPrefix + ArticlePrefix + WawiId; }
            set { shopId = value; }
        }
        #endregion

        #region Implementation of MappingObject<Artikel>

        /// <summary>
        /// With a source article, it copies the source's collections and scalar fields over what
        /// base.Init set. With null, it fills defaults such as placeholder descriptions and empty
        /// collections. Both branches then reset VakoArtikel and EigenschaftenNamen, so variant
        /// data is never taken over from the source.
        /// </summary>
        public void Init(Artikel artikel)
        {
            // The base fields are initialised by base.Init before the derived fields below are
            // copied or defaulted.
            base.Init(artikel);
            if (artikel != null)
            {
                // aktualisiert
                FunktionsAttribute = new Dictionary<string, string>(artikel.FunktionsAttribute);
                // Each collection becomes a new list holding the same element objects. Adding or
                // removing entries leaves the source list untouched, but edits to a shared element
                // show in both articles.
                ArtikelQuerverkaufe = new List<CrossSelling>(artikel.ArtikelQuerverkaufe);
                ArtikelAttribute = new List<ArtikelAttribut>(artikel.ArtikelAttribute);
                EigeneFelder = new List<ArtikelAttribut>(artikel.EigeneFelder);
                ArtikelMerkmale = new List<ArtikelAttribut>(artikel.ArtikelMerkmale);
                Kategorien = new List<Kategorie>(artikel.Kategorien);
                KundenGruppen = new List<Kundengruppe>(artikel.KundenGruppen);
                Menge = artikel.Menge;
                // Depends on Menge being assigned just before. For example, Menge 3 and a source
                // Preis of 9.99 give GesammtPreis 29.97.
                GesammtPreis = Menge * artikel.Preis;
                Hersteller = artikel.Hersteller;
                StockPolicyWawi = artikel.StockPolicyWawi;
                // Fills LagerbestandWawi from the source's Lagerbestand property.
                LagerbestandWawi = artikel.Lagerbestand;
                MindestBestellMenge = artikel.MindestBestellMenge;
                Staffelung = artikel.Staffelung;
                MwSt = artikel.MwSt;
                Homepage = artikel.Homepage;
                Beschreibung = artikel.Beschreibung;
                KurzBeschreibung = artikel.KurzBeschreibung;
                Anmerkung = artikel.Anmerkung;
                ArtikelGewicht = artikel.ArtikelGewicht;
                VersandGewicht = artikel.VersandGewicht;
                Suchbegriffe = artikel.Suchbegriffe;
                EAMapping = artikel.EAMapping;
                OrderItemId = artikel.OrderItemId;
                Hinweis = artikel.Hinweis;
                ErrorMessages = artikel.ErrorMessages;
                HatDropshippingLieferant = artikel.HatDropshippingLieferant;
                EkNetto = artikel.EkNetto;
                Lager = artikel.Lager;
                IsKonfiguratorartikel = artikel.IsKonfiguratorartikel;
                Rabatt = artikel.Rabatt;
                Bearbeitungszeit = artikel.Bearbeitungszeit;
                fsk = artikel.fsk;
                usk = artikel.usk;
            }
            else
            {
                // Defaults for a fresh article: stock policy off, undefined tax, placeholder
                // descriptions from Constants, and empty text, attribute and category collections.
                StockPolicyWawi = false;
                MwSt = Steuer.Undefined;
                // Hersteller starts as an object with WawiId -1 rather than null, so code reading
                // Hersteller.WawiId needs no null check.
                Hersteller = new Hersteller { WawiId = -1 };
                Beschreibung = Constants.BeschreibungFolgt;
                Beschreibungen = new Dictionary<Sprache, string>();
                KurzBeschreibung = Constants.KurzBeschreibungFolgt;
                KurzBeschreibungen = new Dictionary<Sprache, string>();
                Bezeichnungen = new Dictionary<Sprache, string>();
                FunktionsAttribute = new Dictionary<string, string>();
                ArtikelQuerverkaufe = new List<CrossSelling>();
                ArtikelAttribute = new List<ArtikelAttribut>();
                EigeneFelder = new List<ArtikelAttribut>();
                ArtikelMerkmale = new List<ArtikelAttribut>();
                Kategorien = new List<Kategorie>();
                KundenGruppen = new List<Kundengruppe>();
                Hinweis = string.Empty;
                ErrorMessages = string.Empty;
                Suchbegriffe = string.Empty;
                IsKonfiguratorartikel = false;
                Bearbeitungszeit = 0;
                // Null means the rating is computed on the next read of Fsk or Usk.
                fsk = null;
                usk = null;
            }
            VakoArtikel = new List<VakoArtikel>();
            EigenschaftenNamen = new List<EigenschaftBase>();
        }
        public virtual List<CrossSelling> ArtikelQuerverkaufe { get; set; }

        public virtual List<ArtikelAttribut> ArtikelAttribute { get; set; }

        public virtual List<ArtikelAttribut> EigeneFelder { get; set; }

        public virtual List<ArtikelAttribut> ArtikelMerkmale { get; set; }

        public List<Kategorie> Kategorien { get; set; }

        private List<Kategorie> kategorienSortedbyDepthDesc;

        /// <summary>
        /// Caches the result of Kategorie.OrderByDepthDesc(Kategorien). A null or empty Kategorien
        /// is returned unchanged.
        /// </summary>
        public List<Kategorie> KategorienSortedbyDepthDesc {
            get
            {
                if (Kategorien == null || Kategorien.Count == 0)
                    return Kategorien;
                // The cache is rebuilt only when it is missing or shorter than Kategorien. After
                // Kategorien is replaced by a list of equal or smaller size, the earlier order is
                // still returned.
                if (kategorienSortedbyDepthDesc == null || kategorienSortedbyDepthDesc.Count < Kategorien.Count)
                        kategorienSortedbyDepthDesc = Kategorie.OrderByDepthDesc(Kategorien);
                return kategorienSortedbyDepthDesc;
            }
        }

        public virtual List<Kundengruppe> KundenGruppen { get; set; }

        public long Menge { get; set; }

        public decimal GesammtPreis { get; set; }

        public virtual Hersteller Hersteller { get; set; }

        /// <summary>
        /// A "bestandsverwaltung" value from LookUpBool overrides the stored flag. When that lookup
        /// yields null, StockPolicyWawi decides.
        /// </summary>
        public virtual bool StockPolicy => StockPolicyFunktion ?? StockPolicyWawi;

        private bool stockPolicywawi { get; set; }

        public virtual bool StockPolicyWawi
        {
            get => stockPolicywawi;
            set => stockPolicywawi = value;
        }

        /// <summary>
        /// Wenn true, dann sollen Bestände für diesen Artikel verwendet werden
        /// </summary>
        public virtual bool? StockPolicyFunktion => LookUpBool("bestandsverwaltung");

        public double MindestBestellMenge { get; set; }

        public double Staffelung { get; set; }

        public virtual Steuer MwSt { get; set; }

        public bool Homepage { get; set; }

        public virtual string Beschreibung { get; set; }

        public virtual string BeschreibungOriginal { get; set; }

        public virtual Dictionary<Sprache, string> Beschreibungen { get; set; }

        public virtual string KurzBeschreibung { get; set; }

        public virtual Dictionary<Sprache, string> KurzBeschreibungen { get; set; }

        /// <summary>
        /// Die Bezeichnung auf anderen Sprachen außer Deutsch
        /// </summary>
        public virtual Dictionary<Sprache, string> Bezeichnungen { get; set; }

        [JsonIgnore]
        public virtual string Anmerkung { get; set; }

        public float ArtikelGewicht { get; set; }

        public float VersandGewicht { get; set; }

        public virtual string Suchbegriffe { get; set; }

        public virtual string EAMapping { get; set; }

        /// <summary>
        /// Depends only on the "unverkaeuflich" lookup; a missing value counts as sellable (false).
        /// </summary>
        public virtual bool Unverkaeuflich => LookUpBool("unverkaeuflich")
						?? false;

		[JsonIgnore] public virtual DateTime? ErscheinungsDatum { get; set; }

		public string OrderItemId { get; set; }

        public string Hinweis { get; set; }

        public bool HatDropshippingLieferant { get; set; }

        /// <summary>
        /// Artikel in welchen Lägern vorhanden
        /// </summary>
        public virtual List<int> Lager { get; set; }

        public virtual decimal EkNetto { get; set; }

        public string ErrorMessages { get; set; }

        public bool PicturesChanged { get; set; }

        public bool IsUploaded { get; set; }

        /// <summary>
        /// Zustand des Artikels auf Deutsch. Wird im API gesetzt um deutsch/englische oder gesonderte EbayString Varianten zu übergeben.
        /// </summary>
        public string ZustandStringDe { private get; set; }

        /// <summary>
        /// Zustand des Artikels auf Englisch. Wird im API gesetzt um deutsch/englische oder gesonderte EbayString Varianten zu übergeben.
        /// </summary>
        public string ZustandStringEn { private get; set; }

        /// <summary>
        /// Suffix immer an SkuShop Artikelnummer anhängen
        /// Wird im API gesetzt um Ebay mitzuteilen, welchen Zustand der Artikel hat.
        /// </summary>
        public string ZustandSuffix { private get; set; }

        /// <summary>
        /// Artikelzustand auf Amazon
        /// Erfordert u. a. den Artikeltyp "Watch"
        /// </summary>
        public Condition ZustandAmazon { private get; set; }

        /// <summary>
        /// Artikelzustand auf Ebay
        /// Erfordert u. a. den Artikeltyp "Watch"
        /// </summary>
        public Condition ZustandEbay { private get; set; }

        /// <summary>
        /// Artikelzustand auf Google
        /// Erfordert u. a. den Artikeltyp "Watch"
        /// </summary>
        public Condition ZustandGoogle { private get; set; }


        /// <summary>
        /// True for instances of the VakoArtikel subclass and for any article that has a Parent.
        /// </summary>
        public bool Emulated => this is VakoArtikel || Parent != null;

        #endregion


        #region ArtikelType

        /// <summary>
        /// Starts at 1 for new instances; nothing in this class changes it except the setter.
        /// </summary>
        private int artikelType = 1;
        public int ArtikelType
        {
            get {return artikelType;}
            set { artikelType = value; }
        }

        #endregion


        #region FSK

        /// <summary>
        /// Rating cache: null means not computed yet, and -1 means computed with no rating found.
        /// The Usk and Pegi getters also write into it.
        /// </summary>
        [JsonIgnore] // vom lean mapper ignorieren
        private int? fsk { get; set; }
        [JsonIgnore]
        public int Fsk
        {
            get
            {
                if (fsk != null) return fsk ?? -1;
                // The value is marked as computed before the search starts. The calls to Usk and
                // Pegi further down call back into Fsk, and they then get this cached value
                // instead of recursing without end.
                fsk = -1;
                // FSK Filterung geht so: Attributfsk > Attributusk > Attributpegi > definition FSK > definition USK > definition PEGI
                var tempStr = FindAttribute("FSK 18");
                if (TextUtils.HasContent(tempStr))
                {
                    var tstr = tempStr.ToLower().Replace(" ", string.Empty);
                    if (tstr.Equals("ja") || tstr.Equals("yes") || tstr.Equals("j") || tstr.Equals("y") || tstr.Equals("true") || tstr.Equals("x") || tstr.Equals("erforderlich") || tstr.Equals("necessary"))
                    {
                        fsk = 18;
                        return fsk ?? 18;
                    }
                }
                // FindAttribute matches titles that contain the key. This search can therefore
                // also hit titles such as "FSK 18" or "FSK/USK", whichever comes first in the
                // attribute lists.
                tempStr = FindAttribute("FSK");
                var tempval = -1;
                // FSK-Setzung möglich?
                if (TextUtils.HasContent(tempStr))
                {
                    // Only the first run of digits is read. When there are no digits, int.MaxValue
                    // is parsed, so no band applies. The checks then round the value up into a
                    // band: 14 is set to 18 and then to 16, so fsk ends at 16, while 21 matches no
                    // band and leaves -1.
                    var tString = Regex.Match(tempStr, @"\d+").Value;
                    int.TryParse(TextUtils.HasContent(tString) ? tString : int.MaxValue.ToString(), out tempval);
                    if (tempval <= 18) fsk = 18;
                    if (tempval <= 16) fsk = 16;
                    if (tempval <= 12) fsk = 12;
                    if (tempval <= 6) fsk = 6;
                    if (tempval == 0) fsk = 0;
                    // The text checks run only while no band has matched. "nicht erforderlich" is
                    // tested before the plain "erforderlich", which it contains, so it yields 0
                    // rather than 18.
                    if (fsk < 0 && tempStr.ToLower().Contains("nicht erforderlich"))
                        fsk = 0;
                    if (fsk < 0 && tempStr.ToLower().Contains("lehr"))
                        fsk = 0;
                    if (fsk < 0 && tempStr.ToLower().Contains("info"))
                        fsk = 0;
                    if (fsk < 0 && tempStr.ToLower().Contains("erforderlich"))
                        fsk = 18;
                }
                // The other title spellings are tried only while the rating is still unresolved;
                // the band and text logic is the same.
                if (fsk < 0)
                {
                    tempStr = FindAttribute("FSK/USK");
                    tempval = -1;
                    if (TextUtils.HasContent(tempStr))
                    {
                        var tString = Regex.Match(tempStr, @"\d+").Value;
                        int.TryParse(TextUtils.HasContent(tString) ? tString : int.MaxValue.ToString(), out tempval);
                        if (tempval <= 18) fsk = 18;
                        if (tempval <= 16) fsk = 16;
                        if (tempval <= 12) fsk = 12;
                        if (tempval <= 6) fsk = 6;
                        if (tempval == 0) fsk = 0;
                        if (fsk < 0 && tempStr.ToLower().Contains("nicht erforderlich"))
                            fsk = 0;
                        if (fsk < 0 && tempStr.ToLower().Contains("lehr"))
                            fsk = 0;
                        if (fsk < 0 && tempStr.ToLower().Contains("info"))
                            fsk = 0;
                        if (fsk < 0 && tempStr.ToLower().Contains("erforderlich"))
                            fsk = 18;
                    }
                }
                if (fsk < 0)
                {
                    tempStr = FindAttribute("FSK / USK");
                    tempval = -1;
                    if (TextUtils.HasContent(tempStr))
                    {
                        var tString = Regex.Match(tempStr, @"\d+").Value;
                        int.TryParse(TextUtils.HasContent(tString) ? tString : int.MaxValue.ToString(), out tempval);
                        if (tempval <= 18) fsk = 18;
                        if (tempval <= 16) fsk = 16;
                        if (tempval <= 12) fsk = 12;
                        if (tempval <= 6) fsk = 6;
                        if (tempval == 0) fsk = 0;
                        if (fsk < 0 && tempStr.ToLower().Contains("nicht erforderlich"))
                            fsk = 0;
                        if (fsk < 0 && tempStr.ToLower().Contains("lehr"))
                            fsk = 0;
                        if (fsk < 0 && tempStr.ToLower().Contains("info"))
                            fsk = 0;
                        if (fsk < 0 && tempStr.ToLower().Contains("erforderlich"))
                            fsk = 18;
                    }
                }
                // Abhr. von USK
                if (fsk >= 0 && Usk < 0) usk = fsk;
                // Completes the cross-fill with USK. Before this, a found FSK was copied into an
                // unresolved usk. Here an unresolved FSK takes a positive USK; a USK of 0 is not
                // copied. Usk reads the cached fsk, so this getter is not computed a second time.
                if(fsk < 0 && Usk > 0)
                    fsk = usk;
                // IDM
                if (fsk < 0 && usk < 0 && Pegi >= 0)
                {
                    // When neither FSK nor USK was resolved but any PEGI rating was found,
                    // including 0, both are set to 18.
                    fsk = 18;
                    usk = 18;
                }
                return fsk ?? -1;
            }
           
        }

        #endregion

        #region USK

        [JsonIgnore] // vom lean mapper ignorieren
        private int? usk { get; set; }

        [JsonIgnore]
        public int Usk
        {
            get
            {
                if (usk != null) return usk ?? -1;
                // Mirrors Fsk, using USK titles ("USK 18", "USK", "USK/FSK", "USK / FSK") and the
                // same bands 18, 16, 12, 6 and 0. Setting usk to -1 first stops the mutual calls
                // with Fsk and Pegi from recursing.
                usk = -1;
                // USK Filterung geht so: Attributfsk > Attributusk > Attributpegi > definition FSK > definition USK > definition PEGI
                var tempStr = FindAttribute("USK 18");
                if (TextUtils.HasContent(tempStr))
                {
                    var tstr = tempStr.ToLower().Replace(" ", string.Empty);
                    if (tstr.Equals("ja") || tstr.Equals("yes") || tstr.Equals("j") || tstr.Equals("y") || tstr.Equals("true") || tstr.Equals("x") || tstr.Equals("erforderlich") || tstr.Equals("necessary"))
                    {
                        usk = 18;
                        return usk ?? 18;
                    }
                }
                // Because of substring matching, this can return the value of a title such as "USK
                // 18" or "USK/FSK" if that title is listed first.
                tempStr = FindAttribute("USK");
                var tempval = -1;
                // FSK-Setzung möglich?
                if (TextUtils.HasContent(tempStr))
                {
                    var tString = Regex.Match(tempStr, @"\d+").Value;
                    int.TryParse(TextUtils.HasContent(tString) ? tString : int.MaxValue.ToString(), out tempval);
                    if (tempval <= 18) usk = 18;
                    if (tempval <= 16) usk = 16;
                    if (tempval <= 12) usk = 12;
                    if (tempval <= 6) usk = 6;
                    if (tempval == 0) usk = 0;
                    if (usk < 0 && tempStr.ToLower().Contains("nicht erforderlich"))
                        usk = 0;
                    if (usk < 0 && tempStr.ToLower().Contains("lehr"))
                        usk = 0;
                    if (usk < 0 && tempStr.ToLower().Contains("info"))
                        usk = 0;
                    if (usk < 0 && tempStr.ToLower().Contains("erforderlich"))
                        usk = 18;
                }
                if (usk < 0)
                {
                    tempStr = FindAttribute("USK/FSK");
                    tempval = -1;
                    if (TextUtils.HasContent(tempStr))
                    {
                        var tString = Regex.Match(tempStr, @"\d+").Value;
                        int.TryParse(TextUtils.HasContent(tString) ? tString : int.MaxValue.ToString(), out tempval);
                        if (tempval <= 18) usk = 18;
                        if (tempval <= 16) usk = 16;
                        if (tempval <= 12) usk = 12;
                        if (tempval <= 6) usk = 6;
                        if (tempval == 0) usk = 0;
                        if (usk < 0 && tempStr.ToLower().Contains("nicht erforderlich"))
                            usk = 0;
                        if (usk < 0 && tempStr.ToLower().Contains("lehr"))
                            usk = 0;
                        if (usk < 0 && tempStr.ToLower().Contains("info"))
                            usk = 0;
                        if (usk < 0 && tempStr.ToLower().Contains("erforderlich"))
                            usk = 18;
                    }
                }
                if (usk < 0)
                {
                    tempStr = FindAttribute("USK / FSK");
                    tempval = -1;
                    if (TextUtils.HasContent(tempStr))
                    {
                        var tString = Regex.Match(tempStr, @"\d+").Value;
                        int.TryParse(TextUtils.HasContent(tString) ? tString : int.MaxValue.ToString(), out tempval);
                        if (tempval <= 18) usk = 18;
                        if (tempval <= 16) usk = 16;
                        if (tempval <= 12) usk = 12;
                        if (tempval <= 6) usk = 6;
                        if (tempval == 0) usk = 0;
                        if (usk < 0 && tempStr.ToLower().Contains("nicht erforderlich"))
                            usk = 0;
                        if (usk < 0 && tempStr.ToLower().Contains("lehr"))
                            usk = 0;
                        if (usk < 0 && tempStr.ToLower().Contains("info"))
                            usk = 0;
                        if (usk < 0 && tempStr.ToLower().Contains("erforderlich"))
                            usk = 18;
                    }
                }
                // Abhr. von USK
                if (usk >= 0 && Fsk < 0) fsk = usk;
                // An unresolved USK takes a positive FSK. A found USK was already copied into an
                // unresolved fsk just before this.
                if (usk < 0 && Fsk > 0)
                    usk = fsk;
                // IDM
                if (usk < 0 && fsk < 0 && Pegi >= 0)
                {
                    // Same PEGI fallback as in Fsk: a found PEGI rating, with FSK and USK both
                    // unresolved, sets both to 18.
                    usk = 18;
                    fsk = 18;
                }
                return usk ?? -1;
            }

        }

        #endregion

        #region PEGI

        [JsonIgnore] // vom lean mapper ignorieren
        private int? pegi { get; set; }

        [JsonIgnore]
        public int Pegi
        {
            get
            {
                if (pegi != null) return pegi ?? -1;
                // Cached the same way as Fsk, but uses the PEGI bands 18, 16, 12, 7, 3 and 0. pegi
                // itself is never filled from FSK or USK.
                pegi = -1;
                // PEGI Filterung geht so: Attributfsk > Attributusk > Attributpegi > definition FSK > definition USK > definition PEGI
                var tempStr = FindAttribute("PEGI 18");
                if (TextUtils.HasContent(tempStr))
                {
                    var tstr = tempStr.ToLower().Replace(" ", string.Empty);
                    if (tstr.Equals("ja") || tstr.Equals("yes") || tstr.Equals("j") || tstr.Equals("y") || tstr.Equals("true") || tstr.Equals("x") || tstr.Equals("erforderlich") || tstr.Equals("necessary"))
                    {
                        pegi = 18;
                        return pegi ?? 18;
                    }
                }
                tempStr = FindAttribute("PEGI");
                var tempval = -1;
                if (TextUtils.HasContent(tempStr))
                {
                    var tString = Regex.Match(tempStr, @"\d+").Value;
                    int.TryParse(TextUtils.HasContent(tString) ? tString : int.MaxValue.ToString(), out tempval);
                    // For example, 7 passes the 18, 16, 12 and 7 bands and ends at 7. A value of 5
                    // also ends at 7, and 2 ends at 3.
                    if (tempval <= 18) pegi = 18;
                    if (tempval <= 16) pegi = 16;
                    if (tempval <= 12) pegi = 12;
                    if (tempval <= 7) pegi = 7;
                    if (tempval <= 3) pegi = 3;
                    if (tempval == 0) pegi = 0;
                    if (pegi < 0 && tempStr.ToLower().Contains("nicht erforderlich"))
                        pegi = 0;
                    if (pegi < 0 && tempStr.ToLower().Contains("lehr"))
                        pegi = 0;
                    if (pegi < 0 && tempStr.ToLower().Contains("info"))
                        pegi = 0;
                    if (pegi < 0 && tempStr.ToLower().Contains("erforderlich"))
                        pegi = 18;
                }
                // A found PEGI rating, with FSK and USK both unresolved, sets both to 18. Reading
                // Fsk or Usk here may start their first computation, which calls back into Pegi
                // and gets this cached value.
                if (pegi >= 0 && Fsk < 0 && Usk < 0)
                {
                    fsk = 18;
                    usk = 18;
                }
                return pegi ?? -1;
            }
        }

        #endregion

        #region Condition

        /// <summary>
        /// German display text for Condition. Enum values not listed here, and any exception thrown
        /// while reading Condition, give "Neu".
        /// </summary>
        public string ConditionText
        {
            get
            {
                try
                {
                    switch (Condition)
                    {
                        case Condition.neu:
                            return "Neu";
                        case Condition.wieNeu:
                            return "Wie neu";
                        case Condition.sehrGut:
                            return "Sehr gut";
                        case Condition.gut:
                            return "Gut";
                        case Condition.akzeptabel:
                            return "Akzeptabel";
                        case Condition.antik:
                            return "Antik";
                        case Condition.defekt:
                            return "Defekt";
                        case Condition.überholt:
                            return "Überholt";
                        case Condition.bWare:
                            return "B-Ware";
                        case Condition.verpackungschaden:
                            return "Verpackungsschaden";
                        case Condition.demoWare:
                            return "Demoware";
                        case Condition.gemäßBeschreibung:
                            return "Gemäß Beschreibung";
                    }
                }
                catch
                {
                    // ignored
                }
                return "Neu";
            }
        }

        public Condition Condition
        {
            get
            {
                // The marketplace-specific values come first, in the order ZustandAmazon,
                // ZustandEbay, ZustandGoogle. neu counts as unset here, so a marketplace value of
                // neu falls through to the next source.
                if (ZustandAmazon != Condition.neu) return ZustandAmazon;
                if (ZustandEbay != Condition.neu) return ZustandEbay;
                if (ZustandGoogle != Condition.neu) return ZustandGoogle;


                // String von Artikel oder kinderArtikel prüfen
                if (TextUtils.HasContent(ZustandStringDe))
                {
                    // The free-text sources follow: the German string, then the English string,
                    // then the suffix. A string that GetConditionFromString cannot map is skipped;
                    // it does not end the search.
                    var result = GetConditionFromString(ZustandStringDe);
                    if (result != null) return (Condition)result;
                }

                // String von Artikel oder kinderArtikel prüfen
                if (TextUtils.HasContent(ZustandStringEn))
                {
                    var result = GetConditionFromString(ZustandStringEn);
                    if (result != null) return (Condition)result;
                }

                // String von Artikel oder kinderArtikel prüfen
                if (TextUtils.HasContent(ZustandSuffix))
                {
                    var result = GetConditionFromString(ZustandSuffix);
                    if (result != null) return (Condition)result;
                }

                // Funktionsfeld zustand wird geprüft
                var condition = string.Empty;
                // Only the first of the keys "zustand", "artikelzustand" and "condition" found in
                // FunktionsAttribute is used, even if its value is empty.
                if (FunktionsAttribute.ContainsKey("zustand"))
                {
                    condition = FunktionsAttribute["zustand"];
                }
                else if (FunktionsAttribute.ContainsKey("artikelzustand"))
                {
                    condition = FunktionsAttribute["artikelzustand"];
                }
                else if (FunktionsAttribute.ContainsKey("condition"))
                {
                    condition = FunktionsAttribute["condition"];
                }

                // ?? binds tighter than ?:, so the attribute searches run only when the
                // function-attribute value is empty. They are tried in order until one returns
                // non-null. Substring matching also lets "Zustand" hit a title like
                // "Artikelzustand".
                condition = TextUtils.HasContent(condition) ? condition : FindAttribute("Zustand") ??
                                                            FindAttribute("Artikelzustand") ??
                                                            FindAttribute("Condition");

                // A value that cannot be mapped, or no value at all, gives neu.
                var output = GetConditionFromString(condition);
                return output ?? Condition.neu;
            }
        }

        /// <summary>
        /// Lowercases the value and removes its spaces, then maps German and English spellings and
        /// numeric codes to a Condition. Unknown text returns null, so callers try their next
        /// source. For example, "Used - Very Good" becomes "used-verygood" and maps to sehrGut.
        /// </summary>
        private Condition? GetConditionFromString(string value)
        {
            if (!TextUtils.HasContent(value)) return null;

            // remove spaces and convert to lowercase
            switch (value.ToLower().Replace(" ", string.Empty))
            {
                // Each numeric code appears in a short and a long form; for example, both "1" and
                // "100" map to neu.
                case "new":
                case "neu":
                case "100":
                case "1":
                    return Condition.neu;

                // Plain "used" and "gebraucht" map to wieNeu, the same as the "as new" spellings.
                case "used":
                case "gebraucht":
                case "used-asnew":
                case "usedasnew":
                case "asnew":
                case "wieneu":
                case "200":
                case "2":
                    return Condition.wieNeu;

                case "used-verygood":
                case "usedverygood":
                case "verygood":
                case "sehrgut":
                case "300":
                case "3":
                    return Condition.sehrGut;

                case "used-good":
                case "usedgood":
                case "good":
                case "gut":
                case "400":
                case "4":
                    return Condition.gut;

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

                // After the normalisation above, "B - Ware" arrives as "b-ware" and "b ware"
                // arrives as "bware".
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

            }

            return null;
        }

        #endregion


        public decimal Rabatt { get; set; }


        [JsonIgnore] public bool PicturesLoaded { get; set; }
        [JsonIgnore] public bool VakoDetailsLoaded { get; set; }


        #region Konfigurator

        /// <summary>
        /// Gibt an, ob Konfigurator auf dem Artikel aktiv ist.
        /// Bei true können benutzerdefinierte Konfiguratorartikel auf dem Shop darauf addiert werden.
        /// </summary>
        public bool IsKonfiguratorartikel { get; set; }

        #endregion


        public virtual long Bearbeitungszeit { get; set; }

        #region generische Hilfefunktionen


        /// <summary>
        /// Keeps only categories that lie under root. Each of the article's own categories outside
        /// root is deactivated, with a reason naming the article and the category. If none lies
        /// under root, the parent's categories are checked the same way. If there is still no
        /// category under root, the article itself is deactivated and the method returns early;
        /// otherwise Kategorie.RemoveRoot(this, root) runs.
        /// </summary>
        public void CheckRoot(Kategorie root)
        {
            var artikelInRoot = false;
            if (Kategorien != null)
                try
                {
                    // The loop iterates over a copy, so changes to Kategorien during the loop do
                    // not break the enumeration. An exception silently ends the whole loop: the
                    // remaining categories go unchecked, and artikelInRoot keeps whatever value it
                    // had reached.
                    foreach (var kategorie in Kategorien.ToArray())
                    {
                        if (kategorie.CheckRoot(root))
                        {
                            artikelInRoot = true;
                        }
                        else
                        {
                            kategorie.InaktivGrund = string.Format("Artikel Zeile 491 (Artikel: {0} (kArtikel {1}, Artikelnummer: {4}), Kategorie: {2} (kKategorie: {3}))", Name, WawiId, kategorie.Name, kategorie.WawiId, ArtikelNummer);
                            kategorie.MultiAktiv.ValueWawi = false;
                        }
                    }
                }
                catch { }
            // The parent's categories are consulted only when none of the article's own categories
            // lies under root. Deactivating them changes the parent's category objects.
            if (Parent != null && !artikelInRoot && Parent.Kategorien != null)
                try
                {
                    foreach (var kategorie in Parent.Kategorien.ToArray())
                    {
                        if (kategorie.CheckRoot(root))
                        {
                            artikelInRoot = true;
                        }
                        else
                        {
                            kategorie.InaktivGrund = "Artikel Zeile 505";
                            kategorie.MultiAktiv.ValueWawi = false;
                        }
                    }
                }
                catch  { }
            // The article is deactivated through MultiAktiv.ValueWawi with a fixed reason, and
            // RemoveRoot is skipped.
            if (!artikelInRoot)
            {
                MultiAktiv.ValueWawi = false;
                InactiveReason = "Artikel außerhalb Wurzelkategorie";
                return;
            }
            Kategorie.RemoveRoot(this, root);
        }

        public bool IsVako
        {
            get
            {
                // && binds tighter than ||. The result is true when property names or variant
                // children exist, or when Parent exists with a positive WawiId.
                return EigenschaftenNamen.Count > 0 || VakoArtikel.Count > 0 ||
                       Parent != null && Parent.WawiId > 0;
            }
        }

        public List<VakoArtikel> VakoArtikel { get; set; }

        public List<EigenschaftBase> EigenschaftenNamen { get; set; }

        public string VariantDefinitionHash
        {
            get
            {
                // Null when there are no property names. Otherwise each name gets a "!" suffix,
                // and the array, in list order, goes to HashUtils.CalculateUnicornHash. For
                // example, the names Größe and Farbe pass {"Größe!", "Farbe!"}.
                string eigenschaftenHash = null;
                if (EigenschaftenNamen.Count > 0)
                {
                    var strings = new string[EigenschaftenNamen.Count];
                    for (var i = 0; i < EigenschaftenNamen.Count; i++)
                        strings[i] = EigenschaftenNamen[i].Name + "!";
                    eigenschaftenHash = HashUtils.CalculateUnicornHash(strings);
                }
                return eigenschaftenHash;
            }
        }

        /// <summary>
        /// Setzt Bildbeschreibungen auf Basis der FunktionsAttribute "bildname" und "billdXanmerkung"
        /// </summary>
        public void ApplyArtikelBildAttributes()
        {
            //if schreibschutz return
            if (Schreibschutz) return;

            // Wenn ein Funktionsattribut "bildname" verfügbar ist, wird dieser Text als Bildname des 
            if (FunktionsAttribute.ContainsKey("bildname"))
            {
                // Overwrites every image description with the name and a counter starting at 1.
                // For example, "bildname" set to "Schuh" with three images gives "Schuh 1", "Schuh
                // 2" and "Schuh 3".
                var bildname = FunktionsAttribute["bildname"];
                for (int i = 0; i < ArtikelBilder.Count; i++)
                    ArtikelBilder[i].Beschreibung = string.Format("{0} {1}", bildname, (i + 1));
            }
            // Wenn ein Funktionsattribut "bildXanmerkung" verfügbar ist, wird dieser Text als Bildname des X-Ten bildes
            foreach (var key in FunktionsAttribute.Keys)
            {
                var value = FunktionsAttribute[key];
                // A key must contain both "bild" and "anmerkung" (case-sensitive), and at least
                // one image must exist; "bildname" itself fails this test. This loop runs after
                // the "bildname" step, so a note for a single image replaces that image's
                // generated description.
                if (!key.Contains("bild") || !key.Contains("anmerkung") || ArtikelBilder.Count <= 0) continue;
                var indexBild = key.IndexOf("bild");
                var indexAnmerkung = key.IndexOf("anmerkung");
                if (indexBild < 0 || indexAnmerkung <= 0 || indexAnmerkung <= indexBild) continue;
                try
                {
                    // The text between "bild" and "anmerkung" is the image index, and it is
                    // zero-based: "bild2anmerkung" targets ArtikelBilder[2], the third image,
                    // while "bildname" counts from 1. "bildanmerkung" gives an empty substring and
                    // is skipped through FormatException. Indexes beyond the list are ignored.
                    var indexNummer = int.Parse(key.Substring(indexBild + 4, indexAnmerkung - (indexBild + 4)));
                    if (indexNummer < ArtikelBilder.Count)
                        ArtikelBilder[indexNummer].Beschreibung = value;
                }
                catch (FormatException)
                {
                    // invalid Index
                }
                catch (OverflowException)
                {
                    // invalid Index
                }
            }
        }


        /// <summary>
        /// Lookup chain: the base value, then each category deepest first, then Parent recursively.
        /// The first non-null value wins, so an empty string also ends the search. An exception
        /// from a single category is ignored, and the next category is asked.
        /// </summary>
        public override string LookUp(string key)
        {
            var localValue = base.LookUp(key);
            if (localValue != null) return localValue;
            foreach (var kategorie in KategorienSortedbyDepthDesc)
            {
                try
                {
                    var kValue = kategorie.LookUp(key);
                    if (kValue != null) return kValue;
                }
                catch (Exception)
                {
                    // | is not valid
                }
            }

            return Parent != null ? Parent.LookUp(key) : null;
        }

        public string FindAttribute(string key)
        {
            // With one argument, C# picks this overload over the one with an optional parameter;
            // this overload calls that one with no language.
            return FindAttribute(key, null);
        }

        public string FindAttribute(string key, Sprache sprache = null)
        {
            // Does a case-insensitive substring search on attribute titles: first
            // ArtikelAttribute, then ArtikelMerkmale, then EigeneFelder, and the first match wins.
            // With a language, the matching attribute's Werte entry for that language is returned,
            // even if empty. Otherwise Wert is used if it has content. With no usable match, the
            // method falls back to LookUp(key).
            var lkey = key.ToLower();
            ArtikelAttribut result = null;
            try
            {
                // Any exception during the search, for example from a null list, leaves result
                // null and leads to the LookUp fallback.
                result = ArtikelAttribute.Find(a => a.Titel != null && a.Titel.ToLower().Contains(lkey)) ??
                         ArtikelMerkmale.Find(a => a.Titel != null && a.Titel.ToLower().Contains(lkey));
                if (result == null && EigeneFelder != null && EigeneFelder.Count > 0)
                    result = EigeneFelder.Find(a => a.Titel != null && a.Titel.ToLower().Contains(lkey));
                // Keys that contain spaces get a second pass that ignores spaces: "FSK 18" then
                // also matches a title such as "FSK18" or "Fsk  18".
                if (result == null && lkey.Contains(" "))
                {
                    var ltkey = key.ToLower().Replace(" ", string.Empty);
                    result =
                        ArtikelAttribute.Find(
                            a =>
                            a.Titel != null && a.Titel.ToLower().Replace(" ", string.Empty).Contains(ltkey)) ??
                        ArtikelMerkmale.Find(
                            a =>
                            a.Titel != null && a.Titel.ToLower().Replace(" ", string.Empty).Contains(ltkey));
                    if (result == null && EigeneFelder != null && EigeneFelder.Count > 0)
                        result =
                            EigeneFelder.Find(
                                a =>
                                a.Titel != null && a.Titel.ToLower().Replace(" ", string.Empty).Contains(ltkey));
                }
            }
            catch (Exception)
            {
                // ignored
            }
            // A matched attribute with an empty Wert and no matching language entry does not end
            // the search; the LookUp fallback still runs.
            if (result != null)
                if ((sprache != null) && (result.Werte != null) && (result.Werte.ContainsKey(sprache)))
                    return result.Werte[sprache];
                else
                {
                    if (TextUtils.HasContent(result.Wert)) return result.Wert;
                }

            return LookUp(key);
        }


        #endregion



        /// <summary>
        /// Pflichtfelder überprüft
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        public List<ItemError> Assert(List<ArtikelFields> fields)
        {
            // Each requested field adds its check's errors to one list. An empty fields list
            // returns no errors and leaves InactiveReason unchanged.
            var result = new List<ItemError>();
            foreach (var field in fields)
            {
                switch (field)
                {
                    case ArtikelFields.Beschreibung:
                        MappingObject.Assert(result, (ItemError)ItemError.Artikel.Allgemeines.ArticleHasNoDescription, Beschreibung);
                        break;
                    case ArtikelFields.KategorienMax30:
                        // A null category list is reported directly as a missing shop category.
                        // Otherwise MappingObject.Assert checks the list against the limit of 30.
                        if (Kategorien == null)
                            result.Add((ItemError)ItemError.Artikel.Allgemeines.AtLeastOneShopCategoryIsNeeded);
                        else
                            MappingObject.Assert(result, Kategorien, 30);
                        break;
                    case ArtikelFields.PortalId:
                        // Checks the full PortalId chain, including the parent and the fallback
                        // ids.
                        MappingObject.Assert(result, (ItemError)ItemError.Artikel.Allgemeines.ArticleHasNoPortalKat, PortalId);
                        break;
                    case ArtikelFields.Gewicht:
                        MappingObject.Assert(result, (ItemError)ItemError.Artikel.Allgemeines.ArticleHasNoWeight, ArtikelGewicht, VersandGewicht);
                        break;
                }
            }
            // Each error overwrites InactiveReason, so the message of the last error is the one
            // that remains.
            foreach (var itemError in result)
                InactiveReason = itemError.Message;
            return result;
        }

        /// <summary>
        /// Benötigte Felder für das Mapping ausfüllen.
        /// </summary>
        public enum ArtikelFields
        {
            Beschreibung,
            KategorienMax30,
            PortalId,
            Gewicht
        }




        /// <summary>
        /// True when the article or any of its variants has a positive regular or reduced price.
        /// For example, Preis 0 with one variant at PreisReduziert 5 gives true.
        /// </summary>
        public bool HasPrice => Preis > 0 || PreisReduziert > 0 ||
                                VakoArtikel.Exists(vakoArtikel => vakoArtikel.Preis > 0 || vakoArtikel.PreisReduziert > 0);


        public string ToString(Enum property)
        {
            // Reads a property by reflection, using the enum member's name, so that name must
            // match a public property of Artikel. TextUtils.ToString turns the value into text.
            var pi = typeof(Artikel).GetProperty(property.ToString());
            var value = pi.GetValue(this, null);
            return TextUtils.ToString(value);
        }



        /// <summary>
        /// Artikel mit Status
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Builds "Artikel Name(WawiId, ArtikelNummer, ShopId)". For variant articles it
            // appends the property names, e.g. "Artikel Shirt(7, A-1, Uni2Raw-Artikel-7){Größe;
            // Farbe}". A variant child with no names of its own shows "{}".
            var sb = new StringBuilder();
            sb.Append("Artikel ");
            sb.Append(Name);
            sb.Append("(");
            sb.Append(WawiId);
            sb.Append(", ");
            sb.Append(ArtikelNummer);
            sb.Append(", ");
            sb.Append(ShopId);
            sb.Append(")");

            if (IsVako)
            {
                var first = true;
                sb.Append("{");
                foreach (var eigenschaft in EigenschaftenNamen)
                {
                    if (first)
                        first = false;
                    else
                        sb.Append("; ");
                    sb.Append(string.Format("{0}", eigenschaft.Name));
                }
                sb.Append("}");
            }

            return sb.ToString();
        }

        public static Artikel CreateDummyArtikel()
        {
            // Creates a fully populated sample article with manufacturer, prices, images, links,
            // features, cross-sellings, variant property names and a category. The constructor's
            // defaults from Init(null) are set first and then overwritten field by field.
            var dv = new Artikel
            {
                Name = "Testartikel",
                ArtikelNummer = "0123-AB:0001"
            };

            // Hersteller
            dv.Hersteller = new Hersteller
            {
                Name = "Testhersteller",
                Homepage = "http://www.testhersteller.de",
                Beschreibung = "Perfekter Hersteller von 1A Testartikeln!"
            };

            // Preise, Nummern etc.
            dv.Mpn = "TH-Test-0001";
            dv.Ean = "1234567890123";
            dv.Isbn = "123-4-5678-9012-3";
            dv.Preis = Convert.ToDecimal(99.99);
            dv.PreisReduziert = Convert.ToDecimal(74.99);
            dv.PreisUvp = Convert.ToDecimal(114.99);
            dv.MwSt = Steuer.MwSt19;
            dv.Grundpreis = Grundpreis.Create("ml", 400);
            dv.MindestBestellMenge = 2;
            dv.Anmerkung = "Das ist nur ein Testartikel - ein Verkauf oder Versand findet nicht statt.";
            dv.ArtikelGewicht = 0.62f;
            dv.KurzBeschreibung = "Testartikel für Template Vorschau";
            dv.Lieferzeit = 3;
            dv.Suchbegriffe = "Testen Vorschau Template Dummy";

            // Bilder
            var artikelBild1 = new ArtikelBild
            {
                Url = "http://download.shopvendor.example/sonstiges/Testartikel_1.jpg",
                Beschreibung = "Artikel als Qualle."
            };

            var artikelBild2 = new ArtikelBild
            {
                Url = "http://download.shopvendor.example/sonstiges/Testartikel_2.jpg",
                Beschreibung = "Artikel als Tulpe."
            };

            var artikelBild3 = new ArtikelBild
            {
                Url = "http://download.shopvendor.example/sonstiges/Testartikel_3.jpg",
                Beschreibung = "Artikel als Pinguin."
            };

            var artikelBild4 = new ArtikelBild
            {
                Url = "http://download.shopvendor.example/sonstiges/Testartikel_4.jpg",
                Beschreibung = "Artikel als Hortensie."
            };

            var artikelBild5 = new ArtikelBild
            {
                Url = "http://download.shopvendor.example/sonstiges/Testartikel_5.jpg",
                Beschreibung = "Artikel als Koala."
            };

            dv.ArtikelBilder = new List<ArtikelBild> { artikelBild1, artikelBild2, artikelBild3, artikelBild4, artikelBild5 };

            // Links
            var artikelLink1 = new ArtikelLink
            {
                Url = "http://www.google.de",
                Name = "Testlink 1 (Google)"
            };

            var artikelLink2 = new ArtikelLink
            {
                Url = "http://www.shopvendor.example",
                Name = "Testlink 2 (shopvendor)"
            };

            var artikelLink3 = new ArtikelLink
            {
                Url = "http://www.jtl-software.de",
                Name = "Testlink 3 (JTL-Software)"
            };

            var artikelLink4 = new ArtikelLink
            {
                Url = "http://www.facebook.com",
                Name = "Testlink 4 (Facebook)"
            };

            var artikelLink5 = new ArtikelLink
            {
                Url = "http://www.youtube.com",
                Name = "Testlink 5 (Youtube)"
            };

            dv.ArtikelLinks = new List<ArtikelLink> { artikelLink1, artikelLink2, artikelLink3, artikelLink4, artikelLink5 };

            // Merkmale
            var artikelMerkmal1 = new ArtikelAttribut
            {
                Titel = "Konsistenz",
                Wert = "knackig"
            };

            var artikelMerkmal2 = new ArtikelAttribut
            {
                Titel = "Frische",
                Wert = "max. 1 Woche"
            };

            var artikelMerkmal3 = new ArtikelAttribut
            {
                Titel = "Allergene",
                Wert = "nein"
            };

            var artikelMerkmal4 = new ArtikelAttribut
            {
                Titel = "Geschmack",
                Wert = "süßlich"
            };

            var artikelMerkmal5 = new ArtikelAttribut
            {
                Titel = "Herkunft",
                Wert = "Südafrika"
            };

            dv.ArtikelMerkmale = new List<ArtikelAttribut> { artikelMerkmal1, artikelMerkmal2, artikelMerkmal3, artikelMerkmal4, artikelMerkmal5 };


            // CrossSellings
            var crossSelling1 = new CrossSelling
            {
                ArtikelNummer = "Xsell:0001"
            };

            var crossSelling2 = new CrossSelling
            {
                ArtikelNummer = "Xsell:0002"
            };

            var crossSelling3 = new CrossSelling
            {
                ArtikelNummer = "Xsell:0003"
            };

            var crossSelling4 = new CrossSelling
            {
                ArtikelNummer = "Xsell:0004"
            };

            var crossSelling5 = new CrossSelling
            {
                ArtikelNummer = "Xsell:0005"
            };

            dv.ArtikelQuerverkaufe = new List<CrossSelling> { crossSelling1, crossSelling2, crossSelling3, crossSelling4, crossSelling5 };

            // Eigenschaften
            var eigenschaften1 = new EigenschaftBase
            {
                Name = "Größe"
            };

            var eigenschaften2 = new EigenschaftBase
            {
                Name = "Farbe"
            };

            var eigenschaften3 = new EigenschaftBase
            {
                Name = "Gewicht"
            };

            var eigenschaften4 = new EigenschaftBase
            {
                Name = "Volumen"
            };

            var eigenschaften5 = new EigenschaftBase
            {
                Name = "Verpackung"
            };

            // Setting property names makes IsVako true, so ToString lists them and
            // VariantDefinitionHash has five names to hash; VakoArtikel stays empty.
            dv.EigenschaftenNamen = new List<EigenschaftBase> { eigenschaften1, eigenschaften2, eigenschaften3, eigenschaften4, eigenschaften5 };


            // Kategorien
            var kategorie1 = new Kategorie { ShopId = "kat-0-1", OberKategorie = null };
            kategorie1.MultiName.ValueWawi = "Kategorie 0 - 1";

            // kategorie1 to kategorie3 form a chain through OberKategorie, from depth 0 down to 2.
            // Their names are set through MultiName.ValueWawi.
            var kategorie2 = new Kategorie { ShopId = "kat-1-1", OberKategorie = kategorie1 };
            kategorie2.MultiName.ValueWawi = "Kategorie 1 - 1";

            var kategorie3 = new Kategorie { ShopId = "kat-2-1", OberKategorie = kategorie2 };
            kategorie3.MultiName.ValueWawi = "Kategorie 2 - 1";


            var kategorie4 = new Kategorie
            {
                ShopId = "kat-0-2",
                OberKategorie = null,
            };
            kategorie4.MultiName.ValueWawi = "Kategorie 0 - 2";


            var kategorie5 = new Kategorie
            {
                ShopId = "kat-0-3",
                OberKategorie = null,
            };
            kategorie5.MultiName.ValueWawi = "Kategorie 0 - 3";


            var kategorie6 = new Kategorie
            {
                ShopId = "kat-1-3",
                OberKategorie = kategorie5,
            };
            kategorie6.MultiName.ValueWawi = "Kategorie 1 - 3";


            // Only kategorie3, the deepest category of its chain, is assigned; its ancestors can
            // be reached through OberKategorie.
            dv.Kategorien = new List<Kategorie>();
            dv.Kategorien.Add(kategorie3);


            return dv;
        }
    }
}

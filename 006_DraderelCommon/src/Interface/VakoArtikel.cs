namespace Draderel.Common.Interface
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using AutoMapper;
    using Logging;
    using Newtonsoft.Json;
    using Draderel.Utils;

    /// <summary>
    /// Variable
    /// </summary>
    [Serializable]

    public class VakoArtikel : Artikel
    {
        /// <summary>
        /// Der Präfix der von Vako bei einem Varianten generierten ShopId
        /// </summary>
        public const string VakoPrefix = "Vako-";

        /// <summary>
        /// Der Präfix der von Vako bei einem Varianten generierten ShopId
        /// </summary>
        public const string VariantPrefix = "Variant-";
        private string shopSubId;

        private string shopSubSku;

        private static bool _isInitAutoMapper;

        //Flag für Laden von BilderBulk
        private bool _picturesLoaded;

        /// <summary>
        /// Gets the self.
        /// </summary>
        /// <value>The self.</value>
        [JsonIgnore]
        public VakoArtikel Self => this;

        /// <summary>
        /// Gets a score determining the amount of parameters reserved to this article
        /// </summary>
        /// <value>The score.</value>
        public int Score
        {
            get
            {
                // EigenschaftenMultiLanguage adds one per language entry, not per value. Two
                // Eigenschaften, three language entries, one name and no free-text entries give 2
                // + 3 + 1 + 0 = 6. EigenschaftenNamen and FreitextEigenschaften must not be null.
                var result = 0;

                if (Eigenschaften != null)
                {
                    result += Eigenschaften.Count;
                }

                if (EigenschaftenMultiLanguage != null)
                {
                    result += EigenschaftenMultiLanguage.Count;
                }

                result += EigenschaftenNamen.Count;

                result += FreitextEigenschaften.Count;

                return result;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public VakoArtikel() : this(new Artikel { Name = "Invalid Artikel" }, new List<WertEigenschaft>())
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public VakoArtikel(bool inheritAttributeFromParent) : this(new Artikel { Name = "Invalid Artikel" }, new List<WertEigenschaft>(), inheritAttributeFromParent)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public VakoArtikel(Artikel parent) : this(parent, new List<WertEigenschaft>())
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public VakoArtikel(Artikel parent, bool inheritAttributeFromParent ) : this(parent, new List<WertEigenschaft>(), inheritAttributeFromParent)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VakoArtikel"/> class.
        /// Constructor
        /// </summary>
        public VakoArtikel(Artikel parent, List<WertEigenschaft> eigenschaften, bool inheritAttributeFromParent=true)
        {
            // The parameterless constructors pass a placeholder parent named "Invalid Artikel", so
            // every inherited getter has a parent to fall back on. An unset own field then yields
            // the placeholder's value rather than the own one.
            Parent = parent;
            Eigenschaften = eigenschaften;
            InheritAttributeFromParent = inheritAttributeFromParent;
            // EigenschaftenMultiLanguage always starts as an empty dictionary. Eigenschaften is
            // the list passed in, kept by reference and not copied.
            EigenschaftenMultiLanguage = new Dictionary<Sprache, List<WertEigenschaft>>();
        }

        /// <summary>
        /// Die Eigenschaften des Artikels
        /// </summary>
        public List<WertEigenschaft> Eigenschaften { get; set; }

        /// <summary>
        /// Die Mehrsprachigen WertEigenschaften dieses Artikels
        /// Keys sind die Sprachen
        /// </summary>
        public Dictionary<Sprache, List<WertEigenschaft>> EigenschaftenMultiLanguage { get; set; }

        /// <summary>
        /// True if values from parent are to be used if not set here.
        /// </summary>
        public bool InheritAttributeFromParent { get; set; }

        /// <summary>
        ///     Gets a value indicating whether this <see cref="VakoArtikel" /> is aktiv.
        /// </summary>
        /// <value>
        ///     <c>true</c> if aktiv; otherwise, <c>false</c>.
        /// </value>
        public override bool Aktiv
        {
            get
            {
                if (!base.Aktiv)
                {
                    return false;
                }

                // Any Eigenschaft whose Wert is set but inactive makes the whole variant inactive,
                // while Eigenschaften with a null Wert are ignored. Eigenschaften must not be null
                // here.
                var result = !Eigenschaften.Exists(
                    eigenschaft => eigenschaft.Wert != null && !eigenschaft.Wert.Aktiv);

                return result;
            }
        }

        /// <summary>
        /// Inits the AutoMapper.
        /// Create Config if not already done.
        /// </summary>
        private static void InitAutoMapper()
        {
            // The static flag keeps the global AutoMapper configuration from being set up more
            // than once; later calls return without touching it.
            if (_isInitAutoMapper)
            {
                return;
            }

            Mapper.Initialize(
                cfg => { cfg.CreateMap<Artikel, VakoArtikel>(); });

            _isInitAutoMapper = true;
        }


        /// <summary>
        /// Erzeugt aus einem normalen Artikel eine VakoArtikel durch das AutoMapper-Tool.
        /// </summary>
        public static VakoArtikel GetVakoFromArtikel(Artikel artikel,Artikel parent = null)
        {
            InitAutoMapper();

            var vako = Mapper.Map<VakoArtikel>(artikel);

            // Parent is only replaced when one is given; otherwise the mapped instance keeps
            // whatever parent the mapping left on it.
            if (parent != null)
            {
                vako.Parent = parent;
            }

            return vako;
        }

        /// <summary>
        /// Rückgabe der ShopId bei Varianten
        /// </summary>
        /// <returns>The generated ShopId.</returns>
        public string GenerateShopId(bool withRawPrefix=true)
        {
            // Negative WawiIds take VariantPrefix with the id written as is, including its minus
            // sign. Zero and positive ids take VakoPrefix with the id negated, so 0 yields
            // "Vako-0". RawPrefix is prepended only when withRawPrefix is true.
            if (WawiId < 0)
            {
                return $"{(withRawPrefix?RawPrefix:string.Empty)}{VariantPrefix}{WawiId}";
                    // Do not change as its the prefix of variers
            }

            return $"{(withRawPrefix?RawPrefix:string.Empty)}{VakoPrefix}{-WawiId}"; // Do not change as its the prefix of variers
        }

        /// <summary>
        /// Overrides the property accessor
        /// </summary>
        /// <value>The shop identifier.</value>
        public override string ShopId
        {
            // Only null triggers the fallback. The generated id is computed on every read and
            // never stored, so it follows later changes of WawiId. An empty string set here is
            // returned as is.
            get => shopId ?? GenerateShopId();
	        set => shopId = value;
        }

        public string ShopSubId
        {
            get => shopSubId;
	        set => shopSubId = value;
        }

        public string ShopSubSku
        {
            get => shopSubSku;
	        set => shopSubSku = value;
        }

        /// <summary>
        /// Gets the Eigenschaft Wert description.
        /// </summary>
        /// <returns>The Description</returns>
        public string GetEigeschaftWertDescription()
        {
            // Unlike ToString this leaves out the name, e.g. "Farbe: Rot / Größe: M". An empty
            // list gives an empty string.
            return string.Join(" / ", Eigenschaften.Select(x => $"{x.Name}: {x.Wert}"));
        }

        /// <summary>
        /// Determines whether the specified <see cref="object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns><c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            if (!(obj is VakoArtikel otherArtikel))
            {
                return false;
            }

            if (otherArtikel.WawiId != WawiId)
            {
                return false;
            }

            // Two null lists count as equal and one null list as different. Otherwise the lists
            // are compared by the string WertEigenschaft.ToString builds from them with Info.Id.
            var comparer = (Eigenschaften == null && otherArtikel.Eigenschaften == null)
                ? true
                : (Eigenschaften == null || otherArtikel.Eigenschaften == null)
                    ? false
                    : WertEigenschaft.ToString(Eigenschaften,Info.Id).Equals(WertEigenschaft.ToString(otherArtikel.Eigenschaften, Info.Id));

            if(!comparer)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            // Built from the same string and WawiId that Equals compares, so equal instances hash
            // alike. Changing Eigenschaften or WawiId while the instance sits in a hash-based
            // collection leaves it under a stale hash.
            return $"{WertEigenschaft.ToString(Eigenschaften,Info.Id)}{WawiId}".GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            var sb = new StringBuilder(Name);

            // Store Initial Length to Check
            var initialLength = sb.Length;

            foreach (var eigenschaft in Eigenschaften)
            {
                // The first Eigenschaft is joined with " - " and every later one with " / ", e.g.
                // "Shirt - Farbe: Rot / Größe: M". With no Eigenschaften only the name is
                // returned. Eigenschaften must not be null.
                sb.AppendFormat(sb.Length > initialLength ? " / {0}: {1}" : " - {0}: {1}", eigenschaft.Name, eigenschaft.Wert);
            }

            return sb.ToString();
        }

        #region Overrides from base classes

        /// <summary>
        ///     Gets or sets the artikel nummer.
        /// </summary>
        /// <value>The artikel nummer.</value>
        public override string ArtikelNummer
        {
            get
            {
                // An own value for which IsNullOrEmpty(false) holds falls back to the parent. The
                // other string properties below follow the same rule.
                if (base.ArtikelNummer.IsNullOrEmpty(false) && Parent != null)
                {
                    return Parent.ArtikelNummer;
                }

                return base.ArtikelNummer;
            }

            set => base.ArtikelNummer = value;
        }

        /// <summary>
        ///     Gets or sets the hersteller.
        /// </summary>
        /// <value>The hersteller.</value>
        public override Hersteller Hersteller
        {
            get
            {
                // A Hersteller with an empty name counts as unset, just like a null one.
                if ((base.Hersteller == null || base.Hersteller.Name.IsNullOrEmpty(false)) && Parent != null)
                {
                    return Parent.Hersteller;
                }

                return base.Hersteller;
            }

            set => base.Hersteller = value;
        }

        /// <summary>
        ///     Gets or sets the kunden gruppen.
        /// </summary>
        /// <value>The kunden gruppen.</value>
        public override List<Kundengruppe> KundenGruppen
        {
            get
            {
                if ((base.KundenGruppen == null || base.KundenGruppen.Count == 0) && Parent != null)
                {
                    // Unlike the attribute lists, this fallback and the similar ones below hand
                    // out the parent's own instance, so adding to the returned list changes the
                    // parent. Setting the property only writes the own value.
                    return Parent.KundenGruppen;
                }

                return base.KundenGruppen;
            }

            set => base.KundenGruppen = value;
        }

        /// <summary>
        ///     Gets the kunden gruppe.
        /// </summary>
        /// <value>The kunden gruppe.</value>
        public override List<long> KundenGruppe
        {
            get
            {
                // There is no setter here. The own list must not be null, and an empty one yields
                // the parent's.
                if (base.KundenGruppe.Count == 0 && Parent != null)
                {
                    return Parent.KundenGruppe;
                }

                return base.KundenGruppe;
            }
        }

        public override Dictionary<string, string> FunktionsAttribute
        {
            get
            {
                if (base.FunktionsAttribute.Count == 0 && Parent != null)
                {
                    return Parent.FunktionsAttribute;
                }

                return base.FunktionsAttribute;
            }
            
        }

        /// <summary>
	     /// Gets or sets the ek netto.
	     /// </summary>
	     /// <value>The ek netto.</value>
        public override decimal EkNetto
        {
            get
            {
                // Zero counts as unset, so a variant cannot carry an EkNetto of 0 while its parent
                // has a non-zero value. The same holds for VersandKlasse and Bearbeitungszeit.
                if (base.EkNetto == decimal.Zero && Parent != null)
                {
                    return Parent.EkNetto;
                }

                return base.EkNetto;
            }
	        set => base.EkNetto = value;
        }

        /// <summary>
        ///     Flag to use only child Pictures
        /// </summary>
        public bool UseOnlyChildPictures { get; set; }

        /// <summary>
        ///     Gets or sets the artikel bilder.
        /// </summary>
        /// <value>The artikel bilder.</value>
        public override List<ArtikelBild> ArtikelBilder
        {
            get
            {
                // A non-empty own list always wins, whether it was set directly or filled by an
                // earlier read through the copy below.
                if (base.ArtikelBilder.Count > 0)
                {
                    // If attribute has been actively updated, directly return it
                    return base.ArtikelBilder;
                }

                // With UseOnlyChildPictures set, an empty own list is returned as is and the
                // parent's pictures are never merged in.
                if (UseOnlyChildPictures)
                {
                    return base.ArtikelBilder; // No parent fetching, we want empty because of this flag
                }

                if (Parent != null && Parent.ArtikelBilder.Count > 0)
                {
                    // This getter writes to the own list. On the first read with an empty own list
                    // the parent's pictures are copied in, and from then on the Count check above
                    // returns that copy, so later changes to the parent's pictures are not seen.
                    // Reading ArtikelBilder therefore changes state.
                    base.ArtikelBilder.AddRange(Parent.ArtikelBilder); // Add all parent pictures
                }

                return base.ArtikelBilder;
            }

            set
            {
                try
                {
                    // Only a different list instance is assigned. An InvalidOperationException
                    // from the base setter is logged and the previous list stays.
                    if (base.ArtikelBilder != value)
                    {
                        base.ArtikelBilder = value;
                    }
                }
                catch (InvalidOperationException ex)
                {
                    Log.Warning($"Could not Set {nameof(ArtikelBilder)} in Vako, because {ex}");
                }
            }
        }

        /// <summary>
        ///     Gets or sets the status if the pictures have been loaded with a bulk request
        /// </summary>
        public bool PicturesLoaded
        {
            get => _picturesLoaded;
	        set
            {
                try
                {
                    _picturesLoaded = value;
                }
                catch (InvalidOperationException ex)
                {
                    Log.Warning($"Could not Set {nameof(PicturesLoaded)} in Vako, because {ex}");
                }
            }
        }

        /// <summary>
        ///     Gets or sets the mw st.
        /// </summary>
        /// <value>The mw st.</value>
        public override Steuer MwSt
        {
            get
            {
                // Steuer.Undefined is treated like null and falls back to the parent's tax.
                if ((base.MwSt == null || base.MwSt == Steuer.Undefined) && Parent != null)
                {
                    return Parent.MwSt;
                }

                return base.MwSt;
            }

            set => base.MwSt = value;
        }

        /// <summary>
        ///     Gets or sets the lieferstatus.
        /// </summary>
        /// <value>The lieferstatus.</value>
        public override string Lieferstatus
        {
            get
            {
                if (base.Lieferstatus.IsNullOrEmpty(false) && Parent != null)
                {
                    return Parent.Lieferstatus;
                }

                return base.Lieferstatus;
            }

            set => base.Lieferstatus = value;
        }


        public override List<int> Lager
        {
            get
            {
                if ((base.Lager == null || base.Lager.Count == 0) && Parent != null)
                {
                    return Parent.Lager;
                }

                return base.Lager;
            }

	        set => base.Lager = value;
        }

        /// <summary>
        ///     Gets or sets the versand klasse.
        /// </summary>
        /// <value>The versand klasse.</value>
        public override int VersandKlasse
        {
            get
            {
                if (base.VersandKlasse == 0 && Parent != null)
                {
                    return Parent.VersandKlasse;
                }

                return base.VersandKlasse;
            }

            set => base.VersandKlasse = value;
        }

        /// <summary>
        ///     Gets or sets the artikel querverkaufe.
        /// </summary>
        /// <value>The artikel querverkaufe.</value>
        public override List<CrossSelling> ArtikelQuerverkaufe
        {
            get
            {
                if ((base.ArtikelQuerverkaufe == null || base.ArtikelQuerverkaufe.Count == 0)
                    && Parent != null)
                {
                    return Parent.ArtikelQuerverkaufe;
                }

                return base.ArtikelQuerverkaufe;
            }

            set => base.ArtikelQuerverkaufe = value;
        }

        /// <summary>
        ///     Gets or sets the artikel attribute.
        /// </summary>
        /// <value>The artikel attribute.</value>
        public override List<ArtikelAttribut> ArtikelAttribute
        {
            get
            {
                if ((base.ArtikelAttribute == null || base.ArtikelAttribute.Count == 0))
                {
                    if (InheritAttributeFromParent && Parent != null && Parent.ArtikelAttribute != null)
                    {
                        if (base.ArtikelAttribute == null)
                        {
                            base.ArtikelAttribute = new List<ArtikelAttribut>();
                        }

                        // As with pictures, the parent's attributes are copied into the own list
                        // on read, and the list is created first if it was null. Once it is
                        // filled, further reads return the copy. When InheritAttributeFromParent
                        // is false or there is no parent, a null list is returned unchanged.
                        base.ArtikelAttribute.AddRange(Parent.ArtikelAttribute);
                    }
                }

                return base.ArtikelAttribute;
            }

            set => base.ArtikelAttribute = value;
        }

        /// <summary>
        ///     Gets or sets the eigene felder.
        /// </summary>
        /// <value>The eigene felder.</value>
        public override List<ArtikelAttribut> EigeneFelder
        {
            get
            {
                if ((base.EigeneFelder == null || base.EigeneFelder.Count == 0))
                {
                    if (InheritAttributeFromParent && Parent != null && Parent.EigeneFelder != null)
                    {
                        if (base.EigeneFelder == null)
                        {
                            base.EigeneFelder = new List<ArtikelAttribut>();
                        }

                        // Same copy-on-read rule as ArtikelAttribute: own fields are filled from
                        // the parent once and then kept, even if the parent changes later.
                        base.EigeneFelder.AddRange(Parent.EigeneFelder);
                    }
                }

                return base.EigeneFelder;
            }

            set => base.EigeneFelder = value;
        }

        /// <summary>
        ///     Gets or sets the artikel merkmale.
        /// </summary>
        /// <value>The artikel merkmale.</value>
        public override List<ArtikelAttribut> ArtikelMerkmale
        {
            get
            {
                if ((base.ArtikelMerkmale == null || base.ArtikelMerkmale.Count == 0))
                {
                    if (InheritAttributeFromParent && Parent != null && Parent.ArtikelMerkmale != null)
                    {
                        if (base.ArtikelMerkmale == null)
                        {
                            base.ArtikelMerkmale = new List<ArtikelAttribut>();
                        }

                        // Same copy-on-read rule as ArtikelAttribute, gated by
                        // InheritAttributeFromParent.
                        base.ArtikelMerkmale.AddRange(Parent.ArtikelMerkmale);
                    }
                }

                return base.ArtikelMerkmale;
            }

            set => base.ArtikelMerkmale = value;
        }

        /// <summary>
        ///     Gets or sets the beschreibung.
        /// </summary>
        /// <value>The beschreibung.</value>
        public override string Beschreibung
        {
            get
            {
                if (base.Beschreibung.IsNullOrEmpty(false) && Parent != null)
                {
                    return Parent.Beschreibung;
                }

                return base.Beschreibung;
            }

            set => base.Beschreibung = value;
        }


        public override string BeschreibungOriginal
        {
            get
            {
                if (base.BeschreibungOriginal.IsNullOrEmpty(false) && Parent != null)
                {
                    return Parent.BeschreibungOriginal;
                }

                return base.BeschreibungOriginal;
            }

            set => base.BeschreibungOriginal = value;
        }
      
        /// <summary>
        ///     Gets or sets the kurz beschreibung.
        /// </summary>
        /// <value>The kurz beschreibung.</value>
        public override string KurzBeschreibung
        {
            get
            {
                if (base.KurzBeschreibung.IsNullOrEmpty(false) && Parent != null)
                {
                    return Parent.KurzBeschreibung;
                }

                return base.KurzBeschreibung;
            }

            set => base.KurzBeschreibung = value;
        }

        /// <summary>
        ///     Gets or sets the anmerkung.
        /// </summary>
        /// <value>The anmerkung.</value>
        [JsonIgnore]
        public override string Anmerkung
        {
            get
            {
                if (base.Anmerkung.IsNullOrEmpty(false) && Parent != null)
                {
                    return Parent.Anmerkung;
                }

                return base.Anmerkung;
            }

            set => base.Anmerkung = value;
        }

        /// <summary>
        ///     Gets or sets the artikel links.
        /// </summary>
        /// <value>The artikel links.</value>
        public override List<ArtikelLink> ArtikelLinks
        {
            get
            {
                if (base.ArtikelLinks.Count == 0 && Parent != null)
                {
                    return Parent.ArtikelLinks;
                }

                return base.ArtikelLinks;
            }

            set => base.ArtikelLinks = value;
        }

        /// <summary>
        ///     Gets or sets the suchbegriffe.
        /// </summary>
        /// <value>The suchbegriffe.</value>
        public override string Suchbegriffe
        {
            get
            {
                if (base.Suchbegriffe.IsNullOrEmpty(false) && Parent != null)
                {
                    return Parent.Suchbegriffe;
                }

                return base.Suchbegriffe;
            }

            set => base.Suchbegriffe = value;
        }

        /// <summary>
        ///     Gets or sets the e a mapping.
        /// </summary>
        /// <value>The e a mapping.</value>
        public override string EAMapping
        {
            get
            {
                if (base.EAMapping.IsNullOrEmpty(false) && Parent != null)
                {
                    return Parent.EAMapping;
                }

                return base.EAMapping;
            }

            set => base.EAMapping = value;
        }


        /// <summary>
        ///     Gets or sets the erscheinungs datum.
        /// </summary>
        /// <value>The erscheinungs datum.</value>
        [JsonIgnore]
        public override DateTime? ErscheinungsDatum
        {
            get
            {
                if (base.ErscheinungsDatum == null && Parent != null)
                {
                    return Parent.ErscheinungsDatum;
                }

                return base.ErscheinungsDatum;
            }

            set => base.ErscheinungsDatum = value;
        }

        /// <summary>
        ///     Gets or sets the grundpreis.
        /// </summary>
        /// <value>The grundpreis.</value>
        public override Grundpreis Grundpreis
        {
            get
            {
                if (base.Grundpreis == null && Parent != null)
                {
                    return Parent.Grundpreis;
                }

                return base.Grundpreis;
            }

            set => base.Grundpreis = value;
        }

        public override List<Sprache> SupportedLanguages
        {
            get
            {
                if ((base.SupportedLanguages == null || base.SupportedLanguages.Count == 0) && Parent != null)
                {
                    return Parent.SupportedLanguages;
                }

                return base.SupportedLanguages;
            }

            set => base.SupportedLanguages = value;
        }

        public override List<Waehrung> SupportedWaehrungen
        {
            get
            {
                if ((base.SupportedWaehrungen == null || base.SupportedWaehrungen.Count == 0) && Parent != null)
                {
                    return Parent.SupportedWaehrungen;
                }

                return base.SupportedWaehrungen;
            }

            set => base.SupportedWaehrungen = value;
        }

        public override string Taric
        {
            get
            {
                if (base.Taric.IsNullOrEmpty(false) && Parent != null)
                {
                    return Parent.Taric;
                }

                return base.Taric;
            }

            set => base.Taric = value;
        }

        public override string Herkunftsland 
        { 
            get
            {
                if (base.Herkunftsland.IsNullOrEmpty(false) && Parent != null)
                {
                    return Parent.Herkunftsland;
                }

                return base.Herkunftsland;
            }

            set => base.Herkunftsland = value;
        }

        public override long Bearbeitungszeit
        {
            get
            {
                if (base.Bearbeitungszeit == 0 && Parent != null)
                {
                    return Parent.Bearbeitungszeit;
                }

                return base.Bearbeitungszeit;
            }

            set => base.Bearbeitungszeit = value;
        }

        #endregion

        /// <summary>
        ///     Gets the vako hash.
        /// </summary>
        /// <value>The vako hash.</value>
        public string VakoHash
        {
            get
            {
                var result = string.Empty;

                if (Eigenschaften != null)
                {
                    // The strings are concatenated with no separator. Null or empty Eigenschaften
                    // give an empty string.
                    result = Eigenschaften.Aggregate(result, (current, eigenschaft) => current + eigenschaft.ToString());
                }

                return result;
            }
        }

        /// <summary>
        /// Gets the artikel name.
        /// </summary>
        /// <returns>System.String.</returns>
        public override string GetArtikelName()
        {
            var result = string.Empty;

            var artiName = Name.HasContent() ? Name : "";
            // ArtikelNummer, Hersteller and ShopId go through the overrides, so parent values and
            // a generated ShopId appear when the own values are unset.
            var artiNr = ArtikelNummer.HasContent() ? "ArtNr: " + ArtikelNummer :"";
            var artiEan = Ean.HasContent() ? "Ean: " + Ean :"";
            var artiHer = Hersteller?.Name.HasContent() ==true ? "Hersteller: " + Hersteller?.Name : "";
            var artiSku = ShopSku.HasContent() ? "ShopSku: " + ShopSku : "";
            var artiId = ShopId.HasContent() ? "ShopId: " + ShopId : "";

            var eigen = "";
            
            foreach (var eigenschaft in Eigenschaften)
            {
                // Each Wert is prefixed with "|", so two Eigenschaften give "|Rot|M". A null Wert
                // still adds a lone "|".
                eigen = eigen + "|" + eigenschaft.Wert?.ToString();
            }

            // Parts are added in a fixed order: name, Eigenschaft values, ArtNr, Ean, Hersteller,
            // ShopId, ShopSku. Empty parts are skipped.
            if (!string.IsNullOrEmpty(artiName))
            {
                result = result.Append(artiName, " ");
            }

            if (!string.IsNullOrEmpty(eigen))
            {
                result = result.Append(eigen, ", ");
            }

            if (!string.IsNullOrEmpty(artiNr))
            {
                result = result.Append(artiNr, ", ");
            }

            if (!string.IsNullOrEmpty(artiEan))
            {
                result = result.Append(artiEan, ", ");
            }

            if (!string.IsNullOrEmpty(artiHer))
            {
                result = result.Append(artiHer, ", ");
            }

            if (!string.IsNullOrEmpty(artiId))
            {
                result = result.Append(artiId, ", ");
            }

            if (!string.IsNullOrEmpty(artiSku))
            {
                result = result.Append(artiSku, ", ");
            }    

            return result;
        }
    }
}

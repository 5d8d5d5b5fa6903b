/*
 * Models a variant article that sits under a parent Artikel and is told apart from its siblings by
 * its list of WertEigenschaft entries. Every constructor ends in the three-argument one, which
 * stores the parent, the property list and whether attribute lists are inherited. Most overridden
 * getters read the variant's own value first and, when it is empty, null or zero, return the
 * parent's value instead, while the setters only ever write the variant's own value. Some
 * collection getters copy the parent's items into the variant's own list on read, so later reads
 * see that copied list rather than the parent. Identity, hashing and the generated shop id come
 * from the property list and WawiId, not from the parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Draderel.Utils;

// ReSharper disable once CheckNamespace
namespace Draderel.Interface
{
    /// <summary>
    /// Variantenprodukt
    /// </summary>
    /// <remarks>Wenn Features des Parents nicht Grundlage ist, kommt <see cref="Artikel"/> mit</remarks>
    [Serializable]
    public class VakoArtikel : Artikel
    {
        /// <summary>
        /// Prefix for generated shop ids when WawiId is zero or positive; see GenerateShopId.
        /// </summary>
        public static readonly string VakoPrefix = "Vako-";
        /// <summary>
        /// Prefix for generated shop ids when WawiId is negative.
        /// </summary>
        public static readonly string VariantPrefix = "Variant-";

        /// <summary>
        /// Uses a fresh Artikel named "Invalid Artikel" as parent, an empty property list and
        /// attribute inheritance switched on.
        /// </summary>
        public VakoArtikel() :
            this(new Artikel {Name = "Invalid Artikel"}, new List<WertEigenschaft>(), true)
        {
        }

        /// <summary>
        /// The flag given here ends up in InheritAttributeFromParent.
        /// </summary>
        public VakoArtikel(bool inheritAttributeToParent) :
            this(new Artikel {Name = "Invalid Artikel"}, new List<WertEigenschaft>(), inheritAttributeToParent)
        {
        }

        public VakoArtikel(Artikel parent) :
            this(parent, new List<WertEigenschaft>(), true)
        {
        }

        public VakoArtikel(Artikel parent, bool inheritAttributeToParent) :
            this(parent, new List<WertEigenschaft>(), inheritAttributeToParent)
        {
        }

        /// <summary>
        /// All other constructors delegate here, so Parent, Eigenschaften and
        /// InheritAttributeFromParent are set on every instance; the property list is stored as
        /// passed in, and no null check is made on it.
        /// </summary>
        public VakoArtikel(Artikel parent, List<WertEigenschaft> eigenschaften, bool inheritAttributeFromParent = true)
        {
            Parent = parent;
            Eigenschaften = eigenschaften;
            InheritAttributeFromParent = inheritAttributeFromParent;
        }

        /// <summary>
        ///     Wird im Mapping ausgewertet
        /// </summary>
        public List<WertEigenschaft> Eigenschaften { get; set; }

        /// <summary>
        /// Controls only ArtikelAttribute, EigeneFelder and ArtikelMerkmale; every other fallback
        /// to Parent ignores it.
        /// </summary>
        public bool InheritAttributeFromParent { get; set; }


        /// <summary>
        /// A variant counts as active only if the base says so and none of its properties has a set
        /// value whose Aktiv flag is false; properties whose Wert is null do not affect the result.
        /// </summary>
        public override bool Aktiv
        {
            get { return base.Aktiv && !Eigenschaften.Exists(eigenschaft => (eigenschaft.Wert != null && !eigenschaft.Wert.Aktiv)); }
        }

        /// <summary>
        /// Builds the id from an optional RawPrefix, a sign-dependent prefix and WawiId. Negative
        /// ids use VariantPrefix with the id as is, all others use VakoPrefix with the negated id;
        /// without the raw prefix, WawiId -7 gives "Variant--7", WawiId 12 gives "Vako--12" and
        /// WawiId 0 gives "Vako-0".
        /// </summary>
        public string GenerateShopId( bool withRawPrefix = true )
        {
            return WawiId < 0
                ? string.Format("{0}{1}{2}", withRawPrefix ? RawPrefix : string.Empty, VariantPrefix, WawiId)
                : string.Format("{0}{1}{2}", withRawPrefix ? RawPrefix : string.Empty, VakoPrefix, -(WawiId));
        }

        /// <summary>
        /// überschrieben, obwohl bereits shopId aufgeführt; grund ist die Aggregierung von Vako-Artikel
        /// zu Unicorn-Artikel und erleichterte Handling bei GetShopId (overrides)
        /// </summary>
        public override string ShopId
        {
            // An explicitly set id wins; assigning null makes the getter generate the id from
            // WawiId again on each read.
            get { return shopId ?? GenerateShopId(); }
            set { shopId = value; }
        }
        /// <summary>
        /// Joins each property as "Name: Wert" with " / " between entries, for example "Farbe: Rot
        /// / Größe: L"; an empty list yields an empty string.
        /// </summary>
        public string GetEigeschaftWertDescription()
        {
            StringBuilder buf = new StringBuilder();
            foreach (var eigenschaft in Eigenschaften)
            {
                buf.AppendFormat(buf.Length > 0 ? " / {0}: {1}":"{0}: {1}", eigenschaft.Name, eigenschaft.Wert);
            }
            return buf.ToString();
        }

        /// <summary>
        /// Equality depends only on the property list: two variants are equal when
        /// WertEigenschaft.ToString renders both lists with Info.Id to the same string, whatever
        /// their WawiId, Name or parent. Any other object, including a plain Artikel, is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var art = obj as VakoArtikel;
            if (null != art)
            {
                string eigenschaftIds = WertEigenschaft.ToString(Eigenschaften, Info.Id);
                string otherEigenschaftIds = WertEigenschaft.ToString(art.Eigenschaften, Info.Id);
                return eigenschaftIds.Equals(otherEigenschaftIds);
            }
            return false;
        }

        /// <summary>
        /// Hashes the same string that Equals compares, so equal variants share a hash code and
        /// group together as dictionary keys or set members.
        /// </summary>
        public override int GetHashCode()
        {
            return WertEigenschaft.ToString(Eigenschaften, Info.Id).GetHashCode();
        }

        /// <summary>
        /// Appends the properties after the name, the first one with " - " and the rest with " / ";
        /// i keeps the name's length so the first separator is chosen correctly even when the name
        /// is empty. Example: "Shirt - Farbe: Rot / Größe: L".
        /// </summary>
        public override string ToString()
        {
            StringBuilder buf = new StringBuilder(Name);
            var i = buf.Length;
            foreach (var eigenschaft in Eigenschaften)
            {
                buf.AppendFormat(buf.Length > i ? " / {0}: {1}" : " - {0}: {1}", eigenschaft.Name, eigenschaft.Wert);
            }
            return buf.ToString();
        }

        #region Child or Parent

        /// <summary>
        /// The variant's own article number is used first; one without content falls back to the
        /// parent's.
        /// </summary>
        public override string ArtikelNummer
        {
            get
            {
                if (!base.ArtikelNummer.HasContent(false) && Parent != null) return Parent.ArtikelNummer;
                return base.ArtikelNummer;
            }
            set { base.ArtikelNummer = value; }
        }

        /// <summary>
        /// A manufacturer without a name counts as unset, so the parent's manufacturer object is
        /// returned.
        /// </summary>
        public override Hersteller Hersteller
        {
            get
            {
                if ((base.Hersteller == null || !base.Hersteller.Name.HasContent(false)) && Parent != null)
                    return Parent.Hersteller;

                return base.Hersteller;
            }
            set { base.Hersteller = value; }
        }

        /// <summary>
        /// An empty list is treated like null and the parent's list object itself is returned, so
        /// changes made through this getter then land in the parent's list.
        /// </summary>
        public override List<Kundengruppe> KundenGruppen
        {
            get
            {
                if ((base.KundenGruppen == null || base.KundenGruppen.Count == 0) && Parent != null) return Parent.KundenGruppen;
                return base.KundenGruppen;
            }
            set { base.KundenGruppen = value; }
        }

        public override List<long> KundenGruppe
        {
            get
            {
                if ((base.KundenGruppe == null || base.KundenGruppe.Count == 0) && Parent != null) return Parent.KundenGruppe;
                return base.KundenGruppe;
            }
            set { base.KundenGruppe = value; }
        }

        /// <summary>
        /// Fail save, um keinen Fehler zu provozieren, falls eine Collection bereits initialisiert wurde.
        /// </summary>
        public override List<WawiShop> Shops
        {
            get {
                // Copies the parent's shops only when the variant has no list at all; an existing
                // empty list is kept as it is. After the copy the variant holds its own list with
                // the same shop objects, so later reads no longer consult the parent.
                if (base.Shops == null && Parent != null && Parent.Shops != null && Parent.Shops.Count > 0) {
                    if (base.Shops == null)
                        base.Shops = new List<WawiShop>();
                    foreach (var shop in Parent.Shops)
                    {
                        base.Shops.Add(shop);
                    }
                }
                return base.Shops;
            }
            set
            {
                // When the base setter throws InvalidOperationException, the exception is caught
                // and the previous list stays in place.
                try {
                    base.Shops = value;
                } catch (InvalidOperationException) {
                }
            }
        }

        public override Dictionary<string, string> FunktionsAttribute
        {
            get
            {
                if ((base.FunktionsAttribute == null || base.FunktionsAttribute.Count == 0) && Parent != null) return Parent.FunktionsAttribute;
                return base.FunktionsAttribute;
            }
            set { base.FunktionsAttribute = value; }
        }

        public override decimal EkNetto
        {
            get
            {
                // Zero is read as unset, so a variant whose purchase price is exactly zero reports
                // the parent's price.
                if (base.EkNetto == decimal.Zero && Parent != null) return Parent.EkNetto;
                return base.EkNetto;
            }
            set { base.EkNetto = value; }
        }

        /// <summary>
        /// Fail save, um keinen Fehler zu provozieren, falls eine Collection bereits initialisiert wurde.
        /// </summary>
        public override List<ArtikelBild> ArtikelBilder
        {
            get {
                // Unlike Shops, an existing but empty list also triggers the copy, and the
                // parent's images are added into that same list instance.
                if ((base.ArtikelBilder == null || base.ArtikelBilder.Count == 0) && Parent != null && Parent.ArtikelBilder != null && Parent.ArtikelBilder.Count > 0) {
                    if (base.ArtikelBilder == null)
                        base.ArtikelBilder = new List<ArtikelBild>();
                    foreach (var bild in Parent.ArtikelBilder)
                    {
                        base.ArtikelBilder.Add(bild);
                    }
                }
                return base.ArtikelBilder;
            }
            set
            {
                try {
                    base.ArtikelBilder = value;
                } catch (InvalidOperationException) {
                }
            }
        }

        public override Steuer MwSt
        {
            get
            {
                // Besides null, only the shared Steuer.Undefined instance, compared by reference,
                // counts as unset.
                if ((base.MwSt == null || ReferenceEquals(base.MwSt, Steuer.Undefined)) && Parent != null) return Parent.MwSt;
                return base.MwSt;
            }
            set { base.MwSt = value; }
        }

        public override string Lieferstatus
        {
            get
            {
                if (!base.Lieferstatus.HasContent(false) && Parent != null) return Parent.Lieferstatus;
                return base.Lieferstatus;
            }
            set { base.Lieferstatus = value; }
        }

        public override List<int> Lager
        {
            get
            {
                if ((base.Lager == null || base.Lager.Count == 0) && Parent != null) return Parent.Lager;
                return base.Lager;
            }
            set { base.Lager = value; }
        }

        public override int VersandKlasse
        {
            get
            {
                // Shipping class 0 is read as unset and replaced by the parent's.
                if (base.VersandKlasse == 0 && Parent != null) return Parent.VersandKlasse;
                return base.VersandKlasse;
            }
            set { base.VersandKlasse = value; }
        }

        public override List<CrossSelling> ArtikelQuerverkaufe
        {
            get
            {
                if ((base.ArtikelQuerverkaufe == null || base.ArtikelQuerverkaufe.Count == 0) && Parent != null)
                    return Parent.ArtikelQuerverkaufe;

                return base.ArtikelQuerverkaufe;
            }
            set { base.ArtikelQuerverkaufe = value; }
        }

        /// <summary>
        /// Fail save, um keinen Fehler zu provozieren, falls eine Collection bereits initialisiert wurde.
        /// </summary>
        public override List<ArtikelAttribut> ArtikelAttribute
        {
            get {
                // Runs only when InheritAttributeFromParent is true; the own list is replaced by a
                // new list holding the parent's entries. If the parent's list is empty the own
                // list stays empty, so this copy runs again on every read.
                if ((base.ArtikelAttribute == null || base.ArtikelAttribute.Count == 0) && InheritAttributeFromParent && Parent != null && Parent.ArtikelAttribute != null) {
                    base.ArtikelAttribute = new List<ArtikelAttribut>();
                    foreach (var eigenschaft in Parent.ArtikelAttribute)
                    {
                        base.ArtikelAttribute.Add(eigenschaft);
                    }
                }

                return base.ArtikelAttribute;
            }
            set { base.ArtikelAttribute = value; }
        }

        /// <summary>
        /// Fail save, um keinen Fehler zu provozieren, falls eine Collection bereits initialisiert wurde.
        /// </summary>
        public override List<ArtikelAttribut> EigeneFelder
        {
            get {
                // Same inheritance rule as ArtikelAttribute, applied to EigeneFelder.
                if ((base.EigeneFelder == null || base.EigeneFelder.Count == 0) && InheritAttributeFromParent && Parent != null && Parent.EigeneFelder != null) {
                    base.EigeneFelder = new List<ArtikelAttribut>();
                    foreach (var eigenschaft in Parent.EigeneFelder)
                    {
                        base.EigeneFelder.Add(eigenschaft);
                    }
                }
                return base.EigeneFelder;
            }
            set { base.EigeneFelder = value; }
        }
        /// <summary>
        /// Fail save, um keinen Fehler zu provozieren, falls eine Collection bereits initialisiert wurde.
        /// </summary>
        public override List<ArtikelAttribut> ArtikelMerkmale
        {
            get {
                // Same inheritance rule once more, applied to ArtikelMerkmale.
                if ((base.ArtikelMerkmale == null || base.ArtikelMerkmale.Count == 0) && InheritAttributeFromParent && Parent != null && Parent.ArtikelMerkmale != null) {
                    base.ArtikelMerkmale = new List<ArtikelAttribut>();
                    foreach (var eigenschaft in Parent.ArtikelMerkmale)
                    {
                        base.ArtikelMerkmale.Add(eigenschaft);
                    }
                }
                return base.ArtikelMerkmale;
            }
            set { base.ArtikelMerkmale = value; }
        }

        public override string Beschreibung
        {
            get
            {
                // This and the following text properties share one rule: when the own value has no
                // content, the parent's value is returned unchanged.
                if (!base.Beschreibung.HasContent(false) && Parent != null) return Parent.Beschreibung;
                return base.Beschreibung;
            }
            set { base.Beschreibung = value; }
        }

        public override string BeschreibungOriginal
        {
            get
            {
                if (!base.BeschreibungOriginal.HasContent(false) && Parent != null) return Parent.BeschreibungOriginal;
                return base.BeschreibungOriginal;
            }
            set { base.BeschreibungOriginal = value; }
        }

        public override string KurzBeschreibung
        {
            get
            {
                if (!base.KurzBeschreibung.HasContent(false) && Parent != null) return Parent.KurzBeschreibung;
                return base.KurzBeschreibung;
            }
            set { base.KurzBeschreibung = value; }
        }

        [JsonIgnore]
        public override string Anmerkung
        {
            get
            {
                if (!base.Anmerkung.HasContent(false) && Parent != null) return Parent.Anmerkung;
                return base.Anmerkung;
            }
            set { base.Anmerkung = value; }
        }

        public override List<ArtikelLink> ArtikelLinks
        {
            get
            {
                if ((base.ArtikelLinks == null || base.ArtikelLinks.Count == 0) && Parent != null) return Parent.ArtikelLinks;
                return base.ArtikelLinks;
            }
            set { base.ArtikelLinks = value; }
        }

        public override string Suchbegriffe
        {
            get
            {
                if (!base.Suchbegriffe.HasContent(false) && Parent != null) return Parent.Suchbegriffe;
                return base.Suchbegriffe;
            }
            set { base.Suchbegriffe = value; }
        }

        public override string EAMapping
        {
            get
            {
                if (!base.EAMapping.HasContent(false) && Parent != null) return Parent.EAMapping;
                return base.EAMapping;
            }
            set { base.EAMapping = value; }
        }

        [JsonIgnore]
        public override DateTime? ErscheinungsDatum
        {
            get
            {
                // A missing date falls back to the parent's; any date that is set is kept.
                if ( !base.ErscheinungsDatum.HasValue && Parent != null) return Parent.ErscheinungsDatum;
                return base.ErscheinungsDatum;
            }
            set { base.ErscheinungsDatum = value; }
        }

        public override Grundpreis Grundpreis
        {
            get
            {
                // Only null falls back here; no field of a set Grundpreis is checked.
                if (base.Grundpreis == null && Parent != null) return Parent.Grundpreis;
                return base.Grundpreis;
            }
            set { base.Grundpreis = value; }
        }

        public override List<Sprache> SupportedLanguages
        {
            get
            {
                if ((base.SupportedLanguages == null || base.SupportedLanguages.Count == 0) && Parent != null) return Parent.SupportedLanguages;
                return base.SupportedLanguages;
            }
            set { base.SupportedLanguages = value; }
        }

        public override List<Waehrung> SupportedWaehrungen
        {
            get
            {
                if ((base.SupportedWaehrungen == null || base.SupportedWaehrungen.Count == 0) && Parent != null) return Parent.SupportedWaehrungen;
                return base.SupportedWaehrungen;
            }
            set { base.SupportedWaehrungen = value; }
        }

        public override string Taric
        {
            get
            {
                if (!base.Taric.HasContent(false) && Parent != null) return Parent.Taric;
                return base.Taric;
            }
            set { base.Taric = value; }
        }

        public override string Herkunftsland
        {
            get
            {
                if (!base.Herkunftsland.HasContent(false) && Parent != null) return Parent.Herkunftsland;
                return base.Herkunftsland;
            }
            set { base.Herkunftsland = value; }
        }

        public override long Bearbeitungszeit
        {
            get
            {
                // A processing time of 0 is read as unset and replaced by the parent's.
                if (base.Bearbeitungszeit == 0 && Parent != null) return Parent.Bearbeitungszeit;
                return base.Bearbeitungszeit;
            }
            set { base.Bearbeitungszeit = value; }
        }

        #endregion

        public string VakoHash
        {
            get
            {
                // Concatenates the string form of each property with no separator and no hashing
                // step; the result is an empty string when Eigenschaften is null or empty.
                var eigenschaftsString = string.Empty;
                if (Eigenschaften != null)
                {
                    eigenschaftsString = Eigenschaften.Aggregate(eigenschaftsString, (current, eigenschaft) => current + eigenschaft);
                }

                return eigenschaftsString;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Draderel.Interface.Exceptions;
using Draderel.Utils;

namespace Draderel.Interface
{
    [Serializable]
    public class ArtikelBase : MappingObject, Initializable<ArtikelBase>
    {
        private readonly MultiStructValue<bool> aktiv;

        /// <summary>
        /// Prueft ArtikelAktivState auf Basis des MultiStructValue<bool> aktiv
        /// </summary>
        public virtual bool Aktiv
        {
            get
            {
                // Value resolves the user override, the Wawi flag and the "aktiv" lookup inside
                // MultiStructValue, whose order is not shown here.
                return this.MultiAktiv.Value;
            }
        }

        public MultiStructValue<bool> MultiAktiv
        {
            get { return this.aktiv; }
        }

        /// <summary>
        /// Prueft Aktiv-Status aus dem Multivalue auf Nullwert und gibt User, Wawi oder Null zurueck
        /// </summary>
        public virtual AktivStates AktivState
        {
            get
            {
                // Without a user override the state follows the resolved value; with one it is
                // reported as permanent.
                if (!this.MultiAktiv.ValueUser.HasValue)
                {
                    if (!this.MultiAktiv.Value)
                        return AktivStates.Inaktiv;
                    else
                        return AktivStates.Aktiv;
                }
                else
                {
                    if (!this.MultiAktiv.ValueUser.Value)
                        return AktivStates.PermanentInaktiv;
                    else
                        return AktivStates.PermanentAktiv;
                }
            }
        }

        public bool UserAktiv
        {
            // True only when the user forced the item active; no override reads as false.
            get { return this.MultiAktiv.ValueUser ?? false; }
            // Setting false clears the override instead of storing false, so it cannot force the
            // item inactive.
            set { this.MultiAktiv.ValueUser = value ? true : (bool?)null; }
        }

        public bool UserInAktiv
        {
            // A null override lifts to null and reads as false; only an explicit user false yields
            // true.
            get { return !this.MultiAktiv.ValueUser ?? false; }
            // Setting false clears the override, which also clears a forced-active state.
            set { this.MultiAktiv.ValueUser = value ? false : (bool?)null; }
        }

        /// <summary>
        /// Specifies if we don't want to accidentally overwrite an existing
        /// value with Unicorns current state
        /// </summary>
        public virtual bool Schreibschutz { get { return false; } }

        /// <summary>
        /// Artikelname
        /// </summary>
        public virtual string Name { get; set; }

        /// <summary>
        /// Is set when a client is using an external method, who does not support
        /// security checks on the schreibschutz flag
        /// </summary>
        public bool InternalSchreibschutz { get; set; }

        /// <summary>
        /// Artikelnummer
        /// </summary>
        public virtual string ArtikelNummer { get; set; }

        /// <summary>
        /// Final price internal property, should be accessed with <see cref="ArtikelData.FinalPreis"/>
        /// </summary>
        private decimal finalPreis { get; set; }

        /// <summary>
        /// Final price of this item according to <see cref="Preis"/>, <see cref="SonderpreisDatum"/>, <see cref="PreisReduziert"/> and <see cref="FinalPreis"/>,
        /// Not to confuse with multiline currency pricing on e.g. ebay. If you want a simple price, take this.
        /// </summary>
        public decimal FinalPreis
        {
            get
            {
                // An explicitly set final price only counts above one cent; 0 or 0.01 falls
                // through to the derived price.
                if (this.finalPreis > 0.01m)
                    return this.finalPreis;

                // The reduced price applies only when positive, below Preis, and the special-price
                // date is unset or still in the future, e.g. Preis 20, reduced 15 gives 15.
                if (this.PreisReduziert > 0m && this.PreisReduziert < this.Preis && (this.SonderpreisDatum == null || DateTime.Now < this.SonderpreisDatum))
                    return this.PreisReduziert;
                
                return this.Preis;
            }
            set
            {
                this.finalPreis = value;
            }
        }

        /// <summary>
        /// Preis of the article internal property, should be accessed with <see cref="ArtikelData.Preis"/>
        /// </summary>
        private decimal preis { get; set; }

        /// <summary>
        /// Preis des Artikels, immer auf die Standardwaehrung von Wawi/System umgerechnet
        /// </summary>
        public decimal Preis { get { return this.preis; } set { this.preis = value; } }

        /// <summary>
        /// Shipping costs, related to WawiShop
        /// </summary>
        public decimal VersandKosten { get; set; }

        /// <summary>
        /// notset always return original price, do not use this at plugin sides
        /// </summary>
        public decimal? OriginalPreis { get; set; }

        /// <summary>
        /// Flag set by Plugin if Price is calculated for ZeroTax and so no exchange rate should be calculated
        /// </summary>
        public bool PreisBerechnet { get; set; }


        /// <summary>
        /// Internal orginalwaehrung property, do not use.
        /// </summary>
        private Waehrung? originalWaehrung { get; set; }

        /// <summary>
        /// Waehrung des Originalpreises
        /// </summary>
        public Waehrung OriginalWaehrung { get { return this.originalWaehrung ?? Waehrung.EURO; } set { this.originalWaehrung = value; } }

        /// <summary>
        /// Dictionary of all prices in different currencies
        /// </summary>
        public Dictionary<Waehrung, decimal> Preise { get; private set; }
        
        /// <summary>
        /// Pricelevel for customer groups dependent on quantity pricing
        /// </summary>
        public Dictionary<int, decimal> StaffelPreise { get; set; }

        /// <summary>
        /// Pricelevel for customer groups dependent on quantity pricing but not currency exchanged
        /// </summary>
        public Dictionary<int, decimal> OriginalStaffelPreise { get; set; }

        /// <summary>
        /// Reduced Price
        /// </summary>
        public decimal PreisReduziert { get; set; }

        /// <summary>
        /// notset always return original value
        /// </summary>
        public decimal? OriginalPreisReduziert { get; set; }

        /// <summary>
        /// Dictionary of all prices (reduced) in different currencies
        /// </summary>
        public Dictionary<Waehrung, decimal> PreiseReduziert { get; private set; }

        public DateTime? SonderpreisDatum { get; set; }

        public decimal PreisUvp { get; set; }

        public string Isbn { get; set; }

        public string Ean { get; set; }

        public string Mpn { get; set; }

        public string Asin { get; set; }
        
        /// <summary>
        /// Grundpreis properties should be accessed via:
        /// lookUp(Draderel.Constants.XXX),
        /// where XXX .. Grundpreis,
        ///            .. Grundpreiseinheit,
        ///            .. Grundpreismenge
        /// </summary>
        public virtual Grundpreis Grundpreis { get; set; }

        /// <summary>
        /// IsInactiveReason
        /// </summary>
        private string inactiveReason { get; set; }

        /// <summary>
        /// Inactive Title
        /// </summary>
        public string InactiveReason
        {
            // Never returns null, so callers can append or compare without a check.
            get { return this.inactiveReason ?? string.Empty; }
            set
            {
                // Values are only ever merged in; null or blank input cannot clear existing
                // reasons.
                if (value != null)
                {
                    if (TextUtils.HasContent(value))
                    {
                        if (this.inactiveReason == null) 
                            this.inactiveReason = string.Empty;

                        // Several reasons may arrive pipe-separated, e.g. "A|B", and each is added
                        // on its own.
                        var newResons = value.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                        if (newResons != null)
                            foreach (string newReason in newResons)
                            {
                                // Case-insensitive substring check, so a reason contained in an
                                // earlier one, like "Ean" in "No Ean", is skipped.
                                if (!this.inactiveReason.ToLower().Trim().Contains(newReason.ToLower().Trim()))
                                {
                                    // Reasons are joined with " | ", e.g. "A" then "B" yields "A |
                                    // B".
                                    this.inactiveReason += string.Format("{0}{1}",
                                       TextUtils.HasContent(this.inactiveReason) ? " | " : string.Empty,
                                       newReason);
                                }
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Lagerbestand des Artikels
        /// </summary>
        public decimal Lagerbestand
        {
            get
            {
                // Stock after buffers: Wawi 20, global buffer 3, item buffer 5 gives 12; a missing
                // item buffer counts as 0.
                var stock = this.LagerbestandWawi - this.GlobalPuffer - (this.ArtikelPuffer ?? 0);
                // Negative results are clamped, so Wawi 2 with buffer 5 reports 0 rather than -3.
                return (stock > 0) ? stock : 0;
            }
        }

        /// <summary>
        /// Nur der Lagerbestand aus der Wawi
        /// </summary>
        public decimal LagerbestandWawi { get; set; }

        private long puffer { get; set; }

        public long GlobalPuffer { get; set; }

        public virtual long? ArtikelPuffer
        {
            // A buffer set directly wins; zero or below falls back to the "puffer" function
            // attribute, which may be null.
            get { return (this.puffer > 0) ? this.puffer : this.LookUpInt("puffer"); }
            // Assigning null stores 0, which makes the getter fall back to the lookup again.
            set { this.puffer = value ?? 0; }
        }

        public bool LagerAktiv { get; set; }

        public virtual int VersandKlasse { get; set; }

        /// <summary>
        /// Angabe der Lieferzeit in Tagen, falls vorhanden
        /// </summary>
        public int Lieferzeit { get; set; }

        /// <summary>
        /// String mit der Lieferzeit, falls vorhanden
        /// </summary>
        public virtual string Lieferstatus { get; set; }

        private List<ArtikelBild> artikelBilder { get; set; }

        private int maxArtikelBilderCount { get; set; }

        public int MaxArtikelBilderCount
        {
            get
            {
                // Zero or negative means unset and falls back to 10 images.
                if (this.maxArtikelBilderCount > 0)
                    return this.maxArtikelBilderCount;
                return 10;
            }
            set
            {
                this.maxArtikelBilderCount = value;
            }
        }

        /// <summary>
        /// Bilder des Artikels
        /// </summary>
        public virtual List<ArtikelBild> ArtikelBilder
        {
            // When unset, a fresh throwaway list is returned, so adding to it does not persist.
            get { return this.artikelBilder ?? new List<ArtikelBild>(); }
            set
            {
                if (value != null)
                {
                    // More than ten incoming images stamps LastCheck.
                    if (value.Count > 10)
                    {
                        this.LastCheck = DateTime.Now;
                    }
                }
                // Assignment appends to the existing list rather than replacing it.
                if (this.artikelBilder == null) this.artikelBilder = new List<ArtikelBild>();

                // A null value throws here even though the check above allows it.
                foreach (var bild in value)
                {
                    // Images beyond MaxArtikelBilderCount are dropped silently; set the limit
                    // before assigning.
                    if (this.artikelBilder.Count < this.MaxArtikelBilderCount)
                        this.artikelBilder.Add(bild);
                }
            }
        }

        /// <summary>
        /// Linkebenen des Artikels
        /// </summary>
        public virtual List<ArtikelLink> ArtikelLinks { get; set; }

        /// <summary>
        /// JSON NOT SERIALIZED Time Stamp at which the article was connected or checked at the remote service
        /// </summary>
        [JsonIgnore]
        public DateTime? LastCheck { get; set; }

        /// <summary>
        /// JSON NOT SERIALIZED Time stamp at which the item was last changed at the remote service
        /// </summary>
        [JsonIgnore]
        public DateTime? LastChange { get; set; }

        /// <summary>
        /// Kundengruppen, in denen der Artikel verfuegbar sein soll
        /// </summary>
        public virtual List<long> KundenGruppe { get; set; }

        /// <summary>
        /// Wawishops, in denen der Artikel verfuegbar sein soll
        /// </summary>
        public virtual List<WawiShop> Shops { get; set; }

        /// <summary>
        /// List of Languages supported by the Artikel
        /// </summary>
        public virtual List<Sprache> SupportedLanguages { get; set; }

        /// <summary>
        /// List of currencies supported by the Artikel
        /// </summary>
        public virtual List<Waehrung> SupportedWaehrungen { get; set; }
        
        /// <summary>
        /// List with freitext eigenschaften for this article
        /// </summary>
        public List<FreitextEigenschaft> FreitextEigenschaften { get; set; }

        public virtual Dictionary<string, string> FunktionsAttribute { get; set; }

        /// <summary>
        /// Artikel Taric
        /// </summary>
        public virtual string Taric { get; set; }

        /// <summary>
        /// Country of origin overwrittung
        /// </summary>
        public virtual string Herkunftsland { get; set; }

        public ArtikelBase()
            : base()
        {
            // Default is active; the fallback reads the "aktiv" function attribute through
            // LookUpBool.
            this.aktiv = new MultiStructValue<bool>(true, () => { return this.LookUpBool("aktiv"); });

            // Init(null) creates the empty collections that LookUp and the list setters rely on.
            this.Init(null);
        }

        /// <summary>
        /// Initialisiert diese FunktionsArtikelBase mit Werten aus dem übergebenen Artikel
        /// </summary>
        /// <param name="artikelBase">Der Artikel, dessen Werte übernommen werden sollen</param>
        public void Init(ArtikelBase artikelBase)
        {
            // Base fields are copied first, so the ShopId used for the default name comes from the
            // base.
            base.Init(artikelBase);
            if (artikelBase != null)
            {
                this.Name = artikelBase.Name;
                this.ArtikelNummer = artikelBase.ArtikelNummer;
                
                // Only the plain price is copied; finalPreis, buffers, VersandKlasse and
                // SonderpreisDatum keep this instance's values.
                this.Preis = artikelBase.Preis;
                this.PreisReduziert = artikelBase.PreisReduziert;
                this.PreisUvp = artikelBase.PreisUvp;
                
                this.Isbn = artikelBase.Isbn;
                this.Ean = artikelBase.Ean;
                this.Mpn = artikelBase.Mpn;
                this.Asin = artikelBase.Asin;

                this.Grundpreis = artikelBase.Grundpreis;

                this.LagerbestandWawi = artikelBase.LagerbestandWawi;
                this.LagerAktiv = artikelBase.LagerAktiv;
                this.Lieferzeit = artikelBase.Lieferzeit;
                // Appends to existing lists, so calling Init twice with a source duplicates images
                // and links; the image limit still applies.
                this.ArtikelBilder.AddRange(artikelBase.ArtikelBilder);
                this.ArtikelLinks.AddRange(artikelBase.ArtikelLinks);

                this.LastCheck = artikelBase.LastCheck;
                this.LastChange = artikelBase.LastChange;
                // Lists and dictionaries from here on are shared by reference with the source, not
                // copied.
                this.KundenGruppe = artikelBase.KundenGruppe;
                this.Shops = artikelBase.Shops;
                this.InternalSchreibschutz = artikelBase.InternalSchreibschutz;

                this.SupportedLanguages = artikelBase.SupportedLanguages;
                this.SupportedWaehrungen = artikelBase.SupportedWaehrungen;
                this.Preise = artikelBase.Preise;
                this.PreiseReduziert = artikelBase.PreiseReduziert;

                this.FunktionsAttribute = artikelBase.FunktionsAttribute;

                this.Taric = artikelBase.Taric;
                this.Herkunftsland = artikelBase.Herkunftsland;
            }
            else
            {
                this.Preis = 0.00m;

                this.ArtikelNummer = string.Empty;
                // Placeholder name built from the shop id and a constant, since no real name is
                // known yet.
                this.Name = this.ShopId + " " + Constants.NameFolgt;
                
                this.ArtikelBilder = new List<ArtikelBild>();
                this.ArtikelLinks = new List<ArtikelLink>();
                this.KundenGruppe = new List<long>();
                this.VersandKlasse = 0;

                this.SupportedLanguages = new List<Sprache>();
                this.SupportedWaehrungen = new List<Waehrung>();
                this.Preise = new Dictionary<Waehrung, decimal>();
                this.PreiseReduziert = new Dictionary<Waehrung, decimal>();
                this.Shops = new List<WawiShop>();

                this.FunktionsAttribute = new Dictionary<string, string>();

               
            }

            // Always reset, also when copying, so free-text properties are never carried over from
            // the source.
            this.FreitextEigenschaften = new List<FreitextEigenschaft>();
            
        }

        /// <summary>
        /// Mit lookUp Funktion des Artikels verbundenen FunktionsArtikel nach bool ausgeben lassen
        /// </summary>
        /// <param name="key"><para>Parameter vom Nutzer, manuell auf dem Maintain (case sensetiv)</para>
        /// aktiv</param>
        virtual public bool? LookUpBool(string key)
        {
            return TextUtils.DecodeBool(this.LookUp(key));
        }

        /// <summary>
        /// Mit lookUp Funktion des Artikels verbundenen FunktionsArtikel nach Long ausgeben lassen
        /// </summary>
        /// <param name="key"><para>Parameter definiert in der Menge der verfügbaren Konstanten:</para>
        /// modificationFactor</param>
        virtual public long? LookUpInt(string key)
        {
            string result = this.LookUp(key);
            if (result != null)
            {
                // Unparseable text yields null instead of throwing.
                return TextUtils.CatchParseErrors<long?>(result, s => long.Parse(s), null);
            }

            return null;
        }

        /// <summary>
        /// Mit lookUp Funktion des Artikels verbundenen FunktionsArtikel nach String ausgeben lassen
        /// </summary>
        /// <param name="key"><para>Parameter vom Nutzer, wie Konstanten, durch Konflikte mit anderen Plugins
        /// jedoch nicht über die Konstantenklasse nutzbar, z.B.:</para>
        /// modifikation,markeStandard,artikelBilderGross,frachtpauschale</param>
        /// <returns></returns>
        virtual public string LookUp(string key)
        {
            // Exact key first, then the lower-cased key; a stored null under the exact key stops
            // the search and returns null.
            if (this.FunktionsAttribute.ContainsKey(key))
            {
                var result = this.FunktionsAttribute[key];
                if (result != null)
                {
                    return result;
                }
            }
            else
            if (this.FunktionsAttribute.ContainsKey(key.ToLower()))
            {
                var result = this.FunktionsAttribute[key.ToLower()];
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Prueft wichtige Felder auf ausfuellung <see cref="Assertable.Assert"/>
        /// Wird von Wawi automatisch bei Artikeluebertragung ausgefuehrt
        /// Falls leer, wird Artikel inaktiv gestellt und am Offer gesehen, warum der Asserter angeschlagen hat
        /// </summary>
        /// <param name="fields">Liste der zu pruefenden Felder</param>
        /// <returns></returns>
        public List<ItemError> Assert(List<Fields> fields)
        {
            var errors = new List<ItemError>();

            // A null list throws; an empty list returns no errors and leaves InactiveReason
            // unchanged.
            foreach (var field in fields)
            {
                switch (field)
                {
                    case Fields.Ean:
                        Assert(errors, ItemError.Artikel.Allgemeines.ArticleHasNoEan, Ean);
                        break;
                    case Fields.Lagerbestand:
                        // Stock is floored before checking, so 0.5 pieces counts as none.
                        Assert(errors, ItemError.Artikel.Allgemeines.ArticleHasNoStock, Math.Floor(Lagerbestand));
                        break;
                    case Fields.Name:
                        Assert(errors, ItemError.Artikel.Allgemeines.ArticleHasNoName, Name);
                        break;
                    case Fields.Preis:
                        Assert(errors, ItemError.Artikel.Allgemeines.ArticleHasNoPrice, Preis);
                        break;
                    case Fields.Taric:
                        Assert(errors, ItemError.Artikel.Allgemeines.ArticleHasNoTaric, Taric);
                        break;
                    case Fields.Herstellungsland:
                        Assert(errors, ItemError.Artikel.Allgemeines.ArticleHasNoManufacturerCountry, Herkunftsland);
                        break;
                }
            }

            // Every error message is merged into InactiveReason, duplicates excluded by the
            // setter.
            foreach (var error in errors)
                this.InactiveReason = error.Message;
            
            return errors;
        }

        /// <summary>
        /// The permanent states only come from a user override; the others from the resolved value.
        /// </summary>
        public enum AktivStates
        {
            Aktiv,
            Inaktiv,
            PermanentAktiv,
            PermanentInaktiv
        }

        public enum Fields
        {
            Ean,
            Lagerbestand,
            Name,
            Preis,
            Taric,
            Herstellungsland
        }
    }
}

/*
 * Defines two serializable article models: an attribute entry with a static lookup that finds an
 * article's attributes by title and merges their values, and an article base that holds prices,
 * stock, images, activity and error state. In ArtikelBase, the price comes from FinalPreis, which
 * picks an explicit final price, then an active reduced price, then the list price. Stock comes
 * from Lagerbestand, which prefers a manual override over the stock minus its buffers. The
 * function attributes in FunktionsAttribute and its per-language dictionaries feed LookUp, and
 * through it the activity default and the per-article buffer. The constructor builds the activity
 * value and then calls Init(null) for defaults; Init with a source copies that source's fields,
 * and Assert records each failed field check as an inactive reason.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common
{
  [Serializable]
  public class ArtikelAttribut : MappingObject
  {
    public string Titel { get; set; }
    public string Wert { get; set; }

    public Dictionary<Sprache, string> Werte { get; set; }
    public Dictionary<Sprache, string> Titels { get; set; }

    public int Tab { get; set; }

    public string Gruppe { get; set; }
    public string Beschreibung { get; set; }
    public List<string> MöglicheWerte = new List<string>();

    /// <summary>
    /// Returns null for an empty title, for an article with no or empty ArtikelMerkmale, when
    /// nothing matches, or on any exception. An exception is logged as a warning rather than
    /// thrown, and a null article or an entry with a null Titel ends up there too.
    /// </summary>
    public static string GetMerkmalValueOrCombinedMultipleValues(Artikel artikel, string title, string separator = ", ")
    {
      try
      {
        if (title.IsNullOrEmpty())
        {
          return null;
        }

        if (artikel.ArtikelMerkmale == null)
        {
          return null;
        }

        if (artikel.ArtikelMerkmale.Count == 0)
        {
          return null;
        }
        // Matching ignores case and all spaces on both sides, so the title "Farbe Innen" finds an
        // entry titled "farbeinnen".
        var needle = title.ToLower().Replace(" ", "");
        var searchResult = artikel.ArtikelMerkmale.Where(merkmal => merkmal.Titel.ToLower().Replace(" ", "") == needle).ToList();
        var resultCount = searchResult.Count;

        if (resultCount == 0)
        {
          return null;
        }

        // A single match returns its Wert unchanged, even when it is null or empty, whereas
        // several matches skip empty values below.
        if (resultCount == 1)
        {
          return searchResult[0].Wert;
        }

        // With several matches the result is never null: if every value is empty it stays an empty
        // string.
        var returnVal = string.Empty;
        foreach (var result in searchResult)
        {
          if (!result.Wert.IsNullOrEmpty())
          {
            returnVal += result.Wert + separator;
          }
        }
        if (returnVal.HasContent())
        {
          // TrimEnd removes any trailing run of the separator's characters rather than the
          // separator string, so the values "Rot" and "Blau" with ", " build "Rot, Blau, " and
          // come back as "Rot, Blau".
          returnVal = returnVal.TrimEnd(separator.ToCharArray());
        }
        return returnVal;
      }
      catch (Exception e)
      {
        Log.Warning(e);
      }

      return null;
    }

  }

  [Serializable]
  public class ArtikelBase : MappingObject, Initializable<ArtikelBase>
  {
    /// <summary>
    /// Nullable backing fields behind OriginalWaehrung and KundenKategorie; an unset value reads as
    /// the type's default.
    /// </summary>
    private Waehrung? _originalWaehrung;
    public MultiStructValue<bool> MultiAktiv { get; }
    private KundenKategorie? _kundenKategorie;
    public Dictionary<Waehrung, decimal> Preise { get; set; } = new Dictionary<Waehrung, decimal>();
    public Dictionary<int, decimal> StaffelPreise { get; set; } = new Dictionary<int, decimal>();
    public Dictionary<int, decimal> OriginalStaffelPreise { get; set; } = new Dictionary<int, decimal>();

    /// <summary>
    /// Both lists are left out of JSON; ErrorMessages and InactiveReason expose them as joined
    /// strings.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore()]
    List<string> _errorMessages = new List<string>();

    [Newtonsoft.Json.JsonIgnore()]
    List<string> _inactiveReasons = new List<string>();

    private readonly List<ArtikelBild> _artikelBilder = new List<ArtikelBild>();
    /// <summary>
    /// Because this lock is static, one lock serializes image-list replacement across every
    /// ArtikelBase instance.
    /// </summary>
    private static readonly object ArtikelBilderLocker = new object();

    public virtual List<ArtikelLink> ArtikelLinks { get; set; } = new List<ArtikelLink>();

    public virtual List<long> KundenGruppe { get; set; } = new List<long>();

    public virtual List<WawiShop> Shops { get; set; } = new List<WawiShop>();

    public virtual Dictionary<string, string> FunktionsAttribute { get; set; } = new Dictionary<string, string>();

    public virtual Dictionary<Sprache, Dictionary<string, string>> FunktionsAttributeMultiLanguage { get; set; } =
      new Dictionary<Sprache, Dictionary<string, string>>();

    public List<FreitextEigenschaft> FreitextEigenschaften { get; set; } = new List<FreitextEigenschaft>();

    public ArtikelBase()
    {
      // The activity value gets true and a callback that reads the "aktiv" function attribute
      // through LookUpBool; UserAktiv and UserInAktiv write its user override.
      MultiAktiv = new MultiStructValue<bool>(true, () => LookUpBool("aktiv"));
      // PreisBerechnet is still false at this point, so the price reset in Init(null) takes
      // effect.
      Init(null);
    }

    public virtual bool Aktiv => MultiAktiv.Value;

    /// <summary>
    /// A user override wins and maps to the permanent states; without one, the state follows
    /// MultiAktiv.Value.
    /// </summary>
    public virtual AktivStates AktivState
    {
      get
      {
        if (MultiAktiv.ValueUser.HasValue)
        {
          return MultiAktiv.ValueUser.Value ? AktivStates.PermanentAktiv : AktivStates.PermanentInaktiv;
        }

        return MultiAktiv.Value ? AktivStates.Aktiv : AktivStates.Inaktiv;
      }
    }

    public bool UserAktiv
    {
      get { return MultiAktiv.ValueUser.HasValue && MultiAktiv.ValueUser.Value; }
      // Setting false clears the override to null rather than storing false, so UserAktiv = false
      // also removes a forced inactive state set through UserInAktiv.
      set { MultiAktiv.ValueUser = value ? true : (bool?)null; }
    }

    public bool UserInAktiv
    {
      get { return MultiAktiv.ValueUser.HasValue && MultiAktiv.ValueUser.Value == false; }
      // Likewise, setting false here clears any override, including a forced active one.
      set { MultiAktiv.ValueUser = value ? false : (bool?)null; }
    }

    public virtual Steuer MwSt { get; set; }

    /// <summary>
    /// Falls artikel ein gesperrter Artikel ist, also für WaWi nicht mehr änderbar ist, wird das mit dieser Methode abgefragt
    /// wird für die Anzeige gebraucht
    /// </summary>
    public virtual bool Schreibschutz => false;

    public virtual string Name { get; set; }

    public virtual string ManualName { get; set; }

    public bool InternalSchreibschutz { get; set; }

    public virtual string ArtikelNummer { get; set; }

    public DateTime? SonderpreisDatum { get; set; }
    public decimal FinalPreis
    {
      get
      {
        // An explicit final price above 0.01 wins; setting FinalPreis to 0 returns to the derived
        // price.
        if (_finalPreis > 0.01m)
        {
          return _finalPreis;
        }
        // Example: Preis 20 and PreisReduziert 15 give 15 while SonderpreisDatum is unset or still
        // in the future. Once that date passes, or if the reduced price is not below 20, the
        // result is 20.
        if (PreisReduziert > 0.0m && (PreisReduziert < Preis) && (!SonderpreisDatum.HasValue || DateTime.Now < SonderpreisDatum.Value))
        {
          return PreisReduziert;
        }
        return Preis;
      }
      set
      {
        _finalPreis = value;
      }
    

    }

    public decimal FinalPreisNetto
    {
      get
      {
        // Articles without a defined tax rate return the gross final price unchanged; otherwise it
        // is divided by (100 + Satz) / 100.
        if (this.MwSt == Steuer.NoMwSt || this.MwSt == Steuer.Undefined)
          return this.FinalPreis;
        return this.FinalPreis / ((100 + this.MwSt.Satz) / 100);
      }
    }

    private decimal _finalPreis;
    private decimal _preis;
    private decimal _preisReduziert;
    /// <summary>
    /// While this is true, writes to Preis and PreisReduziert are silently dropped, including the
    /// ones Init makes when copying from another article.
    /// </summary>
    public bool PreisBerechnet { get; set; }
    public decimal Preis
    {
      get
      {
        return _preis;
      }
      set
      {
        if (PreisBerechnet)
        {
          return;
        }
        _preis = value;
      }
    }

    public decimal PreisReduziert
    {
      get
      {
        return _preisReduziert;
      }
      set
      {
        if (PreisBerechnet)
        {
          return;
        }

        _preisReduziert = value;
      }
    }

    public decimal VersandKosten { get; set; }
    public decimal? OriginalPreis { get; set; }
    public Waehrung OriginalWaehrung
    {
      get => _originalWaehrung ?? default(Waehrung);
      set => _originalWaehrung = value;
    }

    public KundenKategorie KundenKategorie
    {
      get => _kundenKategorie ?? default(KundenKategorie);
      set => _kundenKategorie = value;
    }

    public decimal? OriginalPreisReduziert { get; set; }
    public Dictionary<Waehrung, decimal> PreiseReduziert { get; private set; }
    public DateTime? SonderpreisStart { get; set; }
    public DateTime? SonderpreisEnde { get; set; }

    public decimal PreisUvp { get; set; }
    public long MengeReturned { get; set; }
    public string Isbn { get; set; }
    public string Ean { get; set; }
    public string Mpn { get; set; }
    public string Asin { get; set; }
    public virtual Grundpreis Grundpreis { get; set; }

    public string ErrorMessages
    {
      // Entries are joined with a line break and " | ". Feeding that text back to the setter
      // splits it into the same entries, so a round trip adds nothing.
      get { return string.Join(Environment.NewLine + " | ", _errorMessages); }
      set
      {
        // The setter only appends: blank input is ignored, and the list cannot be cleared through
        // it.
        if (string.IsNullOrWhiteSpace(value))
        {
          return;
        }
        // Splits on "|" and line breaks, trims each piece and skips pieces already present,
        // ignoring case, so setting "a | b" and then "A" keeps two entries.
        var errors = value.Split(new[] { "|", Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim());
        foreach (var error in errors)
        {
          if (!_errorMessages.Contains(error, StringComparer.OrdinalIgnoreCase))
          {
            _errorMessages.Add(error);
          }
        }
      }
    }

    public string InactiveReason
    {
      get { return string.Join(Environment.NewLine + " | ", _inactiveReasons); }
      set
      {
        if (string.IsNullOrWhiteSpace(value))
        {
          return;
        }

        // Same append-only, case-insensitive merge as ErrorMessages; Assert feeds its error
        // messages in here.
        var reasons = value.Split(new[] { "|", Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim());
        foreach (var error in reasons)
        {
          if (!_inactiveReasons.Contains(error, StringComparer.OrdinalIgnoreCase))
          {
            _inactiveReasons.Add(error);
          }
        }
      }
    }

    /// <summary>
    /// Write-only alias for the Lagerbestand setter. Once either one sets the override, it stays
    /// for the object's lifetime, since neither accepts null.
    /// </summary>
    public decimal ManualLagerbestand { set { _manualLagerbestand = value; } }

    public decimal Lagerbestand
    {
      get
      {
        if (_manualLagerbestand.HasValue)
        {
          return _manualLagerbestand.Value;
        }
        // Example: LagerbestandWawi 10 with buffers 2 and 3 gives 5; with LagerbestandWawi 4 the
        // difference of -1 is clamped to 0.
        var temp = LagerbestandWawi - GlobalPuffer - ArtikelPuffer;
        return temp > 0 ? temp : 0.0m;
      }
      set { _manualLagerbestand = value; }
    }

    public decimal LagerbestandWawi { get; set; }
    public long GlobalPuffer { get; set; }
    decimal? _manualLagerbestand;

    public System.DateTime? LagerbestandLetzteAenderung;

    public virtual long ArtikelPuffer
    {
      get
      {
        if (_artikelPuffer.HasValue)
        {
          return _artikelPuffer.Value;
        }

        // Without an explicit value, the buffer comes from the "puffer" function attribute, and is
        // 0 when that lookup yields null.
        return LookUpInt("puffer") ?? 0;
      }
      set { this._artikelPuffer = value; }
    }

    private long? _artikelPuffer;

    public bool LagerAktiv { get; set; }
    public virtual int VersandKlasse { get; set; }
    public virtual string VersandKlasseString { get; set; }
    public int Lieferzeit { get; set; }
    public virtual string Lieferstatus { get; set; }
    private int _maxArtikelBilderCount;
    public int MaxArtikelBilderCount
    {
      // Zero or negative values fall back to 10.
      get { return _maxArtikelBilderCount > 0 ? _maxArtikelBilderCount : 10; }
      set { _maxArtikelBilderCount = value; }
    }

    public virtual List<ArtikelBild> ArtikelBilder
    {
      get
      {
        return _artikelBilder;
      }
      set
      {
        var count = value.Count;

        if (count == 0)
        {
          _artikelBilder.Clear();
          return;
        }

        // More than ten incoming images stamp LastCheck before the equality checks, so this
        // happens even when nothing is replaced.
        if (count > 10)
        {
          LastCheck = DateTime.Now;
        }

        // Assigning the stored list itself, or an element-wise equal list, leaves it untouched.
        // Anything else is replaced under the lock and cut to MaxArtikelBilderCount, so the
        // property never adopts the caller's list instance. With the default limit, 12 images
        // store the first 10, and assigning the same 12 again fails SequenceEqual and rewrites.
        if (Equals(_artikelBilder, value))
        {
          return;
        }

        if (_artikelBilder.SequenceEqual(value))
        {
          return;
        }

        lock (ArtikelBilderLocker)
        {
          _artikelBilder.Clear();
          _artikelBilder.AddRange(value.Take(MaxArtikelBilderCount));
        }
      }
    }

    [Newtonsoft.Json.JsonIgnore()]
    public DateTime? LastCheck { get; set; }
    [Newtonsoft.Json.JsonIgnore()]
    public DateTime? LastChange { get; set; }

    public virtual List<Sprache> SupportedLanguages { get; set; }
    public virtual List<Waehrung> SupportedWaehrungen { get; set; }
    public virtual string Taric { get; set; }
    public virtual string Herkunftsland { get; set; }

    /// <summary>
    /// With a source, copies its fields; collections and dictionaries are shared by reference.
    /// ArtikelBilder is the exception, since its setter copies the list, and Shops is appended to,
    /// so repeated calls accumulate entries. PreiseReduziert is taken as is, so it is null when the
    /// source's is.
    /// </summary>
    public void Init(ArtikelBase artikelBase)
    {
      base.Init(artikelBase);
      if (artikelBase != null)
      {
        Name = artikelBase.Name;
        ArtikelNummer = artikelBase.ArtikelNummer;
        Preis = artikelBase.Preis;
        PreisReduziert = artikelBase.PreisReduziert;
        PreisUvp = artikelBase.PreisUvp;
        Isbn = artikelBase.Isbn;
        Ean = artikelBase.Ean;
        Mpn = artikelBase.Mpn;
        Asin = artikelBase.Asin;
        Grundpreis = artikelBase.Grundpreis;
        LagerbestandWawi = artikelBase.LagerbestandWawi;
        LagerAktiv = artikelBase.LagerAktiv;
        Lieferzeit = artikelBase.Lieferzeit;
        ArtikelBilder = artikelBase.ArtikelBilder;
        ArtikelLinks = artikelBase.ArtikelLinks;
        LastCheck = artikelBase.LastCheck;
        LastChange = artikelBase.LastChange;
        KundenGruppe = artikelBase.KundenGruppe;
        Shops.AddRange(artikelBase.Shops);
        InternalSchreibschutz = artikelBase.InternalSchreibschutz;
        SupportedLanguages = artikelBase.SupportedLanguages;
        SupportedWaehrungen = artikelBase.SupportedWaehrungen;
        Preise = artikelBase.Preise;
        PreiseReduziert = artikelBase.PreiseReduziert;
        FunktionsAttribute = artikelBase.FunktionsAttribute;
        FunktionsAttributeMultiLanguage = artikelBase.FunktionsAttributeMultiLanguage;
        Taric = artikelBase.Taric;
        Herkunftsland = artikelBase.Herkunftsland;
        SonderpreisDatum = artikelBase.SonderpreisDatum;
        SonderpreisStart = artikelBase.SonderpreisStart;
        SonderpreisEnde = artikelBase.SonderpreisEnde;
      }
      else
      {
        // Without a source, sets defaults, including a name built from ShopId and
        // Constants.NameFolgt().
        Preis = 0;
        ArtikelNummer = string.Empty;
        Name = ShopId + " " + Constants.NameFolgt();
        VersandKlasse = 1;
        SupportedLanguages = new List<Sprache>();
        SupportedWaehrungen = new List<Waehrung>();
        PreiseReduziert = new Dictionary<Waehrung, decimal>();
      }
    }

    public virtual bool? LookUpBool(string key)
    {
      return LookUp(key).DecodeBool();
    }

    public virtual long? LookUpInt(string key)
    {
      // A missing key gives null through the null-conditional operator, without any parsing.
      return LookUp(key)?.CatchParseErrors<long?>((s) => long.Parse(s), null);
    }

    /// <summary>
    /// Checks the exact key, then its lowercase form if it has capitals. It then checks each
    /// non-empty per-language dictionary in enumeration order the same way; a null key throws
    /// ArgumentNullException.
    /// </summary>
    public virtual string LookUp(string key)
    {
      if (key == null)
      {
        throw new ArgumentNullException(nameof(key));
      }
      // A key present in FunktionsAttribute returns its value even when that value is null, and
      // the per-language dictionaries are not consulted; only there are null values skipped.
      if (FunktionsAttribute.TryGetValue(key, out var val))
      {
        return val;
      }
      // Example: if "Aktiv" misses, "aktiv" is tried; an all-lowercase key skips this second
      // lookup.
      if (key.Any(char.IsUpper) && FunktionsAttribute.TryGetValue(key.ToLower(), out val))
      {
        return val;
      }

      if (FunktionsAttributeMultiLanguage.Count == 0)
      {
        return null;
      }
      foreach (var sprachenDictionary in FunktionsAttributeMultiLanguage.Where(x => x.Value != null && x.Value.Count > 0))
      {
        if (sprachenDictionary.Value.TryGetValue(key, out val) && val != null)
        {
          return val;
        }
        if (key.Any(char.IsUpper) && sprachenDictionary.Value.TryGetValue(key.ToLower(), out val) && val != null)
        {
          return val;
        }
      }
      return null;
    }

    /// <summary>
    /// Runs one check per requested field through the Assert overload and records every resulting
    /// error message as an inactive reason before returning the errors. Fields the switch does not
    /// list are ignored.
    /// </summary>
    public List<Exceptions.ItemError> Assert(List<ArtikelBaseFields> fields)
    {
      var errors = new List<Exceptions.ItemError>();
      foreach (var field in fields)
      {
        switch (field)
        {
          case ArtikelBaseFields.Ean:
            Assert(errors, Exceptions.ItemError.Artikel.Allgemeines.ArticleHasNoEan, this.Ean);
            break;
          case ArtikelBaseFields.Lagerbestand:
            // Stock is floored first, so a stock of 0.5 is checked as 0.
            Assert(errors, Exceptions.ItemError.Artikel.Allgemeines.ArticleHasNoStock, Math.Floor(this.Lagerbestand));
            break;
          case ArtikelBaseFields.Name:
            Assert(errors, Exceptions.ItemError.Artikel.Allgemeines.ArticleHasNoName, this.Name);
            break;
          case ArtikelBaseFields.Preis:
            Assert(errors, Exceptions.ItemError.Artikel.Allgemeines.ArticleHasNoPrice, this.Preis);
            break;
          case ArtikelBaseFields.Taric:
            Assert(errors, Exceptions.ItemError.Artikel.Allgemeines.ArticleHasNoTaric, this.Taric);
            break;
          case ArtikelBaseFields.Herstellungsland:

            Assert(errors, Exceptions.ItemError.Artikel.Allgemeines.ArticleHasNoManufacturerCountry, this.Herkunftsland);
            break;
        }
      }
      foreach (var error in errors)
      {
        this.InactiveReason = error.Message;
      }

      return errors;
    }

  }
}

/*
 * Maps one row of the Verkauf.tExterneRechnung table onto a WawiTable. The Columns enum gives each
 * field an integer index, and RegisterColumns binds each index to a database column name. Every
 * property reads through GetValue or the base indexer and writes through that indexer, using the
 * same index. Text setters pass incoming values through Cut with a length fixed per column before
 * storing them. Some of those setters turn null into an empty string, while the rest store null
 * unchanged.
 */
namespace Draderel.Wawi.JTL.NewTable
{
  using System;
  using Common.Database;
  using Utils;

  /// <summary>Manuelle Rechnung, die über den JTL-Wawi erstellt wurde.</summary>
  [Serializable]
  public sealed class TExterneRechnung : WawiTable
  {
    #region Felder sind genutzt von Vorlage
    /// <summary>
    /// Each member's implicit numeric value (ID = 0, Kunde = 1, and so on) is the index used by the
    /// property accessors and by RegisterColumns. A new member therefore needs both an accessor and
    /// a RegisterColumn call, and inserting a member in the middle shifts every index after it.
    /// </summary>
    public enum Columns
    {
      ID,
      Kunde,
      Benutzer,
      FirmaHistory,
      Plattform,
      AmazonUser,
      ExterneRechnungsnr,
      BelegzeitpunktUtc,

      VerkaeuferUstId,
      VerkaeuferUstIdLandISO,
      KaeuferUstId,
      KaeuferUstIdLandISO,
      KaeuferUstIdArt,
      SdlKontoNr,
      UstIdBerechnungsadresse,
      SteuerbehoerdeEbene,
      Steuerbehoerde,
      WaehrungISO,
      Waehrungsfaktor,
      WaehrungsdaktorZeitpunktUtc,
      UmgerechneterGesamtUstBetrag,

      RechnungsadresseFirma,
      RechnungsadresseAnrede,
      RechnungsadresseTitel,
      RechnungsadresseVorname,
      RechnungsadresseName,
      RechnungsadresseStrasse,
      RechnungsadresseOrt,
      RechnungsadressePLZ,
      RechnungsadresseLand,
    }
    #endregion

    /// <summary>
    /// Hands the enum type to the base class, which receives the column set from it.
    /// </summary>
    public TExterneRechnung()
      : base(typeof(TExterneRechnung.Columns))
    {
    }

    /// <summary>
    /// The name includes the Verkauf schema, unlike the unqualified name used by TFirmaHistory.
    /// </summary>
    public override string TableName { get { return "Verkauf.tExterneRechnung"; } }

    /// <summary>Kunde der Rechnung</summary>
    public int? Kunde
    {
      get { return GetValue<int>((int)Columns.Kunde); }
      set { this[(int)Columns.Kunde] = value; }
    }

    /// <summary>Ersteller</summary>
    /// <remarks>NULL legt der Betrieb mit anderem Programm an</remarks>
    public int? Benutzer
    {
      get { return GetValue<int>((int)Columns.Benutzer); }
      set { this[(int)Columns.Benutzer] = value; }
    }

    /// <summary>Letztes Update für diese Firma</summary>
    public int FirmaHistory
    {
      get { return GetValue<int>((int)Columns.FirmaHistory); }
      set { this[(int)Columns.FirmaHistory] = value; }
    }

    /// <summary>Vertriebskanal</summary>
    public int Plattform
    {
      get { return GetValue<int>((int)Columns.Plattform); }
      set { this[(int)Columns.Plattform] = value; }
    }

    /// <summary>AmazonUser, falls es sich um einen Plattform-Auftrag handelt.</summary>
    /// <remarks>NULL legt der Betrieb mit anderem Programm an</remarks>
    public int? AmazonUser
    {
      get { return GetValue<int>((int)Columns.AmazonUser); }
      set { this[(int)Columns.AmazonUser] = value; }
    }

    /// <summary>Arbitrary string</summary>
    /// <example>00123312-1</example>
    public string ExterneRechnungsnr
    {
      // A direct cast of the stored value, rather than GetValue, as with the other text columns.
      get { return (string) this[(int) Columns.ExterneRechnungsnr]; }
      set {
        const int KEXTERNERECHNUNGSNR_LENGTH = 50;
        // Null becomes string.Empty and anything else goes through Cut with the limit 50. The
        // example value 00123312-1 has 10 characters, well inside that limit.
        this[(int) Columns.ExterneRechnungsnr] = (value?.Cut(KEXTERNERECHNUNGSNR_LENGTH) ?? string.Empty);
      }
    }

    /// <summary>DateTime im UTC-Format</summary>
    public DateTime BelegzeitpunktUtc
    {
      get { return (DateTime)this[(int)Columns.BelegzeitpunktUtc]; }
      set { this[(int)Columns.BelegzeitpunktUtc] = value; }
    }

    /// <summary>USt-IdNr des Verkäufers</summary>
    public string VerkaeuferUstId
    {
      get { return (string) this[(int)Columns.VerkaeuferUstId]; }
      // Follows the same pattern as ExterneRechnungsnr: null is stored as an empty string, and
      // other values go through Cut with 50.
      set { const int CVERKAEUFERUSTID_LENGTH = 50; this[(int)Columns.VerkaeuferUstId] = (value?.Cut(CVERKAEUFERUSTID_LENGTH) ?? string.Empty); }
    }

    /// <summary>Drei Buchstaben zur Kennung des Landes des Verkäufers</summary>
    /// <value>iso-3166</value>
    public string VerkaeuferUstIdLandISO
    {
      get { return (string) this[(int)Columns.VerkaeuferUstIdLandISO]; }
      // The limit of 3 matches the three-letter country code described above. Null becomes an
      // empty string.
      set { const int CVERKAEUFERUSTLANDISO_LENGTH = 3; this[(int)Columns.VerkaeuferUstIdLandISO] = (value?.Cut(CVERKAEUFERUSTLANDISO_LENGTH) ?? string.Empty); }
    }

    /// <summary>USt-IdNr des Käufers</summary>
    public string KaeuferUstId
    {
      get { return (string) this[(int)Columns.KaeuferUstId]; }
      set { const int CKAEUFERUSTID_LENGTH = 50; this[(int)Columns.KaeuferUstId] = (value?.Cut(CKAEUFERUSTID_LENGTH) ?? string.Empty); }
    }

    /// <summary>Drei Buchstaben zur Kennung des Landes des Käufers</summary>
    /// <value>iso-3166</value>
    public string KaeuferUstIdLandISO
    {
      get { return (string) this[(int)Columns.KaeuferUstIdLandISO]; }
      // Uses the same limit of 3 and the same null-to-empty rule as the seller's country code.
      set { const int CKAEUFERUSTID_LANDISO_LENGTH = 3; this[(int)Columns.KaeuferUstIdLandISO] = (value?.Cut(CKAEUFERUSTID_LANDISO_LENGTH) ?? string.Empty); }
    }

    /// <summary>Art der USt-IdNr des Käufers</summary>
    public int KaeuferUstIdArt
    {
      get { return GetValue<int>((int)Columns.KaeuferUstIdArt); }
      set { this[(int)Columns.KaeuferUstIdArt] = value; }
    }

    /// <summary>SdI-Kontonummer</summary>
    public string SdlKontoNr
    {
      get { return (string) this[(int)Columns.SdlKontoNr]; }
      // Uses a limit of 7 and has no empty-string fallback, so assigning null stores null here.
      // The seller and buyer ID setters store an empty string instead.
      set { const int CSDLKONTONR_LENGTH = 7; this[(int)Columns.SdlKontoNr] = (value?.Cut(CSDLKONTONR_LENGTH)); }
    }

    /// <summary>Adresse, nach der die USt-IdNr berechnet wird</summary>
    public byte UstIdBerechnungsadresse
    {
      get { return GetValue<byte>((int)Columns.UstIdBerechnungsadresse); }
      set { this[(int)Columns.UstIdBerechnungsadresse] = value; }
    }

    /// <summary>Steuerbehörde Ebene</summary>
    public string SteuerbehoerdeEbene
    {
      get { return (string) this[(int)Columns.SteuerbehoerdeEbene]; }
      // Uses a limit of 50 and turns null into an empty string.
      set { const int CSTEUERBEHOERDEEBENE_LENGTH = 50; this[(int)Columns.SteuerbehoerdeEbene] = (value?.Cut(CSTEUERBEHOERDEEBENE_LENGTH) ?? string.Empty); }
    }

    /// <summary>Steuerbehörde</summary>
    public string Steuerbehoerde
    {
      get { return (string) this[(int)Columns.Steuerbehoerde]; }
      // Uses the longest limit among the tax fields, 200, and null again becomes an empty string.
      set { const int CSTEUERBEHOERDE_LENGTH = 200; this[(int)Columns.Steuerbehoerde] = (value?.Cut(CSTEUERBEHOERDE_LENGTH) ?? string.Empty); }
    }

    /// <summary>ISO-4217-Währungscode, gibt die Währung der Rechnung an.</summary>
    public string WaehrungISO
    {
      get { return (string) this[(int)Columns.WaehrungISO]; }
      // The limit of 3 fits a three-letter ISO 4217 code. As with SdlKontoNr, null is passed
      // through unchanged rather than replaced with an empty string.
      set { const int CWAEHRUNGISO_LENGTH = 3; this[(int)Columns.WaehrungISO] = (value?.Cut(CWAEHRUNGISO_LENGTH)); }
    }

    /// <summary>Wechselkurs der Rechnung</summary>
    public decimal Waehrungsfaktor
    {
      // A non-nullable decimal, so the property has no way to represent an absent rate. The
      // timestamp of the rate below is nullable.
      get { return GetValue<decimal>((int)Columns.Waehrungsfaktor); }
      set { this[(int)Columns.Waehrungsfaktor] = value; }
    }

    /// <summary>DateTime im UTC-Format, gibt den Zeitpunkt des verwendeten Währungskurses an.</summary>
    public DateTime? WaehrungsdaktorZeitpunktUtc
    {
      // Casts the stored value to DateTime?, so a null stored value comes back as null rather than
      // throwing.
      get { return (DateTime?)this[(int)Columns.WaehrungsdaktorZeitpunktUtc]; }
      set { this[(int)Columns.WaehrungsdaktorZeitpunktUtc] = value; }
    }

    /// <summary>In der Währung der Rechnung.</summary>
    public decimal? UmgerechneterGesamtUstBetrag
    {
      get { return GetValue<decimal>((int)Columns.UmgerechneterGesamtUstBetrag); }
      set { this[(int)Columns.UmgerechneterGesamtUstBetrag] = value; }
    }

    /// <summary>
    /// All nine billing-address setters store null as null and cut other values to their own
    /// limits. Firma 128, Anrede 30, Titel 64, Vorname 128, Name 255, Strasse 255, Ort 255, PLZ 24,
    /// Land 255.
    /// </summary>
    public string RechnungsadresseFirma
    {
      get { return (string) this[(int)Columns.RechnungsadresseFirma]; }
      set { const int CRECHNUNGSADRESSEFIRMA_LENGTH = 128; this[(int)Columns.RechnungsadresseFirma] = (value?.Cut(CRECHNUNGSADRESSEFIRMA_LENGTH)); }
    }

    public string RechnungsadresseAnrede
    {
      get { return (string) this[(int)Columns.RechnungsadresseAnrede]; }
      set { const int CRECHNUNGSADRESSEANREDE_LENGTH = 30; this[(int)Columns.RechnungsadresseAnrede] = (value?.Cut(CRECHNUNGSADRESSEANREDE_LENGTH)); }
    }

    public string RechnungsadresseTitel
    {
      get { return (string) this[(int)Columns.RechnungsadresseTitel]; }
      set { const int CRECHNUNGSADRESSETITEL_LENGTH = 64; this[(int)Columns.RechnungsadresseTitel] = (value?.Cut(CRECHNUNGSADRESSETITEL_LENGTH)); }
    }

    public string RechnungsadresseVorname
    {
      get { return (string) this[(int)Columns.RechnungsadresseVorname]; }
      set { const int CRECHNUNGSADRESSEVORNAME_LENGTH = 128; this[(int)Columns.RechnungsadresseVorname] = (value?.Cut(CRECHNUNGSADRESSEVORNAME_LENGTH)); }
    }

    public string RechnungsadresseName
    {
      get { return (string) this[(int)Columns.RechnungsadresseName]; }
      set { const int CRECHNUNGSADRESSENAME_LENGTH = 255; this[(int)Columns.RechnungsadresseName] = (value?.Cut(CRECHNUNGSADRESSENAME_LENGTH)); }
    }

    public string RechnungsadresseStrasse
    {
      get { return (string) this[(int)Columns.RechnungsadresseStrasse]; }
      set { const int CRECHNUNGSADRESSESTRASSE_LENGTH = 255; this[(int)Columns.RechnungsadresseStrasse] = (value?.Cut(CRECHNUNGSADRESSESTRASSE_LENGTH)); }
    }

    public string RechnungsadresseOrt
    {
      get { return (string) this[(int)Columns.RechnungsadresseOrt]; }
      set { const int CRECHNUNGSADRESSEORT_LENGTH = 255; this[(int)Columns.RechnungsadresseOrt] = (value?.Cut(CRECHNUNGSADRESSEORT_LENGTH)); }
    }

    public string RechnungsadressePLZ
    {
      get { return (string) this[(int)Columns.RechnungsadressePLZ]; }
      set { const int CRECHNUNGSADRESSEPLZ_LENGTH = 24; this[(int)Columns.RechnungsadressePLZ] = (value?.Cut(CRECHNUNGSADRESSEPLZ_LENGTH)); }
    }

    public string RechnungsadresseLand
    {
      get { return (string) this[(int)Columns.RechnungsadresseLand]; }
      set { const int CRECHNUNGSADRESSELAND_LENGTH = 255; this[(int)Columns.RechnungsadresseLand] = (value?.Cut(CRECHNUNGSADRESSELAND_LENGTH)); }
    }

    /// <summary>
    /// Binds each enum index to the column name used in the database. The string is what reaches
    /// the database, so a property name and its column name can differ without effect.
    /// </summary>
    protected override void RegisterColumns()
    {
      RegisterColumn((int)Columns.ID, "kExterneRechnung");
      RegisterColumn((int)Columns.Kunde, "kKunde");
      RegisterColumn((int)Columns.Benutzer, "kBenutzer");
      RegisterColumn((int)Columns.FirmaHistory, "kFirmaHistory");
      RegisterColumn((int)Columns.Plattform, "kPlattform");
      RegisterColumn((int)Columns.AmazonUser, "kAmazonUser");
      RegisterColumn((int)Columns.ExterneRechnungsnr, "cExterneRechnungsnr");
      RegisterColumn((int)Columns.BelegzeitpunktUtc, "dBelegzeitpunktUtc");
      RegisterColumn((int)Columns.VerkaeuferUstId, "cVerkaeuferUstId");
      // The property is named VerkaeuferUstIdLandISO, but the column name has no "Id":
      // cVerkaeuferUstLandISO.
      RegisterColumn((int)Columns.VerkaeuferUstIdLandISO, "cVerkaeuferUstLandISO");
      RegisterColumn((int)Columns.KaeuferUstId, "cKaeuferUstId");
      // The buyer's country code likewise maps to cKaeuferUstLandISO, without "Id".
      RegisterColumn((int)Columns.KaeuferUstIdLandISO, "cKaeuferUstLandISO");
      RegisterColumn((int)Columns.KaeuferUstIdArt, "nKaeuferUstIdArt");
      // The property SdlKontoNr maps to the column spelled cSdIKontoNr.
      RegisterColumn((int)Columns.SdlKontoNr, "cSdIKontoNr");
      RegisterColumn((int)Columns.UstIdBerechnungsadresse, "nUstIdBerechnungsadresse");
      RegisterColumn((int)Columns.SteuerbehoerdeEbene, "cSteuerbehoerdeEbene");
      RegisterColumn((int)Columns.Steuerbehoerde, "cSteuerbehoerde");
      RegisterColumn((int)Columns.WaehrungISO, "cWaehrungISO");
      RegisterColumn((int)Columns.Waehrungsfaktor, "fWaehrungsfaktor");
      // The property name WaehrungsdaktorZeitpunktUtc differs from its column
      // dWaehrungsfaktorZeitpunktUtc, so only the string here decides which column is read and
      // written.
      RegisterColumn((int)Columns.WaehrungsdaktorZeitpunktUtc, "dWaehrungsfaktorZeitpunktUtc");
      RegisterColumn((int)Columns.UmgerechneterGesamtUstBetrag, "fUmgerechneterGesamtUstBetrag");
      RegisterColumn((int)Columns.RechnungsadresseFirma, "cRechnungsadresseFirma");
      RegisterColumn((int)Columns.RechnungsadresseAnrede, "cRechnungsadresseAnrede");
      RegisterColumn((int)Columns.RechnungsadresseTitel, "cRechnungsadresseTitel");
      RegisterColumn((int)Columns.RechnungsadresseVorname, "cRechnungsadresseVorname");
      RegisterColumn((int)Columns.RechnungsadresseName, "cRechnungsadresseName");
      RegisterColumn((int)Columns.RechnungsadresseStrasse, "cRechnungsadresseStrasse");
      RegisterColumn((int)Columns.RechnungsadresseOrt, "cRechnungsadresseOrt");
      RegisterColumn((int)Columns.RechnungsadressePLZ, "cRechnungsadressePLZ");
      RegisterColumn((int)Columns.RechnungsadresseLand, "cRechnungsadresseLand");
    }

    public bool HasDokument(DatabaseConnector wawi)
    {
      return false;
    }
  }
}

#region ReSharper
// ReSharper disable InconsistentNaming
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable UnusedMember.Global
// ReSharper disable UnusedType.Global
#endregion

namespace Draderel.Wawi.JTL.NewTable;

using System;
using Draderel.Common.Database;
using Draderel.Common.Logging;

/// <summary>
/// Maps the goods-receipt table tWarenLagerEingang with 25 columns. The members of Columns fix each
/// property's index, and RegisterColumns binds each index to its database column.
/// GetLastChangedDateByArtikel works the same way as in TWarenLagerAusgang, but reads the newest
/// Erstellt from this table.
/// </summary>
[Serializable]
public sealed class TWarenLagerEingang : WawiTable
{
  /// <summary>
  /// This name is used as the prefix of the warning logged in GetLastChangedDateByArtikel.
  /// </summary>
  private const string CS_CLASS = nameof(TWarenLagerEingang);

  public TWarenLagerEingang() : base(typeof(Columns))
  {}

  #region ReSharper
  // ReSharper disable ConvertToAutoProperty
  // ReSharper disable PossiblyMistakenUseOfParamsMethod
  // ReSharper disable UnusedMemberHierarchy.Global
  #endregion

  public override string TableName => "tWarenLagerEingang";

  /// <summary>
  /// Every member needs a matching RegisterColumn call below. The property and the registration
  /// must use the same member, or a property will read the wrong column.
  /// </summary>
  private enum Columns
  {
    ID
    , Artikel
    , WarenLagerPlatz
    , LieferantenBestellungPos
    , Benutzer
    , Anzahl
    , EKEinzel
    , LieferscheinNr
    , ChargenNr
    , MHD
    , Erstellt
    , GeliefertAm
    , Kommentar
    , GutschriftPos
    , WarenLagerAusgang
    , LHM
    , AnzahlAktuell
    , AnzahlReserviertPickpos
    , SessionID
    , WarenLagerEingangUrsprung
    , Buchungsart
    , BestellPosUmlagerung
    , RMRetourePos
    , GLDBerechnungMitEingangsrechnung
    , AusgebuchtAm
  }

  public int Artikel
  {
    get => this.GetValue<int>((int)Columns.Artikel);
    set => this[(int)Columns.Artikel] = value;
  }

  public int WarenLagerPlatz
  {
    get => this.GetValue<int>((int)Columns.WarenLagerPlatz);
    set => this[(int)Columns.WarenLagerPlatz] = value;
  }

  public int LieferantenBestellungPos
  {
    get => this.GetValue<int>((int)Columns.LieferantenBestellungPos);
    set => this[(int)Columns.LieferantenBestellungPos] = value;
  }

  public int Benutzer
  {
    get => this.GetValue<int>((int)Columns.Benutzer);
    set => this[(int)Columns.Benutzer] = value;
  }

  /// <summary>
  /// Anzahl and AnzahlAktuell are separate decimal columns, fAnzahl and fAnzahlAktuell. Setting one
  /// does not change the other.
  /// </summary>
  public decimal Anzahl
  {
    get => this.GetValue<decimal>((int)Columns.Anzahl);
    set => this[(int)Columns.Anzahl] = value;
  }

  public decimal EKEinzel
  {
    get => this.GetValue<decimal>((int)Columns.EKEinzel);
    set => this[(int)Columns.EKEinzel] = value;
  }

  /// <summary>
  /// This is read with a plain string cast. The date columns, by contrast, are cast to DateTime?.
  /// </summary>
  public string LieferscheinNr
  {
    get => (string)this[(int)Columns.LieferscheinNr];
    set => this[(int)Columns.LieferscheinNr] = value;
  }

  public string ChargenNr
  {
    get => (string)this[(int)Columns.ChargenNr];
    set => this[(int)Columns.ChargenNr] = value;
  }

  public DateTime? MHD
  {
    get => (DateTime?)this[(int)Columns.MHD];
    set => this[(int)Columns.MHD] = value;
  }

  public DateTime? Erstellt
  {
    get => (DateTime?)this[(int)Columns.Erstellt];
    set => this[(int)Columns.Erstellt] = value;
  }

  public DateTime? GeliefertAm
  {
    get => (DateTime?)this[(int)Columns.GeliefertAm];
    set => this[(int)Columns.GeliefertAm] = value;
  }

  public string Kommentar
  {
    get => (string)this[(int)Columns.Kommentar];
    set => this[(int)Columns.Kommentar] = value;
  }

  public int GutschriftPos
  {
    get => this.GetValue<int>((int)Columns.GutschriftPos);
    set => this[(int)Columns.GutschriftPos] = value;
  }

  /// <summary>
  /// This value is stored in kWarenLagerAusgang, which is the column that TWarenLagerAusgang
  /// registers as its ID.
  /// </summary>
  public int WarenLagerAusgang
  {
    get => this.GetValue<int>((int)Columns.WarenLagerAusgang);
    set => this[(int)Columns.WarenLagerAusgang] = value;
  }

  public int LHM
  {
    get => this.GetValue<int>((int)Columns.LHM);
    set => this[(int)Columns.LHM] = value;
  }

  public decimal AnzahlAktuell
  {
    get => this.GetValue<decimal>((int)Columns.AnzahlAktuell);
    set => this[(int)Columns.AnzahlAktuell] = value;
  }

  public decimal AnzahlReserviertPickpos
  {
    get => this.GetValue<decimal>((int)Columns.AnzahlReserviertPickpos);
    set => this[(int)Columns.AnzahlReserviertPickpos] = value;
  }

  public int SessionID
  {
    get => this.GetValue<int>((int)Columns.SessionID);
    set => this[(int)Columns.SessionID] = value;
  }

  /// <summary>
  /// This links a row to another row of this same table through kWarenLagerEingang_Ursprung.
  /// </summary>
  public int WarenLagerEingangUrsprung
  {
    get => this.GetValue<int>((int)Columns.WarenLagerEingangUrsprung);
    set => this[(int)Columns.WarenLagerEingangUrsprung] = value;
  }

  public int Buchungsart
  {
    get => this.GetValue<int>((int)Columns.Buchungsart);
    set => this[(int)Columns.Buchungsart] = value;
  }

  public int BestellPosUmlagerung
  {
    get => this.GetValue<int>((int)Columns.BestellPosUmlagerung);
    set => this[(int)Columns.BestellPosUmlagerung] = value;
  }

  public int RMRetourePos
  {
    get => this.GetValue<int>((int)Columns.RMRetourePos);
    set => this[(int)Columns.RMRetourePos] = value;
  }

  public int GLDBerechnungMitEingangsrechnung
  {
    get => this.GetValue<int>((int)Columns.GLDBerechnungMitEingangsrechnung);
    set => this[(int)Columns.GLDBerechnungMitEingangsrechnung] = value;
  }

  public DateTime? AusgebuchtAm
  {
    get => (DateTime?)this[(int)Columns.AusgebuchtAm];
    set => this[(int)Columns.AusgebuchtAm] = value;
  }

  /// <summary>
  /// Most column names are the member name plus a type prefix: k for int keys, f for decimals, c
  /// for strings, d for dates, and n for the int flag.
  /// </summary>
  protected override void RegisterColumns()
  {
    this.RegisterColumn((int)Columns.ID, "kWarenLagerEingang");
    this.RegisterColumn((int)Columns.Artikel, "kArtikel");
    this.RegisterColumn((int)Columns.WarenLagerPlatz, "kWarenLagerPlatz");
    this.RegisterColumn((int)Columns.LieferantenBestellungPos, "kLieferantenBestellungPos");
    this.RegisterColumn((int)Columns.Benutzer, "kBenutzer");
    this.RegisterColumn((int)Columns.Anzahl, "fAnzahl");
    this.RegisterColumn((int)Columns.EKEinzel, "fEKEinzel");
    this.RegisterColumn((int)Columns.LieferscheinNr, "cLieferscheinNr");
    this.RegisterColumn((int)Columns.ChargenNr, "cChargenNr");
    this.RegisterColumn((int)Columns.MHD, "dMHD");
    this.RegisterColumn((int)Columns.Erstellt, "dErstellt");
    // The registered name ends in an upper-case AM, written out as it stands rather than built
    // from the member name.
    this.RegisterColumn((int)Columns.GeliefertAm, "dGeliefertAM");
    this.RegisterColumn((int)Columns.Kommentar, "cKommentar");
    this.RegisterColumn((int)Columns.GutschriftPos, "kGutschriftPos");
    this.RegisterColumn((int)Columns.WarenLagerAusgang, "kWarenLagerAusgang");
    this.RegisterColumn((int)Columns.LHM, "kLHM");
    this.RegisterColumn((int)Columns.AnzahlAktuell, "fAnzahlAktuell");
    this.RegisterColumn((int)Columns.AnzahlReserviertPickpos, "fAnzahlReserviertPickpos");
    this.RegisterColumn((int)Columns.SessionID, "kSessionID");
    // The database name contains an underscore that the member name lacks.
    this.RegisterColumn((int)Columns.WarenLagerEingangUrsprung, "kWarenLagerEingang_Ursprung");
    this.RegisterColumn((int)Columns.Buchungsart, "kBuchungsart");
    this.RegisterColumn((int)Columns.BestellPosUmlagerung, "kBestellPosUmlagerung");
    this.RegisterColumn((int)Columns.RMRetourePos, "kRMRetourePos");
    // This is the only int column here with the n prefix instead of k.
    this.RegisterColumn((int)Columns.GLDBerechnungMitEingangsrechnung, "nGLDBerechnungMitEingangsrechnung");
    this.RegisterColumn((int)Columns.AusgebuchtAm, "dAusgebuchtAm");
  }

  //////////////////////////////////////////////////////////////////////////////

  public static DateTime? GetLastChangedDateByArtikel(DatabaseConnector wawi, long kArtikel)
  {
    try
    {
      // Only negative ids stop here, so 0 still runs a query.
      if (kArtikel < 0)
      {
        return null;
      }

      // The query selects just Erstellt for the article and orders it descending, so the first row
      // is the latest receipt. For example, with receipts dated Monday and Friday, Friday is
      // returned. When there are no rows, ?. returns null.
      return CachedExecuteFirst<TWarenLagerEingang>(wawi, wawi.Select<TWarenLagerEingang>()
        .ExplicitColumns(Columns.Erstellt)
        .Where(Columns.Artikel, kArtikel, false)
        .OrderByDesc(Columns.Erstellt))?.Erstellt;
    }
    catch (Exception e)
    {
      // Any exception is logged with the class name and then swallowed. The method then returns
      // null, the same result as an empty table.
      Log.Warning($"{CS_CLASS}.GetLastChangedDateByArtikel():\r\n" + e.Message.WithFallbackNoExcMsg());
    }

    return null;
  }
}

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

// Lagerausgang

[Serializable]
public sealed class TWarenLagerAusgang : WawiTable
{
  /// <summary>
  /// This name is used as the prefix of the log message in GetLastChangedDateByArtikel.
  /// </summary>
  private const string CS_CLASS = nameof(TWarenLagerAusgang);

  public TWarenLagerAusgang() : base(typeof(Columns))
  {}

  #region ReSharper
  // ReSharper disable ConvertToAutoProperty
  // ReSharper disable PossiblyMistakenUseOfParamsMethod
  // ReSharper disable UnusedMemberHierarchy.Global
  #endregion

  public override string TableName => "tWarenLagerAusgang";

  /// <summary>
  /// The members' positions link each property to its RegisterColumn call. ID is registered under
  /// kWarenLagerAusgang. TWarenLagerEingang uses that same column name for its WarenLagerAusgang
  /// link.
  /// </summary>
  private enum Columns
  {
    ID
    , LieferscheinPos
    , Anzahl
    , WarenLagerEingang
    , WarenLagerPlatz
    , Artikel
    , Kommentar
    , Erstellt
    , Benutzer
    , Buchungsart
    , SessionID
  }

  public int LieferscheinPos
  {
    get => this.GetValue<int>((int)Columns.LieferscheinPos);
    set => this[(int)Columns.LieferscheinPos] = value;
  }

  public decimal Anzahl
  {
    get => this.GetValue<decimal>((int)Columns.Anzahl);
    set => this[(int)Columns.Anzahl] = value;
  }

  /// <summary>
  /// This value is stored in kWarenLagerEingang, which is the name TWarenLagerEingang registers for
  /// its own ID.
  /// </summary>
  public int WarenLagerEingang
  {
    get => this.GetValue<int>((int)Columns.WarenLagerEingang);
    set => this[(int)Columns.WarenLagerEingang] = value;
  }

  public int WarenLagerPlatz
  {
    get => this.GetValue<int>((int)Columns.WarenLagerPlatz);
    set => this[(int)Columns.WarenLagerPlatz] = value;
  }

  public int Artikel
  {
    get => this.GetValue<int>((int)Columns.Artikel);
    set => this[(int)Columns.Artikel] = value;
  }

  public string Kommentar
  {
    get => (string)this[(int)Columns.Kommentar];
    set => this[(int)Columns.Kommentar] = value;
  }

  public DateTime? Erstellt
  {
    get => (DateTime?)this[(int)Columns.Erstellt];
    set => this[(int)Columns.Erstellt] = value;
  }

  public int Benutzer
  {
    get => this.GetValue<int>((int)Columns.Benutzer);
    set => this[(int)Columns.Benutzer] = value;
  }

  public int Buchungsart
  {
    get => this.GetValue<int>((int)Columns.Buchungsart);
    set => this[(int)Columns.Buchungsart] = value;
  }

  public int SessionID
  {
    get => this.GetValue<int>((int)Columns.SessionID);
    set => this[(int)Columns.SessionID] = value;
  }

  /// <summary>
  /// The column prefixes follow the property types shown here: k for int keys, f for the decimal
  /// Anzahl, c for the string Kommentar, and d for the dates.
  /// </summary>
  protected override void RegisterColumns()
  {
    this.RegisterColumn((int)Columns.ID, "kWarenLagerAusgang");
    this.RegisterColumn((int)Columns.LieferscheinPos, "kLieferscheinPos");
    this.RegisterColumn((int)Columns.Anzahl, "fAnzahl");
    this.RegisterColumn((int)Columns.WarenLagerEingang, "kWarenLagerEingang");
    this.RegisterColumn((int)Columns.WarenLagerPlatz, "kWarenLagerPlatz");
    this.RegisterColumn((int)Columns.Artikel, "kArtikel");
    this.RegisterColumn((int)Columns.Kommentar, "cKommentar");
    this.RegisterColumn((int)Columns.Erstellt, "dErstellt");
    this.RegisterColumn((int)Columns.Benutzer, "kBenutzer");
    this.RegisterColumn((int)Columns.Buchungsart, "kBuchungsart");
    this.RegisterColumn((int)Columns.SessionID, "kSessionID");
  }

  //////////////////////////////////////////////////////////////////////////////

  public static DateTime? GetLastChangedDateByArtikel(DatabaseConnector wawi, long kArtikel)
  {
    try
    {
      // Only negative ids are rejected here, so an article id of 0 is still queried. This differs
      // from TGutschrift.GetById, which also returns null for 0.
      if (kArtikel < 0)
      {
        return null;
      }

      // The query fetches only Erstellt for the article's rows and sorts them newest first, so the
      // first row holds the latest booking. For example, with rows created at 08:00 and 10:00,
      // 10:00 comes first and is returned. The query runs through CachedExecuteFirst with this
      // connector. The ?. yields null when no row is found.
      return CachedExecuteFirst<TWarenLagerAusgang>(wawi, wawi.Select<TWarenLagerAusgang>()
        .ExplicitColumns(Columns.Erstellt)
        .Where(Columns.Artikel, kArtikel, false)
        .OrderByDesc(Columns.Erstellt))?.Erstellt;
    }
    catch (Exception e)
    {
      // A failed query is logged as a warning with the class and method name and the exception
      // message. It then falls through to the null return, so callers get the same result as when
      // no row exists.
      Log.Warning($"{CS_CLASS}.GetLastChangedDateByArtikel():\r\n" + e.Message.WithFallbackNoExcMsg());
    }

    return null;
  }
}

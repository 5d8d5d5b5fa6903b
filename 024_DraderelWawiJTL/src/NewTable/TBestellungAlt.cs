#region ReSharper
// ReSharper disable InconsistentNaming
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable UnusedMember.Global
// ReSharper disable UnusedType.Global
#endregion

namespace Draderel.Wawi.JTL.NewTable;

using System;
using Draderel.Common.Database;
using Draderel.Wawi.CYLATRO.NewTable;

/// <summary>
///   In der Tabelle "tBestellungAlt" wird die Relation von alter zu neuer Bestellung abgespeichert. Das heißt, wenn eine
///   Bestellung nachträglich editiert wurde, wird die alte Bestellung mit einer neuen Bestell-ID versehen und über diese
///   Tabelle kann die alte ID zur neuen ID aufgelöst werden. Innerhalb der alten Bestellung ist die neue Bestell-ID als
///   "kBestellungNeu" und die Bestell-ID des originalen Webshops als "kInetBestellung" angegeben..
/// </summary>
[Serializable]
public sealed class TBestellungAlt : WawiTable
{
  public TBestellungAlt() : base(typeof(Columns))
  {}

  /// <summary>
  /// Paired with HasId false: the table has no column registered as ID, so the base class must not
  /// treat a column as the key, while the database still numbers rows itself.
  /// </summary>
  public override bool AutoIncrement => true;

  public override bool HasId => false;

  public override string TableName => "tBestellungAlt";

  private enum Columns
  {
    /// <summary>
    /// First ordinal is kBestellungAlt, not an ID column as in the other tables.
    /// </summary>
    BestellungAlt
    , BestellungNeu
    , BestellNr
    , Erstellt
    , InetBestellung
    , VersandInfo
    , Versandt
    , IdentCode
    , LieferDatum
    , BestellHinweis
    , Shop
    , Logistik
    , Platform
    , Gutschein
    , InetBestellungString
    , Status
  }

  public int BestellungAlt
  {
    get => this.GetValue<int>((int)Columns.BestellungAlt);
    set => this[(int)Columns.BestellungAlt] = value;
  }

  public int BestellungNeu
  {
    get => this.GetValue<int>((int)Columns.BestellungNeu);
    set => this[(int)Columns.BestellungNeu] = value;
  }

  public string? BestellNr
  {
    get => (string?)this[(int)Columns.BestellNr];
    set => this[(int)Columns.BestellNr] = value;
  }

  public DateTime? Erstellt
  {
    get => (DateTime?)this[(int)Columns.Erstellt];
    set => this[(int)Columns.Erstellt] = value;
  }

  public int InetBestellung
  {
    get => this.GetValue<int>((int)Columns.InetBestellung);
    set => this[(int)Columns.InetBestellung] = value;
  }

  public string? VersandInfo
  {
    get => (string?)this[(int)Columns.VersandInfo];
    set => this[(int)Columns.VersandInfo] = value;
  }

  public DateTime? Versandt
  {
    get => (DateTime?)this[(int)Columns.Versandt];
    set => this[(int)Columns.Versandt] = value;
  }

  public string? IdentCode
  {
    get => (string?)this[(int)Columns.IdentCode];
    set => this[(int)Columns.IdentCode] = value;
  }

  public DateTime? LieferDatum
  {
    get => (DateTime?)this[(int)Columns.LieferDatum];
    set => this[(int)Columns.LieferDatum] = value;
  }

  public int BestellHinweis
  {
    get => this.GetValue<int>((int)Columns.BestellHinweis);
    set => this[(int)Columns.BestellHinweis] = value;
  }

  public int Shop
  {
    get => this.GetValue<int>((int)Columns.Shop);
    set => this[(int)Columns.Shop] = value;
  }

  public int Logistik
  {
    get => this.GetValue<int>((int)Columns.Logistik);
    set => this[(int)Columns.Logistik] = value;
  }

  public int Platform
  {
    get => this.GetValue<int>((int)Columns.Platform);
    set => this[(int)Columns.Platform] = value;
  }

  public decimal Gutschein
  {
    get => this.GetValue<decimal>((int)Columns.Gutschein);
    set => this[(int)Columns.Gutschein] = value;
  }

  public string? InetBestellungString
  {
    get => (string?)this[(int)Columns.InetBestellungString];
    set => this[(int)Columns.InetBestellungString] = value;
  }

  public string? Status
  {
    get => (string?)this[(int)Columns.Status];
    set => this[(int)Columns.Status] = value;
  }

  protected override void RegisterColumns()
  {
    this.RegisterColumn((int)Columns.BestellungAlt, "kBestellungAlt");
    this.RegisterColumn((int)Columns.BestellungNeu, "kBestellungNeu");
    this.RegisterColumn((int)Columns.BestellNr, "cBestellNr");
    this.RegisterColumn((int)Columns.Erstellt, "dErstellt");
    this.RegisterColumn((int)Columns.InetBestellung, "kInetBestellung");
    this.RegisterColumn((int)Columns.VersandInfo, "cVersandInfo");
    this.RegisterColumn((int)Columns.Versandt, "dVersandt");
    this.RegisterColumn((int)Columns.IdentCode, "cIdentCode");
    this.RegisterColumn((int)Columns.LieferDatum, "dLieferDatum");
    this.RegisterColumn((int)Columns.BestellHinweis, "kBestellHinweis");
    this.RegisterColumn((int)Columns.Shop, "kShop");
    this.RegisterColumn((int)Columns.Logistik, "kLogistik");
    // The n prefix is kept on the column name while the property is Platform.
    this.RegisterColumn((int)Columns.Platform, "nPlatform");
    this.RegisterColumn((int)Columns.Gutschein, "fGutschein");
    // The same kInetBestellung name holds the numeric id, cInetBestellung the shop's order number
    // as text.
    this.RegisterColumn((int)Columns.InetBestellungString, "cInetBestellung");
    this.RegisterColumn((int)Columns.Status, "cStatus");
  }

  //////////////////////////////////////////////////////////////////////////////

  /// <summary>
  ///   Für eine alte interne WAWI-Bestell-Nummer die neue WAWI-ID ermitteln.
  /// </summary>
  /// <param name="wawi">Referenz auf ein offenes WAWI-Datenbank-Objekt</param>
  /// <param name="oldWawiOrderId">alte WAWI-ID einer Bestellung</param>
  /// <returns>neue WAWI-ID einer Bestellung</returns>
  public static int GetNewWawiOrderId(DatabaseConnector wawi, long oldWawiOrderId)
  {
    // Delegates to TAuftragMergeLog; both overloads and the update keep this signature for
    // existing callers.
    return TAuftragMergeLog.GetNewWawiOrderId(wawi, oldWawiOrderId);
  }

  /// <summary>
  ///   Für eine alte interne WAWI-Bestell-Nummer die neue WAWI-ID ermitteln.
  /// </summary>
  /// <param name="wawi">Referenz auf ein offenes WAWI-Datenbank-Objekt</param>
  /// <param name="inetBestellNr">INet-Bestell-Nummer einer Bestellung</param>
  /// <returns>neue WAWI-ID einer Bestellung</returns>
  public static int GetNewWawiOrderId(DatabaseConnector wawi, string? inetBestellNr)
  {
    return TAuftragMergeLog.GetNewWawiOrderId(wawi, inetBestellNr);
  }

  /// <summary>
  ///   WAWI-IDs von zusammengefassten Bestellungen in der draderel-Tabelle tOrder anpassen
  /// </summary>
  /// <param name="unicorn">Referenz auf ein offenes draderel-Datenbank-Objekt</param>
  public static void UpdateWawiIdOfMergedOrders(DatabaseConnector unicorn)
  {
    // Takes the draderel database, not the WAWI one, because it changes tOrder there.
    TAuftragMergeLog.UpdateWawiIdOfMergedOrders(unicorn);
  }
}

#region ReSharper
// ReSharper disable InconsistentNaming
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable UnusedMember.Global
// ReSharper disable UnusedType.Global
#endregion
#pragma warning disable CA1819 // Eigenschaften dürfen keine Arrays zurückgeben

namespace Draderel.Wawi.JTL.NewTable;

using System;
using Draderel.Common.Database;
using Draderel.Common.Logging;

/// <summary>
/// Per-shop error log kept in draderel_tError, at most one message per shop and article as kept by
/// Set.
/// </summary>
[Serializable]
public sealed class UError : WawiTable
{
  /// <summary>
  /// TCustomerQuery builds a query that reads cMessage from this table, filtered by kShop and
  /// kArtikel.
  /// </summary>
  public override string TableName => "draderel_tError";

  /// <summary>
  /// Unlike the other tables here, this enum is public. Positions 0 to 4 map to kError through
  /// dTransfered in RegisterColumns.
  /// </summary>
  public enum Columns
  {
    ID
    , Shop
    , Artikel
    , Message
    , Transfered
  }

  public UError() : base(typeof(Columns)) { }

  public int Shop
  {
    get => this.GetValue<int>((int)Columns.Shop);
    set => this[(int)Columns.Shop] = value;
  }

  public int Artikel
  {
    get => this.GetValue<int>((int)Columns.Artikel);
    set => this[(int)Columns.Artikel] = value;
  }

  public string Message
  {
    get => (string)this[(int)Columns.Message];
    set => this[(int)Columns.Message] = value;
  }

  public DateTime? Transfered
  {
    get => (DateTime?)this[(int)Columns.Transfered];
    set => this[(int)Columns.Transfered] = value;
  }

  protected override void RegisterColumns()
  {
    this.RegisterColumn((int)Columns.ID, "kError");
    this.RegisterColumn((int)Columns.Shop, "kShop");
    this.RegisterColumn((int)Columns.Artikel, "kArtikel");
    this.RegisterColumn((int)Columns.Message, "cMessage");
    this.RegisterColumn((int)Columns.Transfered, "dTransfered");
  }

  //////////////////////////////////////////////////////////////////////////////

  public static void DeleteOldEntries(DatabaseConnector wawi, int wawiShopId)
  {
    try
    {
      // Deletes this shop's errors for articles that no longer appear in tArtikelShop for the same
      // shop. For example, if shop 3 has errors for articles 10 and 11 but tArtikelShop lists only
      // 10 for shop 3, the row for 11 is removed.
      string sSQL =
        $"DELETE FROM draderel_tError WHERE kShop = {wawiShopId} AND kArtikel NOT IN (SELECT tArtikelShop.kArtikel FROM tArtikelShop WHERE tArtikelShop.kShop = {wawiShopId});";

      wawi.Execute(sSQL);
    }
    catch (Exception e)
    {
      // Failures are only logged, so the caller is not told whether rows were removed.
      Log.Warning(e);
    }
  }

  public static void DeleteAllEntries(DatabaseConnector wawi, int wawiShopId)
  {
    try
    {
      // Removes every error row for the shop, whatever its article.
      string sSQL =
        $"DELETE FROM draderel_tError WHERE kShop = {wawiShopId};";

      wawi.Execute(sSQL);
    }
    catch (Exception e)
    {
      Log.Warning(e);
    }
  }

  public static void Set(DatabaseConnector wawi, int wawiShopId, int wawiArtikelId, string message)
  {
    try
    {
      // A null message, or one that HasContent rejects, clears the entry: it deletes the row for
      // this shop and article instead of storing an empty text.
      if (!message.HasContent())
      {
        wawi.Delete<UError>()
          .Where(Columns.Shop, wawiShopId)
          .Where(Columns.Artikel, wawiArtikelId)
          .Execute();
        return;
      }

      // Gibt es schon einen Fehlereintrag?
      UError? error = wawi.Select<UError>()
        .Where(Columns.Shop, wawiShopId, false)
        .Where(Columns.Artikel, wawiArtikelId, false)
        .ExecuteFirst();
      // When no row exists, a new one is inserted with the current time as Transfered. Because Set
      // only inserts when none is found, callers of Set keep at most one row per shop and article.
      if (error == null)
      {
        // Nein -> diesen angegebenen Fehler für die Artikelsynchronisation mit diesem Shop speichern
        error = new UError
                {
                  Shop = wawiShopId
                , Artikel = wawiArtikelId
                , Message = message
                , Transfered = DateTime.Now
                };
        wawi.Insert(error);
      }
      else
      {
        // Ja -> diesen Fehler auf den letzten Stand bringen
        if (error.Message != message)
        {
          // This runs only when the text differs. An identical message leaves the row untouched,
          // so Transfered records the last change of the text, not the last call.
          error.Message = message;
          error.Transfered = DateTime.Now;
          // Writes the changed Message and Transfered back to the existing row.
          wawi.Update(error).Execute();
        }
      }
    }
    catch (Exception e)
    {
      // Any failure in deleting, selecting, inserting or updating is logged, and the method
      // returns normally.
      Log.Warning(e);
    }
  }
}

#region ReSharper
// ReSharper disable InconsistentNaming
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable UnusedMember.Global
// ReSharper disable UnusedType.Global
#endregion

namespace Draderel.Wawi.JTL.NewTable;

using System;
using Draderel.Common.Database;

// Tabelle der Gutschriften

[Serializable]
public sealed class TGutschrift : WawiTable
{
  public TGutschrift() : base(typeof(Columns))
  {}

  public override string TableName => "tgutschrift";

  /// <summary>
  /// ID has no property in this class. It is registered as kGutschrift and is used only as the
  /// filter in GetById.
  /// </summary>
  private enum Columns
  {
    ID
    , Rechnung
    , GutschriftNr
    , Erstellt
  }

  public int Rechnung
  {
    get => this.GetValue<int>((int)Columns.Rechnung);
    set => this[(int)Columns.Rechnung] = value;
  }

  public string? GutschriftNr
  {
    get => (string?)this[(int)Columns.GutschriftNr];
    set => this[(int)Columns.GutschriftNr] = value;
  }

  public DateTime? Erstellt
  {
    get => (DateTime?)this[(int)Columns.Erstellt];
    set => this[(int)Columns.Erstellt] = value;
  }

  protected override void RegisterColumns()
  {
    this.RegisterColumn((int)Columns.ID, "kGutschrift");
    this.RegisterColumn((int)Columns.Rechnung, "kRechnung");
    this.RegisterColumn((int)Columns.GutschriftNr, "cGutschriftNr");
    this.RegisterColumn((int)Columns.Erstellt, "dErstellt");
  }

  //////////////////////////////////////////////////////////////////////////////

  public static TGutschrift? GetById(DatabaseConnector wawi, long id, bool bWithoutCache = false)
  {
    // Ids of zero or below return null without querying. For example, GetById(wawi, 0) gives null.
    if (id <= 0)
    {
      return null;
    }

    SelectAction<TGutschrift> action = wawi.Select<TGutschrift>()
      .Where(Columns.ID, id);

    // With the default false, the select runs as built. With true, WithoutCache is called on the
    // same action before it executes.
    if (bWithoutCache)
    {
      action.WithoutCache();
    }

    // Returns the first matching row, or null when the type's nullable result is empty.
    return action.ExecuteFirst();
  }

  public static TGutschrift? GetByGutschriftNr(DatabaseConnector wawi, string? gutschriftNr, bool bWithoutCache = false)
  {
    // A null number, or one that HasContent rejects, returns null without building a query.
    if (!gutschriftNr.HasContent())
    {
      return null;
    }

    // The lookup works the same way as GetById, but it filters on the text column cGutschriftNr.
    SelectAction<TGutschrift> action = wawi.Select<TGutschrift>()
      .Where(Columns.GutschriftNr, gutschriftNr);

    if (bWithoutCache)
    {
      action.WithoutCache();
    }

    return action.ExecuteFirst();
  }
}

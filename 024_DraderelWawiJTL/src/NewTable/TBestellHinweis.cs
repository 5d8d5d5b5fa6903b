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
using Draderel.Common.Utils;

/// <summary>
/// Maps the table tBestellHinweis. Each member of Columns is bound to a database column in
/// RegisterColumns, and the Text property reads and writes the indexer at that member's position.
/// </summary>
[Serializable]
public sealed class TBestellHinweis : WawiTable
{
  public TBestellHinweis() : base(typeof(Columns)) { }

  public override string TableName => "tBestellHinweis";

  /// <summary>
  /// The order of the members gives the integer positions used by RegisterColumn and the indexer.
  /// Adding a column needs three things: a member here, a property, and a RegisterColumn call for
  /// that member.
  /// </summary>
  private enum Columns
  {
    Id
    , Text
  }

  public string? Text
  {
    get => (string?)this[(int)Columns.Text];
    set => this[(int)Columns.Text] = value;
  }

  protected override void RegisterColumns()
  {
    this.RegisterColumn((int)Columns.Id, "kBestellHinweis");
    this.RegisterColumn((int)Columns.Text, "cText");
  }

  //////////////////////////////////////////////////////////////////////////////

  private static TBestellHinweis Build(string? sText)
  {
    // ReSharper disable once UseObjectOrCollectionInitializer
    TBestellHinweis iObj = new TBestellHinweis();
    
    iObj.Text = sText;

    return iObj;
  }

  /// <summary>
  /// Builds a row that has only Text set and inserts it through wawi. The insert runs inside
  /// ExceptionUtils.DoCatched. The method then returns whatever Id the object holds after that
  /// insert attempt.
  /// </summary>
  public static long CreateNewBestellHinweis(DatabaseConnector wawi, string? text)
  {
    TBestellHinweis iObj = Build(text);

    ExceptionUtils.DoCatched(() => Insert());

    return iObj.Id;

    // This local function captures wawi and iObj, so the lambda passed to DoCatched needs no
    // arguments of its own.
    void Insert()
    {
      wawi.Insert(iObj);
    }
  }
}

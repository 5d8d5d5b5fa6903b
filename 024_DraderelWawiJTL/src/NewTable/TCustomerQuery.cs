#region ReSharper
// ReSharper disable InconsistentNaming
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable UnusedMember.Global
// ReSharper disable UnusedType.Global
#endregion

// ReSharper disable once CheckNamespace
namespace Draderel.Wawi.JTL.NewTable;

using System;
using Draderel.Common.Database;
using Draderel.Common.Logging;

/// <summary>
/// Custom query that shows draderel_tError messages for an article; one row per shop, found by name
/// and Kontext.
/// </summary>
[Serializable]
public sealed class TCustomerQuery : WawiTable
{
  /// <summary>
  /// Kontext value that attaches the query to articles; the existence check and insert must use the
  /// same value.
  /// </summary>
  private const int KONTEXT = 2; // Artikel in C3
  
  public override string TableName => "tCustomerQuery";

  public enum Columns
  {
    ID
    , Name
    , QueryText
    , Kontext
  }

  public TCustomerQuery() : base(typeof(Columns)) { }

  public string? Name
  {
    get => (string?)this[(int)Columns.Name];
    set => this[(int)Columns.Name] = value;
  }

  public string? QueryText
  {
    get => (string?)this[(int)Columns.QueryText];
    set => this[(int)Columns.QueryText] = value;
  }

  public int Kontext
  {
    get => this.GetValue<int>((int)Columns.Kontext);
    set => this[(int)Columns.Kontext] = value;
  }

  protected override void RegisterColumns()
  {
    this.RegisterColumn((int)Columns.ID, "kCustomerQuery");
    this.RegisterColumn((int)Columns.Name, "cName");
    this.RegisterColumn((int)Columns.QueryText, "cQueryText");
    this.RegisterColumn((int)Columns.Kontext, "kKontext");
  }

  //////////////////////////////////////////////////////////////////////////////

  public static bool CreateIfNotExist(DatabaseConnector wawi, string? marketplaceName, string? shopName, int wawiShopId)
  {
    // The name is the only key used to find an existing row, so a change to this format makes a
    // duplicate for each shop.
    string? description = $"unicorn 2: {marketplaceName} (Shop: {shopName})";
    
    try
    {
      // Gibt es schon eine Eintrag für diesen Shop?
      if (wawi
            .ExistsFunction<TCustomerQuery>().WithoutCache()
            .Where(Columns.Name, description)
            .Where(Columns.Kontext, KONTEXT).Execute())
      {
        return true;
      }
    }
    catch (Exception e)
    {
      Log.Warning(e);
      return false;
    }

    try
    {
      // Wenn nicht -> QueryText aus TError extrahieren und Zusatzfeld für diesen Shop erstellen
      string queryText =
        "SELECT" +
        "    dbo.draderel_tError.cMessage AS Meldung " +
        "FROM" +
        "    dbo.draderel_tError " +
        "WHERE " +
        $"   dbo.draderel_tError.kShop = {wawiShopId} AND " +
        "   dbo.draderel_tError.kArtikel = @Key;";
      
      // ReSharper disable once UseObjectOrCollectionInitializer
      var iDBTable = new TCustomerQuery
                     {
                       Name          = description
                     , QueryText     = queryText
                     , Kontext = KONTEXT
                     };
      
      wawi.Insert(iDBTable);
    }
    catch (Exception e)
    {
      Log.Warning(e);
      return false;
    }

    // The insert is checked by reading the row back; true only if it can now be found.
    try
    {
      // Gibt es schon einen Eintrag für diesen Shop?
      if (wawi
            .ExistsFunction<TCustomerQuery>().WithoutCache()
            .Where(Columns.Name, description)
            .Where(Columns.Kontext, KONTEXT).Execute())
      {
        return true;
      }
    }
    catch (Exception e)
    {
      Log.Warning(e);
    }
    return false;
  }
}

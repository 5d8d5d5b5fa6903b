namespace Draderel.Wawi.JTL.Table
{
  using System;

  using Draderel.Common.Database;
  using Draderel.Common.Logging;

  /// <summary>
  /// Tabelle tBestellungAttributeKey
  /// </summary>
  [Serializable]
  public sealed class TBestellungAttributeKey : WawiTable
  {
    /// <summary>
    /// Holds the names available as order attribute keys.
    /// </summary>
    public override string TableName
    {
      get
      {
        return "tBestellungAttributeKey";
      }
    }
    public TBestellungAttributeKey()
      : base(typeof(Columns))
    {
    }

    /// <summary>
    /// Table Spalte cName
    /// </summary>
    public string Name
    {
      get
      {
        return (string)this[(int)Columns.Name];
      }

      set
      {
        this[(int)Columns.Name] = value;
      }
    }

    /// <summary>
    /// Register a list of column names
    /// </summary>
    protected override void RegisterColumns()
    {
      this.RegisterColumn((int)Columns.ID, "kBestellungAttributeKey");
      this.RegisterColumn((int)Columns.Name, "cName");
    }

    /// <summary>
    /// Attributekey für Versanddienstleister anlegen.
    /// </summary>
    /// <param name="wawi">wawi database connector</param>
    /// <param name="name">Name - Versanddienstleister Key</param>
    public static void CreateBestellattributKey(DatabaseConnector wawi, string name)
    {
      // Creation is idempotent: an existing key with the same name is left untouched, so repeated
      // calls insert at most one row per name when calls do not overlap.
      try
      {
        TBestellungAttributeKey bestellungAttributeKey = wawi.Select<TBestellungAttributeKey>()
                                                             .Where(Columns.Name, name)
                                                             .ExecuteFirst();

        if (bestellungAttributeKey == null)
        {
          // The ID is left unset and is expected to be filled in by the insert.
          bestellungAttributeKey = new TBestellungAttributeKey { Name = name };

          wawi.Insert(bestellungAttributeKey);
        }
      }
      catch (Exception ex)
      {
        Log.Warning(ex);
      }
    }

    #region Columns

    /// <summary>
    /// Column names
    /// </summary>
    private enum Columns
    {
      /// <summary>
      /// Internal WAWI primary key (int)
      /// </summary>
      ID,
      /// <summary>
      /// Attribute key (string)
      /// </summary>
      Name
    }
    #endregion
  }
}

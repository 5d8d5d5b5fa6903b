namespace Draderel.Wawi.JTL.Table
{
  using System;

  using Draderel.Common.Database;

  /// <summary>
  /// Tabelle tBestellungAttribute
  /// </summary>
  [Serializable]
  public sealed class TBestellungAttribute : WawiTable
  {
    /// <summary>
    /// Unlike the key-less tables, this table registers kBestellungAttribute as its ID column.
    /// </summary>
    public override string TableName
    {
      get
      {
        return "tBestellungAttribute";
      }
    }

    #region Constructor

    public TBestellungAttribute()
      : base(typeof(Columns))
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// Referenz zur Bestellung
    /// </summary>
    public long Bestellung
    {
      get
      {
        return this.GetValue<long>((int)Columns.Bestellung);
      }

      set
      {
        this[(int)Columns.Bestellung] = value;
      }
    }
    /// <summary>
    /// Name des Attributes
    /// </summary>
    public string Name
    {
      get
      {
        // A plain cast of the stored value, so an unset column comes back as null rather than a
        // default.
        return (string)this[(int)Columns.Name];
      }

      set
      {
        this[(int)Columns.Name] = value;
      }
    }

    /// <summary>
    /// Value des Attributes
    /// </summary>
    public string Value
    {
      get
      {
        return (string)this[(int)Columns.Value];
      }

      set
      {
        this[(int)Columns.Value] = value;
      }
    }
    #endregion

    /// <summary>
    /// Register a list of column names
    /// </summary>
    protected override void RegisterColumns()
    {
      // The ID slot is registered so that GetByValues can select just the key column.
      this.RegisterColumn((int)Columns.ID, "kBestellungAttribute");
      this.RegisterColumn((int)Columns.Bestellung, "kBestellung");
      this.RegisterColumn((int)Columns.Name, "cName");
      this.RegisterColumn((int)Columns.Value, "cValue");
    }

    /// <summary>
    /// Prüft ob der Bestellattribut bereits vorhanden ist
    /// </summary>
    /// <param name="wawi">wawi database connector</param>
    /// <param name="bestellungId">Auftrag</param>
    /// <param name="sName">Wert</param>
    /// <param name="sValue">Wert</param>
    /// <returns>Ja / Nein</returns>
    public static bool ExistsByValues(DatabaseConnector wawi, int bestellungId, string sName, string sValue)
    {
      return GetByValues(wawi, bestellungId, sName, sValue) != null;
    }

    /// <summary>
    /// Liefert anhand von Auftrag, Name und Wert die ID.
    /// </summary>
    /// <param name="bestellungId">Auftrag</param>
    /// <param name="sName">Key</param>
    /// <param name="sValue">Wert</param>
    /// <returns>ID or null</returns>
    private static long? GetByValues(DatabaseConnector wawi, int bestellungId, string sName, string sValue)
    {
      // Only the ID column is fetched, because the caller needs nothing but whether a row exists
      // and its key.
      TBestellungAttribute bestellungAttribute = wawi.Select<TBestellungAttribute>()
                                                     .ExplicitColumns(new Enum[] { Columns.ID })
                                                     .Where(Columns.Bestellung, bestellungId)
                                                     .Where(Columns.Name, sName)
                                                     .Where(Columns.Value, sValue)
                                                     .ExecuteFirst();

      // Null when no row matched. The null-conditional keeps the not-found case from throwing.
      return bestellungAttribute?.Id;
    }

    #region Columns

    /// <summary>
    /// Column names
    /// </summary>
    private enum Columns
    {
      /// <summary>
      /// Internal WAWI primary key (long)
      /// </summary>
      ID,
      /// <summary>
      /// Bestellung
      /// </summary>
      Bestellung,
      /// <summary>
      /// Attribut-Name
      /// </summary>
      Name,
      /// <summary>
      /// Attribut-Value
      /// </summary>
      Value
    }
    #endregion
  }
}

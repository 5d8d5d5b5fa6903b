/*
 * Maps tVersandPos rows, which link a kVersand to a kLieferscheinPos with a quantity fAnzahl, and
 * offers two lookups by those keys. Both lookups return early for ids of zero or below without
 * querying, and both can skip the connector's cache through WithoutCache when the caller passes
 * true.
 */
namespace Draderel.Wawi.JTL.Table
{
  using System;
  using System.Collections.Generic;

  using Draderel.Common.Database;

  /// <summary>
  /// Tabelle tVersandPos
  /// </summary>
  [Serializable]
  public sealed class TVersandPos : WawiTable
  {
    #region Constructor

    public TVersandPos()
      : base(typeof(Columns))
    {
    }

    #endregion

    public override string TableName
    {
      get
      {
        return "tVersandPos";
      }
    }

    /// <summary>
    /// No Id column is registered, so the lookups below filter on the Versand and LieferscheinPos
    /// columns instead.
    /// </summary>
    public override bool HasId
    {
      get
      {
        return false;
      }
    }

    #region Properties

    /// <summary>
    /// Column kVersand
    /// </summary>
    public int Versand
    {
      get
      {
        return this.GetValue<int>((int)Columns.Versand);
      }

      set
      {
        this[(int)Columns.Versand] = value;
      }
    }

    /// <summary>
    /// Column kLieferscheinPos
    /// </summary>
    public int LieferscheinPos
    {
      get
      {
        return this.GetValue<int>((int)Columns.LieferscheinPos);
      }

      set
      {
        this[(int)Columns.LieferscheinPos] = value;
      }
    }

    /// <summary>
    /// Column fAnzahl
    /// </summary>
    public decimal Anzahl
    {
      get
      {
        return this.GetValue<decimal>((int)Columns.Anzahl);
      }

      set
      {
        this[(int)Columns.Anzahl] = value;
      }
    }
    #endregion

    /// <summary>
    /// Register a list of column names
    /// </summary>
    protected override void RegisterColumns()
    {
      this.RegisterColumn((int)Columns.Versand, "kVersand");
      this.RegisterColumn((int)Columns.LieferscheinPos, "kLieferscheinPos");
      this.RegisterColumn((int)Columns.Anzahl, "fAnzahl");
    }

    /// <summary>
    /// Prüft ob Versandposition exisitert
    /// </summary>
    /// <param name="wawi">wawi database connector</param>
    /// <param name="versandId">Versandid</param>
    /// <param name="lieferscheinPosId">Lieferscheinposition</param>
    /// <returns>Ja / Nein</returns>
    public static bool ExistsByIds(DatabaseConnector wawi, int versandId, int lieferscheinPosId, bool bWithoutCache = false)
    {
      // A non-positive id on either side returns false without running a query.
      if (versandId <= 0 || lieferscheinPosId <= 0)
      {
        return false;
      }

      SelectAction<TVersandPos> selectAction = wawi.Select<TVersandPos>()
                                                   .Where(Columns.Versand, versandId)
                                                   .Where(Columns.LieferscheinPos, lieferscheinPosId);
      if (bWithoutCache)
      {
        // The returned value is not reassigned, so the call changes selectAction itself; with the
        // default false, cached results may be used.
        selectAction.WithoutCache();
      }

      return selectAction.ExecuteFirst() != null;
    }

    public static IEnumerable<TVersandPos> GetByVersandId(DatabaseConnector wawi, long versandId, bool bWithoutCache = false)
    {
      // An empty list, not null, so callers can enumerate the result without a check.
      if (versandId <= 0)
      {
        return new List<TVersandPos>();
      }

      SelectAction<TVersandPos> selectAction = wawi.Select<TVersandPos>()
                                                   .Where(Columns.Versand, versandId);
      if (bWithoutCache)
      {
        selectAction.WithoutCache();
      }

      // Returns every row for this shipment, one per linked delivery note position.
      return selectAction.Execute();
    }

    #region Columns

    /// <summary>
    /// Column names
    /// </summary>
    private enum Columns
    {
      /// <summary>
      /// Versand (int)
      /// </summary>
      Versand,
      /// <summary>
      /// Lieferscheinposition (int)
      /// </summary>
      LieferscheinPos,
      /// <summary>
      /// Anzahl (decimal)
      /// </summary>
      Anzahl
    }
    #endregion
  }
}

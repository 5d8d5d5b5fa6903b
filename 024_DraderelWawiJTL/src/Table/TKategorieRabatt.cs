namespace Draderel.Wawi.JTL.Table
{
  using System;
  using System.Collections.Generic;

  using Draderel.Common.Database;
  using Draderel.Common.Interface;

  /// <summary>
  /// Tabelle tKategorieRabatt
  /// </summary>
  [Serializable]
  public sealed class TKategorieRabatt : WawiTable
  {
    #region Constructor

    /// <summary>
    /// Binds the Columns enum so that each member's integer value is the slot used by the indexer
    /// and GetValue.
    /// </summary>
    public TKategorieRabatt()
      : base(typeof(Columns))
    {
    }

    #endregion

    public override string TableName
    {
      get
      {
        return "tKategorieRabatt";
      }
    }

    /// <summary>
    /// The table has no own primary key column, so no ID column is registered. A row is identified
    /// only by category, customer group and shop.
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
    /// Column kKategorie
    /// </summary>
    public int Kategorie
    {
      get
      {
        return this.GetValue<int>((int)Columns.Kategorie);
      }

      set
      {
        this[(int)Columns.Kategorie] = value;
      }
    }

    /// <summary>
    /// Column kKundenGruppe
    /// </summary>
    public int KundenGruppe
    {
      get
      {
        return this.GetValue<int>((int)Columns.KundenGruppe);
      }

      set
      {
        this[(int)Columns.KundenGruppe] = value;
      }
    }
    /// <summary>
    /// Column kShop
    /// </summary>
    public int Shop
    {
      get
      {
        return this.GetValue<int>((int)Columns.Shop);
      }

      set
      {
        this[(int)Columns.Shop] = value;
      }
    }

    /// <summary>
    /// Column fRabatt
    /// </summary>
    public float Rabatt
    {
      get
      {
        return this.GetValue<float>((int)Columns.Rabatt);
      }

      set
      {
        this[(int)Columns.Rabatt] = value;
      }
    }
    #endregion

    /// <summary>
    /// Register a list of column names
    /// </summary>
    protected override void RegisterColumns()
    {
      // The order of registration pairs each enum slot with its database column name. A new column
      // needs an enum member and a matching RegisterColumn call.
      this.RegisterColumn((int)Columns.Kategorie, "kKategorie");
      this.RegisterColumn((int)Columns.KundenGruppe, "kKundenGruppe");
      this.RegisterColumn((int)Columns.Shop, "kShop");
      this.RegisterColumn((int)Columns.Rabatt, "fRabatt");
    }

    /// <summary>
    /// Ermittelt den höchsten Rabatt der Kategorien in der übergebenen Kategorie-Liste
    /// </summary>
    /// <param name="wawi">wawi database connector</param>
    /// <param name="kategorien">Categories</param>
    /// <param name="tKundenGruppe">Zu prüfende Kundengruppe</param>
    /// <returns>float</returns>
    public static float GetRabatt(DatabaseConnector wawi, List<Kategorie> kategorien, TKundenGruppe tKundenGruppe)
    {
      // Starts at zero, so an empty list, or categories without a matching row, give a discount of
      // 0.
      float maxRabatt = 0;

      foreach (Kategorie category in kategorien)
      {
        try
        {
          // Categories with no database id (0 or negative) are skipped without a query.
          if (category.WawiId > 0)
          {
            // Only the shop-independent rows (kShop = 0) are read. ExecuteFirst takes one row per
            // category.
            TKategorieRabatt catDiscount = wawi.Select<TKategorieRabatt>()
                                               .Where(Columns.Kategorie, category.WawiId)
                                               .Where(Columns.Shop, 0)
                                               .Where(Columns.KundenGruppe, tKundenGruppe.Id)
                                               .ExecuteFirst();

            // Keeps the largest discount, not the sum. For example, categories with 5 and 12 give
            // 12.
            if (catDiscount != null && catDiscount.Rabatt > maxRabatt)
            {
              maxRabatt = catDiscount.Rabatt;
            }
          }
        }
        catch (Exception ex)
        {
          Draderel.Common.Logging.Log.Warning(ex);
        }
      }

      return maxRabatt;
    }

    #region Columns

    /// <summary>
    /// Column names
    /// </summary>
    public enum Columns
    {
      /// <summary>
      /// Kategorie (int)
      /// </summary>
      Kategorie,
      /// <summary>
      /// KundenGruppe (int)
      /// </summary>
      KundenGruppe,
      /// <summary>
      /// Shop (int)
      /// </summary>
      Shop,
      /// <summary>
      /// Rabatt (float)
      /// </summary>
      Rabatt
    }
    #endregion
  }
}

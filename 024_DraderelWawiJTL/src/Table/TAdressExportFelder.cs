namespace Draderel.Wawi.JTL.Table
{
  using System;

  using Draderel.Common.Database;

  /// <summary>
  /// Tabelle tAdressExportFelder
  /// </summary>
  [Serializable]
  public sealed class TAdressExportFelder : WawiTable
  {
    #region Constructor

    /// <summary>
    /// A row per field in an address export template. The table has no ID column of its own.
    /// </summary>
    public TAdressExportFelder()
      : base(typeof(Columns))
    {
    }

    #endregion

    /// <summary>
    /// Rows are keyed by the template reference and the field number, not by a generated ID.
    /// </summary>
    public override bool HasId
    {
      get
      {
        return false;
      }
    }

    public override string TableName
    {
      get
      {
        return "tAdressExportFelder";
      }
    }

    /// <summary>
    /// Column kAdressExportVorlage
    /// </summary>
    public long AdressExportVorlage
    {
      get
      {
        return this.GetValue<long>((int)Columns.AdressExportVorlage);
      }
      set
      {
        this[(int)Columns.AdressExportVorlage] = value;
      }
    }

    /// <summary>
    /// Column nFeldNr
    /// </summary>
    public long FeldNr
    {
      get
      {
        // Field position within the template. AddVorlage writes the single field as number 0.
        return this.GetValue<long>((int)Columns.FeldNr);
      }
      set
      {
        this[(int)Columns.FeldNr] = value;
      }
    }

    /// <summary>
    /// Column cPrefix
    /// </summary>
    public string Prefix
    {
      get
      {
        return (string)this[(int)Columns.Prefix];
      }

      set
      {
        this[(int)Columns.Prefix] = value;
      }
    }

    /// <summary>
    /// Column cWert
    /// </summary>
    public string Wert
    {
      get
      {
        return (string)this[(int)Columns.Wert];
      }

      set
      {
        this[(int)Columns.Wert] = value;
      }
    }

    /// <summary>
    /// Column cSuffix
    /// </summary>
    public string Suffix
    {
      get
      {
        return (string)this[(int)Columns.Suffix];
      }

      set
      {
        this[(int)Columns.Suffix] = value;
      }
    }

    /// <summary>
    /// Column cStandardWert
    /// </summary>
    public string StandardWert
    {
      get
      {
        return (string)this[(int)Columns.StandardWert];
      }

      set
      {
        this[(int)Columns.StandardWert] = value;
      }
    }

    /// <summary>
    /// Column cName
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
    /// Column nMaxlen
    /// </summary>
    public long Maxlen
    {
      get
      {
        // Read as a long. AddVorlage stores 0 for its field.
        return this.GetValue<long>((int)Columns.Maxlen);
      }
      set
      {
        this[(int)Columns.Maxlen] = value;
      }
    }

    /// <summary>
    /// Column cZusatzzeile
    /// </summary>
    public string Zusatzeile
    {
      // The property name has a single z, but it maps to the column cZusatzzeile, as registered
      // below.
      get
      {
        return (string)this[(int)Columns.Zusatzeile];
      }

      set
      {
        this[(int)Columns.Zusatzeile] = value;
      }
    }
    #region Public methods

    /// <summary>
    /// Register a list of column names
    /// </summary>
    protected override void RegisterColumns()
    {
      // Each enum slot must match its column name. Only a reordering of both keeps the mapping
      // intact.
      this.RegisterColumn((int)Columns.AdressExportVorlage, "kAdressExportVorlage");
      this.RegisterColumn((int)Columns.FeldNr, "nFeldNr");
      this.RegisterColumn((int)Columns.Prefix, "cPrefix");
      this.RegisterColumn((int)Columns.Wert, "cWert");
      this.RegisterColumn((int)Columns.Suffix, "cSuffix");
      this.RegisterColumn((int)Columns.StandardWert, "cStandardWert");
      this.RegisterColumn((int)Columns.Name, "cName");
      this.RegisterColumn((int)Columns.Maxlen, "nMaxlen");
      // The single-z property Zusatzeile is bound here to the database column cZusatzzeile.
      this.RegisterColumn((int)Columns.Zusatzeile, "cZusatzzeile");
    }
    #endregion

    #region Columns

    /// <summary>
    /// Column Names
    /// </summary>
    public enum Columns
    {
      /// <summary>
      /// AdressExportVorlage (long)
      /// </summary>
      AdressExportVorlage,
      /// <summary>
      /// FeldNr (long)
      /// </summary>
      FeldNr,
      /// <summary>
      /// Prefix (string)
      /// </summary>
      Prefix,
      /// <summary>
      /// Wert (string)
      /// </summary>
      Wert,
      /// <summary>
      /// Suffix (string)
      /// </summary>
      Suffix,
      /// <summary>
      /// StandardWert (string)
      /// </summary>
      StandardWert,
      /// <summary>
      /// Name (string)
      /// </summary>
      Name,
      /// <summary>
      /// MaxLen (long)
      /// </summary>
      Maxlen,
      /// <summary>
      /// Zusatzeile (string)
      /// </summary>
      Zusatzeile
    }
    #endregion
  }
}

namespace Draderel.Wawi.JTL.Table
{
  using System;
  using Common.Database;

  /// <summary>
  /// Tabelle tAdressExportVorlage
  /// </summary>
  [Serializable]
  public sealed class TAdressExportVorlage : WawiTable
  {
    #region Constructor

    public TAdressExportVorlage()
      : base(typeof(Columns))
    {
    }

    #endregion

    public override string TableName
    {
      get
      {
        return "tAdressExportVorlage";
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
    /// Column cBeschreibung
    /// </summary>
    public string Beschreibung
    {
      get
      {
        return (string)this[(int)Columns.Beschreibung];
      }

      set
      {
        this[(int)Columns.Beschreibung] = value;
      }
    }

    /// <summary>
    /// Column nStandard
    /// </summary>
    public long Standard
    {
      get
      {
        return this.GetValue<long>((int)Columns.Standard);
      }
      set
      {
        this[(int)Columns.Standard] = value;
      }
    }

    /// <summary>
    /// Column dErstellt
    /// </summary>
    public string Erstellt
    {
      // The creation date is stored as text. AddVorlage writes it as "dd.MM.yyyy HH:mm:ss" in
      // local time.
      get
      {
        return (string)this[(int)Columns.Erstellt];
      }
      set
      {
        this[(int)Columns.Erstellt] = value;
      }
    }

    /// <summary>
    /// Column cTrennzeichen
    /// </summary>
    public string Trennzeichen
    {
      get
      {
        return (string)this[(int)Columns.Trennzeichen];
      }
      set
      {
        this[(int)Columns.Trennzeichen] = value;
      }
    }

    /// <summary>
    /// Column cKomma
    /// </summary>
    public string Komma
    {
      get
      {
        return (string)this[(int)Columns.Komma];
      }
      set
      {
        this[(int)Columns.Komma] = value;
      }
    }

    /// <summary>
    /// Column nKopfzeile
    /// </summary>
    public long Kopfzeile
    {
      get
      {
        return this.GetValue<long>((int)Columns.Kopfzeile);
      }
      set
      {
        this[(int)Columns.Kopfzeile] = value;
      }
    }

    /// <summary>
    /// Column cPfad
    /// </summary>
    public string Pfad
    {
      get
      {
        return (string)this[(int)Columns.Pfad];
      }
      set
      {
        this[(int)Columns.Pfad] = value;
      }
    }

    /// <summary>
    /// Column nZusatzzeile
    /// </summary>
    public long Zusatzzeile
    {
      get
      {
        return this.GetValue<long>((int)Columns.Zusatzzeile);
      }
      set
      {
        this[(int)Columns.Zusatzzeile] = value;
      }
    }
    #region Public methods

    /// <summary>
    /// Register a list of column names
    /// </summary>
    protected override void RegisterColumns()
    {
      this.RegisterColumn((int)Columns.ID, "kAdressExportVorlage");
      this.RegisterColumn((int)Columns.Name, "cName");
      this.RegisterColumn((int)Columns.Beschreibung, "cBeschreibung");
      this.RegisterColumn((int)Columns.Standard, "nStandard");
      this.RegisterColumn((int)Columns.Erstellt, "dErstellt");
      this.RegisterColumn((int)Columns.Trennzeichen, "cTrennzeichen");
      this.RegisterColumn((int)Columns.Komma, "cKomma");
      this.RegisterColumn((int)Columns.Kopfzeile, "nKopfzeile");
      this.RegisterColumn((int)Columns.Pfad, "cPfad");
      this.RegisterColumn((int)Columns.Zusatzzeile, "nZusatzzeile");
    }
    #endregion

    /// <summary>
    /// Directory, file name and full path must stay consistent with the directory used in the WMS
    /// settings entry.
    /// </summary>
    public static string WawiExportDirectory
    {
      get
      {
        return "C:\\templabel\\";
      }
    }

    public static string WawiExportFilename
    {
      get
      {
        return "draderel_versanddaten_export_wawi.csv";
      }
    }

    public static string WawiExportPfad
    {
      get
      {
        // Example: "C:\templabel\" + "draderel_versanddaten_export_wawi.csv".
        return WawiExportDirectory + WawiExportFilename;
      }
    }

    /// <summary>
    /// Wird die Exportvorlage innerhalb des Adressexport benötigt.
    /// </summary>
    /// <param name="wawi">wawi database connector</param>
    /// <returns>true falls ja sonst false</returns>
    public static bool VorlageExists(DatabaseConnector wawi)
    {
      return wawi.AggregateFunction<TAdressExportVorlage>()
                 .Count(Columns.ID)
                 .Where(Columns.Name, "unicorn 2")
                 .Where(Columns.Beschreibung, "Wawi Exportvorlage für Versandlabel-Erzeugung")
                 .Execute() > 0;
    }

    /// <summary>
    /// Fügt die Vorlage in die Db.
    /// </summary>
    /// <param name="wawi">wawi database connector</param>
    /// <returns>Die ID des Datensatzes der angelegten Vorlage</returns>
    public static long AddVorlage(DatabaseConnector wawi)
    {
      TAdressExportVorlage vorlage = new TAdressExportVorlage
      {
        Name = "unicorn 2",
        Beschreibung = "Wawi Exportvorlage für Versandlabel-Erzeugung",
        Standard = 0,
        Erstellt = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"),
        Trennzeichen = ";",
        Kopfzeile = 0,
        Pfad = WawiExportPfad,
        Zusatzzeile = 0
      };

      // Saved before the field, because the field needs the template's Id as its foreign key.
      wawi.Save(vorlage);

      // A single field holding the order number placeholder, so each export line carries one order
      // number.
      TAdressExportFelder feld = new TAdressExportFelder
      {
        AdressExportVorlage = vorlage.Id,
        FeldNr = 0,
        Wert = "$#Auftrag_Nummer#$",
        Maxlen = 0
      };

      wawi.Insert(feld);

      return vorlage.Id;
    }

    #region Columns

    /// <summary>
    /// Column Names
    /// </summary>
    public enum Columns
    {
      /// <summary>
      /// Internal WAWI primary key (long)
      /// </summary>
      ID,
      /// <summary>
      /// Name (string)
      /// </summary>
      Name,
      /// <summary>
      /// Beschreibung (string)
      /// </summary>
      Beschreibung,
      /// <summary>
      /// Standardexportvorlage (long)
      /// </summary>
      Standard,
      /// <summary>
      /// Erstelldatum (string)
      /// </summary>
      Erstellt,
      /// <summary>
      /// Trennzeichen (string)
      /// </summary>
      Trennzeichen,
      /// <summary>
      /// Komma (string)
      /// </summary>
      Komma,
      /// <summary>
      /// Kopfzeile (long)
      /// </summary>
      Kopfzeile,
      /// <summary>
      /// Pfad (string)
      /// </summary>
      Pfad,
      /// <summary>
      /// Zusatzzeile (long)
      /// </summary>
      Zusatzzeile
    }
    #endregion
  }
}

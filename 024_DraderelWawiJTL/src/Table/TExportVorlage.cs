/*
 * Maps the tExportVorlage table through the Columns enum, whose positions RegisterColumns ties to
 * database column names and the typed properties index into, and sets up one WMS export template
 * named "unicorn 2". AddVorlage checks with IsVorlageNeedToAdd whether a row with that name and
 * description exists, inserts one if not, and otherwise reads the existing row, so repeated calls
 * return the same Id. That Id is what SetWmsExportXmlSetting takes: it writes an E-element
 * carrying the Id and pointing at C:\templabel\ into the Export section of the WMS Settings.xml,
 * creating the folder and file when absent.
 */
namespace Draderel.Wawi.JTL.Table
{
  using System;
  using System.IO;

  using Draderel.Common.Database;

  /// <summary>
  /// Tabelle tExportVorlage
  /// </summary>
  [Serializable]
  public sealed class TExportVorlage : WawiTable
  {
    #region Constructor

    public TExportVorlage()
      : base(typeof(Columns))
    {
    }

    #endregion

    public override string TableName
    {
      get
      {
        return "tExportVorlage";
      }
    }

    public override bool AutoIncrement
    {
      get
      {
        return true;
      }
    }

    public override bool UsePkProcedure
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Column nType
    /// </summary>
    public long Type
    {
      get
      {
        return this.GetValue<long>((int)Columns.Type);
      }
      set
      {
        this[(int)Columns.Type] = value;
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
    /// Column cContentXml
    /// </summary>
    public string ContentXml
    {
      get
      {
        return (string)this[(int)Columns.ContentXml];
      }

      set
      {
        this[(int)Columns.ContentXml] = value;
      }
    }

    /// <summary>
    /// Column FilenameTemplate
    /// </summary>
    public string FilenameTemplate
    {
      get
      {
        return (string)this[(int)Columns.FilenameTemplate];
      }
      set
      {
        this[(int)Columns.FilenameTemplate] = value;
      }
    }

    /// <summary>
    /// Column ExistingFileAction
    /// </summary>
    public long ExistingFileAction
    {
      get
      {
        return this.GetValue<long>((int)Columns.ExistingFileAction);
      }
      set
      {
        this[(int)Columns.ExistingFileAction] = value;
      }
    }
    #region Public methods

    /// <summary>
    /// Register a list of column names
    /// </summary>
    protected override void RegisterColumns()
    {
      this.RegisterColumn((int)Columns.ID, "kExportVorlage");
      this.RegisterColumn((int)Columns.Type, "nType");
      this.RegisterColumn((int)Columns.Name, "cName");
      this.RegisterColumn((int)Columns.Beschreibung, "cBeschreibung");
      this.RegisterColumn((int)Columns.ContentXml, "cContentXml");
      this.RegisterColumn((int)Columns.FilenameTemplate, "cFilenameTemplate");
      this.RegisterColumn((int)Columns.ExistingFileAction, "nExistingFileAction");
    }
    #endregion

    /// <summary>
    /// AddVorlage strips the "C:\templabel\" prefix from this value to get the file name, so the
    /// prefix here and in that Replace call must stay identical.
    /// </summary>
    public static string WmsExportPfad
    {
      get
      {
        return "C:\\templabel\\draderel_versanddaten_export_wms.csv";
      }
    }

    /// <summary>
    /// Soll die Vorlage angelegt werden.
    /// </summary>
    /// <param name="wawi">wawi database connector</param>
    /// <returns>true falls ja sonst false</returns>
    public static bool IsVorlageNeedToAdd(DatabaseConnector wawi)
    {
      // Counts rows matching both name and description; a row with the same name but another
      // description does not count, so a second template would then be inserted.
      return wawi.AggregateFunction<TExportVorlage>()
                 .Count()
                 .Where(Columns.Name, "unicorn 2")
                 .Where(Columns.Beschreibung, "WMS Exportvorlage für Versandlabel-Erzeugung")
                 .Execute() == 0;
    }

    /// <summary>
    /// Fügt die Vorlage in die Db.
    /// </summary>
    /// <param name="wawi">wawi database connector</param>
    /// <returns>Die ID des Datensatzes der angelegten Vorlage</returns>
    public static long AddVorlage(DatabaseConnector wawi)
    {
      TExportVorlage vorlage = null;

      // The insert and select branches key on the same name and description pair, so both find the
      // same row.
      if (IsVorlageNeedToAdd(wawi))
      {
        // The template loops over Pakete and writes the Auftragsnummer once per package;
        // FilenameTemplate becomes "draderel_versanddaten_export_wms.csv" once the directory
        // prefix is removed.
        vorlage = new TExportVorlage()
        {
          Name = "unicorn 2",
          Type = 1,
          Beschreibung = "WMS Exportvorlage für Versandlabel-Erzeugung",
          ContentXml = "<Template>\r\n<Header></Header>\r\n<Body>\r\n" +
                       "{% for paket in Pakete %}\r\n" +
                       "{{ Lieferschein.Auftrag.Auftragsnummer }}\r\n" +
                       "{% endfor %}" +
                       "</Body>\r\n</Template>",
          FilenameTemplate = WmsExportPfad.Replace("C:\\templabel\\", string.Empty),
          ExistingFileAction = 1
        };

        wawi.Insert(vorlage);
      }
      else
      {
        vorlage = wawi.Select<TExportVorlage>()
                          .Where(Columns.Name, "unicorn 2")
                          .Where(Columns.Beschreibung, "WMS Exportvorlage für Versandlabel-Erzeugung")
                          .ExecuteFirst();
      }

      return vorlage.Id;
    }

    /// <summary>
    /// Der eigene Export wird ind die Exportsettings der Wms aufgenommen.
    /// </summary>
    /// <param name="id">ID</param>
    public static void SetWmsExportXmlSetting(long id)
    {
      // Resolves to the common application data folder, then
      // JTL-Software\WMS-Settings\Settings.xml.
      string xmlpath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "JTL-Software", "WMS-Settings", "Settings.xml");

      string xmlPathFolder = Path.GetDirectoryName(xmlpath);

      // GetDirectoryName returns null only for a root path; in that case nothing is created or
      // written.
      if (xmlPathFolder == null)
      {
        return;
      }

      if (!Directory.Exists(xmlPathFolder))
      {
        Directory.CreateDirectory(xmlPathFolder);
      }

      if (!File.Exists(xmlpath))
      {
        // File.Create returns an open stream; disposing it releases the handle so ReadAllText
        // below can open the new, empty file.
        File.Create(xmlpath).Dispose();
      }

      string xmlText = File.ReadAllText(xmlpath);

      // Three cases in this order: an open Export element, a self-closing Export element, or none,
      // in which case an Export section is placed before the closing Settings tag.
      if (xmlText.Contains("<Export>"))
      {
        // For id 5 this looks for "<E5>"; the closing bracket keeps it from matching "<E50>".
        if (xmlText.Contains("<E" + id + ">"))
        {
          // The first line holding the tag is replaced as a whole, so for id 5 a line "
          // <E5>D:\old\</E5>" becomes "<E5>C:\templabel\</E5>" and loses its indentation.
          string tempExportLine = string.Empty;
          using (StringReader xmlReader = new StringReader(xmlText))
          {
             string fileLine;
             while ((fileLine = xmlReader.ReadLine()) != null)
             {
               if (fileLine.Contains("<E" + id + ">"))
               {
                 tempExportLine = fileLine;
                 break;
               }
             }
          }

          xmlText = xmlText.Replace(tempExportLine, "<E" + id + ">C:\\templabel\\</E" + id + ">");           
        }
        else
        {
          // The new entry goes directly after the opening tag, on its own line with four spaces of
          // indentation.
          xmlText = xmlText.Replace("<Export>", "<Export>\r\n    <E"+ id +">C:\\templabel\\</E" + id + ">");
        }
      }
      else if (xmlText.Contains("<Export />"))
      {
        // The self-closing form is expanded into an open and close pair holding the single entry.
        xmlText = xmlText.Replace("<Export />", "<Export>\r\n    <E" + id + ">C:\\templabel\\</E" + id + ">\r\n  </Export>");
      }
      else
      {
        xmlText = xmlText.Replace("</Settings>", "<Export>\r\n    <E" + id + ">C:\\templabel\\</E" + id + ">\r\n  </Export>\r\n</Settings>");
      }

      // The whole text is written back, replacing the file's previous content.
      File.WriteAllText(xmlpath, xmlText);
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
      /// nType (long)
      /// </summary>
      Type,
      /// <summary>
      /// cName (string)
      /// </summary>
      Name,
      /// <summary>
      /// cBeschreibung (string)
      /// </summary>
      Beschreibung,
      /// <summary>
      /// cContentXml (string)
      /// </summary>
      ContentXml,
      /// <summary>
      /// FIlenameTemplate (string)
      /// </summary>
      FilenameTemplate,
      /// <summary>
      /// ExistingFileAction (long)
      /// </summary>
      ExistingFileAction,
    }
    #endregion
  }
}

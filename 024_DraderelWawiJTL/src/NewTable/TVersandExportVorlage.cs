/*
 * Maps tVersanddatenExportVorlage rows and checks for or creates a shipping data export template
 * named "unicorn 2". VorlageExists counts rows with that name. AddVorlage first makes sure an
 * address export template is present in TAdressExportVorlage and finds its id. It then saves a
 * shipping template that points to that address template and carries a template script which
 * writes one CSV line per package. AddVorlage does not call VorlageExists itself before it saves
 * the new row.
 */
using System;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.NewTable{
    /// <summary>
/// Tabelle: TVersandExportVorlage
/// </summary>
[Serializable]
public sealed class TVersandExportVorlage
    : WawiTable{
    /// <summary>
    /// Spalten der Tabelle
    /// </summary>
    public enum Columns{
        /// <summary>
        /// ID at position 0 is bound to kVersanddatenExportVorlage, so the key column name differs
        /// from the class name.
        /// </summary>
        ID,
        Name,
        ContentXml,
        FilenameTemplate,
        ExistingFileAction,
        AdressExportVorlage,
        Expertenmodus,
        PathTemplate
    }

    /// <summary>
    /// Konstruktor.
    /// </summary>
    public TVersandExportVorlage()
        : base(typeof(Columns)){
    }

    /// <summary>
    /// Name der Tabelle
    /// </summary>
    public override string TableName{ get{ return "tVersanddatenExportVorlage"; } }

    #region Properties

    // --- Zuordnung der Spalten --

    /// <summary>
    /// (cName)
    /// </summary>
    public string Name{
        get{ return (string) this[1]; }
        set{ this[1] = value; }
    }

    /// <summary>
    /// (cContentXml)
    /// </summary>
    public string ContentXml{
        get{ return (string) this[2]; }
        set{ this[2] = value; }
    }

    /// <summary>
    /// (cFilenameTemplate)
    /// </summary>
    public string FilenameTemplate{
        get{ return (string) this[3]; }
        set{ this[3] = value; }
    }

    /// <summary>
    /// (nExistingFileAction)
    /// </summary>
    public int ExistingFileAction{
        get{ return this.GetValue<int>(4); }
        set{ this[4] = value; }
    }

    /// <summary>
    /// (kAdressExportVorlage)
    /// </summary>
    public int AdressExportVorlage{
        // Held as an int, which is why AddVorlage converts its long address template id with
        // Convert.ToInt32.
        get{ return this.GetValue<int>(5); }
        set{ this[5] = value; }
    }

    /// <summary>
    /// (nExpertenmodus)
    /// </summary>
    public bool Expertenmodus{
        // The int flag nExpertenmodus is read and written as a bool through the DecodeIntBool and
        // EncodeIntBool helpers.
        get{ return this.DecodeIntBool(6); }
        set{ this.EncodeIntBool(6, value); }
    }

    /// <summary>
    /// (cPathTemplate)
    /// </summary>
    public string PathTemplate{
        get{ return (string) this[7]; }
        set{ this[7] = value; }
    }

    #endregion

    /// <summary>
    /// Registriert die definierten Spalten
    /// </summary>
    protected override void RegisterColumns(){
        // Each cast must equal the index used by the matching property, e.g. Columns.PathTemplate
        // is 7 and PathTemplate reads this[7].
        this.RegisterColumn((int) Columns.ID, "kVersanddatenExportVorlage");
        this.RegisterColumn((int) Columns.Name, "cName");
        this.RegisterColumn((int) Columns.ContentXml, "cContentXml");
        this.RegisterColumn((int) Columns.FilenameTemplate, "cFilenameTemplate");
        this.RegisterColumn((int) Columns.ExistingFileAction, "nExistingFileAction");
        this.RegisterColumn((int) Columns.AdressExportVorlage, "kAdressExportVorlage");
        this.RegisterColumn((int) Columns.Expertenmodus, "nExpertenmodus");
        this.RegisterColumn((int) Columns.PathTemplate, "cPathTemplate");
    }

    /// <summary>
    /// Überprüft ob eine notwendige Draderel-Exportvorlage vorliegt.
    /// </summary>
    /// <param name="wawi">Die Datenbankverbindung.</param>
    /// <returns>True wenn vorhanden, sonst False.</returns>
    public static bool VorlageExists(DatabaseConnector wawi){
        // Counts the IDs of rows whose cName equals "unicorn 2"; any count above zero, including
        // more than one row with that name, counts as present.
        long count = wawi.AggregateFunction<TVersandExportVorlage>(0L)
                 .Count(Columns.ID)
                 .Where(Columns.Name, "unicorn 2")
                 .Execute();
        return count > 0;
    }

    /// <summary>
    /// Fügt die notwendige Exportvorlage in die JTL-Wawi hinzu. Die zugehörige Adress-Exportvorlage wird
    /// nur angelegt, wenn sie noch nicht existiert.
    /// </summary>
    /// <param name="wawi">Die Datenbankverbindung.</param>
    /// <returns>Die ID der erstellten Exportvorlage.</returns>
    public static long AddVorlage(DatabaseConnector wawi){
        // Stays 0 if the address template is reported present but the lookup below finds no row,
        // and the new template then stores 0 as its address template.
        long adressVorlageId = 0;
        // The address template is created first so that its id can be stored in
        // kAdressExportVorlage of the new row.
        if(!TAdressExportVorlage.VorlageExists(wawi)){
            adressVorlageId = TAdressExportVorlage.AddVorlage(wawi);
        } else{
            // Only the ID column is loaded, filtered by the same name "unicorn 2" that the
            // shipping template gets.
            var adressVorlage =
                wawi.Select<TAdressExportVorlage>()
                    .ExplicitColumns(TAdressExportVorlage.Columns.ID)
                    .Where(TAdressExportVorlage.Columns.Name, "unicorn 2")
                    .ExecuteFirst();
            if(adressVorlage != null){
                adressVorlageId = adressVorlage.Id;
            }
        }

        // Convert.ToInt32 throws an OverflowException for ids beyond the int range. Path and file
        // name templates come from TAdressExportVorlage.WawiExportDirectory and
        // WawiExportFilename. Both header switches are false, so the header writes nothing. The
        // body writes the order number once per entry in Vorgang.Pakete, using ';' as separator
        // and no quote character; an order with three packages yields three lines with the same
        // order number.
        var tvev = new TVersandExportVorlage{
            Name = "unicorn 2",
            AdressExportVorlage = Convert.ToInt32(adressVorlageId),
            Expertenmodus = false,
            ExistingFileAction = 1,
            PathTemplate = TAdressExportVorlage.WawiExportDirectory,
            FilenameTemplate = TAdressExportVorlage.WawiExportFilename,
            ContentXml =
                @"<Template>
  <Header>{% comment -%}
Dieses Skript wurde automatisch erzeugt. Sie können das Skript über folgende Einstellungen steuern:
{% endcomment -%}
{% assign VorlageKopfzeileExportieren = false -%}
{% assign VorlageZusatzzeileExportieren = false -%}
{% setcsv QuoteChar = '' -%}
{% setcsv EscapeChar = '' -%}
{% setcsv SeparatorChar = ';' -%}
{% setcsv InvalidCharsRegEx = '' -%}
{% setdefault NummerLocale = 'en-US' -%}
{% setdefault NummerFormat = 'F2' -%}
{% comment -%}
Unterhalb dieses Abschnittes sollten nur erfahrene Anwender Änderungen vornehmen.
{% endcomment -%}
{% if VorlageKopfzeileExportieren -%}

{% endif -%}
{% if VorlageZusatzzeileExportieren -%}
{% capture Dummyfeldname -%}
{% endcapture -%}
{% capture ContentForCsv %}{% if Dummyfeldname != empty %}{{ Dummyfeldname}}{% else %}{% endif %}{% endcapture -%}
{{ ContentForCsv  | Csv }}{% endif -%}
</Header>
<Body>{% comment -%}
Dieses Skript wurde automatisch erzeugt. Sie können das Skript über folgende Einstellungen steuern:
{% endcomment -%}
{% assign VorlageKopfzeileExportieren = false -%}
{% assign VorlageZusatzzeileExportieren = false -%}
{% setcsv QuoteChar = '' -%}
{% setcsv EscapeChar = '' -%}
{% setcsv SeparatorChar = ';' -%}
{% setcsv InvalidCharsRegEx = '' -%}
{% setdefault NummerLocale = 'en-US' -%}
{% setdefault NummerFormat = 'F2' -%}
{% comment -%}
Unterhalb dieses Abschnittes sollten nur erfahrene Anwender Änderungen vornehmen.
{% endcomment -%}
{% for paket in Vorgang.Pakete -%}
{% capture Dummyfeldname -%}
{{ Vorgang.Lieferschein.Auftrag.Auftragsnummer }}\
{% endcapture -%}
{% capture ContentForCsv %}{% if Dummyfeldname != empty %}{{ Dummyfeldname}}{% else %}{% endif %}{% endcapture -%}
{{ ContentForCsv  | Csv }}
{% endfor -%}
</Body></Template>"
        };
        // Id is read from the object after Save, so the returned value is whatever Save leaves in
        // the key column.
        wawi.Save(tvev);
        return tvev.Id;
    }
}
}

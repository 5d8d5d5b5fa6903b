using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Draderel.Common.Database;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.NewTable{
    /// <summary>
/// Tabelle in der alle aktuell verwendeten Sprachen gespeichert sind.
/// </summary>
[Serializable]
public sealed class TSpracheUsed
    : WawiTable, ITransformable<Draderel.Common.Interface.Sprache>{

    /// <summary>
    /// Spalten der Tabelle
    /// </summary>
    public enum Columns{
        /// <summary>
        /// Same layout as tSprachen but with nStandard inserted at index 4, so Kultur and ISO2 sit
        /// one index later here (5 and 6) than in TSprachen.
        /// </summary>
        ID,
        NameEng,
        NameDeu,
        ISO,
        Standard,
        Kultur,
        ISO2,
    }

    /// <summary>
    /// Konstruktor.
    /// </summary>
    public TSpracheUsed()
        : base(typeof(Columns)){
    }

    /// <summary>
    /// Name der Tabelle
    /// </summary>
    public override string TableName{ get{ return "tSpracheUsed"; } }

    #region Properties

    // --- Zuordnung der Spalten --

    /// <summary>
    /// (cNameEng)
    /// </summary>
    public String NameEng{
        get{ return (String) this[1]; }
        set{ this[1] = value; }
    }

    /// <summary>
    /// (cNameDeu)
    /// </summary>
    public String NameDeu{
        get{ return (String) this[2]; }
        set{ this[2] = value; }
    }

    /// <summary>
    /// (cISO)
    /// </summary>
    public String ISO{
        get{ return (String) this[3]; }
        set{ this[3] = value; }
    }

    /// <summary>
    /// (nStandard)
    /// </summary>
    public bool Standard{
        // The column is stored as an integer flag and decoded to bool; the setter writes the bool
        // directly rather than through EncodeIntBool.
        get{ return this.DecodeIntBool(4); }
        set{ this[4] = value; }
    }

    /// <summary>
    /// (cKultur)
    /// </summary>
    public String Kultur{
        get{ return (String) this[5]; }
        set{ this[5] = value; }
    }

    /// <summary>
    /// (cISO2)
    /// </summary>
    public String ISO2{
        get{ return (String) this[6]; }
        set{ this[6] = value; }
    }

    #endregion

    /// <summary>
    /// Registriert die definierten Spalten
    /// </summary>
    protected override void RegisterColumns(){
        this.RegisterColumn((int) Columns.ID, "kSprache");
        this.RegisterColumn((int) Columns.NameEng, "cNameEng");
        this.RegisterColumn((int) Columns.NameDeu, "cNameDeu");
        this.RegisterColumn((int) Columns.ISO, "cISO");
        this.RegisterColumn((int) Columns.Standard, "nStandard");
        this.RegisterColumn((int) Columns.Kultur, "cKultur");
        this.RegisterColumn((int) Columns.ISO2, "cISO2");
    }

    /// <summary>
    /// Wandelt die wawi-abhängige Tabelle in ein Sprache-Objekt um. Die Werte der Datenbank werden genutzt,
    /// um beispielsweise eine CultureInfo-Objekt zu erhalten.
    /// Wenn die Kultur nicht gefunden wird, bleibt sie leer.
    /// </summary>
    /// <returns>Das Sprache-Objekt.</returns>
    public Draderel.Common.Interface.Sprache Convert(){
        var sprache = new Draderel.Common.Interface.Sprache{
            WawiId = this.Id,
            Name = this.NameDeu,
            Standard = this.Standard,
            Iso = this.ISO,
            Iso2 = this.ISO2
        };

        // GetCultureInfo throws for names it does not know; the error is only logged and Cultur
        // stays null. Unlike TSprachen.Convert there is no ISO fallback here, so this overload may
        // return a language without culture.
        if(this.Kultur.HasContent()){
            try{
                sprache.Cultur = CultureInfo.GetCultureInfo(this.Kultur);
            } catch(Exception ex){
                Log.Verbose(ex);
            }
        }

        return sprache;
    }

    /// <summary>
    /// Erwartet ein wawi-unabhängiges Sprache-Objekt und wandelt aus dem eigenen Eintrag ein neues Objekt.
    /// Dieses wird mit den Daten des als Parameter angegebenen Objektes aufgefüllt und zurückgegeben.
    /// Ziel ist es Kulturinformationen übergeben zu können.
    /// </summary>
    /// <param name="sprache">Das Vorlageobjekt.</param>
    /// <returns>Das neue Sprache-Objekt.</returns>
    private Draderel.Common.Interface.Sprache Convert(Draderel.Common.Interface.Sprache sprache){
        // Iso and Iso2 come from the caller's object, not from this row, while Id, Name and
        // Standard come from the row; the result mixes both sources.
        var sprachneu = new Draderel.Common.Interface.Sprache{
            WawiId = this.Id,
            Name = this.NameDeu,
            Standard = this.Standard,
            Iso = sprache.Iso,
            Iso2 = sprache.Iso2
        };

        // The caller's culture is only taken over when this row has a culture name of its own;
        // otherwise the ISO fallbacks below decide. The assignment itself cannot throw, the try
        // only mirrors the public overload.
        if(this.Kultur.HasContent()){
            try{
                sprachneu.Cultur = sprache.Cultur;
            } catch(Exception ex){
                Log.Verbose(ex);
            }
        }

        if(sprachneu.Cultur == null && sprachneu.Iso.HasContent()){
            var fromIso3 = Draderel.Common.Interface.Sprache.FromIso3(sprachneu.Iso);
            if(fromIso3 != null){
                sprachneu.Cultur = fromIso3.Cultur;
            }
        }

        if(sprachneu.Cultur == null && sprachneu.Iso2.HasContent()){
            var fromIso2 = Common.Interface.Sprache.FromIso2(sprachneu.Iso2);
            if(fromIso2 != null){
                sprachneu.Cultur = fromIso2.Cultur;
            }
        }

        return sprachneu;
    }

    /// <summary>
    /// Liefert das Wawi-Objekt der Standardsprache. Wenn kein solches Objekt existiert fällt
    /// die Methode auf das Standardobjekt Deutsch zurück.
    /// </summary>
    /// <param name="wawi">Die Datenbankverbindung.</param>
    /// <returns>Die Standardsprache oder Standardsprache Deutsch.</returns>
    public static Draderel.Common.Interface.Sprache GetStandard(DatabaseConnector wawi){
        var standard = GetFirstStandard(wawi);
        // With no row flagged as standard, or an empty table, the shared German default object is
        // returned, so callers never get null here.
        return standard?.Convert() ?? Common.Interface.Sprache.Deutsch;
    }

    /// <summary>
    /// Ermittelt aus der Tabelle die Sprache, die der des angegebenen Sprache-Objekts entspricht.
    /// </summary>
    /// <param name="wawi">Die Datenbankverbindung.</param>
    /// <param name="sprache">Sprach-Objekt anhand dessen Iso-Code die Sprache gefunden wird.</param>
    /// <returns>Sprache.</returns>
    public static Draderel.Common.Interface.Sprache GetByIso(DatabaseConnector wawi, Draderel.Common.Interface.Sprache sprache){
        var byIso = GetFirstByIso(wawi, sprache.Iso);
        // Returns null when the caller's Iso is empty or not present in tSpracheUsed.
        return byIso?.Convert(sprache);
    }

    /// <summary>
    /// Ermittelt aus der TSpracheUsed-Tabelle das Wawi-Sprachobjekt anhand der angegebenen ID.
    /// </summary>
    /// <param name="wawi">Die Datenbankverbindung.</param>
    /// <param name="id">Die WawiId.</param>
    /// <returns>Die Wawi-Sprache oder null, wenn keine gefunden wird.</returns>
    public static Draderel.Common.Interface.Sprache GetFromId(DatabaseConnector wawi, int id){
        var fromId = GetById(wawi, id)?.Convert();
        return fromId;
    }

    /// <summary>
    /// Ermittelt anhand des Iso-Codes die Sprache aus der Tabelle.
    /// </summary>
    /// <param name="wawi">Die Datenbankverbindung.</param>
    /// <param name="sIso">Der Iso-Code als String.</param>
    /// <returns>Die Sprachen-ID als Long-Wert oder null, wenn die Sprache nicht existiert.</returns>
    public static long? GetIdByIso(DatabaseConnector wawi, string sIso){
        // The ISO is lowercased before matching, so "DEU" and "deu" resolve alike; a null sIso
        // throws here, unlike GetFirstByIso which returns null for it.
        var used = TableObject.CachedExecuteFirst<TSpracheUsed>(wawi, wawi.Select<TSpracheUsed>()
                                                                          .ExplicitColumns(Columns.ID)
                                                                          .Where(Columns.ISO, sIso.ToLower()));
        return used?.Id;
    }

    /// <summary>
    /// Liefert die ID der Standardsprache anhand der nStandard-Spalte.
    /// </summary>
    /// <param name="wawi">Die Datenbankverbindung.</param>
    /// <returns>Die ID der Standardsprache oder null.</returns>
    public static long? GetIdStandard(DatabaseConnector wawi){
        // Only the ID column is loaded, so the returned row carries no other values; if several
        // rows are flagged standard, whichever comes first wins.
        var byIso = TableObject.CachedExecuteFirst<TSpracheUsed>(wawi, wawi.Select<TSpracheUsed>()
                                                                          .ExplicitColumns(Columns.ID)
                                                                          .Where(Columns.Standard, 1));
        return byIso?.Id;
    }

    /// <summary>
    /// Ermittelt anhand dessen ID die Sprache aus der Tabelle.
    /// </summary>
    /// <param name="wawi">Die Datenbankverbindung.</param>
    /// <param name="id">Die ID, die den Sprach-Eintrag identifiziert.</param>
    /// <returns>TSpracheUsed - Eintrag der Tabelle.</returns>
    private static TSpracheUsed GetById(DatabaseConnector wawi, int id){
        return TableObject.CachedExecuteFirst<TSpracheUsed>(wawi, wawi.Select<TSpracheUsed>().Where(Columns.ID, id));
    }


    /// <summary>
    /// Ermittelt anhand des gesetzten Standardflags die Sprache aus der Tabelle.
    /// </summary>
    /// <param name="wawi">Die Datenbankverbindung.</param>
    /// <returns>Die Standardsprache oder null.</returns>
    private static TSpracheUsed GetFirstStandard(DatabaseConnector wawi){
        return TableObject.CachedExecuteFirst<TSpracheUsed>(wawi, wawi.Select<TSpracheUsed>().Where(Columns.Standard, 1));
    }

    /// <summary>
    /// Ermittelt anhand des Iso-Codes die Sprache.
    /// </summary>
    /// <param name="wawi">Die Datenbankverbindung.</param>
    /// <param name="sIso">Der Iso-Code.</param>
    /// <returns>Die Sprache. Kann null sein wenn der übergebene Code nicht in der Wawi-Datenbank hinterlegt ist.</returns>
    private static TSpracheUsed GetFirstByIso(DatabaseConnector wawi, string sIso){
        // Guards against null and empty codes so no query is issued for them.
        return sIso != null && sIso.HasContent()
                   ? TableObject.CachedExecuteFirst<TSpracheUsed>(wawi,
                                                                  wawi.Select<TSpracheUsed>()
                                                                      .Where(Columns.ISO, sIso.ToLower()))
                   : null;
    }

    /// <summary>
    /// Liefert die von JTL-Wawi definierten Sprachen als Wawi-Sprache-Tabelle.
    /// </summary>
    /// <param name="wawi">Die Datenbankverbindung.</param>
    /// <returns>Liste von TSpracheUsed.</returns>
    public static List<TSpracheUsed> GetAll(DatabaseConnector wawi){
        // The result is served from the per-connection cache; it reflects inserts only after
        // ClearCache, as AddLanguage does.
        return TableObject.CachedExecute<TSpracheUsed>(wawi, wawi.Select<TSpracheUsed>());
    }

    /// <summary>
    /// Überprüft ob ein bestimmter Sprachen-Iso bereits in der Wawi existiert. Sollte er nicht vorhanden sein,
    /// wird er hinzugefügt.
    /// </summary>
    /// <param name="wawi">Die Datenbankverbindung.</param>
    /// <param name="sprache">Das Sprache-Objekt</param>
    /// <returns>Die vorhandene oder neu erstellte TSpracheUsed-Instanz, sonst null.</returns>
    public static TSpracheUsed AddLanguage(DatabaseConnector wawi, Draderel.Common.Interface.Sprache sprache){
        try{
            TSpracheUsed used;
            // This check matches the ISO without lowercasing, whereas GetFirstByIso lowercases; a
            // code in different casing may miss the existing row and lead to a second insert.
            used =
                TableObject.CachedExecuteFirst<TSpracheUsed>(wawi,
                                                             wawi.Select<TSpracheUsed>()
                                                                 .Where(Columns.ISO, sprache.Iso));
            if(used != null){
                return used;
            }

            // A language is only added when tSprachen knows its ISO code; otherwise the method
            // returns null.
            var sprachen = TSprachen.GetFromIso(wawi, sprache);
            if(sprachen != null){
                used = new TSpracheUsed{
                    NameEng = sprachen.NameEng,
                    NameDeu = sprachen.NameDeu,
                    ISO = sprachen.ISO,
                    Standard = false,
                    Kultur = sprachen.Kultur,
                    ISO2 = sprachen.ISO2
                };

                wawi.Insert(used);
                // The cache must be cleared after the insert, or cached lookups such as GetAll and
                // GetByIso would keep returning the state without the new row.
                TableObject.ClearCache<TSpracheUsed>(wawi);
                return used;
            }
        } catch(Exception ex){
            // Any database failure is logged as a warning and turned into a null result instead of
            // propagating.
            Log.Warning(ex);
        }

        return null;
    }
}
}

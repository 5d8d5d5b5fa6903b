using System;
using System.Globalization;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.NewTable{
    /// <summary>
/// Tabelle: TSprachen
/// </summary>
[Serializable]
public sealed class TSprachen
    : WawiTable, ITransformable<Draderel.Common.Interface.Sprache>{

    /// <summary>
    /// Spalten der Tabelle
    /// </summary>
    public enum Columns{
        /// <summary>
        /// Enum order fixes the column index: ID is 0 and the property indexers below (this[1] to
        /// this[5]) depend on this order, so inserting a member shifts every mapping.
        /// </summary>
        ID,
        NameEng,
        NameDeu,
        ISO,
        Kultur,
        ISO2,
    }

    /// <summary>
    /// Konstruktor.
    /// </summary>
    public TSprachen()
        : base(typeof(Columns)){
    }

    /// <summary>
    /// Name der Tabelle
    /// </summary>
    public override string TableName{ get{ return "tSprachen"; } }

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
    /// (cKultur)
    /// </summary>
    public String Kultur{
        get{ return (String) this[4]; }
        set{ this[4] = value; }
    }

    /// <summary>
    /// (cISO2)
    /// </summary>
    public String ISO2{
        get{ return (String) this[5]; }
        set{ this[5] = value; }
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
        this.RegisterColumn((int) Columns.Kultur, "cKultur");
        this.RegisterColumn((int) Columns.ISO2, "cISO2");
    }

    /// <summary>
    /// Wandelt diesen Wawi-Eintrag in ein wawi-unabhängiges Sprache-Objekt um.
    /// </summary>
    /// <returns>Das Sprache-Objekt.</returns>
    public Draderel.Common.Interface.Sprache Convert(){
        // Name takes the German column, so a row with only the English name yields a Sprache
        // without a name.
        var sprache = new Draderel.Common.Interface.Sprache{
            WawiId = this.Id,
            Name = this.NameDeu,
            Iso = this.ISO,
            Iso2 = this.ISO2
        };
        // An unknown or malformed culture name makes the CultureInfo constructor throw; the
        // exception is logged verbosely and swallowed, leaving Cultur null so the ISO fallbacks
        // below run.
        if(TextUtils.HasContent(this.Kultur)){
            ExceptionUtils.DoCatched(() => { sprache.Cultur = new CultureInfo(this.Kultur); }, false, Log.LogLevel.Verbose);
        }

        // Falls back first to the three-letter ISO code and only then to the two-letter one, so
        // when both are filled the ISO3 match wins.
        if(sprache.Cultur == null && sprache.Iso.HasContent()){
            var fromIso3 = Draderel.Common.Interface.Sprache.FromIso3(sprache.Iso);
            if(fromIso3 != null){
                sprache.Cultur = fromIso3.Cultur;
            }
        }

        if(sprache.Cultur == null && sprache.Iso2.HasContent()){
            var fromIso2 = Common.Interface.Sprache.FromIso2(sprache.Iso2);
            if(fromIso2 != null){
                sprache.Cultur = fromIso2.Cultur;
            }
        }

        return sprache;
    }

    /// <summary>
    /// Ermittelt aus der Tabelle die Sprache, die der des angegebenen Sprache-Objekts entspricht.
    /// </summary>
    /// <param name="wawi">Die Datenbankverbindung.</param>
    /// <param name="sprache">Sprache-Objekt anhand dessen Iso-Code die Sprache gefunden wird.</param>
    /// <returns>TSprache - Untergeordnete Klasse aus dem Datenbankmapping.</returns>
    public static TSprachen GetFromIso(DatabaseConnector wawi, Draderel.Common.Interface.Sprache sprache){
        // The lookup compares cISO with the value as given, unlike TSpracheUsed which lowercases
        // it; a null Iso on the argument is passed on unchecked.
        return TableObject.CachedExecuteFirst<TSprachen>(wawi, wawi.Select<TSprachen>().Where(Columns.ISO, sprache.Iso));
    }
}
}

/*
 * Maps rows of the tSteuerzone table to typed properties by column position and offers cached
 * lookups that return tax zone ids for a company and a country. The position of each enum member
 * is the index the property accessors pass to the base indexer, and RegisterColumns binds those
 * same positions to database column names, so the enum, the properties and the registration must
 * stay in step. GetSteuerzone hands off to a private single-row query. GetSteuerzonen and
 * GetAllSteuerzonenForFirma run broader and broader queries until one returns rows. GetFromId
 * loads full rows; every other query selects only the zone key.
 */
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable{
    [System.Serializable]
public sealed class TSteuerzone : WawiTable{
    /// <summary>
    /// Spalten der Tabelle
    /// </summary>
    private enum Columns{
        /// <summary>
        /// Position 0 holds the key column kSteuerzone, which is read and written through the
        /// Steuerzone property rather than through a separate ID member.
        /// </summary>
        Steuerzone,
        Firma,
        Name,
        LandIso,
        UStIdAusFirmenland,
        UstIdB2B,
        UstIdB2C,
    }

    /// <summary>
    /// Konstruktor.
    /// </summary>
    public TSteuerzone()
        : base(typeof(Columns)){
    }

    /// <summary>
    /// Name der Tabelle
    /// </summary>
    public override string TableName{ get{ return "tSteuerzone"; } }

    #region Properties

    // --- Zuordnung der Spalten --

    /// <summary>
    /// (kSteuerzone)
    /// </summary>
    public int Steuerzone{ get{ return this.GetValue<int>(0); } set{ this[0] = value; } }

    /// <summary>
    /// (kFirma)
    /// </summary>
    public int Firma{ get{ return this.GetValue<int>(1); } set{ this[1] = value; } }

    /// <summary>
    /// (cName)
    /// </summary>
    public string Name{
        get{ return (string) this[2]; }
        set{ this[2] = value; }
    }

    /// <summary>
    /// (cLandISO)
    /// </summary>
    public string LandIso{
        get{ return (string) this[3]; }
        set{ this[3] = value; }
    }

    /// <summary>
    /// (nUStIdAusFirmenland)
    /// </summary>
    public bool UStIdAusFirmenland{
        // nUStIdAusFirmenland is exposed as a bool through the DecodeIntBool and EncodeIntBool
        // helpers, while nUstIdB2B and nUstIdB2C below stay plain ints.
        get{ return this.DecodeIntBool(4); }
        set{ this.EncodeIntBool(4, value); }
    }

    /// <summary>
    /// (nUstIdB2B)
    /// </summary>
    public int UstIdB2B{ get{ return this.GetValue<int>(5); } set{ this[5] = value; } }

    /// <summary>
    /// (nUstIdB2C)
    /// </summary>
    public int UstIdB2C{ get{ return this.GetValue<int>(6); } set{ this[6] = value; } }

    #endregion

    /// <summary>
    /// Registriert die definierten Spalten
    /// </summary>
    protected override void RegisterColumns(){
        // Each cast must equal the index used by the matching property; for example,
        // Columns.LandIso is 3 and LandIso reads this[3], so reordering the enum alone would shift
        // every accessor.
        this.RegisterColumn((int) Columns.Steuerzone, "kSteuerzone");
        this.RegisterColumn((int) Columns.Firma, "kFirma");
        this.RegisterColumn((int) Columns.Name, "cName");
        this.RegisterColumn((int) Columns.LandIso, "cLandISO");
        this.RegisterColumn((int) Columns.UStIdAusFirmenland, "nUStIdAusFirmenland");
        this.RegisterColumn((int) Columns.UstIdB2B, "nUstIdB2B");
        this.RegisterColumn((int) Columns.UstIdB2C, "nUstIdB2C");
    }

    /// <summary>
    /// Ermittelt die Steuerzone.
    /// </summary>
    /// <param name="wawi">Die Datenbankverbindung.</param>
    /// <param name="firmaId">Die FirmenID.</param>
    /// <param name="sLandIso2">Der Iso-Code.</param>
    /// <returns>Die Steuerzone als int oder null wenn nicht vorhanden.</returns>
    private static int? GetZoneByFirmaLandIso(DatabaseConnector wawi, int firmaId, string sLandIso2){
        // Only the zone key is selected, so the returned row has just Steuerzone filled; the two
        // filters require a row to match both the company and the country code.
        SelectAction<TSteuerzone> sql = wawi
                                        .Select<TSteuerzone>()
                                        .ExplicitColumns(Columns.Steuerzone)
                                        .Where(Columns.Firma, firmaId)
                                        .Where(Columns.LandIso, sLandIso2);
        // When no row matches, first is null and the null-conditional access makes the result null
        // instead of 0.
        TSteuerzone first = TableObject.CachedExecuteFirst<TSteuerzone>(wawi, sql);
        return first?.Steuerzone;
    }

    /// <summary>
    /// Ermittelt die Steuerzone anhand der Firma und des Landes.
    /// </summary>
    /// <param name="wawi">Die Datenbankverbindung.</param>
    /// <param name="firmaId">Die FirmenID.</param>
    /// <param name="sLandIso2">Der Iso-Code.</param>
    /// <returns>Die Steuerzone als int oder null wenn nicht vorhanden.</returns>
    public static int? GetSteuerzone(DatabaseConnector wawi, int firmaId, string sLandIso2){
        // Performs the same single-row lookup as the private method.
        return GetZoneByFirmaLandIso(wawi, firmaId, sLandIso2);
    }

    /// <summary>
    /// Ermittelt mögliche Steuerzonen anhand mehrerer Kriterien.
    /// </summary>
    /// <param name="wawi">Die Datenbankverbindung.</param>
    /// <param name="firma">Die FirmenID.</param>
    /// <param name="isoVersandland">Der Iso-Code.</param>
    /// <returns>Liste mit den Steuerzonen-IDs.</returns>
    public static List<long> GetSteuerzonen(DatabaseConnector wawi, int firma, string isoVersandland = "DE"){
        // First step uses the exact company and country. For example, with firma 2 and "AT" and no
        // such row, the next steps try "AT" for any company, then every zone of company 2, then
        // rows with kFirma 0.
        var zonen = TableObject.CachedExecute<TSteuerzone>(wawi, wawi
                                                                 .Select<TSteuerzone>()
                                                                 .ExplicitColumns(Columns.Steuerzone)
                                                                 .Where(Columns.Firma, firma)
                                                                 .Where(Columns.LandIso, isoVersandland));
        // Second step drops the company filter, so zones of any company for this country are
        // taken.
        if(zonen.Count == 0){
            zonen = TableObject.CachedExecute<TSteuerzone>(wawi, wawi
                                                                 .Select<TSteuerzone>()
                                                                 .ExplicitColumns(Columns.Steuerzone)
                                                                 .Where(Columns.LandIso, isoVersandland));
        }

        // Third step drops the country filter and takes every zone of the company.
        if(zonen.Count == 0){
            zonen = TableObject.CachedExecute<TSteuerzone>(wawi, wawi
                                                                 .Select<TSteuerzone>()
                                                                 .ExplicitColumns(Columns.Steuerzone)
                                                                 .Where(Columns.Firma, firma));
        }

        // Last step takes rows stored with kFirma 0; if there are none either, zonen stays empty
        // and an empty list is returned.
        if(zonen.Count == 0){
            zonen = TableObject.CachedExecute<TSteuerzone>(wawi, wawi
                                                                 .Select<TSteuerzone>()
                                                                 .ExplicitColumns(Columns.Steuerzone)
                                                                 .Where(Columns.Firma, 0));
        }

        // The int key of each row is widened to long for the result list.
        return zonen.Select<TSteuerzone, long>(x => x.Steuerzone).ToList();
    }

    /// <summary>
    /// Repeats the last two steps of GetSteuerzonen: all zones of the company, or the kFirma 0
    /// zones when the company has none. Here the company id is a long, where GetSteuerzonen takes
    /// an int.
    /// </summary>
    public static List<long> GetAllSteuerzonenForFirma(DatabaseConnector wawi, long firma){
        var zonen = TableObject.CachedExecute<TSteuerzone>(wawi, wawi
                                                                 .Select<TSteuerzone>()
                                                                 .ExplicitColumns(Columns.Steuerzone)
                                                                 .Where(Columns.Firma, firma));
        if(zonen.Count == 0){
            zonen = TableObject.CachedExecute<TSteuerzone>(wawi, wawi
                                                                 .Select<TSteuerzone>()
                                                                 .ExplicitColumns(Columns.Steuerzone)
                                                                 .Where(Columns.Firma, 0));
        }

        return zonen.Select<TSteuerzone, long>(x => x.Steuerzone).ToList();
    }

    /// <summary>
    /// Unlike the other lookups, this loads every column of the row whose kSteuerzone equals the
    /// given id.
    /// </summary>
    public static TSteuerzone GetFromId(DatabaseConnector wawi, long kSteuerzoneId){
        return TableObject.CachedExecuteFirst<TSteuerzone>(wawi, wawi.Select<TSteuerzone>().Where(Columns.Steuerzone, kSteuerzoneId));
    }
}
}

using Draderel.Common.Database;
using Draderel.Common.Utils;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.NewTable{
    /// <summary>
/// Tabelle: TSteuerklasse
/// </summary>
[System.Serializable]
public sealed class TSteuerklasse : WawiTable{
    /// <summary>
    /// Spalten der Tabelle
    /// </summary>
    public enum Columns{
        /// <summary>
        /// Enum position equals the indexer used by the properties; Standard is index 2 even though
        /// its property is named KomplettAusgeliefert.
        /// </summary>
        ID,
        Name,
        Standard,
        Typ
    }

    /// <summary>
    /// Konstruktor.
    /// </summary>
    public TSteuerklasse()
        : base(typeof(Columns)){
    }

    /// <summary>
    /// Name der Tabelle
    /// </summary>
    public override string TableName{ get{ return "tSteuerklasse"; } }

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
    /// (nStandard)
    /// </summary>
    public bool KomplettAusgeliefert{
        get{ return this.DecodeIntBool(2); }
        set{ this.EncodeIntBool(2, value); }
    }

    /// <summary>
    /// (nTyp)
    /// </summary>
    public int Typ{
        get{ return this.GetValue<int>(3); }
        set{ this[3] = value; }
    }

    #endregion

    /// <summary>
    /// Registriert die definierten Spalten
    /// </summary>
    protected override void RegisterColumns(){
        this.RegisterColumn((int) Columns.ID, "kSteuerklasse");
        this.RegisterColumn((int) Columns.Name, "cName");
        this.RegisterColumn((int) Columns.Standard, "nStandard");
        this.RegisterColumn((int) Columns.Typ, "nTyp");
    }

    /// <summary>
    /// Ermittelt die als Standard markierte Steuerklasse (nur die ID wird geladen).
    /// </summary>
    /// <param name="wawi">Die Datenbankverbindung.</param>
    /// <returns>TSteuerklasse - Objekt</returns>
    public static TSteuerklasse GetIdFromStandard(DatabaseConnector wawi){
        // Only the ID is selected, so Name, Typ and the flag stay unset on the returned object;
        // null when no tax class is marked standard.
        return
            TableObject.CachedExecuteFirst<TSteuerklasse>(wawi,
                                                          wawi.Select<TSteuerklasse>()
                                                              .ExplicitColumns(Columns.ID)
                                                              .Where(Columns.Standard, true));
    }
}
}

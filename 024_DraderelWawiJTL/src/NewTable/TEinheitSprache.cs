using System;
using Draderel.Common.Database;


namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// Unit names per language, keyed by unit id and language id.
    /// </summary>
    [Serializable]
    public sealed class TEinheitSprache : WawiTable
    {
        private enum Columns
        {
            Id,
            Sprache,
            Name
        }

        public TEinheitSprache() : base(typeof(Columns)) { }

        public override string TableName { get { return "tEinheitSprache"; } }
        public int Sprache { get { return GetValue<int>((int)Columns.Sprache); } set { this[(int)Columns.Sprache] = value; } }
        public string Name { get { return (string)this[(int)Columns.Name]; } set { this[(int)Columns.Name] = value; } }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Id, "kEinheit");
            RegisterColumn((int)Columns.Sprache, "kSprache");
            RegisterColumn((int)Columns.Name, "cName");
        }


        /// <summary>
        /// Berechnet einen Namen für die Maßeinheit mithilfe der Einheitnummer
        /// </summary>
        /// <param name="wawi">Verbindung über wawi DBC</param>
        /// <param name="id">ID der Einheit</param>
        /// <param name="sprache">ID der Sprache (Standard: 1,Deutsch)</param>
        /// <returns>Gibt den Namen (z.B. "kg" oder "m" zurück. Wenn der Name nicht gefunden wird, wird ein leerer String zurückgegeben</returns>
        public static string GetNameById(DatabaseConnector wawi, int id, int sprache = 1)
        {
            // Ids of zero or below never match a unit, so an empty name is returned without a
            // query.
            if (id <= 0)
                return string.Empty;

            try
            {
                //Führt SQL-Query aus:
                TEinheitSprache tes = TableObject.CachedExecuteFirst<TEinheitSprache>(wawi, wawi.Select<TEinheitSprache>()
                    .Where(Columns.Id, id)
                    .Where(Columns.Sprache, sprache));

                //Hauptsache, kein Null-Pointer:
                return tes?.Name ?? string.Empty;
            }
            catch (Exception ex)
            {
                // Query errors are logged and turned into an empty name, so callers cannot tell a
                // failed lookup from a unit without a name in this language.
                Common.Logging.Log.Warning(ex);

                //Falls die Query nicht funktioniert, leerer String:
                return string.Empty;
            }

        }

    }
}

/*
 * Maps tVersandklasse rows, an id and a name, and converts them into the exchange type
 * Versandklasse through ITransformable. GetNameFromId reads a single name by id through the base
 * class's cached select and returns an empty string when nothing is found or the query fails.
 */
using System;
using Draderel.Common.Database;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TVersandklasse : WawiTable, ITransformable<Versandklasse>
    {
        public enum Columns
        {
            ID = 0,
            Name = 1
        }

        #region Properties

        public override string TableName
        {
            get { return "tVersandklasse"; }
        }

        public string Name
        {
            get { return this[(int)Columns.Name] as string; }
            set { this[(int)Columns.Name] = value; }
        }

        #endregion

        public TVersandklasse()
            : base(typeof(Columns))
        {
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kVersandklasse");
            RegisterColumn((int)Columns.Name, "cName");
        }

        /// <summary>
        /// Copies only id and name, so the result carries no other data from the row.
        /// </summary>
        public Versandklasse Convert()
        {
            Versandklasse versandKlasse = new Versandklasse();

            versandKlasse.WawiId = Id;
            versandKlasse.Name = Name;

            return versandKlasse;
        }

        public static string GetNameFromId(DatabaseConnector wawi, int id)
        {
            // Only the Name column is loaded, since the name is the one value the caller gets
            // back.
            SelectAction<TVersandklasse> selectAction = wawi.Select<TVersandklasse>()
                .ExplicitColumns(Columns.Name)
                .Where(Columns.ID, id);

            try
            {
                TVersandklasse tVersandklasse = CachedExecuteFirst(wawi, selectAction);
                return tVersandklasse?.Name ?? string.Empty;
            }
            catch (Exception e)
            {
                Log.Warning(e);
                return string.Empty;
            }
        }
    }
}

using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// Writing manufacturers, as the catalogue data connectors add the ones they find.
    /// </summary>
    public sealed partial class THersteller
    {
        /// <summary>
        /// Whether a manufacturer with exactly this name is stored.
        /// </summary>
        public static bool ExistsByName(DatabaseConnector wawi, string name)
        {
            return wawi.ExistsFunction<THersteller>().Where(Columns.Name, name).Execute();
        }

        /// <summary>
        /// A new manufacturer with this name, not yet stored.
        /// </summary>
        public static THersteller Build(string name)
        {
            return new THersteller { Name = name };
        }

        /// <summary>
        /// Inserts the manufacturer, or updates it when it has an id.
        /// </summary>
        public static void Save(DatabaseConnector wawi, THersteller tHersteller)
        {
            if (tHersteller.Id <= 0)
            {
                wawi.Insert(tHersteller);
                return;
            }

            wawi.Update(tHersteller).Execute();
        }
    }
}

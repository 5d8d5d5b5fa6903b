using System.Globalization;
using System.Resources;

namespace Draderel.Core.Properties
{
    /// <summary>
    /// The core service's resources (Properties/Resources.resx): the SQL scripts it runs against the
    /// ERP database (wawi...) and its own database (draderel..., unicorn...), kept in Properties/Sql.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Draderel.Core.Properties.Resources", typeof(Resources).Assembly));

        internal static CultureInfo Culture { get; set; }

        /// <summary>The SQL script wawi.sql.</summary>
        internal static string wawi => ResourceManager.GetString("wawi", Culture);

        /// <summary>The SQL script wawiFunction.sql.</summary>
        internal static string wawiFunction => ResourceManager.GetString("wawiFunction", Culture);

        /// <summary>The SQL script wawiView.sql.</summary>
        internal static string wawiView => ResourceManager.GetString("wawiView", Culture);

        /// <summary>The SQL script wawiProcedure.sql.</summary>
        internal static string wawiProcedure => ResourceManager.GetString("wawiProcedure", Culture);

        /// <summary>The SQL script wawiTrigger.sql.</summary>
        internal static string wawiTrigger => ResourceManager.GetString("wawiTrigger", Culture);

        /// <summary>The SQL script wawiClear.sql.</summary>
        internal static string wawiClear => ResourceManager.GetString("wawiClear", Culture);

        /// <summary>The SQL script draderelView.sql.</summary>
        internal static string draderelView => ResourceManager.GetString("draderelView", Culture);

        /// <summary>The SQL script unicornProcedure.sql.</summary>
        internal static string unicornProcedure => ResourceManager.GetString("unicornProcedure", Culture);

        /// <summary>The SQL script draderelTrigger.sql.</summary>
        internal static string draderelTrigger => ResourceManager.GetString("draderelTrigger", Culture);

        /// <summary>The SQL script draderelClear.sql.</summary>
        internal static string draderelClear => ResourceManager.GetString("draderelClear", Culture);
    }
}

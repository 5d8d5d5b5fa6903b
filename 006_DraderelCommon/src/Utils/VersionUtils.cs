using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Draderel.Utils
{
    /// <summary>
    /// The program's versions: the running version and the releases that bring database updates
    /// or rescheduling (UpdateQueries, UpdateScheduler), oldest first.
    /// </summary>
    public static partial class VersionUtils
    {
        private static readonly string[] Releases =
        {
            "2.0.4.1", "2.1.0.4", "2.1.0.6", "2.1.0.7", "2.1.0.14", "2.1.0.15", "2.1.0.21", "2.1.0.22", "2.1.0.27",
            "2.1.0.28", "2.1.0.29", "2.1.0.30", "2.1.0.31", "2.1.0.32", "2.1.0.33", "2.1.0.34", "2.2.0.0", "2.2.0.1", "2.2.0.2"
        };

        public static IReadOnlyList<Version> Versions { get; } = Releases.Select(Version.Parse).OrderBy(v => v).ToList();

        private static Version _version;

        /// <summary>
        /// The version of the running program, unless set (the updater sets the version it installed).
        /// </summary>
        public static Version Version
        {
            get => _version ?? (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version;
            set => _version = value;
        }

        public static Version Standardversion => Version;
    }
}

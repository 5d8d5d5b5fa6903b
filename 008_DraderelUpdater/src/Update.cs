using System;
using Draderel.Common.Logging;

namespace Draderel.Updater
{
    /// <summary>
    /// What is left to do after the update installer has copied a newer program version: the
    /// installed version is recorded (settings and VersionManager), when it is not older than the
    /// version that ran before.
    /// </summary>
    public class Update
    {
        /// <summary>
        /// When true, an update only counts as local when the settings' token equals the registry's
        /// (see Program.IsLocal).
        /// </summary>
        public const bool CHECKTOKEN = true;

        public Version InstalledVersion { get; }

        public Version PreviousVersion { get; }

        public Update(Version installedVersion, Version previousVersion)
        {
            InstalledVersion = installedVersion;
            PreviousVersion = previousVersion;
        }

        public bool Apply()
        {
            if (!VersionComparer.IsVersionHeigherOrEqual(InstalledVersion, PreviousVersion))
            {
                Log.Info("Installed version {0} is older than {1}, nothing to apply", InstalledVersion, PreviousVersion);
                return false;
            }

            VersionManager.Version = InstalledVersion;
            return Program.TrySetVersion(InstalledVersion);
        }
    }
}

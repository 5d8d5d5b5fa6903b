/*
 * Exposes the running version and answers update and version queries; applied-update flags come
 * from settings loaded through one database connector built once in the static constructor.
 */
using System;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Utils;

namespace Draderel.Updater
{
    static class VersionManager
    {
        private static readonly DatabaseConnector UnicornConnector;

        static VersionManager()
        {
            UnicornConnector = new DatabaseConnector(new UnicornLogin());
        }

        #region Version
        public static Version Version
        {
            get { return VersionUtils.Version; }
            set { VersionUtils.Version = value; }
        } 
        #endregion
        
        #region IsUpdateApplied
        public static bool IsUpdateApplied(int updateNr)
        {
            bool result = false;
            try
            {
                // Settings are reloaded on every call, and any exception from loading or indexing
                // AppliedUpdates is swallowed, so the update then counts as not applied.
                result = SettingsConnector.LoadSettings(UnicornConnector).AppliedUpdates[updateNr];
            }
            catch (Exception)
            {
            }

            return result;
        }
        #endregion

        #region IsVersionHeigherOrEqual
        public static bool IsVersionHeigherOrEqual(Version version)
        {
            return VersionComparer.IsVersionHeigherOrEqual(Version, version);
        } 
        #endregion
    }
}

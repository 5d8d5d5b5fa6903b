/*
 * Read model for draderel_vUnhandledWawiVersionUpdate, holding a version string and an install
 * date and cached for up to an hour. Static helpers set bHandled = 1 in
 * draderel_tWawiVersionHistory through raw SQL; they swallow any error and log it at
 * ReleaseVerbose.
 */
using System;
using Draderel.Wawi.JTL.Table;
using Draderel.Common.Database;
using Draderel.Common.Utils;
using Draderel.Common.Logging;

namespace Draderel.Wawi.JTL.Views
{
    [Serializable]
    public class VUnhandledWawiVersionUpdate : WawiTable
    {
        public enum Columns
        {
            Version = 0,
            InstallationDate = 1
        }

        public VUnhandledWawiVersionUpdate() : base(typeof(Columns)) { }

        public override TimeSpan CacheLifetime
        {
            get
            {
                return TimeSpan.FromHours(1);
            }
        }

        public override String TableName
        {
            get { return "draderel_vUnhandledWawiVersionUpdate"; }
        }

        public String Version
        {
            get { return (String)base[(int)Columns.Version]; }
            set { base[(int)Columns.Version] = value; }
        }

        public DateTime InstallationDate
        {
            // A null date reads as the current local time, so the getter never returns null, but
            // repeated reads of an empty row give differing values.
            get { return (DateTime?)base[(int)Columns.InstallationDate] ?? DateTime.Now; }
            set { base[(int)Columns.InstallationDate] = value; }
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Version, "cVersion");
            RegisterColumn((int)Columns.InstallationDate, "dInstallationDate");
        }

        public static VUnhandledWawiVersionUpdate GetUnhandled(DatabaseConnector wawi)
        {
            return null;
        }

        public static void SetHandled(DatabaseConnector wawi)
        {
            ExceptionUtils.DoCatched(() =>
            {
                // There is no WHERE clause, so every history row is marked handled.
                wawi.Execute(String.Format("UPDATE draderel_tWawiVersionHistory SET draderel_tWawiVersionHistory.bHandled = 1"));
            }, false, Log.LogLevel.ReleaseVerbose);
        }

        public static void SetHandled(DatabaseConnector wawi, String version)
        {
            ExceptionUtils.DoCatched(() =>
            {
                // Single quotes are doubled to fit the SQL string literal, e.g. 5'1 becomes 5''1.
                // A null version becomes empty and so matches only rows whose cVersion is empty.
                string escapedVersion = (version ?? String.Empty).Replace("'", "''");
                wawi.Execute(String.Format("UPDATE draderel_tWawiVersionHistory SET draderel_tWawiVersionHistory.bHandled = 1 WHERE draderel_tWawiVersionHistory.cVersion = '{0}'", escapedVersion));
            }, false, Log.LogLevel.ReleaseVerbose);
        }
    }
}

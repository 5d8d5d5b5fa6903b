#region Using Directives

using System;
using Draderel.Utils;

#endregion

namespace Draderel.Common.Utils
{
    /// <summary>
    /// Provides access to registry for exchanging parameter
    /// </summary>
    public static class RegistryFlags
    {
        /// <summary>
        /// Old Wawi asks this bit, werther Servicerun is in progress
        /// </summary>
        public static Boolean UpdateInProgress
        {
            // The flag is stored as text. A value that cannot be parsed is read as false.
            get => TextUtils.CatchParseErrors(readAccess.Value["UpdateInProgress"], Boolean.Parse, false);
            set => writeAccess.Value["UpdateInProgress"] = TextUtils.ToString(value, false);
        }

        /// <summary>
        /// Old Wawi asks this bit, how long to wait
        /// </summary>
        public static DateTime? UpdateInProgressValid
        {
            // DateTime.Parse uses the current culture, so a value written under another culture
            // may not read back.
            get => TextUtils.CatchParseErrors<DateTime?>(readAccess.Value["UpdateInProgressValid"], value => DateTime.Parse(value), null);
            set => writeAccess.Value["UpdateInProgressValid"] = TextUtils.ToString(value, false);
        }

        /// <summary>
        /// connection parameter from garnenia to unicorn
        /// </summary>
        public static String Token
        {
            get => readAccess.Value["Token"];
            set => writeAccess.Value["Token"] = value;
        }

        /// <summary>
        /// Each access object is created only on first use, so a process that only reads never
        /// requests the write access.
        /// </summary>
        private static readonly Lazy<RegistryAccess> readAccess = new Lazy<RegistryAccess>(() => RegistryAccess.Get());
        private static readonly Lazy<RegistryAccess> writeAccess = new Lazy<RegistryAccess>(() => RegistryAccess.Get(true));
    }
}

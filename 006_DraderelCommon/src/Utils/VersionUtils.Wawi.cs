using System;
using System.Collections.Generic;

namespace Draderel.Utils
{
    public static partial class VersionUtils
    {
        /// <summary>
        /// The add-on versions that fit a Wawi version, as "minVersion" and "maxVersion". Which add-on
        /// release supports which Wawi version is published with the update packages of the update
        /// server (their MinWawiVersion fields); without that list here the answer is unknown: null,
        /// and the callers then neither start the updater nor report a Wawi version as unfit.
        /// </summary>
        public static Dictionary<string, Version> GetUnicornVersion(Version wawiVersion)
        {
            if (wawiVersion == null)
            {
                throw new ArgumentNullException(nameof(wawiVersion));
            }
            return null;
        }
    }
}

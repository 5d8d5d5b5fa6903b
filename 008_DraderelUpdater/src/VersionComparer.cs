using System;

namespace Draderel.Updater
{
    /// <summary>
    /// Compares program versions; a missing version counts as lower than any other.
    /// </summary>
    static class VersionComparer
    {
        public static bool IsVersionHeigherOrEqual(Version version, Version other)
        {
            return Compare(version, other) >= 0;
        }

        private static int Compare(Version version, Version other)
        {
            if (version == null)
            {
                return other == null ? 0 : -1;
            }
            return version.CompareTo(other);
        }
    }
}

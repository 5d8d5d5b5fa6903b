/*
 * Adds extension methods that walk a BestellVersandInfo's LieferscheinVersandInfos list, where
 * each entry holds its own VersandInfos collection: one tests whether any entry has items, the
 * other flattens every entry's items into one sequence.
 */
using System.Collections.Generic;

namespace Draderel.Common.Interface
{
    public static class BestellVersandInfoExtension
    {
        public static bool HasVersandInfo(this BestellVersandInfo bestellVersandInfo)
        {
            // Exists stops at the first entry with a non-empty VersandInfos, and an empty list
            // gives false.
            return bestellVersandInfo.LieferscheinVersandInfos.Exists(v => v.VersandInfos.Count > 0);
        }

        /// <summary>
        /// The iterator is deferred, so the lists are read only during enumeration.
        /// </summary>
        public static IEnumerable<VersandInfo> GetAllVersandInfos(this BestellVersandInfo bestellVersandInfo)
        {
            foreach (var versandInfo in bestellVersandInfo.LieferscheinVersandInfos)
            {
                foreach (var info in versandInfo.VersandInfos)
                {
                    yield return info;
                }
            }
        }
    }
}

/*
 * Extends BestellungsInfo with a completeness flag and a list of LieferscheinVersandInfo entries,
 * which the constructor creates empty.
 */
using System;
using System.Collections.Generic;

namespace Draderel.Interface
{
    public class BestellVersandInfo : BestellungsInfo
    {
        public Boolean Complete { get; set; }

        /// <summary>
        /// Callers can change the list's contents, but the list itself is fixed at construction.
        /// </summary>
        public List<LieferscheinVersandInfo> LieferscheinVersandInfos { get; private set; }

        public BestellVersandInfo(Bestellung bestellung)
            : base(bestellung)
        {
            LieferscheinVersandInfos = new List<LieferscheinVersandInfo>();
        }
    }
}

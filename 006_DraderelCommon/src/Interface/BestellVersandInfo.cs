/*
 * Shipping record for one order that collects delivery-note shipping entries; callers set
 * Complete.
 */
using System;
using System.Collections.Generic;

namespace Draderel.Common.Interface
{
    public class BestellVersandInfo : BestellungsInfo
    {
        public List<LieferscheinVersandInfo> LieferscheinVersandInfos { get; }

        public bool Complete { get; set; }

        public BestellVersandInfo(Bestellung bestellung)
            : base(bestellung)
        {
            if (bestellung == null)
            {
                throw new ArgumentNullException(nameof(bestellung));
            }

            // Created once in the constructor and has no setter, so callers fill this list rather
            // than replacing it.
            LieferscheinVersandInfos = new List<LieferscheinVersandInfo>();
        }
    }
}

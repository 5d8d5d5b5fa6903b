/*
 * Carrier entry without a tracking URL, whose IsDeliveredToday always returns false. IsLogistiker
 * compares only the leading letters of a name, so "trans-o-flex" is cut at the first hyphen to
 * "TRANS", which is an entry of this list.
 */
using System.Collections.Generic;
using System.Drawing;
using Draderel.Utils;

namespace Draderel.Common.Exchange.Logistiker
{
    public class TransOFlex : LogistikerBase
    {
        public override Bitmap Logo { get; } = Properties.Resources.transOFlex;

        public override string Name { get; } = "trans-o-flex";
        public override string TrackingUrl { get; } = string.Empty;

        protected override IReadOnlyList<string> NotationScope { get; } = new[]
        {
            "TOF",
            "TRANS-O-FLEX",
            "TRANSOFLEX",
            "TRANSO",
            "TRANS",
            "TOFLEX",
            "FLEX",
            "TRANSOF",
            "T-O-F"
        };

        protected override IReadOnlyList<string> InZustellung { get; }

        protected override IReadOnlyList<string> ZustellungFertig { get; }

        public override bool IsDeliveredToday(Sending sending)
        {
            return false;
        }

        public override string Between { get; }
    }
}

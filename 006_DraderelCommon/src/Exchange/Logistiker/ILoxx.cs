/*
 * Carrier entry using the base page check: a page containing "in zustellung" but not "zugestellt",
 * ignoring case, counts as delivered today. Names are matched against the listed spellings,
 * including the combined "DPDILOXX" and "DPDMYBUSINESS" forms.
 */
using System.Collections.Generic;
using System.Drawing;
using Draderel.Utils;

namespace Draderel.Common.Exchange.Logistiker
{
    public sealed class ILoxx : LogistikerBase
    {
        public override Bitmap Logo { get; } = Properties.Resources.iloxx;

        public override string Name { get; } = "Iloxx";
        public override string TrackingUrl { get; } = "http://www.iloxx.de/net/einzelversand/tracking.aspx?ix=#IdentCode#";

        protected override IReadOnlyList<string> NotationScope { get; } = new[]
        {
            "ILOXX",
            "ILOX",
            "DPDILOXX",
            "DPDILOX",
            "DPDMYBUSINESS",
            "MYBUSINESS"
        };

        protected override IReadOnlyList<string> InZustellung { get; } = new[]
        {
            "in zustellung"
        };

        protected override IReadOnlyList<string> ZustellungFertig { get; } = new[]
        {
            "zugestellt"
        };

        public override string Between { get; }
    }
}

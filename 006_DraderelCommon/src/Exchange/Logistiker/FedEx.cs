/*
 * Carrier entry using the base page check: a page containing "zustellung" and not "zugestellt",
 * compared without case, counts as delivered today. The URL template needs only #IdentCode#, and
 * the short spellings "FED" and "FDX" also identify the carrier.
 */
using System.Collections.Generic;
using System.Drawing;
using Draderel.Utils;

namespace Draderel.Common.Exchange.Logistiker
{
    public sealed class FedEx : LogistikerBase
    {
        public override Bitmap Logo { get; } = Properties.Resources.fedEx;

        public override string Name { get; } = "FedEx";
        public override string TrackingUrl { get; } = @"https://www.fedex.com/fedextrack/?tracknumbers=#IdentCode#&locale=de_DE&cntry_code=de";

        protected override IReadOnlyList<string> NotationScope { get; } = new[]
        {
            "FEDEX",
            "FEDERALEXPRESS",
            "FEDEXCORPORATION",
            "FED",
            "FDX"
        };

        protected override IReadOnlyList<string> InZustellung { get; } = new[]
        {
            "zustellung"
        };

        protected override IReadOnlyList<string> ZustellungFertig { get; } = new[]
        {
            "zugestellt"
        };

        public override string Between { get; }
    }
}

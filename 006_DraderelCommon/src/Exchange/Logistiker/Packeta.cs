/*
 * Carrier entry whose URL template takes only #IdentCode#. IsDeliveredToday always returns false,
 * so no page is fetched, the status lists remain null and Between stays null. The spellings cover
 * the bare name plus domain and company-suffix forms.
 */
using System.Collections.Generic;
using System.Drawing;
using Draderel.Utils;

namespace Draderel.Common.Exchange.Logistiker
{
    public sealed class Packeta : LogistikerBase
    {
        public override Bitmap Logo { get; } = Properties.Resources.packeta;

        public override string Name { get; } = "Packeta";
        public override string TrackingUrl { get; } = @"https://tracking.packeta.com/de/?id=#IdentCode#";

        protected override IReadOnlyList<string> NotationScope { get; } = new[]
        {
            "PACKETA",
            "PACKETA.DE",
            "PACKETADE",
            "PACKETAGMBH",
            "PACKETAECOMMERCE",
            "PACKETAECOMMERCEGMBH"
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

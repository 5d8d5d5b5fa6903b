/*
 * Carrier entry with a display name, logo and spellings only. The tracking URL is empty, so
 * UrlAufbereiten returns an empty string and the URL-based IsLogistiker checks are skipped.
 * IsDeliveredToday is fixed at false.
 */
using System.Collections.Generic;
using System.Drawing;
using Draderel.Utils;

namespace Draderel.Common.Exchange.Logistiker
{
    public sealed class DHLExpress : LogistikerBase
    {
        public override Bitmap Logo { get; } = Properties.Resources.dhlExpress;

        public override string Name { get; } = "DHL Express";
        public override string TrackingUrl { get; } = "";

        protected override IReadOnlyList<string> NotationScope { get; } = new[]
        {
            "DHLEXPRESS",
            "DHL-EXPRESS",
            "DHL.EXPRESS",
            "DHL_EXPRESS"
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

/*
 * Carrier entry with a logo, name and spellings only. The empty TrackingUrl makes UrlAufbereiten
 * return empty and skips the URL-based IsLogistiker checks. IsDeliveredToday always returns false,
 * so the null status lists are never read.
 */
using System.Collections.Generic;
using System.Drawing;
using Draderel.Utils;

namespace Draderel.Common.Exchange.Logistiker
{
    public sealed class Liefery: LogistikerBase
    {
        public override Bitmap Logo { get; } = Properties.Resources.liefery;

        public override string Name { get; } = "Liefery";
        public override string TrackingUrl { get; } = string.Empty;

        protected override IReadOnlyList<string> NotationScope { get; } = new[]
        {
            "LIEFERY",
            "LIEFERFACTORY",
            "LIEFERFACTORYGMBH"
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

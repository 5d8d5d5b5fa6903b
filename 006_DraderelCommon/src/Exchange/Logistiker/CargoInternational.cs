/*
 * Supplies one carrier's fixed data to LogistikerBase: a logo, a display name, a tracking URL
 * template whose #IdentCode# placeholder UrlAufbereiten fills, and the spellings IsLogistiker
 * accepts. IsDeliveredToday always returns false here, so no page is fetched, the null status
 * lists are never read and Between stays null.
 */
using System.Collections.Generic;
using System.Drawing;
using Draderel.Utils;

namespace Draderel.Common.Exchange.Logistiker
{
    public sealed class CargoInternational : LogistikerBase
    {
        public override Bitmap Logo { get; } = Properties.Resources.cargointernational;

        public override string Name { get; } = "CargoInternational";
        public override string TrackingUrl { get; } = @"https://www.cargointernational.de/sendungsverfolgung/tracking/#IdentCode#";

        protected override IReadOnlyList<string> NotationScope { get; } = new[]
        {
            "CARGOINTERNATIONAL",
            "CARGOINTERNATIONAL.DE",
            "CARGOINTERNATIONALDE",
            "CARGOINTERNATIONALGMBH",
            "CARGOINTERNATIONAL.DEGMBH",
            "CARGOINTERNATIONALDEGMBH"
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

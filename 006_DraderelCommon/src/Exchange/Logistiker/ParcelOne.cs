/*
 * Carrier entry whose URL template needs both #IdentCode# and #PLZ#; UrlAufbereiten fills the
 * latter from the customer address postal code when present. IsDeliveredToday always returns
 * false, so the template is not used for page checks here.
 */
using System.Collections.Generic;
using System.Drawing;
using Draderel.Utils;

namespace Draderel.Common.Exchange.Logistiker
{
    public sealed class ParcelOne : LogistikerBase
    {
        public override Bitmap Logo { get; } = Properties.Resources.parcelOne;

        public override string Name { get; } = "PARCEL.ONE";
        public override string TrackingUrl { get; } = @"https://parcel.one/tracking?trackno=#IdentCode#&zip=#PLZ#";

        protected override IReadOnlyList<string> NotationScope { get; } = new[]
        {
            "PARCELONE",
            "PARCEL.ONE",
            "PARCEL.ONEGMBH",
            "PARCELONEGMBH"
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

/*
 * Carrier entry using the base page check. "wird zugestellt" marks the parcel as in delivery,
 * while "wurde zugestellt", "abholung" or "angetroffen" anywhere on the page, compared without
 * case, turns the result to false.
 */
using System.Collections.Generic;
using System.Drawing;
using Draderel.Utils;

namespace Draderel.Common.Exchange.Logistiker
{
    public sealed class TNT : LogistikerBase
    {
        public override Bitmap Logo { get; } = Properties.Resources.tnt;

        public override string Name { get; } = "TNT";
        public override string TrackingUrl { get; } = "http://www.tnt.de/servlet/Tracking?respCountry=de&respLang=de&navigation=1&page=1&sourceID=1&sourceCountry=ww&plazaKey=&refs=&requesttype=GEN&genericSiteIdent=&searchType=CON&cons=#IdentCode#";

        protected override IReadOnlyList<string> NotationScope { get; } = new[]
        {
            "TNT",
            "TNTEXPRESS",
            "TNTEXPRES"
        };

        protected override IReadOnlyList<string> InZustellung { get; } = new[]
        {
            "wird zugestellt"
        };

        protected override IReadOnlyList<string> ZustellungFertig { get; } = new[]
        {
            "wurde zugestellt",
            "abholung",
            "angetroffen"
        };

        public override string Between { get; }
    }
}

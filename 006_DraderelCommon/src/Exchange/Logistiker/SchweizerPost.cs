/*
 * Carrier entry using the base page check. A page containing "zustellstelle", "die zustellung" or
 * "feldpost" counts as in delivery unless any of the veto words below appears, all compared
 * without case.
 */
using System.Collections.Generic;
using System.Drawing;
using Draderel.Utils;

namespace Draderel.Common.Exchange.Logistiker
{
    public sealed class SchweizerPost : LogistikerBase
    {
        public override Bitmap Logo { get; } = Properties.Resources.schweizerPost;

        public override string Name { get; } = "Schweizer Post";
        public override string TrackingUrl { get; } = @"http://www.post.ch/swisspost-tracking?formattedParcelCodes=#IdentCode#;&p_language=de";

        protected override IReadOnlyList<string> NotationScope { get; } = new[]
        {
            "POSTCH",
            "POSTSCHWEIZ",
            "POSTSWISS",
            "SCHWEIZERPOST",
            "SCHWEIZERISCHEPOST",
            "SCHWEIZPOST",
            "SWISSPOST",
            "SP",
            "SPOST"
        };

        protected override IReadOnlyList<string> InZustellung { get; } = new[]
        {
            "zustellstelle",
            "die zustellung",
            "feldpost"
        };

        /// <summary>
        /// "abhol" is matched as a substring, so longer words containing it, such as "abholung",
        /// also veto a true result.
        /// </summary>
        protected override IReadOnlyList<string> ZustellungFertig { get; } = new[]
        {
            "zugestellt",
            "zustellversuch",
            "nicht erfolgreich",
            "abhol",
            "verweigert",
            "postfach",
            "postlagernd"
        };

        public override string Between { get; }
    }
}

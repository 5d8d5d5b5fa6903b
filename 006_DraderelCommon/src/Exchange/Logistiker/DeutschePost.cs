/*
 * Carrier entry using the base page check: a page containing "in der zustellung" but not
 * "zugestellt" counts as delivered today. Its URL template also carries #Tag#, #Monat# and #Jahr#.
 * UrlAufbereiten fills these from the sending's SendDate as a two-digit day, two-digit month and
 * four-digit year, and leaves them unreplaced when SendDate is missing.
 */
using System.Collections.Generic;
using System.Drawing;
using Draderel.Utils;

namespace Draderel.Common.Exchange.Logistiker
{
    public sealed class DeutschePost : LogistikerBase
    {
        public override Bitmap Logo { get; } = Properties.Resources.deutschePost;

        public override string Name { get; } = "Deutsche Post";
        public override string TrackingUrl { get; } = @"https://www.deutschepost.de/sendung/simpleQueryResult.html?form.sendungsnummer=#IdentCode#&form.einlieferungsdatum_tag=#Tag#&form.einlieferungsdatum_monat=#Monat#&form.einlieferungsdatum_jahr=#Jahr#";

        protected override IReadOnlyList<string> NotationScope { get; } = new[]
        {
            "POST",
            "POSTDE",
            "POSTDEUTSCHLAND",
            "DEUTSCHEPOST",
            "DP",
            "DPOST",
            "INTERNETMARKE"
        };

        protected override IReadOnlyList<string> InZustellung { get; } = new[]
        {
            "in der zustellung"
        };

        protected override IReadOnlyList<string> ZustellungFertig { get; } = new[]
        {
            "zugestellt"
        };

        public override string Between { get; }
    }
}

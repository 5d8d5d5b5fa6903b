/*
 * Describes the Austrian postal carrier purely through data: its name, tracking page, logo,
 * accepted name spellings and status phrase lists. It overrides no methods, so all of its
 * behaviour comes from LogistikerBase.
 */
using System.Collections.Generic;
using System.Drawing;
using Draderel.Common.Exchange.Logistiker;
using Draderel.Common.Properties;

namespace Draderel.Common.Exchange.Logistiker
{
    public sealed class ÖsterreichischePost : LogistikerBase
    {
        /// <summary>
        /// Between has no value and reads as null.
        /// </summary>
        public override string Between { get; }
        public override string Name { get; } = "Österreichische Post";

        public override string TrackingUrl { get; } = "http://www.post.at/tnt_result.php?pnum0=#IdentCode#&x=9&y=7";

        /// <summary>
        /// The spellings cover Ö versus OE, the single-R form ÖSTEREICH, and short forms such as
        /// ÖP, all upper-case without spaces.
        /// </summary>
        protected override IReadOnlyList<string> NotationScope { get; } = new[]
        {
            "POSTAT",
            "POSTÖSTERREICH",
            "POSTÖSTEREICH",
            "POSTOESTERREICH",
            "POSTOESTEREICH",
            "ÖSTERREICHERPOST",
            "ÖSTERREICHISCHEPOST",
            "OESTERREICHERPOST",
            "OESTERREICHISCHEPOST",
            "ÖSTERREICHPOST",
            "OESTERREICHPOST",
            "ÖSTEREICHERPOST",
            "ÖSTEREICHISCHEPOST",
            "OESTEREICHERPOST",
            "OESTEREICHISCHEPOST",
            "ÖSTEREICHPOST",
            "OESTEREICHPOST",
            "ÖP",
            "ÖPOST",
            "OEPOST"
        };

        protected override IReadOnlyList<string> InZustellung { get; } = new[]
        {
            "in zustellung"
        };

        /// <summary>
        /// The umlaut spelling "übergeben" and its "ue" transliteration are both listed, each in
        /// lower case.
        /// </summary>
        protected override IReadOnlyList<string> ZustellungFertig { get; } = new[]
        {
            "zugestellt",
            "uebergeben",
            "übergeben"
        };

        public override Bitmap Logo { get; } = Resources.oesterreichischePost;
    }
}

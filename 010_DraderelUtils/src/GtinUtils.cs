/*
 * Validates GTIN-8, -12, -13 and -14 codes by format and check digit, and optionally by their
 * three-digit prefix. IsValidGtin rejects blank input, matches the digit-count pattern, left-pads
 * the code to 14 digits and checks the weighted digit sum. Only when checkCountry is set does it
 * pass the padded code to IsValidCountry, which compares the first three significant digits
 * against the ranges in ValidEanCountryPrefixList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Draderel.Utils
{
    public static class GtinUtils
    {
        /// <summary>
        /// Accepts exactly 8 digits, or 12 to 14 digits, with nothing else around them; strings of
        /// 9, 10 or 11 digits, and any sign, space or separator, fail the match.
        /// </summary>
        static readonly Regex GtinRegex = new Regex(@"^(\d{8}|\d{12,14})$");
        /// <summary>
        /// Each entry is built with Enumerable.Range(start, count), but IsValidCountry reads only
        /// its First() and Count(). An entry therefore passes prefixes from its first argument up
        /// to its second: Range(100, 139) passes 100 to 139, and Range(380, 380) passes only 380.
        /// Prefixes in the gaps between entries, such as 140 to 199, fail.
        /// </summary>
        static readonly IReadOnlyList<IEnumerable<int>> ValidEanCountryPrefixList = new List<IEnumerable<int>>() {
            // http://eanpl.org/eanpl/eng/downloads/milestones/ean13/331.html
            Enumerable.Range(100, 139),
            Enumerable.Range(200, 299),
            Enumerable.Range(300, 379),
            Enumerable.Range(380, 380),
            Enumerable.Range(383, 383),
            Enumerable.Range(385, 385),
            Enumerable.Range(387, 387),
            Enumerable.Range(389, 389),
            Enumerable.Range(390, 390),
            Enumerable.Range(400, 413),
            Enumerable.Range(414, 414),
            Enumerable.Range(415, 418),
            Enumerable.Range(419, 419),
            Enumerable.Range(420, 433),
            Enumerable.Range(434, 434),
            Enumerable.Range(435, 438),
            Enumerable.Range(439, 439),

            Enumerable.Range(440, 440),
            Enumerable.Range(450, 459),
            Enumerable.Range(460, 469),
            Enumerable.Range(471, 471),
            Enumerable.Range(474, 474),
            Enumerable.Range(475, 475),
            Enumerable.Range(476, 476),
            Enumerable.Range(477, 477),
            Enumerable.Range(478, 478),
            Enumerable.Range(479, 479),
            Enumerable.Range(480, 480),
            Enumerable.Range(481, 481),
            Enumerable.Range(482, 482),
            Enumerable.Range(484, 484),
            Enumerable.Range(485, 485),
            Enumerable.Range(486, 486),
            Enumerable.Range(487, 487),
            Enumerable.Range(489, 489),

            Enumerable.Range(490, 499),

            Enumerable.Range(500, 509),
            Enumerable.Range(520, 520),

            Enumerable.Range(528, 528),
            Enumerable.Range(529, 529),
            Enumerable.Range(530, 530),
            Enumerable.Range(531, 531),
            Enumerable.Range(535, 535),
            Enumerable.Range(539, 539),

            Enumerable.Range(540, 549),
            Enumerable.Range(560, 560),
            Enumerable.Range(569, 569),
            Enumerable.Range(570, 579),

            Enumerable.Range(590, 590),
            Enumerable.Range(594, 594),
            Enumerable.Range(599, 599),

            Enumerable.Range(600, 601),
            Enumerable.Range(608, 608),
            Enumerable.Range(609, 609),
            Enumerable.Range(611, 611),
            Enumerable.Range(613, 613),
            Enumerable.Range(616, 616),
            Enumerable.Range(619, 619),
            Enumerable.Range(621, 621),
            Enumerable.Range(622, 622),
            Enumerable.Range(624, 624),
            Enumerable.Range(625, 625),
            Enumerable.Range(626, 626),
            Enumerable.Range(627, 627),
            Enumerable.Range(628, 628),
            Enumerable.Range(629, 629),

            Enumerable.Range(640, 649),

            Enumerable.Range(690, 699),

            Enumerable.Range(700, 709),
            Enumerable.Range(729, 729),
            Enumerable.Range(730, 739),
            Enumerable.Range(740, 740),
            Enumerable.Range(741, 741),
            Enumerable.Range(742, 742),
            Enumerable.Range(743, 743),
            Enumerable.Range(744, 744),
            Enumerable.Range(745, 745),
            Enumerable.Range(746, 746),
            Enumerable.Range(750, 750),

            Enumerable.Range(759, 759),
            Enumerable.Range(760, 769),
            Enumerable.Range(770, 770),
            Enumerable.Range(773, 773),
            Enumerable.Range(775, 775),
            Enumerable.Range(777, 777),
            Enumerable.Range(779, 779),
            Enumerable.Range(780, 780),
            Enumerable.Range(784, 784),
            Enumerable.Range(786, 786),
            Enumerable.Range(789, 790),

            Enumerable.Range(800, 839),
            Enumerable.Range(840, 849),
            Enumerable.Range(850, 850),
            Enumerable.Range(858, 858),
            Enumerable.Range(859, 859),
            Enumerable.Range(860, 860),
            Enumerable.Range(867, 867),
            Enumerable.Range(868, 869),

            Enumerable.Range(870, 879),
            Enumerable.Range(880, 880),
            Enumerable.Range(885, 885),
            Enumerable.Range(888, 888),
            Enumerable.Range(890, 890),
            Enumerable.Range(893, 893),
            Enumerable.Range(899, 899),

            Enumerable.Range(900, 919),
            Enumerable.Range(930, 939),
            Enumerable.Range(940, 949),
            Enumerable.Range(950, 950),
            Enumerable.Range(955, 955),
            Enumerable.Range(958, 958),

            Enumerable.Range(977, 977),
            Enumerable.Range(978, 979),
            Enumerable.Range(980, 980),

            Enumerable.Range(981, 983),
            Enumerable.Range(990, 999),
        };

        /// <summary> checks whether a given string is a valid GTIN-8, -12, -13 or -14 </summary>
        /// <remarks> checks code length (must be 8, 12, 13 or 14), </remarks>
        public static bool IsValidGtin(string code, bool checkCountry = false)
        {
            // Null, empty and whitespace-only input are rejected before the regex runs.
            if (string.IsNullOrWhiteSpace(code)) { return false; }

            // 0. must contain 8, 12, 13 or 14 digits (GTIN-8, -12, -13 or -14)
            if (!GtinRegex.IsMatch(code)) { return false; }

            // Leading zeros add nothing to the weighted sum, so padding to 14 puts the check digit
            // at index 13 for every length and lets one weight pattern serve all four formats. For
            // example, 4006381333931 becomes 04006381333931; with weights 3,1,3,1… from index 0
            // the products sum to 90, a multiple of ten, so the code passes.
            code = code.PadLeft(14, '0');

            // 1. all digits must add up to a multiple of ten
            // multipy each digit with 3 or 1 depending on its position (uneven = 3; even = 1)
            if (code.Select((c, i) => (c - '0') * (i % 2 == 0 ? 3 : 1)).Sum() % 10 != 0) { return false; }
            // Without checkCountry a correct check digit is enough; the prefix check only ever
            // sees codes that already passed the format and checksum tests.
            if (!checkCountry) { return true; }

            return IsValidCountry(code);
        }

        /// <summary>
        /// Expects the 14-digit padded code produced by IsValidGtin.
        /// </summary>
        private static bool IsValidCountry(string validGtin)
        {
            int iCountry;
            // Leading zeros are stripped before the first three digits are taken, so the padded
            // 04006381333931 yields 400, which lies in the 400 to 413 entry. An all-zero code
            // passes the checksum with a sum of 0, but it trims to an empty string, which fails to
            // parse and is rejected here.
            if (!int.TryParse(new string(validGtin.TrimStart('0').Take(3).ToArray()), out iCountry)) { return false; }
            // each entry is written as Range(first prefix, last prefix)
            return ValidEanCountryPrefixList.Any(e => iCountry >= e.First() && iCountry <= e.Count());
        }
    }
}

/*
 * Carrier with a check-digit rule plus the base page check, which is driven by broad word lists.
 * IsValidTrackingNumber accepts only 14 characters, computing the digit for the first 13 with
 * GetChecksum and comparing it with the last. GetChecksum returns empty for any other length or
 * any non-digit, which counts as invalid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Exchange.Logistiker
{
    public sealed class Hermes : LogistikerBase
    {
        public override Bitmap Logo { get; } = Properties.Resources.hermes;

        public override string Name { get; } = "Hermes";
        public override string TrackingUrl { get; } = "http://tracking.hlg.de/Tracking.jsp?TrackID=#IdentCode#";

        protected override IReadOnlyList<string> NotationScope { get; } = new[]
        {
            "HERMES",
            "HERMESEUROPE",
            "HERMESEUROPA",
            "HERMESVERSAND",
            "HERMESLOGISTIKGRUPPE",
            "HERMESB2C",
            "HERMESHSI"
        };

        /// <summary>
        /// Either word, matched without case, marks the parcel as in delivery; "tour" is a
        /// substring test, so longer words containing it also match.
        /// </summary>
        protected override IReadOnlyList<string> InZustellung { get; } = new[]
        {
            "zustellung", "tour"
        };

        /// <summary>
        /// Any of these vetoes the in-delivery result, so a page with both "zustellung" and
        /// "zugestellt" gives false.
        /// </summary>
        protected override IReadOnlyList<string> ZustellungFertig { get; } = new[]
        {
            "zugestellt", "angetroffen", "verweigert", "zur abholung", "aufbewahrt", "zurückgeführt", "zustellversuch"
        };

        public override string Between { get; }

        public override bool SupportsRetourenTrackingIdRange()
        {
            return true;
        }
        public override string GetChecksum(string trackingNummer)
        {
            try
            {
                if (trackingNummer.IsNullOrEmpty())
                {
                    return string.Empty;
                }

                var numberLength = trackingNummer.Length;

                if (numberLength == 13)
                {
                    // Weights alternate 3, 1 from index 0, so even indexes weigh 3. Example:
                    // "1234567890123" sums to 109; 109 % 10 = 9, giving 10 - 9 = 1.
                    int multiplyWith = 3;
                    var checkSummAll = 0;
                    for (var pos = 0; pos <= numberLength - 1; pos++)
                    {
                        var digit = trackingNummer[pos];

                        if (!char.IsDigit(digit))
                        {
                            return string.Empty;
                        }

                        checkSummAll += (int)char.GetNumericValue(digit) * multiplyWith;
                        multiplyWith = multiplyWith == 3 ? 1 : 3;
                    }

                    var lastChecksum = 10 - checkSummAll % 10;

                    // A sum ending in 0 would give 10, which is mapped to 0 to keep one digit.
                    if (lastChecksum == 10)
                        lastChecksum = 0;

                    return lastChecksum.ToString();
                }
                return string.Empty;
            }
            catch (Exception exception)
            {
                Log.Warning("Hermes.GetChecksum()" + Environment.NewLine + "trackingNumber: " + trackingNummer + Environment.NewLine + exception.Message.WithFallbackNoExcMsg());
                return string.Empty;
            }
        }

        /// <summary>
        /// Null or empty input returns false, and lengths other than 14 return false without
        /// logging.
        /// </summary>
        public override bool IsValidTrackingNumber(string trackingNummer)
        {
            if (trackingNummer.IsNullOrEmpty())
            {
                return false;
            }

            var numberLength = trackingNummer.Length;

            if (numberLength == 14)
            {
                try
                {
                    // Example: "12345678901231" is valid, since its first 13 characters give 1,
                    // equal to its last character.
                    var checksumCalculated = GetChecksum(trackingNummer.Substring(0, numberLength - 1));
                    if (checksumCalculated.IsNullOrEmpty())
                        return false;

                    return trackingNummer[numberLength - 1] == checksumCalculated[0];
                }
                catch (Exception exception)
                {
                    Log.Warning("Hermes.IsValidTrackingNumber()" + Environment.NewLine + "trackingNumber: " + trackingNummer + Environment.NewLine + exception.Message.WithFallbackNoExcMsg());
                    return false;
                }
            }

            return false;
        }
    }
}

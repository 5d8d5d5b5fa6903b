/*
 * Carrier with its own check-digit rule plus the base page check. IsValidTrackingNumber accepts
 * only 12 characters: it passes the first 11 to GetChecksum and compares the result with the last
 * character. Any other length, a non-digit or an exception gives false.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Exchange.Logistiker
{
    public sealed class GLS : LogistikerBase
    {
        public override Bitmap Logo { get; } = Properties.Resources.gls;

        public override string Name { get; } = "GLS";
        public override string TrackingUrl { get; } = "https://gls-group.eu/DE/de/paketverfolgung?match=#IdentCode#&txtAction=71000";

        protected override IReadOnlyList<string> NotationScope { get; } = new[]
        {
            "GLS",
            "GENERALLOGISTICSSYSTEMS",
            "GENERALLOGISTICSYSTEM"
        };

        protected override IReadOnlyList<string> InZustellung { get; } = new[]
        {
            "in zustellung auf"
        };

        /// <summary>
        /// Any of these, compared without case, makes the base check return false even when "in
        /// zustellung auf" is present.
        /// </summary>
        protected override IReadOnlyList<string> ZustellungFertig { get; } = new[]
        {
            "nicht in zustellung",
            "zugestellt",
            "verweigert",
            "aufbewahrung",
            "urlaub",
            "benachrichtigungskarte",
            "fehlleitung",
            "zeitmangel",
            "retourniert"
        };

        public override string Between { get; }

        public override bool SupportsRetourenTrackingIdRange()
        {
            return true;
        }
        /// <summary>
        /// Returns a one-character check digit for exactly 11 digits, otherwise an empty string;
        /// exceptions are logged and also give empty.
        /// </summary>
        public override string GetChecksum(string trackingNummer)
        {
            try
            {
                if (trackingNummer.IsNullOrEmpty())
                {
                    return string.Empty;
                }

                var numberLength = trackingNummer.Length;

                if (numberLength == 11)
                {
                    int multiplyWith = 3;
                    var checkSummAll = 0;
                    // Weights run from the last digit backwards, starting at 3 and alternating
                    // with 1.
                    for (int pos = numberLength - 1; pos >= 0; pos--)
                    {
                        var digit = trackingNummer[pos];

                        if (!char.IsDigit(digit))
                        {
                            return string.Empty;
                        }

                        checkSummAll += (int)char.GetNumericValue(digit) * multiplyWith;
                        multiplyWith = multiplyWith == 3 ? 1 : 3;
                    }

                    // One is added to the weighted sum before the modulo step. Example:
                    // "12345678901" weighs to 98; plus 1 gives 99, 99 % 10 = 9, so the digit is 10
                    // - 9 = 1.
                    checkSummAll++;

                    var lastChecksum = 10 - checkSummAll % 10;

                    // A result of 10, from a sum ending in 0, is folded to 0.
                    if (lastChecksum == 10)
                        lastChecksum = 0;

                    return lastChecksum.ToString();
                }
                return string.Empty;
            }
            catch (Exception exception)
            {
                Log.Warning("GLS.GetChecksum()" + Environment.NewLine + "trackingNumber: " + trackingNummer + Environment.NewLine + exception.Message.WithFallbackNoExcMsg());
                return string.Empty;
            }
        }

        public override bool IsValidTrackingNumber(string trackingNummer)
        {
            if (trackingNummer.IsNullOrEmpty())
            {
                return false;
            }

            var numberLength = trackingNummer.Length;

            if (numberLength == 12)
            {
                try
                {
                    // Example: "123456789011" is valid, because its first 11 characters give check
                    // digit 1, equal to its last character.
                    var checksumCalculated = GetChecksum(trackingNummer.Substring(0, numberLength - 1));
                    if (checksumCalculated.IsNullOrEmpty())
                        return false;

                    return trackingNummer[numberLength - 1] == checksumCalculated[0];
                }
                catch (Exception exception)
                {
                    Log.Warning("GLS.IsValidTrackingNumber()" + Environment.NewLine + "trackingNumber: " + trackingNummer + Environment.NewLine + exception.Message.WithFallbackNoExcMsg());
                    return false;
                }
            }
            return false;
        }
    }
}

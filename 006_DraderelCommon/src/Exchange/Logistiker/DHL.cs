/*
 * Describes a carrier whose tracking numbers carry a check digit. IsValidTrackingNumber picks a
 * rule by length. For 20, 12 or 10 characters it strips the last character, asks GetChecksum for
 * the digit of the remaining 19, 11 or 9 characters, and compares. 16 characters need a "JJD"
 * prefix, and 13 characters pass unchecked. GetChecksum returns an empty string for an unsupported
 * length or a non-digit, which the validator treats as invalid. Delivery detection uses the base
 * page check with the two word lists below.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Exchange.Logistiker
{
    public sealed class DHL : LogistikerBase
    {
        public override Bitmap Logo { get; } = Properties.Resources.dhl;

        public override string Name { get; } = "DHL";
        public override string TrackingUrl { get; } = "https://nolp.dhl.de/nextt-online-public/set_identcodes.do?idc=#IdentCode#&lang=de";

        protected override IReadOnlyList<string> NotationScope { get; } = new[]
        {
            "DHL",
            "DHLINTERNATIONAL",
            "DHLNATIONAL",
            "DHLGMBH",
            "DHLAG",
            "DHLINTRASHIP",
            "DHLVERSENDEN"
        };

        /// <summary>
        /// With the base check, a page mentioning "zustellfahrzeug" counts as out for delivery
        /// today unless it also contains "zugestellt".
        /// </summary>
        protected override IReadOnlyList<string> InZustellung { get; } = new[]
        {
            "zustellfahrzeug"
        };

        protected override IReadOnlyList<string> ZustellungFertig { get; } = new[]
        {
            "zugestellt"
        };

        public override string Between { get; }

        public override bool SupportsRetourenTrackingIdRange()
        {
            return true;
        }
        /// <summary>
        /// Returns the check digit as a one-character string. The result is empty when the input
        /// has no supported length (19, 11 or 9) or fails its format rule; exceptions are logged
        /// and also yield empty.
        /// </summary>
        public override string GetChecksum(string trackingNummer)
        {
            if (trackingNummer.IsNullOrEmpty())
            {
                return string.Empty;
            }

            var numberLength = trackingNummer.Length;

            if (numberLength == 19)
            {
                try
                {
                    // The 19-character form must start with "00"; those two zeros are skipped by
                    // the loop below, which starts at index 2.
                    if (trackingNummer[0] != '0' || trackingNummer[1] != '0')
                    {
                        return string.Empty;
                    }

                    // Weights alternate 3, 1, 3, … over indexes 2 to 18, so even indexes weigh 3.
                    // Example: "0000000000000000001" has only a 1 at index 18, weight 3, so the
                    // sum is 3 and the check digit is 10 - 3 = 7.
                    int multiplyWith = 3;
                    var checkSummAll = 0;

                    for (var pos = 2; pos <= numberLength - 1; pos++)
                    {
                        var digit = trackingNummer[pos];

                        if (!char.IsDigit(digit))
                        {
                            return string.Empty;
                        }

                        checkSummAll += (int)char.GetNumericValue(digit) * multiplyWith;
                        multiplyWith = multiplyWith == 3 ? 1 : 3;
                    }

                    // A sum ending in 0 would give 10, which is folded to 0 so the result is
                    // always one digit.
                    var lastChecksum = 10 - checkSummAll % 10;

                    if (lastChecksum == 10)
                        lastChecksum = 0;

                    return lastChecksum.ToString();
                }
                catch (Exception ex)
                {
                    Log.Warning("DHL.GetChecksum()" + "\r\n" + "trackingNumber: " + trackingNummer + "\r\n" + ex.Message.WithFallbackNoExcMsg());
                    return string.Empty;
                }
            }

            if (numberLength == 11)
            {
                try
                {
                    // Weights alternate 4, 9 from index 0. Example: "12345678901" sums to
                    // 4+18+12+36+20+54+28+72+36+0+4 = 284; 284 % 10 = 4, so the digit is 6.
                    int multiplyWith = 4;
                    var checkSummAll = 0;

                    for (var pos = 0; pos <= numberLength - 1; pos++)
                    {
                        var digit = trackingNummer[pos];

                        if (!char.IsDigit(digit))
                        {
                            return string.Empty;
                        }

                        checkSummAll += (int)char.GetNumericValue(digit) * multiplyWith;
                        multiplyWith = multiplyWith == 4 ? 9 : 4;
                    }

                    var lastChecksum = 10 - checkSummAll % 10;

                    if (lastChecksum == 10)
                        lastChecksum = 0;

                    return lastChecksum.ToString();
                }
                catch (Exception ex)
                {
                    Log.Warning("DHL.GetChecksum()" + "\r\n" + "trackingNumber: " + trackingNummer + "\r\n" + ex.Message.WithFallbackNoExcMsg());
                    return string.Empty;
                }
            }

            if (numberLength == 9)
            {
                try
                {
                    // Nine characters are at most 999,999,999 and fit in an int, so TryParse fails
                    // here only for text that is not an integer.
                    if (!int.TryParse(trackingNummer.Substring(0, 9), out int partNumberInt))
                    {
                        return string.Empty;
                    }

                    // Mod-7 style digit: the remainder of the number divided by 7. 15 / 7 = 2
                    // remainder 1, so the digit is 1.
                    return (partNumberInt % 7).ToString();
                }
                catch (Exception ex)
                {
                    Log.Warning("DHL.GetChecksum()" + "\r\n" + "trackingNumber: " + trackingNummer + "\r\n" + ex.Message.WithFallbackNoExcMsg());
                    return string.Empty;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Checks a full tracking number, including its last character. Null or empty input returns
        /// false, as do lengths other than 20, 16, 13, 12 and 10.
        /// </summary>
        public override bool IsValidTrackingNumber(string trackingNummer)
        {
            if (trackingNummer.IsNullOrEmpty())
            {
                return false;
            }

            var numberLength = trackingNummer.Length;

            if (numberLength == 20 || numberLength == 12 || numberLength == 10)
            {
                try
                {
                    // Example: "00000000000000000017" has 20 characters. The first 19 give check
                    // digit 7, which matches the last character, so the number is valid.
                    var checksumCalculated = GetChecksum(trackingNummer.Substring(0, numberLength - 1));
                    if (checksumCalculated.IsNullOrEmpty())
                        return false;

                    return trackingNummer[numberLength - 1] == checksumCalculated[0];
                }
                catch (Exception ex)
                {
                    Log.Warning("DHL.IsValidTrackingNumber()" + "\r\n" + "trackingNumber: " + trackingNummer + "\r\n" + ex.Message.WithFallbackNoExcMsg());
                    return false;
                }
            }

            if (numberLength == 16)
            {
                try
                {
                    // The length of 16 means Substring(0, 3) cannot throw; the prefix test is
                    // case-sensitive.
                    return trackingNummer.Substring(0, 3) == "JJD";
                }
                catch (Exception ex)
                {
                    Log.Warning("DHL.IsValidTrackingNumber()" + "\r\n" + "trackingNumber: " + trackingNummer + "\r\n" + ex.Message.WithFallbackNoExcMsg());
                    // Schon fehlerhaft, wenn es keinen korrekten JJD enthält.
                    return false;
                }
            }


            if (numberLength == 13)
            {
                try
                {
                    return true;
                }
                catch (Exception ex)
                {
                    Log.Warning("DHL.IsValidTrackingNumber()" + "\r\n" + "trackingNumber: " + trackingNummer + "\r\n" + ex.Message.WithFallbackNoExcMsg());
                    return false;
                }
            }

            return false;
        }
    }
}

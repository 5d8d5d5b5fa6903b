/*
 * Describes the UPS carrier: its name, tracking page, accepted name spellings, logo and status
 * phrases, plus UPS-specific tracking-number logic. IsValidTrackingNumber accepts only
 * 18-character numbers and compares the last character with the check digit that GetChecksum
 * computes from the first 17. IsDeliveredToday downloads the tracking page and looks for
 * out-for-delivery phrases in it.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Exchange.Logistiker
{
    public sealed class UPS : LogistikerBase
    {
        public override string Name { get; } = "UPS";
        public override string TrackingUrl { get; } = "http://wwwapps.ups.com/WebTracking/track?loc=de_DE&track.x=Track&trackNums=#IdentCode#";

        protected override IReadOnlyList<string> NotationScope { get; } = new[]
        {
            "UPS",
            "UNITEDPARCELSERVICE",
            "UNITEDPARCELSERVICEOFAMERICA"
        };

        protected override IReadOnlyList<string> InZustellung { get; } = new[]
        {
            "out for delivery",
            "vehicle for delivery",
            "wird zugestellt"
        };

        /// <summary>
        /// No value is assigned, so this property and Between read as null.
        /// </summary>
        protected override IReadOnlyList<string> ZustellungFertig { get; }
        public override bool IsDeliveredToday(Sending sending)
        {
            // The page is requested from the URL built by the inherited UrlAufbereiten, and an
            // empty response yields false.
            var htmlSeite = HttpUtils.Get(UrlAufbereiten(sending));
            if (htmlSeite.HasContent())
            {
                // Lower-casing lets the phrases match any capitalisation. They copy the
                // InZustellung entries instead of reading that list, so both must be changed
                // together.
                htmlSeite = htmlSeite.ToLower();
                if (htmlSeite.Contains("out for delivery") || htmlSeite.Contains("vehicle for delivery") || htmlSeite.Contains("wird zugestellt"))
                {
                    return true;
                }
            }
            return false;
        }

        public override System.Drawing.Bitmap Logo { get; } = Properties.Resources.ups;
        public override string Between { get; }
        public override bool SupportsRetourenTrackingIdRange() => true;

        public override string GetChecksum(string trackingNummer)
        {
            // Null, empty and any length other than 17 give an empty string, which
            // IsValidTrackingNumber treats as invalid.
            if (trackingNummer.IsNullOrEmpty())
            {
                return string.Empty;
            }

            if (trackingNummer.Length != 17)
            {
                return string.Empty;
            }

            try
            {
                // The prefix must be exactly "1Z" in upper case, and only the 15 characters after
                // it feed the checksum.
                if (trackingNummer.Substring(0, 2) != "1Z")
                {
                    return string.Empty;
                }

                // Each letter becomes (alphabet position + 2) mod 10, so A=2, I=0, K=2, S=0 and
                // Z=7. Lower-case letters are not mapped and fail the digit test below.
                var tn = trackingNummer.Substring(2, 15);
                tn = tn.Replace("A", "2");
                tn = tn.Replace("B", "3");
                tn = tn.Replace("C", "4");
                tn = tn.Replace("D", "5");
                tn = tn.Replace("E", "6");
                tn = tn.Replace("F", "7");
                tn = tn.Replace("G", "8");
                tn = tn.Replace("H", "9");
                tn = tn.Replace("I", "0");
                tn = tn.Replace("J", "1");
                tn = tn.Replace("K", "2");
                tn = tn.Replace("L", "3");
                tn = tn.Replace("M", "4");
                tn = tn.Replace("N", "5");
                tn = tn.Replace("O", "6");
                tn = tn.Replace("P", "7");
                tn = tn.Replace("Q", "8");
                tn = tn.Replace("R", "9");
                tn = tn.Replace("S", "0");
                tn = tn.Replace("T", "1");
                tn = tn.Replace("U", "2");
                tn = tn.Replace("V", "3");
                tn = tn.Replace("W", "4");
                tn = tn.Replace("X", "5");
                tn = tn.Replace("Y", "6");
                tn = tn.Replace("Z", "7");

                // The weights alternate 1, 2, 1, 2, starting at the first character after "1Z".
                var isOdd = 1;
                var t = 0;
                foreach (var iCh in tn)
                {
                    if (!char.IsDigit(iCh))
                    {
                        return string.Empty;
                    }

                    t += (int)char.GetNumericValue(iCh) * isOdd;
                    isOdd = isOdd == 1 ? 2 : 1;
                }

                // This gives the amount that lifts the sum to the next multiple of 10, with 10
                // folded to 0. For "1Z" plus fifteen 1s, eight positions weigh 1 and seven weigh
                // 2, so t = 22 and the check digit is 8.
                var prüfziffer = 10 - t % 10;
                if (prüfziffer == 10)
                {
                    prüfziffer = 0;
                }

                return prüfziffer.ToString();
            }
            catch (Exception ex)
            {
                // Any exception is logged as a warning with the input and ends in the same empty
                // result as invalid input.
                Log.Warning("UPS.GetChecksum()\r\ntrackingNumber: " + trackingNummer + "\r\n" + ex.Message.WithFallbackNoExcMsg());
                return string.Empty;
            }
        }

        public override bool IsValidTrackingNumber(string trackingNummer)
        {
            if (trackingNummer.IsNullOrEmpty())
            {
                return false;
            }

            var l = trackingNummer.Length;

            if (l != 18)
            {
                return false;
            }

            try
            {
                var calcedc = GetChecksum(trackingNummer.Substring(0, l - 1));
                if (calcedc.IsNullOrEmpty())
                {
                    return false;
                }
                // The last character must equal the computed digit, so "1Z1111111111111118" is
                // valid.
                return trackingNummer[l - 1] == calcedc[0];
            }
            catch (Exception ex)
            {
                Log.Warning("UPS.IsValidTrackingNumber()\r\ntrackingNumber: " + trackingNummer + "\r\n" + ex.Message.WithFallbackNoExcMsg());
                return false;
            }
        }
    }
}

/*
 * Detects same-day delivery for a carrier by reading its tracking page with custom rules instead
 * of the base word lists. IsDeliveredToday fetches and lower-cases the page, then first tries to
 * cut an expected time window out of it into the between field. It then decides from a set of
 * required and excluded phrases. Between returns that field, so it has a value only after a call
 * of IsDeliveredToday that found a time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Utils;

namespace Draderel.Common.Exchange.Logistiker
{
    public sealed class DPD : LogistikerBase
    {
        public override Bitmap Logo { get; } = Properties.Resources.dpd;

        public override string Name { get; } = "DPD";
        public override string TrackingUrl { get; } = @"http://extranet.dpd.de/cgi-bin/delistrack?typ=1&lang=de&pknr=#IdentCode#";

        protected override IReadOnlyList<string> NotationScope { get; } = new[]
        {
            "DPD",
            "DEUTSCHERPAKETDIENST",
            "DYNAMICPARCELDISTRIBUTION",
            "DPDCLOUDSERVICE",
            "DPDCLOUD"
        };

        protected override IReadOnlyList<string> InZustellung { get; }

        protected override IReadOnlyList<string> ZustellungFertig { get; }

        /// <summary>
        /// Kept across calls: it is written only when a parsed window is non-empty, so a later call
        /// without a window leaves the previous value in place.
        /// </summary>
        private string between = null;

        public override bool IsDeliveredToday(Sending sending)
        {
            var homepageSource = HttpUtils.Get(UrlAufbereiten(sending));
            if (!homepageSource.HasContent())
                return false;

            // All phrase tests below use lower case, so the page is lower-cased once here.
            homepageSource = homepageSource.ToLower();

            if (homepageSource.Contains("erwartete zustellung: heute,"))
            {
                var timeString = string.Empty;
                // Takes 80 characters from the start of the phrase. If fewer than 80 remain,
                // Substring throws, no assignment happens and timeString stays empty, so no window
                // is stored.
                ExceptionUtils.DoCatched(() => timeString = homepageSource.Substring(homepageSource.IndexOf("erwartete zustellung: heute,"), 80), false, Log.LogLevel.Warning);
                ExceptionUtils.DoCatched(() => timeString = timeString.Replace("erwartete zustellung: heute,", string.Empty), false, Log.LogLevel.Warning);
                ExceptionUtils.DoCatched(() => timeString = timeString.Replace("&nbsp;", " "), false, Log.LogLevel.Warning);
                ExceptionUtils.DoCatched(() => timeString = timeString.Replace("uhr", string.Empty), false, Log.LogLevel.Warning);
                ExceptionUtils.DoCatched(() => timeString = timeString.Replace("</td>", string.Empty), false, Log.LogLevel.Warning);
                ExceptionUtils.DoCatched(() => timeString = timeString.Replace("</tr>", string.Empty), false, Log.LogLevel.Warning);
                ExceptionUtils.DoCatched(() => timeString = timeString.Replace("</table>", string.Empty), false, Log.LogLevel.Warning);
                ExceptionUtils.DoCatched(() => timeString = timeString.Replace("</div>", string.Empty), false, Log.LogLevel.Warning);
                ExceptionUtils.DoCatched(() => timeString = timeString.Replace("<br>", string.Empty), false, Log.LogLevel.Warning);
                ExceptionUtils.DoCatched(() => timeString = timeString.Replace("<div>", string.Empty), false, Log.LogLevel.Warning);
                // After the tag and word removals, only digits, colons, hyphens and spaces are
                // kept. Example: " 10:00&nbsp;-&nbsp;12:00 uhr</td>" becomes "10:00 - 12:00" after
                // trimming, and " Uhr" is appended below.
                ExceptionUtils.DoCatched(() => timeString = Regex.Replace(timeString, "[^0-9:\\- ]", string.Empty), false, Log.LogLevel.Warning);
                ExceptionUtils.DoCatched(() => timeString = timeString.Trim(), false, Log.LogLevel.Warning);

                if (timeString.HasContent())
                {
                    timeString += " Uhr";
                    between = timeString;
                }
            }

            // Requires "ausrollung" and rejects the page if any of the listed failure or exception
            // phrases appears.
            if (homepageSource.Contains("ausrollung") && !homepageSource.Contains("zustellbenachrichtigung") && !homepageSource.Contains("abstellung") && !homepageSource.Contains("abteilungsbelieferung") && !homepageSource.Contains("verweigert") && !homepageSource.Contains("ausrollretoure") && !homepageSource.Contains("2nd time") && !homepageSource.Contains("nicht erfolgreich") && !homepageSource.Contains("urlaub") && !homepageSource.Contains("zeitmangel"))
            {
                // When the page also mentions "zustellung", it must state an expected delivery
                // together with "heute". Without "zustellung", "ausrollung" alone is enough.
                if (homepageSource.Contains("zustellung"))
                {
                    if (homepageSource.Contains("erwartete zustellung") && homepageSource.Contains("heute"))
                        return true;
                    else
                        return false;
                }

                return true;
            }

            return false;
        }

        public override string Between => between;
    }
}

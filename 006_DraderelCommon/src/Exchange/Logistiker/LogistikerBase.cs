/*
 * Shared base for the carrier entries. Subclasses supply fixed data. IsLogistiker matches a
 * free-text carrier name against that data, UrlAufbereiten fills a tracking URL template from a
 * Sending, and IsDeliveredToday downloads that page and decides from the two word lists. The
 * check-digit methods default to accepting any non-empty number and returning no checksum.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Exchange.Logistiker
{
    public abstract class LogistikerBase : ILogistiker
    {
        #region Fields

        /// <summary>
        /// Matches the run of ASCII letters at the start of a string, ignoring case; it stops at
        /// the first digit, dot, hyphen or other non-letter.
        /// </summary>
        private static readonly Regex LogistikerRegex = new Regex(@"(?i)^[a-z]+", RegexOptions.Compiled);

        #endregion

        #region Properties

        public abstract string Name { get; }
        public abstract Bitmap Logo { get; }
        public abstract string TrackingUrl { get; }
        public abstract string Between { get; }
        protected abstract IReadOnlyList<string> NotationScope { get; }
        protected abstract IReadOnlyList<string> InZustellung { get; }
        protected abstract IReadOnlyList<string> ZustellungFertig { get; }

        #endregion

        #region Methods

        public bool IsLogistiker(string name)
        {
            try
            {
                var match = string.Empty;

                if (!string.IsNullOrWhiteSpace(name))
                {
                    // Example: "Trans-o-flex GmbH" loses its spaces, the regex keeps "Trans", and
                    // upper-casing gives "TRANS", which must equal a NotationScope entry exactly.
                    match = LogistikerRegex.Match(name.Replace(" ", string.Empty).Trim()).ToString().ToUpper();
                    if (NotationScope.Contains(match))
                        return true;
                }

                // A blank name, or one starting with a non-letter, leaves match empty and is
                // rejected here. Without this step, Contains("") below would be true for every
                // string.
                if (string.IsNullOrEmpty(match))
                    return false;

                // A URL's leading letters are its scheme, such as "HTTPS", so this passes only
                // when match lies inside those letters.
                if (!string.IsNullOrWhiteSpace(TrackingUrl) && LogistikerRegex.Match(TrackingUrl.Replace(" ", string.Empty).Trim()).ToString().ToUpper().Contains(match))
                    return true;

                // Example: for Name "Deutsche Post", the letters "DEUTSCHEPOST" contain
                // "DEUTSCHE", so the input "Deutsche" is accepted here.
                if (!string.IsNullOrWhiteSpace(TrackingUrl) && LogistikerRegex.Match(Name.Replace(" ", string.Empty).Trim()).ToString().ToUpper().Contains(match))
                    return true;

                return false;
            }
            catch (Exception ex)
            {
                Console.WriteLine($@"I thought I fixed it, but {ex}. Sad face.");
                return false;
            }
        }

        protected string UrlAufbereiten(Sending sending)
        {
            var url = TrackingUrl;

            if (string.IsNullOrEmpty(url) || sending == null)
                return string.Empty;

            // Each placeholder is replaced only when its data exist; otherwise it stays in the
            // returned URL unchanged.
            if (sending.IdentCode.HasContent())
                url = url.Replace("#IdentCode#", sending.IdentCode);

            if (sending.Kunde?.Adresse != null && sending.Kunde.Adresse.PLZ.HasContent())
                url = url.Replace("#PLZ#", sending.Kunde.Adresse.PLZ);

            if (sending.SendDate.HasValue)
            {
                var date = sending.SendDate.Value;

                url = url.Replace("#Tag#", date.ToString("dd"));
                url = url.Replace("#Monat#", date.ToString("MM"));
                url = url.Replace("#Jahr#", date.ToString("yyyy"));
            }

            return url;
        }

        public virtual bool IsDeliveredToday(Sending sending)
        {
            var homepageSource = HttpUtils.Get(UrlAufbereiten(sending));
            if (!homepageSource.HasContent())
                return false;

            // An empty page gives false. Otherwise at least one InZustellung entry must appear and
            // no ZustellungFertig entry, ignoring case.
            if (homepageSource.ContainsAny(InZustellung, StringComparison.OrdinalIgnoreCase) && homepageSource.ContainsNone(ZustellungFertig, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        public virtual bool IsValidTrackingNumber(string trackingNummer)
        {
            return trackingNummer.HasContent();
        }

        public virtual bool SupportsRetourenTrackingIdRange()
        {
            return false;
        }

        public virtual string GetChecksum(string trackingNummer)
        {
            return string.Empty;
        }

        #endregion
    }
}

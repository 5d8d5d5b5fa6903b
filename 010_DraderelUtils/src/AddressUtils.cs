using System.Text.RegularExpressions;

namespace Draderel.Utils
{
    /// <summary> A street line split into street and house number. </summary>
    public class StrHnr
    {
        public string Str { get; set; }

        public string Hnr { get; set; }
    }

    /// <summary> Helpers for address lines. </summary>
    public static class AddressUtils
    {
        // "Hauptstraße 12a", "Am Markt 3 - 5", "Weg 7/2"
        private static readonly Regex NumberLast = new Regex(
            @"^(?<str>.*?[^\d\s])\s*(?<hnr>\d+\s*[a-zA-Z]?(?:\s*[-/]\s*\d+\s*[a-zA-Z]?)?)\s*$", RegexOptions.Compiled);

        // "12 Main Street", "12a Main Street"
        private static readonly Regex NumberFirst = new Regex(
            @"^\s*(?<hnr>\d+\s*[a-zA-Z]?)\s+(?<str>\D.*?)\s*$", RegexOptions.Compiled);

        /// <summary>
        /// Splits the house number off the street: a number at the end ("Hauptstraße 12a") or at
        /// the start ("12 Main Street"). Without one, Str is the whole line and Hnr is empty; null
        /// gives empty parts.
        /// </summary>
        public static StrHnr TrenneStrasseHausnummer(string strasse)
        {
            if (string.IsNullOrWhiteSpace(strasse))
                return new StrHnr { Str = string.Empty, Hnr = string.Empty };

            var match = NumberLast.Match(strasse);
            if (!match.Success)
                match = NumberFirst.Match(strasse);
            if (!match.Success)
                return new StrHnr { Str = strasse.Trim(), Hnr = string.Empty };

            return new StrHnr
            {
                Str = match.Groups["str"].Value.Trim().TrimEnd(','),
                Hnr = Regex.Replace(match.Groups["hnr"].Value, @"\s+", " ").Trim()
            };
        }
    }
}

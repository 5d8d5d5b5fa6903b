/*
 * Defines a fixed catalogue of languages as shared static Sprache instances. Each entry carries a
 * numeric WawiId, a display name, a three-letter code, a two-letter code and, where the runtime
 * supports it, a CultureInfo. FromIso3 and FromIso2 map an exact code to an entry through
 * hard-coded switches and fall back to Unknown. Find normalizes free text and searches the
 * AlleSprachen list by code length or by name, returning null when nothing matches. Equality and
 * hashing depend on Iso alone. Each lookup path reads only its own copy of the mapping, so the
 * static fields, AlleSprachen and both switches have to be kept in step by hand.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security.Cryptography;
using Newtonsoft.Json;

namespace Draderel.Common.Interface
{
    /// https://de.wikipedia.org/wiki/Liste_der_ISO-639-3-Codes
    [Serializable]
    public class Sprache : WawiObject
    {
        /// <summary>
        /// The entries are shared static instances with public setters. Assigning to any property
        /// of one changes it for every user of that entry.
        /// </summary>
        /// <summary>
        /// The culture, or null (as for the languages without one) where the runtime does not know
        /// it; Mono, for example, has no "ba-RU".
        /// </summary>
        private static System.Globalization.CultureInfo CultureOrNull(string name)
        {
            // The CultureInfo constructor throws CultureNotFoundException for a name missing from
            // the runtime's culture data, and only that exception type is caught. This runs inside
            // static field initializers, so an uncaught throw there would fail the type
            // initializer and make the whole Sprache type unusable.
            try
            {
                return new System.Globalization.CultureInfo(name);
            }
            catch (System.Globalization.CultureNotFoundException)
            {
                return null;
            }
        }

        /// <summary>
        /// This entry has WawiId 0 and the codes "wwd" and "wd", which are not ISO codes. It shares
        /// the de-DE culture with Deutsch but is a distinct language for Equals because its Iso
        /// differs. It is listed in AlleSprachen, so Find("wd") and Find("wwd") return it, yet
        /// neither FromIso3 nor FromIso2 has a case for it.
        /// </summary>
        public static readonly Sprache WawiFallback = new Sprache { WawiId = 0, Name = "WawiDefault", Iso = "wwd", Iso2 = "wd", Cultur = new System.Globalization.CultureInfo("de-DE") };

        /// <summary>
        /// These entries call the CultureInfo constructor directly, so a culture name the runtime
        /// does not know would throw during type initialization; only Baschkirisch goes through
        /// CultureOrNull. The Iso values are mostly the ISO 639-2/B bibliographic forms (ger, fre,
        /// dut, cze), which is what FromIso3 switches on.
        /// </summary>
        public static readonly Sprache Daenisch = new Sprache { WawiId = 1, Name = "Dänisch", Iso = "dan", Iso2 = "da", Cultur = new System.Globalization.CultureInfo("da-DK") };
        public static readonly Sprache Deutsch = new Sprache { WawiId = 2, Name = "Deutsch", Iso = "ger", Iso2 = "de", Cultur = new System.Globalization.CultureInfo("de-DE") };
        public static readonly Sprache Englisch = new Sprache { WawiId = 3, Name = "Englisch", Iso = "eng", Iso2 = "en", Cultur = new System.Globalization.CultureInfo("en-US") };
        public static readonly Sprache Finnisch = new Sprache { WawiId = 4, Name = "Finnisch", Iso = "fin", Iso2 = "fi", Cultur = new System.Globalization.CultureInfo("fi-FI") };
        public static readonly Sprache Franzoesisch = new Sprache { WawiId = 5, Name = "Französisch", Iso = "fre", Iso2 = "fr", Cultur = new System.Globalization.CultureInfo("fr-FR") };
        public static readonly Sprache Georgisch = new Sprache { WawiId = 6, Name = "Georgisch", Iso = "geo", Iso2 = "ka", Cultur = new System.Globalization.CultureInfo("ka-GE") };
        public static readonly Sprache Griechisch = new Sprache { WawiId = 7, Name = "Griechisch", Iso = "gre", Iso2 = "el", Cultur = new System.Globalization.CultureInfo("el-GR") };
        /// <summary>
        /// The Irish entry carries the en-IE culture, so formatting through Cultur follows English
        /// (Ireland) conventions.
        /// </summary>
        public static readonly Sprache Irisch = new Sprache { WawiId = 8, Name = "Irisch", Iso = "gle", Iso2 = "ga", Cultur = new System.Globalization.CultureInfo("en-IE") };
        public static readonly Sprache Islaendisch = new Sprache { WawiId = 9, Name = "Isländisch", Iso = "ice", Iso2 = "is", Cultur = new System.Globalization.CultureInfo("is-IS") };
        public static readonly Sprache Italienisch = new Sprache { WawiId = 10, Name = "Italienisch", Iso = "ita", Iso2 = "it", Cultur = new System.Globalization.CultureInfo("it-IT") };
        public static readonly Sprache Kroatisch = new Sprache { WawiId = 11, Name = "Kroatisch", Iso = "scr", Iso2 = "hr", Cultur = new System.Globalization.CultureInfo("hr-HR") };
        public static readonly Sprache Niederlaendisch = new Sprache { WawiId = 12, Name = "Niederländisch", Iso = "dut", Iso2 = "nl", Cultur = new System.Globalization.CultureInfo("nl-NL") };
        /// <summary>
        /// The two-letter code is "no" while the culture is nb-NO. FromIso2("no") therefore yields
        /// an entry whose Cultur.Name is "nb-NO", while Find("nb") returns null.
        /// </summary>
        public static readonly Sprache Norwegisch = new Sprache { WawiId = 13, Name = "Norwegisch", Iso = "nor", Iso2 = "no", Cultur = new System.Globalization.CultureInfo("nb-NO") };
        public static readonly Sprache Polnisch = new Sprache { WawiId = 14, Name = "Polnisch", Iso = "pol", Iso2 = "pl", Cultur = new System.Globalization.CultureInfo("pl-PL") };
        public static readonly Sprache Portugiesisch = new Sprache { WawiId = 15, Name = "Portugiesisch", Iso = "por", Iso2 = "pt", Cultur = new System.Globalization.CultureInfo("pt-PT") };
        public static readonly Sprache Russisch = new Sprache { WawiId = 16, Name = "Russisch", Iso = "rus", Iso2 = "ru", Cultur = new System.Globalization.CultureInfo("ru-RU") };
        public static readonly Sprache Schwedisch = new Sprache { WawiId = 17, Name = "Schwedisch", Iso = "swe", Iso2 = "sv", Cultur = new System.Globalization.CultureInfo("sv-SE") };
        public static readonly Sprache Slowakisch = new Sprache { WawiId = 18, Name = "Slowakisch", Iso = "slo", Iso2 = "sk", Cultur = new System.Globalization.CultureInfo("sk-SK") };
        public static readonly Sprache Slowenisch = new Sprache { WawiId = 19, Name = "Slowenisch", Iso = "slv", Iso2 = "sl", Cultur = new System.Globalization.CultureInfo("sl-SI") };
        public static readonly Sprache Spanisch = new Sprache { WawiId = 20, Name = "Spanisch", Iso = "spa", Iso2 = "es", Cultur = new System.Globalization.CultureInfo("es-ES") };
        public static readonly Sprache Tschechisch = new Sprache { WawiId = 21, Name = "Tschechisch", Iso = "cze", Iso2 = "cs", Cultur = new System.Globalization.CultureInfo("cs-CZ") };
        public static readonly Sprache Tuerkisch = new Sprache { WawiId = 22, Name = "Türkisch", Iso = "tur", Iso2 = "tr", Cultur = new System.Globalization.CultureInfo("tr-TR") };
        public static readonly Sprache Ukrainisch = new Sprache { WawiId = 23, Name = "Ukrainisch", Iso = "ukr", Iso2 = "uk", Cultur = new System.Globalization.CultureInfo("uk-UA") };
        public static readonly Sprache Ungarisch = new Sprache { WawiId = 24, Name = "Ungarisch", Iso = "hun", Iso2 = "hu", Cultur = new System.Globalization.CultureInfo("hu-HU") };
        public static readonly Sprache Weissrussisch = new Sprache { WawiId = 25, Name = "Weißrussisch", Iso = "bel", Iso2 = "be", Cultur = new System.Globalization.CultureInfo("be-BY") };
        public static readonly Sprache Rumaenisch = new Sprache { WawiId = 26, Name = "Rumänisch", Iso = "rum", Iso2 = "ro", Cultur = new System.Globalization.CultureInfo("ro-RO") };
        /// <summary>
        /// Entries without a Cultur initializer, such as Abchasisch, Akan and Avarisch, leave
        /// Cultur null. Callers reading Cultur must handle null for these entries as well as for
        /// Unknown.
        /// </summary>
        public static readonly Sprache Abchasisch = new Sprache { WawiId = 27, Name = "Abchasisch", Iso = "abk", Iso2 = "ab" };
        public static readonly Sprache Afrikaans = new Sprache { WawiId = 28, Name = "Afrikaans", Iso = "afr", Iso2 = "af", Cultur = new System.Globalization.CultureInfo("af-ZA") };
        public static readonly Sprache Akan = new Sprache { WawiId = 29, Name = "Akan", Iso = "aka", Iso2 = "ak" };
        public static readonly Sprache Arabisch = new Sprache { WawiId = 30, Name = "Arabisch", Iso = "ara", Iso2 = "ar", Cultur = new System.Globalization.CultureInfo("ar-AE") };
        public static readonly Sprache Armenisch = new Sprache { WawiId = 31, Name = "Armenisch", Iso = "arm", Iso2 = "hy", Cultur = new System.Globalization.CultureInfo("hy-AM") };
        public static readonly Sprache Avarisch = new Sprache { WawiId = 32, Name = "Avarisch", Iso = "ava", Iso2 = "av" };
        /// <summary>
        /// Goes through CultureOrNull, so on a runtime without ba-RU this entry gets a null Cultur
        /// instead of failing type initialization.
        /// </summary>
        public static readonly Sprache Baschkirisch = new Sprache { WawiId = 33, Name = "Baschkirisch", Iso = "bak", Iso2 = "ba", Cultur = CultureOrNull("ba-RU") };
        public static readonly Sprache Baskisch = new Sprache { WawiId = 34, Name = "Baskisch", Iso = "baq", Iso2 = "eu", Cultur = new System.Globalization.CultureInfo("eu-ES") };
        public static readonly Sprache Bengalisch = new Sprache { WawiId = 35, Name = "Bengalisch", Iso = "ben", Iso2 = "bn", Cultur = new System.Globalization.CultureInfo("bn-BD") };
        public static readonly Sprache Bretonisch = new Sprache { WawiId = 36, Name = "Bretonisch", Iso = "bre", Iso2 = "br", Cultur = new System.Globalization.CultureInfo("br-FR") };
        public static readonly Sprache Bulgarisch = new Sprache { WawiId = 37, Name = "Bulgarisch", Iso = "bul", Iso2 = "bg", Cultur = new System.Globalization.CultureInfo("bg-BG") };
        /// <summary>
        /// WawiIds are not contiguous: ids 0 through 37 run in order, and then come 43 and 77.
        /// </summary>
        public static readonly Sprache Chinesisch = new Sprache { WawiId = 43, Name = "Chinesisch", Iso = "chi", Iso2 = "zh", Cultur = new System.Globalization.CultureInfo("zh-CN") };
        public static readonly Sprache Litauisch = new Sprache { WawiId = 77, Name = "Litauisch", Iso = "lit", Iso2 = "lt", Cultur = new System.Globalization.CultureInfo("lt-LT") };
        /// <summary>
        /// Paschtu, Persisch and Albanisch share WawiId -1 with Unknown. They are absent from
        /// AlleSprachen, FromIso3 and FromIso2, so only these fields reach them; Find("ps") and
        /// Find("fas") return null. Their Iso values differ from Unknown's, so Equals still tells
        /// them apart.
        /// </summary>
        public static readonly Sprache Paschtu = new Sprache { WawiId = -1, Name = "Paschtu", Iso = "pus", Iso2 = "ps", Cultur = new System.Globalization.CultureInfo("ps-AF") };
        public static readonly Sprache Persisch = new Sprache { WawiId = -1, Name = "Persisch", Iso = "fas", Iso2 = "fa", Cultur = new System.Globalization.CultureInfo("fa-IR") };
        public static readonly Sprache Albanisch = new Sprache { WawiId = -1, Name = "Albanisch", Iso = "sqi", Iso2 = "sq", Cultur = new System.Globalization.CultureInfo("sq-AL") };

        /// <summary>
        /// FromIso3 and FromIso2 return this entry for any code they lack, including null. Its
        /// codes "---" and "--" are in AlleSprachen, so Find("--") and Find("---") also return this
        /// entry.
        /// </summary>
        public static readonly Sprache Unknown = new Sprache { WawiId = -1, Name = "Unbekannt", Iso = "---", Iso2 = "--", Cultur = null };

        /// <summary>
        /// Builds a new list on every access, so each read allocates. The list order decides which
        /// entry Find's FirstOrDefault picks, and WawiFallback and Unknown come last. The
        /// ReadOnlyCollection only blocks adding or removing items.
        /// </summary>
        public static System.Collections.ObjectModel.ReadOnlyCollection<Sprache> AlleSprachen
        {
            get
            {
                return new List<Sprache>()
                {
                    Daenisch, Deutsch, Englisch, Finnisch, Franzoesisch, Georgisch, Griechisch, Irisch, Islaendisch, Italienisch, Kroatisch, Niederlaendisch, Norwegisch, Polnisch, Portugiesisch, Russisch, Schwedisch, Slowakisch, Slowenisch, Spanisch, Tschechisch, Tuerkisch, Ukrainisch, Ungarisch,
                    Weissrussisch, Rumaenisch, Abchasisch, Afrikaans, Akan, Arabisch, Armenisch, Avarisch, Baschkirisch, Baskisch, Bengalisch, Bretonisch, Bulgarisch, Chinesisch, Litauisch,
                    WawiFallback, Unknown
                }.AsReadOnly();
            }
        }

        /// <summary>
        /// Find compares this using a culture-aware, case-insensitive match, and ToString returns
        /// it.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// The three-letter code, and the only input to Equals and GetHashCode. Find lower-cases
        /// the needle before comparing, so an entry stored here in upper case could never match a
        /// three-character needle.
        /// </summary>
        public string Iso { get; set; }
        /// <summary>
        /// The two-letter code, matched by FromIso2 and by Find for two-character needles.
        /// </summary>
        public string Iso2 { get; set; }

        /// <summary>
        /// None of the entries here set this, so it reads false on them unless a caller assigns it.
        /// </summary>
        public bool Standard { get; set; }

        /// <summary>
        /// Null for Unknown, for entries without an initializer and possibly for Baschkirisch (see
        /// CultureOrNull).
        /// </summary>
        public System.Globalization.CultureInfo Cultur { get; set; }

        /// <summary>
        /// Newtonsoft.Json serializes public properties by default. A property returning the object
        /// itself would form a self-reference loop, which the serializer's default settings reject
        /// with an error.
        /// </summary>
        [JsonIgnore]
        public Sprache Self => this;

        [SuppressMessage("ReSharper", "ParameterHidesMember")]
        public override bool Equals(Object obj)
        {
            // A null obj, or one that is not a Sprache, becomes null through the as cast, and the
            // typed overload then returns false.
            return Equals(obj as Sprache);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Hashes Iso only, which keeps it consistent with Equals; a null Iso hashes to 0.
                // On .NET Core string hashes are randomized per process, so this value is not
                // stable across runs.
                return Iso?.GetHashCode() ?? 0;
            }
        }

        public bool Equals(Sprache obj)
        {
            // Two instances are equal when their Iso strings match ordinally and case-sensitively;
            // WawiId, Name and Cultur are ignored. An instance whose Iso is null equals nothing,
            // not even itself, and Equals(null) is false.
            return Iso != null && obj != null && Iso.Equals(obj.Iso);
        }

        public override string ToString()
        {
            // Interpolating Deutsch, for example, yields "Deutsch"; the result is null if Name was
            // never set.
            return Name;
        }

        public static Sprache FromIso3(string iso_639_2B)
        {
            // Matching is exact and case-sensitive: FromIso3("ger") gives Deutsch, but "GER", "
            // ger" and the terminology code "deu" fall to default and give Unknown. A null
            // argument also matches no case and reaches default.
            switch (iso_639_2B)
            {
                case "dan":
                    return Daenisch;
                case "ger":
                    return Deutsch;
                case "eng":
                    return Englisch;
                case "fin":
                    return Finnisch;
                case "fre":
                    return Franzoesisch;
                case "geo":
                    return Georgisch;
                case "gre":
                    return Griechisch;
                case "gle":
                    return Irisch;
                case "ice":
                    return Islaendisch;
                case "ita":
                    return Italienisch;
                case "scr":
                    return Kroatisch;
                case "dut":
                    return Niederlaendisch;
                case "nor":
                    return Norwegisch;
                case "pol":
                    return Polnisch;
                case "por":
                    return Portugiesisch;
                case "rus":
                    return Russisch;
                case "swe":
                    return Schwedisch;
                case "slo":
                    return Slowakisch;
                case "slv":
                    return Slowenisch;
                case "spa":
                    return Spanisch;
                case "cze":
                    return Tschechisch;
                case "tur":
                    return Tuerkisch;
                case "ukr":
                    return Ukrainisch;
                case "hun":
                    return Ungarisch;
                case "bel":
                    return Weissrussisch;
                case "rum":
                    return Rumaenisch;
                case "abk":
                    return Abchasisch;
                case "afr":
                    return Afrikaans;
                case "aka":
                    return Akan;
                case "ara":
                    return Arabisch;
                case "arm":
                    return Armenisch;
                case "ava":
                    return Avarisch;
                case "bak":
                    return Baschkirisch;
                case "baq":
                    return Baskisch;
                case "ben":
                    return Bengalisch;
                case "bre":
                    return Bretonisch;
                case "bul":
                    return Bulgarisch;
                case "chi":
                    return Chinesisch;
                case "lit":
                    return Litauisch;

                // Also reached for codes of entries outside this switch, such as "wwd", "pus",
                // "fas" and "sqi". Every branch returns a non-null static entry, so the result is
                // never null.
                default:
                    return Unknown;
            }
        }

        public static Sprache FromIso2(string iso2_639_1)
        {
            // Uses the same exact, case-sensitive matching as FromIso3, here over the two-letter
            // codes; "DE" or "de-DE" returns Unknown rather than Deutsch.
            switch (iso2_639_1)
            {
                case "da":
                    return Daenisch;
                case "de":
                    return Deutsch;
                case "en":
                    return Englisch;
                case "fi":
                    return Finnisch;
                case "fr":
                    return Franzoesisch;
                case "ka":
                    return Georgisch;
                case "el":
                    return Griechisch;
                case "ga":
                    return Irisch;
                case "is":
                    return Islaendisch;
                case "it":
                    return Italienisch;
                case "hr":
                    return Kroatisch;
                case "nl":
                    return Niederlaendisch;
                case "no":
                    return Norwegisch;
                case "pl":
                    return Polnisch;
                case "pt":
                    return Portugiesisch;
                case "ru":
                    return Russisch;
                case "sv":
                    return Schwedisch;
                case "sk":
                    return Slowakisch;
                case "sl":
                    return Slowenisch;
                case "es":
                    return Spanisch;
                case "cs":
                    return Tschechisch;
                case "tr":
                    return Tuerkisch;
                case "uk":
                    return Ukrainisch;
                case "hu":
                    return Ungarisch;
                case "be":
                    return Weissrussisch;
                case "ro":
                    return Rumaenisch;
                case "ab":
                    return Abchasisch;
                case "af":
                    return Afrikaans;
                case "ak":
                    return Akan;
                case "ar":
                    return Arabisch;
                case "hy":
                    return Armenisch;
                case "av":
                    return Avarisch;
                case "ba":
                    return Baschkirisch;
                case "eu":
                    return Baskisch;
                case "bn":
                    return Bengalisch;
                case "br":
                    return Bretonisch;
                case "bg":
                    return Bulgarisch;
                case "zh":
                    return Chinesisch;
                case "lt":
                    return Litauisch;

                // Catches "wd", "ps", "fa", "sq" and null as well, so unlike Find this never
                // returns null.
                default:
                    return Unknown;
            }
        }

        public static Sprache Find(string needle)
        {
            // Null input returns null here, whereas FromIso3 and FromIso2 return Unknown for null.
            if (needle == null) return null;
            // Lower-casing uses the current culture and runs before Trim, so " DE " becomes "de".
            // The length checks below count characters after trimming.
            needle = needle.ToLower().Trim();
            // An empty, whitespace-only or one-character needle returns null without any search.
            if (needle.Length < 2) return null;

            // The length selects the field searched: 2 matches Iso2, 3 matches Iso, and anything
            // longer matches Name. A three-letter needle that is not a code, such as "xyz",
            // returns null rather than Unknown. A language name of two or three letters could
            // never be found by name.
            switch (needle.Length)
            {
                case 2:
                    // Plain == is ordinal, so this depends on the Iso2 values being lower case;
                    // "DE" only matches because of the ToLower above.
                    return AlleSprachen.FirstOrDefault(s => s.Iso2 == needle);

                case 3:
                    return AlleSprachen.FirstOrDefault(s => s.Iso == needle);

                default:
                    // The case-insensitive current-culture comparison lets "deutsch" and "dänisch"
                    // match "Deutsch" and "Dänisch". "wawidefault" matches WawiFallback, and
                    // "unbekannt" matches Unknown.
                    return AlleSprachen.FirstOrDefault(s => s.Name.Equals(needle, StringComparison.CurrentCultureIgnoreCase));
            }
        }
    }
}

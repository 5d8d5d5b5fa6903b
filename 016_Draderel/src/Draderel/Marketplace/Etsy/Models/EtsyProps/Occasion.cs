using System;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Marketplace.Etsy.Models.EtsyProps
{
    // The occasion of a listing, in the same form as Recipient: the API keys (EtsyEn, EtsyDe) and the
    // labels (En, De) the customer's attribute may hold.
    public sealed class Occasion : IEquatable<Occasion>
    {
        /// <summary>
        /// Only the static fields below create instances, so All can list every occasion there is.
        /// </summary>
        private Occasion(string etsyEn, string en, string etsyDe, string de)
        {
            EtsyEn = etsyEn;
            En = en;
            EtsyDe = etsyDe;
            De = de;
        }

        public string EtsyEn { get; }
        public string En { get; }
        public string EtsyDe { get; }
        public string De { get; }

        /// <summary>
        /// The first entry whose EtsyEn, EtsyDe, En or De equals the trimmed input, in that order; null
        /// for blank or unknown input.
        /// </summary>
        public static Occasion Find(string needle)
        {
            // Blank input returns here, before Trim, so a null needle never reaches Trim.
            if (string.IsNullOrWhiteSpace(needle)) return null;
            needle = needle.Trim();

            // The API keys are checked before the labels. Matching is exact and case-sensitive:
            // "Taufe" hits De, "taufe" hits EtsyDe, and "TAUFE" gives null. Within one column, the
            // first entry in All wins.
            return All.FirstOrDefault(x => x.EtsyEn == needle) ??
                   All.FirstOrDefault(x => x.EtsyDe == needle) ??
                   All.FirstOrDefault(x => x.En == needle) ??
                   All.FirstOrDefault(x => x.De == needle);
        }

        /// <summary>
        /// OrderBy uses the default string comparer, which is culture-sensitive, so the order can
        /// follow the current culture. Each call builds a new list.
        /// </summary>
        public static List<string> GetAllPossibleValuesDe()
        {
            return All.Select(x => x.De).OrderBy(x => x).ToList();
        }

        /// <summary>
        /// Field initializers run in textual order. A new occasion needs a field here and an entry
        /// in All below; without both, Find and GetAllPossibleValuesDe never see it.
        /// </summary>
        public static readonly Occasion Anniversary = new Occasion(@"anniversary", "anniversary", @"jahrestag", "Jahrestag");
        public static readonly Occasion Baptism = new Occasion(@"baptism", "baptism", @"taufe", "Taufe");
        public static readonly Occasion BarOrBatMitzvah = new Occasion(@"bar_or_bat_mitzvah", "bar or bat mitzvah", @"bar_oder_bat_mizwa", "Bar oder Bat Mizwa");
        public static readonly Occasion Birthday = new Occasion(@"birthday", "birthday", @"geburtstag", "Geburtstag");
        public static readonly Occasion CanadaDay = new Occasion(@"canada_day", "canada day", @"canada_day", "Canada Day");
        public static readonly Occasion ChineseNewYear = new Occasion(@"chinese_new_year", "chinese new year", @"chinesisches_neujahr", "Chinesisches Neujahr");
        public static readonly Occasion CincoDeMayo = new Occasion(@"cinco_de_mayo", "cinco de mayo", @"cinco_de_mayo", "Cinco de Mayo");
        public static readonly Occasion Confirmation = new Occasion(@"confirmation", "confirmation", @"konfirmation", "Konfirmation");
        public static readonly Occasion Christmas = new Occasion(@"christmas", "christmas", @"weihnachten", "Weihnachten");
        public static readonly Occasion DayOfTheDead = new Occasion(@"day_of_the_dead", "day of the dead", @"tag_der_toten", "Tag der Toten");
        public static readonly Occasion Easter = new Occasion(@"easter", "easter", @"ostern", "Ostern");
        public static readonly Occasion Eid = new Occasion(@"eid", "eid", @"eid", "Eid");
        public static readonly Occasion Engagement = new Occasion(@"engagement", "engagement", @"verlobung", "Verlobung");
        public static readonly Occasion FathersDay = new Occasion(@"fathers_day", "fathers day", @"vatertag", "Vatertag");
        public static readonly Occasion GetWell = new Occasion(@"get_well", "get well", @"gute_besserung", "Gute Besserung");
        public static readonly Occasion Graduation = new Occasion(@"graduation", "graduation", @"abschluss", "Abschluss");
        public static readonly Occasion Halloween = new Occasion(@"halloween", "halloween", @"halloween", "Halloween");
        public static readonly Occasion Hanukkah = new Occasion(@"hanukkah", "hanukkah", @"chanukka", "Chanukka");
        public static readonly Occasion Housewarming = new Occasion(@"housewarming", "housewarming", @"einweihung", "Einweihung");
        public static readonly Occasion Kwanzaa = new Occasion(@"kwanzaa", "kwanzaa", @"kwanzaa", "Kwanzaa");
        public static readonly Occasion Prom = new Occasion(@"prom", "prom", @"abschlussball", "Abschlussball");
        public static readonly Occasion July4Th = new Occasion(@"july_4th", "july 4th", @"4_juli", "4. Juli");
        public static readonly Occasion MothersDay = new Occasion(@"mothers_day", "mothers day", @"muttertag", "Muttertag");
        public static readonly Occasion NewBaby = new Occasion(@"new_baby", "new baby", @"geburt", "Geburt");
        public static readonly Occasion NewYears = new Occasion(@"new_years", "new years", @"neujahr", "Neujahr");
        public static readonly Occasion Quinceanera = new Occasion(@"quinceanera", "quinceanera", @"quinceanera", "Quinceañera");
        public static readonly Occasion Retirement = new Occasion(@"retirement", "retirement", @"ruhestand", "Ruhestand");
        public static readonly Occasion StPatricksDay = new Occasion(@"st_patricks_day", "st patricks day", @"st_patricks_day", "St. Patrick's Day");
        public static readonly Occasion Sweet16 = new Occasion(@"sweet_16", "sweet 16", @"sweet_16", "Sweet 16");
        public static readonly Occasion Sympathy = new Occasion(@"sympathy", "sympathy", @"anteilnahme", "Anteilnahme");
        public static readonly Occasion Thanksgiving = new Occasion(@"thanksgiving", "thanksgiving", @"thanksgiving", "Thanksgiving");
        public static readonly Occasion Valentines = new Occasion(@"valentines", "valentines", @"valentinstag", "Valentinstag");
        public static readonly Occasion Wedding = new Occasion(@"wedding", "wedding", @"hochzeit", "Hochzeit");

        // Below the fields it names, so that it holds no nulls.
        private static readonly IReadOnlyList<Occasion> All = new List<Occasion>
        {
            Anniversary,
            Baptism,
            BarOrBatMitzvah,
            Birthday,
            CanadaDay,
            ChineseNewYear,
            CincoDeMayo,
            Confirmation,
            Christmas,
            DayOfTheDead,
            Easter,
            Eid,
            Engagement,
            FathersDay,
            GetWell,
            Graduation,
            Halloween,
            Hanukkah,
            Housewarming,
            Kwanzaa,
            Prom,
            July4Th,
            MothersDay,
            NewBaby,
            NewYears,
            Quinceanera,
            Retirement,
            StPatricksDay,
            Sweet16,
            Sympathy,
            Thanksgiving,
            Valentines,
            Wedding
        };

        public const string WawiAttributName = "Anlass";

        /// <summary>
        /// Only EtsyEn and EtsyDe are compared; En and De play no part in equality. ReferenceEquals
        /// first makes two nulls equal.
        /// </summary>
        public static bool operator ==(Occasion lhs, Occasion rhs)
        {
            if (ReferenceEquals(lhs, rhs))
                return true;
            if (lhs is null || rhs is null)
                return false;

            return string.Equals(lhs.EtsyEn, rhs.EtsyEn) && string.Equals(lhs.EtsyDe, rhs.EtsyDe);
        }

        public static bool operator !=(Occasion obj1, Occasion obj2)
        {
            return !(obj1 == obj2);
        }

        public bool Equals(Occasion other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            // Any object that is not an Occasion becomes null here and so compares unequal.
            return Equals(obj as Occasion);
        }

        public override int GetHashCode()
        {
            // This hashes the same two keys that == compares, so equal occasions hash alike. In an
            // unchecked context the multiply wraps on overflow instead of throwing.
            return ((EtsyEn != null ? EtsyEn.GetHashCode() : 0) * 397) ^ (EtsyDe != null ? EtsyDe.GetHashCode() : 0);
        }
    }
}

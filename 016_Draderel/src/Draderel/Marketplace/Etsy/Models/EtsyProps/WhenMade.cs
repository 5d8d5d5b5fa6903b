/*
 * Holds a fixed set of Etsy production-period values, each carrying Etsy and display forms in
 * English and German. Find turns free text into one shared instance, and first maps a few range
 * strings that match no entry's fields. IsVintage sorts a value into recent or vintage.
 * GetAllPossibleValuesDe lists the German labels. Equality and hashing rest on the two Etsy keys
 * only.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Draderel.Marketplace.Etsy.Models.EtsyProps
{
    // This class should mirror https://www.etsy.com/de/developers/documentation/reference/listingproperty#method_getlistingproperty
    // and
    // https://www.etsy.com/de/developers/documentation/reference/listingproperty#createUpdateListingPropertyValue
    // It should also contain everything we want in the customers language so depending on his language we do a search and match accordingly
    public sealed class WhenMade : IEquatable<WhenMade>
    {
        /// <summary>
        /// Private, so only the static fields below create instances, and Find returns shared
        /// references.
        /// </summary>
        private WhenMade(string etsyEn, string en, string etsyDe, string de)
        {
            EtsyEn = etsyEn;
            En = en;
            EtsyDe = etsyDe;
            De = de;
        }

        /// <summary>
        /// Returns false only for MadeToOrder and the three periods from 2001 on (2020, 2010–2019,
        /// 2001–2009). Every other period counts as vintage, Year2000 and Before2001 included. A
        /// null argument matches none of the four comparisons and also returns true.
        /// </summary>
        public static bool IsVintage(WhenMade whenMade)
        {
            if (whenMade == MadeToOrder) return false;
            if (whenMade == Year2020) return false;
            if (whenMade == Between2010And2019) return false;
            if (whenMade == Between2001And2009) return false;

            return true;
        }

        public string EtsyEn { get; }
        public string En { get; }
        public string EtsyDe { get; }
        public string De { get; }

        public static WhenMade Find(string needle)
        {
            // Null, empty or whitespace input returns null before any matching.
            if (string.IsNullOrWhiteSpace(needle)) return null;
            needle = needle.Trim();

            // These range strings match no entry, so they are mapped by hand before the general
            // search. For example, "2010 - 2018" gives Between2010And2019, and both "1999 - 1999"
            // and "1990 - 1998" give The1990S.
            if (needle == "2010 - 2018") return Between2010And2019;
            if (needle == "2000 - 2009") return Between2001And2009;

            if (needle == "1999 - 1999") return The1990S;
            if (needle == "1990 - 1998") return The1990S;

            // Both "vor 1999" and "vor 2000" give Before2001, whose own German label is "vor 2001"
            // and is found by the general search.
            if (needle == "vor 1999") return Before2001;
            if (needle == "vor 2000") return Before2001;
            
            // The search is exact and case-sensitive. It checks EtsyEn across the whole list, then
            // EtsyDe, En and De. For example, "1990er" fails the first three passes and matches
            // The1990S by De.
            return (All.FirstOrDefault(x => x.EtsyEn == needle) ??
                    All.FirstOrDefault(x => x.EtsyDe == needle)) ??
                    All.FirstOrDefault(x => x.En == needle) ??
                   All.FirstOrDefault(x => x.De == needle);
        }

        public static List<string> GetAllPossibleValuesDe()
        {
            // Sorted with the culture-sensitive default comparer, so labels starting with digits
            // and the "Jahrhundert" and "vor" labels are ordered by the current culture.
            return All.Select(x => x.De).OrderBy(x => x).ToList();
        }

        public static readonly WhenMade MadeToOrder = new WhenMade("made_to_order", @"made to order", @"made_to_order", @"Produktion auf Bestellung");
        public static readonly WhenMade Year2020 = new WhenMade(@"2020_2020", "2020 - 2020", @"2020_2020", "2020 - 2020");
        public static readonly WhenMade Between2010And2019 = new WhenMade(@"2010_2019", "2010 - 2019", @"2010_2019", "2010 - 2019");
        public static readonly WhenMade Between2001And2009 = new WhenMade(@"2001_2009", "2001 - 2009", @"2001_2009", "2001 - 2009");
        public static readonly WhenMade Before2001 = new WhenMade(@"before_2001", "before 2001", @"before_2001", "vor 2001");
        public static readonly WhenMade Year2000 = new WhenMade(@"2000_2000", "2000 - 2000", @"2000_2000", "2000 - 2000");
        public static readonly WhenMade The1990S = new WhenMade(@"1990s", "1990s", @"1990s", "1990er");
        public static readonly WhenMade The1980S = new WhenMade(@"1980s", "1980s", @"1980s", "1980er");
        public static readonly WhenMade The1970S = new WhenMade(@"1970s", "1970s", @"1970s", "1970er");
        public static readonly WhenMade The1960S = new WhenMade(@"1960s", "1960s", @"1960s", "1960er");
        public static readonly WhenMade The1950S = new WhenMade(@"1950s", "1950s", @"1950s", "1950er");
        public static readonly WhenMade The1940S = new WhenMade(@"1940s", "1940s", @"1940s", "1940er");
        public static readonly WhenMade The1930S = new WhenMade(@"1930s", "1930s", @"1930s", "1930er");
        public static readonly WhenMade The1920S = new WhenMade(@"1920s", "1920s", @"1920s", "1920er");
        public static readonly WhenMade The1910S = new WhenMade(@"1910s", "1910s", @"1910s", "1910er");
        public static readonly WhenMade The1900S = new WhenMade(@"1900s", "1900s", @"1900s", "20. Jahrhundert");
        public static readonly WhenMade The1800S = new WhenMade(@"1800s", "1800s", @"1800s", "19. Jahrhundert");
        public static readonly WhenMade The1700S = new WhenMade(@"1700s", "1700s", @"1700s", "18. Jahrhundert");
        public static readonly WhenMade Before1700 = new WhenMade(@"before_1700", "before_1700", @"before_1700", "vor 1700");


        /// <summary>
        /// Must stay below the instance fields, because static initializers run in textual order
        /// and the list would otherwise hold nulls.
        /// </summary>
        private static readonly IReadOnlyList<WhenMade> All = new List<WhenMade>
        {
            MadeToOrder,
            Year2020,
            Between2010And2019,
            Between2001And2009,
            Before2001,
            Year2000,
            The1990S,
            The1980S,
            The1970S,
            The1960S,
            The1950S,
            The1940S,
            The1930S,
            The1920S,
            The1910S,
            The1900S,
            The1800S,
            The1700S,
            Before1700
        };

        public const string WawiAttributName = "Wann hergestellt";

        /// <summary>
        /// Null-safe: two nulls are equal and one null is unequal. IsVintage relies on this
        /// operator, so its null case falls through to true.
        /// </summary>
        public static bool operator ==(WhenMade lhs, WhenMade rhs)
        {
            // Check for null on left side.
            if (ReferenceEquals(lhs, rhs))
                return true;
            if (lhs is null)
                return false;
            if (rhs is null)
                return false;

            return string.Equals(lhs.EtsyEn, rhs.EtsyEn) && string.Equals(lhs.EtsyDe, rhs.EtsyDe);
        }

        public static bool operator !=(WhenMade obj1, WhenMade obj2)
        {
            return !(obj1 == obj2);
        }

        public bool Equals(WhenMade other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return string.Equals(EtsyEn, other.EtsyEn) && string.Equals(EtsyDe, other.EtsyDe);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // Requires the same runtime type before the typed Equals compares the two keys.
            return obj.GetType() == GetType() && Equals((WhenMade) obj);
        }

        public override int GetHashCode()
        {
            // Uses the same two keys as Equals, with a null key counting as 0, so equal instances
            // hash alike.
            return ((EtsyEn != null ? EtsyEn.GetHashCode() : 0) * 397) ^ (EtsyDe != null ? EtsyDe.GetHashCode() : 0);
        }
    }
}

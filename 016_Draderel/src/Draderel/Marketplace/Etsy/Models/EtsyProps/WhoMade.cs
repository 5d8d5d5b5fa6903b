/*
 * Holds the three Etsy values for who made an item, each carrying Etsy and display forms in
 * English and German. Find turns free text into one of these shared instances, and
 * GetAllPossibleValuesDe lists their German labels in sorted order. Equality and hashing compare
 * only the two Etsy keys, which are identical within each entry here.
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
    public sealed class WhoMade : IEquatable<WhoMade>
    {
        /// <summary>
        /// Private, so the three static fields below are the only instances.
        /// </summary>
        private WhoMade(string etsyEn, string en, string etsyDe, string de)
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
        /// Exact, case-sensitive match after trimming, trying EtsyEn across all entries first, then
        /// EtsyDe, En and De. For example, "i_did" hits Idid in the first pass, while "Ich war es"
        /// only matches in the De pass. Blank or unmatched input returns null.
        /// </summary>
        public static WhoMade Find(string needle)
        {
            if (string.IsNullOrWhiteSpace(needle)) return null;
            needle = needle.Trim();
            
            return (All.FirstOrDefault(x => x.EtsyEn == needle) ??
                    All.FirstOrDefault(x => x.EtsyDe == needle)) ??
                    All.FirstOrDefault(x => x.En == needle) ??
                   All.FirstOrDefault(x => x.De == needle);
        }

        public static List<string> GetAllPossibleValuesDe()
        {
            // The default comparer orders by the current culture; with these three labels that
            // gives "Ein Mitglied meines Shops", "Eine andere Firma oder Person", "Ich war es".
            return All.Select(x => x.De).OrderBy(x => x).ToList();
        }

        public static readonly WhoMade Idid = new WhoMade(@"i_did", "I did", @"i_did", @"Ich war es");
        public static readonly WhoMade Collective = new WhoMade(@"collective", "collective", @"collective", @"Ein Mitglied meines Shops");
        public static readonly WhoMade SomeoneElse = new WhoMade(@"someone_else", "someone else", @"someone_else", @"Eine andere Firma oder Person");

        /// <summary>
        /// Must stay below the instance fields, because static initializers run in textual order
        /// and the list would otherwise hold nulls.
        /// </summary>
        private static readonly IReadOnlyList<WhoMade> All = new List<WhoMade>
        {
            Idid,
            Collective,
            SomeoneElse
        };

        public const string WawiAttributName = "Wer hat es hergestellt";
        /// <summary>
        /// Two nulls are equal and one null is unequal. Otherwise only EtsyEn and EtsyDe are
        /// compared, ordinally.
        /// </summary>
        public static bool operator ==(WhoMade lhs, WhoMade rhs)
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

        public static bool operator !=(WhoMade obj1, WhoMade obj2)
        {
            return !(obj1 == obj2);
        }

        public bool Equals(WhoMade other)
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

            return obj.GetType() == GetType() && Equals((WhoMade) obj);
        }

        public override int GetHashCode()
        {
            // Combines the same two keys that Equals uses, with a null key counting as 0, so equal
            // instances hash alike.
            return ((EtsyEn != null ? EtsyEn.GetHashCode() : 0) * 397) ^ (EtsyDe != null ? EtsyDe.GetHashCode() : 0);
        }
    }
}

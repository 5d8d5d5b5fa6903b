/*
 * Holds a fixed set of Etsy recipient values. Each value carries an Etsy English key, an English
 * label, an Etsy German key and a German label. Find turns free text in any of these four forms
 * into one shared instance, and GetAllPossibleValuesDe lists the German labels. Equality and
 * hashing use only the two Etsy keys, so two values that differ only in their labels count as
 * equal.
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
    public sealed class Recipient : IEquatable<Recipient>
    {
        /// <summary>
        /// Private, so only the static fields below create instances, and Find can hand out those
        /// shared references.
        /// </summary>
        private Recipient(string etsyEn, string en, string etsyDe, string de)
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
        /// Matching is exact and case-sensitive after trimming. The whole list is searched by
        /// EtsyEn first, then by EtsyDe, En and De, and the first hit in that order wins. For
        /// example, "  Frauen " trims to "Frauen", fails the first three passes and matches Women
        /// by De. Null, empty or whitespace input returns null, and so does unmatched text.
        /// </summary>
        public static Recipient Find(string needle)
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
            // OrderBy uses the default string comparer, which compares by the current culture, so
            // the order of labels with umlauts depends on that culture.
            return All.Select(x => x.De).OrderBy(x => x).ToList();
        }

        public static readonly Recipient Men = new Recipient(@"men", "men",@"mnner", "Männer");
        public static readonly Recipient Women = new Recipient(@"women", "women", @"frauen", "Frauen");
        public static readonly Recipient UnisexAdults = new Recipient(@"unisex_adults", "unisex adults", @"unisex_erwachsene", "Unisex Erwachsene");
        public static readonly Recipient TeenBoys = new Recipient(@"teen_boys", "teen boys", @"teenager__jungen", "Teenager Jungen");
        public static readonly Recipient TeenGirls = new Recipient(@"teen_girls", "teen girls", @"teenager__mdchen", "Teenager Mädchen");
        public static readonly Recipient Teens = new Recipient(@"teens", "teens", @"jugendliche", "Jugendliche");
        public static readonly Recipient Boys = new Recipient(@"boys", "boys", @"jungs", "Jungen");
        public static readonly Recipient Girls = new Recipient(@"girls", "girls", @"mdchen", "Mädchen");
        public static readonly Recipient Children = new Recipient(@"children", "children", @"kinder", "Kinder");
        public static readonly Recipient BabyBoys = new Recipient(@"baby_boys", "baby boys", @"babys__jungen", "Babys Jungen");
        public static readonly Recipient BabyGirls = new Recipient(@"baby_girls", "baby girls", @"babys__mdchen", "Babys Mädchen");
        public static readonly Recipient Babies = new Recipient(@"babies", "babies", @"babys", "Babys");
        public static readonly Recipient Birds = new Recipient(@"birds", "birds", @"vgel", "Vögel");
        public static readonly Recipient Cats = new Recipient(@"cats", "cats", @"katzen", "Katzen");
        public static readonly Recipient Dogs = new Recipient(@"dogs", "dogs", @"hunde", "Hunde");
        public static readonly Recipient Pets = new Recipient(@"pets", "pets", @"haustiere", "Haustiere");
        public static readonly Recipient NotSpecified = new Recipient(@"not_specified", "not specified", @"not_specified", "Nicht spezifiziert");


        /// <summary>
        /// Must stay below the instance fields. Static initializers run in textual order, so placed
        /// above them this list would be filled with nulls, and Find would then throw on them.
        /// </summary>
        private static readonly IReadOnlyList<Recipient> All = new List<Recipient>
        {
            Men,
            Women,
            UnisexAdults,
            TeenBoys,
            TeenGirls,
            Teens,
            Boys,
            Girls,
            Children,
            BabyBoys,
            BabyGirls,
            Babies,
            Birds,
            Cats,
            Dogs,
            Pets,
            NotSpecified
        };

        public const string WawiAttributName = "Zielgruppe";

        /// <summary>
        /// Two nulls are equal through ReferenceEquals, and exactly one null is unequal. Otherwise
        /// only EtsyEn and EtsyDe are compared, ordinally, and the labels are ignored.
        /// </summary>
        public static bool operator ==(Recipient lhs, Recipient rhs)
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

        public static bool operator !=(Recipient obj1, Recipient obj2)
        {
            return !(obj1 == obj2);
        }

        public bool Equals(Recipient other)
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
            return obj.GetType() == GetType() && Equals((Recipient) obj);
        }

        public override int GetHashCode()
        {
            // Combines the same two keys that Equals compares, with a null key counting as 0, so
            // equal instances get equal hashes.
            return ((EtsyEn != null ? EtsyEn.GetHashCode() : 0) * 397) ^ (EtsyDe != null ? EtsyDe.GetHashCode() : 0);
        }
    }
}

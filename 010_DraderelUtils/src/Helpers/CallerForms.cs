using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Draderel.Utils;

namespace Draderel.Utils
{
    public static partial class TextUtils
    {
        /// <summary> The parsed value, or the type's default when parsing fails. </summary>
        public static T CatchParseErrors<T>(string value, System.Func<string, T> parser)
        {
            return CatchParseErrors(value, parser, default(T));
        }

        /// <summary> Appends value with the separator between, leaving out empty parts. </summary>
        public static string Append(string text, string value, string separator)
        {
            return System.StringExtensions.Append(text, value, separator);
        }
    }
}

namespace System
{
    public static partial class StringExtensions
    {
        /// <summary> The value when it has content (trimmed, if trim), otherwise an empty string. </summary>
        public static string WithFallbackStringEmpty(this string value, bool trim)
        {
            return value.WithFallback(string.Empty, trim);
        }

        /// <summary> The parsed value, or the type's default when parsing fails. </summary>
        public static T CatchParseErrors<T>(this string value, Func<string, T> parser)
        {
            return TextUtils.CatchParseErrors(value, parser, default(T));
        }
    }

    /// <summary> Sequence, enum and date helpers the callers write as extension methods. </summary>
    public static class SequenceExtensions
    {
        /// <summary> The element with the largest key; the first of them on a tie, default for none. </summary>
        public static T MaxBy<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            var comparer = Comparer<TKey>.Default;
            var found = false;
            T best = default(T);
            TKey bestKey = default(TKey);
            foreach (var item in source)
            {
                var key = keySelector(item);
                if (!found || comparer.Compare(key, bestKey) > 0)
                {
                    found = true;
                    best = item;
                    bestKey = key;
                }
            }
            return best;
        }

        /// <summary> The elements with distinct keys, each key's first element, in order. </summary>
        public static IEnumerable<T> DistinctBy<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            var seen = new HashSet<TKey>();
            return source.Where(item => seen.Add(keySelector(item)));
        }

        /// <summary> The number of combinations taking one element of each list (the product of the counts). </summary>
        public static long Combinations<T>(this List<List<T>> lists)
        {
            return lists.Aggregate(1L, (count, list) => count * list.Count);
        }

        /// <summary> Every combination taking one element of each list, in list order; one empty combination for no lists. </summary>
        public static List<List<T>> CartesianProduct<T>(this List<List<T>> lists)
        {
            IEnumerable<List<T>> result = new[] { new List<T>() };
            foreach (var list in lists)
            {
                var current = list;
                result = result.SelectMany(prefix => current.Select(item => new List<T>(prefix) { item }));
            }
            return result.ToList();
        }

        /// <summary> The enum value's Description, or its name when it has none. </summary>
        public static string GetName(this Enum value)
        {
            var name = value.ToString();
            var field = value.GetType().GetField(name);
            var description = field?.GetCustomAttribute<DescriptionAttribute>();
            return description?.Description ?? name;
        }

        /// <summary> Whether the date is not default(DateTime). </summary>
        public static bool IsNotDefault(this DateTime value)
        {
            return value != default(DateTime);
        }
    }
}

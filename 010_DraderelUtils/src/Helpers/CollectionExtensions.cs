using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Draderel
{
    /// <summary>
    /// Extension helpers for lists, arrays and sets.
    /// </summary>
    public static class CollectionExtensions
    {
        private static readonly Random Random = new Random();

        /// <summary>
        /// Joins the items' texts with the separator.
        /// </summary>
        public static string Implode<T>(this IEnumerable<T> items, string separator = ",")
        {
            return items == null ? string.Empty : string.Join(separator, items.Select(i => i?.ToString()));
        }

        public static List<TOut> Map<TIn, TOut>(this IEnumerable<TIn> items, Func<TIn, TOut> converter)
        {
            return items?.Select(converter).ToList();
        }

        /// <summary>
        /// Splits the items into lists of at most size items each.
        /// </summary>
        public static List<List<T>> Split<T>(this IEnumerable<T> items, int size)
        {
            var result = new List<List<T>>();
            var current = new List<T>();
            foreach (var item in items)
            {
                current.Add(item);
                if (current.Count >= size)
                {
                    result.Add(current);
                    current = new List<T>();
                }
            }
            if (current.Count > 0)
            {
                result.Add(current);
            }
            return result;
        }

        /// <summary>
        /// Puts the list in random order (Fisher-Yates).
        /// </summary>
        public static void Shuffle<T>(this IList<T> list)
        {
            lock (Random)
            {
                for (var i = list.Count - 1; i > 0; i--)
                {
                    var j = Random.Next(i + 1);
                    var tmp = list[i];
                    list[i] = list[j];
                    list[j] = tmp;
                }
            }
        }

        /// <summary>
        /// Changes a copy of the set and returns it, so the set itself stays as it was.
        /// </summary>
        public static HashSet<T> Update<T>(this HashSet<T> set, Action<HashSet<T>> change)
        {
            var copy = set == null ? new HashSet<T>() : new HashSet<T>(set, set.Comparer);
            change(copy);
            return copy;
        }

        /// <summary>
        /// True when both sequences hold equal items in the same order.
        /// </summary>
        public static bool IsEquals(this IEnumerable first, IEnumerable second)
        {
            if (ReferenceEquals(first, second))
            {
                return true;
            }
            if (first == null || second == null)
            {
                return false;
            }
            var a = first.Cast<object>().ToList();
            var b = second.Cast<object>().ToList();
            if (a.Count != b.Count)
            {
                return false;
            }
            for (var i = 0; i < a.Count; i++)
            {
                if (!Equals(a[i], b[i]))
                {
                    if (a[i] is IEnumerable ea && !(a[i] is string) && b[i] is IEnumerable eb && ea.IsEquals(eb))
                    {
                        continue;
                    }
                    return false;
                }
            }
            return true;
        }
    }
}

using System.Collections.Generic;
using System.Linq;

namespace Draderel.Utils
{
    /// <summary> Copies of collections, so a caller can work on a snapshot while the original changes. </summary>
    public static partial class CollectionExtensions
    {
        /// <summary> A new dictionary with the same entries. </summary>
        public static Dictionary<TKey, TValue> Clone<TKey, TValue>(this Dictionary<TKey, TValue> source)
        {
            return source == null ? null : new Dictionary<TKey, TValue>(source, source.Comparer);
        }

        /// <summary> A new dictionary of new inner dictionaries with the same entries. </summary>
        public static Dictionary<TKey, Dictionary<TInnerKey, TInnerValue>> Clone<TKey, TInnerKey, TInnerValue>(this Dictionary<TKey, Dictionary<TInnerKey, TInnerValue>> source)
        {
            return source?.ToDictionary(kv => kv.Key, kv => kv.Value == null ? null : new Dictionary<TInnerKey, TInnerValue>(kv.Value, kv.Value.Comparer), source.Comparer);
        }

        /// <summary> A new list with the same elements. </summary>
        public static List<T> Clone<T>(this List<T> source)
        {
            return source == null ? null : new List<T>(source);
        }
    }
}

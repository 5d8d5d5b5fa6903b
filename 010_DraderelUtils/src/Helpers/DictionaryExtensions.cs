using System.Collections.Generic;

namespace Draderel
{
    /// <summary>
    /// Extension helpers for dictionaries.
    /// </summary>
    public static class DictionaryExtensions
    {
        /// <summary>
        /// True when both hold the same keys with equal values (values compared with Equals).
        /// </summary>
        public static bool IsEquivalentTo<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IDictionary<TKey, TValue> other)
        {
            if (ReferenceEquals(dictionary, other)) return true;
            if (dictionary == null || other == null) return false;
            if (dictionary.Count != other.Count) return false;
            foreach (var pair in dictionary)
            {
                if (!other.TryGetValue(pair.Key, out TValue value) || !Equals(pair.Value, value))
                    return false;
            }
            return true;
        }
    }
}

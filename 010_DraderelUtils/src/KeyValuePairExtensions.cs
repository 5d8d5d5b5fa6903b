using System.Collections.Generic;

namespace Draderel.Utils
{
    /// <summary> Lets a dictionary entry be taken apart as (key, value), as newer frameworks allow. </summary>
    public static class KeyValuePairExtensions
    {
        public static void Deconstruct<TKey, TValue>(this KeyValuePair<TKey, TValue> pair, out TKey key, out TValue value)
        {
            key = pair.Key;
            value = pair.Value;
        }
    }
}

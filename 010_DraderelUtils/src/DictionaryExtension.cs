/*
 * Extension helpers for Dictionary and IReadOnlyDictionary. They cover lookups that return a
 * default instead of throwing, get-or-create for values and for nested group dictionaries,
 * in-place merge and sort, yes/no parsing of string values, and order-independent equality. The
 * nested-group, queue and list helpers lock on the outer dictionary only while they find or create
 * the inner collection. The inner collection is returned as a live reference, so later changes to
 * it happen outside that lock. ForEachChangedValue compares a snapshot of wished mappings with the
 * current ones and reports differences through callbacks.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Utils
{
    public static class DictionaryExtension
    {
        /// <summary>
        /// A missing key returns default(TValue), so for value types a stored default and a missing
        /// key look the same.
        /// </summary>
        public static TValue Get<TKey, TValue>( this Dictionary<TKey, TValue> from, TKey key )
        {
            if ( from == null ) throw new System.ArgumentNullException( "from" );
            if ( key == null ) throw new System.ArgumentNullException( "key" );
            TValue value;
            from.TryGetValue( key, out value );
            return value;
        }
        public static TValue Get<TKey, TValue>( this Dictionary<TKey, TValue> from, TKey key, TValue defaultValue )
        {
            if ( from == null ) throw new System.ArgumentNullException( "from" );
            if ( key == null ) throw new System.ArgumentNullException( "key" );
            TValue value;
            return from.TryGetValue( key, out value ) ? value : defaultValue;
        }
        public static TValue Get<TKey, TValue>( this IReadOnlyDictionary<TKey, TValue> from, TKey key, TValue defaultValue )
        {
            if ( from == null ) throw new System.ArgumentNullException( "from" );
            if ( key == null ) throw new System.ArgumentNullException( "key" );
            TValue value;
            return from.TryGetValue( key, out value ) ? value : defaultValue;
        }

        /// <summary>
        /// On a miss, returns the first non-null value in the dictionary's enumeration order, and
        /// only falls back to defaultValue when every value is null or the dictionary is empty.
        /// </summary>
        public static TValue GetWithFallback<TKey, TValue>( this Dictionary<TKey, TValue> from, TKey key, TValue defaultValue )
        {
            if ( from == null ) throw new System.ArgumentNullException( "from" );
            if ( key == null ) throw new System.ArgumentNullException( "key" );
            TValue value;
            if ( from.TryGetValue( key, out value ) )
                return value;

            if (from.Count > 0 )
            {
                foreach ( var kvp in from )
                {
                    value = kvp.Value;
                    if ( value != null )
                        return value;
                }
            }
            
            return defaultValue;
        }
        public static Dictionary<TKey, TValue> WithFallback<TKey, TValue>( this Dictionary<TKey, TValue> from, Dictionary<TKey, TValue> defaultValue )
        {
            // Returns the fallback reference itself, not a copy, whenever from is null or has no
            // entries.
            return from == null || from.Count == 0 ? defaultValue : from;
        }

        /// <summary>
        /// A null key returns null without calling creator. A non-null key with no entry calls
        /// creator, and a null result is not stored, so creator runs again on the next call for
        /// that key.
        /// </summary>
        public static TValue GetOrCreate<TKey, TValue>( this Dictionary<TKey, TValue> from, TKey key, System.Func<TValue> creator )
            where TKey : class
            where TValue : class
        {
            TValue value = null;
            if ( key != null )
            {
                if ( from.TryGetValue( key, out value ) )
                    return value;
                value = creator();
                if ( value != null )
                    from[ key ] = value;
            }
            return value;
        }

        /// <summary>
        /// On a null or missing key, the creator's result is returned but not added to the
        /// dictionary.
        /// </summary>
        public static TValue GetOrCreateValue<TKey, TValue>( this Dictionary<TKey, TValue> from, TKey key, System.Func<TValue> creator )
            where TKey : class
            where TValue : struct
        {
            if ( key != null )
            {
                if ( from.TryGetValue( key, out TValue value ) )
                    return value;
            }
            return creator();
        }

        /// <summary>
        /// Creates an empty inner dictionary for a new group, so even a read adds the group. The
        /// returned inner dictionary is live and is used outside the lock.
        /// </summary>
        public static Dictionary<TKey, TValue> Get<TGroup, TKey, TValue>( this Dictionary<TGroup, Dictionary<TKey, TValue>> from, TGroup group )
        {
            if ( from == null ) throw new System.ArgumentNullException( "from" );
            if ( group == null ) throw new System.ArgumentNullException( "group" );
            lock ( from )
            {
                if ( !from.ContainsKey( group ) )
                    from.Add( group, new Dictionary<TKey, TValue>() );
                return from[ group ];
            }
        }
        /// <summary>
        /// Replaces the group's inner dictionary with the given reference, not a copy.
        /// </summary>
        public static void Set<TGroup, TKey, TValue>( this Dictionary<TGroup, Dictionary<TKey, TValue>> from, TGroup group, Dictionary<TKey, TValue> value )
        {
            if ( from == null ) throw new System.ArgumentNullException( "from" );
            if ( group == null ) throw new System.ArgumentNullException( "group" );
            if ( value == null ) throw new System.ArgumentNullException( "value" );
            lock ( from )
            {
                if ( !from.ContainsKey( group ) )
                    from.Add( group, new Dictionary<TKey, TValue>() );
                from[ group ] = value;
            }
        }

        /// <summary>
        /// Adds an empty group as a side effect even when only reading. The inner lookup is the Get
        /// overload with a default, which throws on a null key.
        /// </summary>
        public static TValue Get<TGroup, TKey, TValue>( this Dictionary<TGroup, Dictionary<TKey, TValue>> from, TGroup group, TKey key, TValue defaultValue )
        {
            lock ( from )
            {
                if ( !from.ContainsKey( group ) )
                    from.Add( group, new Dictionary<TKey, TValue>() );
                return from[ group ].Get( key, defaultValue );
            }
        }
        public static void Set<TGroup, TKey, TValue>( this Dictionary<TGroup, Dictionary<TKey, TValue>> from, TGroup group, TKey key, TValue value )
        {
            lock ( from )
            {
                if ( !from.ContainsKey( group ) )
                    from.Add( group, new Dictionary<TKey, TValue>() );
                from[ group ][ key ] = value;
            }
        }

        /// <summary>
        /// Keys that collide after conversion keep the value of the entry enumerated last, because
        /// the indexer overwrites.
        /// </summary>
        public static Dictionary<TKeyOut, TValueOut> Convert<TKeyIn, TValueIn, TKeyOut, TValueOut>( this Dictionary<TKeyIn, TValueIn> from, System.Func<TKeyIn, TKeyOut> keyConverter, System.Func<TValueIn, TValueOut> valueConverter )
        {
            var to = new Dictionary<TKeyOut, TValueOut>();
            foreach ( var kvp in from )
                to[ keyConverter( kvp.Key ) ] = valueConverter( kvp.Value );
            return to;
        }
        /// <summary>
        /// A static lock, so all ForEachChangedValue calls in the process run one at a time,
        /// whatever dictionaries they are given.
        /// </summary>
        static readonly object Locker = new object();

        public static void ForEachChangedValue( this Dictionary<string, Dictionary<string, string>> currentMappings, Dictionary<string, Dictionary<string, string>> newMappings, System.Action<string, string, string, string> onUpdate, System.Action<string, string> onDelete )
        {
            lock ( Locker )
            {
                // A null or empty newMappings returns before any callback, so no deletions are
                // reported in that case either.
                if ( newMappings == null || newMappings.Count == 0 )
                    return;
                Dictionary<string, Dictionary<string, string>> newMappingsClone;
                lock ( newMappings )
                {
                    newMappingsClone = newMappings.Clone();
                }
                foreach ( var newMappingsKVP in newMappingsClone )
                {
                    // Adds an empty group to currentMappings when the group is missing. Every
                    // wished key in that group is then reported as an update with a null current
                    // value.
                    var currentMappingsKey = currentMappings.Get( newMappingsKVP.Key );
                    foreach ( var wishedMapping in newMappingsKVP.Value )
                    {
                        try
                        {
                            currentMappingsKey.TryGetValue( wishedMapping.Key, out var currentMappingValue );
                            var wishedMappingValue = wishedMapping.Value;
                            // A null on either side always counts as a change. With current
                            // {"a":"1"} and wished {"a":"1","b":"2"}, only b is reported, with
                            // current value null.
                            if ( currentMappingValue == null || wishedMappingValue == null || !object.Equals( currentMappingValue, wishedMappingValue ) )
                                onUpdate( newMappingsKVP.Key, wishedMapping.Key, currentMappingValue, wishedMappingValue );
                        }
                        catch
                        {
                        }
                    }
                    // Keys present in the current group but absent from the wished group are
                    // reported for deletion. Groups missing from newMappings are never visited, so
                    // their keys get no delete callback.
                    foreach ( var currentMapping in currentMappingsKey )
                    {
                        try
                        {
                            if ( !newMappingsKVP.Value.ContainsKey( currentMapping.Key ) )
                                onDelete( newMappingsKVP.Key, currentMapping.Key );
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Reorders dictionary in place by clearing it and re-adding entries in sorted order. The result
        /// relies on Dictionary enumerating in insertion order when nothing has been removed since.
        /// </summary>
        public static void OrderBy<TKey, TValue>( this Dictionary<TKey, TValue> dictionary, DictionaryColumn column = DictionaryColumn.Key, DictionarySorting sorting = DictionarySorting.Ascending )
        {
            // Keeps a copy of the entries, because dictionary is cleared before it is refilled.
            var copy = new Dictionary<TKey, TValue>( dictionary );
            // OrderBy is lazy, so a failing comparison throws during the foreach after Clear has
            // run. The catch then refills the dictionary from the copy, for example when keys or
            // values cannot be compared.
            try
            {
                if ( sorting == DictionarySorting.Ascending )
                {
                    if ( column == DictionaryColumn.Key )
                    {
                        var sorted = copy.OrderBy( pair => pair.Key );
                        dictionary.Clear();
                        foreach ( var pair in sorted )
                            dictionary.Add( pair.Key, pair.Value );
                    }
                    else // sort by value
                    {
                        var sorted = copy.OrderBy( pair => pair.Value );
                        dictionary.Clear();
                        foreach ( var pair in sorted )
                            dictionary.Add( pair.Key, pair.Value );
                    }
                }
                else // sort descending
                {
                    if ( column == DictionaryColumn.Key )
                    {
                        var sorted = copy.OrderByDescending( pair => pair.Key );
                        dictionary.Clear();
                        foreach ( var pair in sorted )
                            dictionary.Add( pair.Key, pair.Value );
                    }
                    else // sort by value
                    {
                        var sorted = copy.OrderByDescending( pair => pair.Value );
                        dictionary.Clear();
                        foreach ( var pair in sorted )
                            dictionary.Add( pair.Key, pair.Value );
                    }
                }
            }
            catch
            {
                dictionary.Clear();
                dictionary.AddRange( copy );
            }
            copy = null;
        }


        /// <summary>
        /// Matches "ja" or "nein" ignoring case. A missing key, a value without content or any
        /// other text sets resultValue to null and returns false.
        /// </summary>
        public static bool TryGetJaNeinValue( this Dictionary<string, string> from, string key, out bool? resultValue )
        {
            if ( key == null ) throw new System.ArgumentNullException( "key" );
            if ( from.TryGetValue( key, out var rV ) && rV.HasContent() )
            {
                if ( rV.Equals( "ja", System.StringComparison.OrdinalIgnoreCase ) )
                {
                    resultValue = true;
                    return true;
                }
                else if ( rV.Equals( "nein", System.StringComparison.OrdinalIgnoreCase ) )
                {
                    resultValue = false;
                    return true;
                }
                else
                {
                    resultValue = null;
                    return false;
                }
            }
            else
            {
                resultValue = null;
                return false;
            }
        }


        /// <summary>
        /// Either list may be null but not both. The true list is checked first, so a value listed
        /// in both lists gives true.
        /// </summary>
        public static bool TryGetTrueFalseValue( this Dictionary<string, string> from, string key, IEnumerable<string> valsTrue, IEnumerable<string> valsFalse, out bool? resultValue, System.StringComparison stringComparison = System.StringComparison.OrdinalIgnoreCase )
        {
            if ( key == null ) throw new System.ArgumentNullException( "key" );
            if ( valsTrue == null && valsFalse == null ) throw new System.ArgumentNullException( "valsTrue and valsFalse" );
            if ( from.TryGetValue( key, out var rV ) && rV.HasContent() )
            {
                if ( valsTrue != null && rV.EqualsAny( valsTrue, stringComparison ) )
                {
                    resultValue = true;
                    return true;
                }
                else if ( valsFalse != null && rV.EqualsAny( valsFalse, stringComparison ) )
                {
                    resultValue = false;
                    return true;
                }
                else
                {
                    resultValue = null;
                    return false;
                }
            }
            else
            {
                resultValue = null;
                return false;
            }
        }

        /// <summary>
        /// When overwriteExistingKeys is false, existing entries win and only new keys are added.
        /// </summary>
        public static void Merge<TKey, TValue>( this Dictionary<TKey, TValue> me, Dictionary<TKey, TValue> merge, bool overwriteExistingKeys = true )
        {
            if ( me == null )
                return;
            if ( merge == null ) 
                return;
            foreach ( KeyValuePair<TKey, TValue> item in merge )
            {
                if ( overwriteExistingKeys )
                    me[ item.Key ] = item.Value;
                else
                {
                    if ( !me.ContainsKey( item.Key ) )
                        me.Add( item.Key, item.Value );
                }
            }
        }

        #region Dictionary<TKey,Queue<TValue>>

        /// <summary>
        /// A missing key gets a new empty queue stored under it. A null key is not checked here, so
        /// Dictionary throws ArgumentNullException.
        /// </summary>
        public static Queue<TValue> Get<TKey, TValue>( this Dictionary<TKey, Queue<TValue>> from, TKey key )
        {
            if ( from == null ) throw new System.ArgumentNullException( "from" );
            lock ( from )
            {
                if ( !from.TryGetValue( key, out var result ) )
                {
                    result = new Queue<TValue>();
                    from[ key ] = result;
                }
                return result;
            }
        }
        /// <summary>
        /// Only the lookup is locked; the Enqueue runs after the lock is released.
        /// </summary>
        public static void Add<TKey, TValue>( this Dictionary<TKey, Queue<TValue>> from, TKey key, TValue value )
        {
            from.Get( key ).Enqueue( value );
        }
        public static TValue Remove<TKey, TValue>( this Dictionary<TKey, Queue<TValue>> from, TKey key )
        {
            // This resolves to the Get overload with a default, which does not add anything. A
            // missing key dequeues from a fresh empty queue, and that Dequeue throws
            // InvalidOperationException, as it does for an empty stored queue.
            return from.Get<TKey, Queue<TValue>>( key, new Queue<TValue>() ).Dequeue();
        }


        #endregion


        #region Dictionary<TKey,List<TValue>>

        /// <summary>
        /// Works the same way as the queue Get: it creates and stores an empty list for a missing
        /// key under the lock, and returns the live list.
        /// </summary>
        public static List<TValue> Get<TKey, TValue>( this Dictionary<TKey, List<TValue>> from, TKey key )
        {
            lock ( from )
            {
                if ( !from.TryGetValue( key, out var result ) )
                {
                    result = new List<TValue>();
                    from[key] = result;
                }
                return result;
            }
        }
        public static void Add<TKey, TValue>( this Dictionary<TKey, List<TValue>> from, TKey key, TValue value )
        {
            from.Get( key ).Add( value );
        }

        #endregion

        /// <summary>
        /// Duplicate keys overwrite existing values instead of throwing, as Add would.
        /// </summary>
        public static void AddRange<TKey, TValue>( this Dictionary<TKey, TValue> self, IEnumerable<KeyValuePair<TKey, TValue>> collection )
        {
            foreach ( KeyValuePair<TKey, TValue> item in collection )
                self[ item.Key ] = item.Value;
        }


        /// <summary>
        /// The result does not depend on order. Equal counts plus every key of first being found in
        /// second mean both have the same key set, and values are compared with object.Equals.
        /// </summary>
        public static bool IsDictionaryEqualish<TKey, TValue>( Dictionary<TKey, TValue> first, Dictionary<TKey, TValue> second )
        {
            if ( first == null && second == null )
                return true;
            if ( first == null || second == null )
                return false;
            if ( first.Count != second.Count )
                return false;
            foreach ( var subscriptionMapping in first )
            {
                if ( !second.TryGetValue( subscriptionMapping.Key, out var valOnTarget ) )
                    return false;
                if ( !object.Equals( subscriptionMapping.Value, valOnTarget ) )
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Works like the overload above, but compares values with the given comparer.
        /// </summary>
        public static bool IsDictionaryEqualish<TKey, TValue>( Dictionary<TKey, TValue> first, Dictionary<TKey, TValue> second, IEqualityComparer<TValue> comparer )
        {
            if ( first == null && second == null )
                return true;
            if ( first == null || second == null )
                return false;
            if ( first.Count != second.Count )
                return false;
            foreach ( var subscriptionMapping in first )
            {
                if ( !second.TryGetValue( subscriptionMapping.Key, out var valOnTarget ) )
                    return false;
                var equal = comparer.Equals( subscriptionMapping.Value, valOnTarget );
                if ( !equal )
                    return false;
            }
            return true;
        }

       
        public static TValue Get<TKey, TValue>( this IReadOnlyDictionary<TKey, TValue> dict, TKey key )
        {
            if ( dict == null ) throw new System.ArgumentNullException( "dict" );
            if ( key == null ) throw new System.ArgumentNullException( "key" );
            dict.TryGetValue( key, out var value );
            return value;
        }

        /// <summary>
        /// The value under the key, none when the key is missing.
        /// </summary>
        public static Option<TValue> GetOption<TKey, TValue>( this Dictionary<TKey, TValue> from, TKey key )
        {
            if ( from == null ) throw new System.ArgumentNullException( "from" );
            TValue value;
            // A null key gives None instead of throwing; only a null dictionary throws.
            return key != null && from.TryGetValue( key, out value ) ? Option<TValue>.Create( value ) : new None<TValue>();
        }
    }
}

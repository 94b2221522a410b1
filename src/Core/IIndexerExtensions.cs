/*
 * Extension helpers that move values between keyed objects through their get and set indexers.
 * They can copy chosen keys from one object to another, copy chosen keys between matched items of
 * two lists, or read chosen keys into an array or list in key order. The source is only read
 * through its indexer and the target only written through its indexer. What happens for an absent
 * key is left to those indexers.
 */
using System;
using System.Collections.Generic;

namespace Taldario.Core
{
    public static class IIndexerExtensions
    {
        public static void Copy<K, V>(this IGetIndexer<K, V> source, ISetIndexer<K, V> target, params K[] keys)
        {

            // Keys are copied in the order given. A key listed twice is copied twice, and an empty
            // key list leaves the target untouched.
            for (int i = 0; i < keys.Length; i++)
            {
                target[keys[i]] = source[keys[i]];
            }
        }

        public static void Copy<K, V, T>(this List<T> source, List<T> target, Func<T, T, bool> match, params K[] keys) where T : IIndexer<K, V>
        {
            T targetItem = default(T);
            for (int i = 0; i < source.Count; i++)
            {
                // Find returns the first target item that the predicate accepts, so when several
                // match only that one is updated. A source item with no match gets default(T),
                // which for a class type is null, so it is skipped.
                targetItem = target.Find(r => match(r, source[i]));
                if (targetItem != null)
                {
                    foreach (var item in keys)
                    {
                        targetItem[item] = source[i][item];
                    }
                }
                
            }
        }

        public static V[] ToArray<K, V>(this IGetIndexer<K, V> source, params K[] keys)
        {
            // One slot per key, in key order. For example, keys (a, b, a) give a three-element
            // array whose first and last slots are both read from key a.
            V[] result = new V[keys.Length];

            for (int i = 0; i < keys.Length; i++)
            {
                result[i] = source[keys[i]];
            }
            
            return result;
        }

        public static List<V> ToList<K, V>(this IGetIndexer<K, V> source, params K[] keys)
        {
            List<V> result = new List<V>();

            for (int i = 0; i < keys.Length; i++)
            {
                result.Add(source[keys[i]]);
            }

            return result;
        }



    }
}

/*
 * Adds lookup, get-or-create and nested-collection helpers to dictionaries. Most writers go
 * through GetOrCreate, which inserts a fresh inner collection or dictionary under a missing key
 * before adding the value, so the outer key exists afterwards. TryGetFromDictionaryOfDictionaries
 * and GetOrCreateWithoutAdding only look up and never insert.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrivoTia.Tools
{
    public static class IDictionaryExtensions
    {
        public static V GetByKeyOrDefault<K, V>(this IDictionary<K, V> dictionary, K key)
        {
            V result;
            if (!dictionary.TryGetValue(key, out result))
                return default(V);
            return result;
        }

        public static V GetByKeyOrDefault<K, V>(this IDictionary<K, V> dictionary, K key, V defaultValue)
        {
            V result;
            if (!dictionary.TryGetValue(key, out result))
                return defaultValue;
            return result;
        }

        public static bool KeyAbsentOrValueNull<K, V>(this IDictionary<K, V> dictionary, K key)
        {
            // For a non-nullable value type the null test is always false, so this reduces to a
            // check for an absent key.
            return !dictionary.ContainsKey(key) || dictionary[key] == null;
        }

        //Add instance to new or existing list stored by key
        //Return true if collection size changed
        public static bool AddToDictionaryOfCollections<KeyT, ValueT>(this IDictionary<KeyT, List<ValueT>> dictionary, KeyT key, ValueT value)
        {
            List<ValueT> list = dictionary.GetOrCreate(key);
            int collectionSize = list.Count;
            list.Add(value);
            // A List always grows by one here, so this is always true.
            return list.Count != collectionSize;
        }

        //Add instance to new or existing list stored by key
        //Return true if collection size changed
        public static bool AddToDictionaryOfCollections<KeyT, ValueCollection, ValueT>(this IDictionary<KeyT, ValueCollection> dictionary, KeyT key,
            ValueT value)
            where ValueCollection : ICollection<ValueT>, new()
        {
            ValueCollection list = dictionary.GetOrCreate(key);
            int collectionSize = list.Count;
            list.Add(value);
            // False when the collection takes the value without growing, for example a duplicate
            // added to a HashSet.
            return list.Count != collectionSize;
        }

        //Add instances to new or existing list stored by key
        public static void AddAllToDictionaryOfCollections<KeyT, ValueCollection, ValueT>(this IDictionary<KeyT, ValueCollection> dictionary,
            KeyT key, IEnumerable<ValueT> values)
            where ValueCollection : ICollection<ValueT>, new()
        {
            ValueCollection list = dictionary.GetOrCreate(key);
            // Values are added one by one through AddAll. An empty values sequence still leaves an
            // empty collection stored under key.
            list.AddAll(values);
        }

        //Enqueue instance to new or existing queue stored by key
        public static void AddToDictionaryOfQueues<KeyT, ValueCollection, ValueT>(this IDictionary<KeyT, ValueCollection> dictionary, KeyT key, ValueT value)
            where ValueCollection : Queue<ValueT>, new()
        {
            ValueCollection list = dictionary.GetOrCreate(key);
            list.Enqueue(value);
        }

        public static void AddToDictionaryOfDictionaries<Key1T, DictionaryT, Key2T, ValueT>(this IDictionary<Key1T, DictionaryT> dictionary, Key1T key1, Key2T key2, ValueT value)
            where DictionaryT : IDictionary<Key2T, ValueT>, new()
        {
            DictionaryT d1 = dictionary.GetOrCreate(key1);
            // Dictionary.Add throws on a duplicate key2, and the inner dictionary created above
            // stays in place even then.
            d1.Add(key2, value);
        }

        public static bool TryAddToDictionaryOfDictionaries<Key1T, DictionaryT, Key2T, ValueT>(this IDictionary<Key1T, DictionaryT> dictionary, Key1T key1, Key2T key2, ValueT value)
            where DictionaryT : IDictionary<Key2T, ValueT>, new()
        {
            // A missing key1 gets a new inner dictionary before the check, so a false result means
            // key2 was already present and nothing changed.
            DictionaryT d1 = dictionary.GetOrCreate(key1);
            if (d1.ContainsKey(key2))
                return false;
            d1.Add(key2, value);
            return true;
        }

        public static bool TryGetFromDictionaryOfDictionaries<Key1T, DictionaryT, Key2T, ValueT>(this IDictionary<Key1T, DictionaryT> dictionary, Key1T key1, Key2T key2, out ValueT value)
            where DictionaryT : IDictionary<Key2T, ValueT>, new()
        {
            DictionaryT d1;
            // Looks up without creating anything, so a missing key1 leaves the outer dictionary
            // untouched.
            if (!dictionary.TryGetValue(key1, out d1))
            {
                value = default(ValueT);
                return false;
            }
            return d1.TryGetValue(key2, out value);
        }

        //Return value by key, create new default value if absent to keep
        //Ensures a value is present
        public static ValueT GetOrCreate<KeyT, ValueT>(this IDictionary<KeyT, ValueT> dictionary, KeyT key) where ValueT : new()
        {
            ValueT res;
            if (!dictionary.TryGetValue(key, out res))
            {
                res = new ValueT();
                // Add cannot meet a duplicate here because TryGetValue just reported the key
                // absent.
                dictionary.Add(key, res);
            }
            return res;
        }

        public static ValueT GetOrCreate<KeyT, ValueT>(this IDictionary<KeyT, ValueT> dictionary, KeyT key, Func<ValueT> constructor)
        {
            ValueT res;
            if (!dictionary.TryGetValue(key, out res))
            {
                // constructor runs only on a miss, so the value is built only when it is needed.
                res = constructor();
                dictionary.Add(key, res);
            }
            return res;
        }

        //Return value by key, return new default value if absent but DONT ADD
        //DOES NOT modify original dictionary
        public static ValueT GetOrCreateWithoutAdding<KeyT, ValueT>(this IReadOnlyDictionary<KeyT, ValueT> dictionary, KeyT key) where ValueT : new()
        {
            ValueT res;
            if (!dictionary.TryGetValue(key, out res))
                res = new ValueT();
            return res;
        }

        public static ValueT AddOrUpdate<KeyT, ValueT>(this IDictionary<KeyT, ValueT> dic, KeyT key, ValueT defaultValue, Func<ValueT, ValueT> updateFunc)
        {
            ValueT val;
            if (!dic.TryGetValue(key, out val))
            {
                // A missing key stores updateFunc applied to defaultValue, not defaultValue
                // itself. For example, AddOrUpdate(k, 0, v => v + 1) stores 1 on the first call
                // and 2 on the second.
                val = updateFunc(defaultValue);
                dic.Add(key, val);
            }
            else
            {
                val = updateFunc(val);
                dic[key] = val;
            }
            return val;
        }

        public static Dictionary<KeyT, ValueT> BuildDictionarySameValues<KeyT, ValueT>(IEnumerable<KeyT> keys, ValueT value = default(ValueT))
        {
            Dictionary<KeyT, ValueT> res = new Dictionary<KeyT, ValueT>();
            foreach (KeyT key in keys)
                res.Add(key, value);
            return res;
        }

        public static void RemoveAll<KeyT, ValueT>(this IDictionary<KeyT, ValueT> dic, IEnumerable<KeyT> keys)
        {
            foreach (KeyT key in keys)
                dic.Remove(key);
        }

        public static bool ContentEqualsTo<KeyT, ValueT>(this Dictionary<KeyT, ValueT> dic, Dictionary<KeyT, ValueT> other)
        {
            // Both sides are sorted by key and compared pair by pair with KeyValuePair equality,
            // so different counts or any differing key or value give false. Keys must be orderable
            // by the default comparer.
            return dic.OrderBy(item => item.Key).SequenceEqual(other.OrderBy(item => item.Key));
        }
    }
}

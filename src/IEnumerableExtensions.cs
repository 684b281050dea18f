/*
 * Extends arrays, queues, collections and sequences with copying, bulk transfer, random selection,
 * assertion and chunking helpers. Methods built with yield (AddAppend, ConcatItem, AssertAll,
 * TakeRandom, SplitToChunks) do nothing until enumerated and run again on each enumeration; the
 * others act at once. Materialize and ToListIfNeeded return the given object itself when its type
 * already fits, so later changes to it show through.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrivoTia.Tools
{
    public static class IEnumerableExtensions
    {
        public static T[] SubArray<T>(this T[] data, int index, int length)
        {
            T[] result = new T[length];
            // Array.Copy throws when index plus length runs past the end of data, and a length of
            // zero gives an empty array.
            Array.Copy(data, index, result, 0, length);
            return result;
        }

        public static T[] SubArray<T>(this T[] data, int index)
        {
            // Copies from index to the end: a length-5 array with index 2 gives a 3-element array.
            return data.SubArray(index, data.Length - index);
        }

        public static T[] CloneWithSubstitutedElement<T>(this T[] data, int index, T substitution)
        {
            T[] result = new T[data.Length];
            // The source array stays unchanged; only the copy receives the substitution.
            Array.Copy(data, 0, result, 0, data.Length);
            result[index] = substitution;
            return result;
        }

        public static IEnumerable<T> ForEach<T>(this IEnumerable<T> xs, Action<T> f)
        {
            foreach (var x in xs)
            {
                f(x);
            }
            // Returns the same sequence rather than the visited items, so enumerating the result
            // of a lazy source runs that source again.
            return xs;
        }

        public static void EnqueueAllWithDequeue<T>(this Queue<T> consumer, Queue<T> producer)
        {
            // Drains producer completely and in order, leaving it empty afterwards.
            while (producer.Count > 0)
                consumer.Enqueue(producer.Dequeue());
        }

        public static void EnqueueAll<T>(this Queue<T> consumer, IEnumerable<T> producer)
        {
            foreach (var item in producer)
                consumer.Enqueue(item);
        }

        public static void AddAll<T>(this ICollection<T> consumer, IEnumerable<T> producer)
        {
            foreach (var item in producer)
                consumer.Add(item);
        }

        public static void RemoveAll<T>(this ICollection<T> consumer, IEnumerable<T> producer)
        {
            foreach (var item in producer)
                consumer.Remove(item);
        }

        public static HashSet<T> ToHashSet<T>(this IEnumerable<T> source)
        {
            return new HashSet<T>(source);
        }

        //Add element to IEnumerable
        public static IEnumerable<T> AddAppend<T>(this IEnumerable<T> source, T value)
        {
            foreach (T iterator in source)
                yield return iterator;//Original
            // The value is emitted after the last source item, and only when enumeration reaches
            // that point.
            yield return value;//Tail
        }

        //Create List with initial capacity
        public static List<T> ToList<T>(this IEnumerable<T> source, int preallocateCount)
        {
            // The capacity is only an initial allocation; the list still grows past it if source
            // is longer.
            List<T> res=new List<T>(preallocateCount);
            res.AddRange(source);
            return res;
        }

        //Add single element to IEnumerable 
        public static IEnumerable<T> ConcatItem<T>(this IEnumerable<T> target, T item)
        {
            foreach (var iterator in target)
                yield return iterator;
            yield return item;
        }

        //Check assertion on each IEnumerable pass 
        public static IEnumerable<T> AssertAll<T>(this IEnumerable<T> source, Action<T> assert)
        {
            foreach (T item in source)
            {
                // The check runs as each item is pulled, so items before a failing one have
                // already been handed to the caller.
                assert(item);
                yield return item;
            }
        }

        //Check assertion on each IEnumerable pass 
        public static IEnumerable<T> AssertAll<T>(this IEnumerable<T> source, Func<T,bool> predicate, string message= "Assertion check failed on element")
        {
            foreach (T item in source)
            {
                if(!predicate(item))
                    throw new ApplicationException(message+": "+item);
                yield return item;
            }
        }

        /// <summary>
        /// Exposes a mutable ICollection as an IReadOnlyCollection without copying it, so Count and
        /// enumeration read the live source.
        /// </summary>
        private sealed class ReadOnlyCollectionAdapter<T> : IReadOnlyCollection<T>
        {
            private readonly ICollection<T> m_source;

            public ReadOnlyCollectionAdapter(ICollection<T> source)
            {
                m_source = source;
            }

            public int Count => m_source.Count;

            public IEnumerator<T> GetEnumerator()
            {
                return m_source.GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        public static bool IsNullOrEmpty<T>(this ICollection<T> collection)
        {
            return collection == null ||  collection.Count == 0;
        }

        public static List<T> Shuffle<T>(this IEnumerable<T> source, Random random = null)
        {
            if (random == null)
                random = new Random();
            List<T> sourceList = source.ToList();
            int n = sourceList.Count;
            // Fisher-Yates shuffle on a copy, so source itself is not reordered. Each pass picks k
            // in [0, n) before n shrinks, then swaps the item at k into the last unshuffled slot
            // n. For 3 items, slots 2 and then 1 are fixed, and slot 0 gets what remains.
            while (n > 1)
            {
                int k = random.Next(n--);
                T itemK = sourceList[k];
                T itemN = sourceList[n];
                sourceList[n] = itemK;
                sourceList[k] = itemN;
            }
            return sourceList;
        }

        public static IEnumerable<T> TakeRandom<T>(this IEnumerable<T> source, int count, Random random = null)
        {
            if (random == null)
                random = new Random();
            // The copy is made on first enumeration, so source is read at that point rather than
            // when TakeRandom is called.
            List<T> sourceList = source.ToList();
            if (count <= 0)
                yield break;
            int n = sourceList.Count;
            while (n > 1)
            {
                // Uses the same swap as Shuffle but yields each slot as soon as it is fixed. With
                // 3 items and count 2, it yields slot 2, then slot 1, then stops.
                int k = random.Next(n--);
                T itemK = sourceList[k];
                T itemN = sourceList[n];
                sourceList[n] = itemK;
                sourceList[k] = itemN;
                yield return sourceList[n];
                if (--count == 0)
                    yield break;
            }
            // With a single item left and count not yet met, that item is yielded last; an empty
            // source yields nothing.
            if (n == 1 && count > 0) //One last item
                yield return sourceList[0];
        }

        public static bool SetEquals<T>(this IEnumerable<T> source, IEnumerable<T> comapreTo)
        {
            // Except removes duplicates, so only distinct contents are compared: {1, 1, 2} equals
            // {2, 1}.
            if (source.Except(comapreTo).Any())
                return false;
            if (comapreTo.Except(source).Any())
                return false;
            return true;
        }

        public static List<T> ToListIfNeeded<T>(this IEnumerable<T> source)
        {
            var list = source as List<T>;
            if (list != null)
                return list;
            return source.ToList();
        }

        public static IReadOnlyCollection<T> Materialize<T>(this IEnumerable<T> source)
        {
            var result = source as IReadOnlyCollection<T>;
            if (result != null)
                return result;

            var coll = source as ICollection<T>;
            if (coll != null)
                return new ReadOnlyCollectionAdapter<T>(coll);

            return source.ToList();
        }


        public static IEnumerable<ICollection<T>> SplitToChunks<T>(this IEnumerable<T> src, int chunkLength)
        {
            // Because the method is an iterator, these checks run on the first MoveNext, not at
            // the call.
            if (src == null)
                throw new ArgumentException("Null IEnumerable src are not supported");
            if (chunkLength <= 0)
                throw new ArgumentException($"chunkLength = {chunkLength}");
            List<T> buf = new List<T>();
            foreach (T item in src)
            {
                buf.Add(item);
                if (buf.Count == chunkLength)
                {
                    yield return buf;
                    // A fresh list after each yield lets callers keep earlier chunks unchanged.
                    // For example, 5 items with a length of 2 give chunks of 2, 2 and 1.
                    buf = new List<T>();
                }
            }
            if (buf.Count > 0)
                yield return buf;
        }
    }
}

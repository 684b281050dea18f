/*
 * Groups items by time in a sorted dictionary whose keys stay ascending, so the first entry always
 * holds the earliest time. Items that share a time keep their insertion order in one list. Every
 * removal path drops a list once it becomes empty, so no stored list is ever empty. The peek and
 * remove methods rely on that when they take the first item of the first list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrivoTia.Tools
{
    public sealed class EventPriorityQueue<TimeT, ItemT> where TimeT : IComparable<TimeT>
    {
        private readonly SortedDictionary<TimeT, List<ItemT>> m_queue = new SortedDictionary<TimeT, List<ItemT>>();

        public bool isEmpty => m_queue.Count <= 0;

        /// <summary>
        /// Counts distinct times, not items: three items enqueued at the same time give 1.
        /// </summary>
        public int Count => m_queue.Count;

        public void Enqueue(TimeT time, ItemT instance)
        {
            m_queue.AddToDictionaryOfCollections(time, instance);
        }

        public TimeT PeekFirstTime()
        {
            // Throws InvalidOperationException when the queue is empty, and Dequeue inherits this.
            return m_queue.Keys.First();
        }

        public IEnumerable<ItemT> Dequeue()
        {
            TimeT key = PeekFirstTime();
            List<ItemT> res = m_queue[key];
            m_queue.Remove(key);
            return res;
        }

        public IEnumerable<ItemT> GetAll()
        {
            return m_queue.Values.SelectMany(item => item);
        }

        public List<ItemT> DequeueAllWithTimeUpTo(TimeT time)
        {
            List<ItemT> res = new List<ItemT>();
            // The bound is inclusive: with times 1, 3 and 5 queued, a call with 3 returns the
            // items of times 1 and 3 in time order and leaves 5.
            while (!isEmpty && time.CompareTo(PeekFirstTime()) >= 0)
                res.AddRange(Dequeue());
            return res;
        }

        public bool PeekFirstWithTimeUpTo(TimeT time, out ItemT result)
        {
            if (isEmpty)
            {
                result = default(ItemT);
                return false;
            }
            KeyValuePair<TimeT, List<ItemT>> kvp = m_queue.First();
            if (time.CompareTo(kvp.Key) < 0)
            {
                result = default(ItemT);
                return false;
            }
            result = kvp.Value.First();
            return true;
        }

        public ItemT RemoveFirstWithTimeUpTo(TimeT time)
        {
            if (isEmpty)
                return default(ItemT);
            KeyValuePair<TimeT, List<ItemT>> kvp = m_queue.First();
            if (time.CompareTo(kvp.Key) < 0)
                return default(ItemT);
            ItemT result = kvp.Value.First();
            // result is the list's first element, so removing its first equal occurrence removes
            // index 0.
            kvp.Value.Remove(result);
            if (kvp.Value.Count == 0)
                m_queue.Remove(kvp.Key);
            return result;
        }

        public void Clear()
        {
            m_queue.Clear();
        }

        public int Remove(Predicate<ItemT> predicate)
        {
            int res = 0;
            List<TimeT> listsToDrop = new List<TimeT>();
            foreach (var kvp in m_queue)
            {
                var time = kvp.Key;
                var items = kvp.Value;
                res += items.RemoveAll(predicate);
                if (items.Count == 0)
                    listsToDrop.Add(time);
            }
            // Emptied times are collected and dropped after the loop, because removing keys from
            // the sorted dictionary while enumerating it would throw.
            foreach (TimeT time in listsToDrop)
                m_queue.Remove(time);
            return res;
        }
    }
}

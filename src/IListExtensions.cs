/*
 * Reorders and trims lists in place. It offers unordered O(1) removal that moves the last item
 * into the gap, random reordering and picking, element-wise cloning, and predicate-based
 * compaction that keeps survivors in their original order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrivoTia.Tools
{
    public static class IListExtensions
    {
        public static void RemoveItemReplacingWithLast<T>(this IList<T> list, int itemIndex)
        {
            int lastIndex = list.Count - 1;
            // Order is not kept: removing index 0 of [a, b, c, d] gives [d, b, c]. When itemIndex
            // is the last index, the item is copied onto itself and then removed.
            list[itemIndex] = list[lastIndex];
            list.RemoveAt(lastIndex);
        }

        public static IList<T> RandomSort<T>(this IList<T> list, Random rand = null)
        {
            if (rand == null)
                rand = new Random();
            int i = 0;
            int j;
            while (i < list.Count - 1)
            {
                // j covers i and the later positions, so each slot is filled from the items not
                // yet placed. The list is shuffled in place and also returned.
                j = rand.Next(i, list.Count);
                T temp = list[i];
                list[i] = list[j];
                list[j] = temp;
                i++;
            }
            return list;
        }

        public static T RandomItem<T>(this IList<T> list, Random rand = null)
        {
            if (rand == null)
                rand = new Random();
            if (list.Count <= 0)
                throw new ArgumentException("list is empty");
            return list[rand.Next(list.Count)];
        }

        public static IList<T> Clone<T>(this IList<T> listToClone) where T : ICloneable
        {
            // Returns a new List and leaves listToClone untouched; each element's Clone decides
            // how deep the copy goes.
            return listToClone.Select(item => (T)item.Clone()).ToList();
        }

        //In-place remove, time O(n), additional memory O(1)
        public static void Remove<T>(this IList<T> list, Func<T, bool> removeWhereTrue)
        {
            int i = 0; // index to insert survivor
            for (int j = 0; j < list.Count; j++) // iterate all items
            {
                T item = list[j];
                if (!removeWhereTrue(item)) // check if item has to be kept
                {
                    list[i] = item; //Insert kept item at first survivor position
                    // Survivors move down over removed items. Removing even numbers from [1, 2, 3,
                    // 4, 5] rewrites it to [1, 3, 5, 4, 5] with i = 3, and the tail loop then
                    // trims it to [1, 3, 5].
                    i++; //Increment survivor position
                }
            }
            //Cleanup tail
            while (list.Count > i)
                list.RemoveAt(list.Count - 1);
        }
    }
}

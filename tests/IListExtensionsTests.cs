/*
 * Tests in-place list edits and random helpers. RandomSort reorders the list itself and returns
 * it, and RandomItem picks a member or throws on an empty list. Also covers removal by swapping
 * with the last item, removal by predicate, and element-wise cloning through ICloneable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrivoTia.Tools;
using Xunit;

namespace PrivoTia.Tools.Tests
{
    public class IListExtensionsTests
    {
        private sealed class Box : ICloneable
        {
            public int Value;

            public object Clone()
            {
                return new Box { Value = Value };
            }
        }

        [Fact]
        public void RandomSortAndRandomItemKeepTheItems()
        {
            var list = new List<int> { 1, 2, 3, 4, 5 };
            Assert.Same(list, list.RandomSort(new Random(3)));
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, list.OrderBy(x => x));
            Assert.Contains(list.RandomItem(), list);
            Assert.Throws<ArgumentException>(() => new List<int>().RandomItem());
        }

        [Fact]
        public void EditsListsInPlace()
        {
            var list = new List<string> { "a", "b", "c", "d" };
            // Index 1 ("b") is overwritten with the last item "d" and the list shrinks, so order
            // is not kept.
            list.RemoveItemReplacingWithLast(1);
            Assert.Equal(new[] { "a", "d", "c" }, list);
            // Removing the last index simply drops that item.
            list.RemoveItemReplacingWithLast(2);
            Assert.Equal(new[] { "a", "d" }, list);
            // On an empty list, index 0 is out of range.
            Assert.Throws<ArgumentOutOfRangeException>(() => new List<string>().RemoveItemReplacingWithLast(0));

            var numbers = new List<int> { 1, 2, 3, 4, 5, 6 };
            // Every even number is removed, not just the first match.
            numbers.Remove(x => x % 2 == 0);
            Assert.Equal(new[] { 1, 3, 5 }, numbers);

            var boxes = new List<Box> { new Box { Value = 1 } };
            IList<Box> clones = boxes.Clone();
            // Each element is copied through Box.Clone, giving new objects with equal values.
            Assert.NotSame(boxes[0], clones[0]);
            Assert.Equal(1, clones[0].Value);
        }
    }
}

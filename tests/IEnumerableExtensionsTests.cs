/*
 * Tests of sequence and collection helpers: array slicing and copying, bulk adds and removals on
 * lists and queues, set comparison, materializing, chunking, lazy assertions and random picks.
 * Several helpers are lazy, so their errors appear only when the result is enumerated. These tests
 * force that enumeration with ToList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrivoTia.Tools;
using Xunit;

namespace PrivoTia.Tools.Tests
{
    public class IEnumerableExtensionsTests
    {
        [Fact]
        public void ReshapesSequencesAndArrays()
        {
            int[] data = { 1, 2, 3, 4, 5 };
            // SubArray takes a start and a length, here two items from index 1.
            Assert.Equal(new[] { 2, 3 }, data.SubArray(1, 2));
            Assert.Equal(new[] { 4, 5 }, data.SubArray(3));
            Assert.Equal(new[] { 1, 9, 3, 4, 5 }, data.CloneWithSubstitutedElement(1, 9));
            // The source is unchanged, so the substitution is made on a copy.
            Assert.Equal(2, data[1]);

            int sum = 0;
            // ForEach returns the same instance, which allows chaining.
            Assert.Same(data, data.ForEach(x => sum += x));
            Assert.Equal(15, sum);

            var producer = new Queue<int>(new[] { 1, 2 });
            var consumer = new Queue<int>();
            // Items are moved rather than copied, so the producer ends up empty.
            consumer.EnqueueAllWithDequeue(producer);
            consumer.EnqueueAll(new[] { 3 });
            Assert.Empty(producer);
            Assert.Equal(new[] { 1, 2, 3 }, consumer);

            var list = new List<int> { 1 };
            list.AddAll(new[] { 2, 2, 3 });
            // One 2 is removed per entry, leaving the second 2, and the absent 7 is ignored.
            list.RemoveAll(new[] { 2, 7 });
            Assert.Equal(new[] { 1, 2, 3 }, list);

            Assert.Equal(3, IEnumerableExtensions.ToHashSet(new[] { 1, 1, 2, 3 }).Count);
            Assert.Equal(new[] { 1, 2 }, new[] { 1 }.AddAppend(2));
            Assert.Equal(new[] { 1, 2 }, new[] { 1 }.ConcatItem(2));
            Assert.Equal(new[] { 1, 2 }, new[] { 1, 2 }.ToList(10));
            Assert.Equal(new[] { 1, 2 }, new[] { 1, 2 }.AssertAll(x => Assert.True(x > 0)));
            Assert.Equal(new[] { 1, 2 }, new[] { 1, 2 }.AssertAll(x => x > 0));
            Assert.True(((List<int>)null).IsNullOrEmpty());
            Assert.False(list.IsNullOrEmpty());
            // SetEquals ignores both duplicates and order.
            Assert.True(new[] { 1, 1, 2 }.SetEquals(new[] { 2, 1 }));
            Assert.False(new[] { 1, 2 }.SetEquals(new[] { 1 }));
            // A list is returned as is, as is the array below, while a lazy query is built into a
            // new collection.
            Assert.Same(list, list.ToListIfNeeded());
            Assert.Same(data, data.Materialize());
            Assert.Equal(new[] { 1, 2 }, new LinkedList<int>(new[] { 1, 2 }).Select(x => x).Materialize());
        }

        [Fact]
        public void SplitToChunksLeavesShortLastChunkAndRefusesBadLength()
        {
            // Five items in chunks of two leave a last chunk holding the single leftover item.
            Assert.Equal(new[] { new[] { 1, 2 }, new[] { 3, 4 }, new[] { 5 } }, Enumerable.Range(1, 5).SplitToChunks(2));
            Assert.Empty(new int[0].SplitToChunks(2));
            // Length 0 throws only when the result is enumerated, so the call itself succeeds.
            IEnumerable<ICollection<int>> chunks = new[] { 1 }.SplitToChunks(0);
            Assert.Throws<ArgumentException>(() => chunks.ToList());
            // A null source also throws ArgumentException, on enumeration.
            Assert.Throws<ArgumentException>(() => ((int[])null).SplitToChunks(2).ToList());
        }

        [Fact]
        public void AssertAllThrowsWithTheFailingItem()
        {
            var checkedItems = new[] { 1, -2, 3 }.AssertAll(x => x > 0, "Negative");
            // Also lazy; the message is the given text, a colon, and the failing item.
            var error = Assert.Throws<ApplicationException>(() => checkedItems.ToList());
            Assert.Equal("Negative: -2", error.Message);
            // Start 1 plus length 2 runs past the end of a two-item array.
            Assert.Throws<ArgumentException>(() => new[] { 1, 2 }.SubArray(1, 2));
        }

        [Fact]
        public void RandomPicksAreDrawnFromTheSource()
        {
            int[] source = { 1, 2, 3, 4, 5, 6 };
            List<int> shuffled = source.Shuffle(new Random(1));
            Assert.Equal(source, shuffled.OrderBy(x => x));
            // Shuffle returns a new list and leaves the source order intact.
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, source);

            int[] taken = source.TakeRandom(3, new Random(2)).ToArray();
            // Three distinct values means no item was drawn twice.
            Assert.Equal(3, taken.Distinct().Count());
            Assert.All(taken, x => Assert.Contains(x, source));
            // Asking for more items than the source holds returns all of them.
            Assert.Equal(source, source.TakeRandom(10).OrderBy(x => x));
            Assert.Empty(source.TakeRandom(0));
            Assert.Empty(new int[0].TakeRandom(2));
        }
    }
}

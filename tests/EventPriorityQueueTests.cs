/*
 * Tests of EventPriorityQueue, which keys items by time and keeps items that share a time together
 * in insertion order. Each test starts from the same four items at times 3, 1, 2 and 1. The tests
 * check reads, removals up to an inclusive time limit, and behaviour once the queue is empty.
 */
using System;
using PrivoTia.Tools;
using Xunit;

namespace PrivoTia.Tools.Tests
{
    public class EventPriorityQueueTests
    {
        private static EventPriorityQueue<int, string> Filled()
        {
            var queue = new EventPriorityQueue<int, string>();
            queue.Enqueue(3, "c");
            queue.Enqueue(1, "a");
            queue.Enqueue(2, "x");
            queue.Enqueue(1, "b");
            return queue;
        }

        [Fact]
        public void ServesItemsInTimeOrder()
        {
            var queue = Filled();
            // Count is 3 for four items because it counts distinct times, not items.
            Assert.Equal(3, queue.Count);
            Assert.Equal(1, queue.PeekFirstTime());
            // Items come out by ascending time, and within time 1 in insertion order.
            Assert.Equal(new[] { "a", "b", "x", "c" }, queue.GetAll());
            // Dequeue removes the whole earliest time group at once.
            Assert.Equal(new[] { "a", "b" }, queue.Dequeue());
            // With time 1 gone the earliest time is 2, so a limit of 1 finds nothing.
            Assert.False(queue.PeekFirstWithTimeUpTo(1, out _));
            Assert.True(queue.PeekFirstWithTimeUpTo(2, out string first));
            Assert.Equal("x", first);
            Assert.Equal(new[] { "x" }, queue.DequeueAllWithTimeUpTo(2));
            // Only "c" at time 3 is left, which is above the limit of 2, so the result is null.
            Assert.Null(queue.RemoveFirstWithTimeUpTo(2));
            Assert.Equal("c", queue.RemoveFirstWithTimeUpTo(3));
            Assert.True(queue.isEmpty);
        }

        [Fact]
        public void TimeLimitIsInclusiveAndSharedTimesKeepOrder()
        {
            var queue = Filled();
            Assert.Equal("a", queue.RemoveFirstWithTimeUpTo(1));
            Assert.Equal("b", queue.RemoveFirstWithTimeUpTo(1));
            // Removing "a" and "b" one at a time empties time 1, so the first time moves to 2.
            Assert.Equal(2, queue.PeekFirstTime());
            Assert.Equal(new[] { "x", "c" }, queue.DequeueAllWithTimeUpTo(3));
            Assert.True(queue.isEmpty);
        }

        [Fact]
        public void RemoveDropsEmptiedTimesAndClearEmpties()
        {
            var queue = Filled();
            Assert.Equal(2, queue.Remove(item => item == "a" || item == "x"));
            // Two items are removed, but only time 2 is emptied, so times 1 and 3 remain.
            Assert.Equal(2, queue.Count);
            Assert.Equal(new[] { "b", "c" }, queue.GetAll());
            queue.Clear();
            Assert.True(queue.isEmpty);
            // PeekFirstTime throws on an empty queue, while the other peeks return false or null.
            Assert.Throws<InvalidOperationException>(() => queue.PeekFirstTime());
            Assert.False(queue.PeekFirstWithTimeUpTo(5, out _));
            Assert.Null(queue.RemoveFirstWithTimeUpTo(5));
        }
    }
}

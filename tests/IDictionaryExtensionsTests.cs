/*
 * Tests of the IDictionary helpers: lookups with defaults, nested collections created on first
 * use, get-or-create, add-or-update, bulk build and remove, and content equality. The second test
 * pins down which calls add entries and which leave the dictionary untouched. The third test pins
 * down how duplicates are handled.
 */
using System;
using System.Collections.Generic;
using PrivoTia.Tools;
using Xunit;

namespace PrivoTia.Tools.Tests
{
    public class IDictionaryExtensionsTests
    {
        [Fact]
        public void ReadsAndFillsDictionaries()
        {
            var counts = new Dictionary<string, int> { ["a"] = 1 };
            Assert.Equal(1, counts.GetByKeyOrDefault("a"));
            // A missing key with no default gives default(int), which is 0.
            Assert.Equal(0, counts.GetByKeyOrDefault("z"));
            Assert.Equal(9, counts.GetByKeyOrDefault("z", 9));
            // A key that is present with a null value counts the same as an absent key.
            Assert.True(new Dictionary<string, string> { ["k"] = null }.KeyAbsentOrValueNull("k"));
            Assert.False(counts.KeyAbsentOrValueNull("a"));

            var lists = new Dictionary<string, List<int>>();
            // The first add creates the list under "k", and true reports that the item went in.
            Assert.True(lists.AddToDictionaryOfCollections("k", 1));
            // The items are appended to the existing list, after 1.
            lists.AddAllToDictionaryOfCollections<string, List<int>, int>("k", new[] { 2, 3 });
            Assert.Equal(new[] { 1, 2, 3 }, lists["k"]);

            var queues = new Dictionary<string, Queue<int>>();
            // The queue under "q" is created on first use.
            queues.AddToDictionaryOfQueues<string, Queue<int>, int>("q", 4);
            Assert.Equal(4, queues["q"].Peek());

            var nested = new Dictionary<string, Dictionary<int, string>>();
            nested.AddToDictionaryOfDictionaries<string, Dictionary<int, string>, int, string>("n", 1, "one");
            // Adds to the inner dictionary made above; the inner key is new, so the result is
            // true.
            Assert.True(nested.TryAddToDictionaryOfDictionaries<string, Dictionary<int, string>, int, string>("n", 2, "two"));
            Assert.True(nested.TryGetFromDictionaryOfDictionaries<string, Dictionary<int, string>, int, string>("n", 2, out string two));
            Assert.Equal("two", two);

            // With no factory given, a new empty list is made.
            Assert.Empty(lists.GetOrCreate("new"));
            Assert.Equal(7, counts.GetOrCreate("b", () => 7));
            // "a" holds 1, so the update runs and gives 1 + 1 = 2; the 0 is used only for a
            // missing key.
            Assert.Equal(2, counts.AddOrUpdate("a", 0, v => v + 1));

            var same = IDictionaryExtensions.BuildDictionarySameValues(new[] { "x", "y" }, 5);
            // Keys that are absent from the dictionary are skipped without error.
            same.RemoveAll(new[] { "y", "absent" });
            Assert.True(same.ContentEqualsTo(new Dictionary<string, int> { ["x"] = 5 }));
        }

        [Fact]
        public void CreatesOnlyWhereItSaysItDoes()
        {
            var counts = new Dictionary<string, int>();
            // For a missing key the update is applied to the initial value: 0 + 1 = 1.
            Assert.Equal(1, counts.AddOrUpdate("a", 0, v => v + 1));
            Assert.Equal(2, counts.AddOrUpdate("a", 0, v => v + 1));
            // Returns 0 for "c" without storing it, as the single-entry check below confirms.
            Assert.Equal(0, ((IReadOnlyDictionary<string, int>)counts).GetOrCreateWithoutAdding("c"));
            // The factory would throw, so passing shows it is not called for an existing key.
            Assert.Equal(2, counts.GetOrCreate("a", () => throw new InvalidOperationException()));
            Assert.Single(counts);

            var nested = new Dictionary<string, Dictionary<int, string>>();
            // A failed nested lookup must not create an inner dictionary for "n".
            Assert.False(nested.TryGetFromDictionaryOfDictionaries<string, Dictionary<int, string>, int, string>("n", 1, out _));
            Assert.Empty(nested);
        }

        [Fact]
        public void RefusesDuplicatesAndTellsContentApart()
        {
            var sets = new Dictionary<string, HashSet<int>>();
            Assert.True(sets.AddToDictionaryOfCollections<string, HashSet<int>, int>("s", 1));
            // The HashSet refuses the duplicate, so the result reports whether the collection took
            // the item.
            Assert.False(sets.AddToDictionaryOfCollections<string, HashSet<int>, int>("s", 1));

            var nested = new Dictionary<string, Dictionary<int, string>>();
            nested.AddToDictionaryOfDictionaries<string, Dictionary<int, string>, int, string>("n", 1, "one");
            // The Try form returns false for an inner key that is already present, where the plain
            // form throws ArgumentException.
            Assert.False(nested.TryAddToDictionaryOfDictionaries<string, Dictionary<int, string>, int, string>("n", 1, "uno"));
            Assert.Throws<ArgumentException>(() => nested.AddToDictionaryOfDictionaries<string, Dictionary<int, string>, int, string>("n", 1, "uno"));
            // Duplicate keys in the source throw ArgumentException.
            Assert.Throws<ArgumentException>(() => IDictionaryExtensions.BuildDictionarySameValues(new[] { "x", "x" }, 0));

            var a = new Dictionary<string, int> { ["x"] = 1, ["y"] = 2 };
            // Insertion order does not matter, but one differing value makes the dictionaries
            // unequal.
            Assert.True(a.ContentEqualsTo(new Dictionary<string, int> { ["y"] = 2, ["x"] = 1 }));
            Assert.False(a.ContentEqualsTo(new Dictionary<string, int> { ["x"] = 1, ["y"] = 3 }));
        }
    }
}

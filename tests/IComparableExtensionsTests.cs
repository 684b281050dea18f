/*
 * Tests the NullSafeCompareTo overloads for comparable to comparable, comparable to nullable,
 * nullable to comparable, and nullable to nullable. Null sorts before any value, two nulls compare
 * equal, and non-null pairs keep their ordinary order. Also checks ImplementsIComparable on one
 * type that has the interface and one that lacks it.
 */
using System;
using PrivoTia.Tools;
using Xunit;

namespace PrivoTia.Tools.Tests
{
    public class IComparableExtensionsTests
    {
        [Fact]
        public void NullSortsFirstInEveryOverload()
        {
            IComparable<string> b = "b";
            Assert.True(b.NullSafeCompareTo("a") > 0);
            // A null left side gives exactly -1, not just any negative number.
            Assert.Equal(-1, ((IComparable<string>)null).NullSafeCompareTo("a"));
            Assert.Equal(1, b.NullSafeCompareTo((string)null));

            IComparable<int> five = 5;
            Assert.Equal(1, five.NullSafeCompareTo((int?)null));
            Assert.True(five.NullSafeCompareTo((int?)3) > 0);

            Assert.True(((int?)3).NullSafeCompareTo(five) < 0);
            Assert.Equal(-1, ((int?)null).NullSafeCompareTo(five));

            Assert.Equal(0, ((int?)null).NullSafeCompareTo((int?)null));
            Assert.Equal(1, ((int?)2).NullSafeCompareTo((int?)null));
            Assert.True(((int?)2).NullSafeCompareTo((int?)7) < 0);
        }

        [Fact]
        public void ImplementsIComparable()
        {
            // int implements IComparable, while object does not.
            Assert.True(typeof(int).ImplementsIComparable());
            Assert.False(typeof(object).ImplementsIComparable());
        }
    }
}

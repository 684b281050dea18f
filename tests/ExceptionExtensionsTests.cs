/*
 * Checks that Unwind puts " => " before each message in the inner-exception chain, outer first,
 * and returns an empty string for null.
 */
using System;
using PrivoTia.Tools;
using Xunit;

namespace PrivoTia.Tools.Tests
{
    public class ExceptionExtensionsTests
    {
        [Fact]
        public void UnwindJoinsTheMessageChain()
        {
            Assert.Equal(" => A => B", new Exception("A", new Exception("B")).Unwind());
            Assert.Equal(string.Empty, ((Exception)null).Unwind());
        }
    }
}

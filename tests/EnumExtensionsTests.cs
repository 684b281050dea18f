/*
 * xUnit tests of how EnumExtensions reads attributes on enum fields and checks flag values. Colour
 * has one field with two attributes, one with only a display name and one with none, so each
 * fallback path is exercised. Access is a flags enum with a zero member.
 */
using System;
using System.ComponentModel;
using PrivoTia.Tools;
using Xunit;

namespace PrivoTia.Tools.Tests
{
    public class EnumExtensionsTests
    {
        private enum Colour
        {
            /// <summary>
            /// Red carries two attributes, so the attribute lookups for Red find two.
            /// </summary>
            [Description("Deep red"), EnumDisplayName("Red colour", "R")]
            Red,
            [EnumDisplayName("Green colour")]
            Green,
            Blue
        }

        [Flags]
        private enum Access
        {
            None = 0,
            Read = 1,
            Write = 2,
            Exec = 4
        }

        [Fact]
        public void ReadsEnumMetadata()
        {
            Assert.Equal("Deep red", Colour.Red.GetDescription());
            Assert.Null(EnumExtensions.GetEnumAttribute<DescriptionAttribute>(Colour.Green));
            Assert.Equal("Red colour", EnumExtensions.EnumValueToString(Colour.Red));
            // Passing true selects the short name, and "R" comes from the attribute's second
            // argument.
            Assert.Equal("R", EnumExtensions.EnumValueToString(typeof(Colour), Colour.Red, true));
            Assert.Equal(2, EnumExtensions.GetEnumValueAttributes(typeof(Colour), Colour.Red).Length);
            Assert.IsType<EnumDisplayNameAttribute>(Assert.Single(EnumExtensions.GetEnumValueAttributes(typeof(Colour), "Green")));
            Assert.Equal("Deep red", EnumExtensions.GetEnumValueAttribute<Colour, DescriptionAttribute>(Colour.Red).Description);
        }

        [Fact]
        public void EnumValueToStringFallsBack()
        {
            // Green has no short name, so ShortName falls back to its display name.
            Assert.Equal("Green colour", EnumExtensions.EnumValueToString(Colour.Green, useShortNameIfPossible: true));
            // Blue has no attribute, so its field name is returned.
            Assert.Equal("Blue", EnumExtensions.EnumValueToString(Colour.Blue, true));
            // A missing Description gives an empty string, not null.
            Assert.Equal(string.Empty, Colour.Blue.GetDescription());
            // 7 names no Colour field, and the test expects ArgumentNullException for it.
            Assert.Throws<ArgumentNullException>(() => EnumExtensions.EnumValueToString((Colour)7));
        }

        [Fact]
        public void ValueContainsFlag()
        {
            Assert.True(EnumExtensions.ValueContainsFlag(Access.Read | Access.Write, Access.Write));
            // Read|Write is 3 and lacks Exec (4), so a flag is contained only when all of its bits
            // are present.
            Assert.False(EnumExtensions.ValueContainsFlag(Access.Read | Access.Write, Access.Write | Access.Exec));
            // None is 0, which has no bits, so it counts as contained in any value.
            Assert.True(EnumExtensions.ValueContainsFlag(Access.Read, Access.None));
            // A value of -1 is expected to throw OverflowException.
            Assert.Throws<OverflowException>(() => EnumExtensions.ValueContainsFlag(-1, 1));
        }
    }
}

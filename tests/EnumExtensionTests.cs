/*
 * Checks that GetAttributeOfType returns an attribute placed on an enum member, and returns null
 * when there is none.
 */
using System;
using System.ComponentModel;
using Xunit;

namespace Tellenix.Valranix.FrameworkExtensions.Tests
{
    public class EnumExtensionTests
    {
        [Flags]
        private enum Access
        {
            [Description("may read")]
            Read = 1,
            Write = 2
        }

        [Fact]
        public void GetAttributeOfTypeGivesTheMembersAttribute()
        {
            Assert.Equal("may read", Access.Read.GetAttributeOfType<DescriptionAttribute>().Description);
        }

        [Fact]
        public void GetAttributeOfTypeGivesNullForAMemberWithoutOneAndForCombinedFlags()
        {
            Assert.Null(Access.Write.GetAttributeOfType<DescriptionAttribute>());
            // The combined value 3 matches no single declared member, so it carries no attribute
            // and the result is null.
            Assert.Null((Access.Read | Access.Write).GetAttributeOfType<DescriptionAttribute>());
        }
    }
}

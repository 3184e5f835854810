/*
 * Tests Remove with several words, and checks the length and alphabet of each random-string
 * generator.
 */
using System.Linq;
using Xunit;

namespace Tellenix.Valranix.FrameworkExtensions.Tests
{
    public class StringTests
    {
        [Fact]
        public void RemoveStripsEachWord()
        {
            Assert.Equal("the fox", "the quick brown fox".Remove(new[] { "quick ", "brown " }));
        }

        [Fact]
        public void RemoveGoesInArrayOrderSoARemovalCanJoinALaterMatch()
        {
            // With "b" removed first, "abc" becomes "ac", which then matches "ac" and leaves "".
            // In the reverse order "ac" is not found, so only "b" goes.
            Assert.Equal("", "abc".Remove(new[] { "b", "ac" }));
            Assert.Equal("ac", "abc".Remove(new[] { "ac", "b" }));
        }

        [Fact]
        public void GenerateRandomStringHasTheLengthAndOnlyTheGivenCharacters()
        {
            var value = StringUtils.GenerateRandomString("xy", 50);
            Assert.Equal(50, value.Length);
            Assert.All(value, c => Assert.Contains(c, "xy"));
            Assert.Equal("", StringUtils.GenerateRandomString("xy", 0));
        }

        [Fact]
        public void GenerateRandomAlphaNumStringUsesEveryLowercaseLetterAndDigit()
        {
            var expected = "abcdefghijklmnopqrstuvwxyz0123456789";
            // With 3600 characters drawn from 36 symbols, about 100 of each are expected, so a
            // missing symbol is very unlikely but possible.
            var value = StringUtils.GenerateRandomAlphaNumString(3600);
            Assert.Equal(expected.OrderBy(c => c), value.Distinct().OrderBy(c => c));
        }

        [Fact]
        public void GenerateRandomHexStringUsesEveryHexDigit()
        {
            // With 1600 characters over 16 hex digits, about 100 of each are expected.
            var value = StringUtils.GenerateRandomHexString(1600);
            Assert.Equal("0123456789abcdef", new string(value.Distinct().OrderBy(c => c).ToArray()));
        }
    }
}

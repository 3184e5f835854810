/*
 * Checks the collection helpers. Merge builds a new dictionary in which the second argument wins
 * on shared keys and nested dictionaries are combined. MultiMap keeps every added value and
 * creates an entry when a missing key is read. GetOrNull returns the element type's default
 * instead of throwing, and matches form fields and cookies only by their exact name.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using Tellenix.Valranix.FrameworkExtensions.Collection;
using Xunit;

namespace Tellenix.Valranix.FrameworkExtensions.Tests
{
    public class CollectionTests
    {
        [Fact]
        public void MergeLetsOtherWinAndMergesNestedDictionaries()
        {
            var me = new Dictionary<string, object> { { "a", 1 }, { "b", new Dictionary<string, object> { { "x", 1 } } }, { "c", 3 } };
            var other = new Dictionary<string, object> { { "a", 2 }, { "b", new Dictionary<string, object> { { "y", 2 } } }, { "d", 4 } };

            var merged = me.Merge(other);

            Assert.Equal(2, merged["a"]);
            Assert.Equal(new Dictionary<string, object> { { "x", 1 }, { "y", 2 } }, merged["b"]);
            Assert.Equal(3, merged["c"]);
            Assert.Equal(4, merged["d"]);
            // Merge leaves both inputs untouched, even the nested dictionaries, so it must copy
            // rather than add into me["b"].
            Assert.Equal(new Dictionary<string, object> { { "x", 1 } }, me["b"]);
            Assert.Equal(new Dictionary<string, object> { { "y", 2 } }, other["b"]);
            Assert.Equal(1, me["a"]);
            Assert.Equal(3, me.Count);
            Assert.Equal(3, other.Count);
        }

        [Fact]
        public void MultiMapKeepsDuplicatesInInsertionOrder()
        {
            var map = new MultiMap<string, int>();
            map.Add("k", 2);
            map.Add("k", 1);
            // A duplicate value is stored again rather than ignored, and values keep the order
            // they were added in.
            map.Add("k", 2);

            Assert.Equal(new[] { 2, 1, 2 }, map["k"]);
        }

        [Fact]
        public void MultiMapReadingAMissingKeyStoresAnEmptyList()
        {
            var map = new MultiMap<string, int>();

            Assert.Empty(map["missing"]);
            // Merely reading a missing key adds it with an empty list, so lookups grow the map.
            Assert.Equal(new[] { "missing" }, map.Keys);
        }

        [Fact]
        public void GetOrNullGivesTheElementOrDefaultPastTheEnd()
        {
            var list = new List<string> { "42", "24", "4" };
            var array = new[] { 1, 2 };
            IDictionary<string, string> dict = new Dictionary<string, string> { { "k", "v" } };

            Assert.Equal("24", list.GetOrNull(1));
            // Index 3 is one past the end of the list, and the default for string is null.
            Assert.Null(list.GetOrNull(3));
            Assert.Equal(2, array.GetOrNull(1));
            // For an int array the default is 0, which cannot be told apart from a stored 0.
            Assert.Equal(0, array.GetOrNull(2));
            Assert.Equal("v", dict.GetOrNull("k"));
            Assert.Null(dict.GetOrNull("missing"));
        }

        [Fact]
        public void GetOrNullFindsRequestValuesAndCookiesByTheirExactName()
        {
            var form = new NameValueCollection { { "Name", "a" }, { "Name", "b" } };
            var cookies = new CookieCollection { new Cookie("Session", "abc") };

            // Both values added under "Name" come back joined with a comma.
            Assert.Equal("a,b", form.GetOrNull("Name"));
            // Lookup is case-sensitive, so "name" finds nothing even though NameValueCollection
            // itself ignores case.
            Assert.Null(form.GetOrNull("name"));
            Assert.Equal("abc", cookies.GetOrNull("Session").Value);
            Assert.Null(cookies.GetOrNull("session"));
        }
    }
}

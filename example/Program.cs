/*
 * Runs a console demo of the extension library, printing one numbered line per helper: word
 * removal, random strings, an enum member's attribute, dictionary merging, a multimap, lookups
 * that give null instead of throwing, and loading a native function. The steps share no state and
 * can run in any order. The native wrapper is used inside a using block, so it is disposed as soon
 * as the delegate has been called.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Net;
using Tellenix.Valranix.FrameworkExtensions;
using Tellenix.Valranix.FrameworkExtensions.Collection;

namespace Example
{
    public enum Color
    {
        [Description("the color of the sky")]
        Blue
    }

    /// <summary>
    /// A caller's own wrapper: loads cos from libm.so.6.
    /// </summary>
    public class MathLibrary : AbstractNativeLibraryWrapper
    {
        public delegate double CosFunction(double x);

        public ValueTuple<CosFunction, string> LoadCos()
        {
            return LoadFunction<CosFunction>("libm.so.6", "cos");
        }
    }

    public static class Program
    {
        public static void Main()
        {
            // Each listed word is removed in array order, so this prints "the fox".
            Console.WriteLine("1. Remove: " + "the quick brown fox".Remove(new[] { "quick ", "brown " }));

            // The first call takes its alphabet and then a length. Each of the three calls yields
            // eight characters.
            Console.WriteLine("2. Random strings: " + StringUtils.GenerateRandomString("ab", 8) + " "
                + StringUtils.GenerateRandomAlphaNumString(8) + " " + StringUtils.GenerateRandomHexString(8));

            Console.WriteLine("3. GetAttributeOfType: " + Color.Blue.GetAttributeOfType<DescriptionAttribute>().Description);

            // For a shared key, the argument's value wins, so "a" becomes 2. Nested dictionaries
            // under the same key are merged, so "b" ends up holding both x and y.
            var merged = new Dictionary<string, object> { { "a", 1 }, { "b", new Dictionary<string, object> { { "x", 1 } } } }
                .Merge(new Dictionary<string, object> { { "a", 2 }, { "b", new Dictionary<string, object> { { "y", 2 } } } });
            // The cast is needed because merged values are typed object.
            var nested = (Dictionary<string, object>)merged["b"];
            Console.WriteLine("4. Merge: a=" + merged["a"] + ", b.x=" + nested["x"] + ", b.y=" + nested["y"]);

            var map = new MultiMap<string, int>();
            // Add appends to the key's list instead of replacing it, so the indexer below yields
            // "1, 3".
            map.Add("odd", 1);
            map.Add("odd", 3);
            Console.WriteLine("5. MultiMap: odd = " + string.Join(", ", map["odd"]));

            var list = new List<string> { "42", "24", "4" };
            var form = new NameValueCollection { { "name", "value" } };
            var cookies = new CookieCollection { new Cookie("session", "abc") };
            // GetOrNull(10) is past the end and gives null for a string list, which the ?? turns
            // into printable text.
            Console.WriteLine("6. GetOrNull: list[1]=" + list.GetOrNull(1) + ", list[10]=" + (list.GetOrNull(10) ?? "null")
                + ", form[name]=" + form.GetOrNull("name") + ", cookie session=" + cookies.GetOrNull("session").Value);

            // Disposing the wrapper unloads the libraries it loaded, so the cos delegate must not
            // be called after this block.
            using (var math = new MathLibrary())
            {
                // LoadCos returns the delegate and an error text. On failure the delegate is null
                // and the text says why.
                var (cos, error) = math.LoadCos();
                Console.WriteLine("7. Native library: " + (cos != null ? "cos(0) = " + cos(0) : error));
            }
        }
    }
}
